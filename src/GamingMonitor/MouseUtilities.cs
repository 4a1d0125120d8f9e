/*
 * Returns the current cursor position in a WPF visual's own coordinates by reading the screen
 * position from Win32 and converting it with PointFromScreen.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace GamingMonitor
{
    public class MouseUtilities
    {

        /// <summary>
        /// Sequential layout of two 32-bit integers matches the Win32 POINT structure, so it can be
        /// passed by reference to native code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public Int32 X;
            public Int32 Y;
        };
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pt);

        [DllImport("user32.dll")]
        private static extern bool ScreenToClient(
            IntPtr hwnd, ref Win32Point pt);

 

        public static Point GetMousePosition(Visual relativeTo)
        {
            Win32Point mouse;
            mouse = new Win32Point();
            GetCursorPos(ref mouse);

            // PointFromScreen requires the visual to be connected to a presentation source and
            // throws InvalidOperationException otherwise.
            return relativeTo.PointFromScreen(new Point((double)mouse.X, (double)mouse.Y));
        }

    }
}
