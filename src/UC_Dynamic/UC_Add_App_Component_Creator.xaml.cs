/*
 * A user control that adds executable paths to the shared DataCenter.App_Link_List_Creator list.
 * Its button opens a file dialog filtered to .exe files. When a file is confirmed, the path is
 * appended only if the main page's pre-check accepts it and no stored entry already contains the
 * same file name. After an append, the ILinkApp passed to the constructor is asked to rebuild its
 * list UI. The button's enabled state and style are set from the list count, both at construction
 * and after every confirmation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;



namespace UC_Dynamic
{
    /// <summary>
    /// UC_Add_App_Component_Creator 的互動邏輯
    /// </summary>
    public partial class UC_Add_App_Component_Creator : System.Windows.Controls.UserControl
    {
        private ILinkApp g_uc;
        private Microsoft.Win32.OpenFileDialog openFileDialog;
        private GamingMonitor.TabPage.Profile.ProfileEditor_Creator pEditor;
        public UC_Add_App_Component_Creator(ILinkApp uc)
        {
            InitializeComponent();
            g_uc = uc;
            pEditor = GamingMonitor.TabPage.Profile.ProfileEditor_Creator.GetInstance();

            
            // With 11 or more entries the button is disabled, grayed and restyled: a count of 10
            // leaves it enabled, and 11 disables it.
            if (DataCenter.App_Link_List_Creator.Count >= 11)
            {
                Add_App_Link.IsEnabled = false;
                Add_App_Link_Text.Foreground = System.Windows.Media.Brushes.Gray;
                Add_App_Link.Style = (System.Windows.Style)TryFindResource("Style_Button_Add_App_Link_Disable");
            }
            else
            {
                Add_App_Link.IsEnabled = true;
                Add_App_Link_Text.Foreground = System.Windows.Media.Brushes.White;
                Add_App_Link.Style = (System.Windows.Style)TryFindResource("Style_Button_Add_App_Link");
            }
        }

        private void Add_App_Link_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog is created on each click, and the FileOk handler reads it through this
            // field, so the field must point at the dialog being shown.
            openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "Executable file|*.exe";
            // Choosing a shortcut yields the target's path rather than the .lnk path.
            openFileDialog.DereferenceLinks = true;
            openFileDialog.FileOk += fileDialog_FileOk;
            openFileDialog.ShowDialog();
        }
        private void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string app = openFileDialog.FileName;
            // Substring match on the bare file name: with "D:\x\mygame.exe" stored, picking
            // "C:\game.exe" finds a match and is rejected.
            string result = DataCenter.App_Link_List_Creator.Where(x => x.Contains(openFileDialog.SafeFileName)).FirstOrDefault();
            if (DataCenter.UC_MainPage_Creator.viewModel.AddAppLinkPreCheck(openFileDialog.FileName) && string.IsNullOrEmpty(result))
            {
                DataCenter.App_Link_List_Creator.Add(app);
                g_uc.App_Link_UI();
         
            }

            // Re-evaluated after a possible append, so the confirmation that adds the 11th entry
            // disables the button immediately.
            if (DataCenter.App_Link_List_Creator.Count >= 11)
            {
                Add_App_Link.IsEnabled = false;
                Add_App_Link_Text.Foreground = System.Windows.Media.Brushes.Gray;
                Add_App_Link.Style = (System.Windows.Style)TryFindResource("Style_Button_Add_App_Link_Disable");
            }
            else
            {
                Add_App_Link.IsEnabled = true;
                Add_App_Link_Text.Foreground = System.Windows.Media.Brushes.White;
                Add_App_Link.Style = (System.Windows.Style)TryFindResource("Style_Button_Add_App_Link");
            }
        }
    }
}
