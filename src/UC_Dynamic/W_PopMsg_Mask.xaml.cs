/*
 * Shows a popup message window that registers itself as the shared DataCenter mask, is sized
 * through C_ScreenView, and keeps windows of its own and its owner's type together on screen. On
 * load it aligns to the first application window; after that, moving it drags those windows along.
 * A hook keeps the keyboard from opening the window menu. Closing puts a fresh mask into
 * DataCenter, and the cancel button also stops whichever camera feature
 * DataCenter.Stop_BrightnessorProfile names.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using GamingMonitor.TabPage.Profile;

namespace UC_Dynamic
{
    /// <summary>
    /// W_PopMsg_Mask.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopMsg_Mask : Window
    {
        
        /// <summary>
        /// True only while Window_Loaded positions the window, so Window_LocationChanged ignores
        /// that move.
        /// </summary>
        bool bActive = false;
        /// <summary>
        /// Static, so every mask instance shares it; the OK button sets it to false.
        /// </summary>
        public static bool bApplyYesNo = false;

        public W_PopMsg_Mask()
        {
            InitializeComponent();
            DataCenter._W_PopMsg_Mask = null;
            DataCenter._W_PopMsg_Mask = this;

            C_ScreenView.TransferWindowSize(DataCenter._W_PopMsg_Mask, 3264, 1836);
            // The owner is the one window active right now, or null if none is; SingleOrDefault
            // throws if more than one reports active.
            DataCenter._W_PopMsg_Mask.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            // SystemEvents is static and keeps this handler, and with it the window, until
            // ClosePopWindow removes it.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            this.LocationChanged += Window_LocationChanged;
        }

        internal void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            
            // Resizes the window DataCenter points to now, which after Window_Closing can be a
            // newer mask than the one that subscribed.
            C_ScreenView.TransferWindowSize(DataCenter._W_PopMsg_Mask, 3264, 1836);
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bActive = true;
            // The first window in the application's list, not necessarily Application.MainWindow.
            Window mainWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();

            if (mainWindow != null)
            {

                DataCenter._W_PopMsg_Mask.Top = mainWindow.Top;
                DataCenter._W_PopMsg_Mask.Left = mainWindow.Left;
                // Switching Topmost on and off raises a window to the top of the z-order without
                // leaving it topmost; the main window goes first so the mask ends above it.
                mainWindow.Topmost = true;
                mainWindow.Topmost = false;
                this.Topmost = true;
                this.Topmost = false;
            }
            bActive = false;
        }

       
        private void Window_LocationChanged(object sender, EventArgs e)
        {

            if (bActive)
                return;
                foreach (Window window in Application.Current.Windows)
                {
                    // Matching is by type name, so every open window of the mask's type or its
                    // owner's type moves to the mask's position, this mask included, and each is
                    // left topmost.
                    if (window.GetType().Name == DataCenter._W_PopMsg_Mask.GetType().Name || (DataCenter._W_PopMsg_Mask.Owner != null && window.GetType().Name == DataCenter._W_PopMsg_Mask.Owner.GetType().Name))
                    {
                        window.Left = DataCenter._W_PopMsg_Mask.Left;
                        window.Top = DataCenter._W_PopMsg_Mask.Top;
                    window.Topmost = true;
                }
                }

        }

        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Replaces the shared reference with a fresh, not yet shown mask, so DataCenter never
            // holds a closed window; not once the main window has closed, when WPF closes every window to end.
            if (Application.Current.MainWindow != null)
                DataCenter._W_PopMsg_Mask = new W_PopMsg_Mask();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource source = (HwndSource)HwndSource.FromVisual(this);

            if (source != null)
            {
                source.AddHook(new HwndSourceHook(WinProc));
            }
        }

        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // 0x0112 is WM_SYSCOMMAND; the system uses the low four bits of its command value,
                // so they are masked off before comparing.
                case 0x0112:
                    int loWord = wParam.ToInt32();//this is WPARAM
                    int command = LOWORD(loWord) & 0xfff0;
                    // 0xF100 is SC_KEYMENU, the keyboard request for the window menu; marking it
                    // handled stops WPF from passing it on, and the returned 1 counts only in that
                    // case.
                    handled = command == 0xF100;
                    break;
            }

            return new IntPtr(1);
        }

        private static int LOWORD(int n)
        {
            return n & 0xffff;
        }

        public void ClosePopWindow()
        {
            // Removed before Close because the static event would otherwise keep calling and
            // holding this window.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            this.Close();
        }

        public void ShowPopWindow()
        {
            cv_SC_Message.Visibility = Visibility.Visible;
            cv_SC_Message_Main.Visibility = Visibility.Visible;
        }

        public void HiddenPopWindow()
        {
            // Collapsed also takes both elements out of layout, not just out of view.
            cv_SC_Message.Visibility = Visibility.Collapsed;
            cv_SC_Message_Main.Visibility = Visibility.Collapsed;
        }


        private void Bt_Message_OK_Click(object sender, RoutedEventArgs e)
        {
            bApplyYesNo = false;
            ClosePopWindow();
        }

        private void msg_cancel_clicl(object sender, RoutedEventArgs e)
        {
            // Close runs Window_Closing first, which may already have put a new mask into
            // DataCenter before the feature below is stopped.
            ClosePopWindow();
            // Only the two listed values stop a feature; any other value just clears CameraFlag.
            switch (DataCenter.Stop_BrightnessorProfile)
            {
                case "SmartProfile":
                    DataCenter.UC_MainPage_OSD.StopFaceRecognition();
                    break;
                case "AmbientLight":
                    DataCenter.UC_MainPage_OSD.StopBrightness();
                    break;
            }

            DataCenter.CameraFlag = false;
        }
    }
}
