using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace UC_Dynamic
{
    /// <summary>
    /// W_PopContent.xaml 的互動邏輯
    /// </summary>
    public partial class W_PopContent : Window
    {
        //旗標代表視窗是否已被開啟
        bool bActive = false;

        //旗標代表視窗是否已關閉
        volatile bool bClosed = false;

        // <summary>
        // Mask全螢幕加15s倒數計時Window
        // variable
        // </summary>
        public static bool bApplyYesNo = false;

        /// <summary>
        /// This timer is never started here and has no Tick handler attached, so the countdown runs
        /// on Thread_Timer instead; Stop() calls on it have no effect.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer()
        {
            Interval = TimeSpan.FromSeconds(1),
        };

        /// <summary>
        /// Static, so it is shared by every instance; a second confirm window opened while one
        /// counts would reset the same counter.
        /// </summary>
        static int timer_Counter;

        /// <summary>
        /// Static copy of the constructor argument, read in Window_Loaded to pick the confirm
        /// layout (true) or the plain OK layout (false).
        /// </summary>
        static bool tempStatus = false;

        //倒數計時thread
        static System.Threading.Thread Thread_Timer;

        /// <summary>
        /// Mask全螢幕加15s倒數計時Window
        /// constructor
        /// </summary>
        public W_PopContent(bool bChangeToHightResolution)
        {
            InitializeComponent();
            // Registers this instance as the current pop-up so the static handlers and positioning
            // code below refer to it.
            DataCenter._W_PopContent = null;
            DataCenter._W_PopContent = this;
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter._W_PopContent, 3264, 1836);
            //指定Owner物件是目前Focus的視窗
            DataCenter._W_PopContent.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

            //註冊事件
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            LocationChanged += new EventHandler(Window_LocationChanged);
            // Stored before Loaded fires, since Window_Loaded decides which buttons and message to
            // show from this value.
            tempStatus = bChangeToHightResolution;
        }

        /// <summary>
        /// Background countdown: starts from 15, updates the label once per second and closes the
        /// window with a "no" answer when it reaches zero.
        /// </summary>
        private void T_Timer()
        {
            while (true)
            {
                // bClosed is volatile because ClosePopWindow sets it on the UI thread while this
                // loop reads it on the worker thread.
                if (bClosed)
                    break;

                // using Dispatcher to update UI
                timer_Counter--;
                // At zero the answer defaults to "no", so an unanswered resolution change is
                // treated as rejected.
                if (timer_Counter <= 0)
                {
                    bApplyYesNo = false;
                    // UI elements can only be touched on the dispatcher thread, so closing is
                    // marshalled there; Invoke blocks until it completes.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action
                    (
                         delegate () //Lambda Expression
                        {
                            ClosePopWindow();
                        }
                        )
                        );
                    // Leaves the loop right after closing so the label is not updated on a closed
                    // window.
                    break;
                }

                // Runs every second before the sleep; with a start of 15 the first text shown is
                // 14, and after 14 updates the loop closes on the 15th decrement.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action
                (
                        delegate () //Lambda Expression
                        {
                            Tbk_Second_Counter.Text = timer_Counter.ToString();
                        }
                        )
                        );
                // One-second pause between decrements; total wait is about 15 s plus dispatcher
                // time.
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 解析度更改要做的事
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            //如果螢幕是3840x2160顯示器，就呼叫此function把視窗全屏
            C_ScreenView.TransferWindowSize(DataCenter._W_PopContent, 3264, 1836);
        }

        /// <summary>
        /// Window_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Suppresses Window_LocationChanged while Top/Left are set below, so moving this
            // window into place does not drag other windows along.
            bActive = true;
            // The first window in the application list is taken as the main window, so the pop-up
            // opens over it.
            Window mainwindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (mainwindow != null)
            {
                DataCenter._W_PopContent.Top = mainwindow.Top;
                DataCenter._W_PopContent.Left = mainwindow.Left;

                //讓Window位於視窗最上層
                mainwindow.Topmost = true;
                // Setting Topmost true then false raises the window to the front without leaving
                // it pinned above other applications.
                mainwindow.Topmost = false;

                //讓新Window也能位於最上層
                Topmost = true;
                Topmost = false;
            }

            // True gives Yes/No with the countdown; false gives a single OK with the other
            // message.
            if (tempStatus)
            {
                bt_Message_Yes.Visibility = Visibility.Visible;
                bt_Message_No.Visibility = Visibility.Visible;
                bt_Message_OK.Visibility = Visibility.Hidden;

                bd_Adjust_Message.Visibility = Visibility.Visible;
                bd_No_Adjust_Message.Visibility = Visibility.Hidden;

                // Countdown length in seconds; each Loaded starts a new thread, so the window must
                // be loaded only once.
                timer_Counter = 15;
                Thread_Timer = new System.Threading.Thread(new System.Threading.ThreadStart(T_Timer));
                Thread_Timer.Start();
            }
            else
            {
                bt_Message_Yes.Visibility = Visibility.Hidden;
                bt_Message_No.Visibility = Visibility.Hidden;
                bt_Message_OK.Visibility = Visibility.Visible;

                bd_Adjust_Message.Visibility = Visibility.Hidden;
                bd_No_Adjust_Message.Visibility = Visibility.Visible;
            }

            bActive = false;
        }

        /// <summary>
        /// Window_LocationChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Skips following while Window_Loaded is positioning the window itself.
            if (bActive)
                return;

            foreach (Window window in Application.Current.Windows)
            {

                // Matches by type name, so every open window of this type or of the owner's type
                // is moved to this window's position; the owner is compared only when one is set.
                if (window.GetType().Name == DataCenter._W_PopContent.GetType().Name ||
                    (DataCenter._W_PopContent.Owner != null &&
                     window.GetType().Name == DataCenter._W_PopContent.Owner.GetType().Name))
                {
                    window.Left = DataCenter._W_PopContent.Left;
                    window.Top = DataCenter._W_PopContent.Top;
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
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The source is only available after the native window exists, which is why the hook
            // is added here rather than in the constructor.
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
                // The low four bits of a WM_SYSCOMMAND wParam are used by the system, so they are
                // masked off before comparing with SC_MAXIMIZE.
                int command = LOWORD(wParam.ToInt32()) & SC_MASK;
                // Marking maximize as handled drops the request, so the window cannot be
                // maximized; other system commands pass through.
                handled = (command == SC_MAXIMIZE);
            }
            return new IntPtr(1);
        }
        private static int LOWORD(int n)
        {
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
            // Read by the caller after the window closes to learn whether the new resolution was
            // accepted.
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
            // Set first so the countdown thread stops on its next check instead of touching a
            // closed window.
            bClosed = true;
            cv_SC_Message.Visibility = Visibility.Hidden;
            cv_SC_Message_Main.Visibility = Visibility.Hidden;
            // SystemEvents holds a strong reference to the handler; removing it lets the window be
            // collected and stops resizing after close.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer_Counter--;
            if (timer_Counter <= 0)
            {
                //停止timer
                timer.Stop();
                bApplyYesNo = false;
                ClosePopWindow();
            }
            Tbk_Second_Counter.Text = timer_Counter.ToString();
        }

        /// <summary>
        /// bt_Message_OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Message_OK_Click(object sender, RoutedEventArgs e)
        {
            // OK in the plain message layout counts as "no" for any caller reading bApplyYesNo.
            bApplyYesNo = false;
            ClosePopWindow();
        }
    }
}
