/*
 * Resets the creator-mode detail panel to its defaults and handles where the screen assistance and
 * alarm clock overlays are placed. Each handler keeps three things in step: the fields of
 * viewModel.CurProfile, the visible controls, and the commands sent to the monitor. Single
 * settings go through monitorUnit.SettingChanged, and every such call here targets
 * DataCenter.PelravelCurrentSelectedIndex. Custom X/Y positions are built by the profile's
 * Build...PositionCMD methods, wrapped in a CMDs object and sent through monitorCtrlUnit.SendCMD
 * to the index it reports. The location handler and the three default methods finish with
 * UpdateProfile; the slider and OK handlers only send commands.
 */
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using GamingOSDLiteLibrary;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using MonitorControlLibrary;
using Newtonsoft.Json;
using SecondScreenLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using UC_Dynamic;
using static UC_Dynamic.UC_Mode_Detail_Setting;

namespace UC_Dynamic
{
    /// <summary>
    /// Interaction logic for UC_Mode_Detail_Setting_Creator.xaml
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {
        #region Main Control Event Handlers

        /// <summary>
        /// Runs when a screen assistance location radio button is checked. It first brings
        /// CreatorScreenAssistance.CmdValue in line with the ruler unit, then acts on the button's
        /// Tag. The sender is expected to be a RadioButton whose Tag is the string "1" or "2". Any
        /// other Tag only does the re-mapping and UpdateProfile.
        /// </summary>
        private void Assistance_Location_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Values come in pairs per ruler unit. With unit 0, value 2 becomes 1 and value 4
            // becomes 3. With any other unit, 1 becomes 2 and 3 becomes 4. Values outside these
            // four are left as they are.
            if (viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit == 0)
            {
                if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 2) viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 1;
                else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 4) viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 3;
            }
            else
            {
                if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1) viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 2;
                else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 3) viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 4;
            }

            switch (rb.Tag)
            {
                // Centre placement hides both position sliders and sends value 1 for
                // CreatorScreenAssistanceSizeUnit.
                case "1"://Center of the screen
                    Slider_Assistance_Creator_X.Visibility = Visibility.Hidden;
                    Slider_Assistance_Creator_Y.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorScreenAssistanceSizeUnit, 1, DataCenter.PelravelCurrentSelectedIndex);

                    // Only while assistance is enabled (CmdValue 1) is the chosen pattern re-sent.
                    // This overwrites the value re-mapped above.
                    if (viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 1)
                    {
                        // The checked pattern is looked up in the red grid first and in the white
                        // grid only if the red grid has none. One of the two grids must hold a
                        // checked button, or FirstOrDefault yields null before .Tag is read.
                        var selectedButton = Grid_Assistance_Red.Children.OfType<RadioButton>().Where(x => x.IsChecked == true);
                        if (selectedButton.Count() == 0)
                        {
                            selectedButton = Grid_Assistance_White.Children.OfType<RadioButton>().Where(x => x.IsChecked == true);
                        }
                        // The button Tag is a numeric string, for example "3", which becomes
                        // CmdValue 3. That value is then sent as CreateAssistanceSetting.
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = Convert.ToInt16(selectedButton.FirstOrDefault().Tag);
                        monitorUnit.SettingChanged(CommandType.CreateAssistanceSetting, viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    }
                    // Records centre placement (0), as opposed to 1 for the custom position in the
                    // other case.
                    Assistance_Location = 0;
                    break;
                // Custom placement shows the sliders and forces assistance on, both in the toggle
                // and in the stored enable value. It then restores the sliders from the stored
                // ScreenAssistancePX/PY.
                case "2":
                    Slider_Assistance_Creator_X.Visibility = Visibility.Visible;
                    Slider_Assistance_Creator_Y.Visibility = Visibility.Visible;
                    assistance_start_toggle.IsChecked = true;
                    viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 1;
                    Slider_Assistance_Creator_X.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePX);
                    Slider_Assistance_Creator_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePY);

                    List<BaseCmd> bcList = new List<BaseCmd>();

                    Assistance_Location = 1;

                    // The position command is built from DataCenter.Assistance_Slider_Creator_X/Y,
                    // not from the profile fields that were just fed to the sliders. The profile
                    // fields are only overwritten from DataCenter in the mouse-up handler.
                    bcList.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(DataCenter.Assistance_Slider_Creator_X, DataCenter.Assistance_Slider_Creator_Y));
                    CMDs XYPos = new CMDs();
                    XYPos.SetCMDs(bcList);

                    // Position commands go through monitorCtrlUnit and its own GetMonitorIndex,
                    // not through monitorUnit and PelravelCurrentSelectedIndex.
                    monitorCtrlUnit.SendCMD(XYPos, monitorCtrlUnit.GetMonitorIndex());

                    break;
                default:
                    break;
            }
            // Runs for every Tag, so the profile is saved even when neither case matched.
            UpdateProfile();
        }

        /// <summary>
        /// Fires on release of either assistance slider and acts only when the custom location is
        /// selected. It copies the slider values held in DataCenter into the profile, then sends
        /// the new position. It does not call UpdateProfile, so the copied values stay only in
        /// CurProfile until something else saves it.
        /// </summary>
        private void Slider_Assistance_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Assistance_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> bcList = new List<BaseCmd>();

                viewModel.CurProfile.Gaming.ScreenAssistancePX = DataCenter.Assistance_Slider_Creator_X;
                viewModel.CurProfile.Gaming.ScreenAssistancePY = DataCenter.Assistance_Slider_Creator_Y;

                bcList.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));
                CMDs XYPos = new CMDs();
                XYPos.SetCMDs(bcList);

                monitorCtrlUnit.SendCMD(XYPos, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Re-sends the stored assistance position, but only in custom placement. Nothing is
        /// changed in the profile.
        /// </summary>
        private void Bt_Assistance_FPS_OK_Click(object sender, RoutedEventArgs e)
        {
            if (Assistance_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> bcList = new List<BaseCmd>();
                bcList.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));
                CMDs XYPos = new CMDs();
                XYPos.SetCMDs(bcList);

                monitorCtrlUnit.SendCMD(XYPos, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Alarm clock counterpart of the assistance OK handler. It re-sends AlarmClockPX/PY only
        /// when the alarm's custom location button is checked.
        /// </summary>
        private void Bt_AlarmClock_FPS_OK_Click(object sender, RoutedEventArgs e)
        {
            if (Alarm_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> bcList = new List<BaseCmd>();
                bcList.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                CMDs XYPos = new CMDs();
                XYPos.SetCMDs(bcList);

                monitorCtrlUnit.SendCMD(XYPos, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Sends CreatorAlarmClockContent with value 0 nineteen times, as the loop runs for i = 0
        /// through 18 inclusive. It then sends value 13 once, for twenty calls in all. The loop
        /// variable is not passed to the call, so every repeat sends the same value.
        /// </summary>
        private void AlarmClockClear()
        {
            for (int i = 0; i <= 18; i++)
            {
                monitorUnit.SettingChanged(CommandType.CreatorAlarmClockContent, 0, DataCenter.PelravelCurrentSelectedIndex);
            }

            monitorUnit.SettingChanged(CommandType.CreatorAlarmClockContent, 13, DataCenter.PelravelCurrentSelectedIndex);
        }

        /// <summary>
        /// Only reveals the confirmation canvas and changes no settings. If the canvas is already
        /// Visible or Collapsed, nothing happens.
        /// </summary>
        private void Restore_btn_alarm_clock_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Puts the alarm clock back to the top-left position and sets its four preset times to 15,
        /// 30, 45 and 60 minutes, each with zero seconds. It selects the first time button and
        /// switches the alarm toggle off. No monitor command is sent here through monitorUnit.
        /// </summary>
        private void Alarm_Default_Setting()
        {
            Alarm_Location_Left_Top.IsChecked = true;
            // Keeps the numeric location in step with the Left_Top radio button checked just
            // above.
            Alarm_Location = 0;

            viewModel.CurProfile.Gaming.GameMinTime1 = 15;
            viewModel.CurProfile.Gaming.GameSecTime1 = 0;

            viewModel.CurProfile.Gaming.GameMinTime2 = 30;
            viewModel.CurProfile.Gaming.GameSecTime2 = 0;

            viewModel.CurProfile.Gaming.GameMinTime3 = 45;
            viewModel.CurProfile.Gaming.GameSecTime3 = 0;

            viewModel.CurProfile.Gaming.GameMinTime4 = 60;
            viewModel.CurProfile.Gaming.GameSecTime4 = 0;

            // UI state is set after the profile times, so the controls reflect the preset values
            // already stored.
            time_1.IsChecked = true;
            alarm_clock_start_toggle.IsChecked = false;

            UpdateProfile();
        }

        /// <summary>
        /// Same pattern as the alarm restore button: it shows the assistance confirmation canvas
        /// only when it is Hidden.
        /// </summary>
        private void Restore_btn_screen_assistance_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets screen assistance. It turns it off, centres the custom position, hides the
        /// sliders, selects blue and the first red pattern, and goes back to centre placement. Only
        /// the colour is sent to the monitor directly.
        /// </summary>
        private void Assistance_Default_Setting()
        {
            assistance_start_toggle.IsChecked = false;

            // The default position is half the slider maximum, rounded with Math.Round's default
            // to-even rule. For example, Maximum 1919 gives 959.5, which becomes 960, and Maximum
            // 100 gives 50. The half must fit in a short for Convert.ToInt16.
            viewModel.CurProfile.Gaming.ScreenAssistancePX = Convert.ToInt16(Math.Round((double)Slider_Assistance_Creator_X._slider.Maximum / 2));
            Slider_Assistance_Creator_X.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePX);

            viewModel.CurProfile.Gaming.ScreenAssistancePY = Convert.ToInt16(Math.Round((double)Slider_Assistance_Creator_Y._slider.Maximum / 2));
            Slider_Assistance_Creator_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.ScreenAssistancePY);

            Slider_Assistance_Creator_X.Visibility = Visibility.Hidden;
            Slider_Assistance_Creator_Y.Visibility = Visibility.Hidden;

            // The custom location option is made visible again even though the sliders themselves
            // stay hidden.
            Assistance_Location_Customized_Bottom.Visibility = Visibility.Visible;

            // Radio button, profile value and monitor command are all set to colour 1 together, so
            // none of them falls out of step.
            Assistance_Color_Blue.IsChecked = true;
            viewModel.CurProfile.Gaming.ScreenAssistanceColor.CmdValue = 1;
            monitorUnit.SettingChanged(CommandType.CreatorScreenAssistanceColor, 1, DataCenter.PelravelCurrentSelectedIndex);

            red_1.IsChecked = true;
            // Centre placement is selected in the control and recorded as 0 in
            // Assistance_Location.
            Assistance_Location_Center_Bottom.IsChecked = true;
            Assistance_Location = 0;
            UpdateProfile();
        }

        /// <summary>
        /// Shows the basic-settings confirmation canvas only when it is Hidden; the reset is done
        /// elsewhere.
        /// </summary>
        private void Restore_btn_basic_setting_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_Basic_Msg_Restore_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets the image and basic settings in three steps. First it picks a preset key. Next it
        /// applies that preset's values in the switch. Then a common tail sends the core image
        /// values, response time, screen size, contrast enhance, sync, FPS, zoom and
        /// anti-motion-blur states to the monitor.
        /// </summary>
        private void Basic_Default_Setting()
        {
            string viewModel_Value_Setting = "0";
            // Only the profile named "Standard" takes its preset from the registry value
            // "Creator_Standard"; every other profile uses preset "0". A registry result that
            // matches no case, including null, skips the switch, but the common tail still runs.
            if (viewModel.CurProfile.FileName.Equals("Standard"))
            {
                viewModel_Value_Setting = CRegistry.GetKeyValue("", "Creator_Standard");
            }
            else
            {
                viewModel_Value_Setting = "0";
            }

            switch (viewModel_Value_Setting)
            {
                // Preset 0 is the only one that also resets refresh rate, game timer, assistance
                // state and ruler unit. It sends CreatorRefreshRate, GameTimer and
                // CreateAssistanceSetting with 0.
                case "0":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 50;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.RefreshRateHz.CmdValue = 0;
                    monitorUnit.SettingChanged(CommandType.CreatorRefreshRate, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimer.CmdValue = 0;
                    alarm_clock_start_toggle.IsChecked = false;
                    monitorUnit.SettingChanged(CommandType.GameTimer, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 0;
                    assistance_start_toggle.IsChecked = false;
                    monitorUnit.SettingChanged(CommandType.CreateAssistanceSetting, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorColorTemperauter, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Image.Gamma.CmdValue = 2;
                    Gamma_combobox.SelectedIndex = 2;
                    Set_All_RGBCMY("Saturation", 50);
                    Set_All_RGBCMY("Hue", 50);
                    break;
                // Presets 1, 2 and 3 are identical. They leave contrast and gamma as they are, and
                // they send no CreatorColorTemperauter command. The colour temperature is still
                // sent through the generic ColorTemperauter call in the tail.
                case "1":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    Set_All_RGBCMY("Saturation", 50);
                    Set_All_RGBCMY("Hue", 50);
                    break;
                case "2":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    Set_All_RGBCMY("Saturation", 50);
                    Set_All_RGBCMY("Hue", 50);
                    break;
                case "3":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    Set_All_RGBCMY("Saturation", 50);
                    Set_All_RGBCMY("Hue", 50);
                    break;
                // Preset 4 keeps the current brightness and switches contrast enhance and local
                // dimming on. It does not reset saturation or hue.
                case "4":
                    viewModel.CurProfile.Image.Contrast.CmdValue = 50;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 1;
                    LocalDimming_toggle.IsChecked = true;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorColorTemperauter, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Image.Gamma.CmdValue = 2;
                    Gamma_combobox.SelectedIndex = 2;
                    break;
                // Preset 5 differs from preset 0 in its values: brightness 65, sharpness 3 and
                // colour temperature index 1. It also leaves the RGBCMY values untouched.
                case "5":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 65;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 50;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 3;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 1;
                    color_temp_combobox.SelectedIndex = 1;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorColorTemperauter, 1, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Image.Gamma.CmdValue = 2;
                    Gamma_combobox.SelectedIndex = 2;
                    break;
                // Preset 6 sets all saturation to 0 and leaves hue unchanged.
                case "6":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 50;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorColorTemperauter, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Image.Gamma.CmdValue = 2;
                    Gamma_combobox.SelectedIndex = 2;
                    Set_All_RGBCMY("Saturation", 0);
                    break;
                // Preset 7 touches neither contrast, colour temperature nor gamma.
                case "7":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 75;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 0;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 0;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                    LowBlueLight_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    Set_All_RGBCMY("Saturation", 50);
                    Set_All_RGBCMY("Hue", 50);
                    break;
                // Preset 8 uses brightness 50 and sharpness 2, and turns on both contrast enhance
                // and low blue light.
                case "8":
                    viewModel.CurProfile.Image.Brightness.CmdValue = 50;
                    viewModel.CurProfile.Image.Contrast.CmdValue = 50;
                    viewModel.CurProfile.Image.Sharpness.CmdValue = 2;
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    viewModel.CurProfile.Image.LowBlueLight.CmdValue = 1;
                    LowBlueLight_toggle.IsChecked = true;
                    viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                    LocalDimming_toggle.IsChecked = false;
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 2;
                    color_temp_combobox.SelectedIndex = 2;
                    Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.CreatorColorTemperauter, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Image.Gamma.CmdValue = 2;
                    Gamma_combobox.SelectedIndex = 2;
                    break;
                default:
                    break;
            }

            // Gray level is reset to 10 for every preset, after the switch.
            viewModel.CurProfile.Image.GrayLevel.CmdValue = 10;

            // These calls send whatever the profile now holds. A field that a preset did not
            // touch, such as contrast in presets 1 to 3, is re-sent with its current value.
            monitorUnit.SettingChanged(CommandType.CreatorBrightness, viewModel.CurProfile.Image.Brightness.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.CreatorContrast, viewModel.CurProfile.Image.Contrast.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.CreatorSharpness, viewModel.CurProfile.Image.Sharpness.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.CreatorGrayLevel, viewModel.CurProfile.Image.GrayLevel.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.ColorTemperauter, viewModel.CurProfile.Image.ColorTemperauter.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.CreatorLocalDimming, viewModel.CurProfile.Image.LocalDimming.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.CreatorLowBlueLight, viewModel.CurProfile.Image.LowBlueLight.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            // Packs three channels into one integer as R·B² + G·B + B, with B = BaseColorValue.
            // For example, with a base of 101 and each channel at 50, the result is 510050 + 5050
            // + 50 = 515150. It runs after the Set_All_RGBCMY calls, so it packs whatever
            // per-channel values viewModel holds at that point. Hue is not packed here.
            viewModel.CurProfile.Image.Saturation_RGB.CmdValue = (int)((viewModel.Saturation_value_R * Math.Pow(BaseColorValue, 2)) + (viewModel.Saturation_value_G * Math.Pow(BaseColorValue, 1)) + viewModel.Saturation_value_B);
            viewModel.CurProfile.Image.Saturation_CMY.CmdValue = (int)((viewModel.Saturation_value_C * Math.Pow(BaseColorValue, 2)) + (viewModel.Saturation_value_M * Math.Pow(BaseColorValue, 1)) + viewModel.Saturation_value_Y);

            // Update Slider UI
            Slider_Brightness.SliderValue.Text = viewModel.CurProfile.Image.Brightness.CmdValue.ToString();
            // Both the text box and the slider position are written, so the displayed number and
            // the thumb agree.
            Slider_Contrast.SliderValue.Text = viewModel.CurProfile.Image.Contrast.CmdValue.ToString();
            Slider_Sharpness.SliderValue.Text = viewModel.CurProfile.Image.Sharpness.CmdValue.ToString();
            Slider_GrayLevel.SliderValue.Text = viewModel.CurProfile.Image.GrayLevel.CmdValue.ToString();

            Slider_Brightness._slider.Value = viewModel.CurProfile.Image.Brightness.CmdValue;
            Slider_Contrast._slider.Value = viewModel.CurProfile.Image.Contrast.CmdValue;
            Slider_Sharpness._slider.Value = viewModel.CurProfile.Image.Sharpness.CmdValue;
            Slider_GrayLevel._slider.Value = viewModel.CurProfile.Image.GrayLevel.CmdValue;


            // Update Response Time
            viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 1;
            // Response time is always reset to 1, and its combobox is set to the matching index 1.
            monitorUnit.SettingChanged(CommandType.ResponseTime, viewModel.CurProfile.Gaming.ResponseTime.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            resp_time_combobox.SelectedIndex = 1;


            // Update Screen Size
            if (viewModel.CurProfile.Image.ScreenSize.CmdValue != 0)
            {
                // The screen size is reset only when it is not already 0. The command type depends
                // on DataCenter.IsScreenSizeCmdSupport: CreatorScreenSize when supported,
                // otherwise the generic ScreenSize.
                viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                if (DataCenter.IsScreenSizeCmdSupport)
                {
                    monitorUnit.SettingChanged(CommandType.CreatorScreenSize, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
                else
                {
                    monitorUnit.SettingChanged(CommandType.ScreenSize, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
                screen_size_combobox.SelectedIndex = 0;
            }

            monitorUnit.SettingChanged(CommandType.CreatorContrastEnhance, viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            // The combobox index is taken directly from the contrast enhance value, so every
            // preset value must be a valid index (0 or 1 here).
            image_enhancement_combobox.SelectedIndex = viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue;

            // Update AdaptiveSync & RefreshRate
            if (DataCenter.IsAdaptiveSyncSupport_Creator)
            {
                // The adaptive sync toggle is cleared only when supported. The value sent below is
                // read back from the toggle, so without support its existing state is what is
                // sent.
                adaptive_sync_toggle.IsChecked = false;
            }
            refresh_rate_toggle.IsChecked = false;
            Btn_refresh_Setting.Visibility = Visibility.Hidden;

            //Update Zoom In
            ZoomIn_toggle.IsChecked = false;

            // These three values are derived from the toggles just set rather than assigned
            // directly, so profile, UI and the commands below stay in agreement.
            viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = adaptive_sync_toggle.IsChecked.Equals(true) ? 1 : 0;
            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = refresh_rate_toggle.IsChecked.Equals(true) ? 1 : 0;
            viewModel.CurProfile.Image.ZoomIn.CmdValue = ZoomIn_toggle.IsChecked.Equals(true) ? 1 : 0;

            monitorUnit.SettingChanged(CommandType.AdaptiveSync, viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.ZoomIn, viewModel.CurProfile.Image.ZoomIn.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.FPSCounter, viewModel.CurProfile.Gaming.FPSCounter.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            int pumpingVoltage;
            // Reads the current CreatorRefreshRate status from the monitor into pumpingVoltage.
            // Anti-motion-blur is reset only when it is supported and that value is at least 85.
            monitorUnit.GetMonitorStatus(CommandType.CreatorRefreshRate, DataCenter.PelravelCurrentSelectedIndex, out pumpingVoltage);
            if (DataCenter.iSSupportAntiMotionBlur_Creator && pumpingVoltage >= 85)
            {
                anti_motion_blur_toggle.IsChecked = false;
                // The toggle was just cleared, so this always stores and sends 0.
                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = anti_motion_blur_toggle.IsChecked.Equals(true) ? 1 : 0;
                monitorUnit.SettingChanged(CommandType.ImageAntiBlurStatus, viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
            }
            // Saves the profile after all commands have been sent and every control has been
            // updated.
            UpdateProfile();
        }
        #endregion
    }
}
