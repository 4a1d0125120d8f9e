/*
 * Shows a full-window mask with no countdown or answer, positioned over the first application
 * window. The constructor publishes itself in DataCenter._W_PopMask_SplitWindow, sizes itself
 * through C_ScreenView, takes the active window as Owner and subscribes to display and move
 * events. Moving the mask drags along every window of its own type and of its owner's type.
 * Callers end it through the public ClosePopWindow, which unsubscribes, closes and clears the
 * DataCenter reference, and a window hook blocks maximize.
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
    /// W_PopMask_SplitWindow.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopMask_SplitWindow : Window
    {
        //旗標代表視窗是否已被開啟
        bool bActive = false;


        /// <summary>
        /// Mask全螢幕Window
        /// constructor
        /// </summary>
        public W_PopMask_SplitWindow()
        {
            InitializeComponent();
            // The handlers below work through this shared reference, so they act on the most
            // recently constructed mask.
            DataCenter._W_PopMask_SplitWindow = null;
            DataCenter._W_PopMask_SplitWindow = this;
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter._W_PopMask_SplitWindow, 3264, 1836);
            //指定Owner物件是目前Focus的視窗
            DataCenter._W_PopMask_SplitWindow.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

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
            C_ScreenView.TransferWindowSize(DataCenter._W_PopMask_SplitWindow, 3264, 1836);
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
            // none, nothing is moved or raised.
            Window mainwindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (mainwindow != null)
            {
                DataCenter._W_PopMask_SplitWindow.Top = mainwindow.Top;
                DataCenter._W_PopMask_SplitWindow.Left = mainwindow.Left;

                //讓Window位於視窗最上層
                mainwindow.Topmost = true;
                // Setting Topmost to true and then false raises the window without pinning it; the
                // mask is raised next so it lands in front.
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
            if (bActive)
                return;

            foreach (Window window in Application.Current.Windows)
            {

                // Windows are matched by type name; the owner is compared only when one is set.
                if (window.GetType().Name == DataCenter._W_PopMask_SplitWindow.GetType().Name ||
                    (DataCenter._W_PopMask_SplitWindow.Owner != null &&
                     window.GetType().Name == DataCenter._W_PopMask_SplitWindow.Owner.GetType().Name))
                {
                    // Because owner type names are matched too, the owner, and any other window of
                    // its class, follows the mask, and each matched window stays Topmost.
                    window.Left = DataCenter._W_PopMask_SplitWindow.Left;
                    window.Top = DataCenter._W_PopMask_SplitWindow.Top;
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
            // which repositions the matched windows.
            this.DragMove();
        }

        /// <summary>
        /// Window_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// ClosePopWindow
        /// </summary>
        public void ClosePopWindow()
        {
            // The static system event is unsubscribed before Close, so it no longer holds a
            // reference to this window.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Close();

            // Cleared after Close, so DataCenter stops pointing at the closed window until a new
            // instance sets it again.
            DataCenter._W_PopMask_SplitWindow = null;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The native source exists only once the source is initialized, which is why the hook
            // is added here.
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
                // Masking off the low four bits makes variants such as 0xF032 compare equal to
                // SC_MAXIMIZE.
                int command = LOWORD(wParam.ToInt32()) & SC_MASK;
                // Only maximize is marked handled and so blocked; all other system commands get
                // default processing.
                handled = (command == SC_MAXIMIZE);
            }
            return new IntPtr(1);
        }
        private static int LOWORD(int n)
        {
            // Keeps the low 16 bits; for example, 0x0001F030 gives 0xF030.
            return (n & 0xffff);
        }

    }
}
