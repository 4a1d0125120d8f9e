/*
 * Lets the user create a profile by importing a text file, copying a standard profile picked in
 * the template box, or starting from a blank user template, and lays out tiles for linking
 * applications to it. The host passes in the existing tabs through InitProfileList, which the add
 * button needs for its duplicate-name check. On add, SetTemplateProfile builds the profile and
 * raises OnAddProfile. The pending app paths in DataCenter.App_Link_List_Creator are then attached
 * to the main page and the list is emptied. An import made through the file dialog is kept and
 * takes precedence over any template choice.
 */
using GamingMonitor;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static GamingMonitor.TabPage.PageFactory;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Add_Profile_Creator.xaml interaction logic
    /// </summary>
    public partial class UC_Add_Profile_Creator : System.Windows.Controls.UserControl, ILinkApp
    {
        /// <summary>
        /// Shared editor instance; it supplies both the standard profiles shown in the template box
        /// and file imports.
        /// </summary>
        private ProfileEditor_Creator editor = ProfileEditor_Creator.GetInstance();

        private System.Collections.ObjectModel.ObservableCollection<TabInfo> CurProfileList;
        /// <summary>
        /// Set by the file dialog handler; while non-null, SetTemplateProfile uses it and ignores
        /// the template selection. A failed import sets it back to null.
        /// </summary>
        private ProfileInfo ImportProfile;
        private DeviceCoordinator devCoordinator;
        private OpenFileDialog fileDialog;

        public delegate void dlg_OnAddProfile(object info, bool isImport);
        public event dlg_OnAddProfile OnAddProfile;
        public event EventHandler OnCancel;

        public event EventHandler OnCheckMonitor;

        /// <summary>
        /// Template box index taken when adding; -1 means no template is selected.
        /// </summary>
        int selectedMode = -1;

        public UC_Add_Profile_Creator()
        {
            InitializeComponent();
            devCoordinator = DeviceCoordinator.GetInstance();

            App_Link_UI();
        }

        /// <summary>
        /// Restores the normal title style, in case an empty-name attempt switched it to the
        /// warning style, before closing the popup.
        /// </summary>
        private void Add_Profile_Close_Click(object sender, RoutedEventArgs e)
        {
            ProfileNameTblock.Style = (Style)this.TryFindResource("Style_TextBlock_Add_Profile_Title");
            DataCenter._W_OSDPopContent.Close_Window();
        }

        /// <summary>
        /// The template box lists the standard profiles in the order SetTemplateProfile indexes them.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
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

        /// <summary>
        /// Lays out one add tile followed by one link tile per pending app path, three per row in
        /// the even columns of createGrid. The row count is count / 3 + 1, which always fits count
        /// + 1 tiles. For example, 4 paths give 2 rows with 6 slots, filled by the add tile and 4
        /// link tiles, with one slot left empty. Slot n shows list entry n - 1 because slot 0 is
        /// the add tile.
        /// </summary>
        public void App_Link_UI()
        {
            stack_link_app.Children.Clear();
            int count = DataCenter.App_Link_List_Creator.Count;
            double picnumber = count / 3 + 1;
            int count_temp = 0;
            for (int i = 0; i < picnumber; i++)
            {
                Grid grid = createGrid();
                stack_link_app.Children.Add(grid);
                for (int j = 0; j < 5; j++)
                {
                    if (j == 0 || j == 2 || j == 4)
                    {
                        if (count_temp <= count)
                        {
                            if (count_temp == 0)
                            {
                                UserControl UC_Add_app_component = new UC_Add_App_Component_Creator(this);
                                grid.Children.Add(UC_Add_app_component);
                                Grid.SetColumn(UC_Add_app_component, j);
                            }
                            else
                            {
                                UserControl UC_Add_app_component = new UC_Link_App_Component_Creator(this, DataCenter.App_Link_List_Creator[count_temp - 1]);

                                grid.Children.Add(UC_Add_app_component);
                                Grid.SetColumn(UC_Add_app_component, j);
                            }
                            count_temp++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Three tile columns of 18 stars separated by two 1-star gaps; the bottom margin of 50
        /// spaces the stacked rows.
        /// </summary>
        private Grid createGrid()
        {
            Grid grid = new Grid();
            grid.Margin = new System.Windows.Thickness(0, 0, 0, 50);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            return grid;
        }

        /// <summary>
        /// Must be called before the add button is used, since the duplicate-name check enumerates
        /// this list.
        /// </summary>
        public void InitProfileList(System.Collections.ObjectModel.ObservableCollection<TabInfo> profileList)
        {
            CurProfileList = profileList;
        }

        /// <summary>
        /// Chooses the source in priority order: an imported profile, then the selected standard
        /// profile, then a blank user template. Only the import path passes true as isImport, and
        /// only the blank path increments DataCenter.CustomNumber_Creator.
        /// </summary>
        private void SetTemplateProfile()
        {
            selectedMode = choose_template_combobox.SelectedIndex;
            if (ImportProfile != null)
            {
                ImportProfile.FileName = ProfileNameTbox.Text;
                ImportProfile.Type = ModeType.User;
                // Both the imported and the copied profile have their Gaming and Perfessional mode
                // values reset to 0.
                ImportProfile.Gaming.Mode.CmdValue = 0;
                ImportProfile.Perfessional.Mode.CmdValue = 0;

                if (OnAddProfile != null)
                    OnAddProfile(ImportProfile, true);
            }
            else if (selectedMode >= 0)
            {


                List<ProfileInfo> targetProfiles = editor.GetStandardProfiles();
                var template = new ProfileInfo(ModeType.User);
                template.FileName = ProfileNameTbox.Text;
                template.Version = targetProfiles[selectedMode].Version;

                // For each command of the standard profile, copies its value, enabled flag and
                // delay onto the template command with the same CmdType. A standard command with
                // no counterpart in the template is skipped. Both lists are built for the model
                // and UART version reported by the device coordinator.
                foreach (var cmd in targetProfiles[selectedMode].BuildAllCMD_Creator((MonitorControlLibrary.MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()))
                {
                    var matches = template.BuildAllCMD_Creator((MonitorControlLibrary.MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()).Where(c => c.CmdType == cmd.CmdType);
                    if (matches != null && matches.Count() != 0)
                    {
                        matches.First().CmdValue = cmd.CmdValue;
                        matches.First().Enabled = cmd.Enabled;
                        matches.First().DelayTime = cmd.DelayTime;
                    }
                }

                template.Gaming.Mode.CmdValue = 0;
                template.Perfessional.Mode.CmdValue = 0;

                if (OnAddProfile != null)
                    OnAddProfile(template, false);
            }
            else if (OnAddProfile != null)
            {
                DataCenter.CustomNumber_Creator++;
                OnAddProfile(GetModeTemplate(ModeType.User, ProfileNameTbox.Text, (MonitorControlLibrary.MonitorFactory.ModelType)devCoordinator.GetCurrentModel()), false);
            }
        }

        private void CancelAddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancel != null)
                OnCancel(null, null);

            DataCenter._W_OSDPopContent.Close_Window();
        }

        private void AddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            // The name Standard is rewritten to "Standard " with a trailing space and compared
            // exactly, so the new profile takes that padded name. Other names are compared trimmed
            // on both sides, so "Game " clashes with an existing "Game".
            if (ProfileNameTbox.Text.Trim().Equals("Standard"))
            {
                ProfileNameTbox.Text = "Standard ";
                foreach (TabInfo detectName in CurProfileList)
                {
                    if (detectName.Info.FileName.Equals(ProfileNameTbox.Text))
                    {
                        W_PopMessage result = new W_PopMessage();
                        result.ShowDialog();
                        return;

                    }
                }
            }
            else
            {
                foreach (TabInfo detectName in CurProfileList)
                {
                    if (detectName.Info.FileName.Trim().Equals(ProfileNameTbox.Text.Trim()))
                    {
                        W_PopMessage result = new W_PopMessage();
                        result.ShowDialog();
                        return;
                    }
                }
            }
            // Runs only after the duplicate checks; a blank name just switches the title to its
            // empty style and adds nothing.
            if (string.IsNullOrWhiteSpace(ProfileNameTbox.Text))
            {
                ProfileNameTblock.Style = (Style)this.TryFindResource("Style_TextBlock_Add_Profile_Title_Empty");
                return;
            }
            ProfileNameTblock.Style = (Style)this.TryFindResource("Style_TextBlock_Add_Profile_Title");

            // Wait holds the rest of the click until the queued operation that shows the modal
            // mask has finished.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                W_PopMask usercontrol_1 = new W_PopMask(3);
                usercontrol_1.ShowDialog();
            })).Wait();

            // Set before SetTemplateProfile so the flag is already raised when OnAddProfile fires.
            DataCenter.IsAddProfile = true;
            SetTemplateProfile();

            foreach (string s in DataCenter.App_Link_List_Creator)
            {
                // The display name is the text after the last backslash, so C:\Games\a.exe gives
                // a.exe; a path without a backslash is used whole because LastIndexOf returns -1.
                int i = s.LastIndexOf("\\");
                string temp = s.Substring(i + 1);
                DataCenter.UC_MainPage_Creator.viewModel.AddAppLink(s, temp);

            }

            DataCenter.UserSelectMode_Creator = 9;
            DataCenter.UC_MainPage_Creator.OnProfileChanged();
            // Cleared only after the links were attached, so the next add starts with no pending
            // apps.
            DataCenter.App_Link_List_Creator.Clear();

            // Blocks this thread in 50 ms steps until the monitor check flag clears, and only then
            // closes the popup.
            while (DataCenter.IsMonitorCheckInUse_Creator)
            {
                System.Threading.Thread.Sleep(50);
            }
            DataCenter._W_OSDPopContent.Close_Window();
        }

        /// <summary>
        /// Only .txt files are offered; the import itself happens in the FileOk handler.
        /// </summary>
        private void ImportFile_Click(object sender, RoutedEventArgs e)
        {
            fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Text file|*.txt";
            fileDialog.FileOk += fileDialog_FileOk;
            fileDialog.ShowDialog();
        }

        void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A successful import also fills the name box with the stored name, which
            // SetTemplateProfile later writes back as the profile's FileName.
            ImportProfile = editor.ImportProfile(fileDialog.FileName);
            if (ImportProfile != null)
                ProfileNameTbox.Text = ImportProfile.FileName;
        }
    }
}
