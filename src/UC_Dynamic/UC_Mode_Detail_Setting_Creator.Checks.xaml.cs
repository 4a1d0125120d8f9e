/*
 * Handles part of the mode-detail editor's input and state. Pressing Enter on the alarm or
 * assistance position slider copies the slider coordinates held in DataCenter into the current
 * profile, then sends the matching position commands to the selected monitor. Other helpers switch
 * the six saturation or hue sliders on or off together. They also poll the monitor's VRR status
 * with a short retry. Finally, they read the scaling and VRR-version status to decide whether the
 * screen-size choice is offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using UC_Dynamic;
using SecondScreenLibrary;
using System.Windows.Threading;
using GamingMonitor;
using System.Windows.Interop;
using GamingMonitor.TabPage.Profile.Info;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : System.Windows.Controls.UserControl, ILinkApp
    {
        private void Slider_Alarm_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits a position, so moving the slider alone does not send a command.
            if (e.Key == Key.Enter)
            {
                // Coordinates are pushed only when the customized location option is checked,
                // because other location choices do not use the X/Y values.
                if (this.Alarm_Location_Customized_Bottom.IsChecked == true)
                {
                    // The profile is updated before the command is built, so the stored profile
                    // and the value sent to the monitor stay the same.
                    viewModel.CurProfile.Gaming.AlarmClockPX = DataCenter.AlarmClock_Slider_Creator_X;
                    viewModel.CurProfile.Gaming.AlarmClockPY = DataCenter.AlarmClock_Slider_Creator_Y;
                    var cmds = new List<BaseCmd>();
                    cmds.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));

                    var c = new CMDs();
                    c.SetCMDs(cmds);
                    // The commands go to the index reported by the control unit itself.
                    monitorCtrlUnit.SendCMD(c, monitorCtrlUnit.GetMonitorIndex());
                }
            }

        }

        private void Slider_Assistance_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Works the same as the alarm handler, but for the screen-assistance position.
                if (this.Assistance_Location_Customized_Bottom.IsChecked == true)
                {
                    var cmds = new List<BaseCmd>();
                    viewModel.CurProfile.Gaming.ScreenAssistancePX = DataCenter.Assistance_Slider_Creator_X;
                    viewModel.CurProfile.Gaming.ScreenAssistancePY = DataCenter.Assistance_Slider_Creator_Y;
                    cmds.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));

                    var c = new CMDs();
                    c.SetCMDs(cmds);
                    monitorCtrlUnit.SendCMD(c, monitorCtrlUnit.GetMonitorIndex());
                }
            }

        }

        /// <summary>
        /// 控制色彩空間是否還能改
        /// </summary>
        /// <param name="IsEnabled"></param>
        private void Enabled_All_RGBCMY(string TypeName, bool IsEnabled)
        {
            // Only "Saturation" and "Hue" are recognised, and any other name leaves every slider
            // unchanged.
            switch (TypeName)
            {
                case "Saturation":
                    Slider_Saturation_R.IsEnabled = IsEnabled;
                    Slider_Saturation_G.IsEnabled = IsEnabled;
                    Slider_Saturation_B.IsEnabled = IsEnabled;
                    Slider_Saturation_C.IsEnabled = IsEnabled;
                    Slider_Saturation_M.IsEnabled = IsEnabled;
                    Slider_Saturation_Y.IsEnabled = IsEnabled;
                    break;
                case "Hue":
                    Slider_Hue_R.IsEnabled = IsEnabled;
                    Slider_Hue_G.IsEnabled = IsEnabled;
                    Slider_Hue_B.IsEnabled = IsEnabled;
                    Slider_Hue_C.IsEnabled = IsEnabled;
                    Slider_Hue_M.IsEnabled = IsEnabled;
                    Slider_Hue_Y.IsEnabled = IsEnabled;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Returns the VRR status value. Zero means no non-zero reading was obtained.
        /// </summary>
        private int CheckHz()
        {
            int F_Sync = 0;
            //抓多次試試
            int safeguard = 0;
            // Worst case is three reads, each followed by a 100 ms sleep, so the calling thread is
            // blocked for about 300 ms. The first non-zero reading ends the loop at once.
            while (true)
            {
                monitorUnit.GetMonitorStatus(MonitorControlLibrary.CommandType.VRR, DataCenter.PelravelCurrentSelectedIndex, out F_Sync);
                safeguard++;
                if (F_Sync != 0)
                {
                    break;
                }
                Thread.Sleep(100);

                if (safeguard >= 3)
                {
                    break;
                }
            }
            return F_Sync;
        }

        private void CheckScreenSize()
        {
            int ScreenZoom;
            monitorUnit.GetMonitorStatus(MonitorControlLibrary.CommandType.ScalingSwitch, DataCenter.PelravelCurrentSelectedIndex, out ScreenZoom);
            // Any non-zero scaling value counts as zoom on, not only 1.
            ZoomIn_toggle.IsChecked = (ScreenZoom == 0) ? false : true;

            int nVrrVersion;
            monitorUnit.GetMonitorStatus(MonitorControlLibrary.CommandType.VRR_2_1, DataCenter.PelravelCurrentSelectedIndex, out nVrrVersion);

            // Scaling value 1 or VRR version 1 wins over the version-2 branch, so the screen size
            // stays selectable in that case.
            if (ScreenZoom == 1 || nVrrVersion == 1)
            {
                screen_size_combobox.IsEnabled = true;
                Image_ScreenSize_Disable.Visibility = Visibility.Collapsed;
                viewModel.CurProfile.Image.ScreenSize.Enabled = true;

                if (ScreenSizeList != null)
                {
                    // Removes the first existing "1:1" entry before adding a disabled one at the
                    // end. Repeated calls therefore replace that entry instead of stacking copies.
                    ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());

                    ScreenSizeList.Add(new ScreenSizeModel()
                    {
                        CmdValue = (int)ScreenZoomScale._11,
                        ScreenSize = "1:1",
                        IsEnabled = false
                    }); ;
                }
            }
            else if (nVrrVersion == 2)
            {
                // With VRR version 2 and scaling not at 1, the profile marks screen size unusable,
                // and the disabled overlay image is shown.
                viewModel.CurProfile.Image.ScreenSize.Enabled = false;

                screen_size_combobox.IsEnabled = false;
                Image_ScreenSize_Disable.Visibility = Visibility.Visible;
            }
            else
            {
                // Covers every other combination, such as scaling 0 with VRR version 0. Here the
                // control is enabled but the "1:1" entry is left as it is.
                viewModel.CurProfile.Image.ScreenSize.Enabled = true;

                screen_size_combobox.IsEnabled = true;
                Image_ScreenSize_Disable.Visibility = Visibility.Collapsed;
            }
        }




    }
}
