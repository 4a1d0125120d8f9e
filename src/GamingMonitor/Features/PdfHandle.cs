using System.Windows;

namespace GamingMonitor.Features
{
    /// <summary>
    /// Keeps the PDF canvas, a window the main window owns, inside the main window when the main
    /// window moves or is resized. The window showing the features panel is left to
    /// ApplicationsHandle.
    /// </summary>
    public class PdfHandle
    {
        private FrameworkElement panel;

        public PdfHandle(FrameworkElement panel)
        {
            this.panel = panel;
        }

        public void AdjustPdfCanvasWindowLocation()
        {
            Window mainWindow = Application.Current.MainWindow;
            if (mainWindow == null)
            {
                return;
            }

            Window featuresHost = Window.GetWindow(panel);
            foreach (Window canvas in mainWindow.OwnedWindows)
            {
                if (canvas == featuresHost)
                {
                    continue;
                }

                // The canvas is pushed back inside when the main window no longer covers it; its
                // top-left corner goes first when it is larger than the main window.
                double right = mainWindow.Left + mainWindow.ActualWidth - canvas.ActualWidth;
                double bottom = mainWindow.Top + mainWindow.ActualHeight - canvas.ActualHeight;
                canvas.Left = System.Math.Max(mainWindow.Left, System.Math.Min(canvas.Left, right));
                canvas.Top = System.Math.Max(mainWindow.Top, System.Math.Min(canvas.Top, bottom));
            }
        }
    }
}
