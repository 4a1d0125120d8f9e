using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
    /// <summary>
    /// The split-window setting as the gaming page opens it (Btn_SplitWindow_Setting_Click): the
    /// page's features control (split window, its actions, one key) with a close button.
    /// </summary>
    public partial class UC_SplitWindowSetting : UserControl
    {
        public UC_SplitWindowSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The features control is the one of the page built last (liteWindow is replaced by each
        /// page's constructor).
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FeaturesHost.Content = UC_MainPage.liteWindow;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            UC_MainPage.liteWindow.Close();
            DataCenter._W_OSDPopContent.Close_Window();
        }
    }
}
