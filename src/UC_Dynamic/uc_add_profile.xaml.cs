/*
 * Builds a new user profile from a name, an optional standard template or imported text file, and
 * a set of program links. The links appear as a grid of tiles. The child add and link components
 * edit DataCenter.App_Link_List and then ask this control to redraw through App_Link_UI. On
 * confirmation the name is checked against the list from InitProfileList, and SetTemplateProfile
 * creates the profile and raises OnAddProfile. The pending links are then registered with the main
 * page view model, and the popup window is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GamingMonitor.TabPage.Profile;
using GamingMonitor;
using GamingMonitor.TabPage;
using System.Collections.ObjectModel;
using MonitorControlLibrary;
using Microsoft.Win32;
using System.Collections;

namespace UC_Dynamic
{
    /// <summary>
    /// uc_add_profile.xaml 的互動邏輯
    /// </summary>
    /// 
    public partial class UC_Add_Profile : UserControl, ILinkApp
    {
        public event dlg_OnAddProfile OnAddProfile;
        public event EventHandler OnCancel;
        public event EventHandler OnCheckMonitor;
        /// <summary>
        /// Index into the template box. A value of -1 means no template, which makes
        /// SetTemplateProfile fall back to a blank user template.
        /// </summary>
        int selectedMode = -1;
        private ObservableCollection<TabInfo> CurProfileList;
        private ProfileEditor editor = ProfileEditor.GetInstance();
        /// <summary>
        /// Set on each import dialog confirmation. While it is not null, it takes priority over any
        /// template choice in SetTemplateProfile.
        /// </summary>
        private ProfileInfo ImportProfile;
        private DeviceCoordinator devCoordinator;
        private OpenFileDialog fileDialog;
        public delegate void dlg_OnAddProfile(object info, bool isImport);
        public UC_Add_Profile()
        {
            InitializeComponent();
            devCoordinator = DeviceCoordinator.GetInstance();
            App_Link_UI();
        }
        private void Add_Profile_Close_Click(object sender, RoutedEventArgs e)
        {
            // Restores the normal title style, so an earlier empty-name warning is not kept.
            ProfileNameTblock.Style = (Style)TryFindResource("Style_TextBlock_Add_Profile_Title");
            DataCenter._W_OSDPopContent.Close_Window();
        }

        /// <summary>
        /// The template box lists the standard profiles in the order SetTemplateProfile indexes them.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The null-conditional leaves ItemsSource null when the editor returns no list.
            choose_template_combobox.ItemsSource = editor.GetStandardProfiles()?.Select(p => p.Type);
        }

        private void Profile_Name_Got_Focus(object sender, RoutedEventArgs e)
        {
        }

        private void Profile_Name_Lost_Focus(object sender, RoutedEventArgs e)
        {
        }

        private void Profile_Name_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        #region Create App Link
        /// <summary>
        /// Rebuilds all tiles from scratch: the add tile first, then one tile per stored path,
        /// three to a row. The row count is count / 3 + 1 because there are count + 1 tiles. With 4
        /// links, the 5 tiles fill row 0 (add, link 0, link 1) and row 1 (link 2, link 3), and row
        /// 1 column 4 stays empty because index 5 exceeds count.
        /// </summary>
        public void App_Link_UI()
        {
            stack_link_app.Children.Clear();

            int count = DataCenter.App_Link_List.Count;
            int total_row = count / 3 + 1;

            int index = 0;
            for (int row = 0; row < total_row; row++)
            {
                Grid g = createGrid();
                stack_link_app.Children.Add(g);
                for (int column = 0; column < 5; column++)
                {
                    // Columns 1 and 3 are the narrow gaps from createGrid, so only columns 0, 2
                    // and 4 hold tiles.
                    if (column == 0 || column == 2 || column == 4)
                    {
                        if (index <= count)
                        {
                            if (index == 0)
                            {
                                UserControl uc = new UC_Add_App_Component(this);
                                g.Children.Add(uc);
                                Grid.SetColumn(uc, column);
                            }
                            else
                            {
                                // Tile index i shows list entry i - 1 because slot 0 holds the add
                                // tile.
                                UserControl uc = new UC_Link_App_Component(this, DataCenter.App_Link_List[index - 1]);
                                g.Children.Add(uc);
                                Grid.SetColumn(uc, column);
                            }
                            index++;
                        }
                    }
                }
            }
        }

        private Grid createGrid()
        {
            Grid grid1 = new Grid
            {
                Margin = new Thickness(0, 0, 0, 50),
            };
            // Star widths of 18:1:18:1:18 give three equal tile columns separated by thin spacer
            // columns.
            grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            return grid1;
        }
        #endregion
        public void InitProfileList(ObservableCollection<TabInfo> profileList)
        {
            // Must be set before AddProfileBtn_Click, which iterates this list to look for name
            // clashes.
            CurProfileList = profileList;
        }

        /// <summary>
        /// Picks the source of the new profile in priority order: an imported profile, then the
        /// chosen standard template, then a blank user template. The first two paths name the
        /// profile from the text box and set the Gaming and Perfessional Mode values to 0.
        /// </summary>
        private void SetTemplateProfile()
        {
            selectedMode = choose_template_combobox.SelectedIndex;

            if (ImportProfile != null)
            {
                ImportProfile.FileName = ProfileNameTbox.Text;
                ImportProfile.Type = PageFactory.ModeType.User;
                ImportProfile.Gaming.Mode.CmdValue = 0;
                ImportProfile.Perfessional.Mode.CmdValue = 0;

                if (OnAddProfile != null)
                {
                    // Only this path passes true for isImport.
                    OnAddProfile(ImportProfile, true);
                }
            }
            else if (selectedMode >= 0)
            {
                List<ProfileInfo> templateProfiles = editor.GetStandardProfiles();
                ProfileInfo newProfile = new ProfileInfo(PageFactory.ModeType.User);
                newProfile.FileName = ProfileNameTbox.Text;
                newProfile.Version = templateProfiles[selectedMode].Version;
                // Commands are built for the connected model and UART version. Each template
                // command's value, enable state and delay are copied onto the first command of the
                // same CmdType in the new profile, and template commands with no match are
                // skipped.
                foreach (GamingMonitor.TabPage.Profile.Info.BaseCmd cmd in templateProfiles[selectedMode].BuildAllCMD((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()))
                {
                    IEnumerable<GamingMonitor.TabPage.Profile.Info.BaseCmd> newCmdList = newProfile.BuildAllCMD((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()).Where(c => c.CmdType == cmd.CmdType);
                    if (newCmdList != null && newCmdList.Count() != 0)
                    {
                        newCmdList.First().CmdValue = cmd.CmdValue;
                        newCmdList.First().Enabled = cmd.Enabled;
                        newCmdList.First().DelayTime = cmd.DelayTime;
                    }
                }
                newProfile.Gaming.Mode.CmdValue = 0;
                newProfile.Perfessional.Mode.CmdValue = 0;
                if (OnAddProfile != null)
                {
                    OnAddProfile(newProfile, false);
                }
            }
            else
            {
                if (OnAddProfile != null)
                {
                    // CustomNumber is incremented only when a listener exists, and only on this
                    // blank-template path.
                    DataCenter.CustomNumber++;
                    OnAddProfile(PageFactory.GetModeTemplate(PageFactory.ModeType.User, ProfileNameTbox.Text, (MonitorFactory.ModelType)devCoordinator.GetCurrentModel()), false);
                }
            }
        }
        private void CancelAddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancel != null)
            {
                // Listeners receive a null sender and null args.
                OnCancel(null, null);
            }
            DataCenter._W_OSDPopContent.Close_Window();
        }

        private void AddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            // A name that trims to Standard is stored as "Standard " with a trailing space and
            // compared exactly, untrimmed, against existing names. Any other name is compared with
            // both sides trimmed. A match shows W_PopMessage and stops.
            if (ProfileNameTbox.Text.Trim().Equals("Standard"))
            {
                ProfileNameTbox.Text = "Standard ";

                foreach (TabInfo tab in CurProfileList)
                {
                    if (tab.Info.FileName.Equals(ProfileNameTbox.Text))
                    {
                        W_PopMessage popMessage = new W_PopMessage();
                        popMessage.ShowDialog();
                        return;
                    }
                }
            }
            else
            {
                foreach (TabInfo tab in CurProfileList)
                {
                    if (tab.Info.FileName.Trim().Equals(ProfileNameTbox.Text.Trim()))
                    {
                        W_PopMessage popMessage = new W_PopMessage();
                        popMessage.ShowDialog();
                        return;
                    }
                }
            }

            // The duplicate check runs first. A blank name then only switches the title to its
            // empty-name style, and nothing is created.
            if (string.IsNullOrWhiteSpace(ProfileNameTbox.Text))
            {
                ProfileNameTblock.Style = (Style)TryFindResource("Style_TextBlock_Add_Profile_Title_Empty");    
            }
            else
            {
                ProfileNameTblock.Style = (Style)TryFindResource("Style_TextBlock_Add_Profile_Title");
                
                // W_PopMask is shown modally, and Wait holds this handler on that call, so the
                // profile is built only after the mask dialog returns.
                Dispatcher.BeginInvoke(new Action( () =>
                {
                    W_PopMask popMessage = new W_PopMask(3);
                    popMessage.ShowDialog();
                } )).Wait();

                DataCenter.IsAddProfile = true;
                SetTemplateProfile();
                // Each pending path is registered with the view model under its file name, which
                // is the text after the last backslash.
                foreach (string item in DataCenter.App_Link_List)
                {
                    int last = item.LastIndexOf("\\");
                    string display_name = item.Substring(last + 1);
                    DataCenter.UC_MainPage.viewModel.AddAppLink(item, display_name);
                }
                DataCenter.UserSelectMode = 9;
                DataCenter.UC_MainPage.viewModel.UpdateAddProfile();
                // Clearing the shared list means the next add dialog starts with no pending links.
                DataCenter.App_Link_List.Clear();
                // Blocks this thread, polling every 50 ms, until IsMonitorCheckInUse_Gaming is
                // false. Only then is the popup closed.
                while (DataCenter.IsMonitorCheckInUse_Gaming == true)
                {
                    System.Threading.Thread.Sleep(50);
                }

                DataCenter._W_OSDPopContent.Close_Window();
            }
        }

        private void ImportFile_Click(object sender, RoutedEventArgs e)
        {
            // Only .txt files are offered, and the import itself happens in the FileOk handler.
            fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Text file|*.txt";
            fileDialog.FileOk += new System.ComponentModel.CancelEventHandler(fileDialog_FileOk);
            fileDialog.ShowDialog();
        }

        void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A null result also drops any earlier import, so SetTemplateProfile falls back to the
            // template choice. Only a non-null result fills the name box.
            ImportProfile = editor.ImportProfile(fileDialog.FileName);
            if (ImportProfile != null)
            {
                ProfileNameTbox.Text = ImportProfile.FileName;
            }
        }
    }
}
