using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace GamingMonitor.Message
{
    /// <summary>
    /// Messages to other windows and programs: closing a window by its title, asking whether the
    /// detector's pipe is up, and the Windows tools the settings panel starts.
    /// </summary>
    public static class MsgSender
    {
        /// <summary>
        /// The pipe the detector serves (the one NamedPipeClient connects to).
        /// </summary>
        private const string DetectorPipeName = "msidcgamingmonitorpipe";

        private const uint WM_CLOSE = 0x0010;
        private const int ERROR_SEM_TIMEOUT = 121;

        private const uint SDC_APPLY = 0x00000080;

        private const int ToolDisplayProject = 1;
        private const int ToolOnScreenKeyboard = 2;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool WaitNamedPipe(string name, int timeout);

        [DllImport("user32.dll")]
        private static extern int SetDisplayConfig(uint numPathArrayElements, IntPtr pathArray, uint numModeInfoArrayElements, IntPtr modeInfoArray, uint flags);

        /// <summary>
        /// Asks the top-level window with this title, if there is one, to close.
        /// </summary>
        public static void CheckWindowExistToClose(string windowName)
        {
            try
            {
                IntPtr hWnd = FindWindow(null, windowName);
                if (hWnd != IntPtr.Zero)
                {
                    PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
                // No window system to ask: there is no window to close.
            }
        }

        /// <summary>
        /// True while the detector's pipe exists (free, or busy with another client).
        /// </summary>
        public static bool FindDetector()
        {
            if (WaitNamedPipe(@"\\.\pipe\" + DetectorPipeName, 1))
            {
                return true;
            }
            return Marshal.GetLastWin32Error() == ERROR_SEM_TIMEOUT;
        }

        /// <summary>
        /// Starts a Windows tool: 1 switches the display projection to the topology given in value
        /// (a DisplayModeType), 2 opens the on-screen keyboard.
        /// </summary>
        public static void SendToolMsg(int tool, int value)
        {
            switch (tool)
            {
                case ToolDisplayProject:
                    SetDisplayConfig(0, IntPtr.Zero, 0, IntPtr.Zero, SDC_APPLY | (uint)value);
                    break;
                case ToolOnScreenKeyboard:
                    Process.Start(new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "osk.exe")) { UseShellExecute = true });
                    break;
            }
        }
    }
}
