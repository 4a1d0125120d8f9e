/*
 * Event handlers for a creator-mode monitor settings panel: they turn WPF combobox, toggle, radio
 * button and slider input into monitor commands and mirror the values into viewModel.CurProfile.
 * Most handlers follow one path: read the control's index, Tag or profile value, send it through
 * monitorUnit.SettingChanged or monitorCtrlUnit.SendCMD, write it into the profile, then call
 * UpdateProfile. Several also raise OnCheckMonitor first and call CheckHDRSignal afterwards. They
 * share the profile, the static DataCenter fields (above all PelravelCurrentSelectedIndex as a
 * monitor index) and the infilter flag, which gates the combobox handler. The screen-ruler
 * handlers treat values 1/2 and 3/4 as pairs chosen by ruler unit, and the game timer is started
 * by a fixed sequence of TimerText values.
 */
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;

using Color = System.Windows.Media.Color;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.Forms.MessageBox;
using Label = System.Windows.Controls.Label;
using ComboBox = System.Windows.Controls.ComboBox;
using Brushes = System.Windows.Media.Brushes;
using ListBox = System.Windows.Controls.ListBox;
using Keyboard = System.Windows.Input.Keyboard;

namespace UC_Dynamic
{
	/// <summary>
	/// UC_Mode_Detail_Setting_Creator.xaml 的互動邏輯
	/// </summary>
	public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {
        /// <summary>
        /// One handler serves several comboboxes and dispatches on the control's Name. Nothing
        /// happens unless infilter is true. Each case sends only when the new SelectedIndex differs
        /// from the stored profile value, so selecting the same item again sends no command and
        /// skips UpdateProfile.
        /// </summary>
        private void Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (infilter)
            {
                var curtemp = (sender as ComboBox);
                // MonitorModel is refreshed from the coordinator for the current monitor index
                // before any case runs, whichever combobox fired.
                int monitindex = monitorCtrlUnit.GetMonitorIndex();
                MonitorModel = (MonitorFactory.ModelType)devCoordinator.GetSelectedModel(monitindex);
                // OnCheckMonitor is raised with 0 for every filtered change; the screen-size case
                // raises it again with 6 before sending.
                if (OnCheckMonitor != null)
                {
                    OnCheckMonitor(0, null);
                }
                switch (curtemp.Name)
                {
                    case "screen_size_combobox":
                        if (viewModel.CurProfile.Image.ScreenSize.CmdValue != curtemp.SelectedIndex)
                        {
                            if (OnCheckMonitor != null)
                            {
                                OnCheckMonitor(6, null);
                            }
                            // The screen-size command is sent with the raw selection, before the
                            // two index corrections below.
                            SetScreenCmd(curtemp.SelectedIndex);
                            // If nothing is selected (SelectedIndex -1), fall back to the first
                            // entry so the cast of SelectedItem further down has an item to read.
                            if (curtemp.SelectedItem == null)
                            {
                                curtemp.SelectedIndex = 0;
                            }

                            // With three or fewer entries in ScreenSizeList the stored value is
                            // forced to 0; for example, picking index 2 from a three-entry list is
                            // saved in the profile as 0.
                            if (ScreenSizeList.Count <= 3) //CR和Gaming占一个名字,除自定义,还有两个选项
                            {
                                curtemp.SelectedIndex = 0;
                            }

                            viewModel.CurProfile.Image.ScreenSize.CmdValue = curtemp.SelectedIndex;
                            // Picking the "1:1" entry on None_PD27QC or PD341 switches off
                            // features in turn: adaptive sync, PIP, zoom and, where supported,
                            // anti-motion blur. Apart from adaptive sync, each is switched off
                            // only if the monitor reports its status as 1.
                            if (((ScreenSizeModel)curtemp.SelectedItem).ScreenSize.Equals("1:1"))
                            {
                                MonitorFactory.ModelType curModel = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                                if (curModel == MonitorFactory.ModelType.None_PD27QC || curModel == MonitorFactory.ModelType.PD341)
                                {

                                    // Adaptive sync is cleared in the UI, and FreeSync 0 is sent
                                    // through the main page's view model without first reading the
                                    // monitor's status.
                                    this.adaptive_sync_toggle.IsChecked = false;
                                    DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.FreeSync, 0);

                                    this.pip_start_toggle.IsChecked = false;
                                    // The PIP status is read with PelravelCurrentSelectedIndex,
                                    // but the off command goes to GetMonitorIndex; the toggle is
                                    // cleared whatever the status was.
                                    this.monitorUnit.GetMonitorStatus(CommandType.PipStart, DataCenter.PelravelCurrentSelectedIndex, out int curValue);
                                    if (curValue.Equals(1))
                                    {
                                        CMDs pipCmd = new CMDs();
                                        pipCmd.SetCMDs(new BaseCmd
                                        {
                                            CmdType = CommandType.PipStart,
                                            CmdValue = 0
                                        });
                                        this.monitorCtrlUnit.SendCMD(pipCmd, this.monitorCtrlUnit.GetMonitorIndex());
                                    }

                                    //建立检查zoom是否开启.如果开启,则关闭.
                                    this.monitorUnit.GetMonitorStatus(CommandType.Zoom, DataCenter.PelravelCurrentSelectedIndex, out curValue);
                                    // The profile's ZoomIn is zeroed before the command is built
                                    // because the command reads its value from that field;
                                    // swapping the two steps would send the old zoom value.
                                    if (curValue.Equals(1))
                                    {
                                        this.viewModel.CurProfile.Image.ZoomIn.CmdValue = 0;
                                        this.ZoomIn_toggle.IsChecked = false;

                                        CMDs zoomCmd = new CMDs();
                                        zoomCmd.SetCMDs(new BaseCmd
                                        {
                                            CmdType = CommandType.Zoom,
                                            CmdValue = this.viewModel.CurProfile.Image.ZoomIn.CmdValue
                                        });
                                        this.monitorCtrlUnit.SendCMD(zoomCmd, this.monitorCtrlUnit.GetMonitorIndex());
                                    }

                                    //anti blur only appear when firmware version of PD27QC and PD341 larger than specifc version.
                                    this.monitorUnit.GetMonitorStatus(CommandType.GammaMode, DataCenter.PelravelCurrentSelectedIndex, out curValue);
                                    // Anti-motion blur is checked only when the support flag is
                                    // true and the value read for GammaMode is at least 85; for
                                    // example, a reading of 84 leaves anti-blur as it is. The same
                                    // curValue variable is reused for each status read.
                                    if (DataCenter.iSSupportAntiMotionBlur_Creator == true && curValue >= 85)
                                    {
                                        this.monitorUnit.GetMonitorStatus(CommandType.AntiMotionBlurMode, DataCenter.PelravelCurrentSelectedIndex, out curValue);
                                        if (curValue.Equals(1))
                                        {
                                            // Profile, toggle and monitor are all set to 0 so the
                                            // three stay consistent.
                                            this.viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                            this.anti_motion_blur_toggle.IsChecked = false;

                                            CMDs antiBlurCmd = new CMDs();
                                            antiBlurCmd.SetCMDs(new BaseCmd
                                            {
                                                CmdType = CommandType.AntiMotionBlurMode,
                                                CmdValue = 0
                                            });
                                            this.monitorCtrlUnit.SendCMD(antiBlurCmd, this.monitorCtrlUnit.GetMonitorIndex());
                                        }
                                    }
                                }

                            }
                            // UpdateProfile runs once, after the send and every side effect of the
                            // screen-size change.
                            UpdateProfile();
                        }
                        break;
                    case "color_temp_combobox":
                        // The color-temperature command goes out before the profile is written,
                        // and UpdateProfile runs before the button visibility changes.
                        if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue != curtemp.SelectedIndex)
                        {

                            monitorUnit.SettingChanged(CommandType.ColorTemperature, curtemp.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.ColorTemperauter.CmdValue = curtemp.SelectedIndex;
                            UpdateProfile();

                            // Index 6 shows Btn_ColorTemper_Setting and any other index collapses
                            // it; visibility only changes here when the selection actually differs
                            // from the profile.
                            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 6)
                            {
                                Btn_ColorTemper_Setting.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Btn_ColorTemper_Setting.Visibility = Visibility.Collapsed;
                            }
                        }
                        break;
                    case "image_enhancement_combobox":
                        // Same compare, send, store, UpdateProfile pattern as color temperature,
                        // keyed on ContrastEnhance.
                        if (viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue != curtemp.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.ContrastEnhance, curtemp.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = curtemp.SelectedIndex;
                            UpdateProfile();
                        }
                        break;
                    case "resp_time_combobox":
                        // Response time follows the same pattern; the index is sent unchanged as
                        // the command value.
                        if (viewModel.CurProfile.Gaming.ResponseTime.CmdValue != curtemp.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.ResponseTime, curtemp.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.ResponseTime.CmdValue = curtemp.SelectedIndex;
                            UpdateProfile();
                        }
                        break;
                    case "Gamma_combobox":
                        // Gamma follows the same pattern; the index is the command value.
                        if (viewModel.CurProfile.Image.Gamma.CmdValue != curtemp.SelectedIndex)
                        {
                            monitorUnit.SettingChanged(CommandType.Gamma, curtemp.SelectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.Gamma.CmdValue = curtemp.SelectedIndex;
                            UpdateProfile();
                        }
                        break;
                    default:
                        break;
                }
                // CheckHDRSignal runs after every filtered change, even when the index matched the
                // profile or the combobox name matched no case.
                CheckHDRSignal();
            }
        }

        /// <summary>
        /// Picks the command type for a screen-size index; every path sends the same selectedIndex
        /// to PelravelCurrentSelectedIndex.
        /// </summary>
        void SetScreenCmd(int selectedIndex)
        {
            // When DataCenter.IsScreenSizeCmdSupport is set, ScreenSize is sent whatever the model
            // and the model switch is skipped.
            if (DataCenter.IsScreenSizeCmdSupport)
            {
                this.monitorUnit.SettingChanged(CommandType.ScreenSize, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                return;
            }

            // The model comes from the main page's view model, not from MonitorModel, which the
            // combobox handler sets.
            var curModel = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
            switch (curModel)
            {
                case MonitorFactory.ModelType.None_PD32Q:
                case MonitorFactory.ModelType.PD321Q:
                case MonitorFactory.ModelType.None_PD321Q_PLUS:
                case MonitorFactory.ModelType.None_PD321QC:
                case MonitorFactory.ModelType.None_PD321QU:
                case MonitorFactory.ModelType.None_PS321Q:
                case MonitorFactory.ModelType.None_PD27Q:
                case MonitorFactory.ModelType.None_PD274Q:
                case MonitorFactory.ModelType.PD2720U:
                case MonitorFactory.ModelType.PD3220U:
                case MonitorFactory.ModelType.PD3420:
                case MonitorFactory.ModelType.PD342C:
                case MonitorFactory.ModelType.PD3205U:
                    this.monitorUnit.SettingChanged(CommandType.ScreenSize, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                    break;

                // Any model not listed above, None_PD27QC and PD341 included, gets NonGPagingSize
                // instead of ScreenSize.
                default:
                    this.monitorUnit.SettingChanged(CommandType.NonGPagingSize, selectedIndex, DataCenter.PelravelCurrentSelectedIndex);
                    break;
            }


        }

        /// <summary>
        /// 螢幕尺規輔助 : 啟動按鈕(on/off)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Detail_Scrren_Assistance_Start_Checked(object sender, RoutedEventArgs e)
        {
            // Enabling stores 1 in the profile's enable field, then sends CreatorScreenAssistance
            // with the position value rather than an enable command. With ruler unit 1, odd values
            // 1 and 3 become 2 and 4 first; for example, a stored 3 is sent as 4. Values 2 and 4,
            // and values above 4, pass through unchanged.
            viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 1;

            if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue <= 4 && viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit == 1)//st004-1 英呎+開啟公分 強制為-2
            {
                if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1)//4:310
                {
                    viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 2;
                }
                else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 3)//16:96
                {
                    viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 4;
                }
            }

            this.monitorUnit.SettingChanged(CommandType.CreatorScreenAssistance, viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
        }

        /// <summary>
        /// 螢幕尺規輔助 : 啟動按鈕(off)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Detail_Scrren_Assistance_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disabling sends the separate enable command with 0 and leaves the stored position
            // untouched, so enabling again resends the same position.
            viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
            this.monitorUnit.SettingChanged(CommandType.CreatorScreenAssistanceEnable, 0, DataCenter.PelravelCurrentSelectedIndex);
        }

        /// <summary>
        /// Builds the full creator command list for the current model and UART version, takes the
        /// first command of the requested type, overwrites its value and sends only that one. If
        /// the list has no command of that type, an empty CMDs is still passed to SendCMD.
        /// </summary>
        public void SendCMD(CommandType type, int value)
        {
            CMDs cmds = new CMDs();
            foreach (BaseCmd item in viewModel.CurProfile.BuildAllCMD_Creator((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()))
            {
                if (item.CmdType == type)
                {
                    item.CmdValue = value;
                    cmds.SetCMDs(item);
                    break;
                }
            }
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
        }


        /// <summary>
        /// 螢幕尺規輔助 : 單選按鈕實現
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Assistance_Icon_Checked(object sender, RoutedEventArgs e)
        {
            // The radio button's Tag must hold an integer string; a non-numeric tag makes
            // Convert.ToInt32 throw a FormatException.
            int value = Convert.ToInt32((sender as RadioButton).Tag.ToString());

            // The Tag value is stored first, so the ruler-unit pairing below adjusts the stored
            // value, while the later branches still test the raw Tag value.
            this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = value;

            if (OnCheckMonitor != null)
            {
                OnCheckMonitor(null, null);
            }

            // For values 1 to 4, ruler unit 0 maps even to odd (2→1, 4→3) and any other unit maps
            // odd to even (1→2, 3→4). For example, tag 2 with unit 0 is stored as 1.
            if (value <= 4) //st004-2
            {
                if (viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit == 0)
                {
                    if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 2)//4:310
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 1;
                    }
                    else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 4)//16:96
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 3;
                    }
                }
                else
                {
                    if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1)//4:310
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 2;
                    }
                    else if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 3)//16:96
                    {
                        viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 4;
                    }
                }
            }

            //st004 start
            if (value == 1 || value == 2)
            {
                this.Assistance_Location_Customized_Bottom.Visibility = Visibility.Visible;//st004

                if (this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 1)
                {
                    this.monitorUnit.SettingChanged(CommandType.CreatorScreenAssistance, this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
            }
            else
            {
                // With the toggle on, it is switched off, center-bottom is selected, then it is
                // switched on again, so the handlers on the toggle's Unchecked and Checked events
                // run around the position change instead of while it is active.
                if (this.assistance_start_toggle.IsChecked == true)
                {
                    this.assistance_start_toggle.IsChecked = false;
                    this.Assistance_Location_Center_Bottom.IsChecked = true;
                    this.assistance_start_toggle.IsChecked = true;
                }
                else
                {
                    this.Assistance_Location_Center_Bottom.IsChecked = true;
                }

                // Without the customized option, its X/Y sliders are hidden too, for every tag
                // except 1 and 2.
                this.Assistance_Location_Customized_Bottom.Visibility = Visibility.Hidden;//st004

                this.Slider_Assistance_Creator_X.Visibility = Visibility.Hidden;//st004
                this.Slider_Assistance_Creator_Y.Visibility = Visibility.Hidden;//st004
            }
            //st004 end

            //以下影响光標號切換位置
            if (value == 1 || value == 3)
            {
                this.Assistance_Centimeter.Visibility = Visibility.Visible;
            }
            else
            {
                this.Assistance_inch.IsChecked = true;
                this.Assistance_Centimeter.Visibility = Visibility.Collapsed;
            }

            //以下影響背景圖切換
            switch (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue)
            {
                case 1:
                case 2:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_1");
                    break;
                case 3:
                case 4:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_2");
                    break;
                case 5:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_3");
                    break;
                case 6:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_4");
                    break;
                case 7:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_5");
                    break;
                case 8:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_6");
                    break;
                case 9:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_7");
                    break;
                case 10:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_8");
                    break;
                case 11:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_9");
                    break;
                case 12:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_10");
                    break;
                default:
                    Computer_Assistance_Image.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_setting_creatorassistance_computer_1");
                    viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = 1;
                    break;
            }

            // The customized position option is enabled when red_1 is checked or the stored value
            // is 1 or 2.
            if (red_1.IsChecked == true || viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1 || viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 2)
            {
                Assistance_Location_Customized_Bottom.IsEnabled = true;//st004
            }
            else
            {
                Assistance_Location_Customized_Bottom.IsEnabled = false;//st004
            }

            // The inch and centimeter choices are enabled only for values 1 to 4; from 5 up both
            // are disabled.
            if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue < 5)
            {
                Assistance_inch.IsEnabled = true;
                Assistance_Centimeter.IsEnabled = true;
            }
            else
            {
                Assistance_inch.IsEnabled = false;
                Assistance_Centimeter.IsEnabled = false;
            }

            // The profile is saved after all the UI adjustments, including a reset to 1 by the
            // default case.
            UpdateProfile();
        }


        /// <summary>
        /// 遊戲計時器 : 啟動按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Detail_Alarm_Clock_Start_Checked(object sender, RoutedEventArgs e)
        {
            // The full timer sequence is sent, then the enabled flag is set; Alarm_Clock_Start
            // does not read that flag, so the order does not change what is sent.
            Alarm_Clock_Start();
            viewModel.CurProfile.Gaming.GameTimerEnabled = 1;
        }

        /// <summary>
        /// 遊戲計時器 : 關閉按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Detail_Alarm_Clock_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turning the timer off clears both the enabled flag and GameTimer, then sends
            // GameTimer 0, a different command type from the TimerText sequence used to start it.
            var monindex = monitorCtrlUnit.GetMonitorIndex();

            viewModel.CurProfile.Gaming.GameTimerEnabled = 0;

            viewModel.CurProfile.Gaming.GameTimer.CmdValue = 0;
            monitorUnit.SettingChanged(CommandType.GameTimer, 0, monindex);
        }

        /// <summary>
        /// 遊戲計時器 : 選項單選功能實現
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Alarm_Clock_Time_Checked(object sender, RoutedEventArgs e)
        {
            // The Tag is parsed as the timer choice and stored. Only while the timer is enabled is
            // the whole sequence resent and the value copied into GameTimer; while it is disabled,
            // the choice waits for the next start.
            int value = Convert.ToInt32((sender as RadioButton).Tag.ToString());
            viewModel.CurProfile.Gaming.GameTimerSelectedIndex = value;
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                Alarm_Clock_Start();
                viewModel.CurProfile.Gaming.GameTimer.CmdValue = viewModel.CurProfile.Gaming.GameTimerSelectedIndex;
            }
        }

        /// <summary>
        /// 遊戲計時器 : 送出計時設定
        /// </summary>
        void Alarm_Clock_Start()
        {
            // Sends 20 TimerText values in fixed order: four minute/second pairs, the selected
            // timer index, ten zeros and a final 13. Every call uses the same command type, so
            // values are told apart only by their place in the sequence; reordering or dropping a
            // call shifts every value after it.
            var monindex = monitorCtrlUnit.GetMonitorIndex();
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameMinTime1, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameSecTime1, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameMinTime2, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameSecTime2, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameMinTime3, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameSecTime3, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameMinTime4, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameSecTime4, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, viewModel.CurProfile.Gaming.GameTimerSelectedIndex, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 0, monindex);
            monitorUnit.SettingChanged(CommandType.TimerText, 13, monindex);
        }


        //* st010 start
        /// <summary>
        /// Splie_亮度改变通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_Brightness_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // On mouse release, OnCheckMonitor is raised, this control's profile is replaced with
            // the main page's, and the brightness sent is read from that profile, not from the
            // slider control.
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;

            // One Brightness command goes to GetMonitorIndex; the profile is then saved and the
            // HDR signal checked.
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = CommandType.Brightness,
                CmdValue = viewModel.CurProfile.Image.Brightness.CmdValue
            });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }
        //* st010 end

        /// <summary>
        /// Splie_对比度改变通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_Contrast_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same pattern as brightness: the profile is taken from the main page and its Contrast
            // value is sent on mouse release.
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;

            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = CommandType.Contrast,
                CmdValue = viewModel.CurProfile.Image.Contrast.CmdValue
            });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }

        /// <summary>
        /// Splie_清晰度改变通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_Sharpness_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same pattern as brightness, sending the Sharpness value from the main page's
            // profile.
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;

            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = CommandType.Sharpness,
                CmdValue = viewModel.CurProfile.Image.Sharpness.CmdValue
            });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }

        /// <summary>
        /// Splie_灰阶亮度改变通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_GrayLevel_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same pattern as brightness, sending the GrayLevel value from the main page's
            // profile.
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;

            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = CommandType.GrayLevel,
                CmdValue = viewModel.CurProfile.Image.GrayLevel.CmdValue
            });
            // This send uses PelravelCurrentSelectedIndex as the monitor index, while the other
            // sliders use GetMonitorIndex.
            monitorCtrlUnit.SendCMD(cmds, DataCenter.PelravelCurrentSelectedIndex);
            UpdateProfile();
            CheckHDRSignal();
        }
        /// <summary>
        /// 遊戲計時器 : 位置選擇
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Alarm_Clock_Location_Checked(object sender, RoutedEventArgs e)
        {
            // Tags "0" to "3" hide the X/Y sliders, send the location, then store it. Tag "4"
            // shows the sliders seeded with the stored AlarmClockPX/PY and sends the position
            // commands before the location. A Tag that is not a string becomes null and takes the
            // default path, which stores 0 without hiding the sliders.
            var btn = sender as RadioButton;
            var curTag = btn.Tag;
            switch (curTag as string)
            {
                case "0":
                    Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 0;
                    Alarm_Location = 0;
                    break;
                case "1":
                    Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 1, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 1;
                    Alarm_Location = 1;
                    break;
                case "2":
                    Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 2;
                    Alarm_Location = 2;
                    break;
                case "3":
                    Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 3, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 3;
                    Alarm_Location = 3;
                    break;
                case "4":
                    // For the custom location, the position commands go to GetMonitorIndex before
                    // GameTimerCounterLoc 4 goes to PelravelCurrentSelectedIndex.
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 4;
                    Slider_Alarm_Creator_X.Visibility = Visibility.Visible;
                    Slider_Alarm_Creator_Y.Visibility = Visibility.Visible;
                    Slider_Alarm_Creator_X.SetFeedBackValue(viewModel.CurProfile.Gaming.AlarmClockPX);
                    Slider_Alarm_Creator_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.AlarmClockPY);
                    List<BaseCmd> cmdlist = new List<BaseCmd>();
                    cmdlist.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                    CMDs cmds = new CMDs();
                    cmds.SetCMDs(cmdlist);
                    monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                    Alarm_Location = 4;
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 4, DataCenter.PelravelCurrentSelectedIndex);
                    break;
                default:
                    monitorUnit.SettingChanged(CommandType.GameTimerCounterLoc, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 0;
                    Alarm_Location = 0;
                    break;
            }
            UpdateProfile();
        }
        /// <summary>
        /// Acts only while the customized location is checked: it copies the slider values from
        /// DataCenter.AlarmClock_Slider_Creator_X/Y into the profile and resends the position.
        /// Unlike the other handlers it does not call UpdateProfile.
        /// </summary>
        private void Slider_Alarm_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Alarm_Location_Customized_Bottom.IsChecked == true)
            {
                viewModel.CurProfile.Gaming.AlarmClockPX = DataCenter.AlarmClock_Slider_Creator_X;
                viewModel.CurProfile.Gaming.AlarmClockPY = DataCenter.AlarmClock_Slider_Creator_Y;
                List<BaseCmd> cmdlist = new List<BaseCmd>();
                cmdlist.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                CMDs cmds = new CMDs();
                cmds.SetCMDs(cmdlist);
                monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            }
        }
    }
}
