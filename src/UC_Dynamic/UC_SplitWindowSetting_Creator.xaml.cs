using System;
using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
    /// <summary>
    /// The split-window setting as the creator page opens it: the split-window control with a
    /// close button, which tells the page through OnCancelClick.
    /// </summary>
    public partial class UC_SplitWindowSetting_Creator : UserControl
    {
        public event EventHandler OnCancelClick;

        public UC_SplitWindowSetting_Creator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The features control is the one of the page built last (liteWindow is replaced by each
        /// page's constructor).
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FeaturesHost.Content = UC_MainPage_Creator.liteWindow;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            UC_MainPage_Creator.liteWindow.Close();
            if (OnCancelClick != null)
            {
                OnCancelClick(this, null);
            }
        }
    }
}
