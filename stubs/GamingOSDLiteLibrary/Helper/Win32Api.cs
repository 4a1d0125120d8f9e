// Stand-in for the Win32 helper of GamingOSDLiteLibrary, which is not to be had: window lookup and messages,
// Windows shortcuts (Magnifier, Connect, Project), the Display and Power & sleep settings pages, and a timed
// shutdown, as src/GamingMonitor (App.xaml.cs, Features/Setting) calls them. Plain user32 P/Invoke and Windows'
// own tools; Windows only.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace GamingOSDLiteLibrary.Helper
{
    /// <summary>
    /// Thin wrappers over Win32 and the Windows tools the settings page opens.
    /// </summary>
    public static class Win32Api
    {
        /// <summary>
        /// What OpenMagnifier does with Windows Magnifier.
        /// </summary>
        public enum MagnifierMode
        {
            /// <summary>Win + Plus: starts Magnifier if needed and zooms in one step.</summary>
            ZoomIn,
            /// <summary>Win + Minus: zooms out one step.</summary>
            ZoomOut,
            /// <summary>Win + Esc: closes Magnifier.</summary>
            Close,
        }

        /// <summary>
        /// Finds a top-level window by class name and/or title (either may be null); IntPtr.Zero if there is none.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Posts message msg with the given parameters to the window's queue and returns at once; false if the
        /// message could not be posted (e.g. hWnd is not a window).
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
        {
            return PostMessageW(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
        }

        /// <summary>
        /// Drives Windows Magnifier through its own shortcuts.
        /// </summary>
        public static void OpenMagnifier(MagnifierMode mode)
        {
            switch (mode)
            {
                case MagnifierMode.ZoomIn:
                    PressKeys(VK_LWIN, VK_OEM_PLUS);
                    break;
                case MagnifierMode.ZoomOut:
                    PressKeys(VK_LWIN, VK_OEM_MINUS);
                    break;
                case MagnifierMode.Close:
                    PressKeys(VK_LWIN, VK_ESCAPE);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, "Unknown magnifier mode.");
            }
        }

        /// <summary>
        /// Opens the Connect pane (Win + K) for wireless displays.
        /// </summary>
        public static void ShowConnectApp()
        {
            PressKeys(VK_LWIN, (byte)'K');
        }

        /// <summary>
        /// Opens the Project pane (Win + P).
        /// </summary>
        public static void ShowProjectCharmBar()
        {
            PressKeys(VK_LWIN, (byte)'P');
        }

        /// <summary>
        /// Opens Windows' display settings: the Settings page on Windows 10 and later, the Control Panel applet
        /// before.
        /// </summary>
        public static void ShowWindowsDisplayPanel()
        {
            if (HasSettingsApp())
            {
                ShellOpen("ms-settings:display", null);
            }
            else
            {
                ShellOpen(Path.Combine(Environment.SystemDirectory, "control.exe"), "desk.cpl");
            }
        }

        /// <summary>
        /// Opens Windows' power and sleep settings: the Settings page on Windows 10 and later, the Power Options
        /// applet before.
        /// </summary>
        public static void ShowWindowsPowerAndSleepPanel()
        {
            if (HasSettingsApp())
            {
                ShellOpen("ms-settings:powersleep", null);
            }
            else
            {
                ShellOpen(Path.Combine(Environment.SystemDirectory, "control.exe"), "powercfg.cpl");
            }
        }

        /// <summary>
        /// Schedules a shutdown of the PC in the given number of seconds (shutdown /s /t). Windows takes 0 to
        /// 315360000 seconds (ten years).
        /// </summary>
        public static void ShutDownWithTime(int second)
        {
            if (second < 0 || second > MaxShutdownDelaySeconds)
            {
                throw new ArgumentOutOfRangeException("second", second, "Windows takes 0 to 315360000 seconds.");
            }
            RunShutdown("/s /t " + second.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Cancels a scheduled shutdown (shutdown /a); nothing happens if none is pending.
        /// </summary>
        public static void StopShutdown()
        {
            RunShutdown("/a");
        }

        private const int MaxShutdownDelaySeconds = 315360000;

        private const byte VK_ESCAPE = 0x1B;
        private const byte VK_LWIN = 0x5B;
        private const byte VK_OEM_PLUS = 0xBB;
        private const byte VK_OEM_MINUS = 0xBD;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        /// <summary>
        /// Presses the keys down in order and releases them in reverse order, as a shortcut is typed.
        /// </summary>
        private static void PressKeys(params byte[] keys)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                keybd_event(keys[i], 0, 0, UIntPtr.Zero);
            }
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                keybd_event(keys[i], 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
            }
        }

        private static bool HasSettingsApp()
        {
            OSVersionHelper.KnownOS os = OSVersionHelper.GetOSVersion();
            return os == OSVersionHelper.KnownOS.Windows10 || os == OSVersionHelper.KnownOS.Windows11;
        }

        private static void ShellOpen(string target, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(target);
            if (arguments != null)
            {
                info.Arguments = arguments;
            }
            info.UseShellExecute = true;
            using (Process.Start(info))
            {
            }
        }

        private static void RunShutdown(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "shutdown.exe"), arguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process.Start(info))
            {
            }
        }

        [DllImport("user32.dll", EntryPoint = "PostMessageW", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PostMessageW(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
    }
}
