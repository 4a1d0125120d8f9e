/*
 * Runs the creator page as a tab of the OSD. It builds the mode bar from the preset modes and the
 * OSD's custom profiles, switches the current profile when a mode is picked, saves every edit
 * through editor, and sends settings to the monitor either locally or through the remote path.
 * Select re-adds the view-model handlers that Unselect removed, then blocks the bar with
 * RemoveEvent before sending the profile; the bar takes clicks again only when a done or checking
 * event from the view model calls AddEvent. The methods share StackButtonArray with its parallel
 * name and style lists, lastMode, eventCount, settingStatus, viewModel.CurProfile and several
 * DataCenter statics that other pages also read.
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
    /// The tab-page part of UC_MainPage_Creator: the ITabPage members, the view-model handlers, the mode
    /// bar and the buttons of the page.
    /// </summary>
    public partial class UC_MainPage_Creator : UserControl, ITabPage
    {
        public enum EditButton
        {
            Add = 0,
            Delete = 1,
        }

        /// <summary>
        /// Runs on its own thread. Showing and closing are marshalled to the UI thread with a synchronous
        /// Invoke. The five-second Sleep runs on this thread between them, while the split-window mask
        /// is shown. Any exception is swallowed, so a failed mask never reaches the caller.
        /// </summary>
        private void SendRegData_PIPPBP()
        {                      
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    // The mask window is created once and kept in DataCenter, so later calls only
                    // show the same instance again.
                    if (DataCenter._W_PopMask_SplitWindow == null)
                    {
                        DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                    }
                    DataCenter._W_PopMask_SplitWindow.Show();
                }));
                // The mask stays up for five seconds before ClosePopWindow.
                Thread.Sleep(5000);
                Dispatcher.Invoke(new Action(() =>
                {
                    // The close goes to the same shared instance that the first Invoke showed.
                    DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
                }));
            }catch { }
        }

        #region LiteWindow API Event
        /// <summary>
        /// Nothing is done when a split-window action starts. The handler is attached only so the
        /// event has a subscriber.
        /// </summary>
        private void LiteWindow_OnSplitWindowActStart(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After a window move, the split button's tooltip is chosen by how many of the trailing
        /// icon slots (2 to 5) still show the default icon. Icon 1 is not consulted. A localized
        /// text is used only when the language dictionary holds a non-empty entry for it.
        /// </summary>
        private void liteWindow_OnMoveWindowCompleted(object sender, EventArgs e)
        {
            // All four trailing slots still hold the default image, so no window is placed and the
            // "None" text is used. This needs a non-empty dictionary entry; an empty entry lets
            // control fall through to the later branches.
            if (BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_None"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_None"].ToString() != null)
            {
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_None"].ToString();
            }
            else if (BoundsImage_Icon2.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Window"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Window"].ToString() != null)
            {
                // Only slot 2 differs from the default image, which gives the single-window text.
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Window"].ToString();
            }
            else if (BoundsImage_Icon3.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Windows"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Windows"].ToString() != null)
            {
                // Slot 3 differs while slots 4 and 5 are default. Slot 2 is not tested here, so it
                // may hold either image.
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windows"].ToString();
            }
            else if (BoundsImage_Icon4.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Window"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Window"].ToString() != null)
            {
                // Slot 4 differs while slot 5 is default; slots 2 and 3 are not tested in this
                // branch.
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windows"].ToString();
            }
            else
            {
                // A missing text key in the language dictionary is ignored here, and the tooltip
                // keeps its previous value.
                try
                {
                    // Reached when slot 5 no longer shows the default image, or when the
                    // dictionary entry of a branch whose icons matched is empty.
                    MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windowss"].ToString();
                }
                catch
                {
                }
            }

            // The split button is re-enabled once a move completes, whatever the icon state.
            MainPageSplitButton.IsEnabled = true;
        }
        #endregion

        #region Subscribed events

        private void listChangEvent(object sender, EventArgs e)
        {
            // Dispatcher.Invoke blocks the raising thread until Init_Data has finished on the UI
            // thread.
            Dispatcher.Invoke(() => Init_Data());
        }

        private void UC_HWQuickSetting_OnMouseFadeComplete(object sender, EventArgs e)
        {
            // The quick-setting panel is hidden only after its fade has finished, so the fade
            // stays visible.
            HWSetting.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A monitor came or went: the selected monitor's flags and the page are read again.
        /// </summary>
        private void OnLoadStatus(object sender, EventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // CurrentSelectedMonitor_Init runs first, so Init_Data reads the page with the
                // selected monitor's flags already refreshed.
                CurrentSelectedMonitor_Init();
                Init_Data();
            });
        }

        private void vari_rbtn_Checked(object sender, EventArgs e)
        {
            // The mode UI is refreshed on the UI thread, because UpdateUI_Mode can reach
            // Init_Data.
            Dispatcher.Invoke(() => UpdateUI_Mode());
        }

        private void OnOSDBlending(object sender, EventArgs e)
        {
            // An OSD blending change reloads the whole page on the UI thread.
            Dispatcher.Invoke(() => Init_Data());
        }

        private void OnDeviceSelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // The shared index is updated first, because CheckHDR and the screen-size handler
                // pass DataCenter.PelravelCurrentSelectedIndex to the monitor unit.
                DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
                CurrentSelectedMonitor_Init();
                Init_Data();
            });
        }

        private void OnMonitorStatusDetected(object sender, EventArgs e)
        {
            // Re-reads HDR on the newly detected monitor and enables or disables the mode buttons
            // to match.
            Dispatcher.Invoke(() => CheckHDR());
        }

        /// <summary>
        /// The add-mode button was checked by the click; the mode that was selected before is
        /// checked again.
        /// </summary>
        private void OnAddProfileCancel(object sender, EventArgs e)
        {
            // Empty slots of the array are null and are skipped. The button whose Tag equals the
            // value UpdateModeRbtn last stored is checked again.
            foreach (UC_SyncBTN btn in StackButtonArray)
            {
                if (btn != null && btn.stack_button.Tag.ToString() == DataCenter.OldMainMenuSelected)
                {
                    btn.stack_button.IsChecked = true;
                }
            }
        }

        private void OnAddProfileNameCreate(object info, bool isImport)
        {
            // The import flag is passed through unchanged; OnAddProfile does not look at it.
            OnAddProfile(info, isImport);
        }

        private void _UC_SplitWindowSetting_Creator_OnCancelClick(object sender, EventArgs e)
        {
            // Cancel closes the shared pop window that Btn_SplitWindow_Setting_Click opened.
            DataCenter._W_OSDPopContent.Close_Window();
        }

        private void _UC_OSDUISetting_Creator_OnCancelClick(object sender, EventArgs e)
        {
            // Cancel reloads the page from the profile, so any values shown while the dialog was
            // open are replaced.
            UC_OSDUI_Setting_CallBack();
        }

        private void DataCenter_OnModeChangeBegin(object sender, EventArgs e)
        {
            // The mode bar stops taking clicks as soon as a mode change begins; a later AddEvent
            // gives them back.
            RemoveEvent();
        }

        private void OnDeviceScalingChange(object sender, EventArgs e)
        {
            // After a scaling change, the main window of the applications handle is placed again
            // to match.
            liteWindow._ApplicationsHandle.AdjustMainWindowLocation();
        }

        private void PdfCanvas_OnOpenCanvasEvent(object sender, EventArgs e)
        {
            // The PDF canvas window is placed when it opens.
            liteWindow._PdfHandle.AdjustPdfCanvasWindowLocation();
        }

        private void PdfCanvas_OnCloseCanvasEvent(object sender, EventArgs e)
        {
            // On close, the stored PiBook location is loaded again.
            DataCenter._CtrlScenarioAction.LoadPiBookLocationData();
        }

        private void PdfCanvas_OnGetLocation(object sender, EventArgs e)
        {
            // The location data is loaded before the canvas is moved, so the move uses the fresh
            // values.
            DataCenter._CtrlScenarioAction.LoadPiBookLocationData();
            liteWindow._PdfHandle.AdjustPdfCanvasWindowLocation();
        }

        #endregion

        #region Mode bar

        /// <summary>
        /// Builds the mode bar: the preset modes, then one button per custom profile (tabs 1.. of
        /// the OSD), then the add-mode button. The preset mode stored by the host (registry
        /// "Creator_Standard") is selected.
        /// </summary>
        public void UpdateModeRbtns()
        {
            // SelectModeRbtn indexes StackButtonArray, so the buttons have to be built before it
            // runs.
            BuildStackButtons();
            SelectModeRbtn(true);
        }

        /// <summary>
        /// The buttons of the mode bar, built from the preset modes and the OSD's custom tabs.
        /// </summary>
        private void BuildStackButtons()
        {
            // The name and style lists are filled in step, so index i of each describes the same
            // slot of the bar.
            StackButtonNameArray.Clear();
            StringStyleArray.Clear();
            // There are nine style tags, one per preset; tags[i] throws if CreatorMenu holds more
            // than nine entries.
            string[] tags = new string[] { "UserRbtn", "AdobeRGBRbtn", "Displayp3Rbtn", "SRGBRbtn", "MovieRbtn", "OfficeRbtn", "BlackWhiteRbtn", "DICOMRbtn", "AntiBlueRbtn" };
            for (int i = 0; i < CreatorMenu.Count; i++)
            {
                // Each name has the form "text|slot|1"; for presets the slot number is simply the
                // loop index.
                StackButtonNameArray.Add(CreatorMenu[i] + "|" + i.ToString() + "|1");
                StringStyleArray.Add(tags[i]);
            }
            // Tab 0 is the standard profile, so custom tabs start at 1. Their slot number
            // continues after the presets: with nine presets, tab 1 becomes "name|9|1".
            for (int t = 1; t < DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count; t++)
            {
                StackButtonNameArray.Add(DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[t].Info.FileName + "|" + StackButtonNameArray.Count.ToString() + "|1");
                StringStyleArray.Add("CustomRbtn" + t.ToString());
            }
            // IconCount counts only the filled slots, before the padding below is added.
            IconCount = StackButtonNameArray.Count;
            // The Loaded handler sets the size to the preset modes and one more; the bar keeps room
            // for every button and the add-mode button.
            StackButtonArraySize = Math.Max(StackButtonArraySize, IconCount + 1);
            // Padding slots get empty names and styles. CheckHDR skips names that are empty, so
            // these slots never have their enabled state changed.
            while (StackButtonNameArray.Count < StackButtonArraySize)
            {
                StackButtonNameArray.Add("");
                StringStyleArray.Add("");
            }

            // Old buttons are removed from the canvas before the new array replaces them, so no
            // stale button is left on screen.
            cv_SyncBTN_Window.Children.Clear();
            StackButtonArray = new UC_SyncBTN[StackButtonArraySize];
            // The count passed here is the DataCenter standard-plus-custom total, not IconCount.
            InitialFunctionStackBtnArray(DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator);
            ChangeZone(IconCount, StackButtonArray);
        }

        /// <summary>
        /// Selects the mode the page shows: a preset's button (with storedMode, the preset mode stored
        /// by the host is taken first), or the custom profile's button.
        /// </summary>
        private void SelectModeRbtn(bool storedMode)
        {
            // The profile's Type is the default slot; the branches below may replace it.
            int selected = (int)viewModel.CurProfile.Type;
            // The standard profile is recognised by having the same file name as OSD tab 0.
            if (viewModel.CurProfile.FileName == DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[0].Info.FileName)
            {
                // With storedMode false the registry is not read, so the selection follows
                // CurProfile.Type.
                string value = storedMode ? CRegistry.GetKeyValue("", "Creator_Standard") : null;
                if (!string.IsNullOrEmpty(value))
                {
                    // Convert.ToInt32 throws FormatException for text that is not a number. The
                    // stored mode becomes lastMode, and the profile switches to it.
                    lastMode = Convert.ToInt32(value);
                    ChangeMode(lastMode);
                    selected = lastMode;
                }
                DataCenter.UserSelectMode_Creator = selected;
                // The label shows the preset's name from CreatorMenu at the selected index.
                MenuButton_Selected_Sign.Text = CreatorMenu[selected];
            }
            else
            {
                // When several tabs have the same file name, the last one wins. If none matches,
                // selected keeps the profile's Type.
                for (int t = 1; t < DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count; t++)
                {
                    if (DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[t].Info.FileName == viewModel.CurProfile.FileName)
                    {
                        // The slot is StandardNumber_Creator + t - 1. This equals the slot
                        // BuildStackButtons gave tab t when CreatorMenu holds
                        // StandardNumber_Creator entries. For example, with 9 presets tab 2 is
                        // slot 10.
                        selected = DataCenter.StandardNumber_Creator + t - 1;
                    }
                }
                // 9 is the value used for the custom-profile case, the same value ChangeMode
                // handles in its custom branch.
                DataCenter.UserSelectMode_Creator = 9;
                DataCenter.CurrentFileName_Creator = viewModel.CurProfile.FileName;
                MenuButton_Selected_Sign.Text = viewModel.CurProfile.FileName;
                // The delete button is shown only here; the standard branch leaves its visibility
                // unchanged.
                Btn_ModeDelete.Visibility = Visibility.Visible;
            }
            // A slot that is out of range or empty is ignored by UpdateModeRbtn.
            UpdateModeRbtn(selected);
        }

        /// <summary>
        /// Checks the button of the given slot of the mode bar.
        /// </summary>
        private void UpdateModeRbtn(int index)
        {
            // An index of -1 (lastMode not yet set) or one past the array is ignored, as is an
            // unbuilt null slot.
            if (index >= 0 && index < StackButtonArray.Length && StackButtonArray[index] != null)
            {
                StackButtonArray[index].stack_button.IsChecked = true;
                // The stored Tag is what OnAddProfileCancel compares against to restore the
                // previous selection.
                DataCenter.OldMainMenuSelected = StackButtonArray[index].stack_button.Tag.ToString();
            }
        }

        /// <summary>
        /// Opens the add-profile dialog. The new profile becomes a tab of the OSD and a button of
        /// the mode bar (OnAddProfileNameCreate). Each open builds the dialog anew, so an add starts clean.
        /// </summary>
        private void Add_Mode_click(object sender, RoutedEventArgs e)
        {
            // Handlers are attached to the fresh instance, so no earlier dialog keeps raising into
            // this page.
            _UC_Add_Profile_Creator = new UC_Add_Profile_Creator();
            _UC_Add_Profile_Creator.OnCancel += new EventHandler(OnAddProfileCancel);
            _UC_Add_Profile_Creator.OnAddProfile += new UC_Add_Profile_Creator.dlg_OnAddProfile(OnAddProfileNameCreate);
            // The dialog receives the OSD's current tabs, so it sees the profiles that already
            // exist.
            _UC_Add_Profile_Creator.InitProfileList(DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection);
            // The constructor receives the shared pop-window slot by ref, and ShowDialog is then
            // called on whatever that slot holds.
            new W_OSDPopContent(_UC_Add_Profile_Creator, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void OnAddProfile(object info, bool isImport)
        {
            // Through the as-cast, an info object that is not a ProfileInfo is added to the list
            // as null.
            ProfileInfo profile = info as ProfileInfo;
            // The profile list is read from disk, extended and saved before the tab is added, so
            // the file already holds the profile when the tab appears.
            List<ProfileInfo> profiles = editor.LoadProfiles();
            profiles.Add(profile);
            editor.UpdateProfiles(profiles);
            editor.Save();
            DataCenter.UC_MainPage_OSD_Creator.viewModel.AddTab(profile);
            // The bar is rebuilt so that the new tab gets a button.
            BuildStackButtons();
            // This is the last custom slot, on condition that CustomNumber_Creator already counts
            // the new profile.
            RadioButton newButton = StackButtonArray[DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator - 1].stack_button;
            newButton.IsChecked = true;
            // The click handler is called directly with a null event, so the same mode switch runs
            // as for a user click.
            stack_button_Click(newButton, null);
        }

        /// <summary>
        /// Deletes a custom profile: its file entry and its tab; the standard profile's page comes
        /// back with its mode bar rebuilt and its stored mode applied.
        /// </summary>
        public void DeleteCurrentProfile(string fileName)
        {
            // Every entry with this file name is removed, then the list is written back and saved.
            List<ProfileInfo> profiles = editor.LoadProfiles();
            profiles.RemoveAll(p => p.FileName == fileName);
            editor.UpdateProfiles(profiles);
            editor.Save();

            DataCenter.UC_MainPage_OSD_Creator.viewModel.RemoveTab(fileName);
            // The flag tells other parts of the program that a custom profile was deleted.
            DataCenter.IsCustomizedProfileDeleted_Creator = true;

            // The standard profile's page is looked up through tab 0 of the OSD.
            UserControl standardPage = DataCenter.UC_MainPage_OSD_Creator.viewModel.GetTabContent(DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[0].Info.FileName);
            // When the deleting page is a custom page, the OSD's content is swapped to the
            // standard page and that page is selected.
            if (standardPage != this)
            {
                // Unselect detaches this page's view-model handlers before the page leaves the
                // content area.
                Unselect();
                DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Clear();
                DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Add(standardPage);
                ((ITabPage)standardPage).Select();
                // DataCenter.UC_MainPage_Creator then points to the page that is now on screen.
                DataCenter.UC_MainPage_Creator = (UC_MainPage_Creator)standardPage;
            }
            UC_MainPage_Creator page = (UC_MainPage_Creator)standardPage;
            page.UpdateModeRbtns();
            // Math.Max sends an unset lastMode of -1 to slot 0.
            RadioButton modeButton = page.StackButtonArray[Math.Max(page.lastMode, 0)].stack_button;
            modeButton.IsChecked = true;
            // The page may still show the deleted profile with this button marked as selected, which
            // stack_button_Click would take as no change.
            DataCenter.OldMainMenuSelected = string.Empty;
            page.stack_button_Click(modeButton, null);
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Opens the split-window setting (also reached from the macro key).
        /// </summary>
        public void Btn_SplitWindow_Setting_Click(object sender, RoutedEventArgs e)
        {
            // The split-window setting control is created once and kept in DataCenter; later opens
            // reuse it.
            if (DataCenter._UC_SplitWindowSetting_Creator == null)
            {
                DataCenter._UC_SplitWindowSetting_Creator = new UC_SplitWindowSetting_Creator();
            }
            _UC_SplitWindowSetting_Creator = DataCenter._UC_SplitWindowSetting_Creator;
            new W_OSDPopContent(_UC_SplitWindowSetting_Creator, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void Btn_OSDUISetting_Click(object sender, RoutedEventArgs e)
        {
            // The DataContext is set on each open, so the dialog always edits the profile that is
            // current at that moment.
            _UC_OSDUISetting_Creator.DataContext = viewModel.CurProfile;
            new W_OSDPopContent(_UC_OSDUISetting_Creator, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        /// <summary>
        /// Called by the OSD UI setting after it has saved: the page shows the new values.
        /// </summary>
        public void UC_OSDUI_Setting_CallBack()
        {
            // Init_Data reads the page again from viewModel.CurProfile.
            Init_Data();
        }

        /// <summary>
        /// The split action of the macro key runs on the UI thread; the mask shown by the caller
        /// closes when it is done.
        /// </summary>
        private void SendRegData_Macro()
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    // The launch runs first, and the mask is closed only after it returns.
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
            // An empty path or a missing file returns null before any icon extraction is tried.
            if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath))
                return null;
            try
            {
                // The using blocks dispose the icon, the bitmap and the stream once the image has
                // been built.
                using (Icon icon = Icon.ExtractAssociatedIcon(exePath))
                using (Bitmap bitmap = icon.ToBitmap())
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    // Save leaves the stream at its end, so it is rewound before BitmapImage reads
                    // it.
                    stream.Position = 0;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad makes EndInit read the whole stream, so the image stays usable after
                    // the stream is disposed.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                    // A frozen BitmapImage cannot be changed and can be used from threads other
                    // than the one that created it.
                    image.Freeze();
                    return image;
                }
            }
            catch
            {
                // Any failure while extracting or converting the icon gives null, the same as a
                // missing file.
                return null;
            }
        }

        #endregion

        #region Mode profiles

        /// <summary>
        /// The outgoing profile keeps the mode of its place in ModeProfiles (stack_button_Click has
        /// already set its Type to the new mode), and the page takes the profile of the new mode: a
        /// preset mode's standard profile, which becomes lastMode, or (mode 9) the custom profile
        /// named deviceId.
        /// </summary>
        private void ChangeMode(int modeNumber, string deviceId)
        {
            // The outgoing profile takes its index in ModeProfiles as its Type, so a preset
            // profile keeps its own mode number.
            if (ModeProfiles.Contains(viewModel.CurProfile))
            {
                viewModel.CurProfile.Type = (PageFactory.ModeType)ModeProfiles.IndexOf(viewModel.CurProfile);
            }
            // Numbers below StandardNumber_Creator are presets; anything else, including 9, is
            // looked up as a custom profile.
            if (modeNumber < DataCenter.StandardNumber_Creator)
            {
                lastMode = modeNumber;
                viewModel.CurProfile = ModeProfiles[modeNumber];
            }
            else
            {
                // The custom profile is found by file name in the OSD's tabs. When no tab matches,
                // CurProfile stays unchanged.
                foreach (TabInfo tab in DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection)
                {
                    if (tab.Info.FileName == deviceId)
                    {
                        viewModel.CurProfile = tab.Info;
                    }
                }
            }
            // The shared current profile and the icon positions follow the new profile.
            DataCenter.CurProfile_Creator = viewModel.CurProfile;
            viewModel.UpdateIconPos();
        }

        private void ChangeMode(int modeNumber)
        {
            // The file name stored by SelectModeRbtn is used as the custom profile's name.
            ChangeMode(modeNumber, DataCenter.CurrentFileName_Creator);
        }

        /// <summary>
        /// Checks the profile's values and, when no mode switch is running, shows them.
        /// </summary>
        public void UpdateUI_Mode()
        {
            // Free sync is set from the input source only for models without the FW17 OSD
            // behaviour.
            viewModel.CheckProfileData(viewModel.CurProfile);
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
            {
                viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
            }
            // Select sets Running while it switches profiles, so Init_Data runs once there and not
            // again here.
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
            // With HDCR on, anti-motion blur is turned off and disabled; with HDCR off, it is
            // enabled but keeps its value.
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
            // A standard profile is written back into ModeProfiles at its Type index, and the
            // whole preset set is saved.
            if (viewModel.CurProfile.FileName == DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[0].Info.FileName)
            {
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                editor.UpdataStandardProfile(ModeProfiles);
            }
            else
            {
                // The rename flag is used once. The tab goes from the old stored name to the new
                // one, and the bar is rebuilt with the new name.
                if (DataCenter.iSCustomProfileRename_Creator)
                {
                    DataCenter.iSCustomProfileRename_Creator = false;
                    DataCenter.UC_MainPage_OSD_Creator.viewModel.RenameTab(DataCenter.CurrentFileName_Creator, viewModel.CurProfile.FileName);
                    DataCenter.CurrentFileName_Creator = viewModel.CurProfile.FileName;
                    UpdateModeRbtns();
                }
                List<ProfileInfo> profiles = editor.LoadProfiles();
                // When no saved entry has this file name, the profile list is not updated, but the
                // icon positions are still saved.
                int index = profiles.FindIndex(p => p.FileName == viewModel.CurProfile.FileName);
                if (index >= 0)
                {
                    profiles[index] = viewModel.CurProfile;
                    editor.UpdateProfiles(profiles);
                }
            }
            // Icon positions are saved for the current model on every edit, whichever branch ran.
            editor.UpdateIconPosData(viewModel.GetCurentModel(), viewModel.OnSaveIconPos());
            editor.Save();
            if (OnChangeProfile != null)
            {
                // Listeners are called with null sender and arguments, so they cannot tell which
                // edit caused the change.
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
            // Listeners are told that a monitor check starts before the command goes out.
            if (OnCheckMonitor != null)
            {
                OnCheckMonitor(null, null);
            }
            // A single setting is wrapped as a one-command batch and sent with the Value type.
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = (CommandType)type,
                CmdValue = value
            });
            viewModel.ChangeCMD(cmds, PageCtrlViewModel_Creator.ChangeCmdType.Value);
            viewModel.CheckFreeSyncStatus();
        }

        /// <summary>
        /// Sends every setting of the current mode as one batch.
        /// </summary>
        private void ChangeProfile()
        {
            // The whole mode setting is sent as one Profile batch, and free sync is read again
            // afterwards.
            CMDs cmds = viewModel.GetModeSetting();
            viewModel.ChangeCMD(cmds, PageCtrlViewModel_Creator.ChangeCmdType.Profile);
            viewModel.CheckFreeSyncStatus();
        }

        private void RemoteChangeProfile()
        {
            // The same batch is sent through the remote command path, with the remote free-sync
            // check.
            CMDs cmds = viewModel.GetModeSetting();
            viewModel.ChangeRemoteCMD(cmds, PageCtrlViewModel_Creator.ChangeCmdType.Profile);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        private void RemoteChangeValue(int type, int value)
        {
            // The remote path for a single setting, used for models with the FW17 OSD behaviour.
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = (CommandType)type,
                CmdValue = value
            });
            viewModel.ChangeRemoteCMD(cmds, PageCtrlViewModel_Creator.ChangeCmdType.Value);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        #endregion

        #region ITabPage

        /// <summary>
        /// Set by Unselect and cleared by Select. Each handler that was detached is re-added
        /// exactly once, and a Select with no Unselect before it adds none.
        /// </summary>
        private bool viewModelEventsDetached = false;

        /// <summary>
        /// The page is shown: the view-model events an Unselect took off come back, the client hears
        /// of the profile change, and the profile is sent whole (models with the FW17 OSD
        /// behaviour) or as a mode setting.
        /// </summary>
        public void Select()
        {
            // A page without a view model ignores Select.
            if (viewModel == null)
                return;
            // A device that is still uninitialised causes a profile-changed message to be sent to
            // the client.
            if (viewModel.CheckDeviceStatus() == MonitorCtrlUnit.PageInitStatus.Uninit)
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Null, "");
            }
            if (viewModelEventsDetached)
            {
                viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
                viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
                viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
                viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
                viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
                viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
                viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
                viewModel.OnRemote += new PageCtrlViewModel_Creator.Remote_OnRemote(viewModel_OnRemote);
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
            // The bar is blocked here; the done event that ends the apply below calls AddEvent.
            RemoveEvent();
            // A switch made from this page took the chosen profile here (ChangeMode); a custom profile's
            // page takes its own profile back, the standard profile's page its preset mode's, and the bar
            // lists the OSD's current profiles.
            ProfileInfo ownProfile = DataCenter.UC_MainPage_OSD_Creator.viewModel.GetPageProfile(this);
            // When GetPageProfile returns null, a switch is needed if CurProfile is not the tab-0
            // profile. Otherwise a switch is needed when CurProfile is not the page's own profile.
            if (ownProfile == null ? viewModel.CurProfile.FileName != DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[0].Info.FileName : ownProfile != viewModel.CurProfile)
            {
                // Running stops UpdateUI_Mode from calling Init_Data, so Init_Data runs once, on
                // the next lines.
                settingStatus = SettingStatus.Running;
                // A custom page passes StandardNumber_Creator, so ChangeMode takes its custom
                // branch and looks the profile up by name.
                ChangeMode(ownProfile == null ? Math.Max(lastMode, 0) : DataCenter.StandardNumber_Creator, ownProfile?.FileName);
                UpdateUI_Mode();
                Init_Data();
                settingStatus = SettingStatus.Idle;
            }
            BuildStackButtons();
            // With storedMode false, the page keeps its own profile's mode and ignores the
            // registry value.
            SelectModeRbtn(false);
            viewModel.UpdateIconPos();
            DataCenter.UC_MainPage_Creator = this;
            DataCenter.CurProfile_Creator = viewModel.CurProfile;
            if (OnApplySetting != null)
            {
                OnApplySetting(null, null);
            }
            viewModel.UpdateProfile();
            // The GP27UCP and models with the FW17 OSD behaviour get the whole profile, locally or
            // remotely depending on the control source; other models apply the mode setting.
            if (viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17())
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
            // The bar is blocked before the handlers go, so no done event of this page re-enables
            // it afterwards.
            RemoveEvent();
            // A new delegate built from the same target and method compares equal, so each -=
            // removes the handler that Select or setup added.
            viewModel.OnApplySettingDone -= new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus -= new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone -= new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeyCrosshair -= new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone -= new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus -= new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync -= new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
            viewModel.OnRemote -= new PageCtrlViewModel_Creator.Remote_OnRemote(viewModel_OnRemote);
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
            // Only the app links are removed here; the profile file and the tab are handled by the
            // caller.
            viewModel.RemoveAllAppLink();
        }

        /// <summary>
        /// The monitor's state read at start: the mode it reports (its picture mode, the profile's
        /// CurMode) is selected and the read-back lands in that mode's profile.
        /// </summary>
        public void LoadMonitorStatus(object monitorData)
        {
            // If monitorData is not a List<BaseCmd>, the foreach throws and the catch skips
            // straight to the steps after the try.
            List<BaseCmd> cmds = monitorData as List<BaseCmd>;
            try
            {
                foreach (BaseCmd cmd in cmds)
                {
                    // The last in-range PictureMode in the list wins; out-of-range values leave
                    // lastMode unchanged.
                    if (cmd.CmdType == CommandType.PictureMode && cmd.CmdValue >= 0 && cmd.CmdValue < ModeProfiles.Count)
                    {
                        lastMode = cmd.CmdValue;
                    }
                }
                // The mode is switched only while the page shows the standard profile; a custom
                // page keeps its own profile.
                if (lastMode >= 0 && viewModel.CurProfile.FileName == ModeProfiles[0].FileName)
                {
                    ChangeMode(lastMode);
                }
                // The conversion runs after the switch, so the values read back land in the new
                // mode's profile.
                pConvert.Convert(cmds, viewModel.CurProfile);
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        // Selecting the button and refreshing the UI run on the UI thread, and
                        // their errors are swallowed.
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();
                    }
                    catch { }
                });
            }
            catch { }
            // These steps run even after a failure: the profile is saved, listeners are told, the
            // device goes back to Uninit and the bar is re-enabled.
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
            // eventCount toggles between 1 and 0 and does not count nesting. Two RemoveEvent calls
            // followed by one AddEvent leave the bar enabled.
            if (eventCount == 0)
            {
                return;
            }
            eventCount--;
            Dispatcher.Invoke(() =>
            {
                // A null array is walked as an empty one, so calls made before the bar is built do
                // nothing.
                foreach (UC_SyncBTN btn in StackButtonArray ?? new UC_SyncBTN[0])
                {
                    if (btn != null)
                    {
                        // The buttons stay visible but take no mouse input.
                        btn.stack_button.IsHitTestVisible = false;
                    }
                }
            });
        }

        public void AddEvent()
        {
            // A second AddEvent with no RemoveEvent in between does nothing.
            if (eventCount == 1)
            {
                return;
            }
            eventCount++;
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
            // A hotkey command goes through the same local path as an edit on the page.
            ChangeValue((int)type, value);
        }

        private void ViewModel_OnOneKeyChecking(bool isDone)
        {
            // The bar is blocked while the one-key check runs and enabled again when it reports
            // that it is done.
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
            // The remote queue is cleared, listeners are told, the bar is enabled again and the
            // client gets a profile-done ack.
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
            // A single remote command finished: the profile is saved before the bar is enabled
            // again and the status ack is sent.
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
            // The local counterpart of the remote profile handler; it also clears the previous
            // command set after the ack.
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
            // The profile is saved and the bar enabled again before the listeners and the client
            // are told.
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
        /// The free-sync handlers below work only for the GP27UCP and the models with the FW17 OSD
        /// behaviour, as stack_button_Click sends them whole profiles.
        /// </summary>
        private void viewModel_OnRemoteCheckFreeSyncStatus(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            // Only a wait message goes to the client here; the page itself does not change.
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        private void viewModel_OnRemoteCheckInputSource(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            // sender has to carry the command list; any other sender makes the foreach throw, and
            // nothing here catches it.
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            // OnFreeSyncChange is raised only when no remote adaptive-sync send is pending.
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
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            // The bar is blocked only while the free-sync switch is checked.
            viewModel.CheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        private void viewModel_OnCheckFreeSycnStatus(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            // The local counterpart sends the same wait message to the client.
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        private void viewModel_OnCheckInputSource(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            // OnFreeSyncChange is raised only when no adaptive-sync send is pending.
            if (!viewModel.CheckSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.ClearCMD();
            // The profile is saved with the checked values before the bar is enabled again.
            OnProfileChanged();
            AddEvent();
        }

        private void viewModel_OnCheckMonitorStatus(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            // The bar is enabled again only when no command is still being sent. Otherwise a later
            // done event has to call AddEvent.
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
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            // A display frequency change reads the free-sync status again on the models this
            // handler serves.
            viewModel.CheckFreeSyncStatus();
        }

        private void viewModel_OnCommandSent(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            // The position-setting flag is cleared before the bar is enabled again and the status
            // ack goes out.
            viewModel.OnPositionSetting = false;
            AddEvent();
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
        }

        private void viewModel_OnRemoteSendAdaptiveSync(object sender, EventArgs e)
        {
            if (!(viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17()))
                return;
            RemoveEvent();
            // The remote counterpart of viewModel_OnSendAdaptiveSync.
            viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        private void viewModel_OnRemoteCheckMonitorStatus(object sender, EventArgs e)
        {
            // The status ack below is sent for every model; only the free-sync checks depend on
            // the model.
            if (viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17())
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
            // Listeners are told and the client gets a profile-done ack; the bar state is not
            // changed here.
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
                // A mode equal to lastMode, or outside the preset range, changes nothing and is
                // acked at once.
                if (value != lastMode && value >= 0 && value < DataCenter.StandardNumber_Creator)
                {
                    Dispatcher.Invoke(() =>
                    {
                        // The button is checked and clicked on the UI thread, the same way
                        // OnAddProfile triggers a switch.
                        StackButtonArray[value].stack_button.IsChecked = true;
                        stack_button_Click(StackButtonArray[value].stack_button, null);
                    });
                }
                else
                {
                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
                }
            }
            else if (viewModel.GetCurentModel() == MonitorFactory.ModelType.GP27UCP || viewModel.EnableOSDBehavior_FW17())
            {
                // Models with the FW17 OSD behaviour send the value through the remote queue, and
                // their done events send the ack later.
                RemoteChangeValue(Cmd, value);
            }
            else
            {
                // Other models store the value in the profile, refresh the UI, save and ack at
                // once, without sending it here.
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
            // The hotkey toggles the crosshair through the view model.
            viewModel.ChangeCrosshair();
        }

        private void viewModel_OnOneSettingDone(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            // sender has to be a BaseCmdResult. The status ack is skipped for SetupPosition and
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
            // This is the same selection as LoadMonitorStatus, except that the profile is not
            // saved with OnProfileChanged afterwards.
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
                // The mode is switched only while the standard profile is shown; a custom profile
                // keeps its own values.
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
            // These steps run even after a failure, so the device goes back to Uninit and the bar
            // is enabled again.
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
            // The bar is enabled again before listeners are told and the profile-done ack goes to
            // the client.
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
