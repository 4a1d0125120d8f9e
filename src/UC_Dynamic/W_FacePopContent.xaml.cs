/*
 * Hosts a stack of user controls in a pop-up window whose position follows the first application
 * window. The constructor publishes itself through the ref argument and creates a fresh
 * DataCenter._FacePopWindow_Stack holding the given control. Window_Loaded shows the top of that
 * stack in Canvas_PopMain and moves the pop-up onto the first window. setUC and BackUC push and
 * pop further controls while i tracks the pushes. Dragging the pop-up drags its owner along, and a
 * warning overlay can be raised and dismissed; Close_Window tears the window down and installs a
 * hidden replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace UC_Dynamic
{
    /// <summary>
    /// W_FacePopContent.xaml 的互動邏輯
    /// </summary>
    public partial class W_FacePopContent : Window
    {
        /// <summary>
        /// Set while Window_Loaded repositions the window, so that Window_LocationChanged does not
        /// move the other windows in response.
        /// </summary>
        bool bActive = false;
        /// <summary>
        /// Set on button down over the warning overlay; together with bMouseMove it tells a plain
        /// click from a drag.
        /// </summary>
        bool bMouseLeftDown = false;
        bool bMouseMove = false;
        /// <summary>
        /// Number of setUC pushes minus BackUC pops. The control given to the constructor is not
        /// counted, so count() is 0 while only that one is on the stack.
        /// </summary>
        int i;

        public W_FacePopContent(UserControl uc, ref W_FacePopContent window)
        {
            InitializeComponent();
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(this.SystemEvents_DisplaySettingsChanged);
            this.LocationChanged += new EventHandler(Window_LocationChanged);
            // Assigning through the ref parameter sets the caller's field, such as
            // DataCenter._W_FacePopContent, to this instance before the constructor returns, so
            // the handlers that read that field see this window.
            window = null;
            window = this;
            C_ScreenView.TransferWindowSize(window, 3264f, 1836f);
            this.Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault();

            // Every new instance replaces the stack rather than adding to it, so controls pushed
            // for an earlier instance are dropped.
            DataCenter._FacePopWindow_Stack = new Stack<UserControl>();
            DataCenter._FacePopWindow_Stack.Push(uc);
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            C_ScreenView.TransferWindowSize(this, 3264f, 1836f);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas_PopMain.Content = null;
            Canvas_ChildContent.Content = null;
            // Stack<T>.First() enumerates from the top, so the most recently pushed control is
            // shown; the stack must hold at least one entry here.
            Canvas_PopMain.Content = DataCenter._FacePopWindow_Stack.First();
            // Stays true while the position is copied from the first window, so the
            // LocationChanged this raises is ignored.
            bActive = true;

            var mainwindow = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (mainwindow != null)
            {
                DataCenter._W_FacePopContent.Top = mainwindow.Top;
                DataCenter._W_FacePopContent.Left = mainwindow.Left;
                // Toggling Topmost on and off raises the first window and then the pop-up without
                // leaving either topmost; the pop-up is raised last so it ends in front.
                mainwindow.Topmost = true;
                mainwindow.Topmost = false;
                this.Topmost = true;
                this.Topmost = false;
            }
            bActive = false;
        }

        public void setUC(UserControl uc)
        {
            // Only pushes and counts; Canvas_PopMain is set from the stack top only in
            // Window_Loaded and BackUC, so the shown content does not change here.
            DataCenter._FacePopWindow_Stack.Push(uc);
            i++;
        }

        public void BackUC()
        {
            // Needs at least two entries: with [A, B] and B on top, B is removed, A is shown and i
            // drops from 1 to 0. With one entry First() throws InvalidOperationException, and with
            // none Pop() does.
            DataCenter._FacePopWindow_Stack.Pop();
            Canvas_PopMain.Content = DataCenter._FacePopWindow_Stack.First();
            i--;
        }

        public void setWindowBackground(BitmapImage image)
        {
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = image;
            Canvas_Main.Background = brush;
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            if (bActive)
                return;

            if (bMouseLeftDown)
                bMouseMove = true;

            // Windows are matched by type name, so every window of this class and of the owner's
            // class is moved to the pop-up's position. Owner must be set, or reading its type
            // throws.
            foreach (Window wd in Application.Current.Windows)
            {
                if (wd.GetType().Name == DataCenter._W_FacePopContent.GetType().Name || wd.GetType().Name == DataCenter._W_FacePopContent.Owner.GetType().Name)
                {
                    wd.Left = DataCenter._W_FacePopContent.Left;
                    wd.Top = DataCenter._W_FacePopContent.Top;
                }
            }
        }

        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            // DragMove returns when the left button is released; the LocationChanged events it
            // raises drive the sync above.
            this.DragMove();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        public void Close_Window()
        {
            // SystemEvents is static and would keep calling the handler for the closed window. A
            // new delegate for the same method and target removes the one added in the
            // constructor.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new System.EventHandler(this.SystemEvents_DisplaySettingsChanged);
            Close();
            // Clearing runs before the replacement exists, so it empties only the stack used by
            // the window being closed.
            DataCenter._FacePopWindow_Stack.Clear();
            // Replaces the field with a fresh hidden instance, so callers always have a window to
            // show. The new instance starts a new stack of its own, and i at 0.
            DataCenter._W_FacePopContent = new W_FacePopContent(new UserControl() , ref DataCenter._W_FacePopContent);
        }

        private void Visible_Changed(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource exists only once the native window has been created, which is why the
            // hook is added here and not in the constructor.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WinProc);
            }
        }

        IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x112:
                    // The command is in the low word of wParam, and masking with 0xfff0 drops its
                    // low four bits. For example, 0xF101 becomes 0xF100, matches SC_KEYMENU and is
                    // marked handled, so the keyboard cannot open the system menu.
                    int command = LOWORD(wParam.ToInt32()) & 0xfff0;
                    handled = command == 0xf100; //SC_KEYMENU
                    break;
            }

            // The return value is used only when handled is true; other messages pass on to normal
            // processing.
            return new IntPtr(1);
        }

        static int LOWORD(int n)
        {
            // Keeps the low 16 bits; for example, 0x0001F100 gives 0xF100.
            return n & 0xffff;
        }

        private void Warning_Close_Click(object sender, RoutedEventArgs e)
        {
            Warning_Main.Visibility = Visibility.Hidden;
            // The text is cleared as well, so a later Show_Warning starts from its own text only.
            warning_text.Text = "";
        }

        private void Warning_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bMouseLeftDown = true;
            // Lets the warning overlay drag the whole window; Window_LocationChanged sets
            // bMouseMove if the window actually moves.
            DragMove();
        }

        private void Warning_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A press and release without movement counts as a click and dismisses the warning,
            // while after a drag it stays visible. Both flags are reset either way.
            if (!bMouseMove)
                Warning_Main.Visibility = Visibility.Hidden;

            bMouseLeftDown = false;
            bMouseMove = false;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding the window also hides the warning and resets the drag state, so the next show
            // starts without a stale overlay or a half-finished click.
            if (!(bool)e.NewValue)
            {
                Warning_Main.Visibility = Visibility.Hidden;
                bMouseLeftDown = false;
                bMouseMove = false;
            }
        }

        public void Show_Warning(string text)
        {
            warning_text.Text = text;
            Warning_Main.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reports i, the pushes made by setUC that BackUC has not yet undone.
        /// </summary>
        public int count()
        {
            return i;
        }
    }
}
