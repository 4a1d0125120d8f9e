using System.Windows;

namespace GamingMonitor.Features
{
    /// <summary>
    /// Keeps the window that shows the features panel beside the main window when the main window
    /// moves or is resized. Nothing moves while the panel sits inside the main window itself.
    /// </summary>
    public class ApplicationsHandle
    {
        private FrameworkElement panel;

        public ApplicationsHandle(FrameworkElement panel)
        {
            this.panel = panel;
        }

        public void AdjustMainWindowLocation()
        {
            Window mainWindow = Application.Current.MainWindow;
            Window host = Window.GetWindow(panel);
            if (mainWindow == null || host == null || host == mainWindow)
            {
                return;
            }

            // Docked to the main window's right edge, top aligned.
            host.Left = mainWindow.Left + mainWindow.ActualWidth;
            host.Top = mainWindow.Top;
        }
    }
}
