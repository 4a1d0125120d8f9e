/*
 * Sizes and places WPF windows relative to the desktop work area. TransferWindowSize scales a
 * design size to the work-area height while keeping its aspect ratio, and it also shrinks the
 * result to fit the work-area width. TransferWindowPostion either centres the window or puts it at
 * given coordinates. InitScreenDPI records the display scale in a shared field.
 */
using System.Windows;

namespace UC_Dynamic
{
    public static class C_ScreenView
    {
        /// <summary>
        /// Global
        /// </summary>
        internal static double ScreenDPI = 1.0;
        /// <summary>
        /// 視窗高度相對於螢幕高度的比例
        /// </summary>
        internal static double DisplayMulti = 0.798D;
        /// <summary>
        /// 初始化 DPI
        /// </summary>
        /// <param name="In_Window"></param>
        /// <returns></returns>
        public static void InitScreenDPI(Window In_Window)
        {
            PresentationSource Target_PresentationSource = PresentationSource.FromVisual(In_Window);
            // M11 is the horizontal device-pixel scale, for example 1.5 at 144 DPI. FromVisual
            // returns null for a window without a presentation source, so call this only after the
            // window has one.
            ScreenDPI = Target_PresentationSource.CompositionTarget.TransformToDevice.M11;
        }
        /// <summary>
        /// 轉換視窗大小
        /// </summary>
        /// <param name="In_Window"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        public static Size TransferWindowSize(Window In_Window, double Width, double Height)
        {
            // Each call overwrites the shared ratio with 0.95 before using it.
            DisplayMulti = 0.95D;

            // Treats Height as a size designed for a 2160-pixel-tall screen. With a work area 1040
            // tall and a 1000×500 request, Max_Height is 1040/2160×1000×0.95 ≈ 457.4 and Max_Width
            // is ≈ 914.8.
            double Max_Height = (SystemParameters.WorkArea.Height / 2160.0D) * Height * DisplayMulti;
            double Max_Width = Max_Height * (Width / Height);

            // Continuing the example on a work area 800 wide, the width becomes 800 and the height
            // becomes 800/2 = 400, so the ratio is kept.
            if (Max_Width > SystemParameters.WorkArea.Width)
            {
                double Multi = SystemParameters.WorkArea.Width / Max_Width;
                Max_Width = Max_Width * Multi;
                Max_Height = Max_Width / (Width / Height);
            }

            if (In_Window != null)
            {
                In_Window.Width = Max_Width;
                In_Window.Height = Max_Height;
            }
            return new Size(Max_Width,
                            Max_Height);
        }
        /// <summary>
        /// 轉換視窗位置
        /// </summary>
        /// <param name="In_Window"></param>
        /// <param name="In_Left"></param>
        /// <param name="In_Top"></param>
        public static void TransferWindowPostion(Window In_Window, double In_Left, double In_Top)
        {
            if (In_Window != null)
            {
                In_Window.WindowStartupLocation = WindowStartupLocation.Manual;
                // The pair (0, 0) means "centre in the work area"; any other pair is used as an
                // absolute position.
                if (In_Left == 0.0D && In_Top == 0.0D)
                {
                    if (!double.IsNaN(In_Window.ActualWidth) && !double.IsNaN(In_Window.ActualHeight))
                    {
                        In_Window.Left = (SystemParameters.WorkArea.Width - In_Window.ActualWidth) / 2.0D;
                        In_Window.Top = (SystemParameters.WorkArea.Height - In_Window.ActualHeight) / 2.0D;
                    }
                }
                else
                {
                    In_Window.Left = In_Left;
                    In_Window.Top = In_Top;
                }
            }
        }
    }
}
