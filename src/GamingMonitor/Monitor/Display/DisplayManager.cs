/*
 * Wraps the Win32 display-settings calls exposed by `SafeNativeMethods`. It reads the current
 * DEVMODE for a named device, enumerates every mode of every adapter, converts DEVMODE into
 * `DisplaySettings`, and applies changes through `ChangeDisplaySettingsEx`.
 * `SetDisplayRefreshrate` saves the first DEVMODE it sees for a device in `DevModeDictionary`
 * before changing it, and `RestoreDisplayRefreshRate` reapplies that snapshot. A restore therefore
 * only succeeds after a set for the same device name in the same process. Most failures are caught
 * and turned into false, or into a 60 Hz default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;

namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// Provides methods for managing the display settings.
    /// </summary>
    internal static class DisplayManager
    {
        /// <summary>
        /// With `CDS_UPDATEREGISTRY` the change is applied now and written to the registry;
        /// `CDS_GLOBAL` stores it for all users.
        /// </summary>
        private const uint CDS_UPDATEREGISTRY = 0x00000001;
        private const uint CDS_GLOBAL = 0x00000008;
        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        private const uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
        private const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
        /// <summary>
        /// Passed as the mode index to request the currently active mode rather than an enumerated
        /// one.
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS = -1;

        #region Public Methods
        /// <summary>
        /// Reads the primary display (null device name) with index -1 and an empty `DeviceName`.
        /// Throws `InvalidOperationException` with the system error text if the query fails.
        /// </summary>
        public static DisplaySettings GetCurrentSettings()
        {
            return CreateDisplaySettingsObject(-1, GetDeviceMode(),"");
        }
        static List<DisplaySettings> PreDisplaySettings = new List<DisplaySettings>();
        
        /// <summary>
        /// Empties only `PreDisplaySettings`. The snapshots in `DevModeDictionary` used by restore
        /// are left as they are.
        /// </summary>
        public static void ClearPreDisplaySetting()
        {
            PreDisplaySettings.Clear();
        }

        /// <summary>
        /// Exact equality test. If the read fails without throwing, the default `Frequency` of 0
        /// makes this false for any nonzero rate.
        /// </summary>
        public static bool CheckDisplaySettings(string deviceName, uint rate)
        {
            try
            {
                DisplaySettings preSetting;
                GetDisplaySettings(deviceName, out preSetting);
                if (preSetting.Frequency == rate)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A failed read that does not throw returns the default 0. Only an exception produces 60.
        /// </summary>
        public static int GetDisplaySettingFrequency(string deviceName)
        {
            try
            {
                DisplaySettings preSetting;
                GetDisplaySettings(deviceName, out preSetting);
                return preSetting.Frequency;
            }
            catch
            {
                return 60;
            }
        }

  
/// <summary>
/// Changes the display settings of the specified device to the given mode.
/// </summary>
/// <param name="deviceName">The device whose settings are changed.</param>
/// <param name="mode">The display mode to set.</param>
/// <returns>An error message if the change failed; otherwise null.</returns>
private static string ChangeDisplaySetting(string deviceName, ref SafeNativeMethods.DEVMODE mode)
        {
            // Codes not listed below, including success, leave the message null. `Restart` is
            // treated as a failure because it also sets a message.
            int result = SafeNativeMethods.ChangeDisplaySettingsEx(deviceName, ref mode, IntPtr.Zero, CDS_UPDATEREGISTRY | CDS_GLOBAL, IntPtr.Zero);
            string ErrorMessage = null;
 
            switch ((DisplayChangeResult)result)
            {
                case DisplayChangeResult.BadDualView:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_BadDualView;
                    break;
                case DisplayChangeResult.BadParam:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_BadParam;
                    break;
                case DisplayChangeResult.BadFlags:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_BadFlags;
                    break;
                case DisplayChangeResult.NotUpdated:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_NotUpdated;
                    break;
                case DisplayChangeResult.BadMode:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_BadMode;
                    break;
                case DisplayChangeResult.Failed:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_Failed;
                    break;
                case DisplayChangeResult.Restart:
                    ErrorMessage = Properties.Resources.InvalidOperation_Disp_Change_Restart;
                    break;
            }
            return ErrorMessage;
        }

        /// <summary>
        /// Saves the device's current DEVMODE only the first time a device name is seen, so later
        /// calls never overwrite the pre-change snapshot. If the device is already at the requested
        /// rate (for example 144 requested at 144), it returns true without applying the flags.
        /// Exceptions yield false.
        /// </summary>
        public static bool SetDisplayRefreshrate(string devName,uint refreshrate,uint flag)
        {
            try
            {
                SafeNativeMethods.DEVMODE currentSettings = GetDisplaySettings(devName);
                if (!DevModeDictionary.ContainsKey(devName))
                {
                    DevModeDictionary.Add(devName, currentSettings);
                }
                currentSettings.dmDisplayFlags = flag;
                if (currentSettings.dmDisplayFrequency == refreshrate)
                {
                    return true;
                }
                currentSettings.dmDisplayFrequency = refreshrate;
                // A returned error message means the mode was rejected, so false is reported.
                var ret = ChangeDisplaySetting(devName, ref currentSettings);
                return ret == null;
            }
            catch
            {
                
                return false;
            }
        }

        /// <summary>
        /// Returns true whenever a snapshot exists, even if `ChangeDisplaySetting` reports an
        /// error, because its result is not checked. Returns false when no snapshot was saved. The
        /// snapshot stays stored after restoring.
        /// </summary>
        public static bool RestoreDisplayRefreshRate(string devName)
        {
            try
            {
                string name = string.Empty;
                if (DevModeDictionary.ContainsKey(devName)){
                    //set data to predefined mode
                    SafeNativeMethods.DEVMODE currentSettings = DevModeDictionary[devName];
                    var ret = ChangeDisplaySetting(devName, ref currentSettings);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                
                return false;
            }
        }
        /// <summary>
        /// The `EnumDisplaySettingsEx` result is ignored, so on failure the caller gets the freshly
        /// initialized DEVMODE.
        /// </summary>
        public static SafeNativeMethods.DEVMODE GetDisplaySettings(string devName)
        {
            string friendName = devName;
            var mode = new SafeNativeMethods.DEVMODE();
            mode.Initialize();
            SafeNativeMethods.EnumDisplaySettingsEx(friendName, ENUM_CURRENT_SETTINGS, ref mode, 0u);
            return mode;
        }

        /// <summary>
        /// Reverse lookup over `DisplayUtil.Query`. The last entry whose value equals the friendly
        /// name wins, and an empty string means no match.
        /// </summary>
        private static string FriendNameToDeviceName(string friendName)
        {
            string deviceName = string.Empty;
            var displayList = DisplayUtil.Query();
            foreach (var kvp in displayList)
            {
                if (kvp.Value.Equals(friendName))
                {
                    deviceName = kvp.Key;
                }
            }
            return deviceName;
        }
        
        /// <summary>
        /// Lazily walks adapters by index until `EnumDisplayDevices` fails, and for each adapter
        /// walks mode indexes from 0 until `EnumDisplaySettingsEx` fails. Native calls happen only
        /// as `MoveNext` advances, and the mode index restarts at 0 for each adapter.
        /// </summary>
        public static IEnumerator<DisplaySettings> GetModesEnumerator()
        {
            SafeNativeMethods.DEVMODE mode = new SafeNativeMethods.DEVMODE();
            mode.Initialize();
            int idx = 0;
            SafeNativeMethods.DisplayDevice device = new SafeNativeMethods.DisplayDevice();
            // Win32 requires `cb` to hold the structure size before `EnumDisplayDevices` fills it.
            device.cb = Marshal.SizeOf(device);
            uint id = 0;
            while (SafeNativeMethods.EnumDisplayDevices(null, id, ref device, 0))
            {
                while (SafeNativeMethods.EnumDisplaySettingsEx(device.DeviceName, idx, ref mode, 0))
                {
                    yield return CreateDisplaySettingsObject(idx++, mode, device.DeviceName);
                }
                
                idx = 0;
                ++id;
            }
        }

        /// <summary>
        /// Index -2 marks a current-settings read for a named device. On failure it returns false
        /// and leaves the default struct in the out parameter.
        /// </summary>
        public static bool GetDisplaySettings(string devName,out DisplaySettings dSetting)
        {
            dSetting = default(DisplaySettings);
            var mode = new SafeNativeMethods.DEVMODE();
            mode.Initialize();
            if (SafeNativeMethods.EnumDisplaySettingsEx(devName, ENUM_CURRENT_SETTINGS, ref mode, 0))
            {
                dSetting = CreateDisplaySettingsObject(-2, mode, devName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the unsigned DEVMODE fields into ints and casts the orientation value to
        /// `Orientation`. Callers pass -1 for the primary's current mode, -2 for a named device's
        /// current mode, and 0 upward for enumerated modes.
        /// </summary>
        public static  DisplaySettings CreateDisplaySettingsObject(int idx, SafeNativeMethods.DEVMODE mode,string devName)
        {
          return new DisplaySettings
                {
                    Index = idx,
                    Width = (int)mode.dmPelsWidth,
                    Height = (int)mode.dmPelsHeight,
                    Orientation = (Orientation)(int)mode.dmDisplayOrientation,
                    BitCount = (int)mode.dmBitsPerPel,
                    Frequency = (int)mode.dmDisplayFrequency,
                    DeviceName = devName,
                    Flag = (int)mode.dmDisplayFlags
                };
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads the current mode of the primary display. On failure it throws with the formatted
        /// last Win32 error.
        /// </summary>
        private static SafeNativeMethods.DEVMODE GetDeviceMode()
        {
            var mode = new SafeNativeMethods.DEVMODE();
            mode.Initialize();
            if (SafeNativeMethods.EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref mode))
            {
                return mode;
            }
            throw new InvalidOperationException(GetLastError());
        }

        /// <summary>
        /// Asks `FormatMessage` for the system text of the last Win32 error and falls back to a
        /// resource string when that call returns 0.
        /// </summary>
        private static string GetLastError()
        {
            int errorCode = Marshal.GetLastWin32Error();
            string errorMessage;
            if (SafeNativeMethods.FormatMessage(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_FROM_SYSTEM, 2048u, (uint)errorCode, 0, out errorMessage, 0, 0) == 0)
            {
                errorMessage = Properties.Resources.InvalidOperation_FatalError;
            }
            return errorMessage;
        }
        #endregion

        /// <summary>
        /// Pre-change DEVMODE snapshots keyed by the device name exactly as passed in
        /// (case-sensitive). Entries are only added and read, never removed.
        /// </summary>
        private static Dictionary<string, SafeNativeMethods.DEVMODE> DevModeDictionary = new Dictionary<string, SafeNativeMethods.DEVMODE>();
 
    }

    /// <summary>
    /// Contains display settings.
    /// </summary>
    public struct DisplaySettings
    {
        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the display width.
        /// </summary>
        /// <value>The display's width.</value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the display height.
        /// </summary>
        /// <value>The display's height.</value>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the display orientation.
        /// </summary>
        /// <value>The orientation.</value>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// Gets or sets the number of bits per pixel used by the display.
        /// </summary>
        /// <value>The number of bits per pixel.</value>
        public int BitCount { get; set; }

        /// <summary>
        /// Gets or sets display refresh frequency.
        /// </summary>
        /// <value>The display refresh frequency.</value>
        public int Frequency { get; set; }

        /// <summary>
        /// Copy of `dmDisplayFlags`. `DisplayController` stores it with the best frequency and
        /// passes it back to `SetDisplayRefreshrate`.
        /// </summary>
        public int Flag { get; set; }
        /// <summary>
        /// Empty for `GetCurrentSettings`; otherwise the adapter or device name the mode was read
        /// for.
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// Returns a string representation of the display settings.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Formats with the current culture and prints the orientation as its integer value.
            return string.Format(CultureInfo.CurrentCulture, "{0} by {1}, {2}, {3} Bit, {4} Hertz, Name: {5}, Flag: {6}", Width, Height, (int)Orientation, BitCount, Frequency, DeviceName, Flag);
        }
    }
}
