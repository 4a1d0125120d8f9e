/*
 * Event handlers and helpers for a creator-mode settings panel: they turn checkbox, radio button,
 * slider and key input into profile values on `viewModel.CurProfile` and into commands for the
 * monitor. Some handlers send through `monitorUnit.SettingChanged` with
 * `DataCenter.PelravelCurrentSelectedIndex`. Others build a `CMDs` batch and call
 * `monitorCtrlUnit.SendCMD` with `monitorCtrlUnit.GetMonitorIndex()`. `CheckHDRSignal` reads live
 * monitor state and a registry value, then enables or locks controls for two models;
 * `PIBPBPChangeUI` does the same for picture-in-picture and side-by-side use. Saturation and hue
 * channels are packed three per integer in base `BaseColorValue`, and the packed value is stored
 * on the profile before `UpdateProfile` runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Drawing;
using GamingMonitor;
using GamingMonitor.TabPage;
using MonitorControlLibrary;
using CS_CommonAPI;
using System.Management;
using System.Drawing.Imaging;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using System.Linq.Expressions;
using Newtonsoft.Json;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {
        /// <summary>
        /// Changing the PIP source re-applies PIP only while PIP is switched on; otherwise the
        /// selection just waits for the next `SetPIP` call.
        /// </summary>
        private void PIP_Source_combobox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (pip_start_toggle.IsChecked == true)
            {
                SetPIP();
            }
        }
        /// <summary>
        /// Same rule as the PIP handler: the new PBP source is applied through `SetPBP` only while
        /// the PBP toggle is checked.
        /// </summary>
        private void PBP_Source_combobox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (pbp_start_toggle.IsChecked == true)
            {
                SetPBP();
            }
        }

        /// <summary>
        /// The radio button's `Tag` holds the color index as text. It is stored on the profile and
        /// sent at once, with no check against the previous value, so re-checking the same color
        /// sends it again.
        /// </summary>
        private void Assistance_Color_Checked(object sender, RoutedEventArgs e)
        {
            int color_index = Convert.ToInt32((sender as RadioButton).Tag.ToString());
            viewModel.CurProfile.Gaming.ScreenAssistanceColor.CmdValue = color_index;
            monitorUnit.SettingChanged(CommandType.AssistanceColor, color_index, DataCenter.PelravelCurrentSelectedIndex);

        }
        /// <summary>
        /// Switching the ruler unit remaps the paired assistance values 1↔2 and 3↔4, so the
        /// selected pattern keeps its meaning in the new unit. For example, value 3 with tag "1"
        /// becomes 4. Any other value, or the default case, leaves the pattern unchanged.
        /// </summary>
        private void Assistance_Color_Unit_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // The value before remapping, so the send below only fires when the remap actually
            // changed it.
            int now_index = viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue;
            // `Tag` is an object, so these cases match only when it is the string "0" or "1"; any
            // other tag falls to the default case.
            switch (rb.Tag)
            {
                case "0":
                    viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 0;
                    if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 2)
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 1;
                    }
                    else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 4)
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 3;
                    }
                    break;
                case "1":
                    viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 1;
                    if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1)
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 2;
                    }
                    else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 3)
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 4;
                    }
                    break;
                // An unknown tag forces unit 0 but leaves the pattern value as it is, even if it
                // belongs to the other unit.
                default:
                    viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 0;
                    break;
            }
            // A command is sent only when all three hold: the pattern is 1–4, assistance is
            // enabled (value 1), and the remap changed the value. Other values are stored on the
            // profile silently.
            if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue > 0 && viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue < 5 && viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 1 && now_index != viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue)
            {
                monitorUnit.SettingChanged(CommandType.CreatorScreenAssistance, viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);

            }

        }
        /// <summary>
        /// Returns without setting `e.Handled`, so the wheel event continues to route as usual.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            return;
        }
        private void SaturationPanel_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            SaturationPanel_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Toggles the popup canvas. A canvas that is `Collapsed` rather than `Hidden` goes to the
        /// else branch and becomes `Hidden`, so it then needs a second click to show.
        /// </summary>
        private void Btn_Saturation_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (SaturationPanel_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                SaturationPanel_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                SaturationPanel_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }

        private void HuePanel_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            HuePanel_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Btn_Hue_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (HuePanel_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                HuePanel_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                HuePanel_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// On mouse release, copies the released slider's value from `DataCenter` into the view
        /// model; `Tag` "1"/"2"/"3" selects R, G or B. It then pushes all three channels into
        /// `SaturationColor` and sends the packed value.
        /// </summary>
        private void Slider_Saturation_RGB_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch ((sender as UC_Slider_Style_XY_Fit).Tag)
            {
                case "1":
                    viewModel.Saturation_value_R = DataCenter.Saturation_Slider_R;
                    break;
                case "2":
                    viewModel.Saturation_value_G = DataCenter.Saturation_Slider_G;
                    break;
                case "3":
                    viewModel.Saturation_value_B = DataCenter.Saturation_Slider_B;
                    break;
            }
            // All three channels are copied, not just the changed one, because
            // `SetSatuarationHueColor` packs R, G and B together into one command value.
            viewModel.SaturationColor.Color_R = viewModel.Saturation_value_R;
            viewModel.SaturationColor.Color_G = viewModel.Saturation_value_G;
            viewModel.SaturationColor.Color_B = viewModel.Saturation_value_B;
            SetSatuarationHueColor(CommandType.SaturationRGB, viewModel.SaturationColor);
            //將RGB的值重新計算變成回讀模式
            viewModel.CurProfile.Image.Saturation_RGB.CmdValue = (int)(viewModel.Saturation_value_R * Math.Pow(BaseColorValue, 2) + viewModel.Saturation_value_G * Math.Pow(BaseColorValue, 1) + viewModel.Saturation_value_B);
            UpdateProfile();
        }
        /// <summary>
        /// CMY counterpart of the RGB handler: tags "4"–"6" pick C, M or Y, and the three are
        /// packed as C·b² + M·b + Y.
        /// </summary>
        private void Slider_Saturation_CMY_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch ((sender as UC_Slider_Style_XY_Fit).Tag)
            {
                case "4":
                    viewModel.Saturation_value_C = DataCenter.Saturation_Slider_C;
                    break;
                case "5":
                    viewModel.Saturation_value_M = DataCenter.Saturation_Slider_M;
                    break;
                case "6":
                    viewModel.Saturation_value_Y = DataCenter.Saturation_Slider_Y;
                    break;
            }
            viewModel.SaturationColor.Color_C = viewModel.Saturation_value_C;
            viewModel.SaturationColor.Color_M = viewModel.Saturation_value_M;
            viewModel.SaturationColor.Color_Y = viewModel.Saturation_value_Y;
            SetSatuarationHueColor(CommandType.SaturationCMY, viewModel.SaturationColor);
            //將CMY的值重新計算變成回讀模式
            viewModel.CurProfile.Image.Saturation_CMY.CmdValue = (int)(viewModel.Saturation_value_C * Math.Pow(BaseColorValue, 2) + viewModel.Saturation_value_M * Math.Pow(BaseColorValue, 1) + viewModel.Saturation_value_Y);
            UpdateProfile();
        }
        /// <summary>
        /// Hue version of the RGB handler: tags "7"–"9" pick R, G or B, read from the `DataCenter`
        /// hue sliders into `HueColor`.
        /// </summary>
        private void Slider_Hue_RGB_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch ((sender as UC_Slider_Style_XY_Fit).Tag)
            {
                case "7":
                    viewModel.Hue_value_R = DataCenter.Hue_Slider_R;
                    break;
                case "8":
                    viewModel.Hue_value_G = DataCenter.Hue_Slider_G;
                    break;
                case "9":
                    viewModel.Hue_value_B = DataCenter.Hue_Slider_B;
                    break;
            }
            viewModel.HueColor.Color_R = viewModel.Hue_value_R;
            viewModel.HueColor.Color_G = viewModel.Hue_value_G;
            viewModel.HueColor.Color_B = viewModel.Hue_value_B;
            SetSatuarationHueColor(CommandType.HueRGB, viewModel.HueColor);
            //將RGB的值重新計算變成回讀模式
            viewModel.CurProfile.Image.Hue_RGB.CmdValue = (int)(viewModel.Hue_value_R * Math.Pow(BaseColorValue, 2) + viewModel.Hue_value_G * Math.Pow(BaseColorValue, 1) + viewModel.Hue_value_B);
            UpdateProfile();
        }
        /// <summary>
        /// Hue CMY handler: tags "10"–"12" pick C, M or Y. The packed value is sent as `HueCMY` and
        /// stored on `Hue_CMY`.
        /// </summary>
        private void Slider_Hue_CMY_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch ((sender as UC_Slider_Style_XY_Fit).Tag)
            {
                case "10":
                    viewModel.Hue_value_C = DataCenter.Hue_Slider_C;
                    break;
                case "11":
                    viewModel.Hue_value_M = DataCenter.Hue_Slider_M;
                    break;
                case "12":
                    viewModel.Hue_value_Y = DataCenter.Hue_Slider_Y;
                    break;
            }
            viewModel.HueColor.Color_C = viewModel.Hue_value_C;
            viewModel.HueColor.Color_M = viewModel.Hue_value_M;
            viewModel.HueColor.Color_Y = viewModel.Hue_value_Y;
            SetSatuarationHueColor(CommandType.HueCMY, viewModel.HueColor);
            //將CMY的值重新計算變成回讀模式
            viewModel.CurProfile.Image.Hue_CMY.CmdValue = (int)(viewModel.Hue_value_C * Math.Pow(BaseColorValue, 2) + viewModel.Hue_value_M * Math.Pow(BaseColorValue, 1) + viewModel.Hue_value_Y);
            UpdateProfile();
        }
        /// <summary>
        /// Shows the adaptive-sync name for the current model from the main page's dictionary.
        /// Models missing from the dictionary show the literal "Adaptive Sync".
        /// </summary>
        private void UpdateUI_FreeSync()
        {
            MonitorFactory.ModelType nowModel = (MonitorFactory.ModelType)devCoordinator.GetCurrentModel();
            if (DataCenter.UC_MainPage_Creator.viewModel.freesyncNameDictionary.ContainsKey(nowModel))
            {
                Mode_FreeSyncText.Text = DataCenter.UC_MainPage_Creator.viewModel.freesyncNameDictionary[nowModel];
            }
            else
            {
                Mode_FreeSyncText.Text = "Adaptive Sync";
            }
        }
        /// <summary>
        /// Packs both the RGB and CMY triples of `color`, then uses only the one that matches
        /// `type`. The command is sent, and the profile updated, only when the packed value differs
        /// from the one already on the profile, so repeated identical releases send nothing.
        /// </summary>
        public void SetSatuarationHueColor(CommandType type, Saturation_Hue_Color color)
        {
            // The `(int)` cast truncates the double from `Math.Pow`. Channels must stay below
            // `BaseColorValue` for the three digits to remain separable.
            int RGB_result = (int)(color.Color_R * Math.Pow(BaseColorValue, 2) + color.Color_G * Math.Pow(BaseColorValue, 1) + color.Color_B * Math.Pow(BaseColorValue, 0));
            int CMY_result = (int)(color.Color_C * Math.Pow(BaseColorValue, 2) + color.Color_M * Math.Pow(BaseColorValue, 1) + color.Color_Y * Math.Pow(BaseColorValue, 0));

            CMDs cmds = new CMDs();

            switch (type)
            {
                case MonitorControlLibrary.CommandType.SaturationRGB:

                    if (viewModel.CurProfile.Image.Saturation_RGB.CmdValue != RGB_result)
                    {
                        viewModel.CurProfile.Image.Saturation_RGB.CmdValue = RGB_result;
                        cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.SaturationRGB, CmdValue = RGB_result });
                        monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    }
                    break;
                case MonitorControlLibrary.CommandType.SaturationCMY:

                    if (viewModel.CurProfile.Image.Saturation_CMY.CmdValue != CMY_result)
                    {
                        viewModel.CurProfile.Image.Saturation_CMY.CmdValue = CMY_result;
                        cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.SaturationCMY, CmdValue = CMY_result });
                        monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    }

                    break;
                case MonitorControlLibrary.CommandType.HueRGB:

                    if (viewModel.CurProfile.Image.Hue_RGB.CmdValue != RGB_result)
                    {
                        viewModel.CurProfile.Image.Hue_RGB.CmdValue = RGB_result;
                        cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.HueRGB, CmdValue = RGB_result });
                        monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    }

                    break;
                case MonitorControlLibrary.CommandType.HueCMY:

                    if (viewModel.CurProfile.Image.Hue_CMY.CmdValue != CMY_result)
                    {
                        viewModel.CurProfile.Image.Hue_CMY.CmdValue = CMY_result;
                        cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.HueCMY, CmdValue = CMY_result });
                        monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    }

                    break;
                // Any other command type is ignored: nothing is stored and nothing is sent.
                default:
                    break;
            }

        }
        /// <summary>
        /// The button's `Tag` holds the zoom location index. It is stored and sent first; then, for
        /// model 39 only, with zoom already on, the zoom-on command is sent again after a 100 ms
        /// wait.
        /// </summary>
        private void ZoomIn_Location_Checked(object sender, RoutedEventArgs e)
        {
            int location_index = Convert.ToInt32((sender as RadioButton).Tag);
            viewModel.CurProfile.Image.ZoomInLocation.CmdValue = location_index;
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.ZoomInLocation, CmdValue = location_index });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());

            
            if (viewModel.CurProfile.Image.ZoomIn.CmdValue == 1 && devCoordinator.GetCurrentModel() == 39)
            {
                // `Thread.Sleep` blocks the calling thread, which is the UI thread in this event
                // handler, for 100 ms before the resend.
                Thread.Sleep(100);
                viewModel.CurProfile.Image.ZoomIn.CmdValue = 1;
                cmds = new CMDs();
                cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.ZoomIn, CmdValue = viewModel.CurProfile.Image.ZoomIn.CmdValue });
                monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            }
            // After saving, `CheckHDRSignal` re-reads monitor state and re-applies the control
            // locks for the supported models.
            UpdateProfile();
            CheckHDRSignal();
        }
        private void Btn_ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if (ZoomIn_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                ZoomIn_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                ZoomIn_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }
        private void ZoomIn_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {

            ZoomIn_Setting_Canvas.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Builds one batch from the profile's HDR status, mode and refresh-rate commands. The
        /// profile's own `BaseCmd` objects go into the list, not new ones, and the batch is handed
        /// to the controller's status check.
        /// </summary>
        public void CheckMonitorStatus()
        {
            CMDs cmds = new CMDs();
            List<BaseCmd> goalCmds = new List<BaseCmd>();
            goalCmds.Add(viewModel.CurProfile.HDRStatus);
            goalCmds.Add(viewModel.CurProfile.Perfessional.Mode);
            goalCmds.Add(viewModel.CurProfile.RefreshRateHz);
            cmds.SetCMDs(goalCmds);
            monitorCtrlUnit.CheckMonitorStatus(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Only the two listed models react. Opening PIP/PBP locks response time, switches off
        /// anti-motion blur (when supported) and adaptive sync, and changes the "1:1" screen-size
        /// entry. Closing reverses the locks and re-enables "1:1".
        /// </summary>
        private void PIBPBPChangeUI(bool IsOpen,string PIPPBPMode)
        {
            MonitorFactory.ModelType nowModel = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel(); 
            switch (nowModel)
            {
                case MonitorFactory.ModelType.Model_PD2700QC:
                case MonitorFactory.ModelType.Model_PD3220U:
                    if (IsOpen)
                    {
                        Image_resp_time_Disable.Visibility = Visibility.Visible;
                        resp_time_combobox.IsEnabled = false;
                        if (DataCenter.iSSupportAntiMotionBlur_Creator)
                        {
                            anti_motion_blur_toggle.IsChecked = false;
                            // Anti-motion blur is sent as 0 only when the model supports it; the
                            // toggle is unchecked in the same branch.
                            DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.AntiMotionBlur, 0);
                        }
                        adaptive_sync_toggle.IsChecked = false;
                        DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.OverDrive, 0);
                        if (PIPPBPMode.Equals("PIP"))
                        {
                            // The "1:1" entry is replaced rather than edited: the first match is
                            // removed and a new model is appended, so after each call the entry
                            // sits at the end of `ScreenSizeList`.
                            ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                            // In PIP mode "1:1" is listed but disabled; in PBP mode the
                            // screen-size control is covered by the disable image while the entry
                            // itself stays enabled.
                            ScreenSizeList.Add(new ScreenSizeModel() { CmdValue = 3, ScreenSize = "1:1", IsEnabled = false });
                        }
                        else
                        {
                            Image_ScreenSize_Disable.Visibility = Visibility.Visible;
                            ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                            ScreenSizeList.Add(new ScreenSizeModel() { CmdValue = 3, ScreenSize = "1:1", IsEnabled = true });
                        }
                    }
                    else
                    {
                        Image_resp_time_Disable.Visibility = Visibility.Hidden;
                        resp_time_combobox.IsEnabled = true;
                        Image_ScreenSize_Disable.Visibility = Visibility.Hidden;
                        ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                        ScreenSizeList.Add(new ScreenSizeModel() { CmdValue = 3, ScreenSize = "1:1", IsEnabled = true });
                    }
                    break;
                default:
                    break;
            }
        }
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
        /// The timer index comes from the ComboBox's `Tag`, not from its selected item. The clock
        /// display is refreshed, and the alarm is restarted only when the game timer is enabled
        /// (value 1), before the profile is saved.
        /// </summary>
        private void GameTimer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            viewModel.SetGameTimer(Convert.ToInt32(comboBox.Tag.ToString()));
            UpdateUI_AlarmClock();
            if(viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                Alarm_Clock_Start();
            }
            
            UpdateProfile();
        }

        private void UpdateUI_AlarmClock()
        {
            viewModel.CheckMinizeAlarmClock();

        }

        #region Open_OSD之前 檢查螢幕狀態


        /// <summary>
        /// For the two listed models, reads `DCFinalSelect` from the monitor and treats 1 as HDR
        /// on. In that case most image controls are locked and response time is unlocked. Otherwise
        /// the locks are rebuilt from the registry picture mode, refresh rate and live toggle
        /// states. Other models are left untouched.
        /// </summary>
        private void CheckHDRSignal()
        {
            MonitorFactory.ModelType nowModel = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
            switch (nowModel)
            {
                case MonitorFactory.ModelType.Model_PD2700QC:
                case MonitorFactory.ModelType.Model_PD3220U:
                    int nowValue;
                    monitorUnit.GetMonitorStatus(CommandType.DCFinalSelect, DataCenter.PelravelCurrentSelectedIndex, out nowValue);
                    // HDR Mode On
                    if (nowValue.Equals(1))
                    {
                        // HDR on: brightness, contrast, gray level, color, gamma, low blue light,
                        // local dimming, all saturation/hue sliders and the PIP/PBP tab are
                        // disabled. Response time is re-enabled, and zoom and anti-motion blur
                        // toggles are unchecked.
                        viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                        anti_motion_blur_toggle.IsEnabled = false;
                        Slider_Brightness.IsEnabled = false;
                        Slider_Contrast.IsEnabled = false;
                        Slider_GrayLevel.IsEnabled = false;
                        Image_Color_Disable.Visibility = Visibility.Visible;
                        viewModel.CurProfile.Image.ColorTemperauter.Enabled = false;
                        ZoomIn_toggle.IsEnabled = false;
                        viewModel.CurProfile.Image.ZoomIn.Enabled = false;
                        Image_Gamma_Disable.Visibility = Visibility.Visible;
                        viewModel.CurProfile.Image.Gamma.Enabled = false;
                        LowBlueLight_toggle.IsEnabled = false;
                        viewModel.CurProfile.Image.LowBlueLight.Enabled = false;
                        LocalDimming_toggle.IsEnabled = false;
                        viewModel.CurProfile.Image.LocalDimming.Enabled = false;
                        Enabled_All_RGBCMY("Saturation", false);
                        Enabled_All_RGBCMY("Hue", false);
                        tab_pip_pbp.IsEnabled = false;
                        resp_time_combobox.IsEnabled = true;
                        viewModel.CurProfile.Gaming.ResponseTime.Enabled = true;
                        Image_resp_time_Disable.Visibility = Visibility.Hidden;
                        anti_motion_blur_toggle.IsChecked = false;
                        ZoomIn_toggle.IsChecked = false;
                    }
                    // HDR Mode Off
                    else
                    {
                        // The picture mode is read from the registry. A missing key reads as "",
                        // which TryParse turns into 0, a mode with no locks.
                        int.TryParse(CRegistry.GetKeyValue(CRegistry.RegProduct, "Creator_Standard"), out int WhichMode);
                        // HDR off starts by enabling the shared controls. The mode-specific blocks
                        // below run afterwards and may disable some of them again, so their order
                        // must be kept.
                        tab_pip_pbp.IsEnabled = true;
                        viewModel.CurProfile.Image.ColorTemperauter.Enabled = true;
                        Enabled_All_RGBCMY("Saturation", true);
                        Enabled_All_RGBCMY("Hue", true);
                        // Low blue light and local dimming toggles are set from live monitor
                        // readings, so any nonzero reading shows as checked.
                        monitorUnit.GetMonitorStatus(CommandType.LowLightMode, DataCenter.PelravelCurrentSelectedIndex, out nowValue);
                        LowBlueLight_toggle.IsChecked = nowValue == 0 ? false : true;
                        monitorUnit.GetMonitorStatus(CommandType.FALD, DataCenter.PelravelCurrentSelectedIndex, out nowValue);
                        LocalDimming_toggle.IsChecked = nowValue == 0 ? false : true;
                        viewModel.CurProfile.Image.LowBlueLight.Enabled = true;
                        LocalDimming_toggle.IsEnabled = true;
                        // 高刷Mode
                        nowValue = CheckHz();
                        if (DataCenter.iSSupportAntiMotionBlur_Creator && nowValue >= 85)
                        {
                            viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
                            anti_motion_blur_toggle.IsEnabled = true;
                            monitorUnit.GetMonitorStatus(CommandType.AntiMotionBlur, DataCenter.PelravelCurrentSelectedIndex, out nowValue);
                            anti_motion_blur_toggle.IsChecked = nowValue == 1 ? true : false;
                        }
                        else
                        {
                            anti_motion_blur_toggle.IsEnabled = false;
                            anti_motion_blur_toggle.IsChecked = false;
                            viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                        }

                        // sRGB 鎖住Contrast & Gamma
                        #region GamingMode
                        if (WhichMode == 1 || WhichMode == 2 || WhichMode == 3 || WhichMode == 7)
                        {
                            Slider_Contrast.IsEnabled = false;
                            LowBlueLight_toggle.IsEnabled = false;
                            viewModel.CurProfile.Image.LowBlueLight.Enabled = false;
                            viewModel.CurProfile.Image.Gamma.Enabled = false;
                            Image_Gamma_Disable.Visibility = Visibility.Visible;
                            Enabled_All_RGBCMY("Saturation", false);
                            Enabled_All_RGBCMY("Hue", false);
                        }
                        else
                        {
                            Slider_Contrast.IsEnabled = true;
                            Slider_GrayLevel.IsEnabled = true;
                            LowBlueLight_toggle.IsEnabled = true;
                            viewModel.CurProfile.Image.LowBlueLight.Enabled = true;
                            viewModel.CurProfile.Image.Gamma.Enabled = true;
                            Image_Gamma_Disable.Visibility = Visibility.Hidden;
                            
                        }

                        // This block must follow the anti-motion-blur block, because it reads the
                        // toggle that block just set. Mode 4 locks only brightness; otherwise an
                        // active anti-motion blur locks brightness and response time.
                        if (WhichMode == 4)
                        {
                            Slider_Brightness.IsEnabled = false;
                        }
                        else
                        {
                            if (anti_motion_blur_toggle.IsChecked == true)
                            {
                                Slider_Brightness.IsEnabled = false;
                                resp_time_combobox.IsEnabled = false;
                                viewModel.CurProfile.Gaming.ResponseTime.Enabled = false;
                                Image_resp_time_Disable.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Slider_Brightness.IsEnabled = true;
                                resp_time_combobox.IsEnabled = true;
                                // With anti-motion blur off, response time is unlocked in the
                                // combobox, but the profile flag and disable image follow the live
                                // zoom state: zoom value 1 keeps response time marked disabled.
                                monitorUnit.GetMonitorStatus(CommandType.ZoomIn, DataCenter.PelravelCurrentSelectedIndex, out nowValue);
                                viewModel.CurProfile.Gaming.ResponseTime.Enabled = nowValue == 1 ? false : true;
                                Image_resp_time_Disable.Visibility = nowValue == 1 ? Visibility.Visible : Visibility.Collapsed;
                            }
                        }
                        // Mode 6 locks only the saturation sliders; hue stays as set above.
                        if (WhichMode == 6)
                        {
                            Enabled_All_RGBCMY("Saturation", false);
                        }
                        // The color disable image is hidden for every mode except 7. In mode 7 it
                        // is left as it was, so an image shown during HDR stays visible.
                        if (WhichMode != 7)
                        {
                            Image_Color_Disable.Visibility = Visibility.Hidden;
                        }
                        // 被 不相干 聯動到 要開起來
                        ZoomIn_toggle.IsEnabled = true;
                        viewModel.CurProfile.Image.ZoomIn.Enabled = true;
                        #endregion
                        // Screen-size availability is re-checked last, after all locks above are
                        // in place.
                        CheckScreenSize();
                    }

                    break;
                default:
                    break;
            }


        }
        /// <summary>
        /// TypeName只有Saturation & Hue兩個值
        /// </summary>
        /// <param name="TypeName"></param>
        /// <param name="Value"></param>
        private void Set_All_RGBCMY(string TypeName,int Value)
        {
            if(TypeName == "Saturation")
            {
                viewModel.Saturation_value_R = Value;
                viewModel.Saturation_value_G = Value;
                viewModel.Saturation_value_B = Value;
                viewModel.Saturation_value_C = Value;
                viewModel.Saturation_value_M = Value;
                viewModel.Saturation_value_Y = Value;

                Slider_Saturation_R._slider.Value = Value;
                Slider_Saturation_G._slider.Value = Value;
                Slider_Saturation_B._slider.Value = Value;
                Slider_Saturation_C._slider.Value = Value;
                Slider_Saturation_M._slider.Value = Value;
                Slider_Saturation_Y._slider.Value = Value;

                Slider_Saturation_R.SliderValue.Text = Value.ToString();
                Slider_Saturation_G.SliderValue.Text = Value.ToString();
                Slider_Saturation_B.SliderValue.Text = Value.ToString();
                Slider_Saturation_C.SliderValue.Text = Value.ToString();
                Slider_Saturation_M.SliderValue.Text = Value.ToString();
                Slider_Saturation_Y.SliderValue.Text = Value.ToString();
            }
            else if(TypeName == "Hue")
            {
                viewModel.Hue_value_R = Value;
                viewModel.Hue_value_G = Value;
                viewModel.Hue_value_B = Value;
                viewModel.Hue_value_C = Value;
                viewModel.Hue_value_M = Value;
                viewModel.Hue_value_Y = Value;

                Slider_Hue_R._slider.Value = Value;
                Slider_Hue_G._slider.Value = Value;
                Slider_Hue_B._slider.Value = Value;
                Slider_Hue_C._slider.Value = Value;
                Slider_Hue_M._slider.Value = Value;
                Slider_Hue_Y._slider.Value = Value;

                Slider_Hue_R.SliderValue.Text = Value.ToString();
                Slider_Hue_G.SliderValue.Text = Value.ToString();
                Slider_Hue_B.SliderValue.Text = Value.ToString();
                Slider_Hue_C.SliderValue.Text = Value.ToString();
                Slider_Hue_M.SliderValue.Text = Value.ToString();
                Slider_Hue_Y.SliderValue.Text = Value.ToString();
            }
        }
        #endregion
        
        /// <summary>
        /// Only Enter acts, and only when the customized refresh-rate position is selected. The X/Y
        /// values from the `DataCenter` sliders are copied to the profile, turned into position
        /// commands and sent as one batch. The profile is not saved here.
        /// </summary>
        private void Slider_RereshRate_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Enter)
            {
                if(RefreshRate_Location_Customized_Bottom.IsChecked == true)
                {
                    List<BaseCmd> goalCmds = new List<BaseCmd>();
                    viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_Creator_X;
                    viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Creator_Y;
                    goalCmds.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));
                    CMDs cmds = new CMDs();
                    cmds.SetCMDs(goalCmds);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                }

            }



        }
    }

}
