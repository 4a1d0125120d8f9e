/*
 * Provides the panel where the user creates a new profile, and hands the finished ProfileInfo to
 * the host through OnAddProfile, or reports closing through OnCancel. The host must call
 * InitProfileList before the add button is clicked, because the duplicate-name check walks that
 * list. The profile comes from one of three sources, tried in this order: an imported text file, a
 * standard profile picked with a radio button, or the default user template for the current model.
 * Which template panel and title are shown depends on the monitor model read once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using Microsoft.Win32;
using GamingMonitor.TabPage.Profile.Info;

namespace GamingMonitor.TabPage.AddProfile
{
    /// <summary>
    /// AddProfileCtrl.xaml 的互動邏輯
    /// </summary>
    public partial class AddProfileCtrl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// isImport is true only when the profile came from an imported file.
        /// </summary>
        public delegate void dlg_OnAddProfile(object info, bool isImport);

        private ObservableCollection<TabInfo> CurProfileList;
        ProfileEditor editor = ProfileEditor.GetInstance();
        OpenFileDialog fileDialog;
        ProfileInfo ImportProfile;
        DeviceCoordinator devCoordinator;
        public event dlg_OnAddProfile OnAddProfile;
        public event EventHandler OnCancel;
        /// <summary>
        /// -1 means no radio button is checked yet; otherwise it indexes the list returned by
        /// GetStandardProfiles.
        /// </summary>
        int selectedMode = -1;

        public AddProfileCtrl()
        {
            InitializeComponent();
            devCoordinator = DeviceCoordinator.GetInstance();
            UpdateUI();
        }

        /// <summary>
        /// The listed models get the second template panel and the long title, and every other
        /// model gets the first panel and the short title. This runs only from the constructor, so
        /// a model change afterwards is not reflected.
        /// </summary>
        private void UpdateUI()
        {
            switch ((MonitorFactory.ModelType)devCoordinator.GetCurrentModel())
            {
                case MonitorFactory.ModelType.MODEL_MPG_343CQR:
                case MonitorFactory.ModelType.MODEL_MPG_343CQRDE:
                case MonitorFactory.ModelType.MODEL_MPG_342CQR:
                case MonitorFactory.ModelType.MODEL_G24C3DE:
                case MonitorFactory.ModelType.MODEL_G27C3DE:
                case MonitorFactory.ModelType.MODEL_P27G4:
                case MonitorFactory.ModelType.MODEL_G27P3:
                case MonitorFactory.ModelType.MODEL_P34WA60C:
                case MonitorFactory.ModelType.MODEL_GX9C3DE:
                case MonitorFactory.ModelType.MODEL_MPG_321CURV:
                case MonitorFactory.ModelType.MODEL_G32C4:
                case MonitorFactory.ModelType.MODEL_G24F2:
                case MonitorFactory.ModelType.MODEL_G32VC4:
                case MonitorFactory.ModelType.MODEL_G271:
                case MonitorFactory.ModelType.MODEL_G321CQP:
                case MonitorFactory.ModelType.MODEL_G271Q:
                case MonitorFactory.ModelType.MODEL_G321Q:
                {
                    MPG34ModeTemplatePanel.Visibility = Visibility.Visible;
                    ModeTemplatePanel.Visibility = Visibility.Hidden;
                    ShortTitle.Visibility = Visibility.Hidden;
                    LongTitle.Visibility = Visibility.Visible;
                    break;
                }
                default:
                {
                    MPG34ModeTemplatePanel.Visibility = Visibility.Hidden;
                    ModeTemplatePanel.Visibility = Visibility.Visible;
                    ShortTitle.Visibility = Visibility.Visible;
                    LongTitle.Visibility = Visibility.Hidden;
                    break;
                }
            }
        }

        public void InitProfileList(ObservableCollection<TabInfo> profileList)
        {
            CurProfileList = profileList;
        }

        /// <summary>
        /// An import takes priority even if a radio button is also checked, because selectedMode is
        /// not reset when a file is imported.
        /// </summary>
        private void SetTemplateProfile()
        {
            if (ImportProfile != null)
            {
                // The imported file's own name and type are overwritten, so the profile is stored
                // under the name in the text box as a user profile.
                ImportProfile.FileName = ProfileNameTbox.Text;
                ImportProfile.Type = PageFactory.ModeType.User;
                // The Gaming and Perfessional mode values are set to 0 in both the import and
                // template paths.
                ImportProfile.Gaming.Mode.CmdValue = 0;
                ImportProfile.Perfessional.Mode.CmdValue = 0;
                if (OnAddProfile != null)
                {
                    OnAddProfile(ImportProfile, true);
                }
            }
            else if (selectedMode >= 0)
            {
                List<ProfileInfo> standardProfiles = editor.GetStandardProfiles();
                ProfileInfo newProfile = new ProfileInfo(PageFactory.ModeType.User);
                newProfile.FileName = ProfileNameTbox.Text;
                // For example, if selectedMode is 2, the version and command settings come from
                // standardProfiles[2].
                newProfile.Version = standardProfiles[selectedMode].Version;
                // For each command of the chosen standard profile, the loop finds the command with
                // the same CmdType in the new profile. It then copies the value, enabled flag and
                // delay onto the first match. Commands the new profile does not build for this
                // model and UART version are skipped.
                foreach (var cmd in standardProfiles[selectedMode].BuildAllCMD((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion() ))
                {

                    var modelCMD = newProfile.BuildAllCMD((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()).Where(c => c.CmdType == cmd.CmdType);
                    if (modelCMD != null && modelCMD.Count() != 0)
                    {
                        modelCMD.First().CmdValue = cmd.CmdValue;
                        modelCMD.First().Enabled = cmd.Enabled;
                        modelCMD.First().DelayTime = cmd.DelayTime;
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
                    OnAddProfile(PageFactory.GetModeTemplate(PageFactory.ModeType.User, ProfileNameTbox.Text, (MonitorFactory.ModelType)devCoordinator.GetCurrentModel()), false);
                }
            }
        }

        private void AddProfileRbtn_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // Each radio button's Tag must hold the integer index of a standard profile.
            selectedMode = Convert.ToInt32(btn.Tag.ToString());
        }

        private void CancelAddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel(null, null);
            }
        }

        /// <summary>
        /// The name is compared with exact, case-sensitive Equals. A duplicate shows the alert over
        /// the disabled overlay, and a blank name turns the title red. In both cases OnAddProfile
        /// is not raised.
        /// </summary>
        private void AddProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < CurProfileList.Count; i++)
            {
                if (CurProfileList[i].Info.FileName.Equals(ProfileNameTbox.Text))
                {
                    DisablePanel.Visibility = Visibility.Visible;
                    AlertPanel.Visibility = Visibility.Visible;
                    return;
                }
            }
            if (String.IsNullOrWhiteSpace(ProfileNameTbox.Text))
            {
                NameTitle.Foreground = Brushes.Red;
                return;
            }
            SetTemplateProfile();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel(null, null);
            }
        }

        /// <summary>
        /// Closes the duplicate-name alert so the user can edit the name and try again.
        /// </summary>
        private void AlertBtn_Click(object sender, RoutedEventArgs e)
        {
            DisablePanel.Visibility = Visibility.Hidden;
            AlertPanel.Visibility = Visibility.Hidden;
        }

        private void ImportFile_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog is created on each click, and its handler is attached before
            // ShowDialog.
            fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Text file|*.txt";   
            fileDialog.FileOk += new System.ComponentModel.CancelEventHandler(fileDialog_FileOk);  
            fileDialog.ShowDialog();
        }

        void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each accepted file replaces ImportProfile. If the import returns null, an earlier
            // import is dropped too, and creation falls back to the template choice.
            ImportProfile = editor.ImportProfile(fileDialog.FileName);
            if (ImportProfile != null)
            {
                // The name box is filled from the file but stays editable. The template panels are
                // disabled because the import overrides any template choice.
                ProfileNameTbox.Text = ImportProfile.FileName;
                ModeTemplatePanel.IsEnabled = false;
                MPG34ModeTemplatePanel.IsEnabled = false;
            }
        }
    }
}
