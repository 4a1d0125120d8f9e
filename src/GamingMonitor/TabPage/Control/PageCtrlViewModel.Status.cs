/*
 * Handles adaptive-sync toggling, per-model replay of FreeSync-related status, remote messaging,
 * profile cleanup, PIP/PBP state and on-screen icon positions for the monitor page. Most methods
 * pick a branch from the model returned by GetCurentModel, and often also from the UART version
 * given by deviceCoordinator. They then either pass profile values to UpdateBehavior or pack
 * BaseCmd entries into a CMDs batch, which monitorCtrlUnit.SendCMD sends to the index from
 * GetMonitorIndex. CurProfile is the shared state that these methods read and sometimes change.
 * For icons, UpdateIconPos seeds the current and Pre* positions, OnSetIconPosX/Y move and clamp
 * the current ones, and SendPositionCMD or BuildPositionCMD copy them into Pre* and build the
 * commands.
 */
using GamingMonitor.Monitor.IconOnScreen;
using static GamingMonitor.Monitor.Remote.Package;
using static GamingMonitor.Monitor.Remote.Unit;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GamingMonitor.TabPage.Control
{
    public partial class PageCtrlViewModel : INotifyPropertyChanged
    {
        //adaptiveSync control send
        public bool CheckSendingAdaptiveSync()
        {
            // Each branch adds exactly one Gaming_AdaptiveSync entry to this batch before sending.
            CMDs result = new CMDs();
            // The value sent is the opposite of the profile's current AdaptiveSync value: a value
            // of 1 sends 0, and any other value (0, -1, 2) sends 1. The profile's AdaptiveSync
            // itself is not updated here.
            switch (GetCurentModel())
            {
                // For these four models the command carries a DelayTime of 2000, which the other
                // branches leave unset.
                case ModelType.G2421HE:
                case ModelType.G27CQ4:
                case ModelType.G2722QX:
                case ModelType.G2722HSX:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0, DelayTime = 2000 });
                    }
                    else
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1, DelayTime = 2000 });
                    }
                    // After this send, break leads to the final return true, so these models
                    // always report success.
                    monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                    break;
                // For this group, switching adaptive sync on also marks LatencyFree as enabled
                // with value 1 in the local profile.
                case ModelType.G2401A:
                case ModelType.G2701Q0H1:
                case ModelType.G24F2:
                case ModelType.G243F:
                case ModelType.G253FH:
                case ModelType.G253FHX:
                case ModelType.G253FTX:
                case ModelType.G253FWH:
                case ModelType.G253FX:
                case ModelType.G253FZW:
                case ModelType.G253FZX:
                case ModelType.G274FH:
                case ModelType.G274FS:
                case ModelType.G274FW:
                case ModelType.G254FH:
                case ModelType.G273FH:
                case ModelType.G274FX:
                case ModelType.G224FH:
                case ModelType.G224FW:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0 });
                    }
                    else
                    {
                        // Only the profile entry changes here. No LatencyFree command joins the
                        // batch, so the monitor receives only the AdaptiveSync command.
                        CurProfile.Gaming.LatencyFree.Enabled = true;
                        CurProfile.Gaming.LatencyFree.CmdValue = 1;
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1 });
                    }
                    monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                    break;
                // Any model not listed above lands here, and its result depends on the firmware's
                // UART version.
                default:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0 });
                    }
                    else
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1 });
                    }
                    // Below UART version 19, the command is sent only while InputSource has value
                    // 2. For example, version 18 with InputSource 1 returns false and sends
                    // nothing, while version 19 or higher always sends and returns true.
                    if (deviceCoordinator.GetUARTVersion() < 19)
                    {
                        if (CurProfile.Global.InputSource.CmdValue == 2)
                        {
                            monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                    }
                    return true;
            }

            // Reached only by the first two model groups after their break, since the default
            // branch returns on every path.
            return true;
        }

        //adaptiveSync control send
        public bool CheckRemoteSendingAdaptiveSync()
        {
            // Uses the same model groups, inverted value, delay and UART-19 input-source rule as
            // CheckSendingAdaptiveSync. Both send through SendCMD, so a change to either one's
            // branches must be matched in the other to keep them in step.
            CMDs result = new CMDs();
            switch (GetCurentModel())
            {
                case ModelType.G2421HE:
                case ModelType.G27CQ4:
                case ModelType.G2722QX:
                case ModelType.G2722HSX:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0, DelayTime = 2000 });
                    }
                    else
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1, DelayTime = 2000 });
                    }
                    monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                    break;
                case ModelType.G2401A:
                case ModelType.G2701Q0H1:
                case ModelType.G24F2:
                case ModelType.G243F:
                case ModelType.G253FH:
                case ModelType.G253FHX:
                case ModelType.G253FTX:
                case ModelType.G253FWH:
                case ModelType.G253FX:
                case ModelType.G253FZW:
                case ModelType.G253FZX:
                case ModelType.G274FH:
                case ModelType.G274FS:
                case ModelType.G274FW:
                case ModelType.G254FH:
                case ModelType.G273FH:
                case ModelType.G274FX:
                case ModelType.G224FH:
                case ModelType.G224FW:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0 });
                    }
                    else
                    {
                        // As in the local version, enabling here also sets LatencyFree to enabled
                        // with value 1 in the profile only.
                        CurProfile.Gaming.LatencyFree.Enabled = true;
                        CurProfile.Gaming.LatencyFree.CmdValue = 1;
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1 });
                    }
                    monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                    break;
                default:
                    if (CurProfile.Gaming.AdaptiveSync.CmdValue == 1)//AdaptiveSync enable
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 0 });
                    }
                    else
                    {
                        result.SetCMDs(new BaseCmd { CmdType = CommandType.Gaming_AdaptiveSync, CmdValue = 1 });
                    }
                    // A false result means nothing was sent, because the input-source check failed
                    // on older firmware.
                    if (deviceCoordinator.GetUARTVersion() < 19)
                    {
                        if (CurProfile.Global.InputSource.CmdValue == 2)
                        {
                            monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
                        return true;
                    }
            }

            // Only the first two model groups reach this line; the default branch returns from
            // both of its paths.
            return true;
        }

        /// <summary>
        /// Applies a requested change through UpdateBehavior and reports whether it was accepted.
        /// This model list is not the same as the ones in the two sending methods: it adds G27CQ4
        /// and keeps G2722QX, G2722HSX and G224FW, but leaves out G2421HE and G224FH, so those two
        /// fall to the default branch.
        /// </summary>
        public bool CheckFreeSyncEnabled(CommandType type, int value)
        {
            switch (GetCurentModel())
            {
                case ModelType.G27CQ4:
                case ModelType.G2401A:
                case ModelType.G2701Q0H1:
                case ModelType.G24F2:
                case ModelType.G243F:
                case ModelType.G253FH:
                case ModelType.G253FHX:
                case ModelType.G253FTX:
                case ModelType.G253FWH:
                case ModelType.G253FX:
                case ModelType.G253FZW:
                case ModelType.G253FZX:
                case ModelType.G2722QX:
                case ModelType.G274FH:
                case ModelType.G274FS:
                case ModelType.G274FW:
                case ModelType.G254FH:
                case ModelType.G273FH:
                case ModelType.G274FX:
                case ModelType.G2722HSX:
                case ModelType.G224FW:
                    UpdateBehavior(type, value);
                    return true;
                default:
                    // For unlisted models with UART version 17 or higher, every command type is
                    // accepted.
                    if (deviceCoordinator.GetUARTVersion() >= 17)
                    {
                        UpdateBehavior(type, value);
                        return true;
                    }
                    else
                    {
                        // Below version 17, only Gaming_AdaptiveSync is applied. For example,
                        // version 16 with any other type returns false, and UpdateBehavior is
                        // never called.
                        if (type == CommandType.Gaming_AdaptiveSync)
                        {
                            UpdateBehavior(type, value);
                            return true;
                        }
                        return false;
                    }
            }
        }
        /// <summary>
        /// Replays the profile's current values through UpdateBehavior, using a fixed per-model set
        /// of settings. Each call passes a command type together with a profile value.
        /// </summary>
        public void SyncFreeSyncStatus()
        {
            switch (GetCurentModel())
            {
                case ModelType.G27CQ4:
                    {
                        // G27CQ4 passes the FreeSyncStatus value itself, and the set also covers
                        // HDR, refresh rate, anti-blur, HDCR, LatencyFree, screen size and PIP/PBP
                        // off.
                        UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.FreeSyncStatus.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                        UpdateBehavior(CurProfile.Gaming.LatencyFree.CmdType, CurProfile.Gaming.LatencyFree.CmdValue);
                        UpdateBehavior(CurProfile.Image.ScreenSize.CmdType, CurProfile.Image.ScreenSize.CmdValue);
                        UpdateBehavior(CurProfile.PIPPBP.PIPPBPOff.CmdType, CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                    }
                    break;
                case ModelType.G2401A:
                    {
                        UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                        // The FreeSyncStatus command type is paired with the AdaptiveSync value
                        // here rather than the FreeSyncStatus value. The G24F2 group and G2701Q0H1
                        // do the same.
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                        UpdateBehavior(CurProfile.Gaming.LatencyFree.CmdType, CurProfile.Gaming.LatencyFree.CmdValue);
                        UpdateBehavior(CurProfile.Image.ScreenSize.CmdType, CurProfile.Image.ScreenSize.CmdValue);
                        UpdateBehavior(CurProfile.PIPPBP.PIPPBPOff.CmdType, CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                    }
                    break;
                // G2401M replays only HDR, PIP/PBP off, screen size and HDCR. It passes nothing
                // for FreeSync, refresh rate or LatencyFree.
                case ModelType.G2401M:
                    {
                        UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                        UpdateBehavior(CurProfile.PIPPBP.PIPPBPOff.CmdType, CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                        UpdateBehavior(CurProfile.Image.ScreenSize.CmdType, CurProfile.Image.ScreenSize.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                    }
                    break;
                // G2421HE replays the FreeSyncStatus value and everything in the G27CQ4 set except
                // HDR.
                case ModelType.G2421HE:
                    {
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.FreeSyncStatus.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                        UpdateBehavior(CurProfile.Gaming.LatencyFree.CmdType, CurProfile.Gaming.LatencyFree.CmdValue);
                        UpdateBehavior(CurProfile.Image.ScreenSize.CmdType, CurProfile.Image.ScreenSize.CmdValue);
                        UpdateBehavior(CurProfile.PIPPBP.PIPPBPOff.CmdType, CurProfile.PIPPBP.PIPPBPOff.CmdValue);
                    }
                    break;
                // This group stops after HDCR, so LatencyFree, screen size and PIP/PBP off are not
                // replayed for it.
                case ModelType.G24F2:
                case ModelType.G243F:
                case ModelType.G253FH:
                case ModelType.G253FHX:
                case ModelType.G253FTX:
                case ModelType.G253FWH:
                case ModelType.G253FX:
                case ModelType.G253FZW:
                case ModelType.G253FZX:
                case ModelType.G274FH:
                case ModelType.G274FS:
                case ModelType.G274FW:
                case ModelType.G254FH:
                case ModelType.G273FH:
                case ModelType.G274FX:
                case ModelType.G224FH:
                case ModelType.G224FW:
                    {
                        UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                    }
                    break;
                // G2701Q0H1 follows the G24F2 group and adds ECOFriendly from the global settings.
                case ModelType.G2701Q0H1:
                    {
                        UpdateBehavior(CurProfile.HDRStatus.CmdType, CurProfile.HDRStatus.CmdValue);
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                        UpdateBehavior(CurProfile.Global.ECOFriendly.CmdType, CurProfile.Global.ECOFriendly.CmdValue);
                    }
                    break;
                // These two models replay neither HDR, screen size nor PIP/PBP, which fits
                // ClearHDRStatus and CheckProfileData zeroing HDRStatus for them.
                case ModelType.G2722QX:
                case ModelType.G2722HSX:
                    {
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.FreeSyncStatus.CmdValue);
                        UpdateBehavior(CurProfile.RefreshRateHz.CmdType, CurProfile.RefreshRateHz.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.ImageAntiBlur.CmdType, CurProfile.Perfessional.ImageAntiBlur.CmdValue);
                        UpdateBehavior(CurProfile.Perfessional.HDCR.CmdType, CurProfile.Perfessional.HDCR.CmdValue);
                        UpdateBehavior(CurProfile.Gaming.LatencyFree.CmdType, CurProfile.Gaming.LatencyFree.CmdValue);
                    }
                    break;
                // Unlisted models replay InputSource first and then one sync setting. On UART 17
                // and above that setting is FreeSyncStatus, and below 17 it is AdaptiveSync, the
                // same threshold CheckFreeSyncEnabled uses.
                default:
                    if (deviceCoordinator.GetUARTVersion() >= 17)
                    {
                        UpdateBehavior(CurProfile.Global.InputSource.CmdType, CurProfile.Global.InputSource.CmdValue);
                        UpdateBehavior(CurProfile.FreeSyncStatus.CmdType, CurProfile.FreeSyncStatus.CmdValue);
                    }
                    else
                    {
                        UpdateBehavior(CurProfile.Global.InputSource.CmdType, CurProfile.Global.InputSource.CmdValue);
                        UpdateBehavior(CurProfile.Gaming.AdaptiveSync.CmdType, CurProfile.Gaming.AdaptiveSync.CmdValue);
                    };
                    break;
            }
        }

        /// <summary>
        /// Forwards a message for the given connection type straight to monitorCtrlUnit without
        /// changing it.
        /// </summary>
        public void SendMessageToClient(ConnectType connectType, CommandType commandType, string commandValue)
        {
            monitorCtrlUnit.SendMessageToClient(connectType, commandType, commandValue);
        }

        public void ChangeRemoteCheckStatus(RemoteStatus status)
        {
            monitorCtrlUnit.ChangeRemoteCheckStatus(status);
        }

        /// <summary>
        /// Updates the remote check status before sending the message, so the status change comes
        /// first.
        /// </summary>
        public void SendStatusMessageToClient(RemoteStatus status, ConnectType connectType, CommandType commandType, string commandValue)
        {
            monitorCtrlUnit.ChangeRemoteCheckStatus(status);
            monitorCtrlUnit.SendMessageToClient(connectType, commandType, commandValue);
        }
        /// <summary>
        /// Stores the refresh rate on monitorCtrlUnit; GetRefreshRateValue reads it back from the
        /// same place.
        /// </summary>
        public void SetRefreshRateValue(int value)
        {
            monitorCtrlUnit.SetRefreshRateValue(value);
        }

        public int GetRefreshRateValue()
        {
            return monitorCtrlUnit.GetRefreshRateValue();
        }
        /// <summary>
        /// Reduces any value to an on/off crosshair flag: 0 stays 0, and anything else (such as 5
        /// or -1) becomes 1. Only the profile changes; no command is sent.
        /// </summary>
        public void SetScreenAssistanceStatus(int value)
        {
            if (value != 0){
                CurProfile.Gaming.CrosshairEnable.CmdValue = 1;
            }else{
                CurProfile.Gaming.CrosshairEnable.CmdValue = 0;
            }
        }
        /// <summary>
        /// Acts only while the crosshair is on. It sets the flag to 0 and sends that single entry
        /// through SendRemoteCMD rather than SendCMD. If the flag is already 0, nothing is sent.
        /// </summary>
        public void RemoteStopCrosshair()
        {
            if (CurProfile.Gaming.CrosshairEnable.CmdValue != 0)
            {
                CurProfile.Gaming.CrosshairEnable.CmdValue = 0;
                CMDs result = new CMDs();
                result.SetCMDs(CurProfile.Gaming.CrosshairEnable);
                monitorCtrlUnit.SendRemoteCMD(result, monitorCtrlUnit.GetMonitorIndex());
            }
        }
        public bool EnableOSDBehavior_FW17()
        {
            // Reads the UART version from monitorCtrlUnit, whereas the rest of this code asks
            // deviceCoordinator. The result is true exactly at version 17 or higher.
            if (monitorCtrlUnit.GetUARTVersion() >= 17)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Changes the given profile only for G2722QX and G2722HSX. It zeroes HDRStatus and marks
        /// every command returned by BuildAllCMD for the model and UART version as visible. Other
        /// models are left unchanged.
        /// </summary>
        public void ClearHDRStatus(ProfileInfo profile)
        {
            ModelType type = GetCurentModel();
            switch (type)
            {
                case ModelType.G2722QX:
                case ModelType.G2722HSX:
                    profile.HDRStatus.CmdValue = 0;
                    foreach (var item in profile.BuildAllCMD(type, deviceCoordinator.GetUARTVersion()))
                        item.Visible = true;
                    break;
                default:
                    break;
            }
        }
        public void CheckProfileData(ProfileInfo profile)
        {
            // The model comes from deviceCoordinator.GetCurrentModel with a cast to ModelType, not
            // from GetCurentModel as in ClearHDRStatus.
            ModelType type = (ModelType)deviceCoordinator.GetCurrentModel();
            switch (type)
            {
                case ModelType.G2722QX:
                case ModelType.G2722HSX:
                    profile.HDRStatus.CmdValue = 0;
                    break;
                default:
                    break;
            }
            // For every model, each get-command is made visible and enabled, and a negative value
            // is clamped to 0. For example, -1 becomes 0, while 3 stays 3.
            foreach (var item in profile.BuildGetCommand(type, deviceCoordinator.GetUARTVersion()))
            {
                item.Visible = true;
                item.Enabled = true;
                if (item.CmdValue < 0)
                    item.CmdValue = 0;
            }
        }
        /// <summary>
        /// Works on CurProfile instead of a passed profile. It only clamps negative values to 0 and
        /// leaves Visible and Enabled unchanged.
        /// </summary>
        public void CheckProfileData()
        {
            foreach (var item in CurProfile.BuildGetCommand((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()))
            {
                if (item.CmdValue < 0)
                    item.CmdValue = 0;
            }

            // After clamping, G2401M also has its ResponseTime entry enabled; other models get no
            // extra change.
            ModelType curModel = GetCurentModel();
            switch (curModel)
            {
                case ModelType.G2401M:
                    CurProfile.Gaming.ResponseTime.Enabled = true;
                    break;
                default:
                    break;
            }
        }
        public void SetHDRVisible(bool enable)
        {
            HDRVisible = enable;
        }
        public void SetStandardBtnHeight(int value)
        {
            StandardBtnHeight = value;
        }

        /// <summary>
        /// Pushes the profile's PIP/PBP block and current input source to monitorCtrlUnit.
        /// GetPIPPBPStatus reads the state in the other direction.
        /// </summary>
        public void SyncPIPPBPStatus()
        {
            monitorCtrlUnit.SetPIPPBP(CurProfile.PIPPBP, CurProfile.Global.InputSource.CmdValue);
        }

        /// <summary>
        /// Copies only the CmdValue of the off flag and each source field from monitorCtrlUnit into
        /// the profile, keeping the profile's own entry objects. GetPIPPBP is called again for each
        /// field rather than once.
        /// </summary>
        public void GetPIPPBPStatus()
        {
            CurProfile.PIPPBP.PIPPBPOff.CmdValue = monitorCtrlUnit.GetPIPPBP().PIPPBPOff.CmdValue;
            CurProfile.PIPPBP.PIPSource.CmdValue = monitorCtrlUnit.GetPIPPBP().PIPSource.CmdValue;
            CurProfile.PIPPBP.PBPSource.CmdValue = monitorCtrlUnit.GetPIPPBP().PBPSource.CmdValue;
            CurProfile.PIPPBP.P1Source.CmdValue  = monitorCtrlUnit.GetPIPPBP().P1Source.CmdValue;
            CurProfile.PIPPBP.P2Source.CmdValue  = monitorCtrlUnit.GetPIPPBP().P2Source.CmdValue;
            CurProfile.PIPPBP.P3Source.CmdValue  = monitorCtrlUnit.GetPIPPBP().P3Source.CmdValue;
            CurProfile.PIPPBP.P4Source.CmdValue  = monitorCtrlUnit.GetPIPPBP().P4Source.CmdValue;
            
            // The input source is read last, from a separate status call on monitorCtrlUnit.
            CurProfile.Global.InputSource.CmdValue = monitorCtrlUnit.GetInputSourceStatus();
        }
        public bool GetSending()
        {  
            return monitorCtrlUnit.GetSending();
        }

        /// <summary>
        /// Passes the icon-position table, keyed by string, to monitorCtrlUnit. OnSaveIconPos
        /// returns the table held there.
        /// </summary>
        public void OnLoadIconPos(Dictionary<string, List<IconPosition>> datas)
        {
            monitorCtrlUnit.LoadModelIconPosData(datas);
        }
        public Dictionary<string, List<IconPosition>> OnSaveIconPos()
        {
            return monitorCtrlUnit.GetModeIconPosDatas();
        }

        /// <summary>
        /// Loads the saved X/Y position of each of the three icons for the current profile from
        /// monitorCtrlUnit.
        /// </summary>
        public void UpdateIconPos()
        {
            ScreenAssistancePosX = monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.ScreenAssistance);
            ScreenAssistancePosY = monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.ScreenAssistance);
            AlarmClockPosX = monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.AlarmClock);
            AlarmClockPosY = monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.AlarmClock);            
            RefreshRatePosX = monitorCtrlUnit.GetIconPosX(CurProfile, CommandType.RefreshRate);
            RefreshRatePosY = monitorCtrlUnit.GetIconPosY(CurProfile, CommandType.RefreshRate);
           
            // The Pre* copies start equal to the loaded positions. They are later refreshed only
            // when a position is committed by SendPositionCMD or BuildPositionCMD.
            PreScreenAssistancePosX = ScreenAssistancePosX;
            PreScreenAssistancePosY = ScreenAssistancePosY;
            PreAlarmClockPosX = AlarmClockPosX;
            PreAlarmClockPosY = AlarmClockPosY;
            PreRefreshRatePosX = RefreshRatePosX;
            PreRefreshRatePosY = RefreshRatePosY;
        }
        /// <summary>
        /// Adds _value as an offset to the X position of the icon chosen by IconPosType(type), then
        /// clamps it to the range 0 to that icon's maximum. For example, X 5 with offset -8 gives
        /// -3, which clamps to 0. Nothing is sent, and the Pre* values stay unchanged.
        /// </summary>
        public void OnSetIconPosX(int _value,CommandType type)
        {
            switch (IconPosType(type))
            {
                case CommandType.ScreenAssistance:
                    ScreenAssistancePosX += _value;
                    if (ScreenAssistancePosX < 0)
                        ScreenAssistancePosX = 0;
                    else if (ScreenAssistancePosX > ScreenAssistancePosXMax)
                        ScreenAssistancePosX = ScreenAssistancePosXMax;
                    break;
                case CommandType.AlarmClock:
                    AlarmClockPosX += _value;
                    if (AlarmClockPosX < 0)
                        AlarmClockPosX = 0;
                    else if (AlarmClockPosX > AlarmClockPosXMax)
                        AlarmClockPosX = AlarmClockPosXMax;
                    break;
                case CommandType.RefreshRate:
                    RefreshRatePosX += _value;
                    if (RefreshRatePosX < 0)
                        RefreshRatePosX = 0;
                    // RefreshRate uses two separate checks instead of else-if. When the maximum is
                    // not negative, the result is the same as for the other icons.
                    if (RefreshRatePosX > RefreshRatePosXMax)
                        RefreshRatePosX = RefreshRatePosXMax;
                    break;
                // This type, and any other value IconPosType returns, leaves every position
                // unchanged.
                case CommandType.Gaming_RefreshRateOnScreen_Switch:
                    break;
            }
        }
        /// <summary>
        /// Mirrors OnSetIconPosX for the Y axis with the same rules: the offset is added, then the
        /// result is clamped to 0 and the icon's maximum.
        /// </summary>
        public void OnSetIconPosY(int _value, CommandType type)
        {
            switch (IconPosType(type))
            {
                case CommandType.ScreenAssistance:
                    ScreenAssistancePosY += _value;
                    if (ScreenAssistancePosY < 0)
                        ScreenAssistancePosY = 0;
                    else if (ScreenAssistancePosY > ScreenAssistancePosYMax)
                        ScreenAssistancePosY = ScreenAssistancePosYMax;
                    break;
                case CommandType.AlarmClock:
                    AlarmClockPosY += _value;
                    if (AlarmClockPosY < 0)
                        AlarmClockPosY = 0;
                    else if (AlarmClockPosY > AlarmClockPosYMax)
                        AlarmClockPosY = AlarmClockPosYMax;
                    break;
                case CommandType.RefreshRate:
                    RefreshRatePosY += _value;
                    if (RefreshRatePosY < 0)
                        RefreshRatePosY = 0;
                    if (RefreshRatePosY > RefreshRatePosYMax)
                        RefreshRatePosY = RefreshRatePosYMax;
                    break;
                case CommandType.Gaming_RefreshRateOnScreen_Switch:
                    break;
            }
        }
        /// <summary>
        /// Commits the chosen icon's current position into its Pre* fields, builds that icon's
        /// position commands from CurProfile and sends them at once. OnPositionSetting is set to
        /// true and is not reset here.
        /// </summary>
        public void SendPositionCMD(CommandType type)
        {
            CMDs result = new CMDs();

            // If IconPosType matches none of the three icons, this list stays empty, and an empty
            // batch is still passed to SendCMD.
            List<BaseCmd> cmds = new List<BaseCmd>();        
            OnPositionSetting = true;
            switch (IconPosType(type))
            {
                case CommandType.ScreenAssistance:
                    PreScreenAssistancePosX = ScreenAssistancePosX;
                    PreScreenAssistancePosY = ScreenAssistancePosY;
                    cmds.AddRange(CurProfile.BuildScreenAssistancePositionCMD(ScreenAssistancePosX, ScreenAssistancePosY));
                    break;
                case CommandType.RefreshRate:
                    PreRefreshRatePosX = RefreshRatePosX;
                    PreRefreshRatePosY = RefreshRatePosY;
                    cmds.AddRange(CurProfile.BuildRefreshRatePositionCMD(RefreshRatePosX, RefreshRatePosY));
                    break;
                case CommandType.AlarmClock:
                    PreAlarmClockPosX = AlarmClockPosX;
                    PreAlarmClockPosY = AlarmClockPosY;
                    cmds.AddRange(CurProfile.BuildAlarmClockPositionCMD(AlarmClockPosX, AlarmClockPosY));
                    break;
            }
            result.SetCMDs(cmds);
            monitorCtrlUnit.SendCMD(result, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Commits Pre* values and builds the same commands as SendPositionCMD, but returns them
        /// unsent and leaves OnPositionSetting untouched. The caller decides when to send.
        /// </summary>
        public List<BaseCmd> BuildPositionCMD(CommandType type)
        {
            List<BaseCmd> result = new List<BaseCmd>();
            switch (IconPosType(type))
            {
                case CommandType.ScreenAssistance:
                    PreScreenAssistancePosX = ScreenAssistancePosX;
                    PreScreenAssistancePosY = ScreenAssistancePosY;
                    result.AddRange(CurProfile.BuildScreenAssistancePositionCMD(ScreenAssistancePosX, ScreenAssistancePosY));
                    break;
                case CommandType.RefreshRate:
                    PreRefreshRatePosX = RefreshRatePosX;
                    PreRefreshRatePosY = RefreshRatePosY;
                    result.AddRange(CurProfile.BuildRefreshRatePositionCMD(RefreshRatePosX, RefreshRatePosY));
                    break;
                case CommandType.AlarmClock:
                    PreAlarmClockPosX = AlarmClockPosX;
                    PreAlarmClockPosY = AlarmClockPosY;
                    result.AddRange(CurProfile.BuildAlarmClockPositionCMD(AlarmClockPosX, AlarmClockPosY));
                    break;
            }
            // An unmatched type gives an empty list.
            return result;
        }
    }
}
