/*
 * Finds the attached screens whose device description contains one of the
 * `MonitorHelper.MonitorModel` strings, then reads, raises, checks or restores their refresh rate
 * through `DisplayManager`. `CheckOptimizedRefreshRateSupported` must run first. It fills
 * `MonitorRefreshRate` with the highest frequency, and its flag, that each matching device offers
 * at its current resolution, keyed by the upper-cased device name. `OptimizeRefreshRate`,
 * `OnStartOptimizeRefreshRate` and `CheckCurrentRefreshRateOptimized` index that dictionary and
 * throw `KeyNotFoundException` for a device with no entry. The optimize methods record matched
 * names in `SetDeviceNameList`, which `RestoreRefreshRate` walks later. Outcomes reach listeners
 * through `OnSet`, and a successful optimize also sends a command through `RefreshRateHandler`.
 */
using System;
using System.Collections.Generic;
using GamingMonitor.Monitor;
using System.Windows;
using System.Windows.Forms;
using MonitorControlLibrary.Helper;

namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// use this singleton class to get or set monitor settings
    /// </summary>
    public class DisplayController { 

        /// <summary>
        /// Created on the first `GetInstance` call and reused after that, so the lists and
        /// dictionaries below persist across calls.
        /// </summary>
        private static DisplayController instance;
        private Dictionary<string, DisplaySettings> MonitorSettingList = new Dictionary<string, DisplaySettings>();
        /// <summary>
        /// Holds the device names matched by the most recent optimize call. `RestoreRefreshRate`
        /// only touches these, and nothing here clears it after a restore.
        /// </summary>
        private List<string> SetDeviceNameList = new List<string>();
        private RefreshRateHandler settingMessager = RefreshRateHandler.GetInstance();

        //need to check support or not
        private Dictionary<string, Tuple<int, int>> MonitorRefreshRate = new Dictionary<string, Tuple<int, int>>();


        /// <summary>
        /// Raised with a boxed bool as the sender (true for success, false for failure) and null
        /// event args, so handlers must cast the sender to read the result.
        /// </summary>
        public event EventHandler OnSet;
        public static DisplayController GetInstance()
        {
            if (instance == null)
            {
                instance = new DisplayController();
            }
            return instance;
        }

        /// <summary>
        /// Screens for which `DisplayUtil.FindDevice` returns false are dropped, so the result can
        /// be shorter than `Screen.AllScreens`.
        /// </summary>
        private static  List <DisplayUtil.DisplayDevice> GetDevicesFromAllScreens()
        {
            var devices = new List<DisplayUtil.DisplayDevice>();
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                DisplayUtil.DisplayDevice deviceInfo = new DisplayUtil.DisplayDevice();
                if (DisplayUtil.FindDevice(screen.DeviceName, ref deviceInfo))
                    devices.Add(deviceInfo);
            }
            return devices;
        }

        /// <summary>
        /// Rebuilds `SetDeviceNameList` and then applies the stored frequency (Item1) and display
        /// flags (Item2) to each device. The first failure raises `OnSet(false)` and returns,
        /// leaving devices already changed at their new rate. Any exception, including a missing
        /// dictionary key, is swallowed with no event raised.
        /// </summary>
        public void OptimizeRefreshRate()
        {
            try
            {
                var dGroup = GetDevicesFromAllScreens();
                var AllDisplayDeviceInfo = DisplayUtil.Query();
                SafeNativeMethods.DEVMODE currentSettings = new SafeNativeMethods.DEVMODE();
                currentSettings.Initialize();
                SetDeviceNameList.Clear();
                foreach (DisplayUtil.DisplayDevice device in dGroup)
                {
                    // The break keeps a device that matches several model strings from being added
                    // more than once.
                    foreach (string monitor in MonitorHelper.MonitorModel)
                    {
                        // Case-insensitive substring test: a description "Generic Abc123 Monitor"
                        // matches a model entry "abc123".
                        if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                        {
                            SetDeviceNameList.Add(device.DeviceName);
                            break;
                        }
                    }
                }

                //set display refreshrate
                foreach (var setDeviceName in SetDeviceNameList)
                {
                    // Keys are upper-cased here because `CheckOptimizedRefreshRateSupported`
                    // stored them upper-cased.
                    if (!DisplayManager.SetDisplayRefreshrate(setDeviceName, (uint)MonitorRefreshRate[setDeviceName.ToUpperInvariant()].Item1, (uint)MonitorRefreshRate[setDeviceName.ToUpperInvariant()].Item2))
                    {
                        if (OnSet != null)
                        {
                            OnSet(false, null);
                        }
                        return;
                    }
                }
                if (OnSet != null)
                {
                    OnSet(true, null);
                }
                // Reached only when every listed device accepted its new rate.
                settingMessager.SendRefreshRateCmd();
            }catch(Exception e)
            {

            }
        }

        /// <summary>
        /// Same matching and applying as `OptimizeRefreshRate`, but success raises no
        /// `OnSet(true)`; only a failure raises `OnSet(false)`.
        /// </summary>
        public void OnStartOptimizeRefreshRate()
        {

            try
            {
                var dGroup = GetDevicesFromAllScreens();
                var AllDisplayDeviceInfo = DisplayUtil.Query();
                SafeNativeMethods.DEVMODE currentSettings = new SafeNativeMethods.DEVMODE();
                currentSettings.Initialize();
                SetDeviceNameList.Clear();
                foreach (DisplayUtil.DisplayDevice device in dGroup)
                {
                    foreach (string monitor in MonitorHelper.MonitorModel)
                    {
                        if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                        {
                            SetDeviceNameList.Add(device.DeviceName);
                            break;
                        }
                    }
                }

                //set display refreshrate
                foreach (var setDeviceName in SetDeviceNameList)
                {
                    if (!DisplayManager.SetDisplayRefreshrate(setDeviceName, (uint)MonitorRefreshRate[setDeviceName.ToUpperInvariant()].Item1, (uint)MonitorRefreshRate[setDeviceName.ToUpperInvariant()].Item2))
                    {
                        if (OnSet != null)
                        {
                            OnSet(false, null);
                        }
                        return;
                    }
                }
                settingMessager.SendRefreshRateCmd();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Reapplies the saved mode for each device from the last optimize. Each failed device
        /// raises `OnSet(false)` and the loop continues, so a later `OnSet(true)` can follow false
        /// events.
        /// </summary>
        public void RestoreRefreshRate()
        {
            try {
                foreach (var setDeviceName in SetDeviceNameList)
                {
                    if (!DisplayManager.RestoreDisplayRefreshRate(setDeviceName))
                    {
                        if (OnSet != null)
                        {
                            OnSet(false, null);
                        }
                    }
                }
                // `ClearPreDisplaySetting` runs here only when `OnSet` has subscribers, and it
                // leaves `DisplayManager`'s saved DEVMODE snapshots in place.
                if (OnSet != null)
                {
                    DisplayManager.ClearPreDisplaySetting();
                    OnSet(true, null);
                }
            }
            catch (Exception e)
            {
                DisplayManager.ClearPreDisplaySetting();
            }
        }

        /// <summary>
        /// Returns true as soon as a matching device runs at a frequency other than its stored
        /// best. For example, stored 144 and current 60 gives true. All equal, or no match, gives
        /// false. If the read fails, `Frequency` stays 0 and differs from any stored nonzero value.
        /// </summary>
        public bool CheckCurrentRefreshRateOptimized()
        {
            var dGroup = GetDevicesFromAllScreens();
            var AllDisplayDeviceInfo = DisplayUtil.Query();
            foreach (DisplayUtil.DisplayDevice device in dGroup)
            {
                foreach (string monitor in MonitorHelper.MonitorModel)
                {
                    if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                    {
                        DisplaySettings displaySetting;
                        DisplayManager.GetDisplaySettings(device.DeviceName, out displaySetting);
                        if (displaySetting.Frequency != MonitorRefreshRate[device.DeviceName.ToUpperInvariant()].Item1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds `MonitorRefreshRate` from scratch. For each matching device, every mode from
        /// all adapters with the same device name is scanned, keeping the highest frequency whose
        /// width and height equal the current resolution. Example: at 2560x1440 with modes 60, 120
        /// and 144 there, plus 165 at 1920x1080, the entry becomes (144, that mode's flag). The
        /// method returns true unconditionally.
        /// </summary>
        public bool CheckOptimizedRefreshRateSupported()
        {
            var dGroup = GetDevicesFromAllScreens();
            var AllDisplayDeviceInfo = DisplayUtil.Query();
            MonitorRefreshRate.Clear();//reset every time
            foreach (DisplayUtil.DisplayDevice device in dGroup)
            {
                foreach (string monitor in MonitorHelper.MonitorModel)
                {
                    if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                    {
                        if (!MonitorRefreshRate.ContainsKey(device.DeviceName.ToUpperInvariant()))
                        {
                            // Seeds (0, 0) so any real mode frequency beats it. A device with no
                            // mode at its current resolution keeps 0.
                            MonitorRefreshRate.Add(device.DeviceName.ToUpperInvariant(), new Tuple<int, int>(0, 0));
                        }
                        using (var modes = DisplayManager.GetModesEnumerator())
                        {
                            while (modes.MoveNext())
                            {
                                var m = modes.Current;
                                // Case-sensitive comparison of the enumerated adapter name with
                                // the screen's device name.
                                if (m.DeviceName.Equals(device.DeviceName))
                                {
                                    var dm = DisplayManager.GetDisplaySettings(device.DeviceName);
                                    // The strict `<` keeps the first mode seen among several with
                                    // the same top frequency.
                                    if (MonitorRefreshRate[device.DeviceName.ToUpperInvariant()].Item1 < m.Frequency &&
                                        dm.dmPelsWidth == m.Width && dm.dmPelsHeight == m.Height)
                                    {
                                        MonitorRefreshRate[device.DeviceName.ToUpperInvariant()] = new Tuple<int, int>(m.Frequency, m.Flag);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// True only when every matching device runs at exactly 144 Hz. Also true when no device
        /// matches.
        /// </summary>
        public bool CheckRefreshRateOptimized()
        {
            var dGroup = GetDevicesFromAllScreens();
            var AllDisplayDeviceInfo = DisplayUtil.Query();
            foreach (DisplayUtil.DisplayDevice device in dGroup)
            {
                foreach (string monitor in MonitorHelper.MonitorModel)
                { 
                    if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                    {
                        if (!DisplayManager.CheckDisplaySettings(device.DeviceName, 144))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reports the frequency of the first matching device found, or 60 when none matches.
        /// </summary>
        public int CheckRefreshRateValue()
        {
            var dGroup = GetDevicesFromAllScreens();
            var AllDisplayDeviceInfo = DisplayUtil.Query();
            foreach (DisplayUtil.DisplayDevice device in dGroup)
            {
                foreach (string monitor in MonitorHelper.MonitorModel)
                {
                    if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                    {
                        return DisplayManager.GetDisplaySettingFrequency(device.DeviceName);
                    }
                }
            }
            return 60;
        }

        /// <summary>
        /// True when any screen matches a model string. Any exception yields false.
        /// </summary>
        public bool CheckMonitorSupported()
        {
            try
            {
                var dGroup = GetDevicesFromAllScreens();
                var AllDisplayDeviceInfo = DisplayUtil.Query();
                foreach (DisplayUtil.DisplayDevice device in dGroup)
                {
                    foreach (string monitor in MonitorHelper.MonitorModel)
                    {
                        if (AllDisplayDeviceInfo[device.DeviceName].ToUpperInvariant().IndexOf(monitor.ToUpperInvariant()) >= 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {

            }
            return false;
        }

    }

    /// <summary>
    /// Read-only pairing of a `DisplaySettings` value with a friendly name, both fixed at
    /// construction.
    /// </summary>
    public class MonitorSettingInfo
    {
        private DisplaySettings settings;

        public DisplaySettings Settings
        {
            get { return settings; }
        }
        private string friendlyName;

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        public MonitorSettingInfo(DisplaySettings _settings, string _friendlyName)
        {
            settings = _settings;
            friendlyName = _friendlyName;
        }
    }
}
