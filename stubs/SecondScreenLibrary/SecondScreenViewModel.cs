// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the view model
// the split window panels create in XAML. It keeps the monitor, window and action lists and moves windows into the
// panes of a layout on a monitor: the windows chosen in the window list (MoveWindowCommand), or an action's
// applications, each started if it has no window yet (ActionApplyCommand). All through Desktop.Current.
using System;
using System.Collections.Generic;
using System.Drawing;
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
            MoveWindowCommand = new RelayCommand(MoveWindows);
            devViewModel.Refresh();
            wndViewModel.Refresh();
            SystemEvents.DisplaySettingsChanged += (s, e) => dispatcher.BeginInvoke(new Action(RefreshDevices));
        }

        /// <summary>Parameter: the ActionInfo to apply from now on; anything else selects NorActionInfo.</summary>
        public ICommand ChangeActionCommand { get; private set; }

        /// <summary>Applies the chosen action in the background; OnMoveWindowsCompleted follows.</summary>
        public ICommand ActionApplyCommand { get; private set; }

        /// <summary>
        /// Parameter: Tuple of device name and BoundsType name. Moves the windows chosen in the window list, in
        /// list order, into the layout's panes on that monitor and numbers them; OnMoveWindowsCompleted follows.
        /// </summary>
        public ICommand MoveWindowCommand { get; private set; }

        /// <summary>The same lists as the Get*ViewModel methods, for XAML bindings.</summary>
        public ActionListViewModel ActViewModel
        {
            get { return actViewModel; }
        }

        public DeviceListViewModel DevViewModel
        {
            get { return devViewModel; }
        }

        public WindowListViewModel WndViewModel
        {
            get { return wndViewModel; }
        }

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
            actViewModel.CurrentAction = parameter as ActionInfo;
        }

        void ApplyAction()
        {
            ActionInfo action = actViewModel.CurrentAction ?? actViewModel.NorActionInfo;
            action.EnsureSlots();
            // Read on the UI thread; the moving runs in the background.
            string deviceName = action.Device == null ? null : action.Device.DeviceName;
            BoundsType bounds = action.Bounds;
            List<string> paths = new List<string>();
            foreach (ProcessInfo slot in action.ProcessPath)
                paths.Add(slot.Enabled ? slot.ProcessPath : "");
            RunInBackground(() => Arrange(deviceName, bounds, paths));
        }

        void MoveWindows(object parameter)
        {
            Tuple<string, string> target = parameter as Tuple<string, string>;
            BoundsType bounds;
            if (target == null || !Enum.TryParse(target.Item2, out bounds))
                return; // no layout chosen
            string deviceName = target.Item1;
            List<WindowInfo> chosen = new List<WindowInfo>();
            foreach (WindowInfo window in wndViewModel.WindowList)
            {
                window.WindowID = 0;
                if (window.IsSelected)
                    chosen.Add(window);
            }
            int panes = BoundsLayout.GetRegions(bounds, Rectangle.Empty).Length;
            for (int i = 0; i < chosen.Count && i < panes; i++)
                chosen[i].WindowID = i + 1;
            RunInBackground(() =>
            {
                Rectangle[] regions = BoundsLayout.GetRegions(bounds, Desktop.Current.GetWorkingArea(deviceName));
                for (int i = 0; i < chosen.Count && i < regions.Length; i++)
                    Desktop.Current.MoveWindow(chosen[i], regions[i]);
            });
        }

        /// <summary>One move at a time; OnMoveWindowsCompleted is raised on the UI dispatcher when it ends.</summary>
        void RunInBackground(Action move)
        {
            if (Interlocked.CompareExchange(ref applying, 1, 0) != 0)
                return;
            Task.Run(() =>
            {
                try
                {
                    move();
                }
                finally
                {
                    Interlocked.Exchange(ref applying, 0);
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        wndViewModel.Refresh();
                        dlg_MoveWindowsCompleted handler = OnMoveWindowsCompleted;
                        if (handler != null)
                            handler();
                    }));
                }
            });
        }

        void Arrange(string deviceName, BoundsType bounds, List<string> paths)
        {
            Rectangle[] panes = BoundsLayout.GetRegions(bounds, Desktop.Current.GetWorkingArea(deviceName));
            List<WindowInfo> placed = new List<WindowInfo>();
            List<WindowInfo> windows = Desktop.Current.GetWindows();
            for (int i = 0; i < panes.Length && i < paths.Count; i++)
            {
                if (string.IsNullOrEmpty(paths[i]))
                    continue;
                WindowInfo window = FindWindow(windows, paths[i], placed);
                if (window == null)
                    window = Launch(paths[i], placed);
                if (window == null)
                    continue;
                placed.Add(window);
                Desktop.Current.MoveWindow(window, panes[i]);
            }
        }

        /// <summary>Topmost listed window of that executable not yet placed, or null.</summary>
        static WindowInfo FindWindow(List<WindowInfo> windows, string path, List<WindowInfo> placed)
        {
            foreach (WindowInfo window in windows)
            {
                if (!placed.Exists(p => p == window || (p.Handle != IntPtr.Zero && p.Handle == window.Handle))
                    && string.Equals(window.ProcessPath, path, StringComparison.OrdinalIgnoreCase))
                    return window;
            }
            return null;
        }

        /// <summary>Starts the executable and waits up to 10 s for a window of it.</summary>
        static WindowInfo Launch(string path, List<WindowInfo> placed)
        {
            if (!Desktop.Current.Start(path))
                return null; // the pane stays empty
            for (int tries = 0; tries < 40; tries++)
            {
                WindowInfo window = FindWindow(Desktop.Current.GetWindows(), path, placed);
                if (window != null)
                    return window;
                Thread.Sleep(250);
            }
            return null;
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
