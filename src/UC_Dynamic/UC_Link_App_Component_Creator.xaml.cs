/*
 * Displays one linked application as its icon and file name, and on delete removes that path from
 * the shared link list and view model, then has the owning ILinkApp rebuild its list.
 */
namespace UC_Dynamic
{
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    /// <summary>
    /// UC_Link_App_Component_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Link_App_Component_Creator : UserControl
    {
        ILinkApp g_uc;
        string g_app_name;
        public BitmapImage AppIcon;

        public UC_Link_App_Component_Creator(ILinkApp uc, string app_name) {

            InitializeComponent();
            this.g_uc = uc;

            string appname;
            // With no backslash, LastIndexOf gives -1 and Substring(0) keeps the whole string;
            // "C:\a\b.exe" gives "b.exe".
            int count = app_name.LastIndexOf(@"\");
            appname = app_name.Substring(count + 1);
            try {
                // Icon load failures are swallowed, leaving the image empty.
                link_app_Image.Source = DataCenter.UC_MainPage_Creator.GetBitmapImage(app_name);
            } catch {
            }
            this.g_app_name = app_name;
            this.link_app_name.Text = appname;
        }
        private void Link_App_Delete_Click(object sender, System.Windows.RoutedEventArgs e) {

            // Read the index before Remove, since removal drops the entry.
            int p_index = DataCenter.App_Link_List_Creator.IndexOf(g_app_name);
            DataCenter.App_Link_List_Creator.Remove(g_app_name);

            DataCenter.UC_MainPage_Creator.viewModel.RemoveAppLink_Edit(p_index + 1);
            this.g_uc.App_Link_UI();

        }
    }
}
