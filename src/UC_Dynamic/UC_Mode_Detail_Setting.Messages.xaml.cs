/*
 * Handles user events on the mode detail settings panel and turns them into monitor commands and
 * UI state. Choosing a refresh-rate counter position, or pressing Enter on the assistance, alarm
 * or refresh-rate sliders, copies values into viewModel.CurProfile and sends them through
 * monitorCtrlUnit as CMDs batches built from BaseCmd lists. The restore and delete pop-ups are
 * plain canvases: their buttons hide them and then run the matching reset or delete work. For two
 * monitor models, PIBPBPChangeUI and CheckHDRSignal read monitor status through monitorUnit and
 * enable or disable dependent controls, keeping the profile's Enabled flags in step with the UI.
 * CheckHz polls the refresh rate with short retries.
 */
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp
    {
        /// <summary>
        /// Tags "0" to "3" are fixed positions. Each one stores the tag as the profile's
        /// FPSCounterLoc value, mirrors it in Refresh_Location, sends a single FPS_COUNTER_LOC
        /// command and hides the X/Y sliders. Tag "4" is the custom position.
        /// </summary>
        private void RefreshRate_Location_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;

            List<BaseCmd> baseCmds = new List<BaseCmd>();
            CMDs cmds = new CMDs();
            // Tag is matched against string constants, so the XAML tags must be exactly "0" to
            // "4". Any other Tag falls to default and changes nothing.
            switch (rbtn.Tag)
            {
                case "0":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 0;
                    Refresh_Location = 0;
                    // The command value is read back from the profile field just assigned, so the
                    // profile and the monitor carry the same number; for example, tag "2" sends
                    // FPS_COUNTER_LOC with value 2.
                    baseCmds.Add(new BaseCmd { CmdType = CommandType.FPS_COUNTER_LOC, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Y.Visibility = Visibility.Hidden;
                    break;
                case "1":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 1;
                    Refresh_Location = 1;
                    baseCmds.Add(new BaseCmd { CmdType = CommandType.FPS_COUNTER_LOC, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Y.Visibility = Visibility.Hidden;
                    break;
                case "2":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 2;
                    Refresh_Location = 2;
                    baseCmds.Add(new BaseCmd { CmdType = CommandType.FPS_COUNTER_LOC, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Y.Visibility = Visibility.Hidden;
                    break;
                case "3":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 3;
                    Refresh_Location = 3;
                    baseCmds.Add(new BaseCmd { CmdType = CommandType.FPS_COUNTER_LOC, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Y.Visibility = Visibility.Hidden;
                    break;
                case "4":
                    // For the custom position, the sliders become visible. The last slider values
                    // kept in DataCenter are copied into the profile and echoed back to the
                    // sliders, so the on-screen values and the profile agree before anything is
                    // sent.
                    Slider_RefreshRate_X.Visibility = Visibility.Visible;
                    Slider_RefreshRate_Y.Visibility = Visibility.Visible;

                    viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_X;
                    viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Y;

                    Slider_RefreshRate_X.SetFeedBackValue(viewModel.CurProfile.Gaming.RefreshRatePX);
                    Slider_RefreshRate_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.RefreshRatePY);

                    Refresh_Location = 4;
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 4;
                    // The monitor is told about the custom position only while the refresh-rate
                    // toggle is on. When the toggle is off, only the profile and Refresh_Location
                    // change and nothing is sent. Unlike tags 0 to 3, the location here goes
                    // through monitorUnit.SettingChanged rather than a CMDs batch.
                    if (refresh_rate_toggle.IsChecked == true)
                    {
                        // 一定要先寫入第一個指令recode還沒改到
                        monitorUnit.SettingChanged(CommandType.FPS_COUNTER_LOC, 4, DataCenter.PelravelCurrentSelectedIndex);

                        List<BaseCmd> baseCmdX = new List<BaseCmd>();
                        // The position commands come from the profile's
                        // BuildRefreshRatePositionCMD, using the X and Y values just copied from
                        // DataCenter, and are sent as one batch to the current monitor index.
                        baseCmdX.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));
                        cmds.SetCMDs(baseCmdX);
                        monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each restore pop-up has two handlers. The cancel handler only hides its canvas, and the
        /// restore handler hides it first and then applies that section's defaults. This pair
        /// covers the basic section.
        /// </summary>
        private void Basic_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Basic_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Basic_Default_Setting();
        }

        private void PIP_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void PIP_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            // This resets the PIP/PBP section in the same hide-then-reset order as the basic
            // restore.
            PIP_PBP_Default_Setting();
        }

        private void Alarm_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Alarm_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            // This follows the same hide-then-reset pattern for the alarm section.
            Alarm_Default_Setting();
        }

        private void Assistance_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Assistance_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            // This follows the same hide-then-reset pattern for the assistance section.
            Assistance_Default_Setting();
        }

        private void AppLink_Delete_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Confirming the delete hides the pop-up and then performs the whole profile removal in
        /// AppLink_Delete_Work.
        /// </summary>
        private void AppLink_Delete_Message_Delete_Click(object sender, RoutedEventArgs e)
        {
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
            AppLink_Delete_Work();
        }

        private void DeleteProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            // The delete button toggles the confirmation pop-up, so pressing it again while the
            // pop-up is showing hides it instead.
            if (Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility != Visibility.Visible)
                Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Visible;
            else
                Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// This removes every app link held by the main page view model, redraws the app-link area,
        /// deletes the current profile by its FileName and closes the OSD pop-up window. The file
        /// name is read from viewModel.CurProfile after the links are cleared, so the profile
        /// deleted is whichever one this control still holds.
        /// </summary>
        private void AppLink_Delete_Work()
        {
            DataCenter.UC_MainPage.viewModel.RemoveAllAppLink();
            App_Link_UI();
            DataCenter.UC_MainPage.DeleteCurrentProfile(viewModel.CurProfile.FileName);
            DataCenter._W_OSDPopContent.Close_Window();
        }

        /// <summary>
        /// Changing the PIP radio choice reapplies PIP only while PIP is switched on; otherwise
        /// nothing is sent.
        /// </summary>
        private void RadioButton_PIPChecked(object sender, RoutedEventArgs e)
        {
            if (pip_start_toggle.IsChecked == true)
                SetPIP();
        }

        /// <summary>
        /// A PIP source change follows the same rule and is applied only while the PIP toggle is
        /// on.
        /// </summary>
        private void PIP_Source_combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (pip_start_toggle.IsChecked == true)
                SetPIP();
        }

        /// <summary>
        /// A PBP source change is applied only while the PBP toggle is on.
        /// </summary>
        private void PBP_Source_combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (pbp_start_toggle.IsChecked == true)
                SetPBP();
        }

        private void Btn_ColorTemper_Setting_MouseLeave(object sender, MouseEventArgs e)
        {
        }



        /// <summary>
        /// This labels the adaptive-sync row with the model-specific name from
        /// freesyncNameDictionary, keyed by the model that devCoordinator reports. Models without
        /// an entry show "Adaptive Sync".
        /// </summary>
        private void UpdateUI_FreeSync()
        {
            MonitorFactory.ModelType modelType = (MonitorFactory.ModelType)this.devCoordinator.GetCurrentModel();
            if (DataCenter.UC_MainPage.viewModel.freesyncNameDictionary.ContainsKey(modelType))
                this.Mode_FreeSyncText.Content = DataCenter.UC_MainPage.viewModel.freesyncNameDictionary[modelType];
            else
                this.Mode_FreeSyncText.Content = "Adaptive Sync";
        }

        /// <summary>
        /// Only the Xm241P_AMD and Xp272P_AMD models are affected; for any other model this does
        /// nothing. When IsOpen is true, the listed features are turned off in both the UI and on
        /// the monitor. When it is false, only the controls are re-enabled and the overlays hidden,
        /// so anti-motion blur, adaptive sync and zero latency stay off until turned on again.
        /// </summary>
        private void PIBPBPChangeUI(bool IsOpen, string PIPPBPMode)
        {
            var modelType = DataCenter.UC_MainPage.viewModel.GetCurentModel();

            if (modelType == MonitorFactory.ModelType.Xm241P_AMD || modelType == MonitorFactory.ModelType.Xp272P_AMD)//PIP/PBP、畫面尺寸
            {
                if (IsOpen == true)
                {
                    Image_resp_time_Disable.Visibility = Visibility.Visible;
                    resp_time_combobox.IsEnabled = false;

                    // Anti-motion blur is touched only on hardware flagged as supporting it, so
                    // unsupported monitors never receive an ImageAntiBlur command from here.
                    if (DataCenter.iSSupportAntiMotionBlur)
                    {
                        anti_motion_blur_toggle.IsChecked = false;
                        DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.ImageAntiBlur, 0);
                    }

                    adaptive_sync_toggle.IsChecked = false;
                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.ENABLE_FREE_SYNC, 0);

                    zero_latency_toggle.IsChecked = false;
                    // Only Xp272P_AMD also locks the zero-latency toggle. On Xm241P_AMD the toggle
                    // is unchecked but stays enabled.
                    if (DataCenter.UC_MainPage.viewModel.GetCurentModel().Equals(MonitorFactory.ModelType.Xp272P_AMD))
                    {
                        zero_latency_toggle.IsEnabled = false;
                    }
                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.ENABLE_ZERO_LATENCY, 0);

                    // PIPPBPMode is compared with "PIP" exactly, and any other string takes the
                    // else branch. In PIP mode, a 1:1 screen size is moved to the first item, sent
                    // with SetScreenCmd(0) and recorded as 0 in the profile. Other sizes are left
                    // alone.
                    if (PIPPBPMode.Equals("PIP"))
                    {
                        if (screen_size_combobox.SelectedItem != null && screen_size_combobox.SelectedItem.ToString().Equals("1:1"))
                        {
                            screen_size_combobox.SelectedIndex = 0;
                            SetScreenCmd(0);
                            viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                        }
                    }
                    else
                    {
                        // Outside PIP mode, the screen-size control is only covered by its disable
                        // overlay; its value is not changed here.
                        Image_ScreenSize_Disable.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Closing re-enables response time and zero latency and hides both overlays
                    // without sending any command.
                    Image_resp_time_Disable.Visibility = Visibility.Collapsed;
                    resp_time_combobox.IsEnabled = true;
                    Image_ScreenSize_Disable.Visibility = Visibility.Collapsed;
                    zero_latency_toggle.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Releasing the left mouse button on the colour panel border hides both the border and its
        /// canvas. The refresh-rate border below works the same way.
        /// </summary>
        private void ColorPanel_Setting_Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ColorPanel_Setting_Border.Visibility = Visibility.Hidden;
            ColorPanel_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void RefreshRate_Setting_Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RefreshRate_Setting_Border.Visibility = Visibility.Hidden;
            RefreshRate_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The ComboBox Tag must hold an integer string, because Convert.ToInt32 parses its text.
        /// After the view model sets the timer, the alarm clock UI is checked. The alarm clock is
        /// started only when the profile's GameTimerEnabled is 1, and UpdateProfile runs last, once
        /// the timer state has settled.
        /// </summary>
        private void GameTimer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            viewModel.SetGameTimer(Convert.ToInt32(cb.Tag.ToString()));

            UpdateUI_AlarmClock();

            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
                Alarm_Clock_Start();

            UpdateProfile();
        }

        private void UpdateUI_AlarmClock()
        {
            // This delegates entirely to the view model's CheckMinizeAlarmClock.
            viewModel.CheckMinizeAlarmClock();
        }

        /// <summary>
        /// Pressing Enter on an assistance slider sends the custom position, but only when the
        /// customized location is chosen. The slider values held in DataCenter are copied into the
        /// profile, and the commands from BuildScreenAssistancePositionCMD go out in one batch.
        /// Other keys and other locations do nothing.
        /// </summary>
        private void Slider_Assistance_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (Assistance_Location_Customized_Bottom.IsChecked == true)
                {
                    List<BaseCmd> baseCmds = new List<BaseCmd>();

                    viewModel.CurProfile.Gaming.ScreenAssistancePX = DataCenter.Assistance_Slider_X;
                    viewModel.CurProfile.Gaming.ScreenAssistancePY = DataCenter.Assistance_Slider_Y;

                    baseCmds.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));
                    CMDs cmds = new CMDs();
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                }
            }
        }

        /// <summary>
        /// This is the alarm clock counterpart of the assistance handler, using
        /// AlarmClock_Slider_X/Y and BuildAlarmClockPositionCMD.
        /// </summary>
        private void Slider_Alarm_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (Alarm_Location_Customized_Bottom.IsChecked == true)
                {
                    viewModel.CurProfile.Gaming.AlarmClockPX = DataCenter.AlarmClock_Slider_X;
                    viewModel.CurProfile.Gaming.AlarmClockPY = DataCenter.AlarmClock_Slider_Y;

                    List<BaseCmd> baseCmds = new List<BaseCmd>();
                    baseCmds.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                    CMDs cmds = new CMDs();
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                }
            }
        }

        /// <summary>
        /// This is the refresh-rate counterpart. Unlike RefreshRate_Location_Checked, it does not
        /// check refresh_rate_toggle, so Enter sends the position whenever the customized location
        /// is selected.
        /// </summary>
        private void Slider_RereshRate_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (RefreshRate_Location_Customized_Bottom.IsChecked == true)
                {
                    List<BaseCmd> baseCmds = new List<BaseCmd>();

                    viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_X;
                    viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Y;

                    baseCmds.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));
                    CMDs cmds = new CMDs();
                    cmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                }
            }
        }

        /// <summary>
        /// This runs only for Xm241P_AMD and Xp272P_AMD. When ColorModeValue reads 1, it locks out
        /// night vision, colour temperature, anti-motion blur, eye saver, HDCR, brightness and
        /// contrast while keeping screen size available. Any other value re-enables those features,
        /// decides anti-motion blur from the refresh rate, decides response time from that result,
        /// and resyncs HDCR and eye saver from the monitor.
        /// </summary>
        private void CheckHDRSignal()
        {
            var modelType = DataCenter.UC_MainPage.viewModel.GetCurentModel();

            if (modelType == MonitorFactory.ModelType.Xm241P_AMD || modelType == MonitorFactory.ModelType.Xp272P_AMD)//dp1.4、畫面尺寸
            {
                int iValue = 0;
                // The monitor index comes from DataCenter.PelravelCurrentSelectedIndex, the same
                // index used by every status read below.
                monitorUnit.GetMonitorStatus(CommandType.ColorModeValue, DataCenter.PelravelCurrentSelectedIndex, out iValue);

                if (iValue.Equals(1))
                {
                    Image_NightVision_Disable.Visibility = Visibility.Visible;
                    viewModel.CurProfile.Gaming.Nightvision.Enabled = false;
                    viewModel.CurProfile.Image.ColorTemperauter.Enabled = false;

                    // Anti Motion blur
                    anti_motion_blur_toggle.IsChecked = false;
                    // The toggle is unchecked before it is disabled, and the profile value is set
                    // to 0 so the stored profile matches the cleared toggle.
                    anti_motion_blur_toggle.IsEnabled = false;
                    viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;

                    eye_saver_toggle.IsEnabled = false;
                    eye_saver_toggle.IsChecked = false;
                    hdcr_toggle.IsEnabled = false;
                    hdcr_toggle.IsChecked = false;

                    viewModel.CurProfile.Perfessional.HDCR.Enabled = false;
                    viewModel.CurProfile.Perfessional.EyeCare.Enabled = false;

                    Slider_Brightness.IsEnabled = false;
                    Slider_Contrast.IsEnabled = false;
                    Image_Color_Disable.Visibility = Visibility.Visible;

                    // Screen size stays available in this state, so its overlay is collapsed even
                    // if an earlier call had shown it.
                    viewModel.CurProfile.Image.ScreenSize.Enabled = true;
                    Image_ScreenSize_Disable.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // 必須大於75Hz，開啟功能，不然關閉
                    int hzValue = CheckHz();
                    // Anti-motion blur is offered only when the monitor supports it and CheckHz
                    // reports at least 75. For example, 144 enables it, while 60, or 0 after
                    // CheckHz gives up, disables and clears it.
                    if (DataCenter.iSSupportAntiMotionBlur && hzValue >= 75)
                    {
                        anti_motion_blur_toggle.IsEnabled = true;
                        viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
                    }
                    else
                    {
                        // 關閉AntiMotionBlur
                        anti_motion_blur_toggle.IsChecked = false;
                        anti_motion_blur_toggle.IsEnabled = false;
                        viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                        viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;

                    }

                    // Response time
                    if (anti_motion_blur_toggle.IsChecked == true)
                    {
                        // This branch is reached only if anti-motion blur is still checked after
                        // the step above, which may have just unchecked it. Response time is then
                        // locked, adaptive sync, HDCR, PIP and PBP are switched off in the UI, and
                        // a 1:1 screen size falls back to the first item.
                        resp_time_combobox.IsEnabled = false;
                        viewModel.CurProfile.Gaming.ResponseTime.Enabled = false;
                        Image_resp_time_Disable.Visibility = Visibility.Visible;

                        adaptive_sync_toggle.IsChecked = false;
                        hdcr_toggle.IsChecked = false;

                        Slider_Brightness.IsEnabled = false;

                        if (screen_size_combobox.SelectedItem != null && screen_size_combobox.SelectedItem.ToString().Equals("1:1"))
                            screen_size_combobox.SelectedIndex = 0;

                        pip_start_toggle.IsChecked = false;
                        pbp_start_toggle.IsChecked = false;
                    }
                    else
                    {
                        resp_time_combobox.IsEnabled = true;
                        viewModel.CurProfile.Gaming.ResponseTime.Enabled = true;
                        Image_resp_time_Disable.Visibility = Visibility.Collapsed;

                        // With anti-motion blur off, brightness follows the HDCR toggle as it
                        // stands at this point and is locked while HDCR is checked.
                        if (hdcr_toggle.IsChecked == true)
                            Slider_Brightness.IsEnabled = false;
                        else
                            Slider_Brightness.IsEnabled = true;
                    }

                    int iAnti = 0;
                    // The PbP status is read into iAnti. A value of 2 locks screen size in both
                    // the profile and the combobox; any other value unlocks it.
                    monitorUnit.GetMonitorStatus(CommandType.PbP, DataCenter.PelravelCurrentSelectedIndex, out iAnti);

                    if (iAnti == 2)
                    {
                        viewModel.CurProfile.Image.ScreenSize.Enabled = false;
                        screen_size_combobox.IsEnabled = false;
                        Image_ScreenSize_Disable.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        viewModel.CurProfile.Image.ScreenSize.Enabled = true;
                        screen_size_combobox.IsEnabled = true;
                        Image_ScreenSize_Disable.Visibility = Visibility.Collapsed;
                    }

                    // Other
                    Image_NightVision_Disable.Visibility = Visibility.Collapsed;
                    eye_saver_toggle.IsEnabled = true;
                    hdcr_toggle.IsEnabled = true;

                    // iValue is reused for each read. HDCR and eye saver are taken from the
                    // monitor rather than the profile: a status of 1 checks the toggle, anything
                    // else unchecks it, and the profile CmdValue stores the raw value.
                    monitorUnit.GetMonitorStatus(CommandType.HDCR_SWITCH, DataCenter.PelravelCurrentSelectedIndex, out iValue);
                    viewModel.CurProfile.Perfessional.HDCR.Enabled = true;
                    viewModel.CurProfile.Perfessional.HDCR.CmdValue = iValue;
                    hdcr_toggle.IsChecked = iValue == 1 ? true : false;

                    monitorUnit.GetMonitorStatus(CommandType.EYE_CARE, DataCenter.PelravelCurrentSelectedIndex, out iValue);
                    viewModel.CurProfile.Perfessional.EyeCare.Enabled = true;
                    viewModel.CurProfile.Perfessional.EyeCare.CmdValue = iValue;
                    eye_saver_toggle.IsChecked = iValue == 1 ? true : false;

                    viewModel.CurProfile.Gaming.Nightvision.Enabled = true;
                    viewModel.CurProfile.Image.ColorTemperauter.Enabled = true;
                    Slider_Contrast.IsEnabled = true;
                    Image_Color_Disable.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// This reads DisplayportHz up to three times, sleeping 100 ms after each zero reading, and
        /// returns the first nonzero value. If all three reads give 0, it returns 0 after about 300
        /// ms; for example, 0 then 144 returns 144 after one pause. The sleeps block the calling
        /// thread, which here is the one updating the controls.
        /// </summary>
        private int CheckHz()
        {
            int iHzValue = 0;
            int iCount = 0;

            do
            {
                monitorUnit.GetMonitorStatus(CommandType.DisplayportHz, DataCenter.PelravelCurrentSelectedIndex, out iHzValue);
                iCount++;

                if (iHzValue != 0)
                    break;

                System.Threading.Thread.Sleep(100);
            } while (iCount < 3);

            return iHzValue;
        }
    }
}
