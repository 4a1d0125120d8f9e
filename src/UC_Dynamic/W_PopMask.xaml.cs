/*
 * Shows a full-window mask that counts down from a caller-given number of seconds and stores the
 * user's answer in the static bApplyYesNo before closing. The constructor publishes itself in
 * DataCenter._W_PopMask, sizes itself through C_ScreenView, takes the currently active window as
 * Owner and wires the display, move and timer handlers. Window_Loaded aligns the mask to the first
 * application window, loads the counter, starts the timer and sets both DataCenter monitor-check
 * flags. Yes, No, OK and timer expiry all end in ClosePopWindow, which stops the timer, clears
 * those flags, unsubscribes from display changes and closes. A window hook blocks maximize system
 * commands.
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
    /// W_PopMask.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopMask : Window
    {
        //旗標代表視窗是否已被開啟
        bool bActive = false;

        // <summary>
        // Mask全螢幕加倒數計時Window
        // variable
        // </summary>
        public static bool bApplyYesNo = false;

        /// <summary>
        /// Ticks once per second, and each tick lowers timer_Counter by one, so the countdown lasts
        /// about as many seconds as the delay passed to the constructor.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer()
        {
            Interval = TimeSpan.FromSeconds(1),
        };

        /// <summary>
        /// Static, so one counter is shared by every W_PopMask instance; each Window_Loaded resets
        /// it to that instance's delay.
        /// </summary>
        static int timer_Counter;

        /// <summary>
        /// Delay in seconds, copied into timer_Counter when the window loads rather than at
        /// construction.
        /// </summary>
        int gsetDelayTime;

        /// <summary>
        /// Mask全螢幕加倒數計時Window
        /// constructor
        /// </summary>
        public W_PopMask(int setDelayTime)
        {
            InitializeComponent();
            // The shared DataCenter reference now points at this instance; the display and move
            // handlers work through that reference, so they act on the most recently constructed
            // mask.
            DataCenter._W_PopMask = null;
            DataCenter._W_PopMask = this;
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter._W_PopMask, 3264, 1836);
            //指定Owner物件是目前Focus的視窗
            DataCenter._W_PopMask.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

            //註冊事件
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            // Subscribed before Loaded, so Window_LocationChanged depends on bActive to ignore the
            // repositioning done in Window_Loaded.
            LocationChanged += new EventHandler(Window_LocationChanged);
            gsetDelayTime = setDelayTime;
            timer.Tick += new EventHandler(timer_Tick);
            // The timer stays stopped until Window_Loaded starts it, so the countdown begins once
            // the window is shown, not when it is constructed.
            timer.Stop();
        }

        /// <summary>
        /// 解析度更改要做的事
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter._W_PopMask, 3264, 1836);
        }

        /// <summary>
        /// Window_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // While bActive is true, Window_LocationChanged returns at once, so setting Top and
            // Left below does not move other windows.
            bActive = true;
            // The first entry of Application.Current.Windows is treated as the main window; with
            // no windows, position and z-order are left unchanged.
            Window mainwindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (mainwindow != null)
            {
                DataCenter._W_PopMask.Top = mainwindow.Top;
                DataCenter._W_PopMask.Left = mainwindow.Left;

                //讓Window位於視窗最上層
                mainwindow.Topmost = true;
                // Setting Topmost to true and then false raises the window to the front without
                // leaving it pinned above other windows.
                mainwindow.Topmost = false;

                //讓新Window也能位於最上層
                Topmost = true;
                // The same raise for the mask, done after the main window so the mask ends up in
                // front of it.
                Topmost = false;
            }

            // With a delay of 5, the ticks bring the counter to 4, 3, 2, 1 and 0, and the mask
            // closes on the fifth tick.
            timer_Counter = gsetDelayTime;
            timer.Start();
            // Both flags stay true while the mask is up and are cleared when the window closes.
            DataCenter.IsMonitorCheckInUse_Gaming = true;
            DataCenter.IsMonitorCheckInUse_Creator = true;

            bActive = false;
        }

        /// <summary>
        /// Window_LocationChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Skips the moves made by Window_Loaded itself.
            if (bActive)
                return;

            // Every open window whose type name equals this class's, this one included, is moved
            // to the mask's position and left Topmost, unlike the brief raise in Window_Loaded.
            foreach (Window window in Application.Current.Windows)
            {

                if (window.GetType().Name == DataCenter._W_PopMask.GetType().Name)
                {
                    window.Left = DataCenter._W_PopMask.Left;
                    window.Top = DataCenter._W_PopMask.Top;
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
            this.DragMove();
        }

        /// <summary>
        /// Window_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Does the same cleanup as ClosePopWindow, so a close that does not go through
            // ClosePopWindow also stops the countdown and clears both monitor-check flags.
            timer.Stop();
            DataCenter.IsMonitorCheckInUse_Gaming = false;
            DataCenter.IsMonitorCheckInUse_Creator = false;
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The hook needs the native window source, which exists only from this point, so it is
            // added here and not in the constructor.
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
                // The low four bits of a system command are masked off before comparing, so a
                // value such as 0xF032 becomes 0xF030 and still counts as maximize.
                int command = LOWORD(wParam.ToInt32()) & SC_MASK;
                // Only maximize is marked handled and so blocked; other system commands go on to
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

        /// <summary>
        /// bt_Message_Yes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Message_Yes_Click(object sender, RoutedEventArgs e)
        {
            //停止timer
            timer.Stop();
            // bApplyYesNo is static, so the answer is read from the class rather than from this
            // instance.
            bApplyYesNo = true;
            ClosePopWindow();
        }

        /// <summary>
        /// bt_Message_No
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Message_No_Click(object sender, RoutedEventArgs e)
        {
            //停止timer
            timer.Stop();
            bApplyYesNo = false;
            ClosePopWindow();
        }

        /// <summary>
        /// ClosePopWindow
        /// </summary>
        private void ClosePopWindow()
        {
            //停止timer
            timer.Stop();
            DataCenter.IsMonitorCheckInUse_Gaming = false;
            DataCenter.IsMonitorCheckInUse_Creator = false;
            // Both message canvases are hidden before Close.
            cv_SC_Message.Visibility = Visibility.Hidden;
            cv_SC_Message_Main.Visibility = Visibility.Hidden;
            // DisplaySettingsChanged is a static system event; removing the handler stops it from
            // holding a reference to this window after the window closes.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Decrementing before the test means a delay of zero or less also closes the mask on
            // the first tick, because 0 becomes -1, which passes the <= 0 check.
            timer_Counter--;
            if (timer_Counter <= 0)
            {
                //停止timer
                timer.Stop();
                // Running out of time counts as No.
                bApplyYesNo = false;
                ClosePopWindow();
            }
        }

        /// <summary>
        /// bt_Message_OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Message_OK_Click(object sender, RoutedEventArgs e)
        {
            // OK also records No; the timer is stopped by ClosePopWindow rather than here.
            bApplyYesNo = false;
            ClosePopWindow();
        }
    }
}
