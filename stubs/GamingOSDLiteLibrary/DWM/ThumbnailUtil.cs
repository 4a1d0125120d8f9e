// Stand-in for the DWM thumbnail helper of GamingOSDLiteLibrary, which is not to be had: only the Unregister that
// src/GamingMonitor/Features/SplitWindow/Control/CtrlSplitWindow.xaml.cs calls to drop the live window preview.
namespace GamingOSDLiteLibrary.DWM
{
    /// <summary>
    /// Live window previews (DWM thumbnails).
    /// </summary>
    public static class ThumbnailUtil
    {
        /// <summary>
        /// Drops the preview registered through this helper. src never registers one (CtrlSplitWindow's
        /// RegisterPreviewWindow works out the rectangle and stops there), so this stand-in has no Register and
        /// there is never a preview to drop: the call does nothing.
        /// </summary>
        public static void Unregister()
        {
        }
    }
}
