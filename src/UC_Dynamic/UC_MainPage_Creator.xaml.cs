/*
 * Drives the Creator-model main page: Init builds a PageCtrlViewModel_Creator from the ProfileInfo
 * held in DataContext, wires its events, makes the view model the new DataContext and fills the
 * UI. It also sends status bytes to another component through C_Client. RunGamingOSDMacroKey
 * carries out the monitor macro key's registry-configured action, either switching profile tabs
 * through the OSD page's dispatcher or sending setting commands through the monitor units.
 * UpdateUI and Init_MonitorModelCheck turn the current model type into support flags in DataCenter
 * and into visibility and enabled states of buttons. InitialFunctionStackBtnArray lays out the
 * mode buttons whose indexes SwitchToProfile and the ProfileSwitch action click. Most of the state
 * is shared through static DataCenter fields, so the order of these calls decides which monitor
 * and model the flags describe.
 */
using CS_CommonAPI;
using DirectShowLib;
using GamingMonitor;
using GamingMonitor.Interface;
using static GamingMonitor.MicroKeyUnit;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Microsoft.Win32;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using Newtonsoft.Json;
using System;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_MainPage_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_MainPage_Creator : UserControl, ITabPage
    {
        public void Init()
        {
            // With no Creator monitor listed, Init does nothing: no view model is made and
            // DataContext keeps its value.
            if (DataCenter.CreatorMonitorModelList.Count <= 0)
                return;
            viewModel = new PageCtrlViewModel_Creator();
            ProfileInfo info = this.DataContext as ProfileInfo;
            int status;
            // The value is read before CheckProfileData so that matching against saved profiles
            // sees the monitor's real AdaptiveSync state; note monitorUnit and
            // PelravelCurrentSelectedIndex here are whatever an earlier call left, since they are
            // reassigned further down.
            monitorUnit.GetMonitorStatus(CommandType.AdaptiveSync, DataCenter.PelravelCurrentSelectedIndex, out status); // Sync AdaptiveSync status from monitoring before checking matched Profile.
            info.Gaming.AdaptiveSync.CmdValue = status;
            viewModel.CheckProfileData(info);

            // From here the view model and the caller share the same ProfileInfo object, so later
            // edits through viewModel.CurProfile change that object.
            viewModel.CurProfile = info;
            // All handlers are attached before viewModel.Init runs, so any of these events raised
            // during Init already reaches this page.
            viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);

            viewModel.OnRemote += new PageCtrlViewModel_Creator.Remote_OnRemote(viewModel_OnRemote);


            viewModel.OnCommandSent += new EventHandler(viewModel_OnCommandSent);
            viewModel.OnDisplayFrequencyChange += new EventHandler(viewModel_OnDisplayFrequencyChange);


            viewModel.OnCheckMonitorStatus += new EventHandler(viewModel_OnCheckMonitorStatus);
            viewModel.OnCheckInputSource += new EventHandler(viewModel_OnCheckInputSource);
            viewModel.OnCheckFreeSycnStatus += new EventHandler(viewModel_OnCheckFreeSycnStatus);
            viewModel.OnSendAdaptiveSync += new EventHandler(viewModel_OnSendAdaptiveSync);

            viewModel.OnRemoteCheckInputSource += new EventHandler(viewModel_OnRemoteCheckInputSource);
            viewModel.OnRemoteCheckFreeSyncStatus += new EventHandler(viewModel_OnRemoteCheckFreeSyncStatus);


            viewModel.OnAfterCheckingCommandSetting += new EventHandler(viewModel_OnAfterCheckingCommandSetting);
            viewModel.OnAfterCheckingProfileSetting += new EventHandler(viewModel_OnAfterCheckingProfileSetting);
            viewModel.OnRemoteAfterCheckingCommandSetting += new EventHandler(viewModel_OnRemoteAfterCheckingCommandSetting);
            viewModel.OnRemoteAfterCheckingProfileSetting += new EventHandler(viewModel_OnRemoteAfterCheckingProfileSetting);
            viewModel.OnOneKeyChecking += new PageCtrlViewModel_Creator.dlg_OneKeyChecking(ViewModel_OnOneKeyChecking);
            viewModel.OnHotkeySendCMD += new PageCtrlViewModel_Creator.dlg_OnHotkeySendCMD(ViewModel_OnHotkeySendCMD);
            // RemoveEvent runs after viewModel.Init and before the DataContext switch; UpdateUI
            // calls it again on the UI thread.
            viewModel.Init();
            RemoveEvent();
            this.DataContext = viewModel;

            // Mode profiles are loaded after the DataContext switch, so they bind against the view
            // model, not the raw ProfileInfo.
            LoadModeProfiles();

            CurProfileName = viewModel.CurProfile.FileName;
            pEditor = ProfileEditor_Creator.GetInstance();
            // UpdateUI needs viewModel set and uses Dispatcher.Invoke, so it blocks until the
            // UI-thread part has finished.
            UpdateUI();

            // The split-window and detail-setting controls are made once and kept in DataCenter,
            // so later Init calls reuse the same instances.
            if (DataCenter._UC_SplitWindowSetting_Creator == null)
            {
                DataCenter._UC_SplitWindowSetting_Creator = new UC_SplitWindowSetting_Creator();
            }

            if (DataCenter._Mode_Detail_Setting_Creator == null)
            {
                DataCenter._Mode_Detail_Setting_Creator = new UC_Mode_Detail_Setting_Creator();
            }


            // The flag is true only while this code sets the toggle's IsChecked; it is cleared
            // right after, and the PIP and PBP macro actions bracket the toggle in the same way.
            PiPPbPSelfChecked = true;
            // A PIPPBPOff value of 0 leaves the toggle off, and any other value turns it on.
            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
            {
                PIP_PBP_start_toggle.IsChecked = false;
            }
            else
            {
                PIP_PBP_start_toggle.IsChecked = true;
            }
            PiPPbPSelfChecked = false;


            // The message keeps the first three bytes of DataCenter.CMD_MicroKeyWaitDC and puts
            // the ASCII text of false.ToString() after them. "False" is 5 bytes, so the array
            // becomes 3 + 5 = 8 bytes with the text at offsets 3 to 7.
            JSON_Bytes = null;
            JSON_Bytes = Encoding.ASCII.GetBytes(false.ToString());
            Array.Resize(ref DataCenter.CMD_MicroKeyWaitDC, 3 + JSON_Bytes.Length);
            Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKeyWaitDC, 3, JSON_Bytes.Length);
            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKeyWaitDC);


            // The singletons are fetched only here, after the AdaptiveSync read at the top of Init
            // has already used monitorUnit.
            monitorUnit = MonitorControlLibrary.MonitorUnit.GetInstance();
            monitorCtrlUnit = GamingMonitor.MonitorCtrlUnit.GetInstance();
            pConvert = GamingMonitor.TabPage.Profile.ProfileConverter.GetInstance();
            editor = GamingMonitor.TabPage.Profile.ProfileEditor_Creator.GetInstance();
            devCoordinator = GamingMonitor.DeviceCoordinator.GetInstance();
            pageUnit = GamingMonitor.TabPage.PageUnit_Creator.GetInstance();
            _UC_SplitWindowSetting_Creator = DataCenter._UC_SplitWindowSetting_Creator;
            _UC_OSDUISetting_Creator = new UC_OSDUISetting_Creator();
            // SubscribeEvent follows the assignment of these units, so whatever it attaches to can
            // reach them.
            SubscribeEvent();
            // These writes update the shared monitor count and selected index. The AdaptiveSync
            // query near the top of Init reads this index before it is refreshed here.
            DataCenter.PelravelMonitorNumber = devCoordinator.GetMonitors(); // Get total monitor number
            DataCenter.PelravelCurrentSelectedIndex = this.monitorCtrlUnit.GetMonitorIndex();//re-select monitor


            // CheckHDR is the last step, so it runs with the monitor index that was just selected.
            CheckHDR();
        }

        /// <summary>
        /// Selects the tab of the profile with this file name and clicks its mode button, on the OSD's
        /// dispatcher: the macro key's Profile action and the smart profile switch this way.
        /// </summary>
        public void SwitchToProfile(string ProfileValue)
        {
            // The outer loop marks each tab whose FileName matches and queues one dispatcher
            // action per match; a name that matches no tab changes nothing. Each queued action
            // scans the whole collection again and clicks the button of every matching tab.
            foreach (TabInfo data in DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection)
            {
                if (ProfileValue == data.Info.FileName)
                {
                    data.TabSelected = true;
                    // BeginInvoke queues the click on the OSD page's UI thread and returns at
                    // once, so the switch takes place after SwitchToProfile has returned.
                    DataCenter.UC_MainPage_OSD_Creator.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // An exception in the queued work, such as a button index outside
                        // StackButtonArray, is caught and ignored, so the caller never sees it.
                        try
                        {
                            int count = 0;

                            foreach (TabInfo tabInfo1 in DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection)
                            {
                                if (tabInfo1.Info.FileName == data.Info.FileName)
                                {
                                    DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[count].TabSelected = true;
                                    // Tab index count maps to button
                                    // StandardNumber_Creator + count - 1, as in
                                    // ProfileSwitch.
                                    var temp = DataCenter.UC_MainPage_Creator.StackButtonArray[DataCenter.StandardNumber_Creator + count - 1].stack_button;
                                    temp.IsChecked = true;
                                    // The handler is called by hand with the button as sender and
                                    // null event args, because setting IsChecked in code does not
                                    // raise Click.
                                    DataCenter.UC_MainPage_Creator.stack_button_Click(temp, null);
                                }
                                count++;
                            }
                        }
                        catch
                        {

                        }




                    }));
                }
            }
        }

        public void RunGamingOSDMacroKey()
        {
            // The model type read here builds the registry path "\MicroKey\<model>" that every
            // action below reads its settings from.
            Micro_devCoordinator = DeviceCoordinator.GetInstance();
            Micro_CurrentModel = (ModelType)Micro_devCoordinator.GetCurrentModel();
            DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
            // Nothing runs unless the registry value "LaunchDC" is exactly "True"; in that case
            // the LaunchDC message at the end is not sent either.
            if (CRegistry.GetKeyValue("", "LaunchDC") == "True")
            {
                FuncActive FunctypeValue = FuncActive.Foreground;
                string regvalue;
                int functionvalue;
                try
                {
                    regvalue = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "SelectedFunction");
                    // An empty SelectedFunction gives 0, which is cast to FuncActive. If the
                    // conversion throws, the catch leaves FunctypeValue at Foreground, so a bad
                    // value acts like Foreground, which only logs.
                    functionvalue = 0;
                    if (regvalue != "")
                    {
                        functionvalue = Convert.ToInt16(regvalue);
                    }

                    FunctypeValue = (FuncActive)functionvalue;
                }
                catch
                {

                }
                switch (FunctypeValue)
                {
                    case FuncActive.Foreground:  // bring tool to front
                        Log.Print("Microkey " + "Foreground" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        break;
                    case FuncActive.SwitchSplitWindow:
                        Log.Print("Microkey " + "SwitchSplitWindow" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        Btn_SplitWindow_Setting_Click(null, null);  // OSD Split Window
                        break;
                    case FuncActive.SplitAction:
                        Log.Print("Microkey " + "SplitAction" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        if (DataCenter._W_PopMask_SplitWindow == null)
                        {
                            DataCenter._W_PopMask_SplitWindow = new W_PopMask_SplitWindow();
                        }
                        DataCenter._W_PopMask_SplitWindow.Show();
                        // The split-window mask is shown on the calling thread, and
                        // SendRegData_Macro runs on a new thread without being joined, so the code
                        // after the switch runs at once.
                        Thread t = new Thread(new ThreadStart(SendRegData_Macro));
                        t.Start();
                        break;
                    case FuncActive.Profile:
                        try
                        {
                            // The Profile action needs at least two tabs, and it swallows the
                            // exception if the OSD page or its view model is null.
                            if (DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count > 1)
                            {


                                string ProfileValue = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "SetProfile");
                                int ProfileCount = DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count;

                                Log.Print("Microkey " + "Profile" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                                SwitchToProfile(ProfileValue);

                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Print("Microkey " + "Profile" + " : " + "UC_MainPage_Creator" + " => " + "Exception" + ex.ToString());
                        }
                        break;
                    case FuncActive.ProfileSwitch:  // Press to switch to next profile
                        Log.Print("Microkey " + "ProfileSwitch" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        try
                        {
                            // The loop skips tab 0 and finds the first selected tab from index 1.
                            // With 4 tabs and tab 2 selected it moves to 3. With tab 3 selected,
                            // (3+1)%4 = 0, which becomes 1. With no tab selected the scan stops at
                            // 4 and (4+1)%4 = 1.
                            int TabSelectdIndex = 0;
                            int TabCollectionCount = DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count;
                            if (TabCollectionCount > 1)
                            {
                                TabSelectdIndex = 1;//don't switch normal mode

                                while (TabSelectdIndex < TabCollectionCount)
                                {
                                    if (DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[TabSelectdIndex].TabSelected == true)
                                        break;
                                    TabSelectdIndex++;
                                }

                                TabSelectdIndex = TabSelectdIndex + 1;
                                TabSelectdIndex = TabSelectdIndex % TabCollectionCount;
                                if (TabSelectdIndex == 0)
                                {
                                    TabSelectdIndex = 1;//don't switch normal mode

                                    // This break leaves the switch statement, so no tab changes
                                    // when the wrap lands on tab 1 and tab 1 is already selected.
                                    // With exactly 2 tabs and tab 1 selected this is always the
                                    // result. The LaunchDC message after the switch is still sent.
                                    if (DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[1].TabSelected == true)
                                        break;//don't switch normal mode

                                }
                                DataCenter.UC_MainPage_OSD_Creator.Dispatcher.BeginInvoke((Action)(() =>
                                {

                                    try
                                    {
                                        // Every tab, including tab 0, is cleared first, so exactly
                                        // one tab ends up selected.
                                        for (int x = 0; x < TabCollectionCount; x++)
                                        {
                                            DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[x].TabSelected = false;
                                        }

                                        DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[TabSelectdIndex].TabSelected = true;

                                        // Tab index i maps to button StandardNumber_Creator + i -
                                        // 1, the same mapping SwitchToProfile uses.
                                        var temp = DataCenter.UC_MainPage_Creator.StackButtonArray[DataCenter.StandardNumber_Creator + TabSelectdIndex - 1].stack_button;
                                        temp.IsChecked = true;
                                        // As in the Profile case, the button is the sender.
                                        DataCenter.UC_MainPage_Creator.stack_button_Click(temp, null);

                                    }
                                    catch
                                    {

                                    }

                                }));
                            }
                        }
                        catch
                        {

                        }
                        break;
                    case FuncActive.NightVision:

                        Log.Print("Microkey " + "NightVision" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        regvalue = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "NightVision");
                        // A NightVision value is sent only when the registry value is non-empty;
                        // the -1 is never used. A non-numeric value throws out of this method,
                        // because no try surrounds this case.
                        functionvalue = -1;
                        if (regvalue != "")
                        {
                            functionvalue = Convert.ToInt32(regvalue);

                            this.viewModel.CurProfile.Gaming.Nightvision.CmdValue = functionvalue;
                            this.monitorUnit.SettingChanged(CommandType.Nightvision, viewModel.CurProfile.Gaming.Nightvision.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        }
                        break;
                    case FuncActive.Crosshair:


                        Log.Print("Microkey " + "Crosshair" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // An empty Crosshair value keeps the profile's current assistance value,
                        // and that value is what gets sent when the crosshair is switched on.
                        regvalue = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "Crosshair");
                        functionvalue = -1;
                        if (regvalue != "")
                        {
                            functionvalue = Convert.ToInt32(regvalue);

                            this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = functionvalue;
                        }


                        // Each press flips the enable flag: 0 becomes 1 and sends the assistance
                        // value, anything else becomes 0 and sends OffCrosshair with 0.
                        if (this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 0)
                        {
                            this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 1;
                            this.monitorUnit.SettingChanged(CommandType.CreatorScreenAssistance, viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        }
                        else
                        {
                            this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                            this.monitorUnit.SettingChanged(CommandType.OffCrosshair, 0, DataCenter.PelravelCurrentSelectedIndex);
                        }
                        break;
                    case FuncActive.Brightness:
                        Log.Print("Microkey " + "Brightness" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        break;
                    case FuncActive.PIP:  // PIP

                        Log.Print("Microkey " + "PIP" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // SendRegData_PIPPBP starts on its own thread before the profile fields
                        // below change, and nothing waits for it, so the two run at the same time.
                        Thread t3 = new Thread(new ThreadStart(SendRegData_PIPPBP));
                        t3.Start();
                        PiPPbPSelfChecked = true;

                        // A PIPPBPOff value of 0 means off, so the press turns PIP on from saved
                        // registry values; any other value turns PIP/PBP off.
                        if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
                        {
                            Reg_PIP = CRegistry.GetKeyValue("", "Reg_PIP");
                            if (Reg_PIP == "")
                                Reg_PIP = "1,2,0,0";//default PIP value from office
                    
                            // Reg_PIP needs at least four comma-separated integer fields, in the
                            // order PIPPBPOff, PIPSize, P2Source, PIPLoc. Fewer fields or a
                            // non-number throws here, and no try surrounds this case.
                            Array_Reg_PIP = Reg_PIP.Split(',');
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = Convert.ToInt16(Array_Reg_PIP[0]);
                            viewModel.CurProfile.PIPPBP.PIPSize.CmdValue = Convert.ToInt16(Array_Reg_PIP[1]);
                            viewModel.CurProfile.PIPPBP.P2Source.CmdValue = Convert.ToInt16(Array_Reg_PIP[2]);
                            viewModel.CurProfile.PIPPBP.PIPLoc.CmdValue = Convert.ToInt16(Array_Reg_PIP[3]);
                            viewModel.StartPBPX4();
                            // UpdateBehavior receives the PIPPBPOff command type and value of the
                            // page held in DataCenter.UC_MainPage_Creator.
                            viewModel.UpdateBehavior((CommandType)DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType,  DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                            PIP_PBP_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            // Turning off sends a single PIPPBPOff command with value 0 directly
                            // through monitorCtrlUnit to the monitor index it reports now. It does
                            // not go through SettingChanged.
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                            CMDs cmds = new CMDs();
                            BaseCmd cmd = new BaseCmd();
                            cmd.CmdType = CommandType.PIPPBPOff;
                            cmd.CmdValue = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue;
                            cmds.SetCMDs(cmd);
                            this.monitorCtrlUnit.SendCMD(cmds, this.monitorCtrlUnit.GetMonitorIndex());

                            PIP_PBP_start_toggle.IsChecked = false;

                        }
                        PiPPbPSelfChecked = false;
                  
                        // OnProfileChanged runs after both branches, once the toggle and the
                        // profile fields agree.
                        OnProfileChanged();

                        break;
                    case FuncActive.PBP:  // PBP

                        Log.Print("Microkey " + "PBP" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // This case works like the PIP case, with its own registry value and five
                        // fields.
                        Thread t4 = new Thread(new ThreadStart(SendRegData_PIPPBP));
                        t4.Start();

                        PiPPbPSelfChecked = true;
                        if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
                        {
                            Reg_PBP = CRegistry.GetKeyValue("", "Reg_PBP");
                            if (Reg_PBP == "")
                                Reg_PBP = "2,0,0,0,0";//default PBP value from office
                            // The split reads Reg_PBP from the page in
                            // DataCenter.UC_MainPage_Creator. It needs five integer fields, in the
                            // order PIPPBPOff, P1Source, P2Source, P3Source, P4Source; fewer
                            // fields throw.
                            Array_Reg_PBP = (DataCenter.UC_MainPage_Creator).Reg_PBP.Split(',');
                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = Convert.ToInt16(Array_Reg_PBP[0]);
                            viewModel.CurProfile.PIPPBP.P1Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[1]);
                            viewModel.CurProfile.PIPPBP.P2Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[2]);
                            viewModel.CurProfile.PIPPBP.P3Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[3]);
                            viewModel.CurProfile.PIPPBP.P4Source.CmdValue = Convert.ToInt16(Array_Reg_PBP[4]);
                            viewModel.StartPBPX4();
                            viewModel.UpdateBehavior((CommandType)DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdType, DataCenter.UC_MainPage_Creator.viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                            PIP_PBP_start_toggle.IsChecked = true;
                        }
                        else
                        {

                            viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue = 0;
                            CMDs cmds = new CMDs();
                            BaseCmd cmd = new BaseCmd();
                            cmd.CmdType = CommandType.PIPPBPOff;
                            cmd.CmdValue = viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue;
                            cmds.SetCMDs(cmd);
                            this.monitorCtrlUnit.SendCMD(cmds, this.monitorCtrlUnit.GetMonitorIndex());
                            PIP_PBP_start_toggle.IsChecked = false;

                        }
                        PiPPbPSelfChecked = false;
                        OnProfileChanged();

                        break;
                    case FuncActive.InputSource:  // change input source

                        Log.Print("Microkey " + "InputSource" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // Unlike NightVision, InputSource is sent even when the registry value is
                        // empty, and then the profile's current input source is sent again.
                        regvalue = CRegistry.GetKeyValue("\\MicroKey\\" + Micro_CurrentModel.ToString(), "InputSource");
                        functionvalue = -1;
                        if (regvalue != "")
                        {
                            functionvalue = Convert.ToInt32(regvalue);

                            this.viewModel.CurProfile.Global.InputSource.CmdValue = functionvalue;
                        }

                        this.monitorUnit.SettingChanged(CommandType.InputSource, viewModel.CurProfile.Global.InputSource.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        break;
                    case FuncActive.AmbientLight:

                        Log.Print("Microkey " + "AmbientLight" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // Smart profile is started with CallSmartProfile(3) only when autodetect
                        // is off and the "\face" registry value AutoDetect is the lowercase text
                        // "true". Ambient light is called in either case.
                        if (DataCenter.Autodetect == false && CRegistry.GetKeyValue("\\face", "AutoDetect") == "true")
                        {
                            DataCenter.Autodetect = true;
                            DataCenter.UC_MainPage_OSD_Creator.CallSmartProfile(3);
                        }
                        DataCenter.UC_MainPage_OSD_Creator.CallAmbientLight();
                        break;
                    case FuncActive.SmartProfile:  // FaceRecognition

                        Log.Print("Microkey " + "SmartProfile" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());

                        // This case sets Autodetect to true without checking the registry, and
                        // then calls CallSmartProfile(3).
                        DataCenter.Autodetect = true;
                        DataCenter.UC_MainPage_OSD_Creator.CallSmartProfile(3);
                        break;
                    case FuncActive.RefreshRate:


                        Log.Print("Microkey " + "RefreshRate" + " : " + "UC_MainPage_Creator" + " => " + Micro_CurrentModel.ToString());
                        break;



                }
                // Every handled action ends by sending DataCenter.CMD_LaunchDC with the same
                // 3-byte header and "False" payload layout that Init uses for CMD_MicroKeyWaitDC.
                // The Profile and ProfileSwitch actions queue their UI work, so this message can
                // go out before that work runs.
                JSON_Bytes = null;
                JSON_Bytes = Encoding.ASCII.GetBytes(false.ToString());
                Array.Resize(ref DataCenter.CMD_LaunchDC, 3 + JSON_Bytes.Length);
                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_LaunchDC, 3, JSON_Bytes.Length);
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_LaunchDC);
            }
        }

        public void UpdateUI()
        {

            // Only the listed FW models set IsNightvisionSupport_Creator to true. For other models
            // the flag keeps its earlier value.
            switch (viewModel.GetCurentModel())
            {
                case ModelType.FW16:
                case ModelType.FW18:
                case ModelType.FW19:
                case ModelType.FW21:
                case ModelType.FW22:
                case ModelType.FW23:
                case ModelType.FW27:
                case ModelType.FW32:
                case ModelType.FW36:
                case ModelType.FW37:
                case ModelType.FW39:
                case ModelType.FW41:
                case ModelType.FW42:
                    DataCenter.IsNightvisionSupport_Creator = true;
                    break;
            }



            ModelType Type = viewModel.GetCurentModel();
            // Only FW16 clears the adaptive-sync flag; for every other model it keeps its earlier
            // value.
            if (Type == ModelType.FW16)
                DataCenter.IsAdaptiveSyncSupport_Creator = false;
            // Invoke runs the block on this control's UI thread and waits for it. The view-model
            // syncs run first, so Init_MonitorModelCheck and the mode-button updates see fresh
            // FreeSync and PIP/PBP state.
            this.Dispatcher.Invoke(new Action(() =>
            {
                RemoveEvent();
                viewModel.SyncFreeSyncStatus();
                viewModel.GetPIPPBPStatus();
                viewModel.AudioAndDisplayEnable();






                Init_MonitorModelCheck(); //check monitor function
                UpdateModeRbtns();
                UpdateUI_Mode();
            }));
        }

        public void Init_MonitorModelCheck()
        {


            // The model name is stored in DataCenter before the early return, so it is updated
            // even for models whose flags are left alone.
            DataCenter.PelravelCurrentModelName = viewModel.GetCurentModel();

            // Unless the enum name contains "_Creator", this method returns here, and the support
            // flags, button visibility, toggle state and FreeSync refresh below all keep their
            // earlier values.
            if (DataCenter.PelravelCurrentModelName.ToString().IndexOf("_Creator") == -1)
                return;



            switch (DataCenter.PelravelCurrentModelName)
            {

                // In each switch below, CR650 and CR651 get the feature flag set to true and any
                // other model gets false. This includes hiding the OSD page's user-record and
                // ambient-light buttons and disabling the PIP/PBP toggle.
                case ModelType.CR650:
                case ModelType.CR651:
                    DataCenter.iSSupportSmartBrightness_Creator = true;
                    DataCenter.iSSupportSmartProfile_Creator = true;
                    DataCenter.UC_MainPage_OSD_Creator.UserRecBtn.Visibility = System.Windows.Visibility.Visible;
                    DataCenter.UC_MainPage_OSD_Creator.AmbientLightBtn.Visibility = System.Windows.Visibility.Visible;
                    break;

                default:
                    DataCenter.iSSupportSmartBrightness_Creator = false;
                    DataCenter.iSSupportSmartProfile_Creator = false;
                    DataCenter.UC_MainPage_OSD_Creator.UserRecBtn.Visibility = System.Windows.Visibility.Hidden;
                    DataCenter.UC_MainPage_OSD_Creator.AmbientLightBtn.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }

            switch (DataCenter.PelravelCurrentModelName)   // PIP/PBP 
            {
                case ModelType.CR650:
                case ModelType.CR651:
                    DataCenter.iSPIPPBPEnable_Creator = true;
                    PIP_PBP_start_toggle.IsEnabled = true;
                    break;

                default:
                    DataCenter.iSPIPPBPEnable_Creator = false;
                    PIP_PBP_start_toggle.IsEnabled = false;
                    break;
            }


            switch (DataCenter.PelravelCurrentModelName)   // assistance and overclocking
            {
                case ModelType.CR650:
                case ModelType.CR651:
                    DataCenter.iSSupportAssistanceCustom_Creator = true;
                    DataCenter.iSSupportCustomReflashRateLocation_Creator = true;
                    break;
                default:
                    DataCenter.iSSupportAssistanceCustom_Creator = false;
                    DataCenter.iSSupportCustomReflashRateLocation_Creator = false;
                    break;
            }


            switch (DataCenter.PelravelCurrentModelName)   // macrokey
            {
                case ModelType.CR650:
                case ModelType.CR651:
                    DataCenter.iSSupportMacroKey_Creator = true;
                    break;
                default:
                    DataCenter.iSSupportMacroKey_Creator = false;
                    break;
            }

            // FW17 always refreshes FreeSync status. Any other model refreshes it only when
            // EnableOSDBehavior_FW17 returns true.
            if (DataCenter.PelravelCurrentModelName == ModelType.FW17)
            { viewModel.SyncFreeSyncStatus(); }   // refresh "Free sync" status
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                { viewModel.SyncFreeSyncStatus(); }// refresh "Free sync" status
            }



        }

        private void Init_Load()
        {
            // Init_Load only forwards to Init_Data.
            Init_Data();
        }

        /// <summary>
        /// Each button i with a non-empty name gets style StringStyleArray[i] and is placed in grid
        /// column i*2, so buttons take the even columns 0, 2, 4 and so on. Button i starts checked
        /// when it equals the integer value of the current profile's Type.
        /// </summary>
        public void InitialFunctionStackBtnArray(int index)
        {


            for (int i = 0; i < StackButtonArray.Length; i++)
            {


                if (StackButtonNameArray[i] != "")
                {


                    string title = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);

                    StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);

                    StackButtonArray[i].Width = 192;


                    // Normal buttons go to stack_button_Click, the handler that SwitchToProfile
                    // and ProfileSwitch call by hand.
                    StackButtonArray[i].stack_button.Click += new RoutedEventHandler(stack_button_Click);
                    StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);
                    StackButtonArray[i].Name = StringStyleArray[i];
                    Grid.SetColumn(StackButtonArray[i], i * 2);

                    cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);

                    if ((int)viewModel.CurProfile.Type == i)
                    {
                        StackButtonArray[i].stack_button.IsChecked = true;
                    }
                }





                // The slot at index gets the add-mode button. Its style is chosen and stored back
                // into StringStyleArray, and its Click goes to Add_Mode_click instead of
                // stack_button_Click.
                if (i == index)
                {
                    string title = StackButtonNameArray[i].Substring(StackButtonNameArray[i].IndexOf("|") + 1);

                    // With 5 or more custom modes the add button gets the "AddModeRbtn_Disable"
                    // style. At 4 it still gets "AddModeRbtn".
                    if (DataCenter.CustomNumber_Creator >= 5)
                    {
                        StringStyleArray[i] = "AddModeRbtn_Disable";
                    }
                    else
                    {
                        StringStyleArray[i] = "AddModeRbtn";
                    }

                    StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);

                    StackButtonArray[i].Width = 192;

                    StackButtonArray[i].stack_button.Click += new RoutedEventHandler(Add_Mode_click);
                    StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);
                    StackButtonArray[i].Name = StringStyleArray[i];
                    Grid.SetColumn(StackButtonArray[i], i * 2);

                    cv_SyncBTN_Window.Children.Add(StackButtonArray[i]);

                    if ((int)viewModel.CurProfile.Type == i)
                    {
                        StackButtonArray[i].stack_button.IsChecked = true;
                    }
                }



                // Names after index + 1 are set to empty, so a later call creates no normal button
                // for those slots. The slot right after the add button keeps its name. The list is
                // extended with an empty entry when it is shorter than i + 1.
                if (i > index + 1)
                {

                    if (i >= StackButtonNameArray.Count)
                    {
                        StackButtonNameArray.Add("");
                    }
                    else
                    {
                        StackButtonNameArray[i] = "";
                    }

                }
            }



        }
    }
}
