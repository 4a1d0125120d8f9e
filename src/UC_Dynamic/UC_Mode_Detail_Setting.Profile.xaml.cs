/*
 * Backs the profile detail editor, a set of tabs for one monitor profile, and keeps three things
 * in step: the controls on screen, `viewModel.CurProfile`, and the monitor itself through
 * `monitorUnit`. Init_Setting_Data fills the controls from the profile and from live monitor
 * status. Tab_Checked and Tab_Unchecked show or hide each tab's grid, and tab "0" copies the
 * profile's app links into the shared `DataCenter.App_Link_List`, which App_Link_UI draws.
 * Combobox and toggle handlers send each changed value to the monitor, store it in the profile and
 * persist it through UpdateProfile. On close, Mode_Detail_Setting_Close_Click writes the link list
 * and profile name back to the main page.
 */
#region Using Directives

using GamingMonitor;
using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;


#endregion

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp
    {
        /// <summary>
        /// Copies the current profile into the controls without sending anything to the monitor,
        /// apart from the status reads for adaptive sync and firmware version. Each on/off toggle
        /// is checked only when its stored CmdValue is exactly 1, so 0, 2 or any other value shows
        /// as off.
        /// </summary>
        private void Init_Setting_Data()
        {
            // The three sliders take the raw stored CmdValue as their feedback value.
            Slider_Brightness.SetFeedBackValue(viewModel.CurProfile.Image.Brightness.CmdValue);
            Slider_Contrast.SetFeedBackValue(viewModel.CurProfile.Image.Contrast.CmdValue);
            Slider_Sharpness.SetFeedBackValue(viewModel.CurProfile.Image.Sharpness.CmdValue);

            // HDCR
            if (viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                hdcr_toggle.IsChecked = true;
            }
            else
            {
                hdcr_toggle.IsChecked = false;
            }

            // Eye Care
            if (viewModel.CurProfile.Perfessional.EyeCare.CmdValue == 1)
            {
                eye_saver_toggle.IsChecked = true;
            }
            else
            {
                eye_saver_toggle.IsChecked = false;
            }

            // Adaptive sync
            if (DataCenter.IsAdaptiveSyncSupport)
            {
                int adaptivesync = -1;
                // Adaptive sync is read from the monitor, not from the profile, and the result is
                // written back into the profile. Any nonzero reading turns the toggle on.
                monitorUnit.GetMonitorStatus(CommandType.AdaptiveSync, DataCenter.PelravelCurrentSelectedIndex, out adaptivesync);

                viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = adaptivesync;
                // For example, a reading of 2 checks the toggle, just as 1 does.
                adaptive_sync_toggle.IsChecked = adaptivesync == 0 ? false : true;
            }
            else
            {
                // The toggle is only unchecked here, and the profile value is left as it is.
                adaptive_sync_toggle.IsChecked = false;
            }

            // Refresh rate.
            // FPS counter
            if (viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 1)
            {
                refresh_rate_toggle.IsChecked = true;
            }
            else
            {
                refresh_rate_toggle.IsChecked = false;
            }

            // Image Anti Blur.
            int Version = -1;
            // The firmware version decides whether anti motion blur can be edited at all.
            monitorUnit.GetMonitorStatus(CommandType.F_W_Version, DataCenter.PelravelCurrentSelectedIndex, out Version);
            // Both the support flag and a version of at least 75 are needed. With version 74 the
            // toggle is disabled, and its checked state is left as it was.
            if ((DataCenter.iSSupportAntiMotionBlur) && (Version >= 75))
            {
                anti_motion_blur_toggle.IsEnabled = true;
                if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
                {
                    anti_motion_blur_toggle.IsChecked = true;
                }
                else
                {
                    anti_motion_blur_toggle.IsChecked = false;
                }
            }
            else
            {
                anti_motion_blur_toggle.IsEnabled = false;
            }

            // Night Vision.
            night_vision_combobox.SelectedIndex = viewModel.CurProfile.Gaming.Nightvision.CmdValue;

            // Color Temperature
            color_temp_combobox.SelectedIndex = viewModel.CurProfile.Image.ColorTemperauter.CmdValue;

            // Image enhancement
            image_enhancement_combobox.SelectedIndex = viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue;

            // Response time.
            resp_time_combobox.SelectedIndex = viewModel.CurProfile.Gaming.ResponseTime.CmdValue;

            // Crosshair.
            switch (viewModel.CurProfile.Gaming.Crosshair.CmdValue)
            {
                case 1:
                    red_1.IsChecked = true;
                    break;
                case 2:
                    red_2.IsChecked = true;
                    break;
                case 3:
                    red_3.IsChecked = true;
                    break;
                case 4:
                    red_4.IsChecked = true;
                    break;
                case 5:
                    red_5.IsChecked = true;
                    break;
                case 6:
                    red_6.IsChecked = true;
                    break;
                case 7:
                    white_1.IsChecked = true;
                    break;
                case 8:
                    white_2.IsChecked = true;
                    break;
                case 9:
                    white_3.IsChecked = true;
                    break;
                case 10:
                    white_4.IsChecked = true;
                    break;
                case 11:
                    white_5.IsChecked = true;
                    break;
                case 12:
                    white_6.IsChecked = true;
                    break;
                default:
                    red_1.IsChecked = true;
                    break;
            }

            // Screen assistance shows as on only when a style is stored (Crosshair not 0) and
            // CrosshairEnable is nonzero. With Crosshair 0, CrosshairEnable is ignored.
            if (viewModel.CurProfile.Gaming.Crosshair.CmdValue == 0)
            {
                assistance_start_toggle.IsChecked = false;
            }
            else
            {
                if (viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue == 0)
                {
                    assistance_start_toggle.IsChecked = false;
                }
                else
                {
                    assistance_start_toggle.IsChecked = true;
                }
            }

            // Timer indexes 1–4 map to time_1 through time_4, and any other index, 0 included,
            // shows time_1.
            switch (viewModel.CurProfile.Gaming.GameTimerSelectedIndex)
            {
                case 1:
                    time_1.IsChecked = true;
                    break;
                case 2:
                    time_2.IsChecked = true;
                    break;
                case 3:
                    time_3.IsChecked = true;
                    break;
                case 4:
                    time_4.IsChecked = true;
                    break;
                default:
                    time_1.IsChecked = true;
                    break;
            }

            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                alarm_clock_start_toggle.IsChecked = true;
            }
            else
            {
                alarm_clock_start_toggle.IsChecked = false;
            }
        }

        /// <summary>
        /// Commits the editor and closes the pop-up window. Non-"Standard" profiles get their links
        /// and name pushed to the main page before OnProfileChanged runs. The "Standard" profile
        /// skips renaming and link handling and is only saved through UpdateProfile.
        /// </summary>
        private void Mode_Detail_Setting_Close_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel.CurProfile.FileName != "Standard")
            {
                // When App_Link_List is empty, the main page's links are left as they were.
                if (DataCenter.App_Link_List.Count != 0)
                {
                    // Removes main-page links from the last index down to 1, keeping entry 0. This
                    // matches Tab_Checked, which copies links from index 1 onward. Removing from
                    // the end keeps the lower indexes valid while the list shrinks.
                    for (int i = viewModel.CurProfile.LinkAppList.Count - 1; i > 0; i--)
                    {
                        DataCenter.UC_MainPage.viewModel.RemoveAppLink_Edit(i);
                    }

                    foreach (string picUrl in DataCenter.App_Link_List)
                    {
                        // The display name is the text after the last backslash. "C:\Games\a.exe"
                        // gives "a.exe". A path with no backslash gives -1 + 1 = 0, so the whole
                        // string is used.
                        int idx = picUrl.LastIndexOf(@"\");
                        string fileName = picUrl.Substring(idx + 1);
                        DataCenter.UC_MainPage.viewModel.AddAppLink(picUrl, fileName);
                    }
                    // The shared list is emptied after it is applied, so a second close does not
                    // add the same links twice.
                    DataCenter.App_Link_List.Clear();
                }

                string new_Profile_name = string.Empty;
                int DupliNum = 1;
                // A blank name on the custom tab gets a generated one: the localized Name string
                // plus the lowest free number, starting from 1. For example, if Name1 and Name2
                // exist, the result is Name3.
                if (isCustomSetting && string.IsNullOrWhiteSpace(profile_name_textbox.Text))
                {
                    new_Profile_name = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + DupliNum.ToString();
                    while (DataCenter.UC_MainPage.viewModel.CheckProfileNameExist(new_Profile_name))
                    {
                        DupliNum++;
                        new_Profile_name = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + DupliNum.ToString();
                    }
                    profile_name_textbox.Text = new_Profile_name;

                    // Marks the profile as renamed for the rest of the application.
                    DataCenter.iSCustomProfileRename = true;
                }
                else if (DataCenter.UC_MainPage.viewModel.CheckProfileNameExist(profile_name_textbox.Text) && !CurProfileName.Equals(profile_name_textbox.Text))
                {
                    // if the locale file name is exist.
                    new_Profile_name = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + DupliNum.ToString();
                    while (DataCenter.UC_MainPage.viewModel.CheckProfileNameExist(new_Profile_name))
                    {
                        DupliNum++;
                        new_Profile_name = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + DupliNum.ToString();
                    }
                    profile_name_textbox.Text = new_Profile_name;

                    DataCenter.iSCustomProfileRename = true;
                }

                // Renaming is applied only when the name changed and the custom tab was opened
                // (isCustomSetting). Otherwise a changed textbox value is not stored.
                if (!CurProfileName.Equals(profile_name_textbox.Text))
                {
                    if (isCustomSetting)
                    {
                        // The app links are moved to the new name before CurProfileName is
                        // overwritten, because the call needs both the new and the old name.
                        DataCenter.UC_MainPage.viewModel.ReNameAppLink(profile_name_textbox.Text, CurProfileName);
                        CurProfileName = profile_name_textbox.Text;

                        viewModel.CurProfile.FileName = CurProfileName;

                        DataCenter.iSCustomProfileRename = true;
                    }
                }
                // Tells the main page that the profile changed only for non-"Standard" profiles.
                // The Standard branch just saves.
                DataCenter.UC_MainPage.OnProfileChanged();
            }
            else
            {
                UpdateProfile();
            }

            // Every tab's confirmation pop-up is hidden, so none is still showing when the editor
            // next opens.
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Collapsed;
            Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
            Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;

            // Closes the hosting pop-up window last, after all state has been written.
            DataCenter._W_OSDPopContent.Close_Window();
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
        /// Rebuilds the link area from App_Link_List. The first cell is always the "add app"
        /// component, and the following cells hold one link each, in list order. Rows have three
        /// usable cells in grid columns 0, 2 and 4.
        /// </summary>
        public void App_Link_UI()
        {
            stack_link_app_setting.Children.Clear();
            int iTotalCnt = DataCenter.App_Link_List.Count;
            // Holds total + 1 cells, the add cell plus one per link. For 4 links that is 5 cells
            // and 4/3+1 = 2 rows of 3, so the last slot stays empty. For 2 links, 3 cells fit in
            // 2/3+1 = 1 row.
            int iRowCnt = iTotalCnt / 3 + 1;            // 一行三格

            int idx = 0;
            for (int row = 0; row < iRowCnt; row++)
            {
                Grid grid = createGrid();
                stack_link_app_setting.Children.Add(grid);

                for (int col = 0; col < 5; col++)
                {
                    // Columns 1 and 3 are the narrow spacer columns from createGrid.
                    if ((col == 1) || (col == 3)) continue;
                    // `<=` rather than `<` makes room for the extra add cell. Cell idx > 0 shows
                    // link idx - 1.
                    if (idx <= iTotalCnt)
                    {
                        if (idx == 0)
                        {
                            UserControl uc = new UC_Add_App_Component(this);

                            Grid.SetColumn(uc, col);
                            grid.Children.Add(uc);
                        }
                        else
                        {
                            UserControl uc = new UC_Link_App_Component(this, DataCenter.App_Link_List[idx - 1]);
                            Grid.SetColumn(uc, col);
                            grid.Children.Add(uc);
                        }

                        idx++;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row: three 18-star content columns separated by two 1-star spacers, with a
        /// 50-unit bottom margin between rows.
        /// </summary>
        private Grid createGrid()
        {
            Grid grid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 50),
                ColumnDefinitions =
                {
                    new ColumnDefinition() {Width = new GridLength(18,GridUnitType.Star) },
                    new ColumnDefinition() {Width = new GridLength(1,GridUnitType.Star) },
                    new ColumnDefinition() {Width = new GridLength(18,GridUnitType.Star) },
                    new ColumnDefinition() {Width = new GridLength(1,GridUnitType.Star) },
                    new ColumnDefinition() {Width = new GridLength(18,GridUnitType.Star) },
                }
            };

            return grid;
        }

        /// <summary>
        /// Shows the grid for the tab whose RadioButton became checked and loads that tab's current
        /// values. A null Tag counts as tab "0". A non-string Tag gives a null tag, no case
        /// matches, and only CheckHDRSignal runs.
        /// </summary>
        private void Tab_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            string tag = ((rb.Tag == null) ? "0" : rb.Tag as string);
            if (rb.IsChecked == true)
            {
                switch (tag)
                {
                    case "0":
                        Grid_Link_App.Visibility = Visibility.Visible;
                        profile_name_textbox.Text = viewModel.CurProfile.FileName;
                        DeleteProfileBtn.Visibility = Visibility.Visible;

                        // Refills the shared link list from the profile, skipping entry 0 of
                        // LinkAppList. The close handler relies on the same offset when it writes
                        // the links back.
                        DataCenter.App_Link_List.Clear();
                        for (int i = 1; i < viewModel.CurProfile.LinkAppList.Count; i++)
                        {
                            DataCenter.App_Link_List.Add(viewModel.CurProfile.LinkAppList[i].Path);
                        }
                        // Marks the custom tab as visited. The close handler renames profiles only
                        // after this is set.
                        isCustomSetting = true;
                        break;
                    case "1":
                        Grid_Basic_Setting.Visibility = Visibility.Visible;
                        
                        // Each position slider is set up the same way: a feedback id, a label, a
                        // range of 0 up to the view model's maximum, and the stored position as
                        // text.
                        Slider_RefreshRate_X.Set_FeedBack_CurValue(4);
                        Slider_RefreshRate_X.LabelTitle.Text = "X:";
                        Slider_RefreshRate_X._slider.Minimum = 0.0;
                        Slider_RefreshRate_X._slider.Maximum = viewModel.RefreshRatePosXMax;
                        Slider_RefreshRate_X.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePX.ToString();
                        Slider_RefreshRate_X.tb_LimitTip.Text = viewModel.RefreshRatePosXMax.ToString();

                        Slider_RefreshRate_Y.Set_FeedBack_CurValue(5);
                        Slider_RefreshRate_Y.LabelTitle.Text = "Y:";
                        Slider_RefreshRate_Y._slider.Minimum = 0.0;
                        Slider_RefreshRate_Y._slider.Maximum = viewModel.RefreshRatePosYMax;
                        Slider_RefreshRate_Y.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePY.ToString();
                        Slider_RefreshRate_Y.tb_LimitTip.Text = viewModel.RefreshRatePosYMax.ToString();

                        break;
                    case "2":
                        // Init_PIPPBP runs before the grid is made visible, so the tab appears
                        // already filled in.
                        Init_PIPPBP();
                        Grid_PIP_PBP.Visibility = Visibility.Visible;
                        break;
                    case "3":
                        Grid_Alarm_Clock.Visibility = Visibility.Visible;

                        Slider_Alarm_X.Set_FeedBack_CurValue(0);
                        Slider_Alarm_X.LabelTitle.Text = "X:";
                        Slider_Alarm_X._slider.Minimum = 0.0;
                        Slider_Alarm_X._slider.Maximum = viewModel.AlarmClockPosXMax;
                        Slider_Alarm_X.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPX.ToString();
                        // The alarm sliders also set _slider.Value, not only the text, so the
                        // thumb matches the stored position.
                        Slider_Alarm_X._slider.Value = viewModel.CurProfile.Gaming.AlarmClockPX;
                        Slider_Alarm_X.tb_LimitTip.Text = viewModel.AlarmClockPosXMax.ToString();

                        Slider_Alarm_Y.Set_FeedBack_CurValue(1);
                        Slider_Alarm_Y.LabelTitle.Text = "Y:";
                        Slider_Alarm_Y._slider.Minimum = 0.0;
                        Slider_Alarm_Y._slider.Maximum = viewModel.AlarmClockPosYMax;
                        Slider_Alarm_Y.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPY.ToString();
                        Slider_Alarm_Y._slider.Value = viewModel.CurProfile.Gaming.AlarmClockPY;
                        Slider_Alarm_Y.tb_LimitTip.Text = viewModel.AlarmClockPosYMax.ToString();

                        // Location values 0–4 check the matching position button. Any other value
                        // checks none of them.
                        switch (viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue)
                        {
                            case 0:
                                Alarm_Location_Left_Top.IsChecked = true;
                                break;
                            case 1:
                                Alarm_Location_Right_Top.IsChecked = true;
                                break;
                            case 2:
                                Alarm_Location_Left_Bottom.IsChecked = true;
                                break;
                            case 3:
                                Alarm_Location_Right_Bottom.IsChecked = true;
                                break;
                            case 4:
                                Alarm_Location_Customized_Bottom.IsChecked = true;
                                break;
                        }
                        break;
                    case "4":
                        Grid_Screen_Assistance.Visibility = Visibility.Visible;

                        Slider_Assistance_X.Set_FeedBack_CurValue(2);
                        Slider_Assistance_X.LabelTitle.Text = "X:";
                        Slider_Assistance_X._slider.Minimum = 0.0;
                        Slider_Assistance_X._slider.Maximum = viewModel.ScreenAssistancePosXMax;
                        Slider_Assistance_X.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePX.ToString();
                        // As with the alarm clock, both the text and the slider value come from
                        // the stored screen assistance position.
                        Slider_Assistance_X._slider.Value = viewModel.CurProfile.Gaming.ScreenAssistancePX;
                        Slider_Assistance_X.tb_LimitTip.Text = viewModel.ScreenAssistancePosXMax.ToString();

                        Slider_Assistance_Y.Set_FeedBack_CurValue(3);
                        Slider_Assistance_Y.LabelTitle.Text = "Y:";
                        Slider_Assistance_Y._slider.Minimum = 0.0;
                        Slider_Assistance_Y._slider.Maximum = viewModel.ScreenAssistancePosYMax;
                        Slider_Assistance_Y.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePY.ToString();
                        Slider_Assistance_Y._slider.Value = viewModel.CurProfile.Gaming.ScreenAssistancePY;
                        Slider_Assistance_Y.tb_LimitTip.Text = viewModel.ScreenAssistancePosYMax.ToString();
                        break;
                }
                // Runs after every tab switch, whichever tab was chosen.
                CheckHDRSignal();
            }
        }

        /// <summary>
        /// Reverses Tab_Checked for the tab being left. It hides that tab's grid and also its
        /// confirmation pop-up, so a pending prompt does not stay visible over another tab. A null
        /// Tag is treated as "0", the same as in Tab_Checked.
        /// </summary>
        private void Tab_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            string tag = ((rb.Tag == null) ? "0" : rb.Tag as string);
            if (rb.IsChecked == false)
            {
                switch (tag)
                {
                    case "0":
                        Grid_Link_App.Visibility = Visibility.Collapsed;
                        DeleteProfileBtn.Visibility = Visibility.Collapsed;
                        Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Collapsed;
                        break;
                    case "1":
                        Grid_Basic_Setting.Visibility = Visibility.Collapsed;
                        Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
                        break;
                    case "2":
                        Grid_PIP_PBP.Visibility = Visibility.Collapsed;
                        Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
                        break;
                    case "3":
                        Grid_Alarm_Clock.Visibility = Visibility.Collapsed;
                        Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
                        break;
                    case "4":
                        Grid_Screen_Assistance.Visibility = Visibility.Collapsed;
                        Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }

        /// <summary>
        /// Saves CurProfile. "Standard" replaces its slot in the standard templates; any other
        /// profile replaces the saved profile with the same FileName. Any exception is caught and
        /// only logged, so a failed save does not reach the caller.
        /// </summary>
        private void UpdateProfile()
        {
            try
            {
                if (viewModel.CurProfile.FileName == "Standard")
                {
                    List<ProfileInfo> STs = pEditor.GetStandardTemplates();
                    // The slot is chosen by casting the profile's Type to an index into the
                    // template list.
                    STs[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                    pEditor.UpdataStandardProfile(STs);
                    pEditor.Save();
                }
                else
                {
                    List<ProfileInfo> profiles = EditorHandle.LoadProfiles();
                    int index = 0;
                    // This finds the position of the saved profile whose FileName matches. If none
                    // matches, no saved profile is replaced.
                    foreach (ProfileInfo item in profiles)
                    {
                        if (viewModel.CurProfile.FileName == item.FileName)
                        {
                            break;
                        }
                        else
                        {
                            if (index == profiles.Count - 1)
                            {
                                break;
                            }
                            index++;
                        }
                    }
                    // If no name matched, the loop ends with index at Count - 1 on a different
                    // profile, and this equality check stops the overwrite. An empty list leaves
                    // index 0, so `0 < 0` fails and nothing is saved.
                    if (index < profiles.Count && viewModel.CurProfile.FileName == profiles[index].FileName)
                    {
                        profiles[index] = viewModel.CurProfile;
                        EditorHandle.UpdateProfiles(profiles);
                        EditorHandle.Save();
                    }
                }
            }
            catch (Exception)
            {
                Log.Print("ExCeption: Gaming OSD : UC_Mode_Detail_Setting UpdateProfile()");
            }
        }

        private void Setting_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void Setting_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles every editor combobox, choosing the setting by the control's Name. Nothing
        /// happens unless `infilter` is set. Each case sends a command only when the new index
        /// differs from the stored CmdValue, then stores the index and saves the profile.
        /// </summary>
        private void Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (infilter)
            {
                ComboBox comboBox = sender as ComboBox;
                // Refreshes MonitorModel for the currently selected monitor before any command is
                // sent.
                int selectedIndex = monitorCtrlUnit.GetMonitorIndex();
                MonitorModel = (MonitorFactory.ModelType)devCoordinator.GetSelectedModel(selectedIndex);

                if (OnCheckMonitor != null)
                {
                    OnCheckMonitor(null, null);
                }

                switch (comboBox.Name)
                {
                    case "night_vision_combobox":
                        // Without night vision support, the stored value is forced to 0 and
                        // nothing is sent. Either way the profile is saved.
                        if (DataCenter.IsNightvisionSupport)
                        {
                            if (viewModel.CurProfile.Gaming.Nightvision.CmdValue != comboBox.SelectedIndex)
                            {
                                // The night vision index is sent using the Selector_Business_Mode
                                // command type.
                                monitorUnit.SettingChanged(CommandType.Selector_Business_Mode, comboBox.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Gaming.Nightvision.CmdValue = comboBox.SelectedIndex;
                            }
                        }
                        else
                        {
                            viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                        }
                        UpdateProfile();
                        break;

                    case "screen_size_combobox":
                        // An index of -1 means nothing is selected, and it is ignored.
                        if ((comboBox.SelectedIndex != -1) &&
                           (viewModel.CurProfile.Image.ScreenSize.CmdValue != comboBox.SelectedIndex))
                        {
                            if (OnCheckMonitor != null)
                            {
                                OnCheckMonitor(6, null);
                            }

                            SetScreenCmd(comboBox.SelectedIndex);
                            viewModel.CurProfile.Image.ScreenSize.CmdValue = comboBox.SelectedIndex;
                            // The match is on the selected item's string form, so only an item
                            // whose ToString() is exactly "1:1" takes this branch.
                            if (comboBox.SelectedItem.ToString().Equals("1:1"))
                            {
                                MonitorFactory.ModelType model = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                                // On these two models, 1:1 switches off adaptive sync, zero
                                // latency, PIP and PBP. Zero latency then stays disabled on
                                // CI341QD and enabled on IPS341CI2.
                                if (model == MonitorFactory.ModelType.IPS341CI2 ||
                                    model == MonitorFactory.ModelType.CI341QD)
                                {
                                    adaptive_sync_toggle.IsChecked = false;
                                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.AdaptiveSync, 0);
                                    if (DataCenter.UC_MainPage.viewModel.GetCurentModel() == MonitorFactory.ModelType.CI341QD)
                                    {
                                        zero_latency_toggle.IsEnabled = false;
                                        viewModel.CurProfile.Gaming.LatencyFree.Enabled = false;
                                    }
                                    else
                                    {
                                        zero_latency_toggle.IsEnabled = true;
                                        viewModel.CurProfile.Gaming.LatencyFree.Enabled = true;
                                    }
                                    zero_latency_toggle.IsChecked = false;
                                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.Z_L_TrueColor, 0);

                                    pip_start_toggle.IsChecked = false;
                                    pbp_start_toggle.IsChecked = false;

                                    int Version = -1;
                                    monitorUnit.GetMonitorStatus(CommandType.F_W_Version, DataCenter.PelravelCurrentSelectedIndex, out Version);
                                    // Anti motion blur is switched off only under the same support
                                    // flag and version ≥ 75 check used in Init_Setting_Data.
                                    if (DataCenter.iSSupportAntiMotionBlur && Version >= 75)
                                    {
                                        anti_motion_blur_toggle.IsChecked = false;
                                        monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                                        viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                        Image_resp_time_Disable.Visibility = Visibility.Visible;
                                    }

                                    model = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                                    if (model.Equals(MonitorFactory.ModelType.CI341QD))
                                    {
                                        zero_latency_toggle.IsEnabled = false;
                                    }
                                }
                            }
                            else
                            {
                                // Any size other than 1:1 enables zero latency again for every
                                // model, whatever its state was before.
                                viewModel.CurProfile.Gaming.LatencyFree.Enabled = true;
                                zero_latency_toggle.IsEnabled = true;
                            }
                            UpdateProfile();
                        }
                        break;

                    case "color_temp_combobox":
                        if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue != comboBox.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.ColorTemperauter, comboBox.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.ColorTemperauter.CmdValue = comboBox.SelectedIndex;
                            UpdateProfile();

                            // Index 3 shows the custom colour temperature button, and every other
                            // index hides it.
                            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 3)
                            {
                                Btn_ColorTemper_Setting.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                            }
                        }
                        break;

                    case "image_enhancement_combobox":
                        if (viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue != comboBox.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.ContrastEnhance, comboBox.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = comboBox.SelectedIndex;
                            UpdateProfile();
                        }
                        break;

                    case "resp_time_combobox":
                        if (viewModel.CurProfile.Gaming.ResponseTime.CmdValue != comboBox.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.ResponseTime, comboBox.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.ResponseTime.CmdValue = comboBox.SelectedIndex;
                            UpdateProfile();
                        }
                        break;
                }
                // Runs after every filtered combobox change, including those where nothing was
                // sent.
                CheckHDRSignal();
            }
        }

        /// <summary>
        /// Sends a screen size index. When the support flag is set, ScreenSize is used directly.
        /// Otherwise, the listed models still take ScreenSize and every other model gets the same
        /// index as CrossOverAdjust.
        /// </summary>
        private void SetScreenCmd(int selectedIndex)
        {
            if (DataCenter.IsScreenSizeCmdSupport)
            {
                monitorUnit.SettingChanged(CommandType.ScreenSize, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
            }
            else
            {
                switch (DataCenter.UC_MainPage.viewModel.GetCurentModel())
                {
                    case MonitorFactory.ModelType.CI342:
                    case MonitorFactory.ModelType.CI342CD:
                    case MonitorFactory.ModelType.MAG342:
                    case MonitorFactory.ModelType.MAG342C:
                    case MonitorFactory.ModelType.MAG342CQ:
                    case MonitorFactory.ModelType.MAG342CQ_WHITE:
                    case MonitorFactory.ModelType.MD272UL100:
                    case MonitorFactory.ModelType.CI342QD:
                    case MonitorFactory.ModelType.MAG272CQR:
                    case MonitorFactory.ModelType.MAG342CQR:
                    case MonitorFactory.ModelType.MPG341CQR:
                    case MonitorFactory.ModelType.UP341QP:
                    case MonitorFactory.ModelType.GN271UC327:
                        monitorUnit.SettingChanged(CommandType.ScreenSize, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                        break;

                    default:
                        monitorUnit.SettingChanged(CommandType.CrossOverAdjust, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                        break;
                }
            }
        }

        /// <summary>
        /// Turning assistance on sends the stored crosshair style, not an enable flag. The flag is
        /// set only in the profile, and the profile is not saved here.
        /// </summary>
        private void Detail_Scrren_Assistance_Start_Checked(object sender, RoutedEventArgs e)
        {
            viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue = 1;
            monitorUnit.SettingChanged(CommandType.Crosshair, viewModel.CurProfile.Gaming.Crosshair.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
        }

        /// <summary>
        /// Turning assistance off sends CrosshairEnable 0 and clears the flag, leaving the stored
        /// crosshair style unchanged so it can be sent again later.
        /// </summary>
        private void Detail_Scrren_Assistance_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue = 0;
            monitorUnit.SettingChanged(CommandType.CrosshairEnable, 0, DataCenter.PelravelCurrentSelectedIndex);
        }
    }
}
