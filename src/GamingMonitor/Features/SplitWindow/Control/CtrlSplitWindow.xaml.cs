/*
 * Lets the user pick windows and monitor devices for the second-screen feature, taking its data
 * from an ISecondScreen found in the DataContext. Hovering a window entry opens its tooltip, which
 * registers a live DWM thumbnail of that window. The thumbnail is drawn into the application's
 * main window over the preview image, and the placeholder image is hidden. previewWinInfo holds
 * the window being previewed. Display-settings and user-preference changes re-register that window
 * so the thumbnail follows the new size and scale. Unselect, ReceiveMessage, Close, the clean
 * button and the apply button each unregister the thumbnail, clear previewWinInfo and show the
 * placeholder again.
 */
using GamingMonitor.Features.Interface;
using Microsoft.Win32;
using SecondScreenLibrary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GamingMonitor.Features.SplitWindow.Control
{
    /// <summary>
    /// CtrlSplitWindow.xaml 的互動邏輯
    /// </summary>
    public partial class CtrlSplitWindow : UserControl, IControl
    {
        /// <summary>
        /// Taken from DataContext once in Init; all list data and events come through it.
        /// </summary>
        ISecondScreen ISecondScrn = null;
        private BoundTypeCoordinator boundTypeCoordinator;
        /// <summary>
        /// Window whose thumbnail is shown now, or null; the system-event handlers redraw from it.
        /// </summary>
        private WindowInfo previewWinInfo = null;
        public event EventHandler OnControlEvent;
        private event EventHandler OnMicroKeyPressedEvent;
        public CtrlSplitWindow()
        {
            InitializeComponent();

            Init();
        }

        #region Public
        public void Select()
        {
            // The window list shows the windows open now, not those open when the panel was built.
            ISecondScrn.GetWndViewModel().Refresh();
        }
        /// <summary>
        /// Drops the live thumbnail and restores the placeholder image when the panel stops being
        /// the selected one.
        /// </summary>
        public void Unselect()
        {
            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
            previewWinInfo = null;
            PreviewWindowImage.Visibility = Visibility.Visible;
            PreviewVisable.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Ignores msg and its parameters; any forwarded message only resets the preview.
        /// </summary>
        public void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
            previewWinInfo = null;
            PreviewWindowImage.Visibility = Visibility.Visible;
            PreviewVisable.Visibility = Visibility.Collapsed;
        }

        public void Close()
        {
            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
            previewWinInfo = null;
            PreviewWindowImage.Visibility = Visibility.Visible;
            PreviewVisable.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Private function.
        void Init()
        {
            // DataContext must already be an ISecondScreen here; otherwise the cast gives null and
            // the next line throws.
            ISecondScrn = this.DataContext as ISecondScreen;
            boundTypeCoordinator = new BoundTypeCoordinator();
            boundTypeCoordinator.InitDevListInstance(ISecondScrn.GetDevViewModel());
            boundTypeCoordinator.InitWndListInstance(ISecondScrn.GetWndViewModel());
            // Builds the bound list once at startup; ISecrnScrn_OnDevListRefreshed rebuilds it on
            // later device changes.
            boundTypeCoordinator.RefreshBoundList();
            ISecondScrn.OnMoveWindowsCompleted += new SecondScreenViewModel.dlg_MoveWindowsCompleted(ISecondScrn_OnMoveWindowsCompleted);
            ISecondScrn.OnDevListRefreshed += new EventHandler(ISecondScrn_OnDevListRefreshed);

            // Either change can alter the main window's size or scale, so the open preview is
            // placed again.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Does nothing when no preview is open, since RegisterPreviewWindow returns on null.
            RegisterPreviewWindow(previewWinInfo);
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            RegisterPreviewWindow(previewWinInfo);
        }

        /// <summary>
        /// After a device refresh, each list with no selection selects its first entry, so a
        /// selection exists whenever the list has items.
        /// </summary>
        void ISecondScrn_OnDevListRefreshed(object sender, EventArgs e)
        {
            boundTypeCoordinator.RefreshBoundList();

            if (LvBoundsList.SelectedIndex < 0)
            {
                LvBoundsList.SelectedIndex = 0;
            }
            if (MonitorDeviceList.SelectedIndex < 0)
            {
                MonitorDeviceList.SelectedIndex = 0;
            }
        }
        void ISecondScrn_OnMoveWindowsCompleted()
        {
            if (OnControlEvent != null)
            {
                // Passes the control type as the sender and null as the event arguments.
                OnControlEvent(CtrlFactory.CtrlType.SplitWindow, null);
            }
        }

        private void LvWindowListScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollview = (ScrollViewer)sender;
            // Delta is positive for wheel-up, so a typical notch of 120 lowers the offset by 120
            // and scrolls up. Marking the event handled stops the inner list from scrolling as
            // well.
            scrollview.ScrollToVerticalOffset(scrollview.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void LvWindowList_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Handling the event stops WPF from shifting the window when a touch scroll reaches
            // the end of the list.
            e.Handled = true;
        }

        private void LvWindowList_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // The tooltip must come from a Grid whose Tag holds the WindowInfo of that row; a
            // sender of another type makes grid null and the Tag read throws.
            Grid grid = sender as Grid;
            if (grid.Tag != null)
            {
                previewWinInfo = (WindowInfo)grid.Tag;

                RegisterPreviewWindow(previewWinInfo);
            }
        }

        private void LvWindowList_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            Grid grid = sender as Grid;
            if (grid.Tag != null)
            {
                // Clears previewWinInfo too, so later display or preference changes do not bring
                // the thumbnail back.
                GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
                previewWinInfo = null;
            }
        }

        private void CleanBtn_Click(object sender, RoutedEventArgs e)
        {
            // Clears the chosen windows and resets the preview to the placeholder.
            LvWindowList.UnselectAll();

            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
            previewWinInfo = null;
            PreviewWindowImage.Visibility = Visibility.Visible;
            PreviewVisable.Visibility = Visibility.Collapsed;
        }

        private void LvWindowList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Unregister();
            previewWinInfo = null;
            PreviewWindowImage.Visibility = Visibility.Visible;
            PreviewVisable.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Converts the placeholder's size and margin from device-independent units to pixels. The
        /// result is the rectangle DWM uses in the main window. A null window is ignored.
        /// </summary>
        private void RegisterPreviewWindow(WindowInfo info)
        {
            if (info == null)
            {
                return;
            }

            double Scale = 1.0;
            try
            {
                // M11 is the horizontal device scale, for example 1.5 at 144 DPI. If the main
                // window has no presentation source, the exception is swallowed and 1.0 is used.
                Scale = System.Windows.PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice.M11;
            }
            catch
            {
            }

            // With Width 400, AppResizeFactor 1.0 and Scale 1.5, the thumbnail is 600 pixels wide.
            // Its position comes from the image's own Margin, not from where layout actually
            // places it.
            int width = (int)((PreviewWindowImage.Width) * AppSetting.AppResizeFactor * Scale);
            int height = (int)(PreviewWindowImage.Height * AppSetting.AppResizeFactor * Scale);
            int top = (int)((PreviewWindowImage.Margin.Top) * AppSetting.AppResizeFactor * Scale);
            int left = (int)((PreviewWindowImage.Margin.Left) * AppSetting.AppResizeFactor * Scale);

            // The live picture is drawn by DWM into the main window over the preview area.
            System.IntPtr mainWindow = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
            GamingOSDLiteLibrary.DWM.ThumbnailUtil.Register(mainWindow, info.Handle, left, top, width, height);
            PreviewWindowImage.Visibility = Visibility.Collapsed;
            PreviewVisable.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
