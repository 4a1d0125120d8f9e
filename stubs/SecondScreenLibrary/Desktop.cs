// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the desktop the
// engine works on (display outputs, top-level windows, starting and moving applications). By default that is
// Windows' own, through System.Windows.Forms.Screen and user32; a host without Windows (the tests) sets its own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SecondScreenLibrary
{
    /// <summary>What the engine asks of the desktop.</summary>
    public interface IDesktop
    {
        /// <summary>The display outputs, in Windows' order.</summary>
        List<DeviceInfo> GetDevices();

        /// <summary>Working area of the output named deviceName; the primary output's for an unknown name.</summary>
        Rectangle GetWorkingArea(string deviceName);

        /// <summary>The visible, unowned top-level windows with a title, topmost first.</summary>
        List<WindowInfo> GetWindows();

        /// <summary>Starts the executable; false if it could not be started.</summary>
        bool Start(string path);

        /// <summary>Restores the window if it is minimised or maximised and puts it at bounds.</summary>
        void MoveWindow(WindowInfo window, Rectangle bounds);
    }

    public static class Desktop
    {
        /// <summary>The desktop in use; set it before a SecondScreenViewModel is created.</summary>
        public static IDesktop Current = new WindowsDesktop();
    }

    /// <summary>Windows' desktop.</summary>
    internal class WindowsDesktop : IDesktop
    {
        public List<DeviceInfo> GetDevices()
        {
            List<DeviceInfo> devices = new List<DeviceInfo>();
            foreach (Screen screen in Screen.AllScreens)
            {
                string names = string.Join(" | ", MonitorNames(screen.DeviceName));
                devices.Add(new DeviceInfo
                {
                    DeviceName = screen.DeviceName,
                    FriendlyName = names.Length > 0 ? names : screen.DeviceName,
                });
            }
            return devices;
        }

        public Rectangle GetWorkingArea(string deviceName)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.DeviceName == deviceName)
                    return screen.WorkingArea;
            }
            return Screen.PrimaryScreen.WorkingArea;
        }

        public List<WindowInfo> GetWindows()
        {
            List<WindowInfo> found = new List<WindowInfo>();
            NativeMethods.EnumWindows((hWnd, lParam) =>
            {
                int length = NativeMethods.GetWindowTextLength(hWnd);
                if (length > 0 && NativeMethods.IsWindowVisible(hWnd) && NativeMethods.GetWindow(hWnd, NativeMethods.GW_OWNER) == IntPtr.Zero)
                {
                    StringBuilder title = new StringBuilder(length + 1);
                    NativeMethods.GetWindowText(hWnd, title, title.Capacity);
                    found.Add(new WindowInfo { Handle = hWnd, Title = title.ToString(), ProcessPath = GetProcessPath(hWnd) });
                }
                return true;
            }, IntPtr.Zero);
            return found;
        }

        public bool Start(string path)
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
                return true;
            }
            catch (Exception)
            {
                return false; // missing or unstartable file
            }
        }

        public void MoveWindow(WindowInfo window, Rectangle r)
        {
            if (NativeMethods.IsIconic(window.Handle) || NativeMethods.IsZoomed(window.Handle))
                NativeMethods.ShowWindow(window.Handle, NativeMethods.SW_RESTORE);
            NativeMethods.SetWindowPos(window.Handle, IntPtr.Zero, r.X, r.Y, r.Width, r.Height,
                NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_SHOWWINDOW);
        }

        static List<string> MonitorNames(string adapterDeviceName)
        {
            List<string> names = new List<string>();
            NativeMethods.DISPLAY_DEVICE dd = new NativeMethods.DISPLAY_DEVICE();
            dd.cb = Marshal.SizeOf(typeof(NativeMethods.DISPLAY_DEVICE));
            for (uint i = 0; NativeMethods.EnumDisplayDevices(adapterDeviceName, i, ref dd, 0); i++)
            {
                if ((dd.StateFlags & NativeMethods.DISPLAY_DEVICE_ACTIVE) != 0 && !string.IsNullOrEmpty(dd.DeviceString))
                    names.Add(dd.DeviceString);
                dd.cb = Marshal.SizeOf(typeof(NativeMethods.DISPLAY_DEVICE));
            }
            return names;
        }

        static string GetProcessPath(IntPtr hWnd)
        {
            uint pid;
            NativeMethods.GetWindowThreadProcessId(hWnd, out pid);
            IntPtr process = NativeMethods.OpenProcess(NativeMethods.PROCESS_QUERY_LIMITED_INFORMATION, false, pid);
            if (process == IntPtr.Zero)
                return "";
            try
            {
                StringBuilder path = new StringBuilder(1024);
                int size = path.Capacity;
                return NativeMethods.QueryFullProcessImageName(process, 0, path, ref size) ? path.ToString(0, size) : "";
            }
            finally
            {
                NativeMethods.CloseHandle(process);
            }
        }
    }
}
