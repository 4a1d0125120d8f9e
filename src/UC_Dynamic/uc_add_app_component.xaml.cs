/*
 * Shows the tile that adds a program to the pending app link list. A click opens a file picker for
 * .exe files. When the user confirms a file, its path is appended to DataCenter.App_Link_List if
 * the main page view model accepts it and no stored path already contains its file name. The
 * owning ILinkApp then rebuilds its tiles.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using GamingMonitor.TabPage.Profile;
using System.ComponentModel;

namespace UC_Dynamic
{
    /// <summary>
    /// uc_add_app_component.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Add_App_Component : UserControl
    {
        private ILinkApp g_uc;
        private OpenFileDialog openFileDialog;
        private ProfileEditor pEditor;
        public UC_Add_App_Component(ILinkApp uc)
        {
            InitializeComponent();
            g_uc = uc;
            pEditor = ProfileEditor.GetInstance();

            // Eleven pending links is the cap. At or above it the button is disabled, greyed and
            // given the disabled style.
            if (DataCenter.App_Link_List.Count >= 11)
            {
                Add_App_Link.IsEnabled = false;
                Add_App_Link_Text.Foreground = Brushes.Gray;
                Add_App_Link.Style = (Style)TryFindResource("Style_Button_Add_App_Link_Disable");
            }
            else
            {
                Add_App_Link.IsEnabled = true;
                Add_App_Link_Text.Foreground = Brushes.White;
                Add_App_Link.Style = (Style)TryFindResource("Style_Button_Add_App_Link");
            }
        }

        private void Add_App_Link_Click(object sender, RoutedEventArgs e)
        {
            openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Executable file|*.exe";
            // With DereferenceLinks set, picking a shortcut yields the path of its target instead
            // of the .lnk file.
            openFileDialog.DereferenceLinks = true;
            openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(fileDialog_FileOk);
            openFileDialog.ShowDialog();
        }

        void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string filename = openFileDialog.FileName;
            // Duplicates are found by substring. Any stored path containing the picked file name
            // blocks the add, such as C:\A\game.exe when game.exe is picked.
            string hasFileName = DataCenter.App_Link_List.Where(x => x.Contains(openFileDialog.SafeFileName)).FirstOrDefault();
            if(DataCenter.UC_MainPage.viewModel.AddAppLinkPreCheck(openFileDialog.FileName) && string.IsNullOrEmpty(hasFileName))
            {
                DataCenter.App_Link_List.Add(filename);
                g_uc.App_Link_UI();
            }
            // This is re-checked after a possible add, so the tile reflects the new count.
            if (DataCenter.App_Link_List.Count >= 11)
            {
                Add_App_Link.IsEnabled = false;
                Add_App_Link_Text.Foreground = Brushes.Gray;
                Add_App_Link.Style = (Style)TryFindResource("Style_Button_Add_App_Link_Disable");
            }
            else
            {
                Add_App_Link.IsEnabled = true;
                Add_App_Link_Text.Foreground = Brushes.White;
                Add_App_Link.Style = (Style)TryFindResource("Style_Button_Add_App_Link");
            }
        }
    }
}
