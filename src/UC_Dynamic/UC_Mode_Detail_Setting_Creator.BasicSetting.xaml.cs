/*
 * Handles the clicks on the basic-setting toggles and the PIP/PBP controls of a monitor settings
 * page. Most handlers raise OnCheckMonitor, send the change to the monitor, copy it into
 * viewModel.CurProfile, and finish with UpdateProfile, which is often followed by CheckHDRSignal.
 * Commands go out by three routes: directly through monitorUnit or monitorCtrlUnit, or through the
 * main page's view model (DataCenter.UC_MainPage_Creator). For the model types PELRAVEL3295P12 and
 * PELRAVEL2505M12, adaptive sync, anti motion blur and zoom-in exclude one another. Turning one on
 * clears the others and flips the "1:1" entry of ScreenSizeList between enabled and disabled.
 * Init_PIPPBP copies the stored PIP/PBP profile into the controls, and clearing bFirstLoad at its
 * end lets PIP_Audio_Checked send audio changes.
 */
#region U_CODE

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

using MonitorControlLibrary;
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;

using Microsoft.Win32;

namespace UC_Dynamic
{
    /// <summary>
    /// Interaction logic for UC_Mode_Detail_Setting_Creator.xaml
    /// </summary>
    /// 
    public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {
        /// <summary>
        /// Raised before most hardware commands in this file; handlers pass either the int 6 or
        /// null as the sender, always with null event args.
        /// </summary>
        public event EventHandler OnCheckMonitor;
        /// <summary>
        /// Works from the monitor's reported FreeSync state rather than the toggle's own IsChecked,
        /// and inverts it. Everything except the final CheckHDRSignal runs only when
        /// DataCenter.IsAdaptiveSyncSupport_Creator is true.
        /// </summary>
        private void Adaptive_sync_toggle_Click(object sender, RoutedEventArgs e)
        {
            //Check FreeSync status
            if (DataCenter.IsAdaptiveSyncSupport_Creator)
            {
                if (OnCheckMonitor != null)
                {
                    OnCheckMonitor(6, null);
                }
                int value;
                // Example: the monitor reports 1, so the toggle is unchecked and 0 is sent. Any
                // other reported value, 0 included, leads to checking the toggle and sending 1.
                monitorUnit.GetMonitorStatus(CommandType.FreeSync, DataCenter.PelravelCurrentSelectedIndex, out value);
                if (value.Equals(1))
                {
                    this.adaptive_sync_toggle.IsChecked = false;
                    // The checkbox, the monitor and the profile model are updated together so that
                    // later profile saves match the hardware.
                    monitorUnit.SettingChanged(CommandType.FreeSync, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 0;
                }
                else
                {
                    this.adaptive_sync_toggle.IsChecked = true;
                    monitorUnit.SettingChanged(CommandType.FreeSync, 1, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 1;
                    // Turning adaptive sync on for these two model types clears what this file
                    // treats as conflicting with it: the 1:1 screen size, zoom-in, anti motion
                    // blur (only at 85 Hz or more) and PIP/PBP.
                    MonitorFactory.ModelType nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                    if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL3295P12 || nMonitorModelType == MonitorFactory.ModelType.PELRAVEL2505M12)
                    {
                        // Restores the 1:1 entry that the zoom-in handler disables. The entry is
                        // removed and a new one with CmdValue 3 and IsEnabled true is added.
                        // ScreenSizeList must contain a "1:1" entry, or FirstOrDefault returns
                        // null and reading IsEnabled throws.
                        if(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault().IsEnabled == false)
                        {
                            ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                            ScreenSizeList.Add(new ScreenSizeModel
                            {
                                CmdValue = 3,
                                ScreenSize = "1:1",
                                IsEnabled = true

                            });
                        }
                        // Indexes ScreenSizeList by the combobox selection, so a selection must
                        // exist (-1 would throw). When 1:1 is shown, the code falls back to index
                        // 0 and sends screen size 0 so that the UI, profile and monitor agree.
                        if (ScreenSizeList[screen_size_combobox.SelectedIndex].ScreenSize == "1:1")
                        {
                            screen_size_combobox.SelectedIndex = 0;
                            viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                            SetScreenCmd(0);
                        }

                        // Zoom-in is forced off and sent as a CMDs batch through monitorCtrlUnit,
                        // which addresses the monitor by GetMonitorIndex() rather than by
                        // DataCenter.PelravelCurrentSelectedIndex as monitorUnit does.
                        viewModel.CurProfile.Image.ZoomIn.CmdValue = 0;
                        this.ZoomIn_toggle.IsChecked = false;
                        CMDs zoomincmd = new CMDs();
                        zoomincmd.SetCMDs(new BaseCmd { CmdType = CommandType.ZoomIn, CmdValue = viewModel.CurProfile.Image.ZoomIn.CmdValue });
                        monitorCtrlUnit.SendCMD(zoomincmd, monitorCtrlUnit.GetMonitorIndex());
                        // Anti motion blur is cleared only when it is supported and CheckHz()
                        // reports at least 85. At 60 Hz, for example, the anti-blur toggle and
                        // profile value are left untouched.
                        int curntHz = CheckHz();
                        if (DataCenter.iSSupportAntiMotionBlur_Creator && curntHz >= 85)
                        {
                            this.anti_motion_blur_toggle.IsChecked = false;
                            viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                            DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.ImageAntiBlur, 0);
                        }
                        // Undoes the locks that the anti-motion-blur handler sets, enabling the
                        // brightness slider and hiding the response-time overlay again.
                        this.pip_start_toggle.IsChecked = false;
                        this.Slider_Brightness.IsEnabled = true;
                        this.Image_resp_time_Disable.Visibility = System.Windows.Visibility.Collapsed;
                        this.pip_start_toggle.IsChecked = false;
                        this.pbp_start_toggle.IsChecked = false;
                        UpdateProfile();
                    }
                }

                // Runs for every supported click, whether or not the model-specific block above
                // ran.
                UpdateProfile();
            }

            // Runs on every click, including when adaptive sync is not supported.
            CheckHDRSignal();
        }

        /// <summary>
        /// Shared handler for several toggles. Tag must hold numeric text naming the command type,
        /// or the conversion throws. IsChecked is converted to 1 for true and 0 for false or null.
        /// The case is chosen by the control's Name, and any other name goes straight to the final
        /// UpdateProfile and CheckHDRSignal.
        /// </summary>
        private void BasicSetting_toggle_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton toggle = sender as ToggleButton;
            int cmd = Convert.ToInt32(toggle.Tag.ToString());
            int value = Convert.ToInt32(toggle.IsChecked);
            MonitorFactory.ModelType nMonitorModelType;
            switch (toggle.Name)
            {
                // Three routes. Model PELRAVEL332481PW, or a true EnableOSDBehavior_FW17(), hands
                // the change to ChangePreCMD with the inverse of the new state and then to
                // ChangeValue. Example: the toggle is now checked, so ChangePreCMD gets 0 and
                // ChangeValue gets 1. Any other case sends the command directly and has the main
                // page refresh its mode, HDCR UI and profile.
                case "hdcr_toggle":
                    {
                        nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                        if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL332481PW)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.ChangePreCMD(cmd, Convert.ToInt32(!hdcr_toggle.IsChecked));
                            DataCenter.UC_MainPage_Creator.ChangeValue(cmd, value);
                        }
                        else if (DataCenter.UC_MainPage_Creator.viewModel.EnableOSDBehavior_FW17() == true)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.ChangePreCMD(cmd, Convert.ToInt32(!hdcr_toggle.IsChecked));
                            DataCenter.UC_MainPage_Creator.ChangeValue(cmd, value);
                        }
                        else
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.SendCMD((MonitorControlLibrary.CommandType)cmd, value);
                            DataCenter.UC_MainPage_Creator.UpdateUI_Mode();
                            DataCenter.UC_MainPage_Creator.UpdateUI_HDCR();
                            DataCenter.UC_MainPage_Creator.OnProfileChanged();
                        }
                    }
                    break;
                // The first two routes call SendFreeSync and raise OnFreeSyncChange with true as
                // the sender. Other models call SendFreeSync_FHD and raise no event. None of these
                // calls takes the toggle's value.
                case "adaptive_sync_toggle":
                    {
                        nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                        if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL332481PW)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.SendFreeSync();
                            if (OnFreeSyncChange != null)
                            {
                                OnFreeSyncChange(true, null);
                            }
                        }
                        else if (DataCenter.UC_MainPage_Creator.viewModel.EnableOSDBehavior_FW17() == true)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.SendFreeSync();
                            if (OnFreeSyncChange != null)
                            {
                                OnFreeSyncChange(true, null);
                            }
                        }
                        else
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.SendFreeSync_FHD();
                        }

                        DataCenter.UC_MainPage_Creator.OnProfileChanged();
                    }
                    break;
                // Uses the same three-route dispatch as hdcr_toggle. On the direct route it waits
                // 100 ms after sending before the main page refreshes its mode, anti-blur UI and
                // profile.
                case "anti_motion_blur_toggle":
                    {
                        if (OnCheckMonitor != null)
                        {
                            OnCheckMonitor(6, null);
                        }
                        nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                        if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL332481PW)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.ChangePreCMD(cmd, Convert.ToInt32(!anti_motion_blur_toggle.IsChecked));
                            DataCenter.UC_MainPage_Creator.ChangeValue(cmd, value);
                        }
                        else if (DataCenter.UC_MainPage_Creator.viewModel.EnableOSDBehavior_FW17() == true)
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.ChangePreCMD(cmd, Convert.ToInt32(!anti_motion_blur_toggle.IsChecked));
                            DataCenter.UC_MainPage_Creator.ChangeValue(cmd, value);
                        }
                        else
                        {
                            DataCenter.UC_MainPage_Creator.viewModel.SendCMD((MonitorControlLibrary.CommandType)cmd, value);
                            Thread.Sleep(100);
                            DataCenter.UC_MainPage_Creator.UpdateUI_Mode();
                            DataCenter.UC_MainPage_Creator.UpdateUI_AntiMotionBlur();
                            DataCenter.UC_MainPage_Creator.OnProfileChanged();
                        }
                        // The extra handling below runs only when anti motion blur is supported
                        // and the refresh rate is at least 85 Hz. Below that, only the dispatch
                        // above has taken effect.
                        int curntHz = CheckHz();
                        if (DataCenter.iSSupportAntiMotionBlur_Creator && curntHz >= 85)
                        {
                            // IsChecked.Value throws if the toggle is ever in the indeterminate
                            // (null) state.
                            if (anti_motion_blur_toggle.IsChecked.Value)
                            {
                                nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                                if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL3295P12 || nMonitorModelType == MonitorFactory.ModelType.PELRAVEL2505M12)
                                {
                                    int ScreenSize_value;
                                    #region FreeSync off
                                    // value is reused here for the monitor's FreeSync status, so
                                    // from this point it no longer holds the toggle's state.
                                    monitorUnit.GetMonitorStatus(CommandType.FreeSync, DataCenter.PelravelCurrentSelectedIndex, out value);
                                    if (value.Equals(1))
                                    {
                                        // FreeSync off is sent only when the monitor reports it
                                        // on, but the checkbox below is cleared either way.
                                        DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.FreeSync, 0);
                                    }
                                    #endregion

                                    #region FreeSync Toggle Click OFF
                                    this.adaptive_sync_toggle.IsChecked = false;
                                    #endregion

                                    #region TaskBar back 4 : 3
                                    // ScreenSize_value comes from the monitor and is used directly
                                    // as an index into the combobox Items, so the monitor's value
                                    // must equal the item's position. Example: reported 2 reads
                                    // Items[2].
                                    monitorUnit.GetMonitorStatus(CommandType.ScreenSize, DataCenter.PelravelCurrentSelectedIndex, out ScreenSize_value);
                                    // The UI selection is reset from the list entry, and the
                                    // monitor and profile are reset separately, from the value the
                                    // monitor reported.
                                    if (ScreenSizeList[screen_size_combobox.SelectedIndex].ScreenSize.Equals("1:1"))
                                    {
                                        screen_size_combobox.SelectedIndex = 0;
                                    }

                                    if (screen_size_combobox.Items[ScreenSize_value].ToString().Equals("1:1"))
                                    {
                                        SetScreenCmd(0);
                                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                                        UpdateProfile();
                                    }

                                    // Restores an enabled 1:1 entry in the same remove-and-add way
                                    // as the adaptive sync handler.
                                    if (ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault().IsEnabled == false)
                                    {
                                        ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                                        ScreenSizeList.Add(new ScreenSizeModel
                                        {
                                            CmdValue = 3,
                                            ScreenSize = "1:1",
                                            IsEnabled = true

                                        });
                                    }
                                    #endregion

                                    #region Zoom OFF
                                    // A zoom-off command is sent only when the monitor reports
                                    // zoom-in on. The profile and toggle are changed in the same
                                    // branch.
                                    monitorUnit.GetMonitorStatus(CommandType.ZoomIn, DataCenter.PelravelCurrentSelectedIndex, out value);
                                    if (value.Equals(1))
                                    {
                                        viewModel.CurProfile.Image.ZoomIn.CmdValue = 0;
                                        this.ZoomIn_toggle.IsChecked = false;
                                        CMDs zoomincmd = new CMDs();
                                        zoomincmd.SetCMDs(new BaseCmd { CmdType = CommandType.ZoomIn, CmdValue = viewModel.CurProfile.Image.ZoomIn.CmdValue });
                                        monitorCtrlUnit.SendCMD(zoomincmd, monitorCtrlUnit.GetMonitorIndex());
                                    }
                                    #endregion

                                    // While anti motion blur is on, brightness and response time
                                    // are locked. They are unlocked by the else branch below and
                                    // by the adaptive sync handler.
                                    Slider_Brightness.IsEnabled = false;
                                    this.Image_resp_time_Disable.Visibility = System.Windows.Visibility.Visible;
                                    this.resp_time_combobox.IsEnabled = false;
                                    this.pip_start_toggle.IsChecked = false;
                                    this.pbp_start_toggle.IsChecked = false;
                                }
                            }
                            else
                            {
                                // Turning anti blur off also sends ImageAntiBlur 0 directly, in
                                // addition to the dispatch above, and clears the profile value.
                                monitorUnit.SettingChanged(CommandType.ImageAntiBlur, 0, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                                Slider_Brightness.IsEnabled = true;
                                this.Image_resp_time_Disable.Visibility = System.Windows.Visibility.Collapsed;
                                this.resp_time_combobox.IsEnabled = true;
                            }
                        }
                    }
                    break;
                // Turns the FPS counter on or off. Its settings button is shown only while the
                // counter is on. Hidden, unlike Collapsed, keeps the button's and canvas's layout
                // space.
                case "refresh_rate_toggle":
                    {
                        if (OnCheckMonitor != null)
                        {
                            OnCheckMonitor(null, null);
                        }
                        if (refresh_rate_toggle.IsChecked.Value)
                        {
                            monitorUnit.SettingChanged(CommandType.FPSCounter, 1, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = 1;
                            Btn_refresh_Setting.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            monitorUnit.SettingChanged(CommandType.FPSCounter, 0, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Gaming.FPSCounter.CmdValue = 0;
                            Btn_refresh_Setting.Visibility = System.Windows.Visibility.Hidden;
                            this.RefreshRate_Setting_Canvas.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                    break;
                // Sends low blue light 1 or 0 straight through monitorUnit and mirrors the value
                // into the Image profile. There is no model-specific path.
                case "LowBlueLight_toggle":
                    {
                        if (OnCheckMonitor != null)
                        {
                            OnCheckMonitor(null, null);
                        }
                        if (LowBlueLight_toggle.IsChecked.Value)
                        {
                            monitorUnit.SettingChanged(CommandType.LowBlueLight, 1, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.LowBlueLight.CmdValue = 1;
                        }
                        else
                        {
                            monitorUnit.SettingChanged(CommandType.LowBlueLight, 0, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.LowBlueLight.CmdValue = 0;
                        }
                    }
                    break;
                // Same direct send-and-mirror pattern as low blue light, for local dimming.
                case "LocalDimming_toggle":
                    {
                        if (OnCheckMonitor != null)
                        {
                            OnCheckMonitor(null, null);
                        }
                        if (LocalDimming_toggle.IsChecked.Value)
                        {
                            monitorUnit.SettingChanged(CommandType.LocalDimming, 1, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.LocalDimming.CmdValue = 1;
                        }
                        else
                        {
                            monitorUnit.SettingChanged(CommandType.LocalDimming, 0, DataCenter.PelravelCurrentSelectedIndex);
                            viewModel.CurProfile.Image.LocalDimming.CmdValue = 0;
                        }
                    }
                    break;
                // Turning zoom-in on sets profile 1 and, for the two model types, disables the 1:1
                // entry, response time and FreeSync. Turning it off re-enables them. Both paths
                // then send ZoomIn and, 100 ms later, ZoomInLocation.
                case "ZoomIn_toggle":
                    {
                        if (OnCheckMonitor != null)
                        {
                            OnCheckMonitor(6, null);
                        }
                        if (ZoomIn_toggle.IsChecked.Value)
                        {
                            viewModel.CurProfile.Image.ZoomIn.CmdValue = 1;
                            nMonitorModelType = DataCenter.UC_MainPage_Creator.viewModel.GetCurentModel();
                            if (nMonitorModelType == MonitorFactory.ModelType.PELRAVEL3295P12 || nMonitorModelType == MonitorFactory.ModelType.PELRAVEL2505M12)
                            {
                                #region screen_size_combobox
                                // Captured before the list changes, because removing and re-adding
                                // the 1:1 entry can change which item the current SelectedIndex
                                // refers to.
                                bool bOneToOneSelected = ScreenSizeList[screen_size_combobox.SelectedIndex].ScreenSize.Equals("1:1");
                                ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                                // The disabled 1:1 entry stays disabled until zoom-in is turned
                                // off here or adaptive sync or anti blur re-enable it.
                                ScreenSizeList.Add(new ScreenSizeModel
                                {
                                    CmdValue = 3,
                                    ScreenSize = "1:1",
                                    IsEnabled = false

                                });

                                resp_time_combobox.IsEnabled = false;
                                Image_resp_time_Disable.Visibility = Visibility.Visible;

                                #region FreeSync
                                this.adaptive_sync_toggle.IsChecked = false;
                                monitorUnit.SettingChanged(CommandType.FreeSync, 0, DataCenter.PelravelCurrentSelectedIndex);
                                viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = 0;
                                #endregion

                                // The screen size is sent back to 0 only if 1:1 was in use.
                                // Otherwise the current size is kept.
                                if (bOneToOneSelected)
                                {
                                    screen_size_combobox.SelectedIndex = 0;
                                    SetScreenCmd(0);
                                    viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                                    // Reads the refresh rate with CheckHz() for the 85 Hz
                                    // threshold, as the other handlers do. This
                                    // runs only when 1:1 had been selected.
                                    value = CheckHz();
                                    if (DataCenter.iSSupportAntiMotionBlur_Creator && value >= 85)
                                    {
                                        anti_motion_blur_toggle.IsChecked = false;
                                        DataCenter.UC_MainPage_Creator.viewModel.SendCMD(CommandType.ImageAntiBlur, 0);
                                    }
                                    UpdateProfile();
                                }
                                // PIP is unchecked for these models whenever zoom-in is turned on,
                                // whether or not 1:1 was selected.
                                pip_start_toggle.IsChecked = false;
                                #endregion
                            }
                        }
                        else
                        {
                            viewModel.CurProfile.Image.ZoomIn.CmdValue = 0;
                            resp_time_combobox.IsEnabled = true;
                            Image_resp_time_Disable.Visibility = Visibility.Collapsed;
                            // Turning zoom-in off always replaces the 1:1 entry with an enabled
                            // one, for every model type.
                            ScreenSizeList.Remove(ScreenSizeList.Where(x => x.ScreenSize.Equals("1:1")).FirstOrDefault());
                            ScreenSizeList.Add(new ScreenSizeModel
                            {
                                CmdValue = 3,
                                ScreenSize = "1:1",
                                IsEnabled = true

                            });
                        }
                        // ZoomIn is sent first and ZoomInLocation after a 100 ms pause. The
                        // location is taken from the profile and is not changed by this handler.
                        CMDs zoomincmd = new CMDs();
                        zoomincmd.SetCMDs(new BaseCmd { CmdType = CommandType.ZoomIn, CmdValue = viewModel.CurProfile.Image.ZoomIn.CmdValue });
                        monitorCtrlUnit.SendCMD(zoomincmd, monitorCtrlUnit.GetMonitorIndex());
                        System.Threading.Thread.Sleep(100);
                        zoomincmd = new CMDs();
                        zoomincmd.SetCMDs(new BaseCmd { CmdType = CommandType.ZoomInLocation, CmdValue = viewModel.CurProfile.Image.ZoomInLocation.CmdValue });
                        monitorCtrlUnit.SendCMD(zoomincmd, monitorCtrlUnit.GetMonitorIndex());
                    }
                    break;
            }
            // Every case ends here, so the profile is saved and the HDR signal checked after any
            // toggle.
            UpdateProfile();
            CheckHDRSignal();
        }

        #region PIP
        /// <summary>
        /// Copies viewModel.CurProfile.PIPPBP into the controls. PIPPBPOff maps as follows: 2 or
        /// more selects PBP and checks its toggle, 1 selects PIP and checks its toggle, and 0
        /// selects PIP and leaves its toggle as it was. The layout radio is chosen by the same
        /// value: 3 gives PBP3, 4 gives PBP4, and anything else gives PBP2. Example: 3 checks the
        /// PBP radio, the PBP toggle and RadioButton_PBP3.
        /// </summary>
        public void Init_PIPPBP()
        {
            // PiPPbPSelfChecked is true only while the mode radio buttons and start toggles are
            // set. The size, source, layout and audio controls below are set after it is cleared.
            PiPPbPSelfChecked = true;
            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue >= 2)
            {
                this.RadioButton_PBP.IsChecked = true;
                this.pbp_start_toggle.IsChecked = true;
            }

            else
            {
                this.RadioButton_PIP.IsChecked = true;
                if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 1)
                    this.pip_start_toggle.IsChecked = true;
            }
            PiPPbPSelfChecked = false;

            // Size values 0, 1 and 2 pick small, medium and large. Any other value leaves all
            // three radio buttons as they were.
            if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 0)
            {
                this.RadioButton_PIPSmall.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 1)
            {
                this.RadioButton_PBPMedium.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 2)
            {
                this.RadioButton_PBPLarge.IsChecked = true;
            }

            // P2Source feeds both the PIP source and the second PBP source, so the two comboboxes
            // always start on the same index.
            this.PIP_Source_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P2Source.CmdValue;
            this.PIP_Location_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue;

            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 3)
            {
                this.RadioButton_PBP3.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 4)
            {
                this.RadioButton_PBP4.IsChecked = true;
            }
            else
            {
                this.RadioButton_PBP2.IsChecked = true;
            }

            this.PBP_Source1_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P1Source.CmdValue;
            this.PBP_Source2_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P2Source.CmdValue;
            this.PBP_Source3_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P3Source.CmdValue;
            this.PBP_Source4_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P4Source.CmdValue;

            // Audio values 0 to 3 map to HDMI1, HDMI2, DP and TypeC, which are the same codes
            // PIP_Audio_Checked writes back. Other values check nothing.
            if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 0)
            {
                this.PIP_HDMI1.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 1)
            {
                this.PIP_HDMI2.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 2)
            {
                this.PIP_DP.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 3)
            {
                this.PIP_TypeC.IsChecked = true;
            }

            DetectAudio();

            // Until this point PIP_Audio_Checked returns at once, so the audio buttons set during
            // loading are not sent back to the monitor.
            bFirstLoad = false;
        }

        private void ViewModel_OnCheckMonitor(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A null Tag counts as "0". Tag "0" shows the PIP grid and "1" shows the PBP grid. A
        /// non-string Tag becomes null through the as-cast and matches no case.
        /// </summary>
        private void RadioButton_PIPPBP_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            string tag;
            if (radioButton.Tag == null)
                tag = "0";
            else
                tag = radioButton.Tag as string;
            if (radioButton.IsChecked == true)
            {
                switch (tag)
                {
                    case "0":
                        this.Grid_PIP.Visibility = Visibility.Visible;
                        break;
                    case "1":
                        this.Grid_PBP.Visibility = Visibility.Visible;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors the Checked handler with Hidden, so the grid keeps its layout space while
        /// invisible.
        /// </summary>
        private void RadioButton_PIPPBP_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            string tag;
            if (radioButton.Tag == null)
                tag = "0";
            else
                tag = radioButton.Tag as string;
            if (radioButton.IsChecked == false)
            {
                switch (tag)
                {
                    case "0":
                        this.Grid_PIP.Visibility = Visibility.Hidden;
                        break;
                    case "1":
                        this.Grid_PBP.Visibility = Visibility.Hidden;
                        break;
                }
            }
        }

        /// <summary>
        /// Holds no local state. It raises OnCheckMonitor, then leaves the display switch entirely
        /// to the main page's view model.
        /// </summary>
        private void Pip_Display_Switch_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                OnCheckMonitor(null, null);
            }

            DataCenter.UC_MainPage_Creator.viewModel.SetDisplaySwitch();
        }

        /// <summary>
        /// Does nothing while bFirstLoad is true. For the three listed models, the main view
        /// model's SetAudioSwitch does the work.
        /// </summary>
        private void PIP_Audio_Checked(object sender, RoutedEventArgs e)
        {
            if (bFirstLoad)
                return;

            if (OnCheckMonitor != null)
            {
                OnCheckMonitor(null, null);
            }

            MonitorFactory.ModelType model = DataCenter.PelravelCurrentModelName;
            if (model == MonitorFactory.ModelType.PELRAVEL341711QD || model == MonitorFactory.ModelType.PELRAVEL3295P12 || model == MonitorFactory.ModelType.PELRAVEL2505M12)
            {
                DataCenter.UC_MainPage_Creator.viewModel.SetAudioSwitch();
            }
            else
            {
                // For the other models, the first checked radio button in this order sets
                // AudioSwitch on the main page's profile, not on this control's viewModel. If none
                // is checked, the old value is sent by SetFourSourceAudioSwitch.
                if (PIP_HDMI1.IsChecked == true)
                {
                    DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 0;
                }
                else if (PIP_HDMI2.IsChecked == true)
                {
                    DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 1;
                }
                else if (PIP_DP.IsChecked == true)
                {
                    DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 2;
                }
                else if (PIP_TypeC.IsChecked == true)
                {
                    DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 3;
                }

                DataCenter.UC_MainPage_Creator.viewModel.SetFourSourceAudioSwitch();
            }

            // Runs for every model, after either audio route.
            UpdateProfile();
        }

        /// <summary>
        /// Sources 2 to 4 are first collapsed, and the layout tag then reveals the rows it needs.
        /// "0" is two windows, with source 2 hidden for the three listed models. "1" is three
        /// windows and "2" is four. A null Tag counts as "0".
        /// </summary>
        private void RadioButton_PBP_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            string tag;
            if (radioButton.Tag == null)
                tag = "0";
            else
                tag = radioButton.Tag as string;

            if (radioButton.IsChecked == true)
            {
                PBP_Source2_TextBlock.Visibility = System.Windows.Visibility.Collapsed;
                PBP_Source2_combobox.Visibility = System.Windows.Visibility.Collapsed;
                PBP_Source3_TextBlock.Visibility = System.Windows.Visibility.Collapsed;
                PBP_Source3_combobox.Visibility = System.Windows.Visibility.Collapsed;
                PBP_Source4_TextBlock.Visibility = System.Windows.Visibility.Collapsed;
                PBP_Source4_combobox.Visibility = System.Windows.Visibility.Collapsed;

                switch (tag)
                {
                    case "0":
                        Image_PBP2.Visibility = Visibility.Visible;
                        MonitorFactory.ModelType model = DataCenter.PelravelCurrentModelName;
                        if (model == MonitorFactory.ModelType.PELRAVEL341711QD || model == MonitorFactory.ModelType.PELRAVEL3295P12 || model == MonitorFactory.ModelType.PELRAVEL2505M12)
                        {
                            PBP_Source2_TextBlock.Visibility = Visibility.Collapsed;
                            PBP_Source2_combobox.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            PBP_Source2_TextBlock.Visibility = Visibility.Visible;
                            PBP_Source2_combobox.Visibility = Visibility.Visible;
                        }
                           
                        break;
                    case "1":
                        Image_PBP3.Visibility = Visibility.Visible;
                        PBP_Source2_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source2_combobox.Visibility = Visibility.Visible;
                        PBP_Source3_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source3_combobox.Visibility = Visibility.Visible;
                        break;
                    case "2":
                        Image_PBP4.Visibility = Visibility.Visible;
                        PBP_Source2_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source2_combobox.Visibility = Visibility.Visible;
                        PBP_Source3_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source3_combobox.Visibility = Visibility.Visible;
                        PBP_Source4_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source4_combobox.Visibility = Visibility.Visible;
                        break;
                }

                // Called for any checked layout radio, including one whose tag matches no case,
                // after the visible source rows are settled.
                SetPBP();
            }
        }

        /// <summary>
        /// Hides only the preview image for the layout tag. The source rows stay as they were until
        /// the next Checked event resets them.
        /// </summary>
        private void RadioButton_PBP_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            string tag;
            if (radioButton.Tag == null)
                tag = "0";
            else
                tag = radioButton.Tag as string;
            if (radioButton.IsChecked == false)
            {
                switch (tag)
                {
                    case "0":
                        Image_PBP2.Visibility = Visibility.Hidden;
                        break;
                    case "1":
                        Image_PBP3.Visibility = Visibility.Hidden;
                        break;
                    case "2":
                        Image_PBP4.Visibility = Visibility.Hidden;
                        break;
                }
            }
        }
        #endregion
    }
}
#endregion
