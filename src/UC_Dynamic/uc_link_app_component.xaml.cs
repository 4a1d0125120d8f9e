/*
 * Shows one pending app link as a tile with the program's icon and file name. The delete button
 * removes the link from the shared list, tells the view model, and asks the owner to redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace UC_Dynamic
{
    /// <summary>
    /// uc_link_app_component.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Link_App_Component : UserControl
    {
        private ILinkApp g_uc;
        private string g_app_name;
        public BitmapImage AppIcon;
        public UC_Link_App_Component(ILinkApp uc, string app_name)
        {
            InitializeComponent();
            g_uc = uc;
            // LastIndexOf returns -1 when there is no backslash, so Substring(0) keeps the whole
            // string. For example, C:\Games\a.exe shows as a.exe.
            int last = app_name.LastIndexOf("\\");
            string showName = app_name.Substring(last + 1);
            try
            {
                // If the icon fails to load, the image stays empty but the name is still shown.
                link_app_Image.Source = DataCenter.UC_MainPage.GetBitmapImage(app_name);
            }
            catch
            {

            }
            g_app_name = app_name;
            link_app_name.Text = showName;
        }

        private void Link_App_Delete_Click(object sender, RoutedEventArgs e)
        {
            // The index is read before Remove, after which IndexOf would give -1. A path not in
            // the list sends 0.
            int index = DataCenter.App_Link_List.IndexOf(g_app_name);
            DataCenter.App_Link_List.Remove(g_app_name);
            DataCenter.UC_MainPage.viewModel.RemoveAppLink_Edit(index+1);
            g_uc.App_Link_UI();
        }
    }
}
