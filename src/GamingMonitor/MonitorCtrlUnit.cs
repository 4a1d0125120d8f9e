/*
 * Queues monitor commands from the pages and runs them, one request at a time, on a single
 * background worker thread. Each request is written to or read from the monitor through
 * MonitorUnit, and its results come back as events whose sender carries the commands or results.
 * Start has to run before monitors are detected; the relays for the remote unit and
 * DeviceCoordinator are hooked up there. The hub also caches the monitor's current state
 * (FreeSync, refresh rate, input source, PIP/PBP) and the on-screen icon positions of each
 * profile, and passes foreground applications to AppLinkFilter so linked profiles get applied.
 */
namespace GamingMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using GamingMonitor.Interface;
    using GamingMonitor.Monitor.IconOnScreen;
    using GamingMonitor.TabPage;
    using GamingMonitor.TabPage.Profile;
    using GamingMonitor.TabPage.Profile.Info;
    using MonitorControlLibrary;

    /// <summary>
    /// Singleton hub that sends the pages' command sets to a monitor through MonitorUnit and reads
    /// its settings back. The work is done on one worker thread, in the order asked, and the
    /// results come back as events raised on that thread. A set of one command is a single
    /// setting; a set of several is a profile.
    /// </summary>
    public class MonitorCtrlUnit : IMonitorCmd
    {
        /// <summary>
        /// Not read anywhere in this class; it is exposed for the pages.
        /// </summary>
        public enum PageInitStatus
        {
            Uninit,
            Init
        }

        public delegate void Remote_OnRemote(int Cmd, int value);
        public delegate void dlg_OneKeyChecking(bool isDone);
        public delegate void dlg_OnHotkeySendCMD(CommandType cmdType, int cmdValue);

        /// <summary>
        /// The Remote variants do the same work as their local twins but raise the OnRemote events,
        /// so replies go to the remote client rather than the local page.
        /// </summary>
        private enum RequestType
        {
            Send,
            RemoteSend,
            AfterCheckingSend,
            RemoteAfterCheckingSend,
            Check,
            RemoteCheck,
            GetStatus
        }

        /// <summary>
        /// One queued unit of work: what to do, the commands it covers, and the monitor index
        /// passed on to MonitorUnit.
        /// </summary>
        private class Request
        {
            public RequestType Type;
            public List<BaseCmd> Cmds;
            public int Index;
        }

        /// <summary>
        /// Commands that switch the input source; the monitor's status is read back after them.
        /// </summary>
        private static readonly List<CommandType> InputSourceCmdList = new List<CommandType>
        {
            CommandType.InputSource, CommandType.inputsource, CommandType.Input, CommandType.Source
        };

        /// <summary>
        /// Commands that switch adaptive sync; the FreeSync status is read back after them.
        /// </summary>
        private static readonly List<CommandType> AdaptiveSyncCmdList = new List<CommandType>
        {
            CommandType.AdaptiveSync, CommandType.Gaming_AdaptiveSync, CommandType.FreeSyncSwitch,
            CommandType.ENABLE_FREE_SYNC, CommandType.VRRFreeSync
        };

        /// <summary>
        /// Created lazily by GetInstance; the constructor is private, so this is the only instance.
        /// </summary>
        private static MonitorCtrlUnit instance;
        private DeviceCoordinator deviceCoordinator;
        private MonitorUnit monitorUnit;
        private Thread TrdCmd;
        /// <summary>
        /// Signalled by AddRequest to wake the worker; the worker then drains the whole queue
        /// before it waits again.
        /// </summary>
        private AutoResetEvent cmdResetEvent = new AutoResetEvent(false);
        private Queue<Request> requestQueue = new Queue<Request>();
        private object queueLock = new object();
        /// <summary>
        /// Set only while the worker holds a dequeued request, under queueLock, so GetSending sees
        /// no gap between the dequeue and the processing.
        /// </summary>
        private bool isSending;
        private bool isStarted;
        /// <summary>
        /// Guards only isStarted; the queue has its own lock.
        /// </summary>
        private object statusLock = new object();

        private bool freeSyncEnabled;
        private int refreshRateValue;
        private int inputSourceStatus;
        /// <summary>
        /// Handed out by GetPIPPBP as this same object, and SetPIPPBP only copies values into its
        /// members, so a reference taken earlier still sees later updates.
        /// </summary>
        private PIPPBPSetting pipPbpStatus = new PIPPBPSetting();
        /// <summary>
        /// Keyed by profile FileName, with an empty string standing for a profile that has no
        /// FileName yet.
        /// </summary>
        private Dictionary<string, List<IconPosition>> modelIconPosDatas = new Dictionary<string, List<IconPosition>>();

        public event EventHandler OnInitialDone;
        public event EventHandler OnGetMonitorStatus;
        public event EventHandler OnApplySettingDone;
        public event EventHandler OnOneSettingDone;
        public event EventHandler OnCommandSent;
        public event EventHandler OnCheckMonitorStatus;
        public event EventHandler OnCheckInputSource;
        public event EventHandler OnSendAdaptiveSync;
        public event EventHandler OnCheckFreeSyncStatus;
        public event EventHandler OnAfterCheckingCommandSetting;
        public event EventHandler OnAfterCheckingProfileSetting;
        public event EventHandler OnRemoteApplySettingDone;
        public event EventHandler OnRemoteCheckMonitorStatus;
        public event EventHandler OnRemoteCheckInputSource;
        public event EventHandler OnRemoteSendAdaptiveSync;
        public event EventHandler OnRemoteCheckFreeSyncStatus;
        public event EventHandler OnRemoteAfterCheckingCommandSetting;
        public event EventHandler OnRemoteAfterCheckingProfileSetting;
        public event EventHandler OnCheckAudioDipslayStatus;
        public event EventHandler OnMacroKeySetPIPPBPMode;
        public event EventHandler OnDisplayFrequencyChange;
        public event EventHandler ShowPinCodeWindowsEvent;
        public event EventHandler ClosePinCodeWindowsEvent;
        public event Remote_OnRemote OnRemote;
        public event dlg_OneKeyChecking OnOneKeyChecking;
        public event dlg_OnHotkeySendCMD OnHotkeySendCMD;

        public static MonitorCtrlUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new MonitorCtrlUnit();
            }
            return instance;
        }

        private MonitorCtrlUnit()
        {
            deviceCoordinator = DeviceCoordinator.GetInstance();
            monitorUnit = MonitorUnit.GetInstance();
            // The worker is started right away and blocks on cmdResetEvent until the first request
            // arrives; because it is a background thread it does not keep the process alive at
            // exit.
            TrdCmd = new Thread(new ThreadStart(Run));
            TrdCmd.IsBackground = true;
            TrdCmd.Start();
        }

        #region Start

        /// <summary>
        /// Sets the device side and the remote unit's relays going; only the first call does
        /// anything, as every page that uses the hub calls it. Initial then detects the monitors
        /// (DeviceCoordinator raises OnInitialDone or OnGetModelFail).
        /// </summary>
        public void Start()
        {
            // Only the flag is set under the lock, so the first caller can go on to subscribe
            // while later callers return at once; this keeps the handlers from being attached
            // twice.
            lock (statusLock)
            {
                if (isStarted)
                {
                    return;
                }
                isStarted = true;
            }
            // The handler is attached before Init, so if Init finishes detection and raises its
            // completion before returning, the event still reaches the hub.
            deviceCoordinator.OnInitialDone += new EventHandler(deviceCoordinator_OnInitialDone);
            deviceCoordinator.Init();

            GamingMonitor.Monitor.Remote.Unit remoteUnit = GamingMonitor.Monitor.Remote.Unit.GetInstance();
            remoteUnit.OnRemote += new GamingMonitor.Monitor.Remote.Unit.Remote_OnRemote(remoteUnit_OnRemote);
            remoteUnit.ShowPinCodeEvent += new EventHandler(remoteUnit_ShowPinCodeEvent);
            remoteUnit.ClosePinCodeEvent += new EventHandler(remoteUnit_ClosePinCodeEvent);
        }

        public void Initial()
        {
            deviceCoordinator.InitialSDK();
        }

        public void Release()
        {
            deviceCoordinator.ReleaseSDK();
        }

        public bool IsDllInitial()
        {
            return deviceCoordinator.IsDllInitial();
        }

        public void ChangeStatus(bool isRunning)
        {
            deviceCoordinator.ChangeStatus(isRunning);
        }

        public int GetMonitors()
        {
            return deviceCoordinator.GetMonitors();
        }

        public void ChangeMonitor(int number)
        {
            deviceCoordinator.ChangeMonitor(number);
        }

        public void Dispose()
        {
            deviceCoordinator.Dispose();
        }

        private void deviceCoordinator_OnInitialDone(object sender, EventArgs e)
        {
            if (OnInitialDone != null)
            {
                OnInitialDone(sender, e);
            }
        }

        private void remoteUnit_OnRemote(int Cmd, int value)
        {
            if (OnRemote != null)
            {
                OnRemote(Cmd, value);
            }
        }

        /// <summary>
        /// The sender is the PIN the client has to enter.
        /// </summary>
        private void remoteUnit_ShowPinCodeEvent(object sender, EventArgs e)
        {
            if (ShowPinCodeWindowsEvent != null)
            {
                ShowPinCodeWindowsEvent(sender, e);
            }
        }

        private void remoteUnit_ClosePinCodeEvent(object sender, EventArgs e)
        {
            if (ClosePinCodeWindowsEvent != null)
            {
                ClosePinCodeWindowsEvent(sender, e);
            }
        }

        #endregion

        #region Monitor

        /// <summary>
        /// The selected monitor's position on the driver's list, which MonitorUnit takes.
        /// </summary>
        public int GetMonitorIndex()
        {
            return deviceCoordinator.GetRealDeviceIndex();
        }

        public int GetUARTVersion()
        {
            return deviceCoordinator.GetUARTVersion();
        }

        /// <summary>
        /// True while a request is running or any request is still waiting, for example while a
        /// multi-command profile is partway through being sent.
        /// </summary>
        public bool GetSending()
        {
            lock (queueLock)
            {
                return isSending || requestQueue.Count > 0;
            }
        }

        #endregion

        #region Command

        public void SendCMD(CMDs cmds, int index)
        {
            AddRequest(RequestType.Send, cmds, index);
        }

        public void SendCommand(CMDs cmds, int index)
        {
            // Another name for SendCMD, queuing the same Send request.
            SendCMD(cmds, index);
        }

        public void SendRemoteCMD(CMDs cmds, int index)
        {
            AddRequest(RequestType.RemoteSend, cmds, index);
        }

        public void AfterCheckingSendCMD(CMDs cmds, int index)
        {
            AddRequest(RequestType.AfterCheckingSend, cmds, index);
        }

        public void RemoteAfterCheckingSendCMD(CMDs cmds, int index)
        {
            AddRequest(RequestType.RemoteAfterCheckingSend, cmds, index);
        }

        /// <summary>
        /// Reads the monitor's value of each command into that command.
        /// </summary>
        public void CheckMonitorStatus(CMDs cmds, int index)
        {
            AddRequest(RequestType.Check, cmds, index);
        }

        public void RemoteCheckMonitorStatus(CMDs cmds, int index)
        {
            AddRequest(RequestType.RemoteCheck, cmds, index);
        }

        public void GetMonitorStatus(CMDs cmds, int index)
        {
            AddRequest(RequestType.GetStatus, cmds, index);
        }

        /// <summary>
        /// A hotkey's function is the monitor setting it switches (HotkeyUnit keys its functions by
        /// command): the value is read from the monitor and turned over, and the page sends it the
        /// way it sends a change made by hand.
        /// </summary>
        public void SendHotkeyFunction(HotkeyUnit.HotkeyFunction function)
        {
            // The cast relies on each HotkeyFunction value equalling the CommandType it toggles.
            CommandType type = (CommandType)(int)function;
            int value;
            // Runs on the caller's thread, not through the queue, so it can overlap a request the
            // worker is currently handling.
            monitorUnit.GetMonitorStatus(type, GetMonitorIndex(), out value);
            if (OnOneKeyChecking != null)
            {
                OnOneKeyChecking(false);
            }
            if (OnHotkeySendCMD != null)
            {
                // Toggles the setting: a read value of 0 becomes 1, and any other value, such as
                // 2, becomes 0. The OnOneKeyChecking(false) and OnOneKeyChecking(true) calls on
                // either side mark the start and end of this step.
                OnHotkeySendCMD(type, value == 0 ? 1 : 0);
            }
            if (OnOneKeyChecking != null)
            {
                OnOneKeyChecking(true);
            }
        }

        private void AddRequest(RequestType type, CMDs cmds, int index)
        {
            lock (queueLock)
            {
                // The list GetCMDs returns at this moment is the one the worker later sends or
                // fills.
                requestQueue.Enqueue(new Request() { Type = type, Cmds = cmds.GetCMDs(), Index = index });
            }
            // Set outside the lock. If the worker is already draining, it picks the request up in
            // its inner loop, and the extra signal only makes the next WaitOne return once and
            // find an empty queue.
            cmdResetEvent.Set();
        }

        private void Run()
        {
            while (true)
            {
                cmdResetEvent.WaitOne();
                // Inner loop drains every queued request, including ones added meanwhile, before
                // going back to waiting.
                while (true)
                {
                    Request request;
                    lock (queueLock)
                    {
                        if (requestQueue.Count == 0)
                        {
                            break;
                        }
                        request = requestQueue.Dequeue();
                        isSending = true;
                    }
                    try
                    {
                        // Runs outside queueLock, so pages can keep queueing while slow monitor
                        // I/O and Thread.Sleep delays run.
                        Process(request);
                    }
                    catch (Exception exception)
                    {
                        // A throwing request is only written to the console. Events it had not yet
                        // raised are skipped, and the worker moves on to the next request.
                        Console.WriteLine(exception.Message);
                    }
                    lock (queueLock)
                    {
                        isSending = false;
                    }
                }
            }
        }

        private void Process(Request request)
        {
            List<BaseCmd> cmds = request.Cmds;
            switch (request.Type)
            {
                // The three read-only kinds overwrite each command's CmdValue with the monitor's
                // value and differ only in which event gets the list.
                case RequestType.Check:
                    ReadBack(cmds, request.Index);
                    Raise(OnCheckMonitorStatus, cmds);
                    return;
                case RequestType.RemoteCheck:
                    ReadBack(cmds, request.Index);
                    Raise(OnRemoteCheckMonitorStatus, cmds);
                    return;
                case RequestType.GetStatus:
                    ReadBack(cmds, request.Index);
                    Raise(OnGetMonitorStatus, cmds);
                    return;
            }

            bool remote = request.Type == RequestType.RemoteSend || request.Type == RequestType.RemoteAfterCheckingSend;
            // Results cover only the commands actually written, so their positions may not line up
            // with cmds.
            List<BaseCmdResult> results = Send(cmds, request.Index);

            // After an input-source switch, every command in the set is read back, not only the
            // input one, so the events raised below carry the monitor's values rather than the
            // requested ones.
            if (cmds.Any(c => InputSourceCmdList.Contains(c.CmdType)))
            {
                ReadBack(cmds, request.Index);
                Raise(remote ? OnRemoteCheckInputSource : OnCheckInputSource, cmds);
            }
            if (cmds.Any(c => AdaptiveSyncCmdList.Contains(c.CmdType)))
            {
                // The adaptive-sync event gets the commands as they were sent; the FreeSync status
                // is then read into a separate one-command list, which becomes the sender of the
                // check event.
                Raise(remote ? OnRemoteSendAdaptiveSync : OnSendAdaptiveSync, cmds);
                List<BaseCmd> status = new List<BaseCmd>() { new BaseCmd() { CmdType = CommandType.FreeSyncStatus } };
                ReadBack(status, request.Index);
                Raise(remote ? OnRemoteCheckFreeSyncStatus : OnCheckFreeSyncStatus, status);
            }

            // Counts every command in the set, including disabled ones and ones of type None. A
            // set holding one enabled command plus one disabled command is therefore treated as a
            // profile.
            bool oneSetting = cmds.Count == 1;
            switch (request.Type)
            {
                case RequestType.Send:
                    if (oneSetting)
                    {
                        // If the single command was skipped (disabled or None), results is empty.
                        // The fallback result then carries the command's type and value with
                        // CmdResult left at its default.
                        Raise(OnOneSettingDone, results.Count > 0 ? results[0] : new BaseCmdResult() { CmdType = cmds[0].CmdType, CmdValue = cmds[0].CmdValue });
                    }
                    else
                    {
                        Raise(OnApplySettingDone, cmds);
                    }
                    // OnCommandSent follows the setting-specific event for local sends only; the
                    // remote branches raise just their own event.
                    Raise(OnCommandSent, cmds);
                    break;
                case RequestType.RemoteSend:
                    Raise(OnRemoteApplySettingDone, cmds);
                    break;
                case RequestType.AfterCheckingSend:
                    Raise(oneSetting ? OnAfterCheckingCommandSetting : OnAfterCheckingProfileSetting, cmds);
                    Raise(OnCommandSent, cmds);
                    break;
                case RequestType.RemoteAfterCheckingSend:
                    Raise(oneSetting ? OnRemoteAfterCheckingCommandSetting : OnRemoteAfterCheckingProfileSetting, cmds);
                    break;
            }
        }

        /// <summary>
        /// Writes each enabled command to the monitor, waiting its DelayTime after it, and keeps the
        /// input source the monitor took.
        /// </summary>
        private List<BaseCmdResult> Send(List<BaseCmd> cmds, int index)
        {
            List<BaseCmdResult> results = new List<BaseCmdResult>();
            foreach (BaseCmd cmd in cmds)
            {
                // Skipped commands get no result entry and no delay.
                if (cmd.CmdType == CommandType.None || !cmd.Enabled)
                {
                    continue;
                }
                bool result = monitorUnit.SettingChanged(cmd.CmdType, cmd.CmdValue, index);
                results.Add(new BaseCmdResult() { CmdType = cmd.CmdType, CmdValue = cmd.CmdValue, CmdResult = result });
                // The cached input source changes only when the monitor accepted the write.
                if (result && InputSourceCmdList.Contains(cmd.CmdType))
                {
                    SetInputSourceStatus(cmd.CmdValue);
                }
                if (cmd.DelayTime > 0)
                {
                    // Blocks the worker thread, so every request queued behind this one waits the
                    // delay too.
                    Thread.Sleep(cmd.DelayTime);
                }
            }
            return results;
        }

        /// <summary>
        /// Reads the monitor's value of each command into the command itself.
        /// </summary>
        private void ReadBack(List<BaseCmd> cmds, int index)
        {
            foreach (BaseCmd cmd in cmds)
            {
                int value;
                // When a read fails, the command keeps its previous CmdValue, so callers cannot
                // tell a failed read from an unchanged value.
                if (cmd.CmdType != CommandType.None && monitorUnit.GetMonitorStatus(cmd.CmdType, index, out value))
                {
                    cmd.CmdValue = value;
                }
            }
        }

        /// <summary>
        /// The payload travels as the sender (a command list, a result, an int, or the PIP/PBP
        /// setting), and EventArgs is always empty.
        /// </summary>
        private void Raise(EventHandler handler, object sender)
        {
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }

        #endregion

        #region Monitor state

        public bool GetFreeSyncEnabled()
        {
            return freeSyncEnabled;
        }

        public void SetFreeSyncEnabled(bool enabled)
        {
            freeSyncEnabled = enabled;
        }

        public int GetRefreshRateValue()
        {
            return refreshRateValue;
        }

        /// <summary>
        /// A new refresh rate of the display is reported through OnDisplayFrequencyChange.
        /// </summary>
        public void SetRefreshRateValue(int value)
        {
            // Starts at 0, so the first real rate is always reported. For example, 60 then 144
            // raises the event with 144, while a second 144 raises nothing.
            bool changed = refreshRateValue != value;
            refreshRateValue = value;
            if (changed)
            {
                // The int is boxed and passed as the event's sender.
                Raise(OnDisplayFrequencyChange, value);
            }
        }

        public int GetInputSourceStatus()
        {
            return inputSourceStatus;
        }

        public void SetInputSourceStatus(int value)
        {
            inputSourceStatus = value;
        }

        public PIPPBPSetting GetPIPPBP()
        {
            return pipPbpStatus;
        }

        /// <summary>
        /// Keeps the PIP/PBP state and input source the monitor now has, whichever page set them,
        /// and tells the pages: the input source and HDR state (read from the monitor) through
        /// OnMacroKeySetPIPPBPMode, the audio and display switches through OnCheckAudioDipslayStatus.
        /// </summary>
        public void SetPIPPBP(PIPPBPSetting pippbp, int inputSource)
        {
            // Values are copied member by member into the existing object instead of replacing it,
            // so references already handed out stay valid.
            pipPbpStatus.PIPPBPOff.CmdValue = pippbp.PIPPBPOff.CmdValue;
            pipPbpStatus.PIPSource.CmdValue = pippbp.PIPSource.CmdValue;
            pipPbpStatus.PBPSource.CmdValue = pippbp.PBPSource.CmdValue;
            pipPbpStatus.P1Source.CmdValue = pippbp.P1Source.CmdValue;
            pipPbpStatus.P2Source.CmdValue = pippbp.P2Source.CmdValue;
            pipPbpStatus.P3Source.CmdValue = pippbp.P3Source.CmdValue;
            pipPbpStatus.P4Source.CmdValue = pippbp.P4Source.CmdValue;
            pipPbpStatus.AudioSwitch.CmdValue = pippbp.AudioSwitch.CmdValue;
            pipPbpStatus.DisplaySwitch.CmdValue = pippbp.DisplaySwitch.CmdValue;
            SetInputSourceStatus(inputSource);

            // The Source entry carries the given input source as it is. Only the HDR entry is read
            // from the monitor.
            List<BaseCmd> status = new List<BaseCmd>()
            {
                new BaseCmd() { CmdType = CommandType.Source, CmdValue = inputSource },
                new BaseCmd() { CmdType = CommandType.HDR }
            };
            // GetRange makes a new list holding the same HDR command object, so the value read
            // lands in status[1]. This runs on the caller's thread, outside the queue.
            ReadBack(status.GetRange(1, 1), GetMonitorIndex());
            Raise(OnMacroKeySetPIPPBPMode, status);
            Raise(OnCheckAudioDipslayStatus, pipPbpStatus);
        }

        #endregion

        #region Profile

        /// <summary>
        /// The profiles kept for the monitor, the standard one first.
        /// </summary>
        public ObservableCollection<TabInfo> GetCurProfiles()
        {
            // A call to PageUnit's LoadTabList; nothing is cached here.
            return PageUnit.GetInstance().LoadTabList();
        }

        /// <summary>
        /// The profile to go back to when a linked application leaves the foreground.
        /// </summary>
        public void SetPreProfileFileName(ProfileInfo profile)
        {
            AppLinkFilter.GetInstance().SetPreProfile(profile);
        }

        public void SetPreProfileFileName_Creator(ProfileInfo profile)
        {
            // Does the same as SetPreProfileFileName.
            AppLinkFilter.GetInstance().SetPreProfile(profile);
        }

        /// <summary>
        /// Called with each foreground application the detector reports: switches to the profile
        /// linked to it, or back. Until the page hands over its profiles there is nothing to
        /// switch.
        /// </summary>
        public void CheckAppNameInProfile(string appName)
        {
            try
            {
                // Only NullReferenceException is swallowed; any other exception from AppLinkFilter
                // goes back to the detector that called this.
                AppLinkFilter.GetInstance().ApplyAppLinkProfile(appName);
            }
            catch (NullReferenceException)
            {
            }
        }

        #endregion

        #region Remote

        public void SendMessageToClient(GamingMonitor.Monitor.Remote.Package.ConnectType connectType, CommandType commandType, string commandValue)
        {
            // Passes the type and value to the remote unit's ChangeWriteStatus.
            GamingMonitor.Monitor.Remote.Unit.GetInstance().ChangeWriteStatus(connectType, commandType, commandValue);
        }

        public void ChangeRemoteCheckStatus(GamingMonitor.Monitor.Remote.Unit.RemoteStatus status)
        {
            GamingMonitor.Monitor.Remote.Unit.GetInstance().ChangeCheckStatus(status);
        }

        public void SetRemotePinCodeStatus(bool accepted)
        {
            // Tells the remote unit whether the PIN check passed.
            GamingMonitor.Monitor.Remote.Unit.GetInstance().ChangePinCodeStatus(accepted);
        }

        #endregion

        #region Icon position

        /// <summary>
        /// The on-screen icon positions of the current model, by profile name; each list holds one
        /// IconPosition per icon (CommandType ScreenAssistance, AlarmClock, RefreshRate).
        /// </summary>
        public void LoadModelIconPosData(Dictionary<string, List<IconPosition>> datas)
        {
            // Keeps the caller's dictionary itself, so position changes made through the setters
            // below show up in it.
            modelIconPosDatas = datas;
        }

        public Dictionary<string, List<IconPosition>> GetModeIconPosDatas()
        {
            return modelIconPosDatas;
        }

        public bool IsCustomPositionSupport(int model, CommandType type)
        {
            // The model arrives as an int and is cast to ModelType; support also depends on the
            // UART version DeviceCoordinator reports.
            return IconPositionFactory.IsCommandSupported((MonitorFactory.ModelType)model, type, deviceCoordinator.GetUARTVersion());
        }

        public int IconPosXMaximum(CommandType type)
        {
            PositionInfo info = GetPosMaximum(type);
            // 0 when the current model has no limits list or no entry for this icon.
            return info == null ? 0 : info.MaximumPosX;
        }

        public int IconPosYMaximum(CommandType type)
        {
            PositionInfo info = GetPosMaximum(type);
            return info == null ? 0 : info.MaximumPosY;
        }

        public int GetMidScreenAssistancePosX(MonitorFactory.ModelType model)
        {
            return IconPositionFactory.ScreenAssistanceMidPosX(model);
        }

        public int GetMidScreenAssistancePosY(MonitorFactory.ModelType model)
        {
            return IconPositionFactory.ScreenAssistanceMidPosY(model);
        }

        public int GetIconPosX(ProfileInfo profile, CommandType type)
        {
            IconPosition pos = GetIconPos(profile, type);
            // 0 when no position is found. Note that this lookup can also add the model's default
            // list for the profile as a side effect.
            return pos == null ? 0 : pos.PosX;
        }

        public int GetIconPosY(ProfileInfo profile, CommandType type)
        {
            IconPosition pos = GetIconPos(profile, type);
            return pos == null ? 0 : pos.PosY;
        }

        /// <summary>
        /// Changes the cached IconPosition in place. If the model has no position list, or the list
        /// has no entry for this icon, nothing happens.
        /// </summary>
        public void SetIconPosX(ProfileInfo profile, CommandType type, int value)
        {
            IconPosition pos = GetIconPos(profile, type);
            if (pos != null)
            {
                pos.PosX = value;
            }
        }

        public void SetIconPosY(ProfileInfo profile, CommandType type, int value)
        {
            IconPosition pos = GetIconPos(profile, type);
            if (pos != null)
            {
                pos.PosY = value;
            }
        }

        /// <summary>
        /// Moves the profile's positions to its new name.
        /// </summary>
        public void ChangeNameWithPosData(ProfileInfo profile, string name)
        {
            List<IconPosition> list;
            // A profile with no FileName, or with no saved positions, is left alone. An entry
            // already stored under the new name is overwritten.
            if (profile.FileName != null && modelIconPosDatas.TryGetValue(profile.FileName, out list))
            {
                modelIconPosDatas.Remove(profile.FileName);
                modelIconPosDatas[name] = list;
            }
        }

        /// <summary>
        /// A profile with no positions yet gets the model's starting ones.
        /// </summary>
        private IconPosition GetIconPos(ProfileInfo profile, CommandType type)
        {
            // Profiles without a FileName share the empty-string key, so they share one position
            // list.
            string key = profile.FileName ?? string.Empty;
            List<IconPosition> list;
            if (!modelIconPosDatas.TryGetValue(key, out list))
            {
                // Whether profiles share the same list instance depends on what
                // IconPositionFactory returns for each call.
                list = IconPositionFactory.GetIconPositionList((MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());
                if (list == null)
                {
                    // Nothing is cached for a model without positions, so the factory is asked
                    // again on every call.
                    return null;
                }
                modelIconPosDatas[key] = list;
            }
            // Null when the list has no entry for this command type.
            return list.FirstOrDefault(p => p.CmdType == type);
        }

        private PositionInfo GetPosMaximum(CommandType type)
        {
            // Not cached: the current model's limits list is fetched from the factory on every
            // call.
            List<PositionInfo> list = IconPositionFactory.GetPosMaximumList((MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel());
            return list == null ? null : list.FirstOrDefault(p => p.Type == type);
        }

        #endregion
    }
}
