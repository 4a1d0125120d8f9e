/*
 * Runs the mode bar and the tab-page life cycle of the main page. BuildStackButtons lays out one
 * radio button per preset mode and per custom OSD tab. ChangeMode swaps viewModel.CurProfile
 * between the standard profiles in ModeProfiles and the tabs' profiles, with lastMode holding the
 * last preset. Select and Unselect add and remove the view-model handlers, while RemoveEvent and
 * AddEvent disable and enable the bar during sends; the done handlers enable it again and ack the
 * remote client. Edits are written through editor in OnProfileChanged, and much state is shared
 * through DataCenter statics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GamingMonitor;
using GamingMonitor.Interface;
using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using static GamingMonitor.Monitor.Remote.Package;
using MonitorControlLibrary;
using static GamingMonitor.Monitor.Remote.Unit;

namespace UC_Dynamic
{
    /// <summary>
    /// The tab-page part of UC_MainPage: the ITabPage members, the view-model handlers, the mode
    /// bar and the buttons of the page.
    /// </summary>
    public partial class UC_MainPage : UserControl, ITabPage, IProfileCMDSending
    {
        /// <summary>
        /// The preset modes in mode-number order, as the mode bar shows them (DataCenter.UserSelectMode).
        /// </summary>
        public enum MainMenuItem
        {
            /// <summary>
            /// Values run 0 to 8 in bar order, so a value is both a slot in StackButtonArray and an
            /// index into ModeProfiles. SelectModeRbtn writes 9, one past HDR, to
            /// DataCenter.UserSelectMode for a custom profile.
            /// </summary>
            User = 0,
            FPS,
            Racing,
            RTS,
            RPG,
            Reader,
            Cinema,
            Designer,
            HDR,
        }

        #region Mode bar

        /// <summary>
        /// Builds the mode bar: the preset modes, then one button per custom profile (tabs 1.. of
        /// the OSD), then the add-mode button. The preset mode stored by the host (registry
        /// "Standard") is selected.
        /// </summary>
        public void UpdateModeRbtns()
        {
            // The buttons must exist before SelectModeRbtn checks one, because UpdateModeRbtn
            // skips any slot that is out of range or still null.
            BuildStackButtons();
            SelectModeRbtn(true);
        }

        /// <summary>
        /// The buttons of the mode bar, built from the preset modes and the OSD's custom tabs.
        /// </summary>
        private void BuildStackButtons()
        {
            // Both lists are cleared and refilled in step, so entry i of StackButtonNameArray and
            // entry i of StringStyleArray always describe the same slot.
            StackButtonNameArray.Clear();
            StringStyleArray.Clear();
            foreach (MainMenuItem item in Enum.GetValues(typeof(MainMenuItem)))
            {
                // Each entry has the form name|slot|1, with the enum value as the slot; FPS, for
                // example, becomes FPS|1|1.
                StackButtonNameArray.Add(item.ToString() + "|" + ((int)item).ToString() + "|1");
                StringStyleArray.Add(item.ToString() + "Rbtn");
            }
            StringStyleArray[(int)MainMenuItem.User] = "UserRbtn";
            // Tab 0 of the OSD is the standard profile, already covered by the presets, so custom
            // tabs start at 1. Each custom slot number is the list's count before the entry is
            // added: after the nine presets, tab 1 gets slot 9 and tab 2 gets slot 10.
            for (int t = 1; t < DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count; t++)
            {
                StackButtonNameArray.Add(DataCenter.UC_MainPage_OSD.viewModel.TabCollection[t].Info.FileName + "|" + StackButtonNameArray.Count.ToString() + "|1");
                StringStyleArray.Add("CustomRbtn" + t.ToString());
            }
            // IconCount keeps the number of real buttons. The padding below adds empty entries up
            // to StackButtonArraySize and is not counted; when the real entries already reach that
            // size, no padding is added.
            IconCount = StackButtonNameArray.Count;
            while (StackButtonNameArray.Count < StackButtonArraySize)
            {
                StackButtonNameArray.Add("");
                StringStyleArray.Add("");
            }

            // The old button controls are removed and a fresh array is allocated, so nothing from
            // the previous build survives. Each caller in this class then checks a button again.
            cv_SyncBTN_Window.Children.Clear();
            StackButtonArray = new UC_SyncBTN[StackButtonArraySize];
            InitialFunctionStackBtnArray(DataCenter.StandardNumber + DataCenter.CustomNumber);
            ChangeZone(IconCount, StackButtonArray);
        }

        /// <summary>
        /// Selects the mode the page shows: a preset's button (with storedMode, the preset mode stored
        /// by the host is taken first), or the custom profile's button.
        /// </summary>
        private void SelectModeRbtn(bool storedMode)
        {
            // The default slot is the profile's type number. It stays the selection for a preset
            // without a stored value, and for a custom profile whose file name matches no tab.
            int selected = (int)viewModel.CurProfile.Type;
            // A profile named like tab 0 of the OSD counts as a preset mode; any other name is
            // treated as a custom profile.
            if (viewModel.CurProfile.FileName == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[0].Info.FileName)
            {
                // Only the storedMode call reads the registry value; Select passes false, so
                // switching tabs keeps the mode the page already has. An empty or missing value
                // leaves the current profile and its type as the selection.
                string value = storedMode ? CRegistry.GetKeyValue("", "Standard") : null;
                if (!string.IsNullOrEmpty(value))
                {
                    lastMode = Convert.ToInt32(value);
                    // ChangeMode swaps the current profile for the stored mode's entry in
                    // ModeProfiles before the button is checked, so the bar and the profile agree.
                    ChangeMode(lastMode);
                    selected = lastMode;
                }
                DataCenter.UserSelectMode = selected;
                MenuButton_Selected_Sign.Text = ((MainMenuItem)selected).ToString();
            }
            else
            {
                // Tab t of the OSD maps to slot StandardNumber + t - 1, so t = 1 gives the first
                // slot after the presets. BuildStackButtons numbers custom slots from the preset
                // count in the same tab order.
                for (int t = 1; t < DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count; t++)
                {
                    if (DataCenter.UC_MainPage_OSD.viewModel.TabCollection[t].Info.FileName == viewModel.CurProfile.FileName)
                    {
                        selected = DataCenter.StandardNumber + t - 1;
                    }
                }
                // 9 marks a custom profile. CurrentFileName is the name the one-argument
                // ChangeMode and the delete button later use to find this profile; this method
                // shows the delete button only on this path.
                DataCenter.UserSelectMode = 9;
                DataCenter.CurrentFileName = viewModel.CurProfile.FileName;
                MenuButton_Selected_Sign.Text = viewModel.CurProfile.FileName;
                Btn_ModeDelete.Visibility = Visibility.Visible;
            }
            UpdateModeRbtn(selected);
        }

        /// <summary>
        /// Checks the button of the given slot of the mode bar.
        /// </summary>
        private void UpdateModeRbtn(int index)
        {
            // An index outside the array, a negative lastMode for instance, or a slot without a
            // control leaves every button as it was.
            if (index >= 0 && index < StackButtonArray.Length && StackButtonArray[index] != null)
            {
                StackButtonArray[index].stack_button.IsChecked = true;
                // The checked button's Tag is remembered as the last selected menu entry.
                DataCenter.OldMainMenuSelected = StackButtonArray[index].stack_button.Tag.ToString();
            }
        }

        /// <summary>
        /// Opens the add-profile dialog. The new profile becomes a tab of the OSD and a button of
        /// the mode bar (OnAddProfile).
        /// </summary>
        private void Add_Mode_click(object sender, RoutedEventArgs e)
        {
            // A new dialog is built on each click and filled with the OSD's current tabs.
            // ShowDialog blocks until it closes, and OnAddProfile runs whenever the dialog raises
            // its event.
            _UC_Add_Profile = new UC_Add_Profile();
            _UC_Add_Profile.InitProfileList(DataCenter.UC_MainPage_OSD.viewModel.TabCollection);
            _UC_Add_Profile.OnAddProfile += new UC_Add_Profile.dlg_OnAddProfile(OnAddProfile);
            new W_OSDPopContent(_UC_Add_Profile, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void OnAddProfile(object info, bool isImport)
        {
            // The new profile is appended to the stored list and written at once, then given a
            // tab, so file and tabs agree before the bar is rebuilt from the tabs.
            ProfileInfo profile = info as ProfileInfo;
            List<ProfileInfo> profiles = editor.LoadProfiles();
            profiles.Add(profile);
            editor.UpdateProfiles(profiles);
            editor.Save();
            DataCenter.UC_MainPage_OSD.viewModel.AddTab(profile);
            BuildStackButtons();
            // The button at StandardNumber + CustomNumber - 1 is taken as the new profile's
            // button. Checking it and calling stack_button_Click does what a user click on it
            // would do.
            RadioButton newButton = StackButtonArray[DataCenter.StandardNumber + DataCenter.CustomNumber - 1].stack_button;
            newButton.IsChecked = true;
            stack_button_Click(newButton, null);
        }

        /// <summary>
        /// Deletes a custom profile: its file entry and its tab; the standard profile's page comes
        /// back with its mode bar rebuilt and its stored mode applied.
        /// </summary>
        public void DeleteCurrentProfile(string fileName)
        {
            // RemoveAll drops every entry with this name, duplicates included; a name with no
            // entry leaves the list as it was.
            List<ProfileInfo> profiles = editor.LoadProfiles();
            profiles.RemoveAll(p => p.FileName == fileName);
            editor.UpdateProfiles(profiles);
            editor.Save();

            DataCenter.UC_MainPage_OSD.viewModel.RemoveTab(fileName);
            DataCenter.IsCustomizedProfileDeleted = true;

            // GetTabContent returns the control of the standard tab. When this page is itself that
            // control, it stays on screen and only its bar and mode are refreshed below.
            UserControl standardPage = DataCenter.UC_MainPage_OSD.viewModel.GetTabContent(DataCenter.UC_MainPage_OSD.viewModel.TabCollection[0].Info.FileName, null);
            if (standardPage != this)
            {
                // Order matters: this page drops its view-model handlers first; then the standard
                // page takes the content area, is selected and becomes DataCenter.UC_MainPage.
                // This way view-model events reach only the page on screen.
                Unselect();
                DataCenter.UC_MainPage_OSD.TabContent.Children.Clear();
                DataCenter.UC_MainPage_OSD.TabContent.Children.Add(standardPage);
                ((ITabPage)standardPage).Select();
                DataCenter.UC_MainPage = (UC_MainPage)standardPage;
            }
            // UpdateModeRbtns reads the stored registry mode. A negative lastMode then falls back
            // to slot 0 (User) before that button is checked and clicked.
            UC_MainPage page = (UC_MainPage)standardPage;
            page.UpdateModeRbtns();
            RadioButton modeButton = page.StackButtonArray[Math.Max(page.lastMode, 0)].stack_button;
            modeButton.IsChecked = true;
            page.stack_button_Click(modeButton, null);
        }

        private void Btn_ModeDelete_Click(object sender, RoutedEventArgs e)
        {
            // bApplyDelete is read after the modal warning returns. Only a confirmed delete
            // removes the page's app links and then the profile, in that order.
            new W_PopWarnning(DataCenter.UC_MainPage_OSD).ShowDialog();
            if (W_PopWarnning.bApplyDelete)
            {
                Delete();
                DeleteCurrentProfile(DataCenter.CurrentFileName);
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Opens the split-window setting (also reached from the macro key and the hardware quick
        /// setting).
        /// </summary>
        public void Btn_SplitWindow_Setting_Click(object sender, RoutedEventArgs e)
        {
            // The split-window control is created once and kept in DataCenter, so its state
            // carries over between openings; the page field just mirrors it.
            if (DataCenter._UC_SplitWindowSetting == null)
            {
                DataCenter._UC_SplitWindowSetting = new UC_SplitWindowSetting();
            }
            _UC_SplitWindowSetting = DataCenter._UC_SplitWindowSetting;
            // The popup is shown through DataCenter._W_OSDPopContent, the field passed by ref to
            // the constructor, not through the object the new expression yields.
            new W_OSDPopContent(_UC_SplitWindowSetting, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void Btn_HWQuickSetting_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the split-window setting, the hardware quick setting gets a fresh control on
            // each click.
            _UC_HWQuickSetting = new UC_HWQuickSetting();
            new W_HWQuickSetting(_UC_HWQuickSetting, ref DataCenter._W_HWQuickSetting);
            DataCenter._W_HWQuickSetting.ShowDialog();
        }

        /// <summary>
        /// Opens the detail settings of the current mode.
        /// </summary>
        private void Btn_Editor_Click(object sender, RoutedEventArgs e)
        {
            // The detail-settings control is shared through DataCenter; this page neither creates
            // nor binds it.
            new W_OSDPopContent(DataCenter._Mode_Detail_Setting, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void Btn_OSDUISetting_Click(object sender, RoutedEventArgs e)
        {
            _UC_OSDUISetting = new UC_OSDUISetting();
            // The dialog is bound to the live CurProfile object, so edits land in the profile
            // itself; UC_OSDUI_Setting_CallBack then refreshes the page.
            _UC_OSDUISetting.DataContext = viewModel.CurProfile;
            new W_OSDPopContent(_UC_OSDUISetting, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        /// <summary>
        /// Called by the OSD UI setting after it has saved: the page shows the new values.
        /// </summary>
        public void UC_OSDUI_Setting_CallBack()
        {
            Init_Data();
        }

        private void Btn_AppLink_Click(object sender, RoutedEventArgs e)
        {
            // The app-link viewer opens on click and hides as soon as the pointer leaves the
            // button. Hidden keeps its layout space.
            ApplinkViewer.Visibility = Visibility.Visible;
        }

        private void Btn_AppLink_MouseLeave(object sender, MouseEventArgs e)
        {
            ApplinkViewer.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The split action of the macro key runs on the UI thread; the mask shown by the caller
        /// closes when it is done.
        /// </summary>
        private void SendRegData_Macro()
        {
            try
            {
                // Dispatcher.Invoke blocks the calling thread until both steps have run on the UI
                // thread. The mask closes only when the launch returns without an exception, and
                // any exception is dropped here.
                Dispatcher.Invoke(new Action(() =>
                {
                    DataCenter._CtrlScenarioAction.MicroKeyLaunch();
                    DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
                }));
            }
            catch { }
        }

        /// <summary>
        /// The icon of an executable, or null when the path names no file.
        /// </summary>
        public BitmapImage GetBitmapImage(string exePath)
        {
            // A null, empty or nonexistent path yields null before any icon work starts.
            if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath))
                return null;
            try
            {
                // The icon becomes a Bitmap, is written as PNG into memory and is decoded back as
                // a WPF image. The three using blocks dispose of the GDI objects and the stream
                // once the image is built.
                using (Icon icon = Icon.ExtractAssociatedIcon(exePath))
                using (Bitmap bitmap = icon.ToBitmap())
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad makes EndInit read the whole stream at once, so the image stays valid
                    // after the stream is disposed. Freeze makes it read-only and usable from
                    // threads other than the UI thread.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                    image.Freeze();
                    return image;
                }
            }
            catch
            {
                // Any failure while extracting, converting or decoding gives null, the same result
                // as a missing file.
                return null;
            }
        }

        #endregion

        #region Mode profiles

        /// <summary>
        /// The stored standard profiles (one per preset mode); templates for the modes that have
        /// none, named after the standard profile (tab 0 of the OSD), which is also the User mode's
        /// profile when none are stored.
        /// </summary>
        private void LoadModeProfiles()
        {
            // Tab 0's profile is read first: it becomes slot 0 of the fallback list and lends its
            // file name to templates for modes the store lacks.
            ProfileInfo standardProfile = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[0].Info;
            ModeProfiles = editor.GetStandardProfiles();
            try
            {
                // Icon positions are loaded for the current model. A failure there is ignored, so
                // the profiles still load.
                viewModel.OnLoadIconPos(editor.GetModelPosData(viewModel.GetCurentModel()));
            }
            catch
            {
            }
            // With no stored standard profiles, a list of nine is built in MainMenuItem order, so
            // list index equals mode number. The templates carry the localized Standard name, and
            // slot 0 is the tab-0 profile object itself.
            if (ModeProfiles == null)
            {
                string ResourceString = LanguageProvider.FindString(LanguageProvider.ResourceType.Standard);
                ModeProfiles = new List<ProfileInfo>();
                ModeProfiles.Add(standardProfile);
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Racing, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RTS, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RPG, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Reader, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Cinema, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Designer, ResourceString, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.HDR, ResourceString, viewModel.GetCurentModel()));
            }
            else
            {
                // With stored profiles, each ModeType that has none gets a template named after
                // the standard profile, appended at the end. Types whose name contains ModeName
                // get no template.
                foreach (PageFactory.ModeType type in Enum.GetValues(typeof(PageFactory.ModeType)))
                {
                    if (ModeProfiles.Find(n => n.Type == type) == null)
                    {
                        if (type.ToString().IndexOf("ModeName") == -1)
                        {
                            ModeProfiles.Add(PageFactory.GetModeTemplate(type, standardProfile.FileName, viewModel.GetCurentModel()));
                        }
                    }
                }
                // Every profile in this branch, stored or just added, has its HDR status cleared
                // and its mode number reset from its type.
                foreach (var Info in ModeProfiles)
                {
                    viewModel.ClearHDRStatus(Info);
                    ReSetProfileMode(Info);
                }
            }
        }

        /// <summary>
        /// Writes the mode number that matches the profile type: User to RPG into Gaming.Mode (0 to
        /// 4), Reader to HDR into Perfessional.Mode (1 to 4).
        /// </summary>
        private static void ReSetProfileMode(ProfileInfo data)
        {
            // Example: a Cinema profile gets Perfessional.Mode = 2 and a Racing profile gets
            // Gaming.Mode = 2. The other mode field is left untouched, and a type not listed here
            // changes nothing.
            switch (data.Type)
            {
                case PageFactory.ModeType.User:
                    data.Gaming.Mode.CmdValue = 0;
                    break;
                case PageFactory.ModeType.FPS:
                    data.Gaming.Mode.CmdValue = 1;
                    break;
                case PageFactory.ModeType.Racing:
                    data.Gaming.Mode.CmdValue = 2;
                    break;
                case PageFactory.ModeType.RTS:
                    data.Gaming.Mode.CmdValue = 3;
                    break;
                case PageFactory.ModeType.RPG:
                    data.Gaming.Mode.CmdValue = 4;
                    break;
                case PageFactory.ModeType.Reader:
                    data.Perfessional.Mode.CmdValue = 1;
                    break;
                case PageFactory.ModeType.Cinema:
                    data.Perfessional.Mode.CmdValue = 2;
                    break;
                case PageFactory.ModeType.Designer:
                    data.Perfessional.Mode.CmdValue = 3;
                    break;
                case PageFactory.ModeType.HDR:
                    data.Perfessional.Mode.CmdValue = 4;
                    break;
            }
        }

        /// <summary>
        /// Keeps the outgoing profile and takes the one of the new mode: a preset mode's standard
        /// profile, which becomes lastMode, or (mode 9) the custom profile named deviceId.
        /// </summary>
        private void ChangeMode(int modeNumber, string deviceId)
        {
            // The outgoing profile is written back into ModeProfiles only when it is that slot's
            // standard profile (same index and file name). So edits to a preset survive the
            // switch, while a custom profile with another name is never stored there.
            if ((int)viewModel.CurProfile.Type < ModeProfiles.Count && ModeProfiles[(int)viewModel.CurProfile.Type].FileName == viewModel.CurProfile.FileName)
            {
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
            }
            // Example: switching from FPS to RTS stores the FPS profile back at slot 1, sets
            // lastMode to 3 and takes ModeProfiles[3]. Numbers from StandardNumber up mean a
            // custom profile and leave lastMode alone.
            if (modeNumber < DataCenter.StandardNumber)
            {
                lastMode = modeNumber;
                viewModel.CurProfile = ModeProfiles[modeNumber];
            }
            else
            {
                // The custom profile is found by tab file name. With no match CurProfile stays as
                // it was; with several matches the last one wins.
                foreach (TabInfo tab in DataCenter.UC_MainPage_OSD.viewModel.TabCollection)
                {
                    if (tab.Info.FileName == deviceId)
                    {
                        viewModel.CurProfile = tab.Info;
                    }
                }
            }
            // DataCenter.CurProfile mirrors the new profile for other pages, and the icon
            // positions follow it.
            DataCenter.CurProfile = viewModel.CurProfile;
            viewModel.UpdateIconPos();
        }

        private void ChangeMode(int modeNumber)
        {
            // The custom profile name comes from DataCenter.CurrentFileName, which SelectModeRbtn
            // sets. For a preset number the name is not used.
            ChangeMode(modeNumber, DataCenter.CurrentFileName);
        }

        /// <summary>
        /// Checks the profile's values and, when no mode switch is running, shows them.
        /// </summary>
        public void UpdateUI_Mode()
        {
            // Models outside the MAG271CX and FW17 group take free-sync availability from the
            // profile's input source here; the others get it from the free-sync event handlers.
            viewModel.CheckProfileData(viewModel.CurProfile);
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
            {
                viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
            }
            // While settingStatus is Running, as during a switch in Select, the refresh is left to
            // the caller, which calls Init_Data once after the switch.
            if (settingStatus != SettingStatus.Running)
            {
                Init_Data();
            }
        }

        /// <summary>
        /// HDCR on turns anti-motion blur off and disables it.
        /// </summary>
        public void UpdateUI_HDCR()
        {
            // Only the profile's values and enabled flags change here; nothing is sent to the
            // monitor. Turning HDCR off enables anti-motion blur again but leaves its value at 0.
            if (viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
            }
            else
            {
                viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
            }
        }

        /// <summary>
        /// Anti-motion blur on forces response time 2 and turns HDCR off and disables it; off resets
        /// response time to 0 and enables HDCR.
        /// </summary>
        public void UpdateUI_AntiMotionBlur()
        {
            // Example: turning anti-motion blur on sets ResponseTime to 2 and sets HDCR to 0 and
            // disabled. Turning it off sets ResponseTime to 0, whatever it was before.
            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
            {
                viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 2;
                viewModel.CurProfile.Perfessional.HDCR.Enabled = false;
                viewModel.CurProfile.Perfessional.HDCR.CmdValue = 0;
            }
            else
            {
                viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 0;
                viewModel.CurProfile.Perfessional.HDCR.Enabled = true;
            }
        }

        /// <summary>
        /// Every edit is saved (the standard profiles, or the custom profile in the profile list)
        /// before listeners are told the profile changed.
        /// </summary>
        public void OnProfileChanged()
        {
            // The standard branch replaces the slot of the profile's type and writes all standard
            // profiles back in one call.
            if (viewModel.CurProfile.FileName == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[0].Info.FileName)
            {
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                editor.UpdataStandardProfile(ModeProfiles);
            }
            else
            {
                // On a rename, the tab is renamed from the old name kept in CurrentFileName to the
                // profile's new name before CurrentFileName is updated. The bar is then rebuilt so
                // the button shows the new name.
                if (DataCenter.iSCustomProfileRename)
                {
                    DataCenter.iSCustomProfileRename = false;
                    DataCenter.UC_MainPage_OSD.viewModel.RenameTab(DataCenter.CurrentFileName, viewModel.CurProfile.FileName);
                    DataCenter.CurrentFileName = viewModel.CurProfile.FileName;
                    UpdateModeRbtns();
                }
                // The stored entry is found by the profile's current file name and replaced with
                // the live object. With no match, the profile list is not written.
                List<ProfileInfo> profiles = editor.LoadProfiles();
                int index = profiles.FindIndex(p => p.FileName == viewModel.CurProfile.FileName);
                if (index >= 0)
                {
                    profiles[index] = viewModel.CurProfile;
                    editor.UpdateProfiles(profiles);
                }
            }
            // Icon positions are stored for the current model in every case. A single Save writes
            // everything before OnChangeProfile fires.
            editor.UpdateIconPosData(viewModel.GetCurentModel(), viewModel.OnSaveIconPos());
            editor.Save();
            if (OnChangeProfile != null)
            {
                OnChangeProfile(null, null);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Sends one setting to the monitor; the free-sync status is read again afterwards.
        /// </summary>
        public void ChangeValue(int type, int value)
        {
            // OnCheckMonitor is raised before anything is sent. The int type is cast straight to
            // CommandType and wrapped as the only command of a new CMDs.
            if (OnCheckMonitor != null)
            {
                OnCheckMonitor(null, null);
            }
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = (CommandType)type,
                CmdValue = value
            });
            // Value marks a single-setting change, as opposed to the Profile batch of
            // ChangeProfile. A free-sync check follows each send.
            viewModel.ChangeCMD(cmds, PageCtrlViewModel.ChangeCmdType.Value);
            viewModel.CheckFreeSyncStatus();
        }

        /// <summary>
        /// A setting sent from the settings page (ECO mode) goes out as a change made on this page.
        /// </summary>
        public void SendBehaviorCMD(BaseCmd cmd)
        {
            // Select registers this page as the settings control's IProfileCMDSending, which is
            // how these commands arrive here.
            ChangeValue((int)cmd.CmdType, cmd.CmdValue);
        }

        /// <summary>
        /// Sends every setting of the current mode as one batch.
        /// </summary>
        private void ChangeProfile()
        {
            // GetModeSetting collects the current mode's settings into one batch; the free-sync
            // check follows the send.
            CMDs cmds = viewModel.GetModeSetting();
            viewModel.ChangeCMD(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.CheckFreeSyncStatus();
        }

        private void RemoteChangeProfile()
        {
            // Same batch as ChangeProfile, but queued on the remote path. Select uses it when the
            // control source is not Local.
            CMDs cmds = viewModel.GetModeSetting();
            viewModel.ChangeRemoteCMD(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        private void RemoteChangeValue(int type, int value)
        {
            // The remote counterpart of ChangeValue, without the OnCheckMonitor call.
            // viewModel_OnRemote uses it for the MAG271CX and FW17 models.
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = (CommandType)type,
                CmdValue = value
            });
            viewModel.ChangeRemoteCMD(cmds, PageCtrlViewModel.ChangeCmdType.Value);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        #endregion

        #region ITabPage

        /// <summary>
        /// Set by Unselect and cleared by Select, so Select re-adds the handlers only once per
        /// Unselect and repeated Selects do not stack duplicate subscriptions.
        /// </summary>
        private bool viewModelEventsDetached = false;

        /// <summary>
        /// The page is shown: the view-model events an Unselect took off come back, the client hears
        /// of the profile change, the settings page sends through this page, and the profile is sent
        /// whole (models with the FW17 OSD behaviour) or as a mode setting.
        /// </summary>
        public void Select()
        {
            // A page without a view model does nothing when selected.
            if (viewModel == null)
                return;
            // While the device is still Uninit, the client is told the server's profile changed.
            if (viewModel.CheckDeviceStatus() == MonitorCtrlUnit.PageInitStatus.Uninit)
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Null, "");
            }
            if (viewModelEventsDetached)
            {
                // These are the same handlers Unselect removes, added back once per Unselect.
                viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
                viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
                viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
                viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
                viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
                viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
                viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
                viewModel.OnRemote += new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
                viewModel.OnCommandSent += new EventHandler(viewModel_OnCommandSent);
                viewModel.OnDisplayFrequencyChange += new EventHandler(viewModel_OnDisplayFrequencyChange);
                viewModel.OnCheckMonitorStatus += new EventHandler(viewModel_OnCheckMonitorStatus);
                viewModel.OnCheckInputSource += new EventHandler(viewModel_OnCheckInputSource);
                viewModel.OnCheckFreeSycnStatus += new EventHandler(viewModel_OnCheckFreeSycnStatus);
                viewModel.OnSendAdaptiveSync += new EventHandler(viewModel_OnSendAdaptiveSync);
                viewModel.OnRemoteCheckInputSource += new EventHandler(viewModel_OnRemoteCheckInputSource);
                viewModel.OnRemoteCheckFreeSyncStatus += new EventHandler(viewModel_OnRemoteCheckFreeSyncStatus);
                viewModel.OnAfterCheckingCommandSetting += new EventHandler(viewModel_OnAfterCheckingCommandSetting);
                viewModel.OnAfterCheckingProfileSetting += new EventHandler(viewModel_OnAfterCheckingProfileSetting);
                viewModel.OnRemoteAfterCheckingCommandSetting += new EventHandler(viewModel_OnRemoteAfterCheckingCommandSetting);
                viewModel.OnRemoteAfterCheckingProfileSetting += new EventHandler(viewModel_OnRemoteAfterCheckingProfileSetting);
                viewModel.OnOneKeyChecking += ViewModel_OnOneKeyChecking;
                viewModel.OnHotkeySendCMD += ViewModel_OnHotkeySendCMD;
                viewModelEventsDetached = false;
            }
            // The bar is disabled before the switch and the send below; a done handler's AddEvent
            // enables it again.
            RemoveEvent();
            // A switch made from this page took the chosen profile here (ChangeMode); a custom profile's
            // page takes its own profile back, the standard profile's page its preset mode's, and the bar
            // lists the OSD's current profiles.
            ProfileInfo ownProfile = DataCenter.UC_MainPage_OSD.viewModel.GetPageProfile(this);
            // For the standard page (no own profile), a switch is needed when the current profile
            // is not named like tab 0; for a custom page, when the current profile is not its own
            // object. Example: the standard page with lastMode -1 switches to ChangeMode(0), the
            // User mode.
            if (ownProfile == null ? viewModel.CurProfile.FileName != DataCenter.UC_MainPage_OSD.viewModel.TabCollection[0].Info.FileName : ownProfile != viewModel.CurProfile)
            {
                // Running stops UpdateUI_Mode from calling Init_Data, so Init_Data runs once after
                // the switch, and Idle is restored at the end. A custom page passes StandardNumber
                // so that ChangeMode takes its custom branch.
                settingStatus = SettingStatus.Running;
                ChangeMode(ownProfile == null ? Math.Max(lastMode, 0) : DataCenter.StandardNumber, ownProfile?.FileName);
                UpdateUI_Mode();
                Init_Data();
                settingStatus = SettingStatus.Idle;
            }
            // The bar is rebuilt from the OSD's current tabs, and the current profile's button is
            // checked without reading the registry.
            BuildStackButtons();
            SelectModeRbtn(false);
            viewModel.UpdateIconPos();
            DataCenter.UC_MainPage = this;
            if (DataCenter.SettingControl != null)
            {
                // From here on, the settings page sends its commands through this page.
                DataCenter.SettingControl.SetProfileInterface(this);
            }
            DataCenter.CurProfile = viewModel.CurProfile;
            if (OnApplySetting != null)
            {
                OnApplySetting(null, null);
            }
            viewModel.UpdateProfile();
            // MAG271CX and FW17 models get the whole current profile, locally or over the remote
            // path depending on the control source. Other models get the mode setting.
            if (viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17())
            {
                if (viewModel.GetCurrentControlSource() == DeviceCoordinator.DeviceSelectStatus.Local)
                {
                    ChangeProfile();
                }
                else
                {
                    RemoteChangeProfile();
                }
            }
            else
            {
                viewModel.ApplyModeSetting();
            }
        }

        public void Unselect()
        {
            if (viewModel == null)
                return;
            // The bar is disabled and each handler removed. Using -= with a new delegate works
            // because delegates compare equal by target and method. The flag tells the next Select
            // to add them back.
            RemoveEvent();
            viewModel.OnApplySettingDone -= new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus -= new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone -= new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeyCrosshair -= new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone -= new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus -= new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync -= new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
            viewModel.OnRemote -= new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
            viewModel.OnCommandSent -= new EventHandler(viewModel_OnCommandSent);
            viewModel.OnDisplayFrequencyChange -= new EventHandler(viewModel_OnDisplayFrequencyChange);
            viewModel.OnCheckMonitorStatus -= new EventHandler(viewModel_OnCheckMonitorStatus);
            viewModel.OnCheckInputSource -= new EventHandler(viewModel_OnCheckInputSource);
            viewModel.OnCheckFreeSycnStatus -= new EventHandler(viewModel_OnCheckFreeSycnStatus);
            viewModel.OnSendAdaptiveSync -= new EventHandler(viewModel_OnSendAdaptiveSync);
            viewModel.OnRemoteCheckInputSource -= new EventHandler(viewModel_OnRemoteCheckInputSource);
            viewModel.OnRemoteCheckFreeSyncStatus -= new EventHandler(viewModel_OnRemoteCheckFreeSyncStatus);
            viewModel.OnAfterCheckingCommandSetting -= new EventHandler(viewModel_OnAfterCheckingCommandSetting);
            viewModel.OnAfterCheckingProfileSetting -= new EventHandler(viewModel_OnAfterCheckingProfileSetting);
            viewModel.OnRemoteAfterCheckingCommandSetting -= new EventHandler(viewModel_OnRemoteAfterCheckingCommandSetting);
            viewModel.OnRemoteAfterCheckingProfileSetting -= new EventHandler(viewModel_OnRemoteAfterCheckingProfileSetting);
            viewModel.OnOneKeyChecking -= ViewModel_OnOneKeyChecking;
            viewModel.OnHotkeySendCMD -= ViewModel_OnHotkeySendCMD;
            viewModelEventsDetached = true;
        }

        /// <summary>
        /// The OSD deletes the page's profile: its app links go with it.
        /// </summary>
        public void Delete()
        {
            // Only the app links are removed here; the profile entry and the tab are removed
            // afterwards by DeleteCurrentProfile.
            viewModel.RemoveAllAppLink();
        }

        /// <summary>
        /// The monitor's state read at start: the mode it reports (its picture mode, the profile's
        /// CurMode) is selected and the read-back lands in that mode's profile.
        /// </summary>
        public void LoadMonitorStatus(object monitorData)
        {
            // The read-back arrives as a list of commands. Anything else makes cmds null, so the
            // loop throws and the catch skips to the steps after it.
            List<BaseCmd> cmds = monitorData as List<BaseCmd>;
            try
            {
                // The last PictureMode value within ModeProfiles' range becomes lastMode, and
                // out-of-range values are ignored. Example: PictureMode 3 sets lastMode to 3.
                foreach (BaseCmd cmd in cmds)
                {
                    if (cmd.CmdType == CommandType.PictureMode && cmd.CmdValue >= 0 && cmd.CmdValue < ModeProfiles.Count)
                    {
                        lastMode = cmd.CmdValue;
                    }
                }
                // The monitor's mode is followed only while the current profile has
                // ModeProfiles[0]'s file name; a custom profile keeps its own settings and just
                // receives the read values. With lastMode 3, ChangeMode(3) switches to RTS first.
                if (lastMode >= 0 && viewModel.CurProfile.FileName == ModeProfiles[0].FileName)
                {
                    ChangeMode(lastMode);
                }
                // The read values are written into whichever profile is current after the switch.
                // The bar and the page then refresh on the UI thread, where failures are dropped.
                pConvert.Convert(cmds, viewModel.CurProfile);
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();
                    }
                    catch { }
                });
            }
            catch { }
            // These steps run even if the read-back failed: UpdateProfile runs, OnProfileChanged
            // saves, listeners are told, the device is marked Uninit and the bar is enabled.
            viewModel.UpdateProfile();
            OnProfileChanged();
            if (OnLoadProfileDone != null)
            {
                OnLoadProfileDone(null, null);
            }
            viewModel.ChangeDeviceStatus(MonitorCtrlUnit.PageInitStatus.Uninit);
            AddEvent();
        }

        /// <summary>
        /// While a profile is being applied, the mode bar does not take clicks; AddEvent gives them
        /// back (when the monitor has taken the commands). The count keeps the two paired.
        /// </summary>
        public void RemoveEvent()
        {
            // eventCount moves only between 1 and 0. RemoveEvent acts only at 1 and AddEvent only
            // at 0, so repeated calls collapse and one AddEvent undoes any number of RemoveEvents.
            // Example: Remove, Remove, Add leaves the bar enabled with the count at 1.
            if (eventCount == 0)
            {
                return;
            }
            eventCount--;
            // Invoke runs the change on the UI thread and blocks the caller until it is done, so
            // view-model threads may call this. A bar that is not yet built is treated as empty.
            Dispatcher.Invoke(() =>
            {
                foreach (UC_SyncBTN btn in StackButtonArray ?? new UC_SyncBTN[0])
                {
                    if (btn != null)
                    {
                        btn.stack_button.IsHitTestVisible = false;
                    }
                }
            });
        }

        public void AddEvent()
        {
            if (eventCount == 1)
            {
                return;
            }
            eventCount++;
            // Mirrors RemoveEvent, restoring hit testing on every built button.
            Dispatcher.Invoke(() =>
            {
                foreach (UC_SyncBTN btn in StackButtonArray ?? new UC_SyncBTN[0])
                {
                    if (btn != null)
                    {
                        btn.stack_button.IsHitTestVisible = true;
                    }
                }
            });
        }

        #endregion

        #region View model events

        private void ViewModel_OnHotkeySendCMD(CommandType type, int value)
        {
            // A hotkey's command goes out exactly like a change made on the page, including the
            // OnCheckMonitor call.
            ChangeValue((int)type, value);
        }

        private void ViewModel_OnOneKeyChecking(bool isDone)
        {
            // A one-key check disables the bar while it runs and enables it when it is done.
            if (isDone)
            {
                AddEvent();
            }
            else
            {
                RemoveEvent();
            }
        }

        private void viewModel_OnRemoteAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            // Remote batch done: the remote queue is cleared, listeners are told, the bar is
            // enabled and the client gets ServerAckProfileDone.
            viewModel.ClearRemoteCMD();
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            AddEvent();
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
        }

        private void viewModel_OnRemoteAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            // Remote single setting done: the change is saved through OnProfileChanged before the
            // bar is enabled, free-sync listeners are told with false, and the client gets
            // ServerAckStatus.
            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
        }

        private void viewModel_OnAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            // Local batch done: like the remote handler, but the bar is enabled before
            // OnSettingDone and the pre-command store is cleared last.
            viewModel.ClearCMD();
            AddEvent();
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
            viewModel.ClearPreCMD();
        }

        private void viewModel_OnAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            // Local single setting done: also raises OnAfterCheckCommandDone before the ack.
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            viewModel.ClearPreCMD();
        }

        /// <summary>
        /// The free-sync handlers below work only for the MAG271CX and the models with the FW17 OSD
        /// behaviour, as stack_button_Click sends them whole profiles.
        /// </summary>
        private void viewModel_OnRemoteCheckFreeSyncStatus(object sender, EventArgs e)
        {
            // Each of these handlers checks the model itself and returns at once for other models.
            // This one only tells the client that the server waits for the free-sync status.
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        private void viewModel_OnRemoteCheckInputSource(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            // sender carries the monitor's read-back, and each command is checked for free-sync
            // availability. Listeners are told only when CheckRemoteSendingAdaptiveSync returns
            // false; then the remote queue is cleared, the profile saved and the bar enabled.
            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            if (!viewModel.CheckRemoteSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
        }

        private void viewModel_OnSendAdaptiveSync(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            // The bar is off only for the span of the free-sync switch check.
            RemoveEvent();
            viewModel.CheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        private void viewModel_OnCheckFreeSycnStatus(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        private void viewModel_OnCheckInputSource(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            // Local twin of viewModel_OnRemoteCheckInputSource, using CheckSendingAdaptiveSync and
            // the local queue.
            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            if (!viewModel.CheckSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
        }

        private void viewModel_OnCheckMonitorStatus(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            // The bar is enabled again only when CheckSendingCmdStatus returns false; otherwise it
            // stays off until a later done handler. Free-sync listeners are told either way.
            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            if (!viewModel.CheckSendingCmdStatus())
            {
                AddEvent();
            }
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }
        }

        private void viewModel_OnDisplayFrequencyChange(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            // A display-frequency change triggers a fresh free-sync status check.
            viewModel.CheckFreeSyncStatus();
        }

        private void viewModel_OnCommandSent(object sender, EventArgs e)
        {
            // A sent command turns OnPositionSetting off, enables the bar and acks the client.
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            viewModel.OnPositionSetting = false;
            AddEvent();
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
        }

        private void viewModel_OnRemoteSendAdaptiveSync(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        private void viewModel_OnRemoteCheckMonitorStatus(object sender, EventArgs e)
        {
            // Only the free-sync part is limited to the MAG271CX and FW17 models; the
            // ServerAckStatus at the end goes to the client for every model.
            if (viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17())
            {
                RemoveEvent();
                List<BaseCmd> cmds = sender as List<BaseCmd>;
                foreach (BaseCmd cmd in cmds)
                {
                    viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
                }
                if (!viewModel.CheckRemoteSendingCmdStatus())
                {
                    AddEvent();
                }
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
        }

        private void viewModel_OnRemoteApplySettingDone(object sender, EventArgs e)
        {
            // Remote batch applied: listeners are told and the client gets ServerAckProfileDone.
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
        }

        /// <summary>
        /// A remote command: a mode command clicks that mode's button; any other setting is sent
        /// through the remote queue (FW17 behaviour) or stored and acked at once.
        /// </summary>
        private void viewModel_OnRemote(int Cmd, int value)
        {
            CommandType type = (CommandType)Cmd;
            if (type == CommandType.Mode)
            {
                // Example: Mode 2 while lastMode is 2, a negative value, or a value from
                // StandardNumber up is acked at once with nothing changed. Mode 3 from mode 1
                // checks button 3 and runs its click handler on the UI thread.
                if (value != lastMode && value >= 0 && value < DataCenter.StandardNumber)
                {
                    Dispatcher.Invoke(() =>
                    {
                        StackButtonArray[value].stack_button.IsChecked = true;
                        stack_button_Click(StackButtonArray[value].stack_button, null);
                    });
                }
                else
                {
                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
                }
            }
            else if (viewModel.GetCurentModel() == MonitorFactory.ModelType.MAG271CX || viewModel.EnableOSDBehavior_FW17())
            {
                // For these models the value goes through the remote queue, and no ack is sent
                // here.
                RemoteChangeValue(Cmd, value);
            }
            else
            {
                // Other models store the value in the profile without sending it, refresh the page
                // on the UI thread, save, and ack at once.
                viewModel.ChangeProfileValue(type, value);
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateUI_Mode();
                    }
                    catch { }
                });
                OnProfileChanged();
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            }
        }

        private void viewModel_OnHotkeyCrosshair(object sender, EventArgs e)
        {
            viewModel.ChangeCrosshair();
        }

        private void viewModel_OnOneSettingDone(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            // sender is the command's result. The ack is withheld for SetupPosition and
            // ColorTemperauter results.
            BaseCmdResult result = sender as BaseCmdResult;
            if (result.CmdType != CommandType.SetupPosition && result.CmdType != CommandType.ColorTemperauter)
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            }
        }

        /// <summary>
        /// The monitor's state read back after Init: the mode it reports (its picture mode) is selected.
        /// </summary>
        private void viewModel_OnGetMonitorStatus(object sender, EventArgs e)
        {
            // Same read-back steps as LoadMonitorStatus, except that the profile is not saved
            // through OnProfileChanged afterwards.
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            try
            {
                foreach (BaseCmd cmd in cmds)
                {
                    if (cmd.CmdType == CommandType.PictureMode && cmd.CmdValue >= 0 && cmd.CmdValue < ModeProfiles.Count)
                    {
                        lastMode = cmd.CmdValue;
                    }
                }
                if (lastMode >= 0 && viewModel.CurProfile.FileName == ModeProfiles[0].FileName)
                {
                    ChangeMode(lastMode);
                }
                pConvert.Convert(cmds, viewModel.CurProfile);
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();
                    }
                    catch { }
                });
            }
            catch { }
            viewModel.UpdateProfile();
            if (OnLoadProfileDone != null)
            {
                OnLoadProfileDone(null, null);
            }
            viewModel.ChangeDeviceStatus(MonitorCtrlUnit.PageInitStatus.Uninit);
            AddEvent();
        }

        private void viewModel_OnApplySettingDone(object sender, EventArgs e)
        {
            // Local batch applied: the bar is enabled before listeners are told, and the client
            // gets ServerAckProfileDone.
            AddEvent();
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
        }

        #endregion
    }
}
