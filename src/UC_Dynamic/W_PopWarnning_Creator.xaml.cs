/*
 * Shows a Delete or Cancel warning for the creator page and stores the answer in this class's
 * static bApplyDelete. Its owner is the first application window. When shown, the popup moves onto
 * that owner and both are raised; while the popup is dragged, an inactive owner is moved to match.
 * Display-change resizing through C_ScreenView lasts until ClosePopWindow removes the handler and
 * closes the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Interop;
using System.Windows.Threading;
using GamingMonitor.TabPage.Profile;


namespace UC_Dynamic
{
    /// <summary>
    /// W_PopWarnning_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopWarnning_Creator : Window
    {
        #region Define

        private UC_MainPage_OSD_Creator ThisMainWindow;
        bool bMouseLeftDown = false;
        bool bMouseMove = false;
        /// <summary>
        /// Static and shared across instances of this class only; the buttons set it, and no other
        /// path clears it, so a caller sees the last button pressed.
        /// </summary>
        public static bool bApplyDelete = false;

        #endregion


        public W_PopWarnning_Creator(UC_MainPage_OSD_Creator _MainWindow)
        {
            InitializeComponent();
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            // The first window the application lists, which may be null if none exists.
            Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            C_ScreenView.TransferWindowSize(this, 3264, 1836);
            ThisMainWindow = _MainWindow;

            this.LocationChanged += Window_LocationChanged;

        }

        internal void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception while resizing is ignored, and the window simply keeps its size.
                C_ScreenView.TransferWindowSize(this, 3264, 1836);
            }
            catch (Exception)
            {
            }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {

            // Nothing moves while the owner is active, so the focused window is not dragged by
            // this popup.
            if (Owner != null)
                if (!Owner.IsActive)
                {

                    Owner.Left = Left;
                    Owner.Top = Top;
                }


            if (bMouseLeftDown)
            {
                bMouseMove = true;
            }

        }

        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
            
        }


       

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        #region Windows Message

        private static int LOWORD(int n)
        {
            return n & 0xffff;
        }

        #endregion
    
        private void Bt_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            bApplyDelete = false;
            ClosePopWindow();
        }

        private void Bt_Message_Delete_Click(object sender, RoutedEventArgs e)
        {
            bApplyDelete = true;
            ClosePopWindow();
        }

        private void ClosePopWindow()
        {
            // The two elements stop being drawn but keep their space, just before the window
            // closes.
            cv_SC_Message.Visibility = Visibility.Hidden;
            cv_SC_Message_Main.Visibility = Visibility.Hidden;
            // Removing the handler first keeps the static SystemEvents event from holding on to
            // the closed window.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bMouseLeftDown = true;
            // The flag is set before DragMove because the drag lasts until the button is released,
            // and Window_LocationChanged runs during it.
            this.DragMove();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            bMouseLeftDown = false;
            bMouseMove = false;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // Visible means align to the owner; hidden means reset the drag flags so nothing
            // carries over to the next showing.
            if ((bool)e.NewValue == true)
            {
                Update_MacroSetting_Handler(new Object(), new EventArgs());
            }
            else
            {
                bMouseLeftDown = false;
                bMouseMove = false;
               
            }

           
        }

        private void Update_MacroSetting_Handler(object sender, EventArgs e)
        {
            if (Owner != null)
            {


                // Puts the popup at the owner's top-left corner, then brings the owner and then
                // the popup to the front by toggling Topmost, so the popup ends on top without
                // either staying topmost.
                Left = Owner.Left;
                Top = Owner.Top;
                Owner.Topmost = true;
                Owner.Topmost = false;
            }
           
            this.Topmost = true;
            this.Topmost = false;
        }

    }
}
