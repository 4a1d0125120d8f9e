/*
 * Declares the P/Invoke signatures and structures used to list display adapters and monitors, read
 * and change their modes, and turn system error codes into text. The two structures must match the
 * native DEVMODEW and DISPLAY_DEVICEW layouts field for field, because they are marshalled
 * sequentially with Unicode strings. Callers prepare them first, with DEVMODE.Initialize or by
 * setting DisplayDevice.cb, before passing them by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// The Windows display-settings calls (user32) and message formatting (kernel32) DisplayManager uses.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Only the display branch of the native unions is declared: dmPositionX through
        /// dmDisplayFixedOutput take the place of the printer paper fields. Reordering or retyping
        /// any field therefore shifts every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEVMODE
        {
            /// <summary>
            /// These are counts of characters, not bytes; with Unicode marshalling each fixed
            /// string takes 64 bytes.
            /// </summary>
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public ushort dmSpecVersion;
            public ushort dmDriverVersion;
            public ushort dmSize;
            public ushort dmDriverExtra;
            public uint dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public uint dmDisplayOrientation;
            public uint dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public ushort dmLogPixels;
            public uint dmBitsPerPel;
            public uint dmPelsWidth;
            public uint dmPelsHeight;
            public uint dmDisplayFlags;
            /// <summary>
            /// Holds the refresh rate in hertz, for example 144, once EnumDisplaySettings has
            /// filled the structure.
            /// </summary>
            public uint dmDisplayFrequency;
            public uint dmICMMethod;
            public uint dmICMIntent;
            public uint dmMediaType;
            public uint dmDitherType;
            public uint dmReserved1;
            public uint dmReserved2;
            public uint dmPanningWidth;
            public uint dmPanningHeight;

            /// <summary>
            /// Sets the size fields the API checks before it fills the structure.
            /// </summary>
            public void Initialize()
            {
                // Both strings are exactly the fixed length and all null characters, so the
                // marshalled buffers start empty.
                dmDeviceName = new string(new char[CCHDEVICENAME]);
                dmFormName = new string(new char[CCHFORMNAME]);
                // The API reads dmSize to learn which structure version it was given;
                // dmDriverExtra 0 says no driver-private bytes follow.
                dmSize = (ushort)Marshal.SizeOf(typeof(DEVMODE));
                dmDriverExtra = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DisplayDevice
        {
            /// <summary>
            /// Must be set to Marshal.SizeOf of this structure before calling EnumDisplayDevices,
            /// or the call fails.
            /// </summary>
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        /// <summary>
        /// Returns a DISP_CHANGE code: 0 on success, a negative value when the mode is refused or
        /// cannot be set.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, uint dwflags, IntPtr lParam);

        /// <summary>
        /// iModeNum counts modes from 0 until the call returns false, and -1 reads the current
        /// mode. Only this import sets the last error, so Marshal.GetLastWin32Error is meaningful
        /// only after it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumDisplaySettingsEx(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode, uint dwFlags);

        /// <summary>
        /// A null lpDevice lists adapters, and an adapter's DeviceName lists the monitors on it;
        /// iDevNum runs from 0 until the call returns false.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DisplayDevice lpDisplayDevice, uint dwFlags);

        /// <summary>
        /// Returns the number of characters written, or 0 when no message was produced.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint FormatMessage(uint dwFlags, uint lpSource, uint dwMessageId, uint dwLanguageId, out string lpBuffer, uint nSize, uint Arguments);
    }
}
