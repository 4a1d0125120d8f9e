/*
 * Two lookups of Windows display state. FindDevice walks EnumDisplayDevices by index until a name
 * matches. Query uses the display-configuration API in three steps: it sizes the buffers, fills
 * them with the active paths and modes, and then asks for each path's source GDI name and target
 * friendly name. The private structs at the end mirror the native layouts these calls read and
 * write, so their field order and sizes must match. The two methods share no state.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// Finds the Windows display devices (adapter outputs such as "\\.\DISPLAY1") and the monitors shown on them.
    /// </summary>
    internal static class DisplayUtil
    {
        /// <summary>
        /// One display device: its name and the adapter's description.
        /// </summary>
        public struct DisplayDevice
        {
            public string DeviceName;
            public string DeviceString;
        }

        /// <summary>
        /// Looks the display device of a screen (Screen.DeviceName) up among the devices Windows lists; false when
        /// none has that name.
        /// </summary>
        public static bool FindDevice(string deviceName, ref DisplayDevice deviceInfo)
        {
            // cb must hold the struct's size before the first call. The same struct is reused for
            // each index, and the loop ends when the call returns false past the last device.
            SafeNativeMethods.DisplayDevice device = new SafeNativeMethods.DisplayDevice();
            device.cb = Marshal.SizeOf(device);
            for (uint id = 0; SafeNativeMethods.EnumDisplayDevices(null, id, ref device, 0); id++)
            {
                // An exact, case-sensitive match: for "\\.\DISPLAY2" only the device with that
                // name is copied, and the search stops there.
                if (device.DeviceName == deviceName)
                {
                    deviceInfo.DeviceName = device.DeviceName;
                    deviceInfo.DeviceString = device.DeviceString;
                    return true;
                }
            }
            // deviceInfo is left as it came in when no device matches.
            return false;
        }

        /// <summary>
        /// The friendly name (from its EDID) of the monitor on each active display device, keyed by the device name.
        /// </summary>
        public static Dictionary<string, string> Query()
        {
            Dictionary<string, string> monitors = new Dictionary<string, string>();
            uint pathCount, modeCount;
            // On failure the empty dictionary is returned, so a caller sees a failure the same way
            // as no active display.
            if (GetDisplayConfigBufferSizes(QDC_ONLY_ACTIVE_PATHS, out pathCount, out modeCount) != ERROR_SUCCESS)
            {
                return monitors;
            }
            DISPLAYCONFIG_PATH_INFO[] paths = new DISPLAYCONFIG_PATH_INFO[pathCount];
            DISPLAYCONFIG_MODE_INFO[] modes = new DISPLAYCONFIG_MODE_INFO[modeCount];
            // QueryDisplayConfig may lower pathCount and modeCount to the numbers it actually
            // filled, which is why they are passed by ref and the loop runs to pathCount.
            if (QueryDisplayConfig(QDC_ONLY_ACTIVE_PATHS, ref pathCount, paths, ref modeCount, modes, System.IntPtr.Zero) != ERROR_SUCCESS)
            {
                return monitors;
            }
            for (int i = 0; i < pathCount; i++)
            {
                // Each path links a source (the adapter output seen as a GDI device) to a target
                // (the monitor). Both are named through a header whose size must be the full
                // struct size for DisplayConfigGetDeviceInfo to accept it.
                DISPLAYCONFIG_SOURCE_DEVICE_NAME source = new DISPLAYCONFIG_SOURCE_DEVICE_NAME();
                source.header.type = DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME;
                source.header.size = (uint)Marshal.SizeOf(typeof(DISPLAYCONFIG_SOURCE_DEVICE_NAME));
                source.header.adapterId = paths[i].sourceInfo.adapterId;
                source.header.id = paths[i].sourceInfo.id;
                DISPLAYCONFIG_TARGET_DEVICE_NAME target = new DISPLAYCONFIG_TARGET_DEVICE_NAME();
                target.header.type = DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME;
                target.header.size = (uint)Marshal.SizeOf(typeof(DISPLAYCONFIG_TARGET_DEVICE_NAME));
                target.header.adapterId = paths[i].targetInfo.adapterId;
                target.header.id = paths[i].targetInfo.id;
                // A path is skipped unless both names can be read. If two paths share a source,
                // the later target's name replaces the earlier one.
                if (DisplayConfigGetDeviceInfo(ref source) == ERROR_SUCCESS && DisplayConfigGetDeviceInfo(ref target) == ERROR_SUCCESS)
                {
                    monitors[source.viewGdiDeviceName] = target.monitorFriendlyDeviceName;
                }
            }
            return monitors;
        }

        #region QueryDisplayConfig

        /// <summary>
        /// Only paths that are currently active are counted and returned.
        /// </summary>
        private const uint QDC_ONLY_ACTIVE_PATHS = 0x00000002;
        private const int ERROR_SUCCESS = 0;
        private const uint DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME = 1;
        private const uint DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct LUID
        {
            public uint LowPart;
            public int HighPart;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_PATH_SOURCE_INFO
        {
            public LUID adapterId;
            public uint id;
            public uint modeInfoIdx;
            public uint statusFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_PATH_TARGET_INFO
        {
            public LUID adapterId;
            public uint id;
            public uint modeInfoIdx;
            public uint outputTechnology;
            public uint rotation;
            public uint scaling;
            public uint refreshRateNumerator;
            public uint refreshRateDenominator;
            public uint scanLineOrdering;
            public int targetAvailable;
            public uint statusFlags;
        }

        /// <summary>
        /// QueryDisplayConfig writes these arrays directly, so the layouts must match the native
        /// structs field for field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_PATH_INFO
        {
            public DISPLAYCONFIG_PATH_SOURCE_INFO sourceInfo;
            public DISPLAYCONFIG_PATH_TARGET_INFO targetInfo;
            public uint flags;
        }

        /// <summary>
        /// Only its size matters here (64 bytes: type, id, adapter and the mode union).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        private struct DISPLAYCONFIG_MODE_INFO
        {
            public uint infoType;
            public uint id;
            public LUID adapterId;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DISPLAYCONFIG_DEVICE_INFO_HEADER
        {
            public uint type;
            public uint size;
            public LUID adapterId;
            public uint id;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAYCONFIG_SOURCE_DEVICE_NAME
        {
            public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string viewGdiDeviceName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAYCONFIG_TARGET_DEVICE_NAME
        {
            public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
            public uint flags;
            public uint outputTechnology;
            public ushort edidManufactureId;
            public ushort edidProductCodeId;
            public uint connectorInstance;
            /// <summary>
            /// These are fixed-size inline character buffers: 32 characters for the GDI name, and
            /// 64 and 128 for the monitor name and path.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string monitorFriendlyDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string monitorDevicePath;
        }

        /// <summary>
        /// Returns a Win32 error code, where ERROR_SUCCESS is zero.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetDisplayConfigBufferSizes(uint flags, out uint numPathArrayElements, out uint numModeInfoArrayElements);

        [DllImport("user32.dll")]
        private static extern int QueryDisplayConfig(uint flags, ref uint numPathArrayElements, [Out] DISPLAYCONFIG_PATH_INFO[] pathArray, ref uint numModeInfoArrayElements, [Out] DISPLAYCONFIG_MODE_INFO[] modeInfoArray, System.IntPtr currentTopologyId);

        /// <summary>
        /// There are two overloads of one native function, each passing a different request struct
        /// by ref, and the header's type field tells Windows which request it is.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_SOURCE_DEVICE_NAME deviceName);

        [DllImport("user32.dll")]
        private static extern int DisplayConfigGetDeviceInfo(ref DISPLAYCONFIG_TARGET_DEVICE_NAME deviceName);

        #endregion
    }
}
