using System;

namespace UC_Dynamic
{
    /// <summary>
    /// The PDF canvas window's notices to the pages: opened, closed, and its location asked for.
    /// </summary>
    public static class PdfCanvas
    {
        public static event EventHandler OnOpenCanvasEvent;
        public static event EventHandler OnCloseCanvasEvent;
        public static event EventHandler OnGetLocation;
    }
}
