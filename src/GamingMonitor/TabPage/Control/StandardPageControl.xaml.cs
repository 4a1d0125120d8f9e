/*
 * Runs the standard-mode settings page, a WPF user control that keeps one ProfileInfo per monitor
 * mode and shows the current one through a PageCtrlViewModel set as DataContext. Clicks, slider
 * releases and selection changes become commands the view model sends to the monitor, and commands
 * from a remote client arrive through viewModel_OnRemote. Init must run first. It wraps the
 * incoming profile, subscribes the page to the view model's events, loads ModeProfiles and fills
 * the controls. Most paths branch one way for LG_34GN850_FW17 or when EnableOSDBehavior_FW17
 * returns true, queuing commands through ChangeCMD, and another way for other models, calling
 * SetMode, SendCMD or ApplyModeSetting directly. Every mode switch writes the outgoing profile
 * back into ModeProfiles, loads the new one by index and stores that index in the registry.
 */
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using static GamingMonitor.Monitor.Remote.Package;
using static GamingMonitor.Monitor.Remote.Unit;
using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Microsoft.Win32;
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace GamingMonitor.TabPage.Control
{
    #region Event

    public partial class StandardPageControl : UserControl, ITabPage
    {
        /// <summary>
        /// Running marks that the page itself is refreshing crosshair controls. Crosshair_Checked
        /// returns at once while it is set, and CrosshairCb_Checked and CrosshairCb_Unchecked skip
        /// SetCrosshair, so a refresh is not written back to the view model.
        /// </summary>
        private enum SettingStatus
        {
            Running,
            Idle,
        }

        public event EventHandler OnDelect;

        /// <summary>
        /// Raised by OnProfileChanged only after UpdateModeProfiles has saved every mode profile
        /// and the icon positions through the editor, so listeners see stored data.
        /// </summary>
        public event EventHandler OnChangeProfile;

        /// <summary>
        /// Raised once monitor status has been loaded into the current profile, both from
        /// viewModel_OnGetMonitorStatus and from LoadMonitorStatus. Exceptions during loading are
        /// swallowed first, so it fires even when conversion failed.
        /// </summary>
        public event EventHandler OnLoadProfileDone;

        /// <summary>
        /// Raised before settings start to change: on mode switches (button, hotkey, remote), on
        /// Select, and on restore-default, and after the restore on the button path.
        /// </summary>
        public event EventHandler OnApplySetting;

        /// <summary>
        /// Raised when an apply or profile check finishes, on both the local and the remote
        /// completion paths, just before the client gets ServerAckProfileDone.
        /// </summary>
        public event EventHandler OnSettingDone;

        /// <summary>
        /// The sender is a boxed bool. It is true right after a free-sync toggle has been sent
        /// (FreeSyncBtn_Click, remote FreeSyncSwitch) and false when a status or input-source check
        /// has completed.
        /// </summary>
        public event EventHandler OnFreeSyncChange;

        /// <summary>
        /// Raised before a user edit is sent to the monitor: by ChangeValue, the color and position
        /// handlers, the crosshair and timer buttons, and the FPS counter boxes.
        /// </summary>
        public event EventHandler OnCheckMonitor;

        /// <summary>
        /// Raised when a single command has been sent or checked (viewModel_OnCommandSent,
        /// viewModel_OnOneSettingDone, viewModel_OnAfterCheckingCommandSetting).
        /// </summary>
        public event EventHandler OnAfterCheckCommandDone;

        /// <summary>
        /// Filled once by UpdateModeRbtns in mode-index order: User 0, FPS 1, Racing 2, RTS 3, RPG
        /// 4, Reader 5, Cinema 6, Designer 7. There is no HDR button, so index 8 has no entry.
        /// </summary>
        private List<RadioButton> ModeRbtns = new List<RadioButton>();
        /// <summary>
        /// Index of the active mode in ModeProfiles and the value saved under standardModeKey. It
        /// stays -1 until the registry or monitor status supplies one. Handlers compare new
        /// requests against it so that re-selecting the active mode is not applied again.
        /// </summary>
        private int lastMode = -1;
        private SettingStatus settingStatus = SettingStatus.Idle; /* 0: running, 1:Idle */
        /// <summary>
        /// True after Unselect has detached the view-model handlers that Init attached. Select
        /// attaches them again.
        /// </summary>
        private bool viewModelEventsDetached = false;

        #endregion Event

        #region Init function

        /// <summary>
        /// Lookups index this list by mode number and by (int)ProfileInfo.Type, so position and
        /// Type have to agree. The fallback in LoadModeProfiles builds it in ModeType order and
        /// ends with an HDR entry at index 8.
        /// </summary>
        private List<ProfileInfo> ModeProfiles;          /*  S,Fps,Racing,RTS,RPG,Reader,Cinema,Designer */
        /// <summary>
        /// Holds timeRbtn1 to timeRbtn4, added by UpdateUI. Timer and crosshair values are 1-based,
        /// so value 1 selects element 0 and value 4 selects element 3.
        /// </summary>
        private List<RadioButton> GameTimerRbtnList = new List<RadioButton>();
        private PageCtrlViewModel viewModel;
        /// <summary>
        /// Shared store for the mode profiles and the per-model icon positions. LoadModeProfiles
        /// reads from it and UpdateModeProfiles writes to it.
        /// </summary>
        private ProfileEditor editor;
        /// <summary>
        /// Shared converter that copies a list of monitor command values into a ProfileInfo. It is
        /// used when status arrives from the monitor.
        /// </summary>
        private ProfileConverter pConvert;

        /// <summary>
        /// Only builds the XAML tree. viewModel and ModeProfiles stay null until Init runs, so no
        /// other member can be used before that.
        /// </summary>
        public StandardPageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called while DataContext still holds the page's ProfileInfo. Init reads that
        /// profile, makes it the view model's CurProfile, and then swaps DataContext to the view
        /// model so the XAML bindings resolve against it.
        /// </summary>
        public void Init()
        {
            pConvert = ProfileConverter.GetInstance();
            editor = ProfileEditor.GetInstance();
            viewModel = new PageCtrlViewModel();
            ProfileInfo pData = this.DataContext as ProfileInfo;

            viewModel.CheckProfileData(pData);
            viewModel.CurProfile = pData;
            // Select re-adds these same handlers and Unselect removes them. A handler added here
            // must be added in both of those lists too, or it is lost after the first tab switch
            // or attached twice.
            viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeySwitchMode += new EventHandler(viewModel_OnHotkeySwitchMode);
            viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
            viewModel.OnRemote += new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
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
            viewModel.OnOneKeyChecking += ViewModel_OnOneKeyChecking;
            viewModel.OnHotkeySendCMD += ViewModel_OnHotkeySendCMD;
            viewModel.Init();
            // eventCount is still 0 here, so this call returns at once. The control handlers
            // listed in AddEvent are first attached by a later callback such as
            // viewModel_OnGetMonitorStatus.
            RemoveEvent();
            this.DataContext = viewModel;

            // LoadModeProfiles has to come before UpdateUI. UpdateUI reaches UpdateModeRbtns,
            // whose ChangeMode indexes ModeProfiles.
            LoadModeProfiles();
            UpdateUI();
        }

        /// <summary>
        /// A hotkey command goes through ChangeValue, so it follows the same route as a user edit,
        /// including OnCheckMonitor, the delayed-command rule for LG_34GN850_FW17 and the free-sync
        /// check afterwards.
        /// </summary>
        private void ViewModel_OnHotkeySendCMD(CommandType type, int value)
        {
            ChangeValue((int)type, value);
        }

        /// <summary>
        /// While a one-key check runs (isDone false) the control handlers are detached, so
        /// refreshes caused by the check do not send commands back. They are attached again when
        /// the check reports done.
        /// </summary>
        private void ViewModel_OnOneKeyChecking(bool isDone)
        {
            if (isDone)
            {
                AddEvent();
            }
            else
            {
                RemoveEvent();
            }
        }

        /// <summary>
        /// Completes a remote profile apply. It clears the remote queue, syncs the color panel to
        /// the profile's color temperature on the UI thread, raises OnSettingDone, reattaches
        /// control handlers and acknowledges the client with ServerAckProfileDone.
        /// </summary>
        private void viewModel_OnRemoteAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            viewModel.ClearRemoteCMD();
            // Dispatcher.Invoke runs the visibility change on the control's UI thread and blocks
            // this callback until it is done.
            this.Dispatcher.Invoke(() =>
            {
                ExpandColorPanel(viewModel.CurProfile.Image.ColorTemperauter.CmdValue);
            });
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            AddEvent();
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
            Console.WriteLine("viewModel_OnRemoteApplySettingDone");
        }

        /// <summary>
        /// Completes a remote single-command change. Unlike the profile variant, it also saves all
        /// mode profiles through OnProfileChanged and raises OnFreeSyncChange with false before
        /// acknowledging with ServerAckStatus.
        /// </summary>
        private void viewModel_OnRemoteAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                ExpandColorPanel(viewModel.CurProfile.Image.ColorTemperauter.CmdValue);
            });

            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            Console.WriteLine("viewModel_OnRemoteCheckMonitorStatus");
        }

        /// <summary>
        /// Completes a local profile apply. ClearPreCMD runs last, after the acknowledgement, so
        /// the pre-edit values recorded by ChangePreCMD stay available for the whole check.
        /// </summary>
        private void viewModel_OnAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            viewModel.ClearCMD();
            AddEvent();
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
            viewModel.ClearPreCMD();
        }

        /// <summary>
        /// Completes a local single-command change. It saves the profiles, reattaches handlers,
        /// reports the free-sync check as finished (false), raises OnAfterCheckCommandDone, and
        /// then acknowledges and drops the pre-edit values.
        /// </summary>
        private void viewModel_OnAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }

            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            viewModel.ClearPreCMD();
        }

        /// <summary>
        /// Acknowledges a remote free-sync status query with ServerWaitFreeSyncStatusDone, but only
        /// on the FW17 path.
        /// </summary>
        private void viewModel_OnRemoteCheckFreeSyncStatus(object sender, EventArgs e)
        {
            // Guard repeated by the FW17 handlers below: continue when the model is
            // LG_34GN850_FW17, or for any other model only when EnableOSDBehavior_FW17 returns
            // true, and otherwise return without doing anything.
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        /// <summary>
        /// The sender must be the List&lt;BaseCmd&gt; read from the monitor. Each entry updates
        /// free-sync availability, and control handlers stay detached until the queue is cleared
        /// and the profiles are saved.
        /// </summary>
        private void viewModel_OnRemoteCheckInputSource(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            // OnFreeSyncChange(false) is raised only when no adaptive-sync send is still in
            // progress for the remote client.
            if (!viewModel.CheckRemoteSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
        }

        /// <summary>
        /// Re-evaluates free-sync status from the FreeSyncSwitch value with the control handlers
        /// detached, so any control refresh this causes is not sent back to the monitor.
        /// </summary>
        private void viewModel_OnSendAdaptiveSync(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            RemoveEvent();
            viewModel.CheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        /// <summary>
        /// Local counterpart of viewModel_OnRemoteCheckFreeSyncStatus. It sends the same
        /// ServerWaitFreeSyncStatusDone acknowledgement to the client.
        /// </summary>
        private void viewModel_OnCheckFreeSycnStatus(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Null, "");
        }

        /// <summary>
        /// Local input-source check. It mirrors the remote handler but tests
        /// CheckSendingAdaptiveSync and clears the local queue with ClearCMD.
        /// </summary>
        private void viewModel_OnCheckInputSource(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            if (!viewModel.CheckSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
        }

        /// <summary>
        /// Handlers are attached again here only when CheckSendingCmdStatus reports nothing still
        /// being sent. Otherwise they stay detached until an after-checking callback calls
        /// AddEvent. OnFreeSyncChange(false) is raised either way.
        /// </summary>
        private void viewModel_OnCheckMonitorStatus(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            RemoveEvent();
            List<BaseCmd> cmds = sender as List<BaseCmd>;
            foreach (BaseCmd cmd in cmds)
            {
                viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
            }
            if (!viewModel.CheckSendingCmdStatus())
            {
                AddEvent();
            }
            if (OnFreeSyncChange != null)
            {
                OnFreeSyncChange(false, null);
            }
        }

        /// <summary>
        /// For FW17 behaviour only, a change of display frequency triggers a fresh free-sync status
        /// check.
        /// </summary>
        private void viewModel_OnDisplayFrequencyChange(object sender, EventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model != MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                if (!viewModel.EnableOSDBehavior_FW17())
                {
                    return;
                }
            }

            viewModel.CheckFreeSyncStatus();
            Console.WriteLine("viewModel_OnDisplayFrequencyChange");
        }

        /// <summary>
        /// OnPositionSetting is reset before the client is acknowledged, so a following position
        /// edit is not treated as one still in progress.
        /// </summary>
        private void viewModel_OnCommandSent(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            viewModel.OnPositionSetting = false;
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
        }

        /// <summary>
        /// Same condition as the guard in the other FW17 handlers, written as if/else. Both
        /// branches wrap the remote free-sync re-check in RemoveEvent and AddEvent.
        /// </summary>
        private void viewModel_OnRemoteSendAdaptiveSync(object sender, EventArgs e)
        {

            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                RemoveEvent();
                viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
                AddEvent();
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    RemoveEvent();
                    viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
                    AddEvent();
                }
            }
            
        }

        /// <summary>
        /// Unlike the local handler, this one acknowledges the client with ServerAckStatus even
        /// when the FW17 condition fails, so a remote client always gets a reply.
        /// </summary>
        private void viewModel_OnRemoteCheckMonitorStatus(object sender, EventArgs e)
        {

            List<BaseCmd> cmds = sender as List<BaseCmd>;
            MonitorFactory.ModelType model = viewModel.GetCurentModel();

            if (model== MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                RemoveEvent();
                foreach (BaseCmd cmd in cmds)
                {
                    viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
                }
                if (!viewModel.CheckRemoteSendingCmdStatus())
                {
                    AddEvent();
                }
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(false, null);
                }
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    RemoveEvent();
                    foreach (BaseCmd cmd in cmds)
                    {
                        viewModel.CheckFreeSyncEnabled(cmd.CmdType, cmd.CmdValue);
                    }
                    if (!viewModel.CheckRemoteSendingCmdStatus())
                    {
                        AddEvent();
                    }
                    if (OnFreeSyncChange != null)
                    {
                        OnFreeSyncChange(false, null);
                    }
                }
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
            Console.WriteLine("viewModel_OnRemoteCheckMonitorStatus");
        }

        /// <summary>
        /// Remote apply completion. It raises OnSettingDone and acknowledges, but does not reattach
        /// control handlers, unlike viewModel_OnApplySettingDone.
        /// </summary>
        private void viewModel_OnRemoteApplySettingDone(object sender, EventArgs e)
        {
            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
            Console.WriteLine("viewModel_OnRemoteApplySettingDone");
        }

        private void viewModel_OnRemote(int Cmd, int value)
        {
            ReceiveRemoteCmd(Cmd, value);
        }

        /// <summary>
        /// Routes a remote command. RestoreFactory resets the User mode. A Mode command switches
        /// mode only when it differs from lastMode. Any other command is applied only while
        /// lastMode is 0 (User). For example, with lastMode 3 a remote Crosshair command switches
        /// the page to User mode, drops the crosshair value and acknowledges with
        /// ServerAckProfileDone.
        /// </summary>
        private void ReceiveRemoteCmd(int Cmd, int value)
        {
            CommandType type = (CommandType)Cmd;
            if (type == CommandType.RestoreFactory)
            {
                RestoreDefault_Remote();
                return;
            }

            if (type != CommandType.Mode)
            {
                if (lastMode == 0)
                {
                    RemoteFunction(Cmd, value, type);

                }
                else
                {
                    ChangeMode_Remote(0);
                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
                    Console.WriteLine("ReceiveRemoteCmd CurMode else");
                }
            }
            else
            {
                if (value != lastMode)
                {
                    ChangeMode_Remote(value);
                }
                else
                {
                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
                    Console.WriteLine("ReceiveRemoteCmd CurMode lastMode else");
                }

            }


        }

        /// <summary>
        /// The value serves both as a MonitorMode and as the ModeProfiles index. Values outside the
        /// listed cases are ignored without any reply. HDR (8) has no mode button, so
        /// UpdateModeRbtn leaves all of them clear.
        /// </summary>
        private void ChangeMode_Remote(int value)
        {
            MonitorMode mode = (MonitorMode)(value);
            switch (mode)
            {
                case MonitorMode.Standard:
                case MonitorMode.FPS:
                case MonitorMode.Racing:
                case MonitorMode.RTS:
                case MonitorMode.RPG:
                case MonitorMode.Reader:
                case MonitorMode.Cinema:
                case MonitorMode.Designer:
                case MonitorMode.HDR:
                    // Invoke runs the whole switch on the UI thread and returns only when it is
                    // finished, so the remote caller waits for the mode change to complete.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (OnApplySetting != null)
                        {
                            OnApplySetting(null, null);
                        }
                        lastMode = value;
                        RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, lastMode.ToString());
                        // The outgoing profile is written back at its own Type index before the
                        // new one is loaded, so edits made in the old mode are kept in the list.
                        ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                        viewModel.CurProfile = ModeProfiles[lastMode];
                        UpdateModeRbtn(lastMode);
                        MonitorFactory.ModelType model = viewModel.GetCurentModel();
                        if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                        {
                            viewModel.UpdateProfile();
                            ChangeProfile();
                        }
                        else
                        {
                            if (viewModel.EnableOSDBehavior_FW17())
                            {
                                viewModel.UpdateProfile();
                                ChangeProfile();
                            }
                            else
                            {
                                // On models without FW17 behaviour the mode is set directly with
                                // SetMode, and no ChangeProfile command batch is queued.
                                viewModel.SetMode();
                                viewModel.UpdateProfile();
                            }
                        }
                        UpdateUI_Mode();
                    });
                    break;
            }
        }

        /// <summary>
        /// Applies a remote command while the page is in User mode. Position, FPS counter and
        /// aspect-ratio commands are forwarded as remote value changes. Crosshair, AlarmClock and
        /// EventInfo only update the profile and the UI. Commands not listed are ignored and get no
        /// acknowledgement.
        /// </summary>
        private void RemoteFunction(int Cmd, int value, CommandType type)
        {
            switch (type)
            {
                case CommandType.Crosshair:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Crosshair values 1 to 4 check timer buttons 0 to 3. A value of 0 leaves
                        // the buttons as they are and still goes to ChangeProfileValue.
                        if (value > 0)
                        {
                            GameTimerRbtnList[value - 1].IsChecked = true;
                        }
                    });
                    viewModel.ChangeProfileValue(type, value);

                    return;
                case CommandType.AlarmClockPos:
                    RemoteChangeValue(Cmd, value);
                    break;
                case CommandType.AlarmClockPosX:
                case CommandType.AlarmClockPosY:
                case CommandType.FPSCounter:
                case CommandType.FPSCounterPos:
                case CommandType.FPSCounterPosX:
                case CommandType.FPSCounterPosY:
                case CommandType.RefreshRatePosX:
                case CommandType.RefreshRatePosY:
                case CommandType.AspectRatio:
                    RemoteChangeValue(Cmd, value);
                    break;
                case CommandType.AlarmClock:
                    viewModel.ChangeProfileValue(type, value);
                    viewModel.SetScreenAssistanceStatus(value);
                    UpdateUI_Crosshair();
                    break;
                case CommandType.HDCR:
                    MonitorFactory.ModelType model = viewModel.GetCurentModel();
                    if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                    {
                        RemoteChangeValue(Cmd, value);
                    }
                    else
                    {
                        if (viewModel.EnableOSDBehavior_FW17())
                        {
                            RemoteChangeValue(Cmd, value);
                        }
                        else
                        {
                            viewModel.ChangeProfileValue(type, value);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    UpdateUI_Mode();
                                    UpdateUI_HDCR();
                                }
                                catch { }

                            });
                            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
                        }
                    }

                    break;
                case CommandType.ResponseTime:
                    // model was declared in the HDCR section. All sections of a switch share one
                    // scope, so it is reassigned here rather than declared again.
                    model = viewModel.GetCurentModel();
                    if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                    {
                        RemoteChangeValue(Cmd, value);
                    }
                    else
                    {
                        if (viewModel.EnableOSDBehavior_FW17())
                        {
                            RemoteChangeValue(Cmd, value);
                        }
                        else
                        {
                            // Without FW17 behaviour the profile value is changed locally, linked
                            // settings are recomputed (response time against HDCR), and the client
                            // is acknowledged at once instead of after a monitor check.
                            viewModel.ChangeProfileValue(type, value);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    UpdateUI_Mode();
                                    UpdateUI_AntiMotionBlur();
                                }
                                catch { }
                            });
                            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
                        }
                    }
                    break;
                case CommandType.ImageAntiBlur:
                    model = viewModel.GetCurentModel();
                    if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                    {
                        RemoteChangeValue(Cmd, value);
                    }
                    else
                    {
                        if (viewModel.EnableOSDBehavior_FW17())
                        {
                            RemoteChangeValue(Cmd, value);
                        }
                        else
                        {
                            viewModel.ChangeProfileValue(type, value);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    // For ImageAntiBlur, a value of 2 sets the anti-blur flag to 1
                                    // and any other value sets it to 0.
                                    UpdateUI_ResponseTime(type, value);
                                }
                                catch { }
                            });
                            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");
                        }
                    }

                    break;
                case CommandType.FreeSyncSwitch:
                    model = viewModel.GetCurentModel();
                    if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                    {
                        // FW17 path: the free-sync toggle is sent for the remote client and
                        // listeners are told a check is pending (true). Other models use
                        // SendFreeSync_FHD with no pending notification.
                        viewModel.RemoteSendFreeSync();
                        if (OnFreeSyncChange != null)
                        {
                            OnFreeSyncChange(true, null);
                        }
                    }
                    else
                    {
                        if (viewModel.EnableOSDBehavior_FW17())
                        {
                            viewModel.RemoteSendFreeSync();
                            if (OnFreeSyncChange != null)
                            {
                                OnFreeSyncChange(true, null);
                            }
                        }
                        else
                        {
                            viewModel.SendFreeSync_FHD();
                        }
                    }
                    break;
                case CommandType.EventInfo:
                    viewModel.ChangeProfileValue(type, value);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            UpdateUI_ScreenSize();
                        }
                        catch { }
                    });


                    break;
                default:
                    break;

            }

        }

        private void viewModel_OnHotkeyCrosshair(object sender, EventArgs e)
        {
            viewModel.ChangeCrosshair();

        }

        /// <summary>
        /// The sender is a boxed int mode index. A sender of another type makes the cast throw, and
        /// the catch swallows that. The mode is applied even when it equals lastMode, and the
        /// client is told ServerProfileChanged before anything changes.
        /// </summary>
        private void viewModel_OnHotkeySwitchMode(object sender, EventArgs e)
        {

            try
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Null, "");
                if (OnApplySetting != null)
                {
                    OnApplySetting(null, null);
                }
                int value = (int)sender;
                lastMode = value;
                RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, lastMode.ToString());
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                viewModel.CurProfile = ModeProfiles[lastMode];

                UpdateModeRbtn(lastMode);
                MonitorFactory.ModelType model = viewModel.GetCurentModel();
                if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                {
                    // On the FW17 path the UI is refreshed before the profile is queued. The other
                    // path sets the mode first and refreshes afterwards.
                    UpdateUI_Mode();
                    viewModel.UpdateProfile();
                    ChangeProfile();
                }
                else
                {
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        UpdateUI_Mode();
                        viewModel.UpdateProfile();
                        ChangeProfile();
                    }
                    else
                    {
                        viewModel.SetMode();
                        viewModel.UpdateProfile();
                        UpdateUI_Mode();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The sender is the BaseCmdResult of the finished command. SetupPosition and
        /// ColorTemperauter results are not acknowledged to the client here. Every other command
        /// type gets ServerAckStatus.
        /// </summary>
        private void viewModel_OnOneSettingDone(object sender, EventArgs e)
        {

            if (OnAfterCheckCommandDone != null)
            {
                OnAfterCheckCommandDone(null, null);
            }
            BaseCmdResult result = sender as BaseCmdResult;
            if (result.CmdType != CommandType.SetupPosition && result.CmdType != CommandType.ColorTemperauter)
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Null, "");

            }
        }

        /// <summary>
        /// Loads monitor status. The last Mode entry with a non-negative value wins. For example,
        /// Mode=2 selects the Racing profile, which pConvert then fills with the monitor's values.
        /// Failures are swallowed, but the profile update, OnLoadProfileDone, the Uninit status and
        /// AddEvent always run.
        /// </summary>
        private void viewModel_OnGetMonitorStatus(object sender, EventArgs e)
        {
            List<BaseCmd> cmds = sender as List<BaseCmd>;

            try
            {
                foreach (BaseCmd cmd in cmds)
                {
                    if (cmd.CmdType == CommandType.Mode && cmd.CmdValue >= 0)
                    {
                        lastMode = cmd.CmdValue;
                    }
                }
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                viewModel.CurProfile = ModeProfiles[lastMode];
                pConvert.Convert(cmds, viewModel.CurProfile);

                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();
                    }
                    catch { }

                });
            }
            catch { }

            viewModel.UpdateProfile();

            if (OnLoadProfileDone != null)
            {
                OnLoadProfileDone(null, null);
            }
            // Select checks this status, and while it is Uninit it tells the client
            // ServerProfileChanged.
            viewModel.ChangeDeviceStatus(MonitorCtrlUnit.PageInitStatus.Uninit);
            AddEvent();
        }

        private void viewModel_OnApplySettingDone(object sender, EventArgs e)
        {
            AddEvent();

            if (OnSettingDone != null)
            {
                OnSettingDone(null, null);
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Null, "");
        }

        /// <summary>
        /// Public entry for status loaded elsewhere. Unlike viewModel_OnGetMonitorStatus it takes
        /// every Mode entry's value, clears PIPPBPOff in all profiles, syncs free-sync on the FW17
        /// path and saves the profiles through OnProfileChanged.
        /// </summary>
        public void LoadMonitorStatus(object monitorData)
        {
            List<BaseCmd> cmds = monitorData as List<BaseCmd>;
            try
            {
                foreach (BaseCmd cmd in cmds)
                {
                    if (cmd.CmdType == CommandType.Mode)
                    {
                        lastMode = cmd.CmdValue;
                    }
                }
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                viewModel.CurProfile = ModeProfiles[lastMode];

                foreach (ProfileInfo profile in ModeProfiles)
                {
                    // This reset runs before Convert, so any PIPPBP value that Convert writes into
                    // the current profile from the monitor is kept.
                    profile.PIPPBP.PIPPBPOff.CmdValue = 0;
                }

                pConvert.Convert(cmds, viewModel.CurProfile);

                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();

                        MonitorFactory.ModelType model = viewModel.GetCurentModel();
                        if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                        {

                            viewModel.SyncFreeSyncStatus();
                        }
                        else
                        {
                            if (viewModel.EnableOSDBehavior_FW17())
                            {
                                viewModel.SyncFreeSyncStatus();
                            }
                        }
                    }
                    catch { }
                });
            }
            catch { }
            viewModel.UpdateProfile();
            OnProfileChanged();
            if (OnLoadProfileDone != null)
            {
                OnLoadProfileDone(null, null);
            }
            viewModel.ChangeDeviceStatus(MonitorCtrlUnit.PageInitStatus.Uninit);
            // Control handlers are reattached on a separate thread after a 200 ms sleep. Until
            // then, the handlers that AddEvent wires are not attached.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(200);
                AddEvent();
            })); thread.Start();
        }

        /// <summary>
        /// The view-model handlers are re-added only after Unselect removed them, which avoids a
        /// second subscription on the first Select after Init. Control handlers are detached here
        /// and come back through the completion callbacks that call AddEvent.
        /// </summary>
        public void Select()
        {
            if (viewModelEventsDetached)
            {
                viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
                viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
                viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
                viewModel.OnHotkeySwitchMode += new EventHandler(viewModel_OnHotkeySwitchMode);
                viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
                viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
                viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
                viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
                viewModel.OnRemote += new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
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
                viewModel.OnOneKeyChecking += ViewModel_OnOneKeyChecking;
                viewModel.OnHotkeySendCMD += ViewModel_OnHotkeySendCMD;
                viewModelEventsDetached = false;
            }
            if (viewModel.CheckDeviceStatus() == MonitorCtrlUnit.PageInitStatus.Uninit)
            {
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Null, "");
            }
            RemoveEvent();
            viewModel.UpdateIconPos();

            if (OnApplySetting != null)
            {
                OnApplySetting(null, null);
            }
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                try
                {
                    // The mode is read back from the registry. An empty or non-numeric value makes
                    // Convert.ToInt32 throw inside the try, so lastMode and CurProfile stay as
                    // they were.
                    string value = string.Empty;
                    RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, out value);
                    lastMode = Convert.ToInt32(value);
                    ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;

                    viewModel.CurProfile = ModeProfiles[lastMode];

                    UpdateModeRbtn(lastMode);
                    UpdateUI_Mode();
                }
                catch { }
                viewModel.UpdateProfile();
                // The queued profile goes to the monitor locally or for the remote client,
                // depending on which side currently controls the device.
                if (viewModel.GetCurrentControlSource() == DeviceCoordinator.DeviceSelectStatus.Local)
                {
                    ChangeProfile();
                }
                else
                {
                    RemoteChangeProfile();
                }
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    try
                    {
                        string value = string.Empty;
                        RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, out value);
                        lastMode = Convert.ToInt32(value);
                        ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                        viewModel.CurProfile = ModeProfiles[lastMode];
                        UpdateModeRbtn(lastMode);
                        UpdateUI_Mode();
                    }
                    catch { }
                    viewModel.UpdateProfile();

                    if (viewModel.GetCurrentControlSource() == DeviceCoordinator.DeviceSelectStatus.Local)
                    {
                        ChangeProfile();
                    }
                    else
                    {
                        RemoteChangeProfile();
                    }
                }
                else
                {
                    // Without FW17 behaviour the stored mode is not re-read. The current profile
                    // is pushed with ApplyModeSetting instead.
                    viewModel.UpdateProfile();
                    viewModel.ApplyModeSetting();
                }
            }

        }

        /// <summary>
        /// Detaches control handlers and every view-model handler that Init attached, then sets the
        /// flag Select checks before re-adding them.
        /// </summary>
        public void Unselect()
        {

            RemoveEvent();
            viewModel.OnApplySettingDone -= new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus -= new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone -= new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeySwitchMode -= new EventHandler(viewModel_OnHotkeySwitchMode);
            viewModel.OnHotkeyCrosshair -= new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone -= new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus -= new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync -= new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
            viewModel.OnRemote -= new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
            viewModel.OnDisplayFrequencyChange -= new EventHandler(viewModel_OnDisplayFrequencyChange);
            viewModel.OnCheckMonitorStatus -= new EventHandler(viewModel_OnCheckMonitorStatus);
            viewModel.OnCheckInputSource -= new EventHandler(viewModel_OnCheckInputSource);
            viewModel.OnCheckFreeSycnStatus -= new EventHandler(viewModel_OnCheckFreeSycnStatus);
            viewModel.OnSendAdaptiveSync -= new EventHandler(viewModel_OnSendAdaptiveSync);
            viewModel.OnRemoteCheckInputSource -= new EventHandler(viewModel_OnRemoteCheckInputSource);
            viewModel.OnRemoteCheckFreeSyncStatus -= new EventHandler(viewModel_OnRemoteCheckFreeSyncStatus);
            viewModel.OnCommandSent -= new EventHandler(viewModel_OnCommandSent);
            viewModel.OnAfterCheckingCommandSetting -= new EventHandler(viewModel_OnAfterCheckingCommandSetting);
            viewModel.OnAfterCheckingProfileSetting -= new EventHandler(viewModel_OnAfterCheckingProfileSetting);
            viewModel.OnRemoteAfterCheckingCommandSetting -= new EventHandler(viewModel_OnRemoteAfterCheckingCommandSetting);
            viewModel.OnRemoteAfterCheckingProfileSetting -= new EventHandler(viewModel_OnRemoteAfterCheckingProfileSetting);
            viewModel.OnOneKeyChecking -= ViewModel_OnOneKeyChecking;
            viewModel.OnHotkeySendCMD -= ViewModel_OnHotkeySendCMD;
            viewModelEventsDetached = true;
        }

        public void Delete()
        {

        }

        #endregion Init function

        #region Common function

        /// <summary>
        /// Either 0 or 1. AddEvent returns at 1 and RemoveEvent returns at 0, so the handlers are
        /// never attached twice. For example, two RemoveEvent calls and then one AddEvent leave
        /// them attached once.
        /// </summary>
        private int eventCount = 0;
        public void RemoveEvent()
        {
            if (eventCount == 0)
            {
                return;
            }
            eventCount--;
            UserRbtn.Click -= RadioButton_Click;
            FPSRbtn.Click -= RadioButton_Click;
            RacingRbtn.Click -= RadioButton_Click;
            RTSRbtn.Click -= RadioButton_Click;
            RPGRbtn.Click -= RadioButton_Click;
            DesignerRbtn.Click -= RadioButton_Click;
            ReaderRbtn.Click -= RadioButton_Click;
            CinemaRbtn.Click -= RadioButton_Click;
            ResponseTimeCob.SelectionChanged -= ComboBox_SelectionChanged;
            ContrastEnhanceCob.SelectionChanged -= ComboBox_SelectionChanged;
            HDCRCb.Click -= HDCR_Click;
            ImageAntiBlurCb.Click -= AntiMotionBlur_Click;
            EyeCareCb.Click -= CheckBox_Click;
            ColorTemperatureCob.SelectionChanged -= ColorTemperatureCob_SelectionChanged;
            GameTimerCb.Checked -= GameTimerCb_Checked;
            GameTimerCb.Unchecked -= GameTimerCb_Unchecked;
            GameTimerLocation.SelectionChanged -= LocComboBox_SelectionChanged;
            FPSCounterCb.Checked -= FPSCounterCb_Checked;
            FPSCounterCb.Unchecked -= FPSCounterCb_Unchecked;
            FPSCounterLocCob.SelectionChanged -= LocComboBox_SelectionChanged;
            NightvisionCob.SelectionChanged -= ComboBox_SelectionChanged;
            // The model is read again on each call. The LatencyFreeCb handler is removed only if
            // the model is still one of these two, so the model must not change between AddEvent
            // and RemoveEvent.
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_32GN850 || model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                LatencyFreeCb.Click -= LatencyFreeCb_Click;
            }
        }

        public void AddEvent()
        {
            if (eventCount == 1)
            {
                return;
            }
            eventCount++;
            UserRbtn.Click += RadioButton_Click;
            FPSRbtn.Click += RadioButton_Click;
            RacingRbtn.Click += RadioButton_Click;
            RTSRbtn.Click += RadioButton_Click;
            RPGRbtn.Click += RadioButton_Click;
            DesignerRbtn.Click += RadioButton_Click;
            ReaderRbtn.Click += RadioButton_Click;
            CinemaRbtn.Click += RadioButton_Click;
            ResponseTimeCob.SelectionChanged += ComboBox_SelectionChanged;
            ContrastEnhanceCob.SelectionChanged += ComboBox_SelectionChanged;
            HDCRCb.Click += HDCR_Click;
            ImageAntiBlurCb.Click += AntiMotionBlur_Click;
            EyeCareCb.Click += CheckBox_Click;
            ColorTemperatureCob.SelectionChanged += ColorTemperatureCob_SelectionChanged;
            GameTimerCb.Checked += GameTimerCb_Checked;
            GameTimerCb.Unchecked += GameTimerCb_Unchecked;
            GameTimerLocation.SelectionChanged += LocComboBox_SelectionChanged;
            FPSCounterCb.Checked += FPSCounterCb_Checked;
            FPSCounterCb.Unchecked += FPSCounterCb_Unchecked;
            FPSCounterLocCob.SelectionChanged += LocComboBox_SelectionChanged;
            NightvisionCob.SelectionChanged += ComboBox_SelectionChanged;
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_32GN850  || model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                LatencyFreeCb.Click += LatencyFreeCb_Click;
            }
        }

        /// <summary>
        /// The Tag holds the CommandType number. The inverted check state is recorded as the
        /// pre-edit value. For example, checking the box records 0 and sends 1. A null IsChecked
        /// converts to 0.
        /// </summary>
        private void LatencyFreeCb_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (sender as CheckBox);
            int cmdType = Convert.ToInt32(cb.Tag);
            int cmdValue = Convert.ToInt32(cb.IsChecked);

            viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
            ChangeValue(cmdType, cmdValue);
        }

        /// <summary>
        /// Reads the stored profiles and the model's icon positions. With nothing stored, it builds
        /// the list from the current profile followed by templates FPS through HDR, at indices 0 to
        /// 8. With stored data, it appends templates for any missing ModeType and resets HDR status
        /// and mode codes in each profile.
        /// </summary>
        private void LoadModeProfiles()
        {
            ModeProfiles = editor.GetStandardProfiles();
            viewModel.OnLoadIconPos(editor.GetModelPosData(viewModel.GetCurentModel()));
            if (ModeProfiles == null)
            {
                // Template profiles are created with the localized Standard resource string and
                // the current model.
                string language = LanguageProvider.FindString(LanguageProvider.ResourceType.Standard);
                ModeProfiles = new List<ProfileInfo>();
                ModeProfiles.Add(viewModel.CurProfile);
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Racing, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RTS, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.RPG, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Reader, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Cinema, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.Designer, language, viewModel.GetCurentModel()));
                ModeProfiles.Add(PageFactory.GetModeTemplate(PageFactory.ModeType.HDR, language, viewModel.GetCurentModel()));
                return;
            }
            foreach (PageFactory.ModeType type in Enum.GetValues(typeof(PageFactory.ModeType)))
            {
                if (ModeProfiles.Find(n => n.Type == type) == null)
                {
                    string language = LanguageProvider.FindString(LanguageProvider.ResourceType.Standard);
                    ModeProfiles.Add(PageFactory.GetModeTemplate(type, language, viewModel.GetCurentModel()));
                }
            }

            foreach (ProfileInfo profile in ModeProfiles)
            {
                viewModel.ClearHDRStatus(profile);
                ReSetProfileMode(profile);
            }
        }

        /// <summary>
        /// Writes each profile's sub-mode code. Gaming types use Gaming.Mode (FPS 1, Racing 2, RTS
        /// 3, RPG 4). Reader, Cinema, Designer and HDR use Perfessional.Mode 1 to 4. Any other
        /// type, such as the User profile, is left unchanged.
        /// </summary>
        private static void ReSetProfileMode(ProfileInfo data)
        {
            switch (data.Type)
            {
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
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the whole ModeProfiles list and the model's icon positions through the editor.
        /// OnProfileChanged calls this before notifying listeners.
        /// </summary>
        private void UpdateModeProfiles()
        {
            editor.UpdataStandardProfile(ModeProfiles);
            editor.UpdateIconPosData(viewModel.GetCurentModel(), viewModel.OnSaveIconPos());
        }

        #endregion Common function

        #region Control function

        /// <summary>
        /// Runs once from Init. It appends to GameTimerRbtnList and, through UpdateModeRbtns, to
        /// ModeRbtns, so a second call would add duplicate entries.
        /// </summary>
        private void UpdateUI()
        {
            GameTimerRbtnList.Add(timeRbtn1);
            GameTimerRbtnList.Add(timeRbtn2);
            GameTimerRbtnList.Add(timeRbtn3);
            GameTimerRbtnList.Add(timeRbtn4);

            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            switch (model)
            {
                case MonitorFactory.ModelType.LG_24G600:
                case MonitorFactory.ModelType.LG_25GC500:
                case MonitorFactory.ModelType.LG_27GC500:
                case MonitorFactory.ModelType.LG_32GN850:
                case MonitorFactory.ModelType.LG_32GN850_FW17:
                case MonitorFactory.ModelType.LG_34GN850_FW17:
                case MonitorFactory.ModelType.LG_38GN950:
                case MonitorFactory.ModelType.LG_38GL950_FW17:
                case MonitorFactory.ModelType.LG_34GN650_FW17:
                case MonitorFactory.ModelType.LG_38GL850_FW17:
                case MonitorFactory.ModelType.LG_32GL850_FW17:
                case MonitorFactory.ModelType.LG_27GL850_FW17:
                case MonitorFactory.ModelType.LG_32GN650_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW16:
                case MonitorFactory.ModelType.LG_27GN850_FW16:
                case MonitorFactory.ModelType.LG_34GP950G_FW16:
                case MonitorFactory.ModelType.LG_32GP850G_FW16:
                case MonitorFactory.ModelType.LG_27GN750_FW16:
                case MonitorFactory.ModelType.LG_27GL850G_FW16:
                case MonitorFactory.ModelType.LG_27GR95QE_FW16:
                case MonitorFactory.ModelType.LG_34GQ953G_FW16:
                case MonitorFactory.ModelType.LG_38GL950G_FW16:
                    // For the listed models the black-tuner panel is hidden and the night-vision
                    // panel is shown in its place.
                    BlackTunerPanel.Visibility = Visibility.Hidden;
                    NightvisionPanel.Visibility = Visibility.Visible;
                    break;
                default:
                    break;

            }
            UpdateModeRbtns();
            UpdateUI_Mode();
        }

        /// <summary>
        /// GameTimerEnabled 1 enables the panel and 0 disables it. Any other value leaves the panel
        /// as it was. GameTimerSelectedIndex is 1-based and must be between 1 and 4.
        /// </summary>
        private void UpdateUI_GameTimer()
        {
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                GameTimerPanel.IsEnabled = true;
            }
            else if (viewModel.CurProfile.Gaming.GameTimerEnabled == 0)
            {
                GameTimerPanel.IsEnabled = false;
            }
            GameTimerRbtnList[viewModel.CurProfile.Gaming.GameTimerSelectedIndex - 1].IsChecked = true;
        }

        private void UpdateModeRbtns()
        {
            string value = string.Empty;
            ModeRbtns.Add(UserRbtn);
            ModeRbtns.Add(FPSRbtn);
            ModeRbtns.Add(RacingRbtn);
            ModeRbtns.Add(RTSRbtn);
            ModeRbtns.Add(RPGRbtn);
            ModeRbtns.Add(ReaderRbtn);
            ModeRbtns.Add(CinemaRbtn);
            ModeRbtns.Add(DesignerRbtn);
            // With a stored mode, the profile for that index becomes current. For example, "4"
            // loads the RPG profile, and the RPG button is then checked from its Type. With
            // nothing stored, the Init profile stays current and lastMode stays -1.
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, out value);
            if (!string.IsNullOrEmpty(value))

            {
                lastMode = Convert.ToInt32(value);
                ChangeMode(Convert.ToInt32(value));
            }
            UpdateModeRbtn((int)viewModel.CurProfile.Type);
        }

        private void UpdateUI_Mode()
        {

            viewModel.CheckProfileData();
            // Running brackets the crosshair refresh, so the crosshair handlers that fire while
            // controls are being updated do not write their values back.
            settingStatus = SettingStatus.Running;
            UpdateUI_Crosshair();
            settingStatus = SettingStatus.Idle;
            UpdateUI_GameTimer();
            UpdateUI_ColorPanel();
            UpdateUI_ScreenSize();
            UpdateUI_ModeButton();
            UpdateUI_ChangeVersionLayout();

            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            // Brightness, response-time availability and free-sync availability are recomputed
            // only for LG_34GN850_FW17, and for other models when EnableOSDBehavior_FW17 is true.
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                UpdateUI_Brightness();
                UpdateUI_ResponseTimeEnabled();
                viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    UpdateUI_Brightness();
                    UpdateUI_ResponseTimeEnabled();
                    viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
                }
            }
        }

        private void UpdateUI_ModeButton()
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            switch (model)
            {
                case MonitorFactory.ModelType.LG_24G500:
                case MonitorFactory.ModelType.LG_27G500:
                case MonitorFactory.ModelType.LG_24G550:
                case MonitorFactory.ModelType.LG_25G550:
                case MonitorFactory.ModelType.LG_24G600:
                case MonitorFactory.ModelType.LG_24GN600:
                case MonitorFactory.ModelType.LG_24GL600W:
                case MonitorFactory.ModelType.LG_24GL650W:
                case MonitorFactory.ModelType.LG_25GC500:
                case MonitorFactory.ModelType.LG_27GC500:
                case MonitorFactory.ModelType.LG_32GN850:
                case MonitorFactory.ModelType.LG_32GN850_FW17:
                case MonitorFactory.ModelType.LG_38GN950:
                case MonitorFactory.ModelType.LG_38GL950_FW17:
                case MonitorFactory.ModelType.LG_34GN650_FW17:
                case MonitorFactory.ModelType.LG_38GL850_FW17:
                case MonitorFactory.ModelType.LG_32GL850_FW17:
                case MonitorFactory.ModelType.LG_27GL850_FW17:
                case MonitorFactory.ModelType.LG_32GN650_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW16:
                case MonitorFactory.ModelType.LG_27GN850_FW16:
                case MonitorFactory.ModelType.LG_34GP950G_FW16:
                case MonitorFactory.ModelType.LG_32GP850G_FW16:
                case MonitorFactory.ModelType.LG_27GN750_FW16:
                case MonitorFactory.ModelType.LG_27GL850G_FW16:
                case MonitorFactory.ModelType.LG_27GR95QE_FW16:
                case MonitorFactory.ModelType.LG_34GQ953G_FW16:
                case MonitorFactory.ModelType.LG_38GL950G_FW16:
                    // The listed models get a mode-button height of 55 and a visible HDR button.
                    // All other models get 63 and no HDR button.
                    viewModel.SetStandardBtnHeight(55);
                    viewModel.SetHDRVisible(true);
                    break;

                default:
                    viewModel.SetStandardBtnHeight(63);
                    viewModel.SetHDRVisible(false);
                    break;
            }
        }

        /// <summary>
        /// LG_27G550 keeps its setting untouched. For other models response time is enabled only
        /// when the refresh-rate value is at least 75. For example, 60 disables it and 144 enables
        /// it.
        /// </summary>
        private void UpdateUI_ResponseTimeEnabled()
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            switch (model)
            {
                case MonitorFactory.ModelType.LG_27G550:
                    return;
            }
            if (viewModel.GetRefreshRateValue() >= 75)
            {
                viewModel.CurProfile.Gaming.ResponseTime.Enabled = true;
            }
            else
            {
                viewModel.CurProfile.Gaming.ResponseTime.Enabled = false;
            }
        }

        private void UpdateUI_Crosshair()
        {
            viewModel.UpdateUI_Crosshair();
        }

        private void UpdateUI_ColorPanel()
        {
            // Command value 3 shows the RGB ColorPanel. ColorTemperatureCob_SelectionChanged swaps
            // only indices 0 and 1, so combo index 3 and value 3 line up.
            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 3)
            {
                ColorPanel.Visibility = Visibility.Visible;
            }
            else
            {
                ColorPanel.Visibility = Visibility.Hidden;
            }
        }

        private void UpdateUI_Brightness()
        {
            // Brightness is locked whenever anti-blur or HDCR is on (value 1), and is unlocked
            // only when both are off.
            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1 || viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                viewModel.CurProfile.Image.Brightness.Enabled = false;
            }
            else
            {
                viewModel.CurProfile.Image.Brightness.Enabled = true;
            }
        }

        private void UpdateUI_HDCR()
        {
            // HDCR and anti-blur exclude each other. Turning HDCR on disables anti-blur and forces
            // it off. Turning HDCR off re-enables anti-blur but leaves its value as it is.
            if (viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
            }
            else
            {
                viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
            }
        }

        private void UpdateUI_AntiMotionBlur()
        {
            // Turning anti-blur on sets response time to 2 and disables HDCR, forcing it off.
            // Turning it off sets response time back to 0 and re-enables HDCR.
            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
            {
                viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 2;
                viewModel.CurProfile.Perfessional.HDCR.Enabled = false;
                viewModel.CurProfile.Perfessional.HDCR.CmdValue = 0;

            }
            else
            {
                viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 0;
                viewModel.CurProfile.Perfessional.HDCR.Enabled = true;
            }
        }

        private void UpdateUI_AlarmClock()
        {
            viewModel.CheckMinizeAlarmClock();
        }

        private void UpdateUI_ChangeVersionLayout()
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();

            switch (model)
            {
                case MonitorFactory.ModelType.LG_24GN600:
                case MonitorFactory.ModelType.LG_24GL600W:
                case MonitorFactory.ModelType.LG_24GL650W:
                case MonitorFactory.ModelType.LG_32GN850:
                case MonitorFactory.ModelType.LG_32GN850_FW17:
                case MonitorFactory.ModelType.LG_34GN850_FW17:
                case MonitorFactory.ModelType.LG_38GN950:
                case MonitorFactory.ModelType.LG_38GL950_FW17:
                case MonitorFactory.ModelType.LG_34GN650_FW17:
                case MonitorFactory.ModelType.LG_38GL850_FW17:
                case MonitorFactory.ModelType.LG_32GL850_FW17:
                case MonitorFactory.ModelType.LG_27GL850_FW17:
                case MonitorFactory.ModelType.LG_32GN650_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW16:
                case MonitorFactory.ModelType.LG_27GN850_FW16:
                case MonitorFactory.ModelType.LG_34GP950G_FW16:
                case MonitorFactory.ModelType.LG_32GP850G_FW16:
                case MonitorFactory.ModelType.LG_27GN750_FW16:
                case MonitorFactory.ModelType.LG_27GL850G_FW16:
                case MonitorFactory.ModelType.LG_27GR95QE_FW16:
                case MonitorFactory.ModelType.LG_34GQ953G_FW16:
                case MonitorFactory.ModelType.LG_38GL950G_FW16:

                    // The listed models show the screen-size selector and its start button, and
                    // the image, color and toggle panels are placed at fixed margins.
                    ScreenSizeCobPanel.Visibility = Visibility.Visible;
                    ScreenSizeStartBtn.Visibility = Visibility.Visible;
                    ImageEnhanceCobPanel.Margin = new Thickness(524, 215, 0, 0);
                    ColorTemperatureCobPanel.Margin = new Thickness(524, 295, 0, 0);
                    ColorPanel.Margin = new Thickness(524, 349, 0, 0);
                    HDCRPanel.Margin = new Thickness(0, 0, 0, 44);
                    FreeSyncPanel.Margin = new Thickness(0, 0, 0, 0);
                    AntiMotionBlurPanel.Margin = new Thickness(0, 0, 0, 44);
                    EyeCarePanel.Margin = new Thickness(0, 0, 0, 44);
                    break;
                default:
                    if (!viewModel.ShowFHD_FW16Layout())
                    {
                        ImageEnhanceCobPanel.Margin = new Thickness(524, 215, 0, 0);
                        ColorTemperatureCobPanel.Margin = new Thickness(524, 295, 0, 0);
                        ColorPanel.Margin = new Thickness(524, 349, 0, 0);
                        HDCRPanel.Margin = new Thickness(0, 0, 0, 44);
                        FreeSyncPanel.Margin = new Thickness(0, 0, 0, 0);
                        AntiMotionBlurPanel.Margin = new Thickness(0, 0, 0, 44);
                        EyeCarePanel.Margin = new Thickness(0, 0, 0, 44);
                    }
                    else
                    {
                        ImageEnhanceCobPanel.Margin = new Thickness(524, 215, 0, 0);
                        ColorTemperatureCobPanel.Margin = new Thickness(524, 295, 0, 0);
                        ColorPanel.Margin = new Thickness(524, 349, 0, 0);
                        HDCRPanel.Margin = new Thickness(0, 0, 0, 44);
                        FreeSyncPanel.Margin = new Thickness(0, 0, 0, 0);
                        AntiMotionBlurPanel.Margin = new Thickness(0, 0, 0, 44);
                        EyeCarePanel.Margin = new Thickness(0, 0, 0, 44);
                    }

                    break;
            }
        }

        private void UpdateUI_ScreenSize()
        {
        }

        #endregion Control function

        #region Event function

        /// <summary>
        /// RadioButton_Click holds this lock for the whole switch, so two clicks cannot interleave
        /// their profile swaps and registry writes.
        /// </summary>
        private object ModeRbtnLock = new object();

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            lock (ModeRbtnLock)
            {
                // The client is told ServerProfileChanged before the index comparison, so a click
                // on the mode that is already active still sends the notification.
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Null, "");
                int index = Convert.ToInt32((sender as RadioButton).Tag);
                if (index != lastMode)
                {
                    lastMode = index;
                    RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, lastMode.ToString());
                }
                else
                {
                    return;
                }

                if (OnApplySetting != null)
                {
                    OnApplySetting(null, null);
                }
                // Control handlers are detached for the switch and are not reattached here. That
                // is left to the completion callbacks, such as the after-checking handlers, that
                // call AddEvent.
                RemoveEvent();
                settingStatus = SettingStatus.Running;
                ChangeMode(index);
                UpdateUI_Mode();
                MonitorFactory.ModelType model = viewModel.GetCurentModel();
                if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                {
                    viewModel.UpdateProfile();
                    ChangeProfile();
                }
                else
                {
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        viewModel.UpdateProfile();
                        ChangeProfile();
                    }
                    else
                    {
                        viewModel.SetMode();
                        viewModel.UpdateProfile();
                    }
                }

                settingStatus = SettingStatus.Idle;
            }
        }

        /// <summary>
        /// The outgoing profile is saved at its Type index, and then the profile at modeNumber
        /// becomes current and its icon positions are refreshed. modeNumber must be a valid index
        /// into ModeProfiles.
        /// </summary>
        private void ChangeMode(int modeNumber)
        {
            ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
            viewModel.CurProfile = ModeProfiles[modeNumber];
            viewModel.UpdateIconPos();
        }

        private void Color_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // Slider values are truncated to int. For example, 127.9 becomes 127.
            int colorR = (int)ColorR.Value;
            int colorG = (int)ColorG.Value;
            int colorB = (int)ColorB.Value;
            viewModel.SetColorValue(colorR, colorG, colorB);
            OnProfileChanged();
        }

        private void Color_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only arrow and page keys commit the color, matching the keys that move a slider.
            // Other keys send nothing.
            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageDown || e.Key == Key.PageUp)
            {
                if (OnCheckMonitor != null)
                {
                    Console.WriteLine("OnCheck Disable");
                    OnCheckMonitor(null, null);
                }
                int colorR = (int)ColorR.Value;
                int colorG = (int)ColorG.Value;
                int colorB = (int)ColorB.Value;
                viewModel.SetColorValue(colorR, colorG, colorB);
                OnProfileChanged();
            }
        }

        /// <summary>
        /// Profiles are saved before OnChangeProfile fires, so listeners that reload the profiles
        /// see the current edit.
        /// </summary>
        private void OnProfileChanged()
        {
            UpdateModeProfiles();
            if (OnChangeProfile != null)
            {
                OnChangeProfile(null, null);
            }
        }

        private void ColorTemperatureCob_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            ComboBox cob = sender as ComboBox;
            if ((sender as ComboBox).SelectedIndex == 3)
            {
                ColorPanel.Visibility = Visibility.Visible;
            }
            else
            {
                ColorPanel.Visibility = Visibility.Hidden;
            }
            // Indices 0 and 1 are swapped before sending. Combo 0 sends value 1, combo 1 sends
            // value 0, and 2 and 3 pass through unchanged.
            int index = cob.SelectedIndex;
            if (index == 0)
            {
                index = 1;
            }
            else if (index == 1)
            {
                index = 0;
            }
            viewModel.SetColorTemperauter(index);
            OnProfileChanged();

        }

        private void Crosshair_Checked(object sender, RoutedEventArgs e)
        {
            // Running means UpdateUI_Mode or CrosshairCb_Checked is refreshing the crosshair, so
            // this change came from the page itself.
            if (settingStatus == SettingStatus.Running)
            {
                return;
            }
            RadioButton cob = sender as RadioButton;
            if (cob.IsChecked == true)
            {
                return;
            }
            string value = cob.Tag.ToString();
            cob.Checked -= Crosshair_Checked;
            viewModel.SetCrosshair(value);
            cob.Checked += Crosshair_Checked;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            // The combo's Tag gives the CommandType number and SelectedIndex is sent as the value.
            // On the ChangeValue path the profiles are saved later, in
            // viewModel_OnAfterCheckingCommandSetting.
            int cmdType = Convert.ToInt32(cob.Tag);
            int cmdValue = cob.SelectedIndex;
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                ChangeValue(cmdType, cmdValue);
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    ChangeValue(cmdType, cmdValue);
                }
                else
                {
                    viewModel.SendCMD((CommandType)cmdType, cmdValue);
                    UpdateUI_Mode();
                    OnProfileChanged();
                }
            }


        }

        /// <summary>
        /// Sends a position preset. The Tag gives the position command and the selected index is
        /// the preset number.
        /// </summary>
        private void LocComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            int tag = Convert.ToInt32(cob.Tag);
            int index = cob.SelectedIndex;
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SetLocPosition((CommandType)tag, (int)index);
        }

        /// <summary>
        /// Acts only for ImageAntiBlur: a value of 2 sets the anti-blur flag to 1, and any other
        /// value sets it to 0. Other command types change nothing.
        /// </summary>
        private void UpdateUI_ResponseTime(CommandType type, int value)
        {
            if (type == CommandType.ImageAntiBlur)
            {
                if (value == 2)
                {
                    viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 1;
                }
                else
                {
                    viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue = 0;
                }
            }
        }

        private void ScreenSizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            int tag = Convert.ToInt32(cob.Tag);
            // The selected item's text is converted by ConvertAspectRatioValue into the command
            // value.
            string value = cob.SelectedItem.ToString();
            viewModel.SendCMD((CommandType)tag, viewModel.ConvertAspectRatioValue(value));
            UpdateUI_Mode();
            OnProfileChanged();
        }

        /// <summary>
        /// Unlike the HDCR and anti-blur handlers, this one refreshes the UI before sending. The
        /// inverted check state is recorded as the pre-edit value on the FW17 path.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int cmdType = Convert.ToInt32(cb.Tag);
            int cmdValue = Convert.ToInt32(cb.IsChecked);
            UpdateUI_Mode();
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                ChangeValue(cmdType, cmdValue);
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                    ChangeValue(cmdType, cmdValue);
                }
                else
                {

                    viewModel.SendCMD((CommandType)cmdType, cmdValue);
                    OnProfileChanged();
                }
            }

        }

        /// <summary>
        /// On models without FW17 behaviour, the HDCR/anti-blur exclusion is applied locally right
        /// after the send. On the FW17 path it comes from the checked profile.
        /// </summary>
        private void HDCR_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int cmdType = Convert.ToInt32(cb.Tag);
            int cmdValue = Convert.ToInt32(cb.IsChecked);
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                ChangeValue(cmdType, cmdValue);
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                    ChangeValue(cmdType, cmdValue);
                }
                else
                {
                    viewModel.SendCMD((CommandType)cmdType, cmdValue);
                    UpdateUI_Mode();
                    UpdateUI_HDCR();
                    OnProfileChanged();
                }
            }

        }

        /// <summary>
        /// Like HDCR_Click, but the local path runs UpdateUI_AntiMotionBlur, which also moves
        /// response time between 2 and 0.
        /// </summary>
        private void AntiMotionBlur_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int cmdType = Convert.ToInt32(cb.Tag);
            int cmdValue = Convert.ToInt32(cb.IsChecked);
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                ChangeValue(cmdType, cmdValue);
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    viewModel.ChangePreCMD(cmdType, Convert.ToInt32(!(cb.IsChecked)));
                    ChangeValue(cmdType, cmdValue);
                }
                else
                {
                    viewModel.SendCMD((CommandType)cmdType, cmdValue);
                    UpdateUI_Mode();
                    UpdateUI_AntiMotionBlur();
                    OnProfileChanged();
                }
            }



        }

        /// <summary>
        /// Sent on mouse release, with the value truncated to int. Here the profiles are saved
        /// right away on every model path.
        /// </summary>
        private void Slider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            int cmdType = Convert.ToInt32(slider.Tag);
            int cmdValue = (int)slider.Value;
            ChangeValue(cmdType, cmdValue);
            OnProfileChanged();
        }

        private void GameTimer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            viewModel.SetGameTimer(Convert.ToInt32(cob.Tag));
            UpdateUI_AlarmClock();
        }

        private void GameTimerRbtn_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            viewModel.SetSelectedGameTimer(Convert.ToInt32(rbtn.Tag));
        }

        private void StartGameTimer_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.StartGameTimer();
        }

        private void GameTimerCb_Checked(object sender, RoutedEventArgs e)
        {
            GameTimerPanel.IsEnabled = true;
        }

        /// <summary>
        /// Unchecking closes the running game timer before the panel is disabled. Checking only
        /// enables the panel and sends nothing.
        /// </summary>
        private void GameTimerCb_Unchecked(object sender, RoutedEventArgs e)
        {

            viewModel.CloseGameTimer();
            GameTimerPanel.IsEnabled = false;
        }

        private void FPSCounterCb_Checked(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // IsChecked goes through int and back to bool, so a null state becomes false.
            int value = Convert.ToInt32((sender as CheckBox).IsChecked);
            viewModel.SetFPSCounter(Convert.ToBoolean(value));
        }

        private void FPSCounterCb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SetFPSCounter(false);
        }

        private void ColorUser_Click(object sender, RoutedEventArgs e)
        {
            ColorPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The FW17 path detaches handlers, restores the current mode's defaults, queues the whole
        /// profile, saves, notifies and reattaches. Other models restore, save and push with
        /// ApplyModeSetting, without touching the handlers.
        /// </summary>
        private void RestoreBtn_Click(object sender, RoutedEventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                RemoveEvent();
                viewModel.RestoreDefault();
                // Only the current mode's entry is replaced with its restored profile. The other
                // modes keep their settings.
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                UpdateUI_Mode();
                viewModel.UpdateProfile();
                ChangeProfile();
                OnProfileChanged();
                if (OnApplySetting != null)
                {
                    OnApplySetting(null, null);
                }
                AddEvent();
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    RemoveEvent();
                    viewModel.RestoreDefault();
                    ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                    UpdateUI_Mode();
                    viewModel.UpdateProfile();
                    ChangeProfile();
                    OnProfileChanged();
                    if (OnApplySetting != null)
                    {
                        OnApplySetting(null, null);
                    }
                    AddEvent();
                }
                else
                {
                    viewModel.RestoreDefault();
                    ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                    viewModel.UpdateProfile();
                    UpdateUI_Mode();
                    OnProfileChanged();
                    viewModel.ApplyModeSetting();
                    if (OnApplySetting != null)
                    {
                        OnApplySetting(null, null);
                    }
                }
            }


        }

        private void CrosshairCb_Checked(object sender, RoutedEventArgs e)
        {
            CrosshairSelectPanel.IsEnabled = true;
            // SetCrosshair(true) is skipped while the page itself is refreshing. settingStatus
            // ends Idle in either case.
            if (settingStatus != SettingStatus.Running)
            {
                viewModel.SetCrosshair(true);
            }
            settingStatus = SettingStatus.Running;
            viewModel.UpdateUI_Crosshair();
            settingStatus = SettingStatus.Idle;
            OnProfileChanged();
        }

        private void CrosshairCb_Unchecked(object sender, RoutedEventArgs e)
        {
            CrosshairSelectPanel.IsEnabled = false;
            if (settingStatus != SettingStatus.Running)
            {
                viewModel.SetCrosshair(false);
            }
            OnProfileChanged();
        }

        private void Slider_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            Slider slider = sender as Slider;
            // Keyboard counterpart of Slider_PreviewMouseLeftButtonUp: only arrow and page keys
            // send the value.
            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageDown || e.Key == Key.PageUp)
            {
                int cmdType = Convert.ToInt32(slider.Tag);
                int cmdValue = (int)slider.Value;
                ChangeValue(cmdType, cmdValue);
                OnProfileChanged();
            }
        }

        private void ApplyCrosshairBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.ChangeCrosshair();
        }

        /// <summary>
        /// AspectRatio is sent with the selected screen-size index for the listed models only. Any
        /// other model returns without sending.
        /// </summary>
        private void ScreenSizeStartBtn_Click(object sender, RoutedEventArgs e)
        {
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            switch (model)
            {
                case MonitorFactory.ModelType.LG_24G500:
                case MonitorFactory.ModelType.LG_24G550:
                case MonitorFactory.ModelType.LG_25G550:
                case MonitorFactory.ModelType.LG_24G600:
                case MonitorFactory.ModelType.LG_24GN600:
                case MonitorFactory.ModelType.LG_24GL600W:
                case MonitorFactory.ModelType.LG_24GL650W:
                case MonitorFactory.ModelType.LG_27G500:
                case MonitorFactory.ModelType.LG_32GN850_FW17:
                case MonitorFactory.ModelType.LG_34GN850_FW17:
                case MonitorFactory.ModelType.LG_38GL950_FW17:
                case MonitorFactory.ModelType.LG_34GN650_FW17:
                case MonitorFactory.ModelType.LG_38GL850_FW17:
                case MonitorFactory.ModelType.LG_32GL850_FW17:
                case MonitorFactory.ModelType.LG_27GL850_FW17:
                case MonitorFactory.ModelType.LG_32GN650_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW17:
                case MonitorFactory.ModelType.LG_27GN950_FW16:
                case MonitorFactory.ModelType.LG_27GN850_FW16:
                case MonitorFactory.ModelType.LG_34GP950G_FW16:
                case MonitorFactory.ModelType.LG_32GP850G_FW16:
                case MonitorFactory.ModelType.LG_27GN750_FW16:
                case MonitorFactory.ModelType.LG_27GL850G_FW16:
                case MonitorFactory.ModelType.LG_27GR95QE_FW16:
                case MonitorFactory.ModelType.LG_34GQ953G_FW16:
                case MonitorFactory.ModelType.LG_38GL950G_FW16:
                    break;
                case MonitorFactory.ModelType.LG_25GC500:
                    break;
                case MonitorFactory.ModelType.LG_27GC500:
                    break;
                case MonitorFactory.ModelType.LG_32GN850:
                    break;
                case MonitorFactory.ModelType.LG_38GN950:
                    break;
                default:
                    return;
            }
            ChangeValue((int)CommandType.AspectRatio, (int)ScreenSizeCob.SelectedIndex);
        }

        private void FreeSyncBtn_Click(object sender, RoutedEventArgs e)
        {

            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                // FW17 path: send the toggle, tell listeners a check is pending (true), and tell
                // the client to wait for the free-sync status. Profiles are saved on every path.
                viewModel.SendFreeSync();
                if (OnFreeSyncChange != null)
                {
                    OnFreeSyncChange(true, null);
                }
                viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatus, CommandType.Null, "");
            }
            else
            {
                if (viewModel.EnableOSDBehavior_FW17())
                {
                    viewModel.SendFreeSync();
                    if (OnFreeSyncChange != null)
                    {
                        OnFreeSyncChange(true, null);
                    }
                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatus, CommandType.Null, "");
                }
                else
                {
                    viewModel.SendFreeSync_FHD();
                }
            }
            OnProfileChanged();
        }

        #endregion Event function

        #region Other Mode & UI function


        /// <summary>
        /// Clears the eight mode buttons and checks the one at index. An index with no button in
        /// the list, such as HDR (8), leaves all buttons clear.
        /// </summary>
        private void UpdateModeRbtn(int index)
        {
            for (int i = 0; i < 8; i++)
            {
                ModeRbtns[i].IsChecked = false;
            }
            if (index >= 0 && index < ModeRbtns.Count)
            {
                ModeRbtns[index].IsChecked = true;
            }
        }

        private void RestoreDefault_Remote()
        {
            // Forces User mode (index 0). If another mode is active, it is saved and the User
            // profile loaded, so only User is reset. For example, from RTS (3) the RTS profile is
            // kept unchanged at index 3.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (OnApplySetting != null)
                {
                    OnApplySetting(null, null);
                }
                lastMode = 0;
                RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.standardModeKey, lastMode.ToString());
                if ((int)viewModel.CurProfile.Type != 0)
                {
                    ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;
                    viewModel.CurProfile = ModeProfiles[lastMode];
                }

                viewModel.RestoreDefault();
                ModeProfiles[(int)viewModel.CurProfile.Type] = viewModel.CurProfile;

                UpdateModeRbtn(lastMode);


                MonitorFactory.ModelType model = viewModel.GetCurentModel();
                // The FW17 path queues the restored profile for the remote client. Other models
                // save and push it with ApplyModeSetting.
                if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
                {
                    UpdateUI_Mode();
                    viewModel.UpdateProfile();
                    RemoteChangeProfile();
                }
                else
                {
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        UpdateUI_Mode();
                        viewModel.UpdateProfile();
                        RemoteChangeProfile();
                    }
                    else
                    {
                        viewModel.UpdateProfile();
                        UpdateUI_Mode();
                        OnProfileChanged();
                        viewModel.ApplyModeSetting();
                    }
                }


            });
        }

        /// <summary>
        /// Wraps one command and sends it as a Value change, then rechecks free-sync. It does not
        /// save the profiles itself. On LG_34GN850_FW17 only, RefreshRate, AspectRatio and
        /// ResponseTime carry a DelayTime of 2000.
        /// </summary>
        private void ChangeValue(int type, int value)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            CMDs cmds = new CMDs();
            MonitorFactory.ModelType model = viewModel.GetCurentModel();
            if (model == MonitorFactory.ModelType.LG_34GN850_FW17)
            {
                CommandType cmdtype = (CommandType)type;
                switch (cmdtype)
                {
                    case CommandType.RefreshRate:
                    case CommandType.AspectRatio:
                    case CommandType.ResponseTime:
                        cmds.SetCMDs(new BaseCmd()
                        {
                            CmdType = (CommandType)type,
                            CmdValue = value,
                            DelayTime = 2000
                        });
                        break;
                    default:
                        cmds.SetCMDs(new BaseCmd()
                        {
                            CmdType = (CommandType)type,
                            CmdValue = value
                        });
                        break;
                }
            }
            else
            {
                cmds.SetCMDs(new BaseCmd()
                {
                    CmdType = (CommandType)type,
                    CmdValue = value
                });
            }


            ChangeCmd(cmds, PageCtrlViewModel.ChangeCmdType.Value);
            viewModel.CheckFreeSyncStatus();
        }

        private void ChangeCmd(CMDs cmds, PageCtrlViewModel.ChangeCmdType type)
        {
            viewModel.ChangeCMD(cmds, type);
        }

        /// <summary>
        /// Sends the current mode's whole command set as a Profile change, then rechecks free-sync.
        /// The result arrives through the after-checking profile callbacks.
        /// </summary>
        private void ChangeProfile()
        {
            CMDs cmds = new CMDs();
            cmds = viewModel.GetModeSetting();
            ChangeCmd(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.CheckFreeSyncStatus();
        }

        /// <summary>
        /// Remote counterpart of ChangeProfile: the batch goes through ChangeRemoteCMD and the
        /// free-sync recheck goes to the remote side.
        /// </summary>
        private void RemoteChangeProfile()
        {
            CMDs cmds = new CMDs();
            cmds = viewModel.GetModeSetting();
            ChangeRemoteCmd(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        private void ChangeRemoteCmd(CMDs cmds, PageCtrlViewModel.ChangeCmdType type)
        {
            Console.WriteLine(type);
            viewModel.ChangeRemoteCMD(cmds, type);
        }

        /// <summary>
        /// Remote single-command send. Unlike ChangeValue it raises no OnCheckMonitor and sets no
        /// delay on any command.
        /// </summary>
        private void RemoteChangeValue(int type, int value)
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd()
            {
                CmdType = (CommandType)type,
                CmdValue = value
            });
            ChangeRemoteCmd(cmds, PageCtrlViewModel.ChangeCmdType.Value);
            viewModel.RemoteCheckFreeSyncStatus();
        }

        private void ExpandColorPanel(int value)
        {
            // Same rule as UpdateUI_ColorPanel, but it takes the value as an argument, so remote
            // callbacks can pass the profile's value from inside Dispatcher.Invoke.
            if (value == 3)
            {
                ColorPanel.Visibility = Visibility.Visible;
            }
            else
            {
                ColorPanel.Visibility = Visibility.Hidden;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text containing any non-digit, such as "-" or ".", before it reaches
            // the box.
            if (e.Text.Any(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Space key is rejected at the key level as well.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void TextBoxX_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            Console.WriteLine("TextBox:" + tbox.Text);
            int parsed;
            // Non-digit, empty, unparsable (for example "99999999999", which overflows int) or
            // negative text becomes "0". Setting Text raises TextChanged again, and "0" then
            // passes.
            if (tbox.Text.Any(c => !Char.IsDigit(c)) || tbox.Text.Length == 0 || !int.TryParse(tbox.Text, out parsed) || parsed < 0)
            {
                tbox.Text = "0";
                return;
            }
            // viewModel is null until Init runs, and TextChanged can fire while the XAML sets the
            // initial text.
            if (viewModel != null)
            {
                switch ((CommandType)Convert.ToInt32(tbox.Tag))
                {
                    case CommandType.ScreenAssistancePosX:
                        // Values above the maximum are clamped. For example, with a maximum of
                        // 100, typing 250 becomes 100, and the re-raised TextChanged accepts it.
                        if (Convert.ToInt32(tbox.Text) > viewModel.ScreenAssistancePosXMax)
                        {
                            tbox.Text = viewModel.ScreenAssistancePosXMax.ToString();
                        }
                        break;
                    case CommandType.AlarmClockPosX:
                        if (Convert.ToInt32(tbox.Text) > viewModel.AlarmClockPosXMax)
                        {
                            tbox.Text = viewModel.AlarmClockPosXMax.ToString();
                        }
                        break;
                    case CommandType.RefreshRatePosX:
                        if (Convert.ToInt32(tbox.Text) > viewModel.RefreshRatePosXMax)
                        {
                            tbox.Text = viewModel.RefreshRatePosXMax.ToString();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void TextBoxY_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Y-axis counterpart of TextBoxX_TextChanged, with the same reset to "0" and clamping
            // against the Y maximums.
            TextBox tbox = sender as TextBox;
            Console.WriteLine("TextBox:" + tbox.Text);
            int parsed;
            if (tbox.Text.Any(c => !Char.IsDigit(c)) || tbox.Text.Length == 0 || !int.TryParse(tbox.Text, out parsed) || parsed < 0)
            {
                tbox.Text = "0";
                return;
            }
            if (viewModel != null)
            {
                switch ((CommandType)Convert.ToInt32(tbox.Tag))
                {
                    case CommandType.ScreenAssistancePosY:
                        if (Convert.ToInt32(tbox.Text) > viewModel.ScreenAssistancePosYMax)
                        {
                            tbox.Text = viewModel.ScreenAssistancePosYMax.ToString();
                        }
                        break;
                    case CommandType.AlarmClockPosY:
                        if (Convert.ToInt32(tbox.Text) > viewModel.AlarmClockPosYMax)
                        {
                            tbox.Text = viewModel.AlarmClockPosYMax.ToString();
                        }
                        break;
                    case CommandType.RefreshRatePosY:
                        if (Convert.ToInt32(tbox.Text) > viewModel.RefreshRatePosYMax)
                        {
                            tbox.Text = viewModel.RefreshRatePosYMax.ToString();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void PositionY_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            CommandType cmdtype = (CommandType)Convert.ToInt32(slider.Tag);
            switch (cmdtype)
            {
                case CommandType.ScreenAssistancePosY:
                    // Releasing a slider at the position stored in the view model sends nothing.
                    // Tags not listed here always send.
                    if (slider.Value == viewModel.PreScreenAssistancePosY)
                    {
                        return;
                    }
                    break;
                case CommandType.AlarmClockPosY:
                    if (slider.Value == viewModel.PreAlarmClockPosY)
                    {
                        return;
                    }
                    break;
                case CommandType.RefreshRatePosY:
                    if (slider.Value == viewModel.PreRefreshRatePosY)
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }

            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(cmdtype);
            OnProfileChanged();

        }

        private void PositionX_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // X-axis counterpart of PositionY_PreviewMouseLeftButtonUp.
            Slider slider = sender as Slider;
            CommandType cmdtype = (CommandType)Convert.ToInt32(slider.Tag);
            switch (cmdtype)
            {
                case CommandType.ScreenAssistancePosX:
                    if (slider.Value == viewModel.PreScreenAssistancePosX)
                    {
                        return;
                    }
                    break;
                case CommandType.AlarmClockPosX:
                    if (slider.Value == viewModel.PreAlarmClockPosX)
                    {
                        return;
                    }
                    break;
                case CommandType.RefreshRatePosX:
                    if (slider.Value == viewModel.PreRefreshRatePosX)
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }

            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(cmdtype);
            OnProfileChanged();

        }

        /// <summary>
        /// Set by the repeat buttons so that the release handler sends a position once per press.
        /// For example, holding Increase X for 10 repeats makes 10 OnSetIconPosX(+1) calls and one
        /// SendPositionCMD.
        /// </summary>
        bool posValueChanged = false;
        private void IncreaseXRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            // Moves the icon by one step on the given axis for the command in the button's Tag.
            // The send waits for the mouse release.
            viewModel.OnSetIconPosX(1,(CommandType)Convert.ToInt32(btn.Tag));
            posValueChanged = true;
        }

        private void DecreaseXRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            viewModel.OnSetIconPosX(-1, (CommandType)Convert.ToInt32(btn.Tag));
            posValueChanged = true;
        }

        private void IncreaseYRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            viewModel.OnSetIconPosY(1, (CommandType)Convert.ToInt32(btn.Tag));
            posValueChanged = true;
        }

        private void DecreaseYRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            viewModel.OnSetIconPosY(-1, (CommandType)Convert.ToInt32(btn.Tag));
            posValueChanged = true;
        }

        private void RepeatButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            // Only a press that actually moved the icon sends. The flag is cleared before sending
            // so the next press starts fresh.
            if (posValueChanged)
            {
                if (OnCheckMonitor != null)
                {
                    Console.WriteLine("OnCheck Disable");
                    OnCheckMonitor(null, null);
                }
                posValueChanged = false;
                viewModel.SendPositionCMD((CommandType)Convert.ToInt32(btn.Tag));
                OnProfileChanged();
            }
        }

        private void ScreenAssistancePosBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RefreshRatePosBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void AlarmClockPosBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PositionXText_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void PositionYText_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void PositionYTbox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Visibility = Visibility.Hidden;
        }

        private void PositionXTbox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the screen-assistance position through the view model and saves the profiles.
        /// </summary>
        private void ScreenAssistancePosResetButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.ResetScreenAssistancePos();
            OnProfileChanged();
        }

        private void SavePositionX_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unlike the slider release, the save button sends the position even if it has not
            // changed.
            CommandType cmdtype = (CommandType)Convert.ToInt32((sender as Button).Tag);
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(cmdtype);
            OnProfileChanged();

        }

        private void SavePositionY_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommandType cmdtype = (CommandType)Convert.ToInt32((sender as Button).Tag);
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(cmdtype);
            OnProfileChanged();
        }

        private void Slider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            int cmdType = Convert.ToInt32(slider.Tag);
            // Records the value before dragging as the pre-edit value. Convert.ToInt32 rounds to
            // nearest with halves to even, so 2.5 gives 2 and 3.5 gives 4.
            int cmdValue = Convert.ToInt32(slider.Value);
            viewModel.ChangePreCMD(cmdType, cmdValue);
        }

        private void Cob_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            int cmdType = Convert.ToInt32(cob.Tag);
            // Records the selection before the drop-down changes it, so the earlier index is kept
            // as the pre-edit value.
            int cmdValue = Convert.ToInt32(cob.SelectedIndex);
            viewModel.ChangePreCMD(cmdType, cmdValue);
        }
        #endregion Other Mode & UI function
    }
}
