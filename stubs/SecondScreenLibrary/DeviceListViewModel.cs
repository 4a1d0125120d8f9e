// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the list of
// connected monitors (the display outputs of Desktop.Current, with the names of the monitors on each).
using System.Collections.ObjectModel;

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

        /// <summary>Rebuilds the list from the current outputs. Call on the thread that owns the list.</summary>
        internal void Refresh()
        {
            DisplayDevList.Clear();
            foreach (DeviceInfo device in Desktop.Current.GetDevices())
                DisplayDevList.Add(device);
        }
    }
}
