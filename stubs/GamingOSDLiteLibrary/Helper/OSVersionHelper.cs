// Stand-in for the OS-version helper of GamingOSDLiteLibrary, which is not to be had: it tells which Windows release
// the program runs on, as src/GamingMonitor/App.xaml.cs asks for (warning on Windows 7 and Windows 8).
using System;
using System.Runtime.InteropServices;

namespace GamingOSDLiteLibrary.Helper
{
    /// <summary>
    /// Works out the Windows release the process runs on.
    /// </summary>
    public static class OSVersionHelper
    {
        /// <summary>
        /// The Windows releases told apart. Unknown stands for any other system (or a release not listed).
        /// </summary>
        public enum KnownOS
        {
            Unknown,
            WindowsXP,
            WindowsVista,
            Windows7,
            Windows8,
            Windows81,
            Windows10,
            Windows11,
        }

        /// <summary>
        /// Returns the Windows release the process runs on. Environment.OSVersion tells whether this is Windows
        /// NT at all; on .NET Framework it reports 6.2 (Windows 8) on Windows 8.1, 10 and 11 unless the exe's
        /// manifest declares those releases (src has no manifest), so the true version numbers are read with
        /// RtlGetVersion, which does not depend on the manifest, and Environment.OSVersion is the fallback.
        /// </summary>
        public static KnownOS GetOSVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
            {
                return KnownOS.Unknown;
            }

            int major = os.Version.Major;
            int minor = os.Version.Minor;
            int build = os.Version.Build;

            try
            {
                OSVERSIONINFOW info = new OSVERSIONINFOW();
                info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOW));
                if (RtlGetVersion(ref info) == 0)
                {
                    major = info.dwMajorVersion;
                    minor = info.dwMinorVersion;
                    build = info.dwBuildNumber;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            return Classify(major, minor, build);
        }

        private static KnownOS Classify(int major, int minor, int build)
        {
            if (major == 5 && (minor == 1 || minor == 2))
            {
                return KnownOS.WindowsXP;
            }
            if (major == 6)
            {
                switch (minor)
                {
                    case 0: return KnownOS.WindowsVista;
                    case 1: return KnownOS.Windows7;
                    case 2: return KnownOS.Windows8;
                    case 3: return KnownOS.Windows81;
                }
            }
            if (major == 10 && minor == 0)
            {
                // Windows 11 kept version 10.0; it starts at build 22000.
                return build >= 22000 ? KnownOS.Windows11 : KnownOS.Windows10;
            }
            return KnownOS.Unknown;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOW
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
        }

        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref OSVERSIONINFOW versionInfo);
    }
}
