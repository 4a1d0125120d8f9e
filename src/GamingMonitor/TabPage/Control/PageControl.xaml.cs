/*
 * Code-behind for a WPF tab page that edits one monitor profile and sends its settings to the
 * monitor through a PageCtrlViewModel. Init builds the view model from the ProfileInfo found in
 * DataContext, subscribes to its progress events and then makes the view model the DataContext;
 * Unselect and Select later remove and restore those subscriptions. User edits flow from control
 * handlers into ChangeValue or direct view-model calls, and OnProfileChanged stores icon positions
 * and tells the owning module that the profile changed. AddEvent and RemoveEvent attach and detach
 * the control handlers around programmatic updates, so values written back from the monitor are
 * not sent again. Most sending paths branch on the monitor model: IR100 and PEACEKEYPER, or any
 * model for which EnableOSDBehavior_FW17 is true, queue commands through ChangeCMD and wait for
 * check callbacks, while other models send directly with SendCMD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static GamingMonitor.Monitor.Remote.Unit;
using static GamingMonitor.Monitor.Remote.Package;
using GamingMonitor.MutilLanguage;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// PageControl.xaml 的互動邏輯
    /// </summary>
    public partial class PageControl : System.Windows.Controls.UserControl, Interface.ITabPage, Interface.IProfileCMDSending
    {
        /// <summary>
        /// Created in Init and read by nearly every other member, so Init must run before Select,
        /// Unselect, SetProfile or any control event that uses it; until then it is null.
        /// </summary>
        private PageCtrlViewModel viewModel;
        /// <summary>
        /// Held as a field so fileDialog_FileOk can read the chosen path after ShowDialog;
        /// AddLinkApp_Click replaces it with a new dialog on each click.
        /// </summary>
        private Microsoft.Win32.OpenFileDialog openFileDialog;
        /// <summary>
        /// 0 while the control handlers are detached and 1 while they are attached; AddEvent and
        /// RemoveEvent keep it in that range so repeated calls never subscribe a handler twice or
        /// remove one that is absent. It starts at 0, so no control handler is live until the first
        /// AddEvent.
        /// </summary>
        private int eventCount = 0;
        /// <summary>
        /// Shared ProfileEditor from GetInstance, used to store icon positions in OnProfileChanged
        /// and to write exported profiles.
        /// </summary>
        private ProfileEditor pEditor;
        private Microsoft.Win32.SaveFileDialog saveFileDialog;
        /// <summary>
        /// Running marks a programmatic crosshair refresh; Crosshair_Checked ignores events while
        /// it is set, so the refresh does not call SetCrosshair.
        /// </summary>
        private enum SettingStatus { Running, Idle};
        private SettingStatus settingStatus = SettingStatus.Idle;
        /// <summary>
        /// The game-timer radio buttons in display order, filled by UpdateUI; UpdateUI_GameTimer
        /// indexes it with the profile's 1-based selection.
        /// </summary>
        private List<RadioButton> GameTimerRbtnList = new List<RadioButton>();
        /// <summary>
        /// Profile name as last committed on focus loss; ChangeNameTextBox_LostFocus compares the
        /// box against it to decide whether app links must be renamed, and passes it as the old
        /// name.
        /// </summary>
        private string CurProfileName = string.Empty;
        /// <summary>
        /// Set by the repeat-button click handlers while an icon position is being stepped and
        /// cleared on mouse release, so the position command goes out once per press instead of
        /// once per step.
        /// </summary>
        private bool posValueChanged = false;
        /// <summary>
        /// True after Unselect has detached the view-model handlers that Init attached. Select
        /// attaches them again.
        /// </summary>
        private bool viewModelEventsDetached = false;
        /// <summary>
        /// Delegate for delete profile.
        /// </summary>
        public event EventHandler OnDelect;
        /// <summary>
        /// Delegation to notify tab's module to change profile.
        /// </summary>
        public event EventHandler OnChangeProfile;
        /// <summary>
        /// Delegation to notify tab's module that initial is done.
        /// </summary>
        public event EventHandler OnLoadProfileDone;
        /// <summary>
        /// Delegation to notify tab's module that apply setting from tab.
        /// </summary>
        public event EventHandler OnApplySetting;
        /// <summary>
        /// Delegation to notify tab's module that apply setting is done.
        /// </summary>
        public event EventHandler OnSettingDone;
        /// <summary>
        /// Delegation to notify tab's module that freeSync has changed.(bool value): True=> change by user manually.
        /// </summary>
        public event EventHandler OnFreeSyncChange;
        /// <summary>
        /// Delegation to notify tab's module that ProfileCtrl init is done.
        /// </summary>
        public event EventHandler OnControlInitDone;
        /// <summary>
        /// Delegate to notify parent set temp disable OnCheckMonitor.
        /// </summary>
        public event EventHandler OnCheckMonitor;
        /// <summary>
        /// Delegation to notify the command sent after checking is Done.
        /// </summary>
        public event EventHandler OnAfterCheckCommandDone;

        /// <summary>
        /// Only builds the XAML tree; Init has to be called separately once DataContext holds the
        /// ProfileInfo to edit.
        /// </summary>
        public PageControl()
        {
            // Named controls used throughout, such as ChangeNameTextBox and the timer radio
            // buttons, exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Init UI and Profile.
        /// </summary>
        public void Init()
        {
            // DataContext must hold a ProfileInfo at this point; with any other object the as-cast
            // gives null, and that null is what CheckProfileData and CurProfile receive.
            viewModel = new PageCtrlViewModel();
            var data = ((DataContext as ProfileInfo));
            viewModel.CheckProfileData(data);
            viewModel.CurProfile = data;

            //AutoObserver
            viewModel.OnApplySettingDone += viewModel_OnApplySettingDone;
            // Each handler subscribed in this block is removed by Unselect and added again by
            // Select when viewModelEventsDetached is set, so a new handler must be added to all
            // three places to stay balanced. The three remote handlers are not here; Select
            // subscribes them on each call.
            viewModel.OnOneSettingDone += viewModel_OnOneSettingDone;
            viewModel.OnHotkeyCrosshair += viewModel_OnHotkeyCrosshair;
            viewModel.OnDisplayFrequencyChange += viewModel_OnDisplayFrequencyChange;
            viewModel.OnCheckMonitorStatus += viewModel_OnCheckMonitorStatus;
            viewModel.OnCheckInputSource += viewModel_OnCheckInputSource;
            viewModel.OnSendAdaptiveSync += viewModel_OnSendAdaptiveSync;
            viewModel.OnCheckFreeSycnStatus += viewModel_OnCheckFreeSycnStatus;
            viewModel.OnRemoteCheckInputSource += viewModel_OnRemoteCheckInputSource;
            viewModel.OnAfterCheckingCommandSetting += viewModel_OnAfterCheckingCommandSetting;
            viewModel.OnAfterCheckingProfileSetting += viewModel_OnAfterCheckingProfileSetting;
            viewModel.OnRemoteAfterCheckingCommandSetting += viewModel_OnRemoteAfterCheckingCommandSetting;
            viewModel.OnRemoteAfterCheckingProfileSetting += viewModel_OnRemoteAfterCheckingProfileSetting;
            viewModel.OnCommandSent += ViewModel_OnCommandSent;
            viewModel.OnOneKeyChecking += ViewModel_OnOneKeyChecking;
            viewModel.OnHotkeySendCMD += ViewModel_OnHotkeySendCMD;

            // viewModel.Init runs after the subscriptions, so any event it raises during its own
            // setup already reaches this page.
            viewModel.Init();
            // From here on, bindings resolve against the view model rather than the raw
            // ProfileInfo, and later code reaches the profile through viewModel.CurProfile.
            this.DataContext = viewModel; 
            // Seeds the committed name used by ChangeNameTextBox_LostFocus to detect a rename.
            CurProfileName = viewModel.CurProfile.FileName;

            pEditor = ProfileEditor.GetInstance();

            // Runs last because it reads viewModel.CurProfile and the model type, both of which
            // are set only above.
            UpdateUI();
        }

        #region SendCMD Hotkey Interface.

        /// <summary>
        /// Maps the view model's one-key checking flag onto the control handlers: true attaches
        /// them, false detaches them, so control changes made while checking is not done are not
        /// sent as commands.
        /// </summary>
        private void ViewModel_OnOneKeyChecking(bool isDone)
        {
            if(isDone)
            {
                AddEvent();
            }
            else
            {
                RemoveEvent();
            }
        }

        /// <summary>
        /// Forwards the command-sent notification to the owning module and then clears the view
        /// model's OnPositionSetting flag.
        /// </summary>
        private void ViewModel_OnCommandSent(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
                OnAfterCheckCommandDone(null, null);
            viewModel.OnPositionSetting = false;
        }

        /// <summary>
        /// Remote counterpart of viewModel_OnAfterCheckingProfileSetting: it clears the remote
        /// command queue rather than the local one, reattaches the control handlers detached by
        /// Select, raises OnSettingDone and acknowledges ServerAckProfileDone; unlike the local
        /// version it does not call ClearPreCMD.
        /// </summary>
        private void viewModel_OnRemoteAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            viewModel.ClearRemoteCMD();
            AddEvent();

            if (OnSettingDone != null)
                OnSettingDone(null, null);

            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Unkown, "");
        }

        /// <summary>
        /// Runs after a remotely sent single command has been checked: clears the remote queue,
        /// stores icon positions and raises OnChangeProfile via OnProfileChanged, reattaches
        /// control handlers, reports a FreeSync change with false (not a manual change) and
        /// acknowledges ServerAckStatus to the client.
        /// </summary>
        private void viewModel_OnRemoteAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
                OnFreeSyncChange(false, null);

            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Unkown, "");
        }

        /// <summary>
        /// Local completion of a full profile push started by ChangeProfile: clears the queued
        /// commands, reattaches the control handlers, raises OnSettingDone and acknowledges the
        /// client, and finally clears the previous-value record kept through ChangePreCMD.
        /// </summary>
        private void viewModel_OnAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            viewModel.ClearCMD();
            AddEvent();
            if (OnSettingDone != null)
                OnSettingDone(null, null);
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Unkown, "");
            viewModel.ClearPreCMD();
        }

        /// <summary>
        /// Local completion of a single-value command queued by ChangeValue; unlike the profile
        /// case it also raises OnChangeProfile and OnAfterCheckCommandDone, and reports FreeSync
        /// with false, and it sends no status message to the client.
        /// </summary>
        private void viewModel_OnAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
            if (OnFreeSyncChange != null)
                OnFreeSyncChange(false, null);
            if (OnAfterCheckCommandDone != null)
                OnAfterCheckCommandDone(null, null);

            viewModel.ClearPreCMD();
        }

        /// <summary>
        /// sender carries the List&lt;BaseCmd&gt; read back from the monitor; each entry updates
        /// FreeSync availability while control handlers are detached, so any control changes that
        /// follow are not sent back. OnFreeSyncChange fires only when
        /// CheckRemoteSendingAdaptiveSync returns false.
        /// </summary>
        private void viewModel_OnRemoteCheckInputSource(object sender, EventArgs e)
        {
            // Model gate used by most handlers here: IR100 and PEACEKEYPER always continue, any
            // other model returns unless EnableOSDBehavior_FW17 is true.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            RemoveEvent();
            // sender must be a List<BaseCmd>; any other object makes the as-cast null and the
            // foreach throws NullReferenceException.
            foreach (var data in (sender as List<BaseCmd>))
            {
                viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
            }

            if (!viewModel.CheckRemoteSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                    OnFreeSyncChange(false, null);
            }

            // The remote queue is cleared and the change reported before handlers are reattached,
            // so the reattached handlers see a settled profile.
            viewModel.ClearRemoteCMD();
            OnProfileChanged();
            AddEvent();
        }

        /// <summary>
        /// For models that pass the gate, only tells the client that the server is waiting for
        /// FreeSync status (ServerWaitFreeSyncStatusDone); no local state changes.
        /// </summary>
        private void viewModel_OnCheckFreeSycnStatus(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatusDone, CommandType.Unkown, "");
        }

        /// <summary>
        /// Detaches control handlers while CheckFreeSyncStatusByFreeSyncSwitch updates state, so
        /// control changes it causes do not send commands, then reattaches them.
        /// </summary>
        private void viewModel_OnSendAdaptiveSync(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            RemoveEvent();
            viewModel.CheckFreeSyncStatusByFreeSyncSwitch();
            AddEvent();
        }

        /// <summary>
        /// Local twin of viewModel_OnRemoteCheckInputSource: same per-command FreeSync update, but
        /// decided by CheckSendingAdaptiveSync and cleared with ClearCMD.
        /// </summary>
        private void viewModel_OnCheckInputSource(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            RemoveEvent();
            foreach (var data in (sender as List<BaseCmd>))
            {
                viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
            }

            // OnFreeSyncChange with false is raised only when CheckSendingAdaptiveSync reports
            // false; when it reports true no FreeSync notice goes out from here.
            if (!viewModel.CheckSendingAdaptiveSync())
            {
                if (OnFreeSyncChange != null)
                    OnFreeSyncChange(false,null);
            }
            viewModel.ClearCMD();
            OnProfileChanged();
            AddEvent();
        }

        /// <summary>
        /// After applying the reported commands, control handlers are reattached only when
        /// CheckSendingCmdStatus returns false; when it returns true they stay detached until a
        /// later AddEvent. OnFreeSyncChange(false) fires on every call that passes the model gate.
        /// </summary>
        private void viewModel_OnCheckMonitorStatus(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            RemoveEvent();
            foreach (var data in (sender as List<BaseCmd>))
            {
                viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
            }
            if(!viewModel.CheckSendingCmdStatus())
            AddEvent();


            if (OnFreeSyncChange != null)
                OnFreeSyncChange(false, null);
        }

        /// <summary>
        /// For models that pass the gate, lets the view model recheck FreeSync status after the
        /// display frequency changed.
        /// </summary>
        private void viewModel_OnDisplayFrequencyChange(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    break;
                default:
                    if (!viewModel.EnableOSDBehavior_FW17())
                        return;
                    break;
            }
            viewModel.CheckFreeSyncStatus();
        }

        #endregion

        #region Public Method

        #region IProfile Interface


        /// <summary>
        /// Set profile data to viewModel.
        /// </summary>
        /// <param name="info"></param>
        public void SetProfile(ProfileInfo info)
        {
            // Only swaps the profile the view model edits; none of the UpdateUI steps run, so the
            // caller must refresh if the display has to follow.
            viewModel.CurProfile = info;
        }
        #endregion


        /// <summary>
        /// Update UI for current profile.
        /// </summary>
        private void UpdateUI()
        {
            // The order here defines the mapping used by UpdateUI_GameTimer: selection 1 is
            // timeRbtn1 and selection 4 is timeRbtn4.
            GameTimerRbtnList.Add(timeRbtn1);
            GameTimerRbtnList.Add(timeRbtn2);
            GameTimerRbtnList.Add(timeRbtn3);
            GameTimerRbtnList.Add(timeRbtn4);

            // Models in this list show the Nightvision control in place of the Black Tuner panel;
            // for any other model both panels keep the visibility set in XAML.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.G248_FW16:
                case MonitorFactory.ModelType.M25F_FW16:
                case MonitorFactory.ModelType.MFU2_FW16:
                case MonitorFactory.ModelType.G248_FW17:
                case MonitorFactory.ModelType.G272_FW17:
                case MonitorFactory.ModelType.PengFei2_FW17:
                case MonitorFactory.ModelType.G252_FW17:
                case MonitorFactory.ModelType.G326_FW17:
                case MonitorFactory.ModelType.G326_FW16:
                case MonitorFactory.ModelType.G35S_FW16:
                case MonitorFactory.ModelType.PF2718_FW16:
                case MonitorFactory.ModelType.M27F_FW16:
                case MonitorFactory.ModelType.X35_FW18:
                case MonitorFactory.ModelType.M34H_FW18:
                case MonitorFactory.ModelType.G348_FW16:
                case MonitorFactory.ModelType.AG326_FW16:
                case MonitorFactory.ModelType.G248_FW18:
                case MonitorFactory.ModelType.G348_Samsung_FW17:
                case MonitorFactory.ModelType.G348_FW17:
                case MonitorFactory.ModelType.G240F_FW18:
                case MonitorFactory.ModelType.G240F_FW17:
                case MonitorFactory.ModelType.G27F:
                case MonitorFactory.ModelType.PF295U_FW18:
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    BlackTunerPanel.Visibility = Visibility.Hidden;
                    NightvisionPanel.Visibility = Visibility.Visible;
                    break;
            }

            // FreeSync state is synced from the monitor only on the OSD-behaviour path: always for
            // IR100 and PEACEKEYPER, otherwise only when EnableOSDBehavior_FW17 is true.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    viewModel.SyncFreeSyncStatus();
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                        viewModel.SyncFreeSyncStatus();
                    break;
            }
            UpdateUI_Mode();
        }

        #endregion
        #region Update UI
        private void UpdateUI_GameTimer()
        {
            // GameTimerEnabled acts as a flag: 1 enables the panel, 0 disables it, and any other
            // value leaves IsEnabled as it was.
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
                GameTimerPanel.IsEnabled = true;
            else if (viewModel.CurProfile.Gaming.GameTimerEnabled == 0)
                GameTimerPanel.IsEnabled = false;

            // GameTimerSelectedIndex is 1-based and must be 1 to 4; for example 3 checks
            // GameTimerRbtnList[2], which is timeRbtn3, while 0 or 5 throws
            // ArgumentOutOfRangeException.
            GameTimerRbtnList[viewModel.CurProfile.Gaming.GameTimerSelectedIndex - 1].IsChecked = true;
        }

        /// <summary>
        /// Refreshes every part of the UI that is derived from the current profile; called from
        /// UpdateUI and again after each direct SendCMD in the non-OSD paths.
        /// </summary>
        private void UpdateUI_Mode()
        {

            viewModel.CheckProfileData();

            // Running brackets the crosshair refresh so Checked events it raises on the crosshair
            // radio buttons are ignored by Crosshair_Checked instead of resending the crosshair.
            settingStatus = SettingStatus.Running;
            UpdateUI_Crosshair();
            settingStatus = SettingStatus.Idle;

            UpdateUI_GameTimer();

            UpdateUI_ColorPanel();

            UpdateUI_ScreenSize();

            UpdateUI_ChangeVersionLayout();

            // Brightness lock, response-time availability and FreeSync availability (derived from
            // the input source value) are recomputed only on the OSD-behaviour path.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    UpdateUI_Brightness();
                    UpdateUI_ResponseTimeEnabled();
                    viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        UpdateUI_Brightness();
                        UpdateUI_ResponseTimeEnabled();
                        viewModel.SetFreeSyncEnabled(viewModel.CurProfile.Global.InputSource.CmdValue);
                    }                   
                    break;
            }
        }

        private void UpdateUI_ResponseTimeEnabled()
        {
            // A24H_FW16 keeps its response-time enabled state untouched.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.A24H_FW16:
                    return;
            }
            // Response time is enabled only when the refresh rate value is above 75: 144 enables
            // it, while 75 or 60 disable it.
            if (viewModel.GetRefreshRateValue() > 75)
                viewModel.CurProfile.Gaming.ResponseTime.Enabled = true;
            else
                viewModel.CurProfile.Gaming.ResponseTime.Enabled = false;
        }

        private void UpdateUI_Crosshair()
        {
            viewModel.UpdateUI_Crosshair();
        }

        private void UpdateUI_ColorPanel()
        {
            // A ColorTemperature CmdValue of 3 shows the RGB panel and any other value hides it;
            // ColorTemperatureCob_SelectionChanged applies the same rule to index 3, which maps to
            // value 3.
            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 3)
                ColorPanel.Visibility = Visibility.Visible;
            else
                ColorPanel.Visibility = Visibility.Hidden;
        }

        private void UpdateUI_Brightness()
        {
            // Brightness stays editable only while both image anti-blur and HDCR are off; either
            // CmdValue being 1 locks it.
            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1
                || viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                viewModel.CurProfile.Image.Brightness.Enabled = false;
            }
            else
            {
                viewModel.CurProfile.Image.Brightness.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps HDCR and anti-motion blur mutually exclusive: HDCR on disables anti-blur and
        /// forces its value to 0, while HDCR off re-enables the anti-blur control without changing
        /// its value.
        /// </summary>
        private void UpdateUI_HDCR()
        {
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

        /// <summary>
        /// Mirror of UpdateUI_HDCR: anti-blur on sets response time to 2 and disables and clears
        /// HDCR; anti-blur off sets response time back to 0 and re-enables HDCR. It runs only on
        /// the non-OSD path of AntiMotionBlur_Click.
        /// </summary>
        private void UpdateUI_AntiMotionBlur()
        {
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
            // Runs after every game-timer selection change so the view model can react to the new
            // timer.
            viewModel.CheckMinizeAlarmClock();
        }
        #region Version Control
        /// <summary>
        /// Listed models show the screen-size combo and start button and get fixed panel margins;
        /// every other model receives the same margins from either ShowFHD_FW16Layout branch but
        /// keeps the screen-size controls at their XAML visibility.
        /// </summary>
        private void UpdateUI_ChangeVersionLayout()
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.G248_FW17:
                case MonitorFactory.ModelType.G272_FW17:
                case MonitorFactory.ModelType.PengFei2_FW17:
                case MonitorFactory.ModelType.G252_FW17:
                case MonitorFactory.ModelType.G326_FW17:
                case MonitorFactory.ModelType.G326_FW16:
                case MonitorFactory.ModelType.G35S_FW16:
                case MonitorFactory.ModelType.PF2718_FW16:
                case MonitorFactory.ModelType.M27F_FW16:
                case MonitorFactory.ModelType.X35_FW18:
                case MonitorFactory.ModelType.M34H_FW18:
                case MonitorFactory.ModelType.G348_FW16:
                case MonitorFactory.ModelType.AG326_FW16:
                case MonitorFactory.ModelType.G240F_FW18:
                case MonitorFactory.ModelType.G240F_FW17:
                case MonitorFactory.ModelType.G27F:
                case MonitorFactory.ModelType.PF295U_FW18:
                case MonitorFactory.ModelType.G348_Samsung_FW17:
                case MonitorFactory.ModelType.G348_FW17:
                case MonitorFactory.ModelType.G248_FW18:
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    ScreenSizeCobPanel.Visibility = Visibility.Visible;
                    ScreenSizeStartBtn.Visibility = Visibility.Visible;
                    // Thickness is left, top, right, bottom: the three right-hand panels stack at
                    // x 524 with tops 215, 295 and 349, and the HDCR, anti-blur and eye-care
                    // panels get a 44 bottom gap while FreeSync gets none.
                    ImageEnhanceCobPanel.Margin = new Thickness(524, 215, 0, 0);
                    ColorTemperatureCobPanel.Margin = new Thickness(524, 295, 0, 0);
                    ColorPanel.Margin = new Thickness(524, 349, 0, 0);
                    HDCRPanel.Margin = new Thickness(0, 0, 0, 44);
                    FreeSyncPanel.Margin = new Thickness(0, 0, 0, 0);
                    AntiMotionBlurPanel.Margin = new Thickness(0, 0, 0, 44);
                    EyeCarePanel.Margin = new Thickness(0, 0, 0, 44);
                    break;
                default:
                     if(!viewModel.ShowFHD_FW16Layout())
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
                        ColorTemperatureCobPanel.Margin = new Thickness(524, 295 , 0, 0);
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

        #endregion
        #region Crosshair
        /// <summary>
        /// Hotkey route to the same crosshair change as ApplyCrosshairBtn_Click, but without
        /// raising OnCheckMonitor first.
        /// </summary>
        private void viewModel_OnHotkeyCrosshair(object sender, EventArgs e)
        {
            viewModel.ChangeCrosshair();
        }
        #endregion
        #region ApplySettingEvent
        /// <summary>
        /// A single setting finished applying; only forwarded to the owner as
        /// OnAfterCheckCommandDone.
        /// </summary>
        private void viewModel_OnOneSettingDone(object sender, EventArgs e)
        {
            if (OnAfterCheckCommandDone != null)
                OnAfterCheckCommandDone(null, null);
        }

        /// <summary>
        /// Completion of an applied profile: reattaches the control handlers Select detached,
        /// raises OnSettingDone and acknowledges ServerAckProfileDone to the client.
        /// </summary>
        private void viewModel_OnApplySettingDone(object sender, EventArgs e)
        {
            AddEvent();
            if (OnSettingDone != null)
                OnSettingDone(null, null);
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Unkown, "");
        }
        #endregion
        #region IRemote Interface
        /// <summary>
        /// Update UI for monitor's response. (Remote)
        /// </summary>
        /// <param name="monitorData"></param>
        public void LoadMonitorStatus(object monitorData)
        {

        }

        /// <summary>
        /// Restores the view-model handlers if Unselect removed them, then pushes this profile to
        /// the monitor. Control handlers are detached before the push and reattached by a
        /// completion callback such as viewModel_OnAfterCheckingProfileSetting, so UI updates
        /// during the push are not echoed as commands. The three remote handlers are subscribed
        /// here on every call and removed in Unselect.
        /// </summary>
        public void Select()
        {
            if (viewModelEventsDetached)
            {
                viewModel.OnApplySettingDone += viewModel_OnApplySettingDone;
                viewModel.OnOneSettingDone += viewModel_OnOneSettingDone;
                viewModel.OnHotkeyCrosshair += viewModel_OnHotkeyCrosshair;
                viewModel.OnDisplayFrequencyChange += viewModel_OnDisplayFrequencyChange;
                viewModel.OnCheckMonitorStatus += viewModel_OnCheckMonitorStatus;
                viewModel.OnCheckInputSource += viewModel_OnCheckInputSource;
                viewModel.OnSendAdaptiveSync += viewModel_OnSendAdaptiveSync;
                viewModel.OnCheckFreeSycnStatus += viewModel_OnCheckFreeSycnStatus;
                viewModel.OnRemoteCheckInputSource += viewModel_OnRemoteCheckInputSource;
                viewModel.OnAfterCheckingCommandSetting += viewModel_OnAfterCheckingCommandSetting;
                viewModel.OnAfterCheckingProfileSetting += viewModel_OnAfterCheckingProfileSetting;
                viewModel.OnRemoteAfterCheckingCommandSetting += viewModel_OnRemoteAfterCheckingCommandSetting;
                viewModel.OnRemoteAfterCheckingProfileSetting += viewModel_OnRemoteAfterCheckingProfileSetting;
                viewModel.OnCommandSent += ViewModel_OnCommandSent;
                viewModel.OnOneKeyChecking += ViewModel_OnOneKeyChecking;
                viewModel.OnHotkeySendCMD += ViewModel_OnHotkeySendCMD;
                viewModelEventsDetached = false;
            }
            // The client learns of the profile change before any setting is sent.
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerProfileChanged, CommandType.Unkown, "");
            viewModel.OnRemoteApplySettingDone += viewModel_OnRemoteApplySettingDone;
            viewModel.OnRemoteCheckMonitorStatus += viewModel_OnRemoteCheckMonitorStatus;
            viewModel.OnRemoteSendAdaptiveSync += viewModel_OnRemoteSendAdaptiveSync;
            // Detaching here comes before UpdateIconPos and UpdateProfile, so control changes
            // those calls cause do not send commands.
            RemoveEvent();
            viewModel.UpdateIconPos();
            if (OnApplySetting != null)
                OnApplySetting(null, null);

            viewModel.UpdateProfile();
            // Local sessions queue the mode setting through ChangeProfile and remote sessions
            // through RemoteChangeProfile; models outside the OSD-behaviour path apply it in one
            // step with ApplyModeSetting.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    if (viewModel.GetCurrentControlSource() == DeviceCoordinator.DeviceSelectStatus.Local)
                        ChangeProfile();
                    else
                        RemoteChangeProfile();
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        if (viewModel.GetCurrentControlSource() == DeviceCoordinator.DeviceSelectStatus.Local)
                            ChangeProfile();
                        else
                            RemoteChangeProfile();
                    }
                    else
                        viewModel.ApplyModeSetting();
                    break;
            }
        }

        /// <summary>
        /// Detaches the control handlers and every view-model handler added by Init or Select, and
        /// sets viewModelEventsDetached so the next Select restores them. Removing a handler that
        /// is not subscribed has no effect on a standard event, so a second Unselect does no harm.
        /// </summary>
        public void Unselect()
        {
            RemoveEvent();
            viewModel.OnApplySettingDone -= viewModel_OnApplySettingDone;
            viewModel.OnOneSettingDone -= viewModel_OnOneSettingDone;
            viewModel.OnHotkeyCrosshair -= viewModel_OnHotkeyCrosshair;

            viewModel.OnRemoteApplySettingDone -= viewModel_OnRemoteApplySettingDone;
            viewModel.OnRemoteCheckMonitorStatus -= viewModel_OnRemoteCheckMonitorStatus;
            viewModel.OnRemoteSendAdaptiveSync -= viewModel_OnRemoteSendAdaptiveSync;
            viewModel.OnDisplayFrequencyChange -= viewModel_OnDisplayFrequencyChange;
            viewModel.OnCheckMonitorStatus -= viewModel_OnCheckMonitorStatus;
            viewModel.OnCheckInputSource -= viewModel_OnCheckInputSource;
            viewModel.OnSendAdaptiveSync -= viewModel_OnSendAdaptiveSync;
            viewModel.OnCheckFreeSycnStatus -= viewModel_OnCheckFreeSycnStatus;
            viewModel.OnRemoteCheckInputSource -= viewModel_OnRemoteCheckInputSource;
            viewModel.OnAfterCheckingCommandSetting -= viewModel_OnAfterCheckingCommandSetting;
            viewModel.OnAfterCheckingProfileSetting -= viewModel_OnAfterCheckingProfileSetting;
            viewModel.OnRemoteAfterCheckingCommandSetting -= viewModel_OnRemoteAfterCheckingCommandSetting;
            viewModel.OnRemoteAfterCheckingProfileSetting -= viewModel_OnRemoteAfterCheckingProfileSetting;
            viewModel.OnCommandSent -= ViewModel_OnCommandSent;
            viewModel.OnOneKeyChecking -= ViewModel_OnOneKeyChecking;
            viewModel.OnHotkeySendCMD -= ViewModel_OnHotkeySendCMD;
            viewModelEventsDetached = true;
        }

        /// <summary>
        /// Hotkey commands take the same single-value path as UI edits, including OnCheckMonitor
        /// and the FreeSync recheck.
        /// </summary>
        private void ViewModel_OnHotkeySendCMD(CommandType type, int Value)
        {
            ChangeValue((int)type, Value);
        }

        /// <summary>
        /// Remote version of viewModel_OnSendAdaptiveSync; here the model gate wraps the work
        /// instead of returning early, with the same result.
        /// </summary>
        private void viewModel_OnRemoteSendAdaptiveSync(object sender, EventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    RemoveEvent();
                    viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
                    AddEvent();
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        RemoveEvent();
                        viewModel.RemoteCheckFreeSyncStatusByFreeSyncSwitch();
                        AddEvent();
                    }
                    break;
            }
        }

        /// <summary>
        /// Same handling as viewModel_OnCheckMonitorStatus using CheckRemoteSendingCmdStatus,
        /// except that ServerAckStatus is sent to the client on every call, even for models that
        /// fail the gate.
        /// </summary>
        private void viewModel_OnRemoteCheckMonitorStatus(object sender, EventArgs e)
        {
           
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    RemoveEvent();
                    foreach (var data in (sender as List<BaseCmd>))
                    {
                        viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
                    }
                    if (!viewModel.CheckRemoteSendingCmdStatus())
                        AddEvent();

                    if (OnFreeSyncChange != null)
                        OnFreeSyncChange(false, null);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        RemoveEvent();
                        foreach (var data in (sender as List<BaseCmd>))
                        {
                            viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
                        }
                        if (!viewModel.CheckRemoteSendingCmdStatus())
                            AddEvent();
                        
                        if (OnFreeSyncChange != null)
                            OnFreeSyncChange(false, null);
                    }                   
                    break;
            }
            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckStatus, CommandType.Unkown, "");
        }

        /// <summary>
        /// Remote completion of an applied profile; identical steps to
        /// viewModel_OnApplySettingDone.
        /// </summary>
        private void viewModel_OnRemoteApplySettingDone(object sender, EventArgs e)
        {

            AddEvent();
            if (OnSettingDone != null)
                OnSettingDone(null, null);

            viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerAckProfileDone, CommandType.Unkown, "");
        }

        #endregion
        #region IMode Interface
        /// <summary>
        /// Delete action before profile editor delete profile.
        /// </summary>
        public void Delete()
        {
            // Clears every app link bound to this profile through the view model.
            viewModel.RemoveAllAppLink();
        }
        #endregion
        #region Event
        /// <summary>
        /// Remove all event.
        /// </summary>
        public void RemoveEvent()
        {
            // Returns when already detached, so the removals below run at most once per AddEvent.
            if (eventCount == 0)
                return;
            eventCount--;
            // This list must match AddEvent exactly, including the model-specific LatencyFreeCb
            // entry; a handler left out of one side ends up attached twice or never removed.
            ChangeNameTextBox.TextChanged -= ChangeNameTextBox_TextChanged;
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
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    LatencyFreeCb.Click -= LatencyFreeCb_Click;
                    break;
            }
        }
        /// <summary>
        /// Add all event.
        /// </summary>
        public void AddEvent()
        {
            // Returns when already attached, so a second AddEvent cannot subscribe each handler
            // twice and make it fire twice per change.
            if (eventCount == 1)
                return;
            eventCount++;
            ChangeNameTextBox.TextChanged += ChangeNameTextBox_TextChanged;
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
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    LatencyFreeCb.Click += LatencyFreeCb_Click;
                    break;
            }
        }

        /// <summary>
        /// Send behavior CMD from settings.
        /// </summary>
        /// <param name="cmd"></param>
        public void SendBehaviorCMD(BaseCmd cmd)
        {
            // Commands from settings take the same path as UI edits, so OnCheckMonitor is raised
            // and FreeSync is rechecked afterwards.
            ChangeValue((int)cmd.CmdType, cmd.CmdValue);
        }
        #endregion

        #endregion
        #region Private Method
        /// <summary>
        /// Records the inverse of the new check state as the previous value before sending;
        /// checking the box sends 1 and records 0. A null IsChecked converts to 0 in both places.
        /// </summary>
        private void LatencyFreeCb_Click(object sender, RoutedEventArgs e)
        {
            int type = System.Convert.ToInt32(((CheckBox)sender).Tag);
            int value = System.Convert.ToInt32(((CheckBox)sender).IsChecked);
            viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
            ChangeValue(type, value);
        }
        /// <summary>
        /// Writes the typed text into the positioned name and FileName on every keystroke;
        /// uniqueness checks and app-link renaming wait for LostFocus.
        /// </summary>
        private void ChangeNameTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            viewModel.ChangeNameWithPos(ChangeNameTextBox.Text);
            viewModel.CurProfile.FileName = ChangeNameTextBox.Text;
        }
        /// <summary>
        /// Raises OnDelect with the profile's file name as the sender and null event args; what
        /// happens to the profile is up to the subscriber.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (OnDelect != null)
                OnDelect.Invoke(viewModel.CurProfile.FileName, null);
        }
        /// <summary>
        /// Tag holds the command type as an int and SelectedIndex is the value, so picking the
        /// third item sends value 2.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (sender as ComboBox);
            int type = System.Convert.ToInt32(box.Tag);
            int value = box.SelectedIndex;
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    ChangeValue(type, value);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        ChangeValue(type, value);
                    }
                    else
                    {
                        // Models outside the OSD-behaviour path send immediately, then refresh the
                        // mode UI and report the profile change.
                        viewModel.SendCMD((CommandType)type, value);
                        UpdateUI_Mode();
                        OnProfileChanged();
                    }
                    break;
            }
        }
        /// <summary>
        /// Location combos raise OnCheckMonitor and then call SetLocPosition directly rather than
        /// going through ChangeValue; the console line is a trace only.
        /// </summary>
        private void LocComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (sender as ComboBox);
            int type = System.Convert.ToInt32(box.Tag);
            int value = box.SelectedIndex;
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SetLocPosition((CommandType)type, value);
        }

        /// <summary>
        /// Sends the selected item's text, converted by ConvertAspectRatioValue, rather than its
        /// index, and does so with SendCMD on every model; SelectedItem has to be non-null here.
        /// </summary>
        private void ScreenSizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)        {
    
            ComboBox box = (sender as ComboBox);
            int type = System.Convert.ToInt32(box.Tag);
            string str = box.SelectedItem.ToString();            viewModel.SendCMD((CommandType)type, viewModel.ConvertAspectRatioValue(str));
            UpdateUI_Mode();            OnProfileChanged();        }
        /// <summary>
        /// DereferenceLinks makes a chosen shortcut resolve to its target path; the link is added
        /// only when the user confirms, through FileOk.
        /// </summary>
        private void AddLinkApp_Click(object sender, RoutedEventArgs e)
        {
            openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "Executable file|*.exe";
            openFileDialog.DereferenceLinks = true;
            // A new dialog is created per click, so this FileOk subscription is attached to that
            // dialog once.
            openFileDialog.FileOk += fileDialog_FileOk;
            openFileDialog.ShowDialog();
        }
        private void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Full path and bare file name go to the view model separately, then the profile
            // change is reported.
            viewModel.AddAppLink(openFileDialog.FileName, openFileDialog.SafeFileName);
            OnProfileChanged();
        }
        /// <summary>
        /// Generic checkbox handler: OSD-behaviour models record the inverse of the new state as
        /// the previous value and send through ChangeValue; other models send directly and report
        /// the change without refreshing the mode UI.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int type = System.Convert.ToInt32(((CheckBox)sender).Tag);
            int value = System.Convert.ToInt32(((CheckBox)sender).IsChecked);
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                    ChangeValue(type, value);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                        ChangeValue(type, value);
                    }
                    else
                    {
                        viewModel.SendCMD((CommandType)type, value);
                        OnProfileChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// On the non-OSD path, UpdateUI_HDCR runs after UpdateUI_Mode to apply the HDCR and
        /// anti-blur exclusion; on the OSD path only the previous value and the command are handled
        /// here.
        /// </summary>
        private void HDCR_Click(object sender, RoutedEventArgs e)
        {
            int type = System.Convert.ToInt32(((CheckBox)sender).Tag);
            int value = System.Convert.ToInt32(((CheckBox)sender).IsChecked);

            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                    ChangeValue(type, value);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                        ChangeValue(type, value);
                    }
                    else
                    {
                        viewModel.SendCMD((CommandType)type, value);
                        UpdateUI_Mode();
                        UpdateUI_HDCR();
                        OnProfileChanged();
                    }
                    break;
            }
           
        }

        /// <summary>
        /// On the non-OSD path, UpdateUI_AntiMotionBlur runs after UpdateUI_Mode to set response
        /// time and lock HDCR; on the OSD path only the previous value and the command are handled
        /// here.
        /// </summary>
        private void AntiMotionBlur_Click(object sender, RoutedEventArgs e)
        {
            int type = System.Convert.ToInt32(((CheckBox)sender).Tag);
            int value = System.Convert.ToInt32(((CheckBox)sender).IsChecked);

            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                    ChangeValue(type, value);
                    break;
                default:
                    if (viewModel.EnableOSDBehavior_FW17())
                    {
                        viewModel.ChangePreCMD(type, System.Convert.ToInt32(!((CheckBox)sender).IsChecked));
                        ChangeValue(type, value);
                    }
                    else
                    {
                        viewModel.SendCMD((CommandType)type, value);
                        UpdateUI_Mode();
                        UpdateUI_AntiMotionBlur();
                        OnProfileChanged();
                    }
                    break;
            }

        }

        /// <summary>
        /// Color temperature does not go through ChangeValue: it raises OnCheckMonitor itself,
        /// updates the RGB panel and hands the mapped value to SetColorTemperauter.
        /// </summary>
        private void ColorTemperatureCob_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            ComboBox box = sender as ComboBox;
            if ((sender as ComboBox).SelectedIndex == 3)
                ColorPanel.Visibility = Visibility.Visible;
            else
                ColorPanel.Visibility = Visibility.Hidden;

            // Indexes 0 and 1 are swapped before sending and the rest pass through: index 0 sends
            // 1, index 1 sends 0, index 2 sends 2 and index 3 sends 3 with the RGB panel shown.
            int value = box.SelectedIndex;
            if (value == 0)
                value = 1;
            else if (value == 1)
                value = 0;

            viewModel.SetColorTemperauter(value);

            OnProfileChanged();
        }
        /// <summary>
        /// Sends RGB on mouse release only when CheckColorValueChanged reports a difference from
        /// the stored values, so a click that does not move a slider sends nothing.
        /// </summary>
        private void Color_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!viewModel.CheckColorValueChanged((int)ColorR.Value, (int)ColorG.Value, (int)ColorB.Value))
                return;
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SetColorValue((int)ColorR.Value, (int)ColorG.Value, (int)ColorB.Value);
            OnProfileChanged();
        }
        /// <summary>
        /// Keyboard nudges of the color sliders send on key release for arrow and page keys only;
        /// every other key sends nothing.
        /// </summary>
        private void Color_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right
                          || e.Key == Key.Up || e.Key == Key.Down
                          || e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                if (OnCheckMonitor != null)
                {
                    Console.WriteLine("OnCheck Disable");
                    OnCheckMonitor(null, null);
                }
                viewModel.SetColorValue((int)ColorR.Value, (int)ColorG.Value, (int)ColorB.Value);
                OnProfileChanged();
            }
        }
        /// <summary>
        /// Ignored while settingStatus is Running so programmatic crosshair updates do not reach
        /// SetCrosshair. Around SetCrosshair the handler unsubscribes itself from that button, so a
        /// Checked event raised on it during the call does not re-enter.
        /// </summary>
        private void Crosshair_Checked(object sender, RoutedEventArgs e)
        {
            if (settingStatus == SettingStatus.Running)
                return;
            RadioButton rb = (sender as RadioButton);
            if (rb.IsChecked == true)
                return;
            string value = rb.Tag.ToString();
            rb.Checked -= Crosshair_Checked;
            viewModel.SetCrosshair(value);
            rb.Checked += Crosshair_Checked;
        }
        /// <summary>
        /// Slider releases send through ChangeValue and then report the profile change; Tag is the
        /// command type and the value is truncated, so 42.7 sends 42.
        /// </summary>
        private void Slider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            int type = System.Convert.ToInt32(slider.Tag);
            int value = (int)slider.Value;
            ChangeValue(type, value);
            OnProfileChanged();
        }
        private void GameTimer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            // The combo's Tag, not its selected index, is what SetGameTimer receives.
            viewModel.SetGameTimer(System.Convert.ToInt32(box.Tag));
            UpdateUI_AlarmClock();
        }
        private void GameTimerRbtn_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            // The button's Tag is the timer slot passed to SetSelectedGameTimer; it is not written
            // back to the profile index here.
            viewModel.SetSelectedGameTimer(System.Convert.ToInt32(rbtn.Tag));
        }
        private void StartGameTimer_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // OnCheckMonitor is raised before the timer starts, as with other monitor-bound
            // actions.
            viewModel.StartGameTimer();
        }
        private void GameTimerCb_Checked(object sender, RoutedEventArgs e)
        {
            GameTimerPanel.IsEnabled = true;
        }
        private void GameTimerCb_Unchecked(object sender, RoutedEventArgs e)
        {
            // The timer is closed on the view model before the panel is disabled.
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
            // IsChecked is converted to int and back to bool, so a null state ends up as false.
            int value = System.Convert.ToInt32((sender as CheckBox).IsChecked);
            viewModel.SetFPSCounter(System.Convert.ToBoolean(value));          
        }
        private void FPSCounterCb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // Unchecking always turns the counter off, regardless of sender state.
            viewModel.SetFPSCounter(false);
        }
        private void CrosshairCb_Checked(object sender, RoutedEventArgs e)
        {
            CrosshairSelectPanel.IsEnabled = true;
            viewModel.SetCrosshair(true);
            // Same Running bracket as UpdateUI_Mode, so radio-button Checked events raised by the
            // refresh do not resend the crosshair.
            settingStatus = SettingStatus.Running;
            viewModel.UpdateUI_Crosshair();
            settingStatus = SettingStatus.Idle;
            OnProfileChanged();
        }
        private void CrosshairCb_Unchecked(object sender, RoutedEventArgs e)
        {
            CrosshairSelectPanel.IsEnabled = false;
            viewModel.SetCrosshair(false);
            OnProfileChanged();
        }
        private void AppLinkDelete_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (sender as Button);
            // Tag holds the index passed to RemoveAppLink.
            viewModel.RemoveAppLink(System.Convert.ToInt32(btn.Tag));
            OnProfileChanged();
        }
        private void profileDelBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnDelect != null)
                OnDelect.Invoke(viewModel.CurProfile.FileName, null);
        }

        /// <summary>
        /// Exports the current profile to a .txt file chosen by the user; the export itself runs
        /// only when the dialog raises FileOk.
        /// </summary>
        private void ExportProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Text file|*.txt";
            saveFileDialog.FileOk += saveFileDialog_FileOk;
            saveFileDialog.ShowDialog();
        }

        private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)        {
            // The full path from the dialog and the profile object go to the shared ProfileEditor.
            pEditor.ExportProfile(saveFileDialog.FileName, viewModel.CurProfile);    
        }

        /// <summary>
        /// Same key filter as Color_PreviewKeyUp; arrow and page keys send the slider value through
        /// ChangeValue on release.
        /// </summary>
        private void Slider_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            Slider slider = sender as Slider;
            if (e.Key == Key.Left || e.Key == Key.Right
                || e.Key == Key.Up || e.Key == Key.Down
                || e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                int type = System.Convert.ToInt32(slider.Tag);
                int value = (int)slider.Value;
                ChangeValue(type, value);
                OnProfileChanged();
            }
        }
        /// <summary>
        /// A blank name becomes the localized Name string followed by the smallest number from 1
        /// that is not in use: if Name1 and Name2 exist the box becomes Name3. A name that already
        /// exists is replaced the same way, so the typed text is discarded.
        /// </summary>
        private void ChangeNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string str = String.Empty;
            int num = 1;            
            //Set Default Name when it was empty.
            if (String.IsNullOrWhiteSpace(ChangeNameTextBox.Text))
            {
                str = GamingMonitor.MutilLanguage.LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + num;
                while(true){ 
                    if(viewModel.CheckProfileNameExist(str))
                    {
                        num++;
                        str = GamingMonitor.MutilLanguage.LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + num;                    
                    }
                    else
                        break;
                }
                // Assigning Text raises TextChanged, which, while control handlers are attached,
                // writes the generated name into the view model and FileName.
                ChangeNameTextBox.Text = str;            
            }
            //when Change name is exist, Auto add prifiex (default:Profile) and number.
            else if (viewModel.CheckProfileNameExist(ChangeNameTextBox.Text))
            {
                str = GamingMonitor.MutilLanguage.LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + num;
                while (true)
                {
                    if (viewModel.CheckProfileNameExist(str))
                    {
                        num++;
                        str = GamingMonitor.MutilLanguage.LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + num;
                    }
                    else
                        break;
                }
                ChangeNameTextBox.Text = str;            }            
            //Reset AppLink with new Profile name. 
            if (!CurProfileName.Equals(ChangeNameTextBox.Text))
            {
                // App links follow the name only when the committed name actually changed;
                // CurProfileName then moves forward so the next rename starts from it.
                viewModel.ReNameAppLink(ChangeNameTextBox.Text, CurProfileName);
                CurProfileName = ChangeNameTextBox.Text;
            }
        }
        private void icon_MouseEnter(object sender, MouseEventArgs e)
        {
            // Tag is 1-based: an icon with Tag 1 marks LinkAppList[0], and the list must hold that
            // many entries.
            int index = System.Convert.ToInt32((sender as Image).Tag) - 1;
            viewModel.CurProfile.LinkAppList[index].IsMouseOver = true;
        }

        private void icon_MouseLeave(object sender, MouseEventArgs e)
        {
            int index = System.Convert.ToInt32((sender as Image).Tag) - 1;
            viewModel.CurProfile.LinkAppList[index].IsMouseOver = false;
        }

        //AutoObserver.
        private void OnProfileChanged()        {
         
            // Icon positions for the current model are stored through the ProfileEditor first,
            // then OnChangeProfile is raised with null sender and args.
            pEditor.UpdateIconPosData(viewModel.GetCurentModel(), viewModel.OnSaveIconPos());
            if (OnChangeProfile != null)                OnChangeProfile(null, null);        }
        #region Features
        private void ApplyCrosshairBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // Raises OnCheckMonitor before the crosshair change, unlike the hotkey route in
            // viewModel_OnHotkeyCrosshair.
            viewModel.ChangeCrosshair();
        }

        private void ScreenSizeStartBtn_Click(object sender, RoutedEventArgs e)
        {

            // Only the listed models send anything; the selected index goes out as a
            // StretchResolution value through ChangeValue, and any other model ignores the click.
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.G248_FW17:
                case MonitorFactory.ModelType.G272_FW17:
                case MonitorFactory.ModelType.PengFei2_FW17:
                case MonitorFactory.ModelType.G252_FW17:
                case MonitorFactory.ModelType.G326_FW17:
                case MonitorFactory.ModelType.G326_FW16:
                case MonitorFactory.ModelType.G35S_FW16:
                case MonitorFactory.ModelType.PF2718_FW16:
                case MonitorFactory.ModelType.M27F_FW16:
                case MonitorFactory.ModelType.X35_FW18:
                case MonitorFactory.ModelType.M34H_FW18:
                case MonitorFactory.ModelType.G348_FW16:
                case MonitorFactory.ModelType.G348_Samsung_FW17:
                case MonitorFactory.ModelType.G348_FW17:
                case MonitorFactory.ModelType.AG326_FW16:
                case MonitorFactory.ModelType.G248_FW18:
                case MonitorFactory.ModelType.G240F_FW18:
                case MonitorFactory.ModelType.G240F_FW17:
                case MonitorFactory.ModelType.G27F:
                case MonitorFactory.ModelType.PF295U_FW18:
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    //Screen Size Behavior Auto In SendSetting
                    ChangeValue((int)CommandType.StretchResolution, ScreenSizeCob.SelectedIndex);
                    break;
            }
            
           
        }

        /// <summary>
        /// OSD-behaviour models send FreeSync, report a manual change with true and tell the client
        /// the server is waiting for FreeSync status; other models use SendFreeSync_FHD. The
        /// profile change is reported in every case.
        /// </summary>
        private void FreeSyncBtn_Click(object sender, RoutedEventArgs e)
        {
            switch (viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    viewModel.SendFreeSync();
                    if (OnFreeSyncChange != null)
                        OnFreeSyncChange(true, null);

                    viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatus, CommandType.Unkown, "");
                    break;
                default:
                    if(viewModel.EnableOSDBehavior_FW17())
                    {                     
                        viewModel.SendFreeSync();
                        if (OnFreeSyncChange != null)
                            OnFreeSyncChange(true, null);

                        viewModel.SendStatusMessageToClient(RemoteStatus.Check, ConnectType.ServerWaitFreeSyncStatus, CommandType.Unkown, "");
                    }
                    else
                    {
                        viewModel.SendFreeSync_FHD();
                    }
                    break;
            }
            OnProfileChanged();
        }
        #endregion
        #region Profile
        /// <summary>
        /// Change profile to monitor.
        /// </summary>
        private void ChangeProfile()
        {
            CMDs cmds = new CMDs();
            // Queues every setting of the mode as a single Profile-type change and then rechecks
            // FreeSync status.
            cmds = viewModel.GetModeSetting();
            ChangeCmd(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.CheckFreeSyncStatus();
            //Send Setting
        }
        /// <summary>
        /// Send CMD to View Model.
        /// </summary>
        /// <param name="cmds">CMD data</param>
        /// <param name="type">Kind of change</param>
        private void ChangeCmd(CMDs cmds, PageCtrlViewModel.ChangeCmdType type)
        {
            viewModel.ChangeCMD(cmds, type);
        }

        /// <summary>
        /// Remote mirror of ChangeProfile, queued with ChangeRemoteCMD and followed by
        /// RemoteCheckFreeSyncStatus.
        /// </summary>
        private void RemoteChangeProfile()
        {
            CMDs cmds = new CMDs();
            cmds = viewModel.GetModeSetting();
            viewModel.ChangeRemoteCMD(cmds, PageCtrlViewModel.ChangeCmdType.Profile);
            viewModel.RemoteCheckFreeSyncStatus();
        }
        /// <summary>
        /// Send one value to monitor.
        /// </summary>
        private void ChangeValue(int type,int value)
        {
            // Every single-value edit raises OnCheckMonitor before anything is queued.
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // The command is wrapped in a one-entry CMDs; for IR100 and PEACEKEYPER,
            // ImageAntiBlur, Black_EQ and HDCR also carry DelayTime_2000ms, while other commands
            // and other models carry no delay.
            CMDs cmds = new CMDs();
            switch(viewModel.GetCurentModel())
            {
                case MonitorFactory.ModelType.IR100:
                case MonitorFactory.ModelType.PEACEKEYPER:
                    switch((CommandType)type)
                    {
                        case CommandType.ImageAntiBlur:
                        case CommandType.Black_EQ:
                        case CommandType.HDCR:
                            cmds.SetCMDs(new BaseCmd() { CmdType = (CommandType)type, CmdValue = value, DelayTime = ProfileConst.DelayTime_2000ms});
                            break;
                        default:
                            cmds.SetCMDs(new BaseCmd() { CmdType = (CommandType)type, CmdValue = value});
                            break;
                    }                    
                    break;
                default:
                    cmds.SetCMDs(new BaseCmd() { CmdType = (CommandType)type, CmdValue = value });
                    break;
            }

            
            // Queued as a Value-type change, then FreeSync status is rechecked because the new
            // value may affect it.
            ChangeCmd(cmds, PageCtrlViewModel.ChangeCmdType.Value);
            //Send Setting
            viewModel.CheckFreeSyncStatus();
        }
        #endregion
        #region TextBox Event
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed input containing a non-digit, so signs and decimal points never
            // reach the text.
            if (e.Text.Any(c => !Char.IsDigit(c)))
                e.Handled = true;
        }
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Text that has a non-digit, is empty or overflows int is reset to "0"; otherwise it is
        /// clamped to the X maximum for the Tag's command type, so "500" with a maximum of 300
        /// becomes "300". Assigning Text raises TextChanged again, and the new value passes
        /// unchanged. Before Init, viewModel is null and only the reset runs.
        /// </summary>
        private void TextBoxX_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox sen = sender as TextBox;
            Console.WriteLine("TextBox:" + sen.Text);
            //check textbox input is int or not.
            int parsed;
            if (sen.Text.Any(c => !Char.IsDigit(c)) || sen.Text.Length == 0 || !int.TryParse(sen.Text, out parsed) || parsed < 0)
            {
                sen.Text = "0";
            }
            else if (viewModel != null)
            {
                switch ((CommandType)Convert.ToInt32(sen.Tag))
                {
                    case CommandType.ScreenAssistance:
                        if (Convert.ToInt32(sen.Text)> viewModel.ScreenAssistancePosXMax)
                            sen.Text = viewModel.ScreenAssistancePosXMax.ToString();                        
                        break;
                    case CommandType.RefreshRate:
                        if (Convert.ToInt32(sen.Text) > (viewModel.RefreshRatePosXMax))
                            sen.Text = viewModel.RefreshRatePosXMax.ToString();
                        break;
                    case CommandType.Timer:
                        if (Convert.ToInt32(sen.Text) > (viewModel.AlarmClockPosXMax))
                            sen.Text = viewModel.AlarmClockPosXMax.ToString();
                        break;
                }
            }

        }

        /// <summary>
        /// Same rules as TextBoxX_TextChanged, checked against the Y maxima for each command type.
        /// </summary>
        private void TextBoxY_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox sen = sender as TextBox;
            Console.WriteLine("TextBox:" + sen.Text);
            //check textbox input is int or not.
            int parsed;
            if (sen.Text.Any(c => !Char.IsDigit(c)) || sen.Text.Length == 0 || !int.TryParse(sen.Text, out parsed) || parsed < 0)
            {
                sen.Text = "0";
            }
            else if (viewModel != null)
            {
                switch ((CommandType)Convert.ToInt32(sen.Tag))
                {
                    case CommandType.ScreenAssistance:
                        if (Convert.ToInt32(sen.Text) > viewModel.ScreenAssistancePosYMax)
                            sen.Text = viewModel.ScreenAssistancePosYMax.ToString();                        
                        break;
                    case CommandType.RefreshRate:
                        if (Convert.ToInt32(sen.Text) > viewModel.RefreshRatePosYMax)
                            sen.Text = viewModel.RefreshRatePosYMax.ToString();
                        break;
                    case CommandType.Timer:
                        if (Convert.ToInt32(sen.Text) > (viewModel.AlarmClockPosYMax))
                            sen.Text = viewModel.AlarmClockPosYMax.ToString();
                        break;
                }
            }

        }
        #endregion

        /// <summary>
        /// On release a Y position is sent only if the slider differs from the previous value the
        /// view model holds for that type; e.g. a Timer slider still at PreAlarmClockPosY returns
        /// without sending. Types outside the three cases always send.
        /// </summary>
        private void PositionY_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
            Slider slider = sender as Slider;
            CommandType type = (CommandType)Convert.ToInt32(slider.Tag);
           
            switch (type)
            {
                case CommandType.ScreenAssistance:
                    if (slider.Value == viewModel.PreScreenAssistancePosY)
                    {
                        return;
                    }
                    break;
                case CommandType.Timer:
                    if (slider.Value == viewModel.PreAlarmClockPosY)
                    {
                        return;
                    }
                    break;
                case CommandType.RefreshRate:
                    if (slider.Value == viewModel.PreRefreshRatePosY)
                    {
                        return;
                    }
                    break;
            }
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(type);
            OnProfileChanged();
        }

        /// <summary>
        /// X counterpart of PositionY_PreviewMouseLeftButtonUp, compared against the Pre X values.
        /// </summary>
        private void PositionX_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            CommandType type = (CommandType)Convert.ToInt32(slider.Tag);
            switch (type)
            {
                case CommandType.ScreenAssistance:
                    if (slider.Value == viewModel.PreScreenAssistancePosX)
                    {
                        return;
                    }
                    break;
                case CommandType.Timer:
                    if (slider.Value == viewModel.PreAlarmClockPosX)
                    {
                        return;
                    }
                    break;
                case CommandType.RefreshRate:
                    if (slider.Value == viewModel.PreRefreshRatePosX)
                    {
                        return;
                    }
                    break;
            }
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(type);
            OnProfileChanged();
        }

        /// <summary>
        /// Each repeat step moves the icon X by +1 through the view model and marks a pending send;
        /// nothing goes to the monitor until RepeatButton_PreviewMouseLeftButtonUp.
        /// </summary>
        private void IncreaseXRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton repBtn = sender as RepeatButton;
            viewModel.OnSetIconPosX(1, (CommandType)Convert.ToInt32(repBtn.Tag));
            posValueChanged = true;
        }

        private void DecreaseXRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton repBtn = sender as RepeatButton;
            // Steps X by -1; like the other repeat buttons it only marks a pending send.
            viewModel.OnSetIconPosX(-1, (CommandType)Convert.ToInt32(repBtn.Tag));
            posValueChanged = true;
        }

        private void IncreaseYRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton repBtn = sender as RepeatButton;
            // Steps Y by +1 and marks a pending send.
            viewModel.OnSetIconPosY(1, (CommandType)Convert.ToInt32(repBtn.Tag));
            posValueChanged = true;
        }

        private void DecreaseYRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton repBtn = sender as RepeatButton;
            // Steps Y by -1 and marks a pending send.
            viewModel.OnSetIconPosY(-1, (CommandType)Convert.ToInt32(repBtn.Tag));
            posValueChanged = true;
        }

        /// <summary>
        /// Sends once per press and only if at least one step happened; the flag is cleared before
        /// sending so a later release without steps sends nothing.
        /// </summary>
        private void RepeatButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RepeatButton repBtn = sender as RepeatButton;
            if (posValueChanged)
            {
                if (OnCheckMonitor != null)
                {
                    Console.WriteLine("OnCheck Disable");
                    OnCheckMonitor(null, null);
                }
                posValueChanged = false;
                viewModel.SendPositionCMD((CommandType)Convert.ToInt32(repBtn.Tag));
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
            var type = (CommandType)Convert.ToInt32((sender as Grid).Tag);
            switch (type)
            {
                case CommandType.ScreenAssistance:
                    break;
                case CommandType.Timer:
                    break;
                case CommandType.RefreshRate:
                    break;
                default:
                    break;
            }

        }

        private void PositionYText_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            var type = (CommandType)Convert.ToInt32((sender as Grid).Tag);
            switch (type)
            {
                case CommandType.ScreenAssistance:
                    break;
                case CommandType.Timer:
                    break;
                case CommandType.RefreshRate:
                    break;
                default:
                    break;

            }

        }

        /// <summary>
        /// The inline Y editor hides itself when it loses focus.
        /// </summary>
        private void PositionYTbox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The inline X editor hides itself when it loses focus.
        /// </summary>
        private void PositionXTbox_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Visibility = Visibility.Hidden;
        }

        private void ScreenAssistancePosResetButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            // Resets the screen-assistance position through the view model and reports the change
            // so the new position is stored.
            viewModel.ResetScreenAssistancePos();
            OnProfileChanged();
        }     

        #region Send Location Value

        /// <summary>
        /// Sends the current position for the Tag's type on every press, without comparing it to
        /// the previous value.
        /// </summary>
        private void SavePositionX_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommandType type = (CommandType)Convert.ToInt32((sender as Button).Tag);
            switch (type)
            {
                case CommandType.ScreenAssistance:

                    break;
                case CommandType.Timer:
                    break;
                case CommandType.RefreshRate:
                    break;
            }
            if (OnCheckMonitor != null)
            {
                Console.WriteLine("OnCheck Disable");
                OnCheckMonitor(null, null);
            }
            viewModel.SendPositionCMD(type);
            OnProfileChanged();

        }

        private void SavePositionY_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Y counterpart of SavePositionX_PreviewMouseLeftButtonDown; it also sends on every
            // press.
            CommandType type = (CommandType)Convert.ToInt32((sender as Button).Tag);
                switch (type)
                {
                    case CommandType.ScreenAssistance:
                       
                        break;
                    case CommandType.Timer:
                        break;
                    case CommandType.RefreshRate:
                        break;
                }
                if (OnCheckMonitor != null)
                {
                    Console.WriteLine("OnCheck Disable");
                    OnCheckMonitor(null, null);
                }
                viewModel.SendPositionCMD(type);
                OnProfileChanged();

        }

        /// <summary>
        /// Records the slider's value before a drag starts, as the previous value for its command
        /// type.
        /// </summary>
        private void Slider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            int type = Convert.ToInt32(slider.Tag);
            int value = Convert.ToInt32(slider.Value);
            viewModel.ChangePreCMD(type, value);

        }

        /// <summary>
        /// Records the combo's index on mouse down, before the selection changes, as the previous
        /// value for its command type.
        /// </summary>
        private void Cob_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBox cob = sender as ComboBox;
            int type = Convert.ToInt32(cob.Tag);
            int value = Convert.ToInt32(cob.SelectedIndex);
            viewModel.ChangePreCMD(type, value);
        }
        #endregion
        #endregion
    }
}
