/*
 * Binds the picture-in-picture and picture-by-picture settings held in viewModel.CurProfile.PIPPBP
 * to this control's radio buttons, toggles and combo boxes, and sends changes to the monitor. User
 * changes write CmdValues back to the profile and call into DataCenter.UC_MainPage.viewModel. They
 * also send a comma-separated ASCII payload through C_Client.SendData and mirror the on/off state
 * onto the main page's toggle. Two flags keep code-driven changes from being sent:
 * PiPPbPSelfChecked silences the start-toggle handlers, and bFirstLoad silences SetPIP, SetPBP and
 * the audio handler until Init_PIPPBP finishes. The same part also handles the color-temperature
 * sliders, profile export and the refresh-rate overlay position.
 */
using System.Management;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using GamingMonitor.TabPage.Profile.Info;
using CS_CommonAPI;
using System.Windows.Input;
using System.Threading;
using System.Text;
using MonitorControlLibrary;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp
    {
        #region PIP/PBP
        /// <summary>
        /// Copies the profile into the controls. PIPPBPOff is read as 0 = off, 1 = PIP, and 2, 3 or
        /// 4 = PBP with the matching PBP2/PBP3/PBP4 layout. bFirstLoad stays as it was until the
        /// last line, so while it is still true, the checks made here make SetPIP, SetPBP and
        /// PIP_Audio_Checked return without sending anything.
        /// </summary>
        public void Init_PIPPBP()
        {
            // Raised while the start toggles are set, so PIPPBP_Start_Checked returns at once
            // instead of sending a PIP or PBP command for a state that came from the profile.
            PiPPbPSelfChecked = true;
            // Any value of 2 or more selects PBP and turns its toggle on; 1 selects PIP with its
            // toggle on; 0 selects the PIP tab but leaves both toggles as they are.
            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue >= 2)
            {
                RadioButton_PBP.IsChecked = true;
                pbp_start_toggle.IsChecked = true;
            }
            else
            {
                RadioButton_PIP.IsChecked = true;
                if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 1)
                {
                    pip_start_toggle.IsChecked = true;
                }
            }
            PiPPbPSelfChecked = false;

            // Size 0 is small, 1 is medium and 2 is large; any other value leaves all three size
            // buttons as they were.
            if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 0)
            {
                RadioButton_PIPSmall.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 1)
            {
                RadioButton_PBPMedium.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPSize.CmdValue == 2)
            {
                RadioButton_PBPLarge.IsChecked = true;
            }

            // Combo box indexes are used directly as command values, so item order in each box
            // must match the monitor's numbering. The PIP source box is filled from P2Source.
            PIP_Source_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P2Source.CmdValue;

            PIP_Location_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue;

            #region PBP
            // PBPMode 3 and 4 pick those layouts; every other value, including 0 and 1, falls back
            // to the two-source layout so one layout button is always checked.
            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 3)
            {
                RadioButton_PBP3.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 4)
            {
                RadioButton_PBP4.IsChecked = true;
            }
            else
            {
                RadioButton_PBP2.IsChecked = true;
            }

            PBP_Source1_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P1Source.CmdValue;
            PBP_Source2_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P2Source.CmdValue;
            PBP_Source3_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P3Source.CmdValue;
            PBP_Source4_combobox.SelectedIndex = viewModel.CurProfile.PIPPBP.P4Source.CmdValue;
            #endregion

            // AudioSwitch 0 to 3 maps in order to HDMI1, HDMI2, DP and Type-C; an out-of-range
            // value checks none of them.
            if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 0)
            {
                PIP_HDMI1.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 1)
            {
                PIP_HDMI2.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 2)
            {
                PIP_DP.IsChecked = true;
            }
            else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 3)
            {
                PIP_TypeC.IsChecked = true;
            }
            // Runs after all values are loaded, because the audio grid's visibility depends on the
            // mode and the sources just read.
            DetectAudio();

            bFirstLoad = false;
        }
        private void ViewModel_OnCheckMonitor(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Tag "0" belongs to the PIP tab and "1" to the PBP tab; a missing tag counts as "0", and
        /// any other tag does nothing. Only showing happens here, and hiding is left to the
        /// Unchecked handler.
        /// </summary>
        private void RadioButton_PIPPBP_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rdoTemp = sender as RadioButton;
            string sTag;
            if (rdoTemp.Tag == null)
            {
                sTag = "0";
            }
            else
            {
                sTag = rdoTemp.Tag as string;
            }
            // Guards against the event arriving when the button is not actually checked.
            if (rdoTemp.IsChecked == true)
            {
                switch (sTag)
                {
                    case "0":
                        Grid_PIP.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "1":
                        Grid_PBP.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            }
        }
        /// <summary>
        /// Mirror of the Checked handler. It uses Hidden rather than Collapsed, so the hidden grid
        /// keeps its layout space.
        /// </summary>
        private void RadioButton_PIPPBP_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton rdoTemp = sender as RadioButton;
            string sTag;
            if (rdoTemp.Tag == null)
            {
                sTag = "0";
            }
            else
            {
                sTag = rdoTemp.Tag as string;
            }
            if (rdoTemp.IsChecked == false)
            {
                switch (sTag)
                {
                    case "0":
                        Grid_PIP.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case "1":
                        Grid_PBP.Visibility = System.Windows.Visibility.Hidden;
                        break;
                }
            }
        }
        /// <summary>
        /// Raises OnCheckMonitor with no arguments before asking the main page to send the
        /// display-switch command.
        /// </summary>
        private void Pip_Display_Switch_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);

            DataCenter.UC_MainPage.viewModel.SetDisplaySwitch();
        }
        private void PIP_Audio_Checked(object sender, RoutedEventArgs e)
        {
            // Skipped during Init_PIPPBP, where the audio radios are set from the profile rather
            // than by the user.
            if (bFirstLoad)
                return;

            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);

            MonitorFactory.ModelType Model = DataCenter.PelravelCurrentModelName;
            // UC32QD65 uses the two-option audio switch sent by SetAudioSwitch. Other models first
            // store the checked radio as AudioSwitch 0 to 3, e.g. DP gives 2, then send it with
            // SetFourSourceAudioSwitch.
            if (Model == MonitorFactory.ModelType.UC32QD65)
            {
                DataCenter.UC_MainPage.viewModel.SetAudioSwitch();
            }
            else
            {
                if (PIP_HDMI1.IsChecked == true)
                {
                    DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 0;
                }
                else if (PIP_HDMI2.IsChecked == true)
                {
                    DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 1;
                }
                else if (PIP_DP.IsChecked == true)
                {
                    DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 2;
                }
                else if (PIP_TypeC.IsChecked == true)
                {
                    DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue = 3;
                }

                DataCenter.UC_MainPage.viewModel.SetFourSourceAudioSwitch();
            }
            // Runs on both model branches, so the profile is saved after any audio change.
            UpdateProfile();
        }

        //PBP
        private void RadioButton_PBP_Checked(object sender, RoutedEventArgs e)
        {
            // Handles the three PBP layout buttons, with tag "0", "1" and "2" for two, three and
            // four sources. Rows 2 to 4 are collapsed first, then only the rows that layout needs
            // are shown again. For example, tag "1" shows sources 2 and 3 and leaves 4 collapsed.
            RadioButton rdoTemp = sender as RadioButton;
            string sTag;
            if (rdoTemp.Tag == null)
            {
                sTag = "0";
            }
            else
            {
                sTag = rdoTemp.Tag as string;
            }
            if (rdoTemp.IsChecked == true)
            {
                PBP_Source2_TextBlock.Visibility = Visibility.Collapsed;
                PBP_Source2_combobox.Visibility = Visibility.Collapsed;
                PBP_Source3_TextBlock.Visibility = Visibility.Collapsed;
                PBP_Source3_combobox.Visibility = Visibility.Collapsed;
                PBP_Source4_TextBlock.Visibility = Visibility.Collapsed;
                PBP_Source4_combobox.Visibility = Visibility.Collapsed;

                switch (sTag)
                {
                    case "0":
                        Image_PBP2.Visibility = System.Windows.Visibility.Visible;

                        MonitorFactory.ModelType Model = DataCenter.PelravelCurrentModelName;
                        // On UC32QD65 the two-source layout shows only the first source box,
                        // because SendRegData_PBP reads only PBP_Source1_combobox for that model.
                        if (Model == MonitorFactory.ModelType.UC32QD65)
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
                        Image_PBP3.Visibility = System.Windows.Visibility.Visible;
                        PBP_Source2_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source2_combobox.Visibility = Visibility.Visible;
                        PBP_Source3_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source3_combobox.Visibility = Visibility.Visible;
                        break;
                    case "2":
                        Image_PBP4.Visibility = System.Windows.Visibility.Visible;
                        PBP_Source2_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source2_combobox.Visibility = Visibility.Visible;
                        PBP_Source3_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source3_combobox.Visibility = Visibility.Visible;
                        PBP_Source4_TextBlock.Visibility = Visibility.Visible;
                        PBP_Source4_combobox.Visibility = Visibility.Visible;
                        break;
                }

                // Outside first load, any layout change sends the PBP command at once through a
                // worker thread.
                SetPBP();
            }
        }
        /// <summary>
        /// Only hides the preview image of the layout being left. The source rows are reset by the
        /// Checked handler of the newly chosen layout.
        /// </summary>
        private void RadioButton_PBP_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton rdoTemp = sender as RadioButton;
            string sTag;
            if (rdoTemp.Tag == null)
            {
                sTag = "0";
            }
            else
            {
                sTag = rdoTemp.Tag as string;
            }
            if (rdoTemp.IsChecked == false)
            {
                switch (sTag)
                {
                    case "0":
                        Image_PBP2.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case "1":
                        Image_PBP3.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case "2":
                        Image_PBP4.Visibility = System.Windows.Visibility.Hidden;
                        break;
                }
            }
        }
        //PIPPBP
        public void PIPPBP_Start_Checked(object sender, RoutedEventArgs e)
        {
            // Shared by both start toggles. It returns when the change came from code that raised
            // PiPPbPSelfChecked, such as Init_PIPPBP or the mutual-exclusion steps below.
            if (PiPPbPSelfChecked == true)//第一次進來先不要執行
            {
                return;
            }
            
            // The mode is chosen from the PIP/PBP tab, not from which toggle fired. Turning one
            // mode on unchecks the other toggle under the guard, so the guarded
            // PIPPBP_Start_Unchecked handler returns instead of sending an off command.
            if (RadioButton_PBP.IsChecked == true)
            {
                PiPPbPSelfChecked = true;
                if(pip_start_toggle.IsChecked == true)
                {
                    pip_start_toggle.IsChecked = false;
                }
                PiPPbPSelfChecked = false;

                PIBPBPChangeUI(true, "PBP");
                SetPBP();
            }
            else
            {
                PiPPbPSelfChecked = true;
                if (pbp_start_toggle.IsChecked == true)
                {
                    pbp_start_toggle.IsChecked = false;
                }
                PiPPbPSelfChecked = false;

                PIBPBPChangeUI(true, "PIP");
                SetPIP();
            }
        }
        /// <summary>
        /// Both start toggles report the click to OnCheckMonitor with the value 6; the state change
        /// itself is handled by PIPPBP_Start_Checked and PIPPBP_Start_Unchecked.
        /// </summary>
        private void Pip_start_toggle_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
                OnCheckMonitor(6, null);
        }

        private void Pbp_start_toggle_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
                OnCheckMonitor(6, null);
        }

        /// <summary>
        /// Started on a worker thread by SetPIP, but the whole body runs on the UI thread through
        /// Dispatcher.Invoke, because it reads the controls. The worker blocks until it finishes.
        /// </summary>
        private void SendRegData_PIP()
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                //PIP
                if (RadioButton_PIPSmall.IsChecked == true)
                {
                    viewModel.CurProfile.PIPPBP.PIPSize.CmdValue = 0;
                }
                else if (RadioButton_PBPMedium.IsChecked == true)
                {
                    viewModel.CurProfile.PIPPBP.PIPSize.CmdValue = 1;
                }
                else
                {
                    viewModel.CurProfile.PIPPBP.PIPSize.CmdValue = 2;
                }
                MonitorFactory.ModelType Model = DataCenter.PelravelCurrentModelName;
                if (Model == MonitorFactory.ModelType.UC32QD65)
                    viewModel.CurProfile.PIPPBP.PIPSource.CmdValue = PIP_Source_combobox.SelectedIndex;
                else
                    viewModel.CurProfile.PIPPBP.P2Source.CmdValue = PIP_Source_combobox.SelectedIndex;
                viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue = PIP_Location_combobox.SelectedIndex;
                // Setting 1 marks PIP mode before StartPBPX4 and UpdateBehavior use the profile.
                viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 1;

                DataCenter.UC_MainPage.viewModel.StartPBPX4();
                DataCenter.UC_MainPage.viewModel.UpdateBehavior(viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);

                // The payload is "mode,size,P2Source,location". For example, large size, source 0
                // and location 0 give "1,2,0,0".
                PIP =
                   viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue.ToString() + "," +
                   viewModel.CurProfile.PIPPBP.PIPSize.CmdValue.ToString() + "," +
                   viewModel.CurProfile.PIPPBP.P2Source.CmdValue.ToString() + "," +
                   viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue.ToString();

                // Array.Resize keeps the existing leading bytes, so the first three bytes of
                // CMD_PIP stay as a header and the ASCII payload is copied in after them. For
                // example, the 7-byte "1,2,0,0" makes the array 10 bytes long.
                JSON_Bytes = null;
                JSON_Bytes = Encoding.ASCII.GetBytes(PIP);
                Array.Resize(ref DataCenter.CMD_PIP, 3 + JSON_Bytes.Length);
                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_PIP, 3, JSON_Bytes.Length);
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_PIP);

                // Saves the profile before the main page is touched, so the stored profile already
                // holds mode 1 when the main page's toggle changes.
                UpdateProfile();

                //要同time sync 的話要一起更新對應的UI
                DataCenter.UC_MainPage.PiPPbPSelfChecked = true;
                // Turns on the main page's toggle with that page's own PiPPbPSelfChecked raised,
                // the same guard pattern used here, so it shows the new state without sending
                // again.
                DataCenter.UC_MainPage.PIP_PBP_start_toggle.IsChecked = true;
                DataCenter.UC_MainPage.PiPPbPSelfChecked = false;

                // Recomputed after the sources and mode are stored, because DetectAudio compares
                // them to decide whether audio selection applies.
                DetectAudio();

                if (OnCheckMonitor != null)
                    OnCheckMonitor(3, null);
            }));
        }
        /// <summary>
        /// Does nothing during first load. Otherwise each call starts a new thread, so every user
        /// change sends its own command.
        /// </summary>
        private void SetPIP()
        {
            if (bFirstLoad)
                return;
            
            Thread UIThread = new System.Threading.Thread(new ThreadStart(SendRegData_PIP));
            UIThread.Start();
        }
        /// <summary>
        /// Same flow as SendRegData_PIP, but for PBP. The mode becomes 3 or 4 for those layouts and
        /// 2 otherwise.
        /// </summary>
        private void SendRegData_PBP()
        {
            this.Dispatcher.Invoke((Action)(() =>
            {

                //PBP
                if (RadioButton_PBP3.IsChecked == true)
                {
                    viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 3;
                }
                else if (RadioButton_PBP4.IsChecked == true)
                {
                    viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 4;
                }
                else
                {
                    viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 2;
                }
                MonitorFactory.ModelType Model = DataCenter.PelravelCurrentModelName;
                // UC32QD65 stores its single PBP source in PBPSource, while other models store all
                // four source boxes, including rows that are collapsed for the current layout.
                if (Model == MonitorFactory.ModelType.UC32QD65)
                {
                    viewModel.CurProfile.PIPPBP.PBPSource.CmdValue = PBP_Source1_combobox.SelectedIndex;
                }
                else
                {
                    viewModel.CurProfile.PIPPBP.P1Source.CmdValue = PBP_Source1_combobox.SelectedIndex;
                    viewModel.CurProfile.PIPPBP.P2Source.CmdValue = PBP_Source2_combobox.SelectedIndex;
                    viewModel.CurProfile.PIPPBP.P3Source.CmdValue = PBP_Source3_combobox.SelectedIndex;
                    viewModel.CurProfile.PIPPBP.P4Source.CmdValue = PBP_Source4_combobox.SelectedIndex;
                }

                DataCenter.UC_MainPage.viewModel.StartPBPX4();
                DataCenter.UC_MainPage.viewModel.UpdateBehavior(viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);

                // The payload is "mode,P1,P2,P3,P4" whichever branch ran above. For example, PBP3
                // with sources 0, 1, 2 and 0 gives "3,0,1,2,0", 9 bytes, which makes CMD_PBP 12
                // bytes after the header.
                PBP =
                    viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue.ToString() + "," +
                    viewModel.CurProfile.PIPPBP.P1Source.CmdValue.ToString() + "," +
                    viewModel.CurProfile.PIPPBP.P2Source.CmdValue.ToString() + "," +
                    viewModel.CurProfile.PIPPBP.P3Source.CmdValue.ToString() + "," +
                    viewModel.CurProfile.PIPPBP.P4Source.CmdValue.ToString();

                JSON_Bytes = null;
                JSON_Bytes = Encoding.ASCII.GetBytes(PBP);
                Array.Resize(ref DataCenter.CMD_PBP, 3 + JSON_Bytes.Length);
                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_PBP, 3, JSON_Bytes.Length);
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_PBP);

                UpdateProfile();

                //要同time sync 的話要一起更新對應的UI
                DataCenter.UC_MainPage.PiPPbPSelfChecked = true;
                DataCenter.UC_MainPage.PIP_PBP_start_toggle.IsChecked = true;
                DataCenter.UC_MainPage.PiPPbPSelfChecked = false;

                DetectAudio();

                if (OnCheckMonitor != null)
                    OnCheckMonitor(3, null);
            }));
        }
        /// <summary>
        /// Same gate as SetPIP: nothing is sent during first load, and each later change starts its
        /// own sender thread.
        /// </summary>
        private void SetPBP()
        {
            if (bFirstLoad)
                return;
            
            Thread UIThread = new System.Threading.Thread(new ThreadStart(SendRegData_PBP));
            UIThread.Start();
        }
        //PIPPBP
        private void SendRegData_Off()
        {
            // The profile and UI updates run on the dispatcher thread; the 500 × 10 ms sleep loop
            // after them waits about 5 seconds on this worker thread.
            this.Dispatcher.Invoke((Action)(() =>
            {
                // Mode 0 means off, the value DetectAudio treats as disabling the audio and
                // display switches.
                viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;

                DataCenter.UC_MainPage.viewModel.ClosePIPPBP();

                UpdateProfile();

                //要同time sync 的話要一起更新對應的UI
                DataCenter.UC_MainPage.PiPPbPSelfChecked = true;
                // Clears the main page's toggle under its guard so that page does not send a
                // second off command.
                DataCenter.UC_MainPage.PIP_PBP_start_toggle.IsChecked = false;
                DataCenter.UC_MainPage.PiPPbPSelfChecked = false;

                DetectAudio();
            }));
            for(int i = 0;i<500;i++)
            {
                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// Returns when the toggle was cleared by code, for example when PIPPBP_Start_Checked
        /// switches modes.
        /// </summary>
        private void PIPPBP_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            if (PiPPbPSelfChecked == true)
            {
                return;
            }
            
            // The UI is reset right away on the UI thread, while the off command runs on a worker
            // thread. OnCheckMonitor is therefore raised before the worker's Invoke has
            // necessarily run.
            PIBPBPChangeUI(false,"");
            Thread UIThread = new System.Threading.Thread(new ThreadStart(SendRegData_Off));
            UIThread.Start();

            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);
        }

        /// <summary>
        /// Only opens the restore confirmation canvas; opening it again while it is already visible
        /// has no effect.
        /// </summary>
        private void Restore_btn_pip_pbp_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_PIP_Msg_Restore_Setting_Canvas.Visibility != System.Windows.Visibility.Visible)
                Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Sets the controls only, not the profile: PIP tab, large size, source and location 0,
        /// two-source PBP and HDMI2 audio. Any profile change or send comes from the handlers these
        /// control changes raise.
        /// </summary>
        private void PIP_PBP_Default_Setting()
        {
            RadioButton_PIP.IsChecked = true;
            RadioButton_PBPLarge.IsChecked = true;
            PIP_Source_combobox.SelectedIndex = 0;
            PIP_Location_combobox.SelectedIndex = 0;
            RadioButton_PBP2.IsChecked = true;
            PBP_Source1_combobox.SelectedIndex = 0;
            PBP_Source2_combobox.SelectedIndex = 0;
            PBP_Source3_combobox.SelectedIndex = 0;
            PBP_Source4_combobox.SelectedIndex = 0;
            PIP_HDMI2.IsChecked = true;
        }

        /// <summary>
        /// Decides whether the audio and display switches apply and shows the matching audio
        /// options. Off disables both. PIP enables them unless the PIP source equals the main
        /// input. PBP on UC32QD65 enables them unless PBPSource equals the main input. Other models
        /// enable PBP unless all sources in use are equal. For example, PBP3 with P1 = P2 = P3 = 1
        /// disables them, and changing P3 to 2 enables them.
        /// </summary>
        private void DetectAudio()
        {
            bool IsEnable = false;
            MonitorFactory.ModelType Model;

            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue > 0)
            {
                //PIP
                if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 1)
                {
                    viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                    viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                    IsEnable = true;

                    Model = DataCenter.PelravelCurrentModelName;
                    if (Model == MonitorFactory.ModelType.UC32QD65)
                    {
                        if (viewModel.CurProfile.PIPPBP.PIPSource.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue)
                        {
                            viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                            viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                            IsEnable = false;
                        }
                    }
                    else
                    {
                        if (viewModel.CurProfile.PIPPBP.P2Source.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue)
                        {
                            viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                            viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                            IsEnable = false;
                        }
                    }
                }
                else//PBP
                {
                    if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue >= 2)
                    {
                        viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                        viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                        IsEnable = true;

                        Model = DataCenter.PelravelCurrentModelName;
                        if (Model == MonitorFactory.ModelType.UC32QD65)
                        {
                            if (viewModel.CurProfile.PIPPBP.PBPSource.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue)
                            {
                                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                IsEnable = false;
                            }
                        }
                        else
                        {
                            // Only the sources the layout uses are compared, so a differing P4
                            // does not count in the two- or three-source layouts.
                            switch (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue)
                            {
                                case 2:
                                    if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue)
                                    {
                                        viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                        viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                        IsEnable = false;
                                    }
                                    break;
                                case 3:
                                    if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue &&
                                        viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P3Source.CmdValue)
                                    {
                                        viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                        viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                        IsEnable = false;
                                    }
                                    break;
                                case 4:
                                    if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue &&
                                        viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P3Source.CmdValue &&
                                        viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P4Source.CmdValue)
                                    {
                                        viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                        viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                        IsEnable = false;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                        viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                        IsEnable = true;
                    }
                }
            }
            else
            {
                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                IsEnable = false;
            }

            // Both audio grids are collapsed first, then only the one for this model is shown: two
            // options on UC32QD65, four on others.
            if (IsEnable == true)
            {
                Grid_Audio_2.Visibility = System.Windows.Visibility.Collapsed;
                Grid_Audio_4.Visibility = System.Windows.Visibility.Collapsed;

                Model = DataCenter.PelravelCurrentModelName;
                if (Model == MonitorFactory.ModelType.UC32QD65)
                {
                    Grid_Audio_2.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    Grid_Audio_4.Visibility = System.Windows.Visibility.Visible;

                    // The radio buttons may not exist yet when this runs early in the control's
                    // life, so the four-option radios are synced from AudioSwitch only when all of
                    // them are present.
                    if (PIP_HDMI1 != null && PIP_HDMI2 != null && PIP_DP != null && PIP_TypeC != null)
                    {
                        if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 0)
                        {
                            PIP_HDMI1.IsChecked = true;
                        }
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 1)
                        {
                            PIP_HDMI2.IsChecked = true;
                        }
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 2)
                        {
                            PIP_DP.IsChecked = true;
                        }
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 3)
                        {
                            PIP_TypeC.IsChecked = true;
                        }
                    }
                }
            }
            else
            {
                Grid_Audio_2.Visibility = System.Windows.Visibility.Collapsed;
                Grid_Audio_4.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each click creates a new dialog and subscribes to its FileOk event, so the export runs
        /// only when the user confirms a file name.
        /// </summary>
        private void ExportProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Text file|*.txt";
            saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(saveFileDialog_FileOk);
            saveFileDialog.ShowDialog();
        }

        private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Writes the profile as it is when OK is pressed to the chosen path.
            pEditor.ExportProfile(saveFileDialog.FileName, viewModel.CurProfile);
        }
        #endregion

        #region Color_Temperature
        /// <summary>
        /// Sends the slider RGB values to the monitor when the mouse is released, then updates the
        /// text boxes. When each channel is in 0–255 it packs them as R*65536 + G*256 + B. For
        /// example, 255, 128, 0 gives 16744448, shown as "FF8000".
        /// </summary>
        private void Color_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);

            DataCenter.UC_MainPage.viewModel.SetColorValue((int)ColorR.Value, (int)ColorG.Value, (int)ColorB.Value);

            RValue.Text = ((int)ColorR.Value).ToString();
            GValue.Text = ((int)ColorG.Value).ToString();
            BValue.Text = ((int)ColorB.Value).ToString();
            int MonitorColorValue = ((int)ColorR.Value) * 65536 + ((int)ColorG.Value) * 256 + ((int)ColorB.Value);
            ColorValue.Text = MonitorColorValue.ToString("X6");

            // Lets the main page react to the changed color values.
            DataCenter.UC_MainPage.OnProfileChanged();
        }

        private void Color_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Toggles the border and canvas together, choosing the action from the border's state.
        /// After MouseLeave hides only the canvas, the border is still Visible, so the next click
        /// hides both rather than reopening.
        /// </summary>
        private void Btn_ColorTemper_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (ColorPanel_Setting_Border.Visibility == System.Windows.Visibility.Hidden)
            {
                ColorPanel_Setting_Border.Visibility = System.Windows.Visibility.Visible;
                ColorPanel_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                ColorPanel_Setting_Border.Visibility = System.Windows.Visibility.Hidden;
                ColorPanel_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }

        private void ColorPanel_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            ColorPanel_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        #endregion

        #region RefreshRate
        /// <summary>
        /// Acts only when the custom bottom location is selected. It copies the slider position
        /// kept in DataCenter into the profile, builds the position commands from it and sends them
        /// to the monitor index reported by monitorCtrlUnit. Other locations send nothing here.
        /// </summary>
        private void Slider_RefreshRate_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (RefreshRate_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> bCmdLst_RefreshRatePos = new List<BaseCmd>();
                viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_X;
                viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Y;
                bCmdLst_RefreshRatePos.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));
                GamingMonitor.CMDs allCmd = new GamingMonitor.CMDs();
                allCmd.SetCMDs(bCmdLst_RefreshRatePos);
                monitorCtrlUnit.SendCMD(allCmd, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Same show/hide pattern as the color panel button, using the border's state to decide.
        /// </summary>
        private void Btn_refresh_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (RefreshRate_Setting_Border.Visibility == System.Windows.Visibility.Hidden)
            {
                RefreshRate_Setting_Border.Visibility = Visibility.Visible;
                RefreshRate_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                RefreshRate_Setting_Border.Visibility = Visibility.Hidden;
                RefreshRate_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides only the canvas, so the next settings-button click sees the border still Visible
        /// and hides both.
        /// </summary>
        private void RefreshRate_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            RefreshRate_Setting_Canvas.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
