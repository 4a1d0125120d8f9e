// Stand-in for the DWM thumbnail helper of GamingOSDLiteLibrary, which is not to be had: the live preview of a
// window that src/GamingMonitor/Features/SplitWindow/Control/CtrlSplitWindow.xaml.cs shows while the pointer rests
// on an entry of its window list (Register) and drops again (Unregister). Plain dwmapi P/Invoke; Windows only.
using System;
using System.Runtime.InteropServices;

namespace GamingOSDLiteLibrary.DWM
{
    /// <summary>
    /// Live window previews (DWM thumbnails). One preview at a time.
    /// </summary>
    public static class ThumbnailUtil
    {
        private static readonly object sync = new object();
        private static IntPtr thumbnail = IntPtr.Zero;

        /// <summary>
        /// Shows a live picture of window source inside window destination, in the rectangle given in device
        /// pixels from destination's client area; any preview shown before is dropped first.
        /// </summary>
        public static void Register(IntPtr destination, IntPtr source, int left, int top, int width, int height)
        {
            lock (sync)
            {
                Drop();
                IntPtr id;
                if (DwmRegisterThumbnail(destination, source, out id) != 0)
                {
                    return; // not a window DWM can show (closed in between, or composition off)
                }
                thumbnail = id;

                DWM_THUMBNAIL_PROPERTIES properties = new DWM_THUMBNAIL_PROPERTIES();
                properties.dwFlags = DWM_TNP_RECTDESTINATION | DWM_TNP_VISIBLE | DWM_TNP_OPACITY | DWM_TNP_SOURCECLIENTAREAONLY;
                properties.rcDestination = new RECT { Left = left, Top = top, Right = left + width, Bottom = top + height };
                properties.opacity = 255;
                properties.fVisible = true;
                properties.fSourceClientAreaOnly = false;
                DwmUpdateThumbnailProperties(thumbnail, ref properties);
            }
        }

        /// <summary>
        /// Drops the preview registered through this helper; does nothing when none is shown.
        /// </summary>
        public static void Unregister()
        {
            lock (sync)
            {
                Drop();
            }
        }

        private static void Drop()
        {
            if (thumbnail != IntPtr.Zero)
            {
                DwmUnregisterThumbnail(thumbnail);
                thumbnail = IntPtr.Zero;
            }
        }

        private const int DWM_TNP_RECTDESTINATION = 0x1;
        private const int DWM_TNP_OPACITY = 0x4;
        private const int DWM_TNP_VISIBLE = 0x8;
        private const int DWM_TNP_SOURCECLIENTAREAONLY = 0x10;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct DWM_THUMBNAIL_PROPERTIES
        {
            public int dwFlags;
            public RECT rcDestination;
            public RECT rcSource;
            public byte opacity;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fVisible;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fSourceClientAreaOnly;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmRegisterThumbnail(IntPtr dest, IntPtr src, out IntPtr thumb);

        [DllImport("dwmapi.dll")]
        private static extern int DwmUnregisterThumbnail(IntPtr thumb);

        [DllImport("dwmapi.dll")]
        private static extern int DwmUpdateThumbnailProperties(IntPtr thumb, ref DWM_THUMBNAIL_PROPERTIES props);
    }
}
