// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the view model
// the split window panels create in XAML. It keeps the monitor, window and action lists and applies an action:
// each enabled slot's application (started if it has no window yet) is moved into its pane on the action's monitor.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using SecondScreenLibrary.SplitWindowAction;

namespace SecondScreenLibrary
{
    public class SecondScreenViewModel : ISecondScreen
    {
        public delegate void dlg_MoveWindowsCompleted();

        readonly Dispatcher dispatcher;
        readonly ActionListViewModel actViewModel = new ActionListViewModel();
        readonly DeviceListViewModel devViewModel = new DeviceListViewModel();
        readonly WindowListViewModel wndViewModel = new WindowListViewModel();
        int applying;

        public event dlg_MoveWindowsCompleted OnMoveWindowsCompleted;
        public event EventHandler OnDevListRefreshed;

        public SecondScreenViewModel()
        {
            dispatcher = Dispatcher.CurrentDispatcher;
            ChangeActionCommand = new RelayCommand(ChangeAction);
            ActionApplyCommand = new RelayCommand(p => ApplyAction());
            devViewModel.Refresh();
            SystemEvents.DisplaySettingsChanged += (s, e) => dispatcher.BeginInvoke(new Action(RefreshDevices));
        }

        /// <summary>Parameter: the ActionInfo to apply from now on; anything else selects NorActionInfo.</summary>
        public ICommand ChangeActionCommand { get; private set; }

        /// <summary>Applies the chosen action in the background; OnMoveWindowsCompleted follows.</summary>
        public ICommand ActionApplyCommand { get; private set; }

        public ActionListViewModel GetActViewModel()
        {
            return actViewModel;
        }

        public DeviceListViewModel GetDevViewModel()
        {
            return devViewModel;
        }

        public WindowListViewModel GetWndViewModel()
        {
            return wndViewModel;
        }

        public void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            if (msg == NativeMethods.WM_DISPLAYCHANGE)
                dispatcher.BeginInvoke(new Action(RefreshDevices));
        }

        void RefreshDevices()
        {
            devViewModel.Refresh();
            EventHandler handler = OnDevListRefreshed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void ChangeAction(object parameter)
        {
            ActionInfo action = parameter as ActionInfo;
            if (action != null)
                action.EnsureSlots();
            actViewModel.CurrentAction = action;
        }

        void ApplyAction()
        {
            if (Interlocked.CompareExchange(ref applying, 1, 0) != 0)
                return; // one apply at a time
            ActionInfo action = actViewModel.CurrentAction ?? actViewModel.NorActionInfo;
            action.EnsureSlots();
            // Read on the UI thread; the moving runs in the background.
            string deviceName = action.Device == null ? null : action.Device.DeviceName;
            BoundsType bounds = action.Bounds;
            List<string> paths = new List<string>();
            foreach (ProcessInfo slot in action.ProcessPath)
                paths.Add(slot.Enabled ? slot.ProcessPath : "");

            Task.Run(() =>
            {
                try
                {
                    Arrange(deviceName, bounds, paths);
                }
                finally
                {
                    Interlocked.Exchange(ref applying, 0);
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        dlg_MoveWindowsCompleted handler = OnMoveWindowsCompleted;
                        if (handler != null)
                            handler();
                    }));
                }
            });
        }

        void Arrange(string deviceName, BoundsType bounds, List<string> paths)
        {
            Rectangle[] panes = BoundsLayout.GetRegions(bounds, DeviceListViewModel.FindScreen(deviceName).WorkingArea);
            HashSet<IntPtr> placed = new HashSet<IntPtr>();
            wndViewModel.Refresh();
            for (int i = 0; i < panes.Length && i < paths.Count; i++)
            {
                if (string.IsNullOrEmpty(paths[i]))
                    continue;
                IntPtr hWnd = FindWindow(paths[i], placed);
                if (hWnd == IntPtr.Zero)
                    hWnd = Launch(paths[i], placed);
                if (hWnd == IntPtr.Zero)
                    continue;
                placed.Add(hWnd);
                if (NativeMethods.IsIconic(hWnd) || NativeMethods.IsZoomed(hWnd))
                    NativeMethods.ShowWindow(hWnd, NativeMethods.SW_RESTORE);
                Rectangle r = panes[i];
                NativeMethods.SetWindowPos(hWnd, IntPtr.Zero, r.X, r.Y, r.Width, r.Height,
                    NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_SHOWWINDOW);
            }
        }

        /// <summary>Topmost listed window of that executable not yet placed, or IntPtr.Zero.</summary>
        IntPtr FindWindow(string path, HashSet<IntPtr> placed)
        {
            foreach (WindowInfo window in wndViewModel.Windows)
            {
                if (!placed.Contains(window.Handle) && string.Equals(window.ProcessPath, path, StringComparison.OrdinalIgnoreCase))
                    return window.Handle;
            }
            return IntPtr.Zero;
        }

        /// <summary>Starts the executable and waits up to 10 s for a window of it.</summary>
        IntPtr Launch(string path, HashSet<IntPtr> placed)
        {
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(path);
                start.WorkingDirectory = Path.GetDirectoryName(path);
                using (Process process = Process.Start(start))
                {
                    if (process != null)
                        try { process.WaitForInputIdle(5000); } catch (InvalidOperationException) { }
                }
            }
            catch (Exception)
            {
                return IntPtr.Zero; // missing or unstartable file: the pane stays empty
            }
            for (int tries = 0; tries < 40; tries++)
            {
                wndViewModel.Refresh();
                IntPtr hWnd = FindWindow(path, placed);
                if (hWnd != IntPtr.Zero)
                    return hWnd;
                Thread.Sleep(250);
            }
            return IntPtr.Zero;
        }

        sealed class RelayCommand : ICommand
        {
            readonly Action<object> execute;

            internal RelayCommand(Action<object> execute)
            {
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                execute(parameter);
            }
        }
    }
}
