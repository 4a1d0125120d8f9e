/*
 * Resets and toggle handlers for the basic settings page of the mode detail panel. Each user
 * action writes the new value into viewModel.CurProfile, pushes a command to the monitor, updates
 * the WPF controls to match, and then saves through UpdateProfile. Commands go either through
 * monitorUnit.SettingChanged for the display picked by DataCenter.PelravelCurrentSelectedIndex, or
 * through the main page's view model (SendCMD, or ChangePreCMD followed by ChangeValue). Two
 * monitor models get extra rules when adaptive sync, zero latency, HDCR or anti-motion blur is
 * switched on: the conflicting features are switched off and some controls are locked. Anti-motion
 * blur is only changed when the reported refresh rate is at least 75 Hz. The toggle handlers end
 * by calling CheckHDRSignal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using MonitorControlLibrary;
using System.Media;
using System.Drawing.Imaging;
using System.Resources;
using System.Management;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Interop;
using GamingMonitor.TabPage.Control;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Dynamic {
    /// <summary>
    /// UC_Mode_Detail_Setting.xaml
    /// </summary>
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp {
        /// <summary>
        /// Raised with the boxed int 6 as sender from the adaptive sync and anti-motion blur paths,
        /// and with a null sender from the zero latency path, so handlers cannot treat the sender
        /// as a control.
        /// </summary>
        public event EventHandler OnCheckMonitor;

        /// <summary>
        /// Puts the screen assistance overlay back to its starting state: switched off, centred on
        /// both axes, red, and in the centre-bottom location. It only touches the profile and the
        /// controls and sends no monitor command itself.
        /// </summary>
        private void Assistance_Default_Setting() {
            assistance_start_toggle.IsChecked = false;
            // Integer division places the marker at the midpoint, rounded down: a maximum of 1920
            // gives 960, and an odd maximum of 1081 gives 540.
            viewModel.CurProfile.Gaming.ScreenAssistancePX = viewModel.ScreenAssistancePosXMax / 2;
            // SetFeedBackValue moves the slider to match the value just stored, so the control and
            // the profile agree.
            this.Slider_Assistance_X.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePX);
            viewModel.CurProfile.Gaming.ScreenAssistancePY = viewModel.ScreenAssistancePosYMax / 2;
            this.Slider_Assistance_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePY);
            this.red_1.IsChecked = true;
            this.Assistance_Location_Center_Bottom.IsChecked = true;
            // Assigned after the radio buttons are checked, so the field ends at 0 whatever the
            // Checked handlers of those buttons may have written.
            this.Assistance_Location = 0;
        }

        /// <summary>
        /// Does not restore anything itself. It only shows the confirmation prompt, and a click
        /// while the prompt is already visible changes nothing.
        /// </summary>
        private void Restore_btn_basic_setting_Click(object sender, RoutedEventArgs e) {
            if (Pop_Basic_Msg_Restore_Setting_Canvas.Visibility != Visibility.Visible) {
                Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Restores the picture and feature settings of the current profile to the preset for its
        /// mode, sends every value to the monitor, and syncs the sliders, comboboxes and toggles
        /// before saving with UpdateProfile.
        /// </summary>
        private void Basic_Default_Setting() {
            String mode_id = String.Empty;
            // Only the profile whose FileName is "Standard" reads its mode id from the registry
            // through CRegistry. Every other profile uses preset "0".
            if (viewModel.CurProfile.FileName.Equals("Standard")) {
                mode_id = CRegistry.GetKeyValue(@"", ("Standard"));
            }
            else {
                mode_id = @"0";
            }
            // Each case fills brightness, contrast, sharpness, night vision and contrast enhance
            // for one preset. An id that matches no case, such as null or "9", leaves these values
            // as they were, and the code below still sends them to the monitor.
            switch (mode_id) {
                case "0":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 70;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 70;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    if (DataCenter.IsNightvisionSupport) {
                        // Writing only when the value is nonzero leaves night vision at 0 either
                        // way, the same result as the other cases.
                        if (viewModel.CurProfile.Gaming.Nightvision.CmdValue != 0) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    }
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    break;
                case "1":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 90;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 70;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 2;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 4;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 2;
                    break;
                case "2":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 85;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 80;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 1;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 4;
                    break;
                case "3":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 80;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 80;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 4;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    break;
                case "4":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 80;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 80;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 2;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    break;
                case "5":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 60;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 60;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 3;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    break;
                case "6":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 70;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 70;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 4;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    break;
                case "7":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 55;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 100;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    break;
                case "8":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 80;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 85;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 3;
                    if (DataCenter.IsNightvisionSupport) viewModel.CurProfile.Gaming.Nightvision.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 2;
                    break;
            }
            // Red, green and blue gain go back to 50 whatever the preset, and the three commands
            // below send that fixed value.
            viewModel.CurProfile.Image.ColorR.CmdValue = 50;
            viewModel.CurProfile.Image.ColorG.CmdValue = 50;
            viewModel.CurProfile.Image.ColorB.CmdValue = 50;

            monitorUnit.SettingChanged(CommandType.ColorR_Value, 50, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.ColorG_Value, 50, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.ColorB_Value, 50, DataCenter.PelravelCurrentSelectedIndex);
            // Hides the colour temperature detail button, since the RGB gains are no longer
            // custom.
            Btn_ColorTemper_Setting.Visibility = System.Windows.Visibility.Hidden;

            monitorUnit.SettingChanged(CommandType.Brightness_Value, viewModel.CurProfile.Image.Brightness.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.Constract_Value, viewModel.CurProfile.Image.Contrast.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.Sharpness_Value, viewModel.CurProfile.Image.Sharpness.CmdValue, DataCenter.PelravelCurrentSelectedIndex);

            // The text box and the slider are separate parts of the custom slider, so both are
            // set. Otherwise the number shown and the thumb position could differ.
            this.Slider_Brightness.SliderValue.Text = viewModel.CurProfile.Image.Brightness.CmdValue.ToString();
            this.Slider_Contrast.SliderValue.Text = viewModel.CurProfile.Image.Contrast.CmdValue.ToString();
            this.Slider_Sharpness.SliderValue.Text = viewModel.CurProfile.Image.Sharpness.CmdValue.ToString();

            this.Slider_Brightness._slider.Value = viewModel.CurProfile.Image.Brightness.CmdValue;
            this.Slider_Contrast._slider.Value = viewModel.CurProfile.Image.Contrast.CmdValue;
            this.Slider_Sharpness._slider.Value = viewModel.CurProfile.Image.Sharpness.CmdValue;
            if (DataCenter.IsNightvisionSupport) {
                monitorUnit.SettingChanged(CommandType.Nightvision, viewModel.CurProfile.Gaming.Nightvision.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                // The combobox index is the command value itself, so night vision values must be
                // valid indexes into that list.
                this.night_vision_combobox.SelectedIndex = viewModel.CurProfile.Gaming.Nightvision.CmdValue;
            }
            // Colour temperature is sent and its combobox moved only when the profile value
            // differs from 1. A profile already at 1 sends no command.
            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue != 1) {
                viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 1;

                monitorUnit.SettingChanged(CommandType.Color_Temperatuer, viewModel.CurProfile.Image.ColorTemperauter.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                this.color_temp_combobox.SelectedIndex = 1;
            }
            // Response time is always set to 1 and sent, with no check against the current value.
            viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 1;
            monitorUnit.SettingChanged(CommandType.ResponseTime, viewModel.CurProfile.Gaming.ResponseTime.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            this.resp_time_combobox.SelectedIndex = 1;

            // Screen size is reset only when it is not 0. Monitors that support the ScreenSize
            // command get that command; all others get the FHDScreenSize variant with the same
            // value.
            if (viewModel.CurProfile.Image.ScreenSize.CmdValue != 0) {
                viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                if (DataCenter.IsScreenSizeCmdSupport) {
                    monitorUnit.SettingChanged(CommandType.ScreenSize, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
                else {
                    monitorUnit.SettingChanged(CommandType.FHDScreenSize, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
                screen_size_combobox.SelectedIndex = 0;
            }
            monitorUnit.SettingChanged(CommandType.ImageEnhencement, viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            // As with night vision, the contrast enhance value doubles as the combobox index, so
            // presets use values 0 to 4 here.
            this.image_enhancement_combobox.SelectedIndex = viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue;

            if (DataCenter.IsLatencyFreeSupport) {
                // Setting IsChecked in code does not raise the toggle's Click event. This only
                // changes the control, and this method sends no latency-free command.
                zero_latency_toggle.IsChecked = false;
            }

            if (DataCenter.IsAdaptiveSyncSupport) {
                // With adaptive sync on, the screen size option is enabled and its grey-out
                // overlay is removed.
                adaptive_sync_toggle.IsChecked = true;

                viewModel.CurProfile.Image.ScreenSize.Enabled = true;
                this.Image_ScreenSize_Disable.Visibility = Visibility.Collapsed; //畫面模式的Enable
            }

            // Preset "6" turns HDCR on and locks the brightness slider. Every other preset turns
            // HDCR off and unlocks it.
            this.hdcr_toggle.IsChecked = (mode_id == "6") ? true : false;
            this.Slider_Brightness.IsEnabled = (mode_id == "6") ? false : true;

            // Only preset "5" turns the eye saver on.
            this.eye_saver_toggle.IsChecked = (mode_id == "5") ? true : false;

            this.refresh_rate_toggle.IsChecked = false;
            this.Btn_refresh_Setting.Visibility = Visibility.Hidden;


            // The profile values are read back from the toggle states just set. Setting IsChecked
            // in code does not run the click handlers, so those handlers would not update these
            // values.
            viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = (adaptive_sync_toggle.IsChecked == true) ? 1 : 0;
            viewModel.CurProfile.Perfessional.HDCR.CmdValue = (hdcr_toggle.IsChecked == true) ? 1 : 0;
            viewModel.CurProfile.Perfessional.EyeCare.CmdValue = (eye_saver_toggle.IsChecked == true) ? 1 : 0;
            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = (refresh_rate_toggle.IsChecked == true) ? 1 : 0;

            monitorUnit.SettingChanged(CommandType.AdaptiveSync, 1, DataCenter.PelravelCurrentSelectedIndex);
            // HDCR, eye care and the FPS counter are sent using the profile values derived just
            // above.
            monitorUnit.SettingChanged(CommandType.HDCR, viewModel.CurProfile.Perfessional.HDCR.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.EyeCare, viewModel.CurProfile.Perfessional.EyeCare.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.RefleshRate, viewModel.CurProfile.Gaming.FPSCounter.CmdValue, DataCenter.PelravelCurrentSelectedIndex);

            int currHz = 0;
            // The current refresh rate is read from the monitor. At 60 Hz, for example, the
            // anti-motion blur block is skipped and that setting keeps its value.
            monitorUnit.GetMonitorStatus(CommandType.RefreshRate, DataCenter.PelravelCurrentSelectedIndex, out currHz);
            if (DataCenter.iSSupportAntiMotionBlur && currHz >= 75) {

                anti_motion_blur_toggle.IsChecked = false;
                // Written from the toggle just cleared, so the stored value is 0.
                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = (anti_motion_blur_toggle.IsChecked == true) ? 1 : 0;
                monitorUnit.SettingChanged(CommandType.ImageAntiBlur, viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            }
            // Saves the updated profile once all commands and controls have been set.
            this.UpdateProfile();
        }
        /// <summary>
        /// Switches adaptive sync to the opposite of the profile's stored value, not the toggle's
        /// new state. If the two differ, the profile decides what is sent.
        /// </summary>
        private void Adaptive_sync_toggle_Click(object sender, RoutedEventArgs e) {
            if (OnCheckMonitor != null) {
                // Raised before any change, and also when adaptive sync is unsupported.
                OnCheckMonitor(6, null);
            }
            if (DataCenter.IsAdaptiveSyncSupport) {
                if (viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue == 1) {

                    monitorUnit.SettingChanged(CommandType.AdaptiveSync, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 0;
                }
                else {
                 
                    monitorUnit.SettingChanged(CommandType.AdaptiveSync, 1, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 1;
                    // For these two models, turning adaptive sync on also forces zero latency on
                    // and clears the settings that conflict with it.
                    ModelType model = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                    if (model == ModelType.MAG342CQPV_0xexe || model == ModelType.MAG322UPH_0xexe) {
                        zero_latency_toggle.IsChecked = true;
                        DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.LatencyFree, 1);
                        // A 1:1 screen mode is moved to the first option, and the monitor and the
                        // profile are updated to match before saving.
                        if (screen_size_combobox.SelectedValue.ToString() == "1:1") {
                            screen_size_combobox.SelectedIndex = 0;
                            SetScreenCmd(0);
                            viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;

                            this.UpdateProfile();
                        }
                        // Anti-motion blur is only switched off when it is supported and the
                        // monitor reports at least 75 Hz.
                        int currHz = CheckHz();
                        if (DataCenter.iSSupportAntiMotionBlur && currHz >= 75) {
                            anti_motion_blur_toggle.IsChecked = false;

                            monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                        }
                        // Picture-in-picture is turned off, and the zero latency, screen size,
                        // brightness and response time controls are unlocked.
                        pip_start_toggle.IsChecked = false;
                        zero_latency_toggle.IsEnabled = true;
                        Image_ScreenSize_Disable.Visibility = System.Windows.Visibility.Collapsed;
                        Slider_Brightness.IsEnabled = true;
                        Image_resp_time_Disable.Visibility = System.Windows.Visibility.Collapsed;
                        resp_time_combobox.IsEnabled = true;
                    }
                }
                // Saves only when adaptive sync is supported, because nothing in the profile
                // changes otherwise.
                this.UpdateProfile();
            }
            // Runs whether or not adaptive sync is supported.
            CheckHDRSignal();
        }

        /// <summary>
        /// Shared click handler for the HDCR, eye saver, zero latency, adaptive sync, anti-motion
        /// blur and refresh rate toggles. It picks the branch by the sender's Name, and every
        /// branch falls through to UpdateProfile and CheckHDRSignal.
        /// </summary>
        private void Hdcr_toggle_Click(object sender, RoutedEventArgs e) {
            ToggleButton obj = sender as ToggleButton;
            // The toggle's Tag holds its command register index as numeric text. A non-numeric Tag
            // throws FormatException before any branch runs.
            int cmdRegIdx = Convert.ToInt32(obj.Tag.ToString());
            // IsChecked is a nullable bool, so Convert.ToInt32 turns true into 1 and both false
            // and null into 0.
            int cmdRegVal = Convert.ToInt32(obj.IsChecked);
            string name = obj.Name;
            switch (name) {
                        case "hdcr_toggle":
                ModelType model0 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                        switch (model0) {
                            case ModelType.MAG342CQPV_0xexe:
                            case ModelType.MAG322UPH_0xexe:

                                // ChangePreCMD receives the state before the click, the inverse of
                                // the new state, and ChangeValue then receives the new one.
                                // Checking HDCR, for example, passes 0 and then 1.
                                DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(hdcr_toggle.IsChecked == false));
                                DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                viewModel.CurProfile.Perfessional.HDCR.CmdValue = cmdRegVal;
                                // On these two models, HDCR on locks brightness, clears
                                // anti-motion blur at 75 Hz or above, and unlocks response time
                                // and zero latency.
                                if (hdcr_toggle.IsChecked == true) {

                                        Slider_Brightness.IsEnabled = false;

                                        int currHz = 0;
                                        monitorUnit.GetMonitorStatus(CommandType.RefreshRate, DataCenter.PelravelCurrentSelectedIndex, out currHz);
                                        if (DataCenter.iSSupportAntiMotionBlur && currHz >= 75) {
                                            anti_motion_blur_toggle.IsChecked = false;

                                            monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                                            viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                        }
                                        Image_resp_time_Disable.Visibility = System.Windows.Visibility.Collapsed;
                                        resp_time_combobox.IsEnabled = true;
                                        zero_latency_toggle.IsEnabled = true;

                                    } else {
                                        Slider_Brightness.IsEnabled = true;

                                    }
                                break;
                            // This model always uses the previous-value then new-value pair and
                            // never reaches the SendCMD path.
                            case ModelType.PELRAVEL_RZ27_PT20:
                                DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(hdcr_toggle.IsChecked == false));
                                DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                break;
                            default:
                                // Firmware that reports the FW17 OSD behaviour uses the pair of
                                // calls. Other firmware gets a direct command, followed by
                                // refreshes of the mode and HDCR views and a profile change
                                // notice.
                                if (DataCenter.UC_MainPage.viewModel.EnableOSDBehavior_FW17()) {
                                    DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(hdcr_toggle.IsChecked == false));
                                    DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                    
                                } else {
                                    DataCenter.UC_MainPage.viewModel.SendCMD((CommandType)cmdRegIdx, cmdRegVal);
                                    DataCenter.UC_MainPage.UpdateUI_Mode();
                                    DataCenter.UC_MainPage.UpdateUI_HDCR();
                                    DataCenter.UC_MainPage.OnProfileChanged();
                                }
                                break;
                        }
                        break;

                // Follows the same model and firmware split as HDCR, without any extra mutual
                // exclusions.
                case "eye_saver_toggle":
                        ModelType model1 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                        switch (model1) {
                            case ModelType.PELRAVEL_RZ27_PT20:
                                DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(eye_saver_toggle.IsChecked == false));
                                DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                break;
                            default:
                                if (DataCenter.UC_MainPage.viewModel.EnableOSDBehavior_FW17()) {
                                    DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(eye_saver_toggle.IsChecked == false));
                                    DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                } else {
                                    DataCenter.UC_MainPage.viewModel.SendCMD((CommandType)cmdRegIdx, cmdRegVal);
                                    DataCenter.UC_MainPage.OnProfileChanged();
                                }
                                break;
                        }
                        break;
                    case "zero_latency_toggle":

                        // When latency-free is unsupported, the else branch stores 0 and sends 0,
                        // whatever the toggle shows.
                        if (DataCenter.IsLatencyFreeSupport) {
                            // Raised with a null sender, unlike the other raise sites, which pass
                            // 6.
                            if (OnCheckMonitor != null) {
                                OnCheckMonitor(null, null);
                            }
                            if (zero_latency_toggle.IsChecked == true) {

                                monitorUnit.SettingChanged(CommandType.LatencyFree, 1, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 1;
                                ModelType model = DataCenter.UC_MainPage.viewModel.GetCurentModel();

                                // Only this model clears adaptive sync, resets a 1:1 screen mode,
                                // clears anti-motion blur at 75 Hz or above, and turns
                                // picture-in-picture off when zero latency is switched on.
                                if (model == ModelType.MAG342CQPV_0xexe) {
                                    adaptive_sync_toggle.IsChecked = false;
                                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.AdaptiveSync, 0);
                                    if (screen_size_combobox.SelectedValue.ToString() == "1:1") {
                                        screen_size_combobox.SelectedIndex = 0;
                                        SetScreenCmd(0);
                                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;  
                                        this.UpdateProfile();
                                    }
                                    int currHz = 0;
                                    monitorUnit.GetMonitorStatus(CommandType.RefreshRate, DataCenter.PelravelCurrentSelectedIndex, out currHz);
                                    if (DataCenter.iSSupportAntiMotionBlur && currHz >= 75) {
                                        anti_motion_blur_toggle.IsChecked = false;

                                        monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                                        viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                    }
                                    pip_start_toggle.IsChecked = false;
                                    Image_ScreenSize_Disable.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                            else {

                                monitorUnit.SettingChanged(CommandType.LatencyFree, 0, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 0;
                            }
                        }
                        else {
                            viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 0;

                            monitorUnit.SettingChanged(CommandType.LatencyFree, 0, DataCenter.PelravelCurrentSelectedIndex);
                        }
                        break;
                    // Sends the adaptive sync state through the view model's FreeSync methods
                    // instead of the Tag index. OnFreeSyncChange is raised only on the PELRAVEL
                    // and FW17 paths; the FHD variant raises nothing.
                    case "adaptive_sync_toggle":
                        ModelType model2 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                        switch (model2) {
                            case ModelType.PELRAVEL_RZ27_PT20:
                                DataCenter.UC_MainPage.viewModel.SendFreeSync();
                                if (OnFreeSyncChange != null) {
                                    OnFreeSyncChange(true, null);
                                }
                                break;
                            default:
                                if (DataCenter.UC_MainPage.viewModel.EnableOSDBehavior_FW17()) {
                                    DataCenter.UC_MainPage.viewModel.SendFreeSync();
                                    if (OnFreeSyncChange != null) {
                                        OnFreeSyncChange(true, null);
                                    }
                                }
                                else {
                                    DataCenter.UC_MainPage.viewModel.SendFreeSync_FHD();
                                }
                                break;
                        }

                        // Raised on every model path for this toggle.
                        DataCenter.UC_MainPage.OnProfileChanged();
                        break;
                    // First sends the register change by the same model and firmware split as
                    // HDCR. The block below then applies the feature rules only at 75 Hz or above.
                    case "anti_motion_blur_toggle":
                        ModelType model3 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                        switch (model3) {
                            case ModelType.PELRAVEL_RZ27_PT20:
                                DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(anti_motion_blur_toggle.IsChecked == false));
                                DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                break;
                            default:
                                if (DataCenter.UC_MainPage.viewModel.EnableOSDBehavior_FW17()) {
                                    DataCenter.UC_MainPage.viewModel.ChangePreCMD(cmdRegIdx, Convert.ToInt32(anti_motion_blur_toggle.IsChecked == false));
                                    DataCenter.UC_MainPage.ChangeValue(cmdRegIdx, cmdRegVal);
                                } else {
                                    DataCenter.UC_MainPage.viewModel.SendCMD((CommandType)cmdRegIdx, cmdRegVal);
                                    DataCenter.UC_MainPage.UpdateUI_Mode();
                                    DataCenter.UC_MainPage.UpdateUI_AntiMotionBlur();
                                    DataCenter.UC_MainPage.OnProfileChanged();
                                }
                                break;
                        }


                    // CheckHz returns the current refresh rate. Below 75 Hz, or without
                    // anti-motion blur support, none of the rules below run and OnCheckMonitor is
                    // not raised.
                    int blurHz = CheckHz();
                        if (DataCenter.iSSupportAntiMotionBlur && blurHz >= 75) {
                            // The cast assumes a two-state toggle. A null IsChecked would throw
                            // InvalidOperationException.
                            if ((bool)anti_motion_blur_toggle.IsChecked) {

                                monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 1, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 1;
                                ModelType model4 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                                // The model is read again inside the check, and the two models
                                // differ: MAG342CQPV forces zero latency on, while MAG322UPH
                                // clears zero latency and locks it.
                                if (model4 == ModelType.MAG342CQPV_0xexe || model4 == ModelType.MAG322UPH_0xexe) {
                                    model4 = DataCenter.UC_MainPage.viewModel.GetCurentModel();
                                    if (model4.Equals(ModelType.MAG342CQPV_0xexe)) {
                                        zero_latency_toggle.IsChecked = true;
                                        DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.LatencyFree, 1);
                                    }
                                    else {
                                        zero_latency_toggle.IsChecked = false;
                                        zero_latency_toggle.IsEnabled = false;
                                    }

                                    // Anti-motion blur on excludes adaptive sync, so adaptive sync
                                    // is sent as 0 and cleared in the profile and the toggle.
                                    monitorUnit.SettingChanged(CommandType.AdaptiveSync, 0, DataCenter.PelravelCurrentSelectedIndex);
                                    viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 0;
                                    adaptive_sync_toggle.IsChecked = false;

                                    // HDCR is cleared on the control and sent as 0 through the
                                    // main page's view model.
                                    hdcr_toggle.IsChecked = false;
                                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.HDCR, 0);
                                // Compares the selected item's text with "1:1", whereas the other
                                // handlers compare SelectedValue.
                                if (screen_size_combobox.SelectedItem.ToString().Equals("1:1")) {

                                        SetScreenCmd(0);
                                        screen_size_combobox.SelectedIndex = 0;
                                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                                        this.UpdateProfile();
                                    }
                                    // Ultra low blue light is also sent as 0 while anti-motion
                                    // blur is active.
                                    DataCenter.UC_MainPage.viewModel.SendCMD(CommandType.UltraLowBlue, 0);


                                    // Brightness and response time are locked, and the response
                                    // time overlay is shown.
                                    Slider_Brightness.IsEnabled = false;
                                    resp_time_combobox.IsEnabled = false;
                                    Image_resp_time_Disable.Visibility = System.Windows.Visibility.Visible;
                                    pip_start_toggle.IsChecked = false;
                                    Image_ScreenSize_Disable.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                            else {

                                // Turning anti-motion blur off sends 0 and unlocks brightness,
                                // response time and zero latency.
                                monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                Image_resp_time_Disable.Visibility = System.Windows.Visibility.Collapsed;
                                Slider_Brightness.IsEnabled = true;
                                resp_time_combobox.IsEnabled = true;
                                zero_latency_toggle.IsEnabled = true;
                            }
                            // Raised only inside the 75 Hz check, with 6 as sender.
                            if (OnCheckMonitor != null) { OnCheckMonitor(6, null); }
                        }
                        break;
                    // The FPS counter uses the RefleshRate command. Its settings button is shown
                    // only while the counter is on.
                    case "refresh_rate_toggle":
                        if ((bool)refresh_rate_toggle.IsChecked) {

                            monitorUnit.SettingChanged(CommandType.RefleshRate, 1, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = 1;
                            Btn_refresh_Setting.Visibility = System.Windows.Visibility.Visible;
                        }
                        else {

                            monitorUnit.SettingChanged(CommandType.RefleshRate, 0, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = 0;
                            Btn_refresh_Setting.Visibility = System.Windows.Visibility.Hidden;
                            // Hides the settings canvas as well, so an open panel closes when the
                            // counter is turned off.
                            RefreshRate_Setting_Canvas.Visibility = System.Windows.Visibility.Hidden;
                        }
                        break;
                }
                // Runs for every toggle name, including one that matches no case.
                this.UpdateProfile();
                CheckHDRSignal();
            }
        }
    }
