// Stand-in for the mouse-settings manager of GamingOSDLiteLibrary, which is not to be had: reads and sets the
// system pointer speed, wheel scroll lines and double-click time, and reports when they change, as
// src/GamingMonitor/Features/Setting/SettingViewModel.cs uses it. Plain user32 P/Invoke; Windows only.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace GamingOSDLiteLibrary.Mouse
{
    /// <summary>
    /// Reads and writes the system mouse settings. Between Start and Stop it checks them once a second and
    /// raises OnUpdateMouseInfo (on a thread-pool thread) when any of the three has changed.
    /// </summary>
    public class MouseManager
    {
        /// <summary>
        /// Raised while watching, when the pointer speed, wheel lines or double-click time differs from the
        /// last check.
        /// </summary>
        public event EventHandler OnUpdateMouseInfo;

        private const int PollIntervalMilliseconds = 1000;

        private readonly object sync = new object();
        private Timer timer;
        private int pollBusy;
        private int lastMoveSpeed;
        private int lastWheelLines;
        private int lastDoubleClickTime;

        /// <summary>
        /// Starts watching the settings; does nothing if already watching.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (timer != null)
                {
                    return;
                }
                lastMoveSpeed = GetMoveSpeed();
                lastWheelLines = GetWheelScrollingNumber();
                lastDoubleClickTime = GetDoubleClickTime();
                timer = new Timer(Poll, null, PollIntervalMilliseconds, PollIntervalMilliseconds);
            }
        }

        /// <summary>
        /// Stops watching the settings; does nothing if not watching.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                if (timer == null)
                {
                    return;
                }
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// The pointer speed, 1 (slowest) to 20 (fastest).
        /// </summary>
        public int GetMoveSpeed()
        {
            return GetSetting(SPI_GETMOUSESPEED);
        }

        /// <summary>
        /// Sets and saves the pointer speed (1 to 20); false if Windows refused the value.
        /// </summary>
        public bool SetMoveSpeed(uint speed)
        {
            // For this setting the value itself goes in the pointer argument.
            return SystemParametersInfo(SPI_SETMOUSESPEED, 0, new IntPtr(speed), SPIF_UPDATEINIFILE | SPIF_SENDCHANGE);
        }

        /// <summary>
        /// The lines scrolled per wheel notch (-1 means "one screen at a time").
        /// </summary>
        public int GetWheelScrollingNumber()
        {
            return GetSetting(SPI_GETWHEELSCROLLLINES);
        }

        private static int GetSetting(uint action)
        {
            int value = 0;
            if (!SystemParametersInfo(action, 0, ref value, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return value;
        }

        /// <summary>
        /// Sets and saves the lines scrolled per wheel notch; false if Windows refused the value.
        /// </summary>
        public bool SetWheelScrollingNumber(uint lines)
        {
            return SystemParametersInfo(SPI_SETWHEELSCROLLLINES, lines, IntPtr.Zero, SPIF_UPDATEINIFILE | SPIF_SENDCHANGE);
        }

        /// <summary>
        /// The double-click time in milliseconds.
        /// </summary>
        public int GetDoubleClickTime()
        {
            return (int)GetDoubleClickTimeNative();
        }

        /// <summary>
        /// Sets and saves the double-click time in milliseconds; false if Windows refused the value.
        /// </summary>
        public bool SetDoubleClickTime(uint milliseconds)
        {
            return SystemParametersInfo(SPI_SETDOUBLECLICKTIME, milliseconds, IntPtr.Zero, SPIF_UPDATEINIFILE | SPIF_SENDCHANGE);
        }

        private void Poll(object state)
        {
            // Skips a tick while the previous one is still running.
            if (Interlocked.Exchange(ref pollBusy, 1) == 1)
            {
                return;
            }
            try
            {
                int speed, lines, doubleClick;
                try
                {
                    speed = GetMoveSpeed();
                    lines = GetWheelScrollingNumber();
                    doubleClick = GetDoubleClickTime();
                }
                catch (Win32Exception)
                {
                    return;
                }

                bool changed;
                lock (sync)
                {
                    if (timer == null)
                    {
                        return;
                    }
                    changed = speed != lastMoveSpeed || lines != lastWheelLines || doubleClick != lastDoubleClickTime;
                    lastMoveSpeed = speed;
                    lastWheelLines = lines;
                    lastDoubleClickTime = doubleClick;
                }

                EventHandler handler = OnUpdateMouseInfo;
                if (changed && handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            finally
            {
                Interlocked.Exchange(ref pollBusy, 0);
            }
        }

        private const uint SPI_SETDOUBLECLICKTIME = 0x0020;
        private const uint SPI_GETWHEELSCROLLLINES = 0x0068;
        private const uint SPI_SETWHEELSCROLLLINES = 0x0069;
        private const uint SPI_GETMOUSESPEED = 0x0070;
        private const uint SPI_SETMOUSESPEED = 0x0071;
        private const uint SPIF_UPDATEINIFILE = 0x01;
        private const uint SPIF_SENDCHANGE = 0x02;

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        [DllImport("user32.dll", EntryPoint = "GetDoubleClickTime")]
        private static extern uint GetDoubleClickTimeNative();
    }
}
