/*
 * Drives the picture-in-picture (PIP) and picture-by-picture (PBP) controls of the profile editor.
 * It also handles the color, refresh-rate counter position, restore-default pop-ups and profile
 * export and delete actions. Toggling the start switch picks PIP or PBP from the mode radio button
 * and updates the UI, then hands the send to a worker thread. That thread marshals control reads
 * and profile writes onto the dispatcher, shows a split-window mask, waits five seconds and closes
 * it. PIP and PBP send a comma-separated ASCII payload placed after three leading bytes of a
 * shared DataCenter command buffer, while turning the mode off sends commands through
 * monitorCtrlUnit instead. PiPPbPSelfChecked is raised around programmatic toggle changes so the
 * toggle handlers ignore them, and DetectAudio runs after each send to decide whether the audio
 * and display switch panels are offered.
 */
using Microsoft.Win32;
using MonitorControlLibrary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;

using System.Text;
using System.Threading;

using System.ComponentModel;
using GamingMonitor;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Microsoft.Win32.TaskScheduler;
using System.Runtime.CompilerServices;
using System.Diagnostics.Eventing.Reader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;


namespace UC_Dynamic
{
    /// <summary>
    /// Interaction logic for UC_Mode_Detail_Setting_Creator.xaml
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {

        /// <summary>
        /// Handler for the start toggle being checked. It returns at once when the change came from
        /// code, otherwise notifies OnCheckMonitor subscribers first. It then clears the opposite
        /// mode's toggle and runs the chosen mode's UI update and send.
        /// </summary>
        public void PIPPBP_Start_Checked(object sender, RoutedEventArgs e)
        {
            if (PiPPbPSelfChecked)
                return;
            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);

            // RadioButton_PBP being checked selects PBP; any other state, including an unset
            // (null) IsChecked, selects PIP.
            if (RadioButton_PBP.IsChecked == true)
            {
                // The flag is raised only around the programmatic uncheck, so handlers on this
                // instance that test it skip the change, and lowered right after so user clicks
                // are handled again.
                PiPPbPSelfChecked = true;
                if (pip_start_toggle.IsChecked == true)
                    pip_start_toggle.IsChecked = false;
                PiPPbPSelfChecked = false;

                PIBPBPChangeUI(true, "PBP");
                SetPBP();
            }
            else
            {
                PiPPbPSelfChecked = true;
                if (pbp_start_toggle.IsChecked == true)
                    pbp_start_toggle.IsChecked = false;
                PiPPbPSelfChecked = false;

                PIBPBPChangeUI(true, "PIP");
                SetPIP();
            }
        }
            /// <summary>
            /// Runs on a worker thread started by SetPIP. The first Dispatcher.Invoke reads the
            /// controls and updates the profile and UI on the UI thread. The thread then sleeps
            /// five seconds while the split-window mask is shown, and a second Invoke closes the
            /// mask.
            /// </summary>
            private void SendRegData_PIP()
            {
                this.Dispatcher.Invoke(() =>
                {
                    // Size values: small gives 0, the RadioButton_PBPMedium branch gives 1, and
                    // anything else gives 2.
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

                    // For the three model types in this condition the source index goes to
                    // PIPSource; for every other model it goes to P2Source.
                    if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.PELRAVEL_Optix_MAG274UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG321UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG323UPF)
                    {
                        viewModel.CurProfile.PIPPBP.PIPSource.CmdValue = PIP_Source_combobox.SelectedIndex;
                    }
                    else
                    {
                        viewModel.CurProfile.PIPPBP.P2Source.CmdValue = PIP_Source_combobox.SelectedIndex;
                    }

                    viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue = PIP_Location_combobox.SelectedIndex;
                    // PIPPBPOff value 1 marks PIP mode; PBP uses 2 to 4 and off uses 0, which is
                    // how DetectAudio reads it.
                    viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 1;

                    DataCenter.UC_MainPage_Creator.viewModel.StartPBPX4();
                    DataCenter.UC_MainPage_Creator.viewModel.UpdateBehavior(viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);

                    // The mask window is shared through DataCenter and created on first use, so a
                    // send running on another thread reuses the same instance.
                    if (DataCenter._W_PopMask_SplitWindow == null)
                        DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                    DataCenter._W_PopMask_SplitWindow.Show();

                    // The payload is mode, size, P2Source and location joined by commas. For
                    // example, PIP with size value 2, source 0 and location 3 gives "1,2,0,3".
                    PIP = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue.ToString() + "," + viewModel.CurProfile.PIPPBP.PIPSize.CmdValue.ToString()
                        + "," + viewModel.CurProfile.PIPPBP.P2Source.CmdValue.ToString()
                        + "," + viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue.ToString();

                    JSON_Bytes = null;
                    JSON_Bytes = System.Text.Encoding.ASCII.GetBytes(PIP);

                    // Array.Resize keeps the buffer's first three bytes as they are, and the ASCII
                    // payload is copied in after them. "1,2,0,3" is 7 bytes, so the buffer becomes
                    // 10 bytes long. Resizing on every send keeps the buffer length equal to three
                    // plus the current payload.
                    Array.Resize(ref DataCenter.CMD_PIP, 3 + JSON_Bytes.Length);
                    Array.Copy(JSON_Bytes, 0, DataCenter.CMD_PIP, 3, JSON_Bytes.Length);
                    CS_CommonAPI.C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_PIP);

                    UpdateProfile();

                    // The main page instance's toggle is checked with its guard flag raised, so
                    // its checked handler returns early instead of starting another send.
                    DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = true;
                    DataCenter.UC_MainPage_Creator.PIP_PBP_start_toggle.IsChecked = true;
                    DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = false;

                    // Must run after the profile values above are set, because it reads PIPPBPOff
                    // and the source values to decide the audio panels.
                    DetectAudio();

                });
                //wait 5 seconds (on this worker thread) before closing the mask
                Thread.Sleep(5000);
                this.Dispatcher.Invoke(() =>
                {
                    // A send started meanwhile may already have closed it.
                    if (DataCenter._W_PopMask_SplitWindow != null)
                        DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
                });
            }
        /// <summary>
        /// bFirstLoad suppresses sends while the controls are being filled during loading. The send
        /// runs on its own thread so the five-second wait inside it never blocks the UI thread.
        /// </summary>
        private void SetPIP()
        {
            if (bFirstLoad)
                return;
            Thread odosend = new Thread(SendRegData_PIP);
            odosend.Start();
        }

        /// <summary>
        /// Same flow as SendRegData_PIP, but for PBP: the mode comes from the screen-count radio
        /// buttons, the sources from the combo boxes, and the payload goes into DataCenter.CMD_PBP.
        /// </summary>
        private void SendRegData_PBP()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Three screens give 3, four give 4, and anything else, including the two-screen
                // button, gives 2.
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

                // The three listed model types store a single PBPSource; every other model gets
                // all four per-window sources, even when fewer windows are in use.
                if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.PELRAVEL_Optix_MAG274UPF ||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG321UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG323UPF)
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
                DataCenter.UC_MainPage_Creator.viewModel.StartPBPX4();
                DataCenter.UC_MainPage_Creator.viewModel.UpdateBehavior(viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);

                if (DataCenter._W_PopMask_SplitWindow == null)
                    DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                DataCenter._W_PopMask_SplitWindow.Show();

                // The payload is the mode followed by the P1 to P4 sources. For example, three
                // screens with sources 0,1,2,0 give "3,0,1,2,0", which is 9 ASCII bytes in a
                // 12-byte buffer.
                PBP = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue.ToString() + "," + viewModel.CurProfile.PIPPBP.P1Source.CmdValue.ToString()
                    + "," + viewModel.CurProfile.PIPPBP.P2Source.CmdValue.ToString()
                    + "," + viewModel.CurProfile.PIPPBP.P3Source.CmdValue.ToString()
                    + "," + viewModel.CurProfile.PIPPBP.P4Source.CmdValue.ToString();

                JSON_Bytes = null;
                JSON_Bytes = System.Text.Encoding.ASCII.GetBytes(PBP);

                // Same resize-and-copy as the PIP buffer; the three leading bytes of
                // DataCenter.CMD_PBP stay as they are.
                Array.Resize(ref DataCenter.CMD_PBP, 3 + JSON_Bytes.Length);
                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_PBP, 3, JSON_Bytes.Length);
                CS_CommonAPI.C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_PBP);

                UpdateProfile();

                DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = true;
                DataCenter.UC_MainPage_Creator.PIP_PBP_start_toggle.IsChecked = true;
                DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = false;

                DetectAudio();

            });
            //wait 5 seconds (on this worker thread) before closing the mask
            Thread.Sleep(5000);
            this.Dispatcher.Invoke(() =>
            {
                // A send started meanwhile may already have closed it.
                if (DataCenter._W_PopMask_SplitWindow != null)
                    DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
            });
        }

        /// <summary>
        /// Same load guard and worker-thread start as SetPIP, for the PBP send.
        /// </summary>
        private void SetPBP()
        {
            if (bFirstLoad)
                return;
            Thread odosend = new Thread(SendRegData_PBP);
            odosend.Start();
        }

        /// <summary>
        /// Turning the mode off does not use the byte-buffer path. It zeroes PIPPBPOff, closes the
        /// main page's PIP/PBP state, sends a ctl_pip_hotkey command with value 0, and passes the
        /// whole PIPPBP block with the current input source to SetPIPPBP. All of this happens on
        /// the UI thread before the mask wait.
        /// </summary>
        private void SendRegData_Off()
        {
            this.Dispatcher.Invoke(() =>
            {
                // Zeroed first because the hotkey command below and DetectAudio both read this
                // value; with 0, DetectAudio hides both audio panels.
                viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                DataCenter.UC_MainPage_Creator.viewModel.ClosePIPPBP();

                CMDs DeviceSetCmds = new CMDs();
                DeviceSetCmds.SetCMDs(new GamingMonitor.TabPage.Profile.Info.BaseCmd() { CmdType = MonitorControlLibrary.CommandType.ctl_pip_hotkey, CmdValue=  viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue });
                monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());

                monitorCtrlUnit.SetPIPPBP(viewModel.CurProfile.PIPPBP, viewModel.CurProfile.Global.InputSource.CmdValue);

                if (DataCenter._W_PopMask_SplitWindow == null)
                    DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                DataCenter._W_PopMask_SplitWindow.Show();

                UpdateProfile();

                DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = true;
                // Unchecking with the guard raised keeps the unchecked handler on that instance
                // from starting a second off send.
                DataCenter.UC_MainPage_Creator.PIP_PBP_start_toggle.IsChecked = false;
                DataCenter.UC_MainPage_Creator.PiPPbPSelfChecked = false;

                DetectAudio();

            });
            //wait 5 seconds (on this worker thread) before closing the mask
            Thread.Sleep(5000);
            this.Dispatcher.Invoke(() =>
            {
                // A send started meanwhile may already have closed it.
                if (DataCenter._W_PopMask_SplitWindow != null)
                    DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
            });
        }
        /// <summary>
        /// Ignores changes made by code. For a user uncheck it resets the UI to the off state,
        /// starts the off send on a worker thread, and only then notifies OnCheckMonitor
        /// subscribers.
        /// </summary>
        private void PIPPBP_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            if (PiPPbPSelfChecked)
                return;

            PIBPBPChangeUI(false, "");
            Thread odosend = new Thread(SendRegData_Off);
            odosend.Start();
            if (OnCheckMonitor != null)
                OnCheckMonitor(null, null);
        }

        /// <summary>
        /// Only opens the restore confirmation; PIP_Setting_Message_Restore_Click and
        /// PIP_Setting_Message_Cancel_Click close it.
        /// </summary>
        private void Restore_btn_pip_pbp_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_PIP_Msg_Restore_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets the controls only and sends nothing itself. Any device update comes from handlers
        /// those controls raise when their state changes, such as RadioButton_PIPChecked.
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
        /// Decides whether the audio and display switches are enabled and which audio panel shows.
        /// In PIP they stay enabled unless the picture source equals the main input source. In PBP
        /// they stay enabled unless the sources compared below are all the same, and off disables
        /// them. For example, three PBP windows with sources 1,1,2 keep them enabled, while 1,1,1
        /// disables them.
        /// </summary>
        private void DetectAudio()
        {
            bool check = false;
            
            if(viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue>0)
            {
                //pip audio
                if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 1)
                {
                    viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                    viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                    check = true;

                    // For the listed model types the PIP source is compared with the global input
                    // source; other models compare P2Source instead.
                    if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.PELRAVEL_Optix_MAG274UPF ||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG321UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG323UPF)
                    {
                        if (viewModel.CurProfile.PIPPBP.PIPSource.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue)
                        {
                            viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                            viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                            check = false;
                        }
                    }
                    else
                    {
                        if (viewModel.CurProfile.PIPPBP.P2Source.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue)
                        {
                            viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                            viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                            check = false;
                        }
                    }
                       
                }
                //pbp audio
                else if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue >= 2) //pbp 2,3,4 screen
                {
                    viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                    viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                    check = true;

                    // For the listed model types the single PBPSource is compared with the global
                    // input source rather than the windows with each other.
                    if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.PELRAVEL_Optix_MAG274UPF ||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG321UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG323UPF)
                    {
                        if (viewModel.CurProfile.PIPPBP.PBPSource.CmdValue == viewModel.CurProfile.Global.InputSource.CmdValue )
                        {
                            viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                            viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                            check = false;
                        }
                    }
                    else
                    {
                        // Only the windows in use are compared: two windows check P1 and P2, three
                        // add P3, and four add P4.
                        if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 2)
                        {
                            if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue)
                            {
                                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                check = false;
                            }
                        }
                        else if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 3)
                        {
                            if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue && viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P3Source.CmdValue)
                            {
                                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                check = false;
                            }
                        }
                        else if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 4)
                        {
                            if (viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P2Source.CmdValue && viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P3Source.CmdValue && viewModel.CurProfile.PIPPBP.P1Source.CmdValue == viewModel.CurProfile.PIPPBP.P4Source.CmdValue)
                            {
                                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                check = false;
                            }
                        }
                    }

                }
                else
                {
                    viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = true;
                    viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = true;
                    check = true;
                }
            }
            else
            {
                viewModel.CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                viewModel.CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                check = false;
            }

            // check mirrors the enabled state set above. Both panels are collapsed first so that
            // exactly one shows: the two-option panel for the listed model types and the
            // four-option panel for all others.
            if (check == true)
            {
                Grid_Audio_2.Visibility = Visibility.Collapsed;
                Grid_Audio_4.Visibility = Visibility.Collapsed;

                if (DataCenter.PelravelCurrentModelName == MonitorControlLibrary.MonitorFactory.ModelType.PELRAVEL_Optix_MAG274UPF ||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG321UPF||DataCenter.PelravelCurrentModelName==MonitorFactory.ModelType.PELRAVEL_Optix_MAG323UPF)
                {
                    Grid_Audio_2.Visibility = Visibility.Visible;
                }
                else
                {
                    Grid_Audio_4.Visibility = Visibility.Visible;

                    // The four audio buttons are set only if all of them exist. AudioSwitch values
                    // 0 to 3 select HDMI1, HDMI2, DP and Type-C; any other value leaves the
                    // buttons as they are.
                    if (PIP_HDMI1 != null && PIP_HDMI2 != null && PIP_DP != null && PIP_TypeC != null)
                    {
                        if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 0)
                            PIP_HDMI1.IsChecked = true;
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 1)
                            PIP_HDMI2.IsChecked = true;
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 2)
                            PIP_DP.IsChecked = true;
                        else if (viewModel.CurProfile.PIPPBP.AudioSwitch.CmdValue == 3)
                            PIP_TypeC.IsChecked = true;
                    }
                }
            }
            else
            {
                Grid_Audio_2.Visibility = Visibility.Collapsed;
                Grid_Audio_4.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// A new dialog is created on each click, so the FileOk handler is attached once per
        /// dialog. The export happens in that handler only when the user confirms a file name.
        /// </summary>
        private void ExportProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Text file|*.txt";
            saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            saveFileDialog.ShowDialog();
        }
        
        private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Exports the main page instance's current profile, which is read through DataCenter
            // rather than this control's viewModel.
            pEditor.ExportProfile(saveFileDialog.FileName, DataCenter.UC_MainPage_Creator.viewModel.CurProfile);
        }

        /// <summary>
        /// Pushes the slider RGB values to the main page's view model, mirrors each channel as
        /// text, and shows the combined hex code.
        /// </summary>
        private void Color_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(OnCheckMonitor != null)
                OnCheckMonitor(null, null);

            DataCenter.UC_MainPage_Creator.viewModel.SetColorValue((int)ColorR.Value, (int)ColorG.Value, (int)ColorB.Value);
            RValue.Text = ((int)ColorR.Value).ToString();
            GValue.Text = ((int)ColorG.Value).ToString();
            BValue.Text = ((int)ColorB.Value).ToString();

            // Packs the channels as R*65536 + G*256 + B. For example, 255, 128, 0 gives 16744448,
            // which the X6 format shows as "FF8000", zero-padded to six digits.
            int c = (int)ColorR.Value*256*256 + (int)ColorG.Value*256 + (int)ColorB.Value;
            ColorValue.Text = ((int)c).ToString("X6");
            DataCenter.UC_MainPage_Creator.OnProfileChanged();
        }


        private void Color_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Toggles the color panel and its canvas together; the canvas alone is also hidden when
        /// the mouse leaves it.
        /// </summary>
        private void Btn_ColorTemper_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (ColorPanel_Setting_Border.Visibility == Visibility.Hidden)
            {
                ColorPanel_Setting_Border.Visibility = Visibility.Visible;
                ColorPanel_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                ColorPanel_Setting_Border.Visibility = Visibility.Hidden;
                ColorPanel_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }
        private void ColorPanel_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            ColorPanel_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// On slider release, and only in customized location mode, copies the shared X and Y
        /// slider positions from DataCenter into the profile and sends the position commands built
        /// from them.
        /// </summary>
        private void Slider_RefreshRate_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (RefreshRate_Location_Customized_Bottom.IsChecked == true)
            {
                List<GamingMonitor.TabPage.Profile.Info.BaseCmd> baseCmds = new List<GamingMonitor.TabPage.Profile.Info.BaseCmd>();
                viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_Creator_X;
                viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Creator_Y;

                baseCmds.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));

                CMDs DeviceSetCmds = new CMDs();
                DeviceSetCmds.SetCMDs(baseCmds);
                monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
            }

        }


        /// <summary>
        /// Same toggle pattern as the color panel, for the refresh-rate settings border and canvas.
        /// </summary>
        private void Btn_refresh_Setting_Click(object sender, RoutedEventArgs e)
        {
            if (RefreshRate_Setting_Border.Visibility == Visibility.Hidden)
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


        private void RefreshRate_Setting_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            RefreshRate_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Handles the location radio buttons by their string Tag. Tags "0" to "3" store the fixed
        /// location in the profile and in Refresh_Location, send one fps_counter_location command,
        /// and hide the position sliders. Any other tag value does nothing.
        /// </summary>
        private void RefreshRate_Location_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton RB_Button = sender as RadioButton;
            List<GamingMonitor.TabPage.Profile.Info.BaseCmd> baseCmds = new List<GamingMonitor.TabPage.Profile.Info.BaseCmd>();
            CMDs DeviceSetCmds = new CMDs();

            switch (RB_Button.Tag)
            {
                case "0":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 0;
                    Refresh_Location = 0;
                    baseCmds.Add(new BaseCmd() { CmdType = MonitorControlLibrary.CommandType.fps_counter_location, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });

                    DeviceSetCmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
                    break;
                case "1":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 1;
                    Refresh_Location = 1;
                    baseCmds.Add(new BaseCmd() { CmdType = MonitorControlLibrary.CommandType.fps_counter_location, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });

                    DeviceSetCmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
                    break;
                case "2":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 2;
                    Refresh_Location = 2;
                    baseCmds.Add(new BaseCmd() { CmdType = MonitorControlLibrary.CommandType.fps_counter_location, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });

                    DeviceSetCmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
                    break;
                case "3":
                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 3;
                    Refresh_Location = 3;
                    baseCmds.Add(new BaseCmd() { CmdType = MonitorControlLibrary.CommandType.fps_counter_location, CmdValue = viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue });

                    DeviceSetCmds.SetCMDs(baseCmds);
                    monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
                    Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
                    Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
                    break;
                // Customized location shows the sliders and loads their shared DataCenter position
                // into both the profile and the sliders. It sends the position commands only while
                // refresh_rate_toggle is on, and sends no fps_counter_location command.
                case "4":
                    Slider_RefreshRate_Creator_X.Visibility = Visibility.Visible;
                    Slider_RefreshRate_Creator_Y.Visibility = Visibility.Visible;
                    viewModel.CurProfile.Gaming.RefreshRatePX = DataCenter.Slider_RefreshRate_Creator_X;
                    viewModel.CurProfile.Gaming.RefreshRatePY = DataCenter.Slider_RefreshRate_Creator_Y;
                    Slider_RefreshRate_Creator_X.SetFeedBackValue(viewModel.CurProfile.Gaming.RefreshRatePX);
                    Slider_RefreshRate_Creator_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.RefreshRatePY);

                    Refresh_Location = 4;

                    viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue = 4;
                    if (refresh_rate_toggle.IsChecked == true)
                    {
                        List<GamingMonitor.TabPage.Profile.Info.BaseCmd> baseCmds_customerized = new List<GamingMonitor.TabPage.Profile.Info.BaseCmd>();
                        baseCmds_customerized.AddRange(viewModel.CurProfile.BuildRefreshRatePositionCMD(viewModel.CurProfile.Gaming.RefreshRatePX, viewModel.CurProfile.Gaming.RefreshRatePY));

                        DeviceSetCmds.SetCMDs(baseCmds_customerized);
                        monitorCtrlUnit.SendCMD(DeviceSetCmds, monitorCtrlUnit.GetMonitorIndex());
                    }
                    break;
                default: break;
            }
        }


        /// <summary>
        /// Each Cancel handler below only hides its pop-up; each Restore or Delete handler hides it
        /// and then runs the matching default or delete work.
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
            PIP_PBP_Default_Setting();
        }

        private void Alarm_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Alarm_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Alarm_Default_Setting();
        }

        private void Assistance_Setting_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void Assistance_Setting_Message_Restore_Click(object sender, RoutedEventArgs e)
        {
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Assistance_Default_Setting();
        }

        private void AppLink_Delete_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
        }

        private void AppLink_Delete_Message_Delete_Click(object sender, RoutedEventArgs e)
        {
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
            AppLink_Delete_Work();
        }
  
        /// <summary>
        /// Toggles the delete confirmation pop-up; the actual deletion waits for
        /// AppLink_Delete_Message_Delete_Click.
        /// </summary>
        private void DeleteProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility == Visibility.Hidden)
            {
                Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// App links are removed and their UI rebuilt before the profile itself is deleted by file
        /// name, and the shared OSD pop-up window is closed last.
        /// </summary>
        private void AppLink_Delete_Work()
        {
            DataCenter.UC_MainPage_Creator.viewModel.RemoveAllAppLink();
            App_Link_UI();

            DataCenter.UC_MainPage_Creator.DeleteCurrentProfile(viewModel.CurProfile.FileName);
            DataCenter._W_OSDPopContent.Close_Window();
        }



        /// <summary>
        /// Changing the PIP option re-sends the PIP settings only while the PIP toggle is on.
        /// Otherwise the choice stays in the controls until PIP starts.
        /// </summary>
        private void RadioButton_PIPChecked(object sender, RoutedEventArgs e)
        {
            if (pip_start_toggle.IsChecked==true)
                SetPIP();
        }
    }
}
