// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the list of
// connected monitors (System.Windows.Forms.Screen plus the names of the monitors on each display output).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SecondScreenLibrary
{
    /// <summary>One display output.</summary>
    public class DeviceInfo
    {
        /// <summary>GDI device name, e.g. \\.\DISPLAY1.</summary>
        public string DeviceName { get; set; }

        /// <summary>Names of the monitors on this output, joined with " | " when several share it.</summary>
        public string FriendlyName { get; set; }
    }

    public class DeviceListViewModel
    {
        public ObservableCollection<DeviceInfo> DisplayDevList { get; private set; }

        internal DeviceListViewModel()
        {
            DisplayDevList = new ObservableCollection<DeviceInfo>();
        }

        /// <summary>Rebuilds the list from the current screens. Call on the thread that owns the list.</summary>
        internal void Refresh()
        {
            DisplayDevList.Clear();
            foreach (Screen screen in Screen.AllScreens)
            {
                string names = string.Join(" | ", MonitorNames(screen.DeviceName));
                DisplayDevList.Add(new DeviceInfo
                {
                    DeviceName = screen.DeviceName,
                    FriendlyName = names.Length > 0 ? names : screen.DeviceName,
                });
            }
        }

        /// <summary>The screen whose device name matches, else the primary screen.</summary>
        internal static Screen FindScreen(string deviceName)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.DeviceName == deviceName)
                    return screen;
            }
            return Screen.PrimaryScreen;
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
    }
}
