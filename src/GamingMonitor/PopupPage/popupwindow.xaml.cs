/*
 * Code-behind for the PIN code popup: it binds a PopupViewModel, shows the code passed to
 * SetPinCode, and reports the user's choice through the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace GamingMonitor.PopupPage
{
    /// <summary>
    /// PopupWindow.xaml 的互動邏輯
    /// </summary>
    public partial class PopupWindow : Window
    {
        PopupViewModel viewModel;
        
        public PopupWindow()
        {
            InitializeComponent();
            Init();
        }
        
        private void Init()
        {
            // The view model is initialized before it becomes the DataContext, so its monitor unit
            // is ready before any button click.
            viewModel = new PopupViewModel();
            viewModel.Init();
            viewModel.ClosePinCodeWindowEvent += viewModel_ClosePinCodeWindowEvent;
            this.DataContext = viewModel;
        }

        void viewModel_ClosePinCodeWindowEvent(object sender, EventArgs e)
        {
            
        }



        public void SetPinCode(string code)
        {
            viewModel.SetPopupContext(code);
        }

        /// <summary>
        /// Both buttons report the choice and then only hide the window, so the same instance stays
        /// alive and can be shown again with a new code.
        /// </summary>
        private void AcceptBtn_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.SetPinCodeStatus(true);
            this.Visibility = Visibility.Hidden;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.SetPinCodeStatus(false);
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Pressing the mouse anywhere on the window starts dragging it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
