/*
 * Responds to the monitor's macro key, applies per-model feature flags, and builds the row of mode
 * buttons. RunGamingOSDMacroKey reads the action chosen for the current model from the registry.
 * It applies that action to the current profile, the OSD page or the monitor, then sends a
 * LaunchDC message carrying "False" through C_Client. UpdateUI and Init_MonitorModelCheck set
 * DataCenter's support flags and some control states from the detected model type.
 * StackButtonArray, StackButtonNameArray and StringStyleArray are kept in step by slot, with slot
 * i in grid column i * 2 and the add button after the last profile button. ModifyButtonArray edits
 * those slots, and ChangeZone resizes the zone that holds them.
 */
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Threading;
using System.Xml.Linq;

using GamingMonitor.Interface;
using System.Xml.Serialization;


namespace UC_Dynamic
{
    public partial class UC_MainPage : UserControl , ITabPage
    {
        /// <summary>
        /// Runs on its own thread. Showing and closing are marshalled to the UI thread with a synchronous
        /// Invoke. The five-second Sleep runs on this thread between them, while the split-window mask
        /// is shown. Any exception is swallowed, so a failed mask never reaches the caller.
        /// </summary>
        private void SendRegData_PIPPBP()
        {                      
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    // The mask window is created once and kept in DataCenter, so this method and
                    // the SplitAction macro case show and close the same instance.
                    if (DataCenter._W_PopMask_SplitWindow == null)
                    {
                        DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                    }
                    DataCenter._W_PopMask_SplitWindow.Show();
                }));
                // The mask stays up for five seconds before ClosePopWindow.
                Thread.Sleep(5000);
                Dispatcher.Invoke(new Action(() =>
                {
                    DataCenter._W_PopMask_SplitWindow.ClosePopWindow();
                }));
            }catch { }
        }

        /// <summary>
        /// Selects the tab of the profile with this file name and clicks its mode button, on the OSD's
        /// dispatcher: the macro key's Profile action and the smart profile switch this way.
        /// </summary>
        public void SwitchToProfile(string index)
        {
            foreach (TabInfo data in DataCenter.UC_MainPage_OSD.viewModel.TabCollection)
            {
                // Matches the file name (the registry value SetProfile, or a face's profile)
                // against each tab's FileName. Every tab with that FileName gets selected and
                // clicked, so duplicate file names select more than one.
                if (index == data.Info.FileName)
                {
                    data.TabSelected = true;
                    // Each match queues one action on the OSD's dispatcher. That action rescans
                    // the whole collection by position, so tab i uses stack button StandardNumber
                    // + i - 1. With StandardNumber 3, tab 2 uses button 4.
                    DataCenter.UC_MainPage_OSD.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            int i = 0;
                            foreach (TabInfo data2 in DataCenter.UC_MainPage_OSD.viewModel.TabCollection)
                            {
                                if (data2.Info.FileName == data.Info.FileName)
                                {
                                    DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].TabSelected = true;
                                    RadioButton ss = DataCenter.UC_MainPage.StackButtonArray[DataCenter.StandardNumber + i - 1].stack_button;
                                    ss.IsChecked = true;
                                    // The handler is called directly after the button is checked,
                                    // with null event args, so the profile switch runs without a
                                    // real click.
                                    DataCenter.UC_MainPage.stack_button_Click(ss, null);
                                }

                                i++;
                            }
                        }
                        catch { }
                    }), null);
                }
            }
        }

        /// <summary>
        /// Runs the macro key action for the current model, then reports back through the LaunchDC
        /// message.
        /// </summary>
        public void RunGamingOSDMacroKey()
        {            
            // The coordinator, model and selected monitor index are refreshed on every call. The
            // \MicroKey\<model> keys read below therefore belong to the model that is current now.
            Micro_devCoordinator = DeviceCoordinator.GetInstance();
            Micro_CurrentModel = (MonitorFactory.ModelType)Micro_devCoordinator.GetCurrentModel();
            DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
            // Nothing runs unless the root LaunchDC value is exactly "True". The LaunchDC reply at
            // the end is sent only inside this branch.
            if (CRegistry.GetKeyValue("", "LaunchDC") == "True")
            {
                MicroKeyUnit.FuncActive Micro_FuncActive = MicroKeyUnit.FuncActive.Foreground;
                try
                {
                    // An empty SelectedFunction counts as 0. A value Convert.ToInt16 cannot parse
                    // throws before the cast, is caught, and leaves the Foreground default in
                    // place.
                    string strMicro_FuncActive = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "SelectedFunction");
                    int iMicro_FuncActive = 0;
                    if (strMicro_FuncActive != "")
                    {
                        iMicro_FuncActive = Convert.ToInt16(strMicro_FuncActive);
                    }
                    Micro_FuncActive = (MicroKeyUnit.FuncActive)iMicro_FuncActive;
                }
                catch { }
                // Foreground and Brightness only log, and RefreshRate does nothing. Every other
                // case acts on the current profile, the OSD page or the monitor.
                switch (Micro_FuncActive)
                {
                    case MicroKeyUnit.FuncActive.Foreground:
                        Log.Print("Microkey Foreground : UC_MainPage => " + Micro_CurrentModel.ToString());
                        break;
                    case MicroKeyUnit.FuncActive.SwitchSplitWindow:
                        Log.Print("Microkey SwitchSplitWindow : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // Runs the split-window settings button's handler directly, passing null
                        // for both sender and event args.
                        Btn_SplitWindow_Setting_Click(null, null);
                        break;
                    case MicroKeyUnit.FuncActive.SplitAction:
                        Log.Print("Microkey SplitAction : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // The mask is shown here on the calling thread, and the rest of the work
                        // goes to SendRegData_Macro on a new thread.
                        if (DataCenter._W_PopMask_SplitWindow == null)
                        {
                            DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                        }
                        DataCenter._W_PopMask_SplitWindow.Show();
                        Thread t5 = new Thread(SendRegData_Macro);
                        t5.Start();
                        break;
                    case MicroKeyUnit.FuncActive.Profile:
                        try
                        {
                            // With one tab or none there is nothing to switch to. SetProfile holds
                            // a profile file name, which SwitchToProfile matches against each
                            // tab's FileName.
                            if (DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count > 1)
                            {
                                string index = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "SetProfile");
                                int TabCollectionCount = DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count;
                                Log.Print("Microkey Profile : UC_MainPage => " + Micro_CurrentModel.ToString());
                                SwitchToProfile(index);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Print("Microkey Profile : UC_MainPage => Exception" + ex.ToString());
                        }
                        break;
                    case MicroKeyUnit.FuncActive.ProfileSwitch:
                        Log.Print("Microkey ProfileSwitch : UC_MainPage => " + Micro_CurrentModel.ToString());
                        try
                        {
                            // Searches from tab 1 for the selected tab, so tab 0 is never chosen,
                            // then moves to the next tab and wraps back to 1. With 4 tabs and tab
                            // 2 selected: 2 + 1 = 3, so tab 3 is chosen. With tab 3 selected: 4 %
                            // 4 = 0, so tab 1 is chosen. If no tab from 1 up is selected, the loop
                            // ends at 4, and 5 % 4 = 1 gives tab 1.
                            int tabSelectdIndex = 0;
                            int TabCollectionCount = DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count;
                            if (TabCollectionCount > 1)
                            {
                                tabSelectdIndex = 1;
                                while (tabSelectdIndex < TabCollectionCount)
                                {
                                    if (DataCenter.UC_MainPage_OSD.viewModel.TabCollection[tabSelectdIndex].TabSelected)
                                        break;
                                    tabSelectdIndex++;
                                }
                                tabSelectdIndex++;
                                tabSelectdIndex %= TabCollectionCount;
                                // If the wrap lands on tab 1 and it is already selected, this
                                // break leaves the whole switch, so nothing is reselected or
                                // clicked. With exactly two tabs and tab 1 selected, that happens
                                // on every press.
                                if (tabSelectdIndex == 0)
                                {
                                    tabSelectdIndex = 1;
                                    if (DataCenter.UC_MainPage_OSD.viewModel.TabCollection[1].TabSelected)
                                        break;
                                }
                                // Queued on the OSD's dispatcher and not awaited, so the LaunchDC
                                // message below can be sent before this runs. The action uses
                                // tabSelectdIndex and TabCollectionCount as computed above.
                                DataCenter.UC_MainPage_OSD.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        for (int i = 0; i < TabCollectionCount; i++)
                                        {
                                            // Every tab is cleared first, so only the chosen tab
                                            // ends up selected.
                                            DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].TabSelected = false;
                                        }
                                        DataCenter.UC_MainPage_OSD.viewModel.TabCollection[tabSelectdIndex].TabSelected = true;
                                        // Tab n maps to stack button StandardNumber + n - 1. With
                                        // StandardNumber 3, tab 1 uses button 3.
                                        RadioButton ss = DataCenter.UC_MainPage.StackButtonArray[DataCenter.StandardNumber + tabSelectdIndex - 1].stack_button;
                                        ss.IsChecked = true;
                                        // As in the Profile case, the RadioButton is the sender.
                                        DataCenter.UC_MainPage.stack_button_Click(ss, null);
                                    }
                                    catch
                                    {
                                    }
                                }), null);
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case MicroKeyUnit.FuncActive.NightVision:
                        Log.Print("Microkey NightVision : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // An empty registry value sends nothing. Otherwise the profile's
                        // Nightvision value is updated before SettingChanged sends it. A
                        // non-numeric value makes Convert.ToInt32 throw out of this method before
                        // the LaunchDC reply.
                        string strNightVision = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "NightVision");
                        Int32 iNightVision = -1;
                        if (strNightVision != "")
                        {
                            iNightVision = Convert.ToInt32(strNightVision);
                            viewModel.CurProfile.Gaming.Nightvision.CmdValue = iNightVision;
                            monitorUnit.SettingChanged(viewModel.CurProfile.Gaming.Nightvision.CmdType, viewModel.CurProfile.Gaming.Nightvision.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        }
                        break;
                    case MicroKeyUnit.FuncActive.Crosshair:
                        Log.Print("Microkey Crosshair : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // Reuses the NightVision locals. The Crosshair value read is stored in the
                        // profile, and each press flips CrosshairEnable. From 0 it becomes 1, and
                        // the Crosshair value is sent under the CrosshairEnable command type.
                        // Otherwise it becomes 0, and 0 is sent.
                        strNightVision = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "Crosshair");
                        iNightVision = -1;
                        if (strNightVision != "")
                        {
                            iNightVision = Convert.ToInt32(strNightVision);
                            viewModel.CurProfile.Gaming.Crosshair.CmdValue = iNightVision;
                            if (viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue == 0)
                            {
                                viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue = 1;
                                monitorUnit.SettingChanged(viewModel.CurProfile.Gaming.CrosshairEnable.CmdType, viewModel.CurProfile.Gaming.Crosshair.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                            }
                            else
                            {
                                viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue = 0;
                                monitorUnit.SettingChanged(viewModel.CurProfile.Gaming.CrosshairEnable.CmdType, 0, DataCenter.PelravelCurrentSelectedIndex);
                            }
                        }
                        break;
                    case MicroKeyUnit.FuncActive.Brightness:
                        Log.Print("Microkey Brightness : UC_MainPage => " + Micro_CurrentModel.ToString());
                        break;
                    case MicroKeyUnit.FuncActive.PIP:
                        Log.Print("Microkey PIP : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // The mask thread starts first and runs its five-second show on its own
                        // while the toggle below changes.
                        Thread t6 = new Thread(SendRegData_PIPPBP);                        
                        t6.Start();
                        // PiPPbPSelfChecked is true only while this block sets
                        // PIP_PBP_start_toggle.IsChecked, and it is cleared again before
                        // OnProfileChanged.
                        PiPPbPSelfChecked = true;
                        if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
                        {                            
                            // PIP and PBP are off (0), so the last PIP layout is restored from the
                            // root Reg_PIP value, defaulting to "1,2,0,0". Its four
                            // comma-separated fields feed PIPPBPOff, PIPSize, P2Source and PIPLoc
                            // in that order. A value with fewer than four fields throws
                            // IndexOutOfRangeException.
                            Reg_PIP = CRegistry.GetKeyValue("", "Reg_PIP");
                            if (Reg_PIP == "")
                            {
                                Reg_PIP = "1,2,0,0";
                            }
                            Array_Reg_PIP = Reg_PIP.Split(',');
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = Convert.ToInt16(Array_Reg_PIP[0]);
                            viewModel.CurProfile.PIPPBP.PIPSize.CmdValue = Convert.ToInt16(Array_Reg_PIP[1]);
                            viewModel.CurProfile.PIPPBP.P2Source.CmdValue = Convert.ToInt16(Array_Reg_PIP[2]);
                            viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue = Convert.ToInt16(Array_Reg_PIP[3]);
                            viewModel.StartPBPX4();
                            viewModel.UpdateBehavior(DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                            PIP_PBP_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            // Otherwise PIP or PBP is on, so the press turns it off. The profile
                            // is set to 0 and a single PIPPBPOff command with 0 goes straight to
                            // the selected monitor.
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                            CMDs cmds = new CMDs();
                            cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.PIPPBPOff, CmdValue = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue });
                            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                            PIP_PBP_start_toggle.IsChecked = false;
                        }
                        PiPPbPSelfChecked = false;
                        OnProfileChanged();
                        break;
                    case MicroKeyUnit.FuncActive.PBP:
                        Log.Print("Microkey PBP : UC_MainPage => " + Micro_CurrentModel.ToString());
                        Thread t7 = new Thread(SendRegData_PIPPBP);                        
                        t7.Start();
                        PiPPbPSelfChecked = true;
                        if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
                        {                            
                            // Works as the PIP toggle does, but Reg_PBP has five fields,
                            // defaulting to "2,0,0,0,0". They feed PIPPBPOff and then P1Source to
                            // P4Source. The split reads Reg_PBP through DataCenter.UC_MainPage.
                            Reg_PBP = CRegistry.GetKeyValue("", "Reg_PBP");
                            if (Reg_PBP == "")
                            {
                                Reg_PBP = "2,0,0,0,0";
                            }
                            Array_Reg_PBP = DataCenter.UC_MainPage.Reg_PBP.Split(',');
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = Convert.ToInt16(Array_Reg_PBP[0]);
                            viewModel.CurProfile.PIPPBP.P1Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[1]);
                            viewModel.CurProfile.PIPPBP.P2Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[2]);
                            viewModel.CurProfile.PIPPBP.P3Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[3]);
                            viewModel.CurProfile.PIPPBP.P4Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[4]);
                            viewModel.StartPBPX4();
                            viewModel.UpdateBehavior(DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, DataCenter.UC_MainPage.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                            PIP_PBP_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                            CMDs cmds = new CMDs();
                            cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.PIPPBPOff, CmdValue = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue });
                            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
                            PIP_PBP_start_toggle.IsChecked = false;
                        }
                        PiPPbPSelfChecked = false;
                        OnProfileChanged();
                        break;
                    case MicroKeyUnit.FuncActive.InputSource:
                        Log.Print("Microkey InputSource : UC_MainPage => " + Micro_CurrentModel.ToString());
                        string strInputSource = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "InputSource");
                        Int32 iInputSource = -1;
                        if (strInputSource != "")
                        {
                            iInputSource = Convert.ToInt32(strInputSource);
                            viewModel.CurProfile.Global.InputSource.CmdValue = iInputSource;
                        }
                        // Runs even when InputSource is empty. In that case it sends the profile's
                        // current input source value unchanged.
                        monitorUnit.SettingChanged(viewModel.CurProfile.Global.InputSource.CmdType, viewModel.CurProfile.Global.InputSource.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        break;
                    case MicroKeyUnit.FuncActive.AmbientLight:
                        Log.Print("Microkey AmbientLight : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // Smart profile is switched on first only when it is off and the \face
                        // AutoDetect value is exactly lowercase "true". CallAmbientLight runs
                        // either way.
                        if (!DataCenter.Autodetect)
                        {
                            string KeyValue = CRegistry.GetKeyValue("\\face", "AutoDetect");
                            if (KeyValue == "true")
                            {
                                DataCenter.Autodetect = true;
                                DataCenter.UC_MainPage_OSD.CallSmartProfile(3);
                            }
                        }

                        DataCenter.UC_MainPage_OSD.CallAmbientLight();
                        break;
                    case MicroKeyUnit.FuncActive.SmartProfile:
                        Log.Print("Microkey SmartProfile : UC_MainPage => " + Micro_CurrentModel.ToString());
                        // Always switches Autodetect on; repeated presses do not toggle it off.
                        DataCenter.Autodetect = true;
                        DataCenter.UC_MainPage_OSD.CallSmartProfile(3);
                        break;
                    case MicroKeyUnit.FuncActive.RefreshRate:
                        break;
                }
                // Builds the LaunchDC reply. Array.Resize keeps the first three bytes of
                // DataCenter.CMD_LaunchDC, and the five ASCII bytes of "False" are copied after
                // them. The resulting 8-byte array is sent with DataCenter.ComponentID.
                JSON_Bytes = null;
                JSON_Bytes = Encoding.ASCII.GetBytes("False");
                Array.Resize<byte>(ref DataCenter.CMD_LaunchDC, 3 + JSON_Bytes.Length);
                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_LaunchDC, 3, JSON_Bytes.Length);
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_LaunchDC);
            }
        }

        /// <summary>
        /// Sets DataCenter's model flags on the calling thread, then runs the refresh sequence on
        /// this control's dispatcher. The first switch only ever sets IsNightvisionSupport to true,
        /// and the second only ever sets IsAdaptiveSyncSupport to false. Other models keep whatever
        /// values those flags already held.
        /// </summary>
        public void UpdateUI()
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.MPG321URX_QD:
                case MonitorFactory.ModelType.MPG321URX_QD_CreatorPro:
                case MonitorFactory.ModelType.MPG27CQ:
                case MonitorFactory.ModelType.MPG275QR:
                case MonitorFactory.ModelType.MPG275QRF:
                case MonitorFactory.ModelType.MPG27CQ_CreatorPro:
                case MonitorFactory.ModelType.MPG325QR:
                case MonitorFactory.ModelType.MPG275QRF_QD:
                case MonitorFactory.ModelType.MPG321URX :
                case MonitorFactory.ModelType.MPG275QR_G:
                case MonitorFactory.ModelType.MEG342C_QD_OC:
                case MonitorFactory.ModelType.MEG381CQR_QD:
                case MonitorFactory.ModelType.MEG342C_QD :
                    DataCenter.IsNightvisionSupport = true;
					break;
            }
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.MPG27CQ:
                    DataCenter.IsAdaptiveSyncSupport = false;
                    break;
            }
            // Invoke blocks until the whole sequence has run, so the refreshed state is in place
            // when UpdateUI returns. RemoveEvent runs before the status syncs and before the mode
            // buttons are updated.
            Dispatcher.Invoke(new Action(() =>
            {
                RemoveEvent();
                viewModel.SyncFreeSyncStatus();
                viewModel.GetPIPPBPStatus();
                viewModel.AudioAndDisplayEnable();
                Init_MonitorModelCheck();
                UpdateModeRbtns();
                UpdateUI_Mode();
            }));
        }

        /// <summary>
        /// Stores the model in DataCenter and derives feature flags from it. Any model whose enum
        /// name contains "_Creator" returns at once. Every flag set below, the two OSD buttons and
        /// the PIP toggle then stay as they were.
        /// </summary>
        public void Init_MonitorModelCheck()
        {
            DataCenter.PelravelCurrentModelName = viewModel.GetCurentModel();
            if (DataCenter.PelravelCurrentModelName.ToString().IndexOf("_Creator") >= 0)
            {
                return;
            }

            // Only MEG342C_QD and MEG342C_QD_OC get smart brightness, smart profile and the OSD's
            // user and ambient-light buttons. Other models hide those buttons with Hidden, which
            // keeps their layout space.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorFactory.ModelType.MEG342C_QD:
                case MonitorFactory.ModelType.MEG342C_QD_OC:
                    DataCenter.iSSupportSmartBrightness = true;
                    DataCenter.iSSupportSmartProfile = true;
                    DataCenter.UC_MainPage_OSD.UserRecBtn.Visibility = Visibility.Visible;
                    DataCenter.UC_MainPage_OSD.AmbientLightBtn.Visibility = Visibility.Visible;
                    break;
                default:
                    DataCenter.iSSupportSmartBrightness = false;
                    DataCenter.iSSupportSmartProfile = false;
                    DataCenter.UC_MainPage_OSD.UserRecBtn.Visibility = Visibility.Hidden;
                    DataCenter.UC_MainPage_OSD.AmbientLightBtn.Visibility = Visibility.Hidden;
                    break;
            }

            // Listed models enable the PIP/PBP toggle and set iSPIPPBPEnable. Every other model
            // disables the toggle and clears the flag.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorFactory.ModelType.Optix_MPG343CQR:
                case MonitorFactory.ModelType.Optix_MPG381CQR:
                case MonitorFactory.ModelType.Optix_MPG301CR:
                case MonitorFactory.ModelType.Optix_MPG273QRF:
                case MonitorFactory.ModelType.Optix_MAG323CQR:
                case MonitorFactory.ModelType.MPG27CQ:
                case MonitorFactory.ModelType.MPG27CQ_CreatorPro:
                case MonitorFactory.ModelType.MEG342C_QD:
                case MonitorFactory.ModelType.MEG342C_QD_OC:
                    DataCenter.iSPIPPBPEnable = true;
                    PIP_PBP_start_toggle.IsEnabled = true;
                    break;
                default:
                    DataCenter.iSPIPPBPEnable = false;
                    PIP_PBP_start_toggle.IsEnabled = false;
                    break;
            }

            // One list drives both the custom assistance flag and the custom refresh-rate location
            // flag, so the two are always equal after this switch.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorFactory.ModelType.Optix_MPG271QRX:
                case MonitorFactory.ModelType.Optix_MPG301CR_C:
                case MonitorFactory.ModelType.Optix_MAG283UR:
                case MonitorFactory.ModelType.Optix_MAG284UR:
                case MonitorFactory.ModelType.Optix_MAG323CQRF:
                case MonitorFactory.ModelType.Optix_MAG342C_QD:
                case MonitorFactory.ModelType.MAG325CQR:
                case MonitorFactory.ModelType.MAG325CQRF:
                case MonitorFactory.ModelType.MEG342C_QD:
                case MonitorFactory.ModelType.MEG342C_QD_OC:
                case MonitorFactory.ModelType.MPG275QRF_QD:
                case MonitorFactory.ModelType.G244F:
                case MonitorFactory.ModelType.MPG27C_CreatorPro:
                case MonitorFactory.ModelType.MEG381CQR_QD:
                case MonitorFactory.ModelType.MEG342C_CreatorPro_QD:
                case MonitorFactory.ModelType.MPG321URX:
                case MonitorFactory.ModelType.MPG321URX_QD:
                case MonitorFactory.ModelType.MPG325QR:
                case MonitorFactory.ModelType.MPG275QR_G:
                    DataCenter.iSSupportAssistanceCustom = true;
                    DataCenter.iSSupportCustomReflashRateLocation = true;
                    break;
                default:
                    DataCenter.iSSupportAssistanceCustom = false;
                    DataCenter.iSSupportCustomReflashRateLocation = false;
                    break;
            }

            // Macro key support is its own list, and RunGamingOSDMacroKey does not check this flag
            // itself.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorFactory.ModelType.MPG275QR:
                case MonitorFactory.ModelType.MPG275QRF:
                case MonitorFactory.ModelType.Optix_MPG271QRX:
                case MonitorFactory.ModelType.Optix_MPG301CR_C:
                case MonitorFactory.ModelType.Optix_MAG342C_QD:
                case MonitorFactory.ModelType.MAG325CQR:
                case MonitorFactory.ModelType.MAG325CQRF:
                case MonitorFactory.ModelType.G244F:
                case MonitorFactory.ModelType.MPG275QRF_QD:
                case MonitorFactory.ModelType.MPG27C_CreatorPro:
                case MonitorFactory.ModelType.MEG342C_QD:
                case MonitorFactory.ModelType.MEG342C_CreatorPro_QD:
                case MonitorFactory.ModelType.MEG342C_QD_OC:
                case MonitorFactory.ModelType.MEG381CQR_QD:
                case MonitorFactory.ModelType.MPG321URX:
                case MonitorFactory.ModelType.MPG321URX_QD:
                case MonitorFactory.ModelType.MPG325QR:
                case MonitorFactory.ModelType.MPG275QR_G:
                    DataCenter.iSSupportMacroKey = true;
                    break;
                default:
                    DataCenter.iSSupportMacroKey = false;
                    break;
            }
            
            // PS321_GamingMBA always syncs FreeSync status. Other models sync only when
            // EnableOSDBehavior_FW17 returns true.
            switch (DataCenter.PelravelCurrentModelName)
            {
                case MonitorFactory.ModelType.PS321_GamingMBA:
                    viewModel.SyncFreeSyncStatus();
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                        viewModel.SyncFreeSyncStatus();
                    break;
            }
        }

        #region Sync Button Array

        /// <summary>
        /// Only forwards to Init_Data.
        /// </summary>
        private void Init_Load()
        {
            Init_Data();
        }
        /// <summary>
        /// Lays out the mode buttons from StackButtonNameArray and StringStyleArray into
        /// cv_SyncBTN_Window. Each slot with a name gets a UC_SyncBTN, and slot index gets the add
        /// button. Names past index + 1 are blanked, and the name list grows with "" where it is
        /// shorter than StackButtonArray.
        /// </summary>
        public void InitialFunctionStackBtnArray(int index)
        {
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonNameArray[i] != "")
                {
                    string mainDevice = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);

                    //StringStyleArray[i] -> button temple data
                    //StackButtonNameArray[i] -> main device
                    StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                    StackButtonArray[i].Width = 192;
                    // Every profile slot's RadioButton shares stack_button_Click and the common
                    // PreviewMouseLeftButtonDown handler. Only the add slot uses Add_Mode_click.
                    StackButtonArray[i].stack_button.Click += new RoutedEventHandler(stack_button_Click);
                    StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);

                    StackButtonArray[i].Name = StringStyleArray[i];
                    // Slot i sits in grid column i * 2, so slot 3 goes in column 6 and one column
                    // is left between neighbouring buttons.
                    Grid.SetColumn(StackButtonArray[i], i * 2);
                    cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);

                    // The slot position doubles as the ModeType value. Slot 2 is checked when
                    // the current profile type is (PageFactory.ModeType)2.
                    if (viewModel.CurProfile.Type == (PageFactory.ModeType)i)
                    {
                        StackButtonArray[i].stack_button.IsChecked = true;
                    }
                }
                if (i == index)
                {
                    string mainDevice = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);
                    // Five or more custom profiles give the add button its disabled style. With
                    // four it stays AddModeRbtn.
                    if (DataCenter.CustomNumber >= 5)
                    {
                        StringStyleArray[i] = "AddModeRbtn_Disable";
                    }
                    else
                    {
                        StringStyleArray[i] = "AddModeRbtn";
                    }
                    // The add slot's style entry is overwritten with the add style before the
                    // button is built from it.
                    StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                    StackButtonArray[i].Width = 192;
                    StackButtonArray[i].stack_button.Click += new RoutedEventHandler(Add_Mode_click);
                    StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);

                    StackButtonArray[i].Name = StringStyleArray[i];
                    Grid.SetColumn(StackButtonArray[i], i * 2);
                    cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);

                    if (viewModel.CurProfile.Type == (PageFactory.ModeType)i)
                    {
                        StackButtonArray[i].stack_button.IsChecked = true;
                    }
                }
                // With index 5, slots 0 to 6 keep their names and slots 7 onward are cleared.
                if (i > index + 1)
                {
                    if (i >= StackButtonNameArray.Count)
                        StackButtonNameArray.Add("");
                    else
                        StackButtonNameArray[i] = "";
                }
            }
        }
        /// <summary>
        /// Updates the button row in place after a profile edit. EditType 0 rewrites the last
        /// custom slot and the add button after it. EditType 1 removes the slot named btnName and
        /// shifts later slots left. Other EditType values change nothing.
        /// </summary>
        public void ModifyButtonArray(int EditType, string btnName, string btnStyle)
        {
            switch (EditType)
            {
                case 0://EditMode_Add, EditMode_Edit
                    // The slot written is StandardNumber + CustomNumber - 1, with CustomNumber
                    // read as it stands. With StandardNumber 3 and CustomNumber 2, slot 4 gets the
                    // button and slot 5 the add button. Names from slot 6 on are then blanked.
                    for (int i = DataCenter.StandardNumber + DataCenter.CustomNumber - 1; i < StackButtonArray.Length; i++)
                    {
                        if (i == DataCenter.StandardNumber + DataCenter.CustomNumber - 1)
                        {
                            // The old buttons at this slot and the next are removed from the
                            // canvas, and both array entries are nulled before the new ones are
                            // built. StackButtonArray must have a slot after this one.
                            cv_SyncBTN_Window.Children.Remove(StackButtonArray[i]);
                            cv_SyncBTN_Window.Children.Remove(StackButtonArray[i + 1]);
                            Array.Clear(StackButtonArray, i, 2);

                            StackButtonNameArray[i] = btnName;
                            StringStyleArray[i] = btnStyle;
                            string mainDevice = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);

                            //StringStyleArray[i] -> button temple data
                            //StackButtonNameArray[i] -> main device
                            StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                            StackButtonArray[i].Width = 192;
                            StackButtonArray[i].stack_button.Click += new RoutedEventHandler(stack_button_Click);
                            StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);

                            StackButtonArray[i].Name = StringStyleArray[i];
                            Grid.SetColumn(StackButtonArray[i], i * 2);
                            cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);
                        }
                        if (i == DataCenter.StandardNumber + DataCenter.CustomNumber)
                        {
                            // The add button here always takes the AddModeRbtn style. The
                            // CustomNumber >= 5 check that InitialFunctionStackBtnArray applies is
                            // not made here.
                            StackButtonNameArray[i] = "AddModeRbtn";
                            StringStyleArray[i] = "AddModeRbtn";
                            string mainDevice = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);

                            StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                            StackButtonArray[i].Width = 192;
                            StackButtonArray[i].stack_button.Click += new RoutedEventHandler(Add_Mode_click);
                            StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);

                            StackButtonArray[i].Name = StringStyleArray[i];
                            Grid.SetColumn(StackButtonArray[i], i * 2);
                            cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);
                            if (viewModel.CurProfile.Type == (PageFactory.ModeType)i)
                            {
                                StackButtonArray[i].stack_button.IsChecked = true;
                            }
                        }
                        if (i > DataCenter.StandardNumber + DataCenter.CustomNumber)
                        {
                            if (i >= StackButtonNameArray.Count)
                                StackButtonNameArray.Add("");
                            else
                                StackButtonNameArray[i] = "";
                        }
                    }
                    break;
                // Only the first slot whose name equals btnName is removed, and with no match
                // nothing changes. Only the arrays change: the buttons stay on cv_SyncBTN_Window
                // in their grid columns.
                case 1://EditMode_Delete
                    for (int i = 0; i < StackButtonArray.Length; i++)
                    {
                        if (StackButtonNameArray[i] == btnName)
                        {
                            // Trace with names a, b, c, then "", and btnName b. Slot 2's c and its
                            // button move to slot 1. At slot 2 the next name is empty, so slot 2's
                            // name and style are cleared. Its button entry is then removed and a
                            // null appended, which keeps the array length.
                            for (int j = i; j < StackButtonArray.Length; j++)
                            {
                                if (j < StackButtonArray.Length - 1)
                                {
                                    if (StackButtonNameArray[j + 1] != "")
                                    {
                                        StackButtonNameArray[j] = StackButtonNameArray[j + 1];
                                        StringStyleArray[j] = StringStyleArray[j + 1];

                                        StackButtonArray[j] = StackButtonArray[j + 1];

                                        StackButtonArray[j].ModifyTag();

                                        // After ModifyTag, the slot's name is rebuilt from
                                        // sMainDevice, iStartIndex and iCount joined by "|".
                                        StackButtonNameArray[j] = StackButtonArray[j].sMainDevice + "|" + StackButtonArray[j].iStartIndex + "|" + StackButtonArray[j].iCount;
                                    }
                                    else if (StackButtonNameArray[j + 1] == "")
                                    {
                                        StackButtonNameArray[j] = "";
                                        StringStyleArray[j] = "";

                                        List<UC_SyncBTN> tempArray = new List<UC_SyncBTN>(StackButtonArray);
                                        tempArray.RemoveAt(j);
                                        tempArray.Add(null);

                                        StackButtonArray = tempArray.ToArray();

                                        return;
                                    }
                                }
                                else if (j == StackButtonArray.Length - 1)
                                {
                                    StackButtonNameArray[j] = "";
                                    StringStyleArray[j] = "";

                                    List<UC_SyncBTN> tempArray = new List<UC_SyncBTN>(StackButtonArray);
                                    tempArray.RemoveAt(j);
                                    tempArray.Add(null);

                                    StackButtonArray = tempArray.ToArray();
                                    return;
                                }
                            }
                            return;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Puts cv_SyncBTN_Window back as the only child of SYNCZone and sizes the zone for
        /// IconCount + 1 cells of 210 plus MainMenuGapWidth, less one. With IconCount 4 and a gap
        /// of 10, the width is 5 * 220 - 1 = 1099. The top margin is kept and the other sides are
        /// set to zero.
        /// </summary>
        public void ChangeZone(int iShow, UC_SyncBTN[] NewButtonArray)
        {
            SYNCZone.Children.Clear();
            SYNCZone.Children.Add(cv_SyncBTN_Window);
            SYNCZone.Width = (IconCount + 1) * (210 + DataCenter.MainMenuGapWidth) - 1;
            SYNCZone.Margin = new Thickness(0, SYNCZone.Margin.Top, 0, 0);
        }
        #endregion
    }
}
