/*
 * Sets up the creator-mode main page of a monitor control tool. It works out the selected monitor
 * model, writes capability flags into the shared static DataCenter, and fills the page's controls
 * and view-model labels from the current profile. UserControl_Loaded runs
 * CurrentSelectedMonitor_Init first. That step writes the model-dependent DataCenter flags and
 * reads the screen-assistance state from the monitor into the profile before the other load steps
 * run. Init_Data turns the profile's numeric CmdValue fields into toggle states, localized labels,
 * images and split color channels, then shows the macro key function stored in the registry.
 * LoadModeProfiles collects the standard profiles, adds any missing mode templates and normalizes
 * each profile's mode value. Several steps write corrected values back into the profile, such as
 * out-of-range screen size or assistance indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.XPath;
using UC_Dynamic;
using GamingMonitor.MutilLanguage;
using GamingMonitor.Interface;
using System.Windows.Media.Effects;
using Newtonsoft.Json.Linq;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using System.IO.Ports;
using System.Security.Principal;
namespace UC_Dynamic
{
    /// <summary>
    /// UC_MainPage_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_MainPage_Creator : UserControl, ITabPage
    {
        /// <summary>
        /// Copies the DataContext's current profile into the page view model and then maps each
        /// setting to the UI. Most settings map one value to one control or label. Values outside
        /// the handled cases usually leave the control or label as it was, apart from the switches
        /// that have a default branch.
        /// </summary>
        private void Init_Data()
        {
            // DataContext must be a PageCtrlViewModel_Creator; any other type makes this cast
            // throw InvalidCastException before anything is updated.
            PageCtrlViewModel_Creator Ctx = (PageCtrlViewModel_Creator)this.DataContext;
            viewModel.CurProfile = Ctx.CurProfile;
            // A toggle pattern used for each on/off setting below: CmdValue 1 checks the toggle
            // only if it is currently false, and 0 unchecks it only if it is currently true. Any
            // other value leaves it untouched. IsEnabled is set to true only when the state
            // actually changes.
            if (viewModel.CurProfile.Image.LowBlueLight.CmdValue == 1)
            {
                // Because of operator precedence this is (!IsChecked) == true, which is true only
                // when IsChecked is false; an indeterminate null state is left alone.
                if (!low_blue_light_value.IsChecked == true)
                {
                    low_blue_light_value.IsEnabled = true;
                    low_blue_light_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Image.LowBlueLight.CmdValue == 0)
            {
                if (low_blue_light_value.IsChecked == true)
                {
                    low_blue_light_value.IsEnabled = true;
                    low_blue_light_value.IsChecked = false;
                }

            }
            if (viewModel.CurProfile.Image.LocalDimming.CmdValue == 1)
            {
                if (!local_dimming_value.IsChecked == true)
                {
                    local_dimming_value.IsEnabled = true;
                    local_dimming_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Image.LocalDimming.CmdValue == 0)
            {
                if (local_dimming_value.IsChecked == true)
                {
                    local_dimming_value.IsEnabled = true;
                    local_dimming_value.IsChecked = false;
                }
            }
            if (viewModel.CurProfile.Image.ZoomIn.CmdValue == 1)
            {
                if (!zoom_in_value.IsChecked == true)
                {
                    zoom_in_value.IsEnabled = true;
                    zoom_in_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Image.ZoomIn.CmdValue == 0)
            {
                if (zoom_in_value.IsChecked == true)
                {
                    zoom_in_value.IsEnabled = true;
                    zoom_in_value.IsChecked = false;
                }
            }

            // Adaptive sync follows the profile only on models that CurrentSelectedMonitor_Init
            // marked as supporting it.
            if (DataCenter.IsAdaptiveSyncSupport_Creator==true)
            {
                if (viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue == 1)
                {
                    if (!adaptive_sync_value.IsChecked == true)
                    {
                        adaptive_sync_value.IsEnabled = true;
                        adaptive_sync_value.IsChecked = true;
                    }
                }
                else if (viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue == 0)
                {
                    if (adaptive_sync_value.IsChecked == true)
                    {
                        adaptive_sync_value.IsEnabled = true;
                        adaptive_sync_value.IsChecked = false;
                    }
                }
            }
            else
            {
                // On unsupported models the toggle is forced off, whatever the profile holds.
                adaptive_sync_value.IsChecked = false;
            }
            if (viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 1)
            {
                if (!refresh_rate_value.IsChecked == true)
                {
                    refresh_rate_value.IsEnabled = true;
                    refresh_rate_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 0)
            {
                if (refresh_rate_value.IsChecked == true)
                {
                    refresh_rate_value.IsEnabled = true;
                    refresh_rate_value.IsChecked = false;
                }
            }
            // Anti motion blur follows the profile value here even though
            // iSSupportAntiMotionBlur_Creator is set per model elsewhere; this method does not
            // read that flag.
            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
            {
                if (!anti_motion_blur_value.IsChecked == true)
                {
                    anti_motion_blur_value.IsEnabled = true;
                    anti_motion_blur_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
            {
                if (anti_motion_blur_value.IsChecked == true)
                {
                    anti_motion_blur_value.IsEnabled = true;
                    anti_motion_blur_value.IsChecked =false;
                }
            }
            // Indexes 0 to 5 map to fixed Kelvin labels and 6 to the localized customization text.
            // Any other value falls back to "7500K", the same label as index 3.
            switch (viewModel.CurProfile.Image.ColorTemperauter.CmdValue)
            {
                case 0:
                    viewModel.ColorTemperatureName = "5000K";
                    break;
                case 1:
                    viewModel.ColorTemperatureName = "5500K";
                    break;
                case 2:
                    viewModel.ColorTemperatureName = "6500K";
                    break;
                case 3:
                    viewModel.ColorTemperatureName = "7500K";
                    break;
                case 4:
                    viewModel.ColorTemperatureName = "9300K";
                    break;
                case 5:
                    viewModel.ColorTemperatureName = "10000K";
                    break;
                case 6:
                    viewModel.ColorTemperatureName = (string)FindResource("T_OSD_Customization");
                    break;
                default:
                    viewModel.ColorTemperatureName = "7500K";
                    break;
            }
            // Unknown gamma indexes fall back to "2.2", the same label as index 2.
            switch (viewModel.CurProfile.Image.Gamma.CmdValue)
            {
                case 0:
                    viewModel.GammaName = "1.8";
                    break;
                case 1:
                    viewModel.GammaName = "2.0";
                    break;
                case 2:
                    viewModel.GammaName = "2.2";
                    break;
                case 3:
                    viewModel.GammaName = "2.4";
                    break;
                case 4:
                    viewModel.GammaName = "2.6";
                    break;
                default:
                    viewModel.GammaName = "2.2";
                    break;
            }

            // This switch has no default, so an index outside 0 to 2 keeps the previous
            // ResponseTimeName.
            switch (viewModel.CurProfile.Gaming.ResponseTime.CmdValue)
            {
                case 0:
                    viewModel.ResponseTimeName = (string)FindResource("T_OSD_Normal");
                    break;
                case 1:
                    viewModel.ResponseTimeName = (string)FindResource("T_OSD_Fast"); ;
                    break;
                case 2:
                    viewModel.ResponseTimeName = (string)FindResource("T_OSD_Fastest");
                    break;                    
            }
            // 50050050 is the packed form of three channels that are all 50 (see the unpacking
            // further down). The label reads Standard only when all six RGB and CMY channels are
            // 50; any other value in either field gives Customization.
            if (viewModel.CurProfile.Image.Saturation_RGB.CmdValue == 50050050 && viewModel.CurProfile.Image.Saturation_CMY.CmdValue == 50050050)
            {
                viewModel.Saturation_mode = (string)FindResource("T_OSD_Standard");
            }
            else
            {
                viewModel.Saturation_mode = (string)FindResource("T_OSD_Customization");
            }

            if (viewModel.CurProfile.Image.Hue_RGB.CmdValue == 50050050 && viewModel.CurProfile.Image.Hue_CMY.CmdValue == 50050050)
            {
                viewModel.Hue_mode = (string)FindResource("T_OSD_Standard");
            }
            else
            {
                viewModel.Hue_mode = (string)FindResource("T_OSD_Customization");
            }
            // Refreshes ScreenSizeList and AspectRatioList for the model before one of them is
            // indexed below.
            viewModel.UpdateUI_ScreenSize();
            // Exceptions are swallowed, so an empty list or a negative index (both throw on the
            // lookup) simply leaves ScreenSizeName unchanged.
            try
            {
                // The screen-size command flag decides which list the stored index refers to:
                // screen sizes when supported, aspect ratios otherwise.
                if (DataCenter.IsScreenSizeCmdSupport == true)
                {
                    // An index past the end of the list is reset to 0 and written back into the
                    // profile. For example, an index of 5 with a 3-item list becomes 0 and picks
                    // the first entry.
                    if (viewModel.CurProfile.Image.ScreenSize.CmdValue >= viewModel.ScreenSizeList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    viewModel.ScreenSizeName = viewModel.ScreenSizeList[viewModel.CurProfile.Image.ScreenSize.CmdValue];
                }
                else
                {
                    if (viewModel.CurProfile.Image.ScreenSize.CmdValue >= viewModel.AspectRatioList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    viewModel.ScreenSizeName = viewModel.AspectRatioList[viewModel.CurProfile.Image.ScreenSize.CmdValue];
                }
            }
            catch { }
            // Night vision values 0 to 4 each pick a localized label. Any other value keeps the
            // previous NightVisionName.
            if (viewModel.CurProfile.Gaming.Nightvision.CmdValue == 0)
            {
                viewModel.NightVisionName = (string)FindResource("T_OSD_OFF");
            }
            else if (viewModel.CurProfile.Gaming.Nightvision.CmdValue == 1)
            {
                viewModel.NightVisionName = (string)FindResource("T_OSD_Normal");
            }
            else if (viewModel.CurProfile.Gaming.Nightvision.CmdValue == 2)
            {
                viewModel.NightVisionName = (string)FindResource("T_OSD_Strong");
            }
            else if (viewModel.CurProfile.Gaming.Nightvision.CmdValue == 3)
            {
                viewModel.NightVisionName = (string)FindResource("T_OSD_Strongest");
            }
            else if (viewModel.CurProfile.Gaming.Nightvision.CmdValue == 4)
            {
                viewModel.NightVisionName = (string)FindResource("T_OSD_AI");
            }
            // No default case: an enhancement level outside 0 to 4 keeps the previous
            // ImageEnhancementName.
            switch (viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue)
            {
                case 0:
                    viewModel.ImageEnhancementName = (string)FindResource("T_OSD_OFF");
                    break;
                case 1:
                    viewModel.ImageEnhancementName = (string)FindResource("T_OSD_Weak");
                    break;
                case 2:
                    viewModel.ImageEnhancementName = (string)FindResource("T_OSD_Medium");
                    break;
                case 3:
                    viewModel.ImageEnhancementName = (string)FindResource("T_OSD_Strong");
                    break;
                case 4:
                    viewModel.ImageEnhancementName = (string)FindResource("T_OSD_Strongest");
                    break;
            }
            // Both parts start at 0, so a timer index outside 1 to 4 displays "00:00".
            int minTime = 0, sectime = 0;
            // Only the minute/second pair of the selected timer slot (1 to 4) is shown on the
            // page.
            switch (viewModel.CurProfile.Gaming.GameTimerSelectedIndex) {
                case 1:
                    minTime = viewModel.CurProfile.Gaming.GameMinTime1;
                    sectime = viewModel.CurProfile.Gaming.GameSecTime1;
                    break;
                case 2:
                    minTime = viewModel.CurProfile.Gaming.GameMinTime2;
                    sectime = viewModel.CurProfile.Gaming.GameSecTime2;
                    break;
                case 3:
                    minTime = viewModel.CurProfile.Gaming.GameMinTime3;
                    sectime = viewModel.CurProfile.Gaming.GameSecTime3;
                    break;
                case 4:
                    minTime = viewModel.CurProfile.Gaming.GameMinTime4;
                    sectime = viewModel.CurProfile.Gaming.GameSecTime4;
                    break;
            }
            // Each part is zero-padded to at least two digits. For example, minTime 5 and sectime
            // 7 give "05:07", and 125 minutes stays "125".
            viewModel.AlarmClock_Value = string.Format("{0:00}:{1:00}", minTime, sectime);
            // Only the value 1 turns the timer toggle on; every other value turns it off.
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
                alarm_clock_start_toggle.IsChecked = true;
            else
                alarm_clock_start_toggle.IsChecked = false;

            // Assistance values 1 and 2 share the first image, 3 and 4 share the second, and 5 to
            // 12 map one-to-one to images 3 to 10.
            switch (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue)
            {
                case 1:
                case 2:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_1");
                    break;
                case 3:
                case 4:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_2");
                    break;
                case 5:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_3");
                    break;
                case 6:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_4");
                    break;
                case 7:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_5");
                    break;
                case 8:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_6");
                    break;
                case 9:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_7");
                    break;
                case 10:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_8");
                    break;
                case 11:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_9");
                    break;
                case 12:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_10");
                    break;
                // Any unhandled value, including the 0 that CurrentSelectedMonitor_Init stores
                // when the monitor reports nothing, shows the first image and is rewritten to 1.
                // The enable flag is read separately below, so the toggle still follows
                // CreatorScreenAssistanceEnable.
                default:
                    assistance_img.Source = (ImageSource)FindResource("PNG_GMOSD_img_main_creatorassistance_black_1");
                    viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 1;
                    break;
            }
            // Only 0 leaves the assistance toggle off; any nonzero value turns it on.
            if (viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 0)
                assistance_start_toggle.IsChecked = false;
            else
                assistance_start_toggle.IsChecked = true;
            
            // Each of the four hotkey directions has a white and a red image stacked together.
            // Value 0 shows the white one, and any other value shows the red one, so exactly one
            // of each pair is visible.
            if (viewModel.CurProfile.Global.FiveWayHotkeyUp.CmdValue == 0)
            {
                //上
                image_MainPage_Up_White.Visibility = Visibility.Visible;
                image_MainPage_Up_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                //上
                image_MainPage_Up_White.Visibility = Visibility.Hidden;
                image_MainPage_Up_Red.Visibility = Visibility.Visible;
            }

            if (viewModel.CurProfile.Global.FiveWayHotkeyLeft.CmdValue == 0)
            {
                image_MainPage_Left_White.Visibility = Visibility.Visible;
                image_MainPage_Left_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Left_White.Visibility = Visibility.Hidden;
                image_MainPage_Left_Red.Visibility = Visibility.Visible;
            }
            if (viewModel.CurProfile.Global.FiveWayHotkeyDown.CmdValue == 0)
            {
                image_MainPage_Down_White.Visibility = Visibility.Visible;
                image_MainPage_Down_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Down_White.Visibility = Visibility.Hidden;
                image_MainPage_Down_Red.Visibility = Visibility.Visible;
            }
            if (viewModel.CurProfile.Global.FiveWayHotkeyRight.CmdValue == 0)
            {
                image_MainPage_Right_White.Visibility = Visibility.Visible;
                image_MainPage_Right_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Right_White.Visibility = Visibility.Hidden;
                image_MainPage_Right_Red.Visibility = Visibility.Visible;
            }

            // Transparency indexes 0 to 5 map to percentages 100, 80, 60, 40, 20 and 10. Any other
            // index keeps the previous TransparencyValue.
            switch (viewModel.CurProfile.Global.Transparency.CmdValue)
            {
                case 0:
                    viewModel.TransparencyValue = 100;
                    break;
                case 1:
                    viewModel.TransparencyValue = 80;
                    break;
                case 2:
                    viewModel.TransparencyValue = 60;
                    break;
                case 3:
                    viewModel.TransparencyValue =  40;
                    break;
                case 4:
                    viewModel.TransparencyValue = 20;
                    break;
                case 5:
                    viewModel.TransparencyValue =  10;
                    break;                
            }

            // Each packed field holds three 3-digit channels as first*1000000 + second*1000 +
            // third. For example, 50050050 gives 50050050/1000000 = 50.05, truncated to 50, then
            // (50050050/1000) % 1000 = 50.05, truncated to 50, and 50050050 % 1000 = 50. The
            // division is done in double and truncated by the int cast.
            viewModel.SaturationColor.Color_R = (int)(viewModel.CurProfile.Image.Saturation_RGB.CmdValue / (Math.Pow(1000, 2)));
            viewModel.SaturationColor.Color_G = (int)(viewModel.CurProfile.Image.Saturation_RGB.CmdValue / Math.Pow(1000, 1) % 1000);
            viewModel.SaturationColor.Color_B = viewModel.CurProfile.Image.Saturation_RGB.CmdValue % 1000;

            // The CMY field uses the same packing: C is the millions part, M the thousands part
            // and Y the last three digits.
            viewModel.SaturationColor.Color_C = (int)(viewModel.CurProfile.Image.Saturation_CMY.CmdValue / (Math.Pow(1000, 2)));
            viewModel.SaturationColor.Color_M = (int)(viewModel.CurProfile.Image.Saturation_CMY.CmdValue / Math.Pow(1000, 1) % 1000);
            viewModel.SaturationColor.Color_Y = viewModel.CurProfile.Image.Saturation_CMY.CmdValue % 1000;

            // Hue uses the same three-digit packing as saturation, so 50050050 again gives 50 in
            // each channel.
            viewModel.HueColor.Color_R = (int)(viewModel.CurProfile.Image.Hue_RGB.CmdValue / (Math.Pow(1000, 2)));
            viewModel.HueColor.Color_G = (int)(viewModel.CurProfile.Image.Hue_RGB.CmdValue / Math.Pow(1000, 1) % 1000);
            viewModel.HueColor.Color_B = viewModel.CurProfile.Image.Hue_RGB.CmdValue % 1000;

            viewModel.HueColor.Color_C = (int)(viewModel.CurProfile.Image.Hue_CMY.CmdValue / (Math.Pow(1000, 2)));
            viewModel.HueColor.Color_M = (int)(viewModel.CurProfile.Image.Hue_CMY.CmdValue / Math.Pow(1000, 1) % 1000);
            viewModel.HueColor.Color_Y = viewModel.CurProfile.Image.Hue_CMY.CmdValue % 1000;
            
            // The OSD timeout is shown as the raw number, with no unit or lookup.
            viewModel.OSDTimeOut_Value = viewModel.CurProfile.Global.OSDTimerOut.CmdValue.ToString();
            // The app-link button appears only when the profile links more than one app and the
            // creator mode selection equals 9.
            if ((viewModel.CurProfile.LinkAppList.Count > 1) && DataCenter.UserSelectMode_Creator == 9)
            {
                Btn_AppLink.Visibility = Visibility.Visible;
            }
            else
            {
                Btn_AppLink.Visibility = Visibility.Hidden;
            }
            // The app-link viewer starts hidden every time the page data is loaded, whatever its
            // earlier state was.
            ApplinkViewer.Visibility = Visibility.Hidden;
            // The macro key text is refreshed last, after the profile fields have been mapped.
            LoadMacroKeyStatus();
        }

        /// <summary>
        /// Reads the macro key function stored for the current model in the registry and shows its
        /// localized description in MacroKeyMessage.
        /// </summary>
        private void LoadMacroKeyStatus() {
            try
            {
                var model = viewModel.GetCurentModel();
                string _model = model.ToString();
                // The registry key path is built from the model enum name, so each model keeps its
                // own SelectedFunction value.
                string _strMacroKeyMode = CRegistry.GetKeyValue("\\MicroKey\\" + _model.ToString(), "SelectedFunction");
                // Values are compared as strings "0" to "12"; the text is not parsed as a number.
                switch (_strMacroKeyMode)
                {
                    case "0":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroForeground_DC");
                        break;
                    case "1":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroSwitchSplitWindow");
                        break;
                    case "2":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroSplitAction");
                        break;
                    case "3":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroProfile");
                        break;
                    case "4":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroProfileSwitch");
                        break;
                    case "5":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroNightVision");
                        break;
                    case "6":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroCrosshair");
                        break;
                    case "7":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroBrightness");
                        break;
                    case "8":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroPIP");
                        break;
                    case "9":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroPBP");
                        break;
                    case "10":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroInputSource");
                        break;
                    case "11":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroAmbientLight");
                        break;
                    case "12":
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroSmartProfile");
                        break;
                    // Any unrecognized value, including a null return, shows the same text as "0".
                    // An exception anywhere in the method is swallowed and leaves the previous
                    // message text.
                    default:
                        MacroKeyMessage.Text = (string)FindResource("T_OSD_MicroForeground_DC");
                        break;
                };
            }
            catch { }
        }

        /// <summary>
        /// Fills ModeProfiles with one profile per mode type, creating template profiles for modes
        /// the editor does not supply.
        /// </summary>
        private void LoadModeProfiles()
        {
            // The editor's saved standard profiles are the starting point; null means none are
            // available.
            ModeProfiles = editor.GetStandardProfiles();

            // Icon positions are loaded on a best-effort basis; a failure here does not stop the
            // profile setup.
            try
            {
                viewModel.OnLoadIconPos(editor.GetModelPosData(viewModel.GetCurentModel()));
            }
            catch
            {
            }

            // With no saved profiles, the list is built from scratch: the current profile first,
            // then templates for FPS, Racing, RTS, RPG, Reader, Cinema, Designer and HDR in that
            // order, each named with the localized Standard string. ClearHDRStatus and
            // ReSetProfileMode run only in the other branch.
            if (ModeProfiles == null)
            {
                string ResourceString = LanguageProvider.FindString(LanguageProvider.ResourceType.Standard);
                ModeProfiles = new List<ProfileInfo>();
                ModeProfiles.Add(viewModel.CurProfile);
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Racing, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RTS, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RPG, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Reader, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Cinema, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Designer, ResourceString,viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.HDR, ResourceString,viewModel.GetCurentModel()));
            }
            else
            {
                // For saved profiles, every ModeType value without a matching profile gets a
                // template, so each such type ends up with at least one entry.
                foreach (PageFactory.ModeType type in Enum.GetValues(typeof(PageFactory.ModeType)))
                {
                    if (ModeProfiles.Find(n => n.Type == type) == null)
                    {
                        // Enum members whose name contains "ModeName" are skipped and never get a
                        // template.
                        if (type.ToString().IndexOf("ModeName") == -1)
                        {
                            // Templates added here are named after the current profile's file
                            // name, not the localized Standard string.
                            string Name = viewModel.CurProfile.FileName;
                            ModeProfiles.Add(PageFactory.GetModeTemplate(type, Name,viewModel.GetCurentModel()));
                        }
                    }

                }
                // Every profile in the list, both loaded and newly added, is passed through
                // ClearHDRStatus and ReSetProfileMode.
                foreach (var Info in ModeProfiles)
                {
                    //Mode 與 Info 不匹配
                    viewModel.ClearHDRStatus(Info);
                    ReSetProfileMode(Info);
                }
            }
        }

        /// <summary>
        /// Sets the mode command value from the profile's Type, changing the object in place.
        /// Gaming types (User, FPS, Racing, RTS, RPG) set Gaming.Mode to 0 to 4. Reader, Cinema,
        /// Designer and HDR set Perfessional.Mode to 1 to 4. Any other type is left unchanged, and
        /// the mode field of the other group is never touched.
        /// </summary>
        private static void ReSetProfileMode(ProfileInfo data)
        {
            //非標準模式，將其模式移除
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
        /// CurrentSelectedMonitor_Init runs first, so the DataCenter flags and the
        /// screen-assistance value it writes are already in place when the later calls run.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CurrentSelectedMonitor_Init();
            Init_Load();
            RunGamingOSDMacroKey();
            CheckHDR();
        }
        /// <summary>
        /// Sets model-dependent capability flags in the static DataCenter and reads the
        /// screen-assistance state from the monitor.
        /// </summary>
        private void CurrentSelectedMonitor_Init()
        {
            // The model is looked up by the selected monitor index and stored globally before the
            // switches below read it.
            DataCenter.PelravelCurrentModelName = (MonitorControlLibrary.MonitorFactory.ModelType)devCoordinator.GetSelectedModel(DataCenter.PelravelCurrentSelectedIndex);

            // Smart brightness, smart profile and their two OSD buttons are enabled only for
            // MDG321QV and MDG332QPVF. For every other model they are hidden and the flags are
            // cleared.
            if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.MDG321QV || DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.MDG332QPVF)
            {
                DataCenter.iSSupportSmartBrightness_Creator = true;
                DataCenter.iSSupportSmartProfile_Creator = true;
                DataCenter.UC_MainPage_OSD_Creator.UserRecBtn.Visibility = Visibility.Visible;
                DataCenter.UC_MainPage_OSD_Creator.AmbientLightBtn.Visibility = Visibility.Visible;
            }
            else
            {
                DataCenter.iSSupportSmartBrightness_Creator = false;
                DataCenter.iSSupportSmartProfile_Creator =false;
                DataCenter.UC_MainPage_OSD_Creator.UserRecBtn.Visibility = Visibility.Hidden;
                DataCenter.UC_MainPage_OSD_Creator.AmbientLightBtn.Visibility = Visibility.Hidden;
            }
            // This switch sets night vision and latency-free support. The first group clears only
            // night vision and leaves IsLatencyFreeSupport_Creator as it was. The later switch on
            // GetCurentModel writes IsNightvisionSupport_Creator again, so the night vision value
            // this method leaves behind comes from that later switch.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorControlLibrary.MonitorFactory.ModelType.MD271PW:
                case MonitorControlLibrary.MonitorFactory.ModelType.MDG27TQSP:
                case MonitorControlLibrary.MonitorFactory.ModelType.MD241P:
                case MonitorControlLibrary.MonitorFactory.ModelType.MD271P:
                case MonitorControlLibrary.MonitorFactory.ModelType.MD241PHSW:
                    DataCenter.IsNightvisionSupport_Creator = false;
                    break;
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG27CQ:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRx:
                case MonitorControlLibrary.MonitorFactory.ModelType.PRO_MP251P:
                case MonitorControlLibrary.MonitorFactory.ModelType.MP241PV:
                case MonitorControlLibrary.MonitorFactory.ModelType.Crosshair_PG279Q:
                case MonitorControlLibrary.MonitorFactory.ModelType.Crosshair_32C1Q:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_S1:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_Multi:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_Ultra_S1:
                case MonitorControlLibrary.MonitorFactory.ModelType.MDEOXP31T:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_Ultra_Multi:
                    DataCenter.IsNightvisionSupport_Creator = true;
                    DataCenter.IsLatencyFreeSupport_Creator = false;
                    break;
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG321URX_QD:
                    DataCenter.IsLatencyFreeSupport_Creator = true;
                    DataCenter.IsNightvisionSupport_Creator = true;
                    break;
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQRV:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQRV_DP:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_W:
                case MonitorControlLibrary.MonitorFactory.ModelType.Crosshair_49C90Q:
                    DataCenter.IsLatencyFreeSupport_Creator = true;
                    DataCenter.IsNightvisionSupport_Creator = true;
                    break;
                default:
                    DataCenter.IsLatencyFreeSupport_Creator = false;
                    DataCenter.IsNightvisionSupport_Creator = false;
                    break;
            }

            // Adaptive sync is supported only on the two Optix MPG27CV1 models; Init_Data forces
            // its toggle off elsewhere.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorControlLibrary.MonitorFactory.ModelType.Optix_MPG27CV1QP:
                case MonitorControlLibrary.MonitorFactory.ModelType.Optix_MPG27CV1QS:
                    DataCenter.IsAdaptiveSyncSupport_Creator = true;
                    break;
                default:
                    DataCenter.IsAdaptiveSyncSupport_Creator = false;
                    break;
            }

            // This second night vision decision is based on viewModel.GetCurentModel() and always
            // runs after the first one, so it decides the final flag value.
            switch (viewModel.GetCurentModel())
            {
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG321URX_QD:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG321URX:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQRV:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR_S1:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQRV_DP:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG274QRF_QD_W:
                case MonitorControlLibrary.MonitorFactory.ModelType.MPG271QRX:
                case MonitorControlLibrary.MonitorFactory.ModelType.MAG281URF:
                case MonitorControlLibrary.MonitorFactory.ModelType.Optix_MPG27CV1QP:
                case MonitorControlLibrary.MonitorFactory.ModelType.Optix_MPG27CV1QS:
                case MonitorControlLibrary.MonitorFactory.ModelType.MEG321UP:
                    DataCenter.IsNightvisionSupport_Creator = true;
                    break;
                default:
                    DataCenter.IsNightvisionSupport_Creator = false;
                    break;
            }

            // The button array holds at least one slot more than the number of standard profiles
            // (BuildStackButtons makes room for the custom ones).
            StackButtonArraySize = DataCenter.StandardNumber_Creator + 1;
            // ZeroLatencyPanel is true only for MPG341CQR and MPG341CQR_S1.
            if (viewModel.GetCurentModel() == MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR
                    || viewModel.GetCurentModel() == MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR_S1
                 )
                DataCenter.ZeroLatencyPanel = true;
            else
                DataCenter.ZeroLatencyPanel = false;
        
            // Only PRO_MP271QP supports anti motion blur; the explicit PRO_MP271QP_V1 case gives
            // the same result as the default.
            switch (viewModel.GetCurentModel())
            {
                case MonitorControlLibrary.MonitorFactory.ModelType.PRO_MP271QP:
                    DataCenter.iSSupportAntiMotionBlur_Creator = true;
                    break;
                case MonitorControlLibrary.MonitorFactory.ModelType.PRO_MP271QP_V1:
                    DataCenter.iSSupportAntiMotionBlur_Creator = false;
                    break;
                default:
                    DataCenter.iSSupportAntiMotionBlur_Creator = false;
                    break;
            }

            // The screen-assistance value is read from the monitor each time the page loads and
            // replaces what the profile held.
            int flags = 0;
            monitorUnit.GetMonitorStatus(MonitorControlLibrary.CommandType.GetScreenAssistant, DataCenter.PelravelCurrentSelectedIndex, out flags);
            // Negative readings are clamped to 0, which is then treated as assistance off.
            if (flags < 0)
                flags = 0;
            viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = flags;
            // The enable flag and the toggle are derived from the reading: 0 means off, and any
            // positive value means on.
            if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue ==0)
            {
                
                viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                assistance_start_toggle.IsChecked = false;
            }
            else
            {
                viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 1;
                assistance_start_toggle.IsChecked = true;
            }
        }



    }
}
