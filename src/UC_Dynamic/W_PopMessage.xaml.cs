/*
 * Shows a full-window message mask that closes when its OK button is clicked. The constructor
 * publishes itself in DataCenter.W_PopMessage, sizes itself through C_ScreenView, takes the active
 * window as Owner and subscribes to display and move events. Window_Loaded aligns the mask with
 * the first application window and raises both windows. Moving the mask drags along windows of its
 * own type and its owner's type, and a window hook blocks maximize.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace UC_Dynamic
{
    /// <summary>
    /// W_PopMessage.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopMessage : Window
    {
        //旗標代表視窗是否已被開啟
        bool bActive = false;





        /// <summary>
        /// Mask全螢幕訊息Window
        /// constructor
        /// </summary>
        public W_PopMessage()
        {
            InitializeComponent();
            DataCenter.W_PopMessage = null;
            // The handlers below work through this shared reference, so they act on the newest
            // instance.
            DataCenter.W_PopMessage = this;
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter.W_PopMessage, 3264, 1836);
            //指定Owner物件是目前Focus的視窗
            DataCenter.W_PopMessage.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

            //註冊事件
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            // Subscribed before Loaded; bActive keeps Window_LocationChanged from reacting to the
            // repositioning in Window_Loaded.
            LocationChanged += new EventHandler(Window_LocationChanged);

        }

        /// <summary>
        /// 解析度更改要做的事
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter.W_PopMessage, 3264, 1836);
        }

        /// <summary>
        /// Window_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bActive = true;
            // The first entry of Application.Current.Windows is treated as the main window; with
            // none, position and z-order are left unchanged.
            Window mainwindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (mainwindow != null)
            {
                DataCenter.W_PopMessage.Top = mainwindow.Top;
                DataCenter.W_PopMessage.Left = mainwindow.Left;


                //讓Window位於視窗最上層
                mainwindow.Topmost = true;
                // Setting Topmost to true and then false raises the window without pinning it; the
                // mask is raised afterwards so it ends up in front.
                mainwindow.Topmost = false;


                //讓新Window也能位於最上層
                Topmost = true;
                Topmost = false;
            }

            // From here on, moves of the mask are passed on to the matched windows.
            bActive = false;
        }

        /// <summary>
        /// Window_LocationChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Skips the moves made by Window_Loaded.
            if (bActive)
                return;

            foreach (Window window in Application.Current.Windows)
            {

                // Matches by type name; the Owner is compared only when it is set.
                if (window.GetType().Name == DataCenter.W_PopMessage.GetType().Name ||
                    (DataCenter.W_PopMessage.Owner != null && window.GetType().Name == DataCenter.W_PopMessage.Owner.GetType().Name))
                {
                    // Each matched window, the owner included, is moved to the mask's position and
                    // stays Topmost.
                    window.Left = DataCenter.W_PopMessage.Left;
                    window.Top = DataCenter.W_PopMessage.Top;
                    //讓Window位於視窗最上層
                    window.Topmost = true;
                }
            }
        }

        /// <summary>
        /// ThumbTop_Move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window with the mouse, and each move raises LocationChanged,
            // which drags along the matched windows.
            this.DragMove();
        }

        /// <summary>
        /// Window_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The native source exists only from this point, so the message hook is attached here.
            var source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (source != null)
            {
                source.AddHook(WinProc);
            }
        }

        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MASK = 0xFFF0;
            const int SC_MAXIMIZE = 0xF030;

            if (msg == WM_SYSCOMMAND)
            {
                // The low four bits of a system command are masked off before comparing, so 0xF032
                // also counts as maximize.
                int command = LOWORD(wParam.ToInt32()) & SC_MASK;
                // Only maximize is marked handled and so blocked; other system commands are
                // processed as usual.
                handled = (command == SC_MAXIMIZE);
            }
            return new IntPtr(1);
        }
        private static int LOWORD(int n)
        {
            // Keeps the low 16 bits of the value.
            return (n & 0xffff);
        }


        /// <summary>
        /// bt_Message_OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Message_OK_Click(object sender, RoutedEventArgs e)
        {
            // The static display event is unsubscribed before Close; DataCenter.W_PopMessage still
            // refers to this window afterwards.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Close();
        }
    }
}
