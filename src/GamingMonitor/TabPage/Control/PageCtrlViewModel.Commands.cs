using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// The command queue, the sends and the profile edits the pages ask the view model for.
    /// </summary>
    public partial class PageCtrlViewModel : INotifyPropertyChanged
    {
        private MonitorCtrlUnit.PageInitStatus pageInitStatus;

        #region Model
        public ModelType GetCurentModel()
        {
            return (ModelType)deviceCoordinator.GetCurrentModel();
        }

        /// <summary>
        /// Whether the local UI or the remote client is in control of the monitor.
        /// </summary>
        public DeviceCoordinator.DeviceSelectStatus GetCurrentControlSource()
        {
            return deviceCoordinator.GetDeviceSelectStatus();
        }

        /// <summary>
        /// Firmware 16 (the first with the aspect-ratio command) uses the FHD layout.
        /// </summary>
        public bool ShowFHD_FW16Layout()
        {
            return deviceCoordinator.GetUARTVersion() == (int)DeviceCoordinator.UARTVersionType.AspectRatio_FW16;
        }

        public MonitorCtrlUnit.PageInitStatus CheckDeviceStatus()
        {
            return pageInitStatus;
        }

        public void ChangeDeviceStatus(MonitorCtrlUnit.PageInitStatus status)
        {
            pageInitStatus = status;
        }
        #endregion

        #region Command queue
        /// <summary>
        /// Queues a change (one value or a whole profile); it is checked against the monitor's
        /// status and sent by CheckSendingCmdStatus.
        /// </summary>
        public void ChangeCMD(CMDs cmds, ChangeCmdType type)
        {
            lock (CMDlock)
            {
                CurCmds = cmds;
                CurCmdsType = type;
            }
        }

        public void ChangeRemoteCMD(CMDs cmds, ChangeCmdType type)
        {
            lock (RemoteCMDlock)
            {
                RemoteCmds = cmds;
                RemoteCmdsType = type;
            }
        }

        public void ClearCMD()
        {
            lock (CMDlock)
            {
                CurCmds = null;
                CurCmdsType = ChangeCmdType.None;
            }
        }

        public void ClearRemoteCMD()
        {
            lock (RemoteCMDlock)
            {
                RemoteCmds = null;
                RemoteCmdsType = ChangeCmdType.None;
            }
        }

        /// <summary>
        /// Asks the monitor for the status the queued change depends on; the answer comes back as
        /// OnCheckMonitorStatus, whose handler sends the queue. The local twin of
        /// RemoteCheckFreeSyncStatus for the models it does not list.
        /// </summary>
        public void CheckFreeSyncStatus()
        {
            CMDs cmds = new CMDs();
            List<BaseCmd> list = new List<BaseCmd>();
            CurProfile.FreeSyncStatus.DelayTime = 0;
            CurProfile.RefreshRateHz.DelayTime = 0;
            if (deviceCoordinator.GetUARTVersion() >= (int)DeviceCoordinator.UARTVersionType.FreeSyncStatus_RefreshRate_FW17)
            {
                list.Add(CurProfile.Global.InputSource);
                list.Add(CurProfile.FreeSyncStatus);
                list.Add(CurProfile.RefreshRateHz);
                list.Add(CurProfile.Gaming.GameTimer);
            }
            else
            {
                list.Add(CurProfile.Gaming.AdaptiveSync);
            }
            cmds.SetCMDs(list);
            monitorCtrlUnit.CheckMonitorStatus(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// The whole profile as one batch, in the order BuildAllCMD gives.
        /// </summary>
        public CMDs GetModeSetting()
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(CurProfile.BuildAllCMD(GetCurentModel(), deviceCoordinator.GetUARTVersion()).ToList());
            return cmds;
        }
        #endregion

        #region Send
        /// <summary>
        /// Sends one value straight to the monitor (models without the checked pipeline) and
        /// records it in the profile through UpdateBehavior.
        /// </summary>
        public void SendCMD(CommandType type, int value)
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd() { CmdType = type, CmdValue = value });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            UpdateBehavior(type, value);
        }

        /// <summary>
        /// One setting after the other, each its own send (a batch would count as a whole profile).
        /// </summary>
        private void SendEach(params BaseCmd[] list)
        {
            foreach (BaseCmd cmd in list)
            {
                CMDs cmds = new CMDs();
                cmds.SetCMDs(cmd);
                monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Records a value in the profile's command of that type, then lets the model's OSD rules
        /// adjust the settings that depend on it (enabled, visible, value).
        /// </summary>
        public void UpdateBehavior(CommandType type, int value)
        {
            ModelType model = GetCurentModel();
            int version = deviceCoordinator.GetUARTVersion();
            foreach (BaseCmd cmd in CurProfile.BuildAllCMD(model, version).Where(c => c.CmdType == type))
            {
                cmd.CmdValue = value;
            }
            osdCoordinator.GetDefaultSetting(type, value, CurProfile, model, version);
        }

        /// <summary>
        /// A remote change on a page that does not send it: recorded in the profile only.
        /// </summary>
        public void ChangeProfileValue(CommandType type, int value)
        {
            UpdateBehavior(type, value);
        }

        /// <summary>
        /// Sends the whole profile for models without the checked pipeline; the monitor unit
        /// answers a batch with OnApplySettingDone.
        /// </summary>
        public void ApplyModeSetting()
        {
            monitorCtrlUnit.SendCMD(GetModeSetting(), monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Sends only the mode number (the profile's ModeType) for models without the checked
        /// pipeline.
        /// </summary>
        public void SetMode()
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.Mode, CmdValue = (int)CurProfile.Type });
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Clamps the current profile and has the bindings read it again, after it was swapped,
        /// restored or filled from the monitor.
        /// </summary>
        public void UpdateProfile()
        {
            CheckProfileData();
            OnPropertyChanged("CurProfile");
        }

        /// <summary>
        /// The current profile goes back to the template of its mode for the connected model.
        /// </summary>
        public void RestoreDefault()
        {
            CurProfile = PageFactory.GetModeTemplate(CurProfile.Type, CurProfile.FileName, GetCurentModel());
        }

        private void UpdateUI()
        {
            string name;
            if (freesyncNameDictionary.TryGetValue(GetCurentModel(), out name))
            {
                FreeSyncText = name;
            }
            UpdateUI_ScreenSize();
        }

        /// <summary>
        /// Ultra-wide panels (the crosshair's range wider than 2:1) also offer 21:9.
        /// </summary>
        public void UpdateUI_ScreenSize()
        {
            if (ScreenAssistancePosXMax > ScreenAssistancePosYMax * 2)
                ScreenSizeList = screenSize34List;
            else
                ScreenSizeList = screenSize32List;
        }

        /// <summary>
        /// The aspect-ratio command value of a label; a label the table lacks ("1:1") takes its
        /// place in the screen-size list.
        /// </summary>
        public int ConvertAspectRatioValue(string label)
        {
            int value;
            if (AspectRatioDictionary.TryGetValue(label, out value))
                return value;
            return ScreenSizeList.IndexOf(label);
        }
        #endregion

        #region FreeSync
        /// <summary>
        /// Selects the current input again: the monitor unit reads it back (OnCheckInputSource),
        /// and the adaptive-sync toggle that depends on it follows (CheckSendingAdaptiveSync).
        /// </summary>
        public void SendFreeSync()
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(CurProfile.Global.InputSource);
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        public void RemoteSendFreeSync()
        {
            CMDs cmds = new CMDs();
            cmds.SetCMDs(CurProfile.Global.InputSource);
            monitorCtrlUnit.SendRemoteCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Models without the checked pipeline toggle adaptive sync directly.
        /// </summary>
        public void SendFreeSync_FHD()
        {
            SendCMD(CurProfile.Gaming.AdaptiveSync.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue == 1 ? 0 : 1);
        }

        /// <summary>
        /// The toggle CheckSendingAdaptiveSync sent is now the profile's value, and the rules that
        /// hang on it run.
        /// </summary>
        public void CheckFreeSyncStatusByFreeSyncSwitch()
        {
            UpdateBehavior(CurProfile.Gaming.AdaptiveSync.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue == 1 ? 0 : 1);
        }

        public void RemoteCheckFreeSyncStatusByFreeSyncSwitch()
        {
            UpdateBehavior(CurProfile.Gaming.AdaptiveSync.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue == 1 ? 0 : 1);
        }

        /// <summary>
        /// Below firmware 19 adaptive sync can only be switched on input source 2.
        /// </summary>
        public void SetFreeSyncEnabled(int inputSource)
        {
            FreeSyncEnabled = deviceCoordinator.GetUARTVersion() >= (int)DeviceCoordinator.UARTVersionType.FreeSyncNonDisable_FW19 || inputSource == 2;
        }
        #endregion

        #region Colour
        public void SetColorTemperauter(int value)
        {
            SendCMD(CurProfile.Image.ColorTemperauter.CmdType, value);
        }

        public bool CheckColorValueChanged(int r, int g, int b)
        {
            return r != CurProfile.Image.ColorR.CmdValue || g != CurProfile.Image.ColorG.CmdValue || b != CurProfile.Image.ColorB.CmdValue;
        }

        public void SetColorValue(int r, int g, int b)
        {
            CurProfile.Image.ColorR.CmdValue = r;
            CurProfile.Image.ColorG.CmdValue = g;
            CurProfile.Image.ColorB.CmdValue = b;
            SendEach(CurProfile.Image.ColorR, CurProfile.Image.ColorG, CurProfile.Image.ColorB);
        }
        #endregion

        #region Crosshair, timer, FPS counter
        /// <summary>
        /// Fills the crosshair choices ("1" to "12") once and checks the profile's one.
        /// </summary>
        public void UpdateUI_Crosshair()
        {
            if (CrosshairList.Count == 0)
            {
                for (int i = 1; i <= 12; i++)
                {
                    CrosshairList.Add(new BaseRadioBtn() { Tag = i.ToString() });
                }
            }
            foreach (BaseRadioBtn btn in CrosshairList)
            {
                btn.IsChecked = btn.Tag == CurProfile.Gaming.Crosshair.CmdValue.ToString();
            }
            CrosshairBtnText = LanguageProvider.FindString(CurProfile.Gaming.CrosshairEnable.CmdValue == 1 ? LanguageProvider.ResourceType.Stop : LanguageProvider.ResourceType.Start);
        }

        /// <summary>
        /// Picks a crosshair; it is sent at once while the crosshair is shown.
        /// </summary>
        public void SetCrosshair(string tag)
        {
            CurProfile.Gaming.Crosshair.CmdValue = Convert.ToInt32(tag);
            UpdateUI_Crosshair();
            if (CurProfile.Gaming.CrosshairEnable.CmdValue == 1)
                SendCMD(CurProfile.Gaming.Crosshair.CmdType, CurProfile.Gaming.Crosshair.CmdValue);
        }

        public void SetCrosshair(bool enable)
        {
            SendCMD(CurProfile.Gaming.CrosshairEnable.CmdType, enable ? 1 : 0);
        }

        /// <summary>
        /// The Apply button and the crosshair hotkey: shows the chosen crosshair, or hides it when
        /// it is shown.
        /// </summary>
        public void ChangeCrosshair()
        {
            CurProfile.Gaming.CrosshairEnable.CmdValue = CurProfile.Gaming.CrosshairEnable.CmdValue == 1 ? 0 : 1;
            SendEach(CurProfile.Gaming.Crosshair, CurProfile.Gaming.CrosshairEnable);
            UpdateUI_Crosshair();
        }

        /// <summary>
        /// A slot's minutes and seconds (bound to the profile) changed: a running timer on that
        /// slot takes the new time.
        /// </summary>
        public void SetGameTimer(int slot)
        {
            if (slot == CurProfile.Gaming.GameTimerSelectedIndex && CurProfile.Gaming.GameTimerEnabled == 1)
                StartGameTimer();
        }

        public void SetSelectedGameTimer(int slot)
        {
            CurProfile.Gaming.GameTimerSelectedIndex = slot;
        }

        /// <summary>
        /// A slot set to 0:00 is raised to the shortest time, one second.
        /// </summary>
        public void CheckMinizeAlarmClock()
        {
            GamingSetting g = CurProfile.Gaming;
            if (g.GameMinTime1 == 0 && g.GameSecTime1 == 0) g.GameSecTime1 = 1;
            if (g.GameMinTime2 == 0 && g.GameSecTime2 == 0) g.GameSecTime2 = 1;
            if (g.GameMinTime3 == 0 && g.GameSecTime3 == 0) g.GameSecTime3 = 1;
            if (g.GameMinTime4 == 0 && g.GameSecTime4 == 0) g.GameSecTime4 = 1;
        }

        /// <summary>
        /// Sends the selected slot's minutes and seconds, then starts the timer.
        /// </summary>
        public void StartGameTimer()
        {
            GamingSetting g = CurProfile.Gaming;
            int[] min = { g.GameMinTime1, g.GameMinTime2, g.GameMinTime3, g.GameMinTime4 };
            int[] sec = { g.GameSecTime1, g.GameSecTime2, g.GameSecTime3, g.GameSecTime4 };
            int slot = g.GameTimerSelectedIndex - 1;
            g.GameTimerEnabled = 1;
            g.GameTimer.CmdValue = 1;
            SendEach(new BaseCmd() { CmdType = CommandType.TimerText, CmdValue = min[slot] },
                new BaseCmd() { CmdType = CommandType.TimerText, CmdValue = sec[slot] },
                g.GameTimer);
        }

        public void CloseGameTimer()
        {
            CurProfile.Gaming.GameTimerEnabled = 0;
            SendCMD(CurProfile.Gaming.GameTimer.CmdType, 0);
        }

        public void SetFPSCounter(bool enable)
        {
            SendCMD(CurProfile.Gaming.FPSCounter.CmdType, enable ? 1 : 0);
        }
        #endregion

        #region PIP/PBP
        /// <summary>
        /// Hands the profile's PIP/PBP sources to the monitor unit and sends the mode.
        /// </summary>
        public void StartPBPX4()
        {
            SyncPIPPBPStatus();
            CMDs cmds = new CMDs();
            cmds.SetCMDs(CurProfile.PIPPBP.PIPPBPOff);
            monitorCtrlUnit.SendCMD(cmds, monitorCtrlUnit.GetMonitorIndex());
        }

        public void ClosePIPPBP()
        {
            SendCMD(CurProfile.PIPPBP.PIPPBPOff.CmdType, 0);
            SyncPIPPBPStatus();
        }

        /// <summary>
        /// Swaps the main and the sub picture.
        /// </summary>
        public void SetDisplaySwitch()
        {
            CurProfile.PIPPBP.DisplaySwitch.CmdValue = CurProfile.PIPPBP.DisplaySwitch.CmdValue == 1 ? 0 : 1;
            SyncPIPPBPStatus();
        }

        /// <summary>
        /// Two-source models: the sound follows the other picture.
        /// </summary>
        public void SetAudioSwitch()
        {
            CurProfile.PIPPBP.AudioSwitch.CmdValue = CurProfile.PIPPBP.AudioSwitch.CmdValue == 1 ? 0 : 1;
            SyncPIPPBPStatus();
        }

        /// <summary>
        /// Four-source models: the caller has put the chosen source (0 to 3) in the profile.
        /// </summary>
        public void SetFourSourceAudioSwitch()
        {
            SyncPIPPBPStatus();
        }

        /// <summary>
        /// Audio and display switching only exist while PIP or PBP is on.
        /// </summary>
        public void AudioAndDisplayEnable()
        {
            bool on = CurProfile.PIPPBP.PIPPBPOff.CmdValue != 0;
            CurProfile.PIPPBP.AudioSwitch.Enabled = on;
            CurProfile.PIPPBP.DisplaySwitch.Enabled = on;
            AudioEnable = on;
        }
        #endregion

        #region App links
        /// <summary>
        /// Links an application to the current profile; AppLinkFilter switches to the profile when
        /// it comes to the foreground.
        /// </summary>
        public void AddAppLink(string fullPath, string fileName)
        {
            CurProfile.LinkAppList.Add(new LinkAppInfo() { Path = fullPath });
            AppLinkFilter.GetInstance().AddLink(fileName, CurProfile.FileName);
        }

        /// <summary>
        /// False when the application is already linked to a profile (or blocked).
        /// </summary>
        public bool AddAppLinkPreCheck(string fullPath)
        {
            return !AppLinkFilter.GetInstance().CheckAppLinkExist(Path.GetFileName(fullPath));
        }

        /// <summary>
        /// index is the app's one-based place among the links (entry 0 is the add tile).
        /// </summary>
        public void RemoveAppLink(int index)
        {
            RemoveAppLink_Edit(index);
        }

        public void RemoveAppLink_Edit(int index)
        {
            AppLinkFilter.GetInstance().RemoveLink(Path.GetFileName(CurProfile.LinkAppList[index].Path).ToLowerInvariant());
            CurProfile.LinkAppList.RemoveAt(index);
        }

        public void RemoveAllAppLink()
        {
            for (int i = CurProfile.LinkAppList.Count - 1; i > 0; i--)
            {
                RemoveAppLink_Edit(i);
            }
        }

        public void ReNameAppLink(string newName, string oldName)
        {
            AppLinkFilter.GetInstance().ReNameAppLink(newName, oldName);
        }

        public bool CheckProfileNameExist(string name)
        {
            List<ProfileInfo> standard = pEditor.GetStandardProfiles();
            return pEditor.LoadProfiles().Any(p => p.FileName == name)
                || (standard != null && standard.Any(p => p.FileName == name));
        }

        /// <summary>
        /// A profile just added (with its links) is kept in the store.
        /// </summary>
        public void UpdateAddProfile()
        {
            List<ProfileInfo> profiles = pEditor.LoadProfiles();
            if (!profiles.Contains(CurProfile))
            {
                profiles.Add(CurProfile);
                pEditor.UpdateProfiles(profiles);
            }
            pEditor.Save();
        }
        #endregion

        #region Icon position
        /// <summary>
        /// The callers name an overlay four ways (…Pos, …PosX/Y, Gaming_…, the plain name, and
        /// GameTimer/Timer/FPS); the monitor unit keys positions by the plain name, as
        /// IconPositionFactory does.
        /// </summary>
        private static CommandType IconPosType(CommandType type)
        {
            switch (type)
            {
                case CommandType.ScreenAssistancePos:
                case CommandType.ScreenAssistancePosX:
                case CommandType.ScreenAssistancePosY:
                case CommandType.Gaming_ScreenAssistanceIconPos:
                    return CommandType.ScreenAssistance;
                case CommandType.AlarmClockPos:
                case CommandType.AlarmClockPosX:
                case CommandType.AlarmClockPosY:
                case CommandType.Gaming_AlarmClockIconPos:
                case CommandType.GameTimer:
                case CommandType.Timer:
                    return CommandType.AlarmClock;
                case CommandType.RefreshRatePos:
                case CommandType.RefreshRatePosX:
                case CommandType.RefreshRatePosY:
                case CommandType.Gaming_RefreshRateOnScreen_Position:
                case CommandType.FPS:
                case CommandType.FPSCounterPos:
                case CommandType.FPSCounterPosX:
                case CommandType.FPSCounterPosY:
                    return CommandType.RefreshRate;
                default:
                    return type;
            }
        }
        #endregion

        #region Monitor unit events
        private void monitorCtrlUnit_OnApplySettingDone(object sender, EventArgs e)
        {
            if (OnApplySettingDone != null)
                OnApplySettingDone(sender, e);
        }

        private void monitorCtrlUnit_OnGetMonitorStatus(object sender, EventArgs e)
        {
            if (OnGetMonitorStatus != null)
                OnGetMonitorStatus(sender, e);
        }

        private void monitorCtrlUnit_OnOneSettingDone(object sender, EventArgs e)
        {
            if (OnOneSettingDone != null)
                OnOneSettingDone(sender, e);
        }

        private void monitorCtrlUnit_OnCheckMonitorStatus(object sender, EventArgs e)
        {
            if (OnCheckMonitorStatus != null)
                OnCheckMonitorStatus(sender, e);
        }

        private void monitorCtrlUnit_OnCheckInputSource(object sender, EventArgs e)
        {
            if (OnCheckInputSource != null)
                OnCheckInputSource(sender, e);
        }

        private void monitorCtrlUnit_OnSendAdaptiveSync(object sender, EventArgs e)
        {
            if (OnSendAdaptiveSync != null)
                OnSendAdaptiveSync(sender, e);
        }

        private void monitorCtrlUnit_OnCheckFreeSyncStatus(object sender, EventArgs e)
        {
            if (OnCheckFreeSycnStatus != null)
                OnCheckFreeSycnStatus(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteApplySettingDone(object sender, EventArgs e)
        {
            if (OnRemoteApplySettingDone != null)
                OnRemoteApplySettingDone(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteCheckInputSource(object sender, EventArgs e)
        {
            if (OnRemoteCheckInputSource != null)
                OnRemoteCheckInputSource(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteCheckMonitorStatus(object sender, EventArgs e)
        {
            if (OnRemoteCheckMonitorStatus != null)
                OnRemoteCheckMonitorStatus(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteSendAdaptiveSync(object sender, EventArgs e)
        {
            if (OnRemoteSendAdaptiveSync != null)
                OnRemoteSendAdaptiveSync(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteCheckFreeSyncStatus(object sender, EventArgs e)
        {
            if (OnRemoteCheckFreeSyncStatus != null)
                OnRemoteCheckFreeSyncStatus(sender, e);
        }

        private void monitorCtrlUnit_OnRemote(int Cmd, int value)
        {
            if (OnRemote != null)
                OnRemote(Cmd, value);
        }

        private void monitorCtrlUnit_OnCommandSent(object sender, EventArgs e)
        {
            if (OnCommandSent != null)
                OnCommandSent(sender, e);
        }

        private void monitorCtrlUnit_OnAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            if (OnAfterCheckingCommandSetting != null)
                OnAfterCheckingCommandSetting(sender, e);
        }

        private void monitorCtrlUnit_OnAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            if (OnAfterCheckingProfileSetting != null)
                OnAfterCheckingProfileSetting(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteAfterCheckingCommandSetting(object sender, EventArgs e)
        {
            if (OnRemoteAfterCheckingCommandSetting != null)
                OnRemoteAfterCheckingCommandSetting(sender, e);
        }

        private void monitorCtrlUnit_OnRemoteAfterCheckingProfileSetting(object sender, EventArgs e)
        {
            if (OnRemoteAfterCheckingProfileSetting != null)
                OnRemoteAfterCheckingProfileSetting(sender, e);
        }

        private void monitorCtrlUnit_OnCheckAudioDipslayStatus(object sender, EventArgs e)
        {
            AudioAndDisplayEnable();
        }

        private void monitorCtrlUnit_OnDisplayFrequencyChange(object sender, EventArgs e)
        {
            if (OnDisplayFrequencyChange != null)
                OnDisplayFrequencyChange(sender, e);
        }

        /// <summary>
        /// The monitor's values were written into the current profile: the bindings read it again.
        /// </summary>
        private void pConvert_OnConvertDone(object sender, EventArgs e)
        {
            if (pConvert.GetSourceProfile() == CurProfile)
                OnPropertyChanged("CurProfile");
        }
        #endregion
    }
}
