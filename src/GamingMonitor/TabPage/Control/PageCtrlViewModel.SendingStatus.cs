/*
 * Reconciles a pending batch of monitor commands with the current profile before it is handed to
 * the monitor control unit. CheckSendingCmdStatus works on the local queue (CurCmds, preCMD) and
 * CheckRemoteSendingCmdStatus on the remote queue (RemoteCmds, preRemoteCMD). When the batch type
 * is Profile, each method first rebuilds it from position commands and the profile's special
 * commands. It then overwrites command values and Enabled flags from the profile's full command
 * set, following model-specific rules. Finally it passes the batch to the control unit and calls
 * UpdateBehavior for every command, returning true, or returns false when nothing is pending.
 */
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GamingMonitor.TabPage.Control
{
    public partial class PageCtrlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true after it has reconciled, dispatched and applied the local pending batch, or
        /// false when CurCmds is null, in which case nothing is sent or changed.
        /// </summary>
        public bool CheckSendingCmdStatus()
        {
            if (CurCmds != null)
            {
                // A Profile batch is replaced with a freshly built one, so the commands reconciled
                // below are the rebuilt profile commands rather than whatever was queued.
                if (CurCmdsType == ChangeCmdType.Profile)
                {
                    CMDs cmds = new CMDs();
                    List<BaseCmd> list = new List<BaseCmd>();

                    // The model is read once here and is used both to pick the position commands
                    // and to build the special commands.
                    var curModel = (ModelType)deviceCoordinator.GetCurrentModel();

                    // Models absent from this list get no position commands, and their rebuilt
                    // batch holds only the special commands.
                    switch (curModel)
                    {
                        case ModelType.KC2Z:
                        case ModelType.KC7:
                        case ModelType.KC8_UHD:
                        case ModelType.KC9_UHD:
                        case ModelType.KX2Z_QHD:
                        case ModelType.KX2S_UC:
                        case ModelType.KX2S:
                        case ModelType.KX2W_UC:
                        case ModelType.KX4S_CGP:
                        case ModelType.KX4S_SE_UC:
                        case ModelType.KC4SFM:
                        case ModelType.KC5SFM:
                        case ModelType.KC5SFM_4K:
                        case ModelType.KC5SFM_4K_B:
                        case ModelType.KC8_UHD_FFM:
                        case ModelType.KC9_UHD_FFM:
                        case ModelType.KX3SFC:
                        case ModelType.KX2:
                        case ModelType.KX2Z:
                        case ModelType.KX2C:
                        case ModelType.KC3Pro:
                        case ModelType.KX2S_SE:
                            // Both conditions must hold. For example, GameTimerEnabled 1 with
                            // location value 4 adds the GameTimer position commands, while
                            // GameTimerEnabled 1 with any other location value adds none.
                            if ((CurProfile.Gaming.GameTimerEnabled == 1) && (CurProfile.Gaming.GameTimerCounterLoc.CmdValue == 4))
                            {
                                list.AddRange(BuildPositionCMD(CommandType.GameTimer));
                            }
                            if ((CurProfile.Gaming.FPSCounter.CmdValue == 1) && (CurProfile.Gaming.FPSCounterLoc.CmdValue == 4))
                            {
                                list.AddRange(BuildPositionCMD(CommandType.FPS));
                            }
                            break;
                    }
                    // The special commands are appended after any position commands, so the order
                    // is game timer, then FPS, then special commands.
                    list.AddRange(CurProfile.BuildSpecialCMD(curModel, deviceCoordinator.GetUARTVersion()));
                    cmds.SetCMDs(list);
                    // The rebuilt batch goes through ChangeCMD, and the loops below read CurCmds
                    // after that call.
                    ChangeCMD(cmds, ChangeCmdType.Profile);
                }

                // The model is read again for reconciliation. A model in none of these cases skips
                // reconciliation and is sent with its commands' values unchanged.
                var specModel = (ModelType)deviceCoordinator.GetCurrentModel();
                switch (specModel)
                {
                    case ModelType.KC3Pro:
                    case ModelType.KX2S_SE:
                        {
                            // For each pending command, the profile's full command set is built
                            // again and filtered to entries of the same CmdType. Only the first
                            // match is used.
                            foreach (var data in CurCmds.GetCMDs())
                            {
                                var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                                // The Count check guards First(). A pending command with no
                                // matching profile entry keeps its own value and Enabled flag.
                                if ((cmd != null) && (cmd.Count() != 0))
                                {
                                    // Both value and Enabled are copied from the profile entry
                                    // without exception for these two models.
                                    data.CmdValue = cmd.First().CmdValue;
                                    data.Enabled = cmd.First().Enabled;
                                }
                            }
                        }
                        break;

                    case ModelType.KC2Z:
                        foreach (var data in CurCmds.GetCMDs())
                        {
                            var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                            if ((cmd != null) && (cmd.Count() != 0))
                            {
                                data.CmdValue = cmd.First().CmdValue;
                                data.Enabled = cmd.First().Enabled;
                            }
                            // This test looks only at the batch's first command and runs again on
                            // every iteration. If that command is BFI or NVIDIAG_Sync with value
                            // 1, the PIP/PBP audio and display switches and AudioEnable are turned
                            // off. Nothing here turns them back on.
                            if (CurCmds.GetCMDs().First().CmdType == CommandType.BFI || CurCmds.GetCMDs().First().CmdType == CommandType.NVIDIAG_Sync)
                            {
                                if (CurCmds.GetCMDs().First().CmdValue == 1)
                                {
                                    CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                    CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                    AudioEnable = false;
                                }
                            }
                        }
                        break;

                    // These models follow HDR-dependent rules in which some command types take
                    // their value from the previous batch (preCMD) rather than from the profile.
                    case ModelType.KC7:
                    case ModelType.KC8_UHD:
                    case ModelType.KC9_UHD:
                    case ModelType.KX2Z_QHD:
                    case ModelType.KX2S_UC:
                    case ModelType.KX2S:
                    case ModelType.KX2W_UC:
                    case ModelType.KX4S_CGP:
                    case ModelType.KX4S_SE_UC:
                    case ModelType.KC4SFM:
                    case ModelType.KC5SFM:
                    case ModelType.KC5SFM_4K:
                    case ModelType.KC5SFM_4K_B:
                    case ModelType.KC8_UHD_FFM:
                    case ModelType.KC9_UHD_FFM:
                    case ModelType.KX3SFC:
                    case ModelType.KX2:
                    case ModelType.KX2Z:
                    case ModelType.KX2C:
                        foreach (var data in CurCmds.GetCMDs())
                        {
                            var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                            
                            if ((cmd != null) && (cmd.Count() != 0))
                            {
                                // With HDRStatus at 1, the listed picture commands do not take the
                                // profile's value.
                                if (CurProfile.HDRStatus.CmdValue == 1)
                                {
                                    switch (cmd.First().CmdType)
                                    {
                                        // Picture_Boost is left exactly as queued in both HDR
                                        // branches, keeping its value and its Enabled flag.
                                        case CommandType.Picture_Boost:
                                            break;

                                        case CommandType.AMA_OD:
                                        case CommandType.DCR:
                                        case CommandType.HDR:
                                        case CommandType.UFO:
                                        case CommandType.OD:
                                        case CommandType.Color:
                                        case CommandType.GSync:
                                            // Only the first command of preCMD is compared. For
                                            // example, if the pending command is OD and preCMD
                                            // starts with OD, the value becomes preCMD's value. If
                                            // preCMD starts with DCR, the pending OD keeps its
                                            // queued value. Enabled still comes from the profile
                                            // either way.
                                            if (cmd.First().CmdType == preCMD.GetCMDs().First().CmdType)
                                            {
                                                data.CmdValue = preCMD.GetCMDs().First().CmdValue;
                                            }
                                            data.Enabled = cmd.First().Enabled;
                                            break;

                                        default:
                                            data.CmdValue = cmd.First().CmdValue;
                                            data.Enabled = cmd.First().Enabled;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (cmd.First().CmdType)
                                    {
                                        case CommandType.Picture_Boost:
                                            break;

                                        // AntiBlur keeps the previous batch's value only when
                                        // ImageAntiBlur is 1 and preCMD's first command is also
                                        // AntiBlur. Otherwise the profile value is taken.
                                        case CommandType.AntiBlur:
                                            if ((CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1) && cmd.First().CmdType == preCMD.GetCMDs().First().CmdType)
                                            {
                                                data.CmdValue = preCMD.GetCMDs().First().CmdValue;
                                            }
                                            else
                                            {
                                                data.CmdValue = cmd.First().CmdValue;
                                            }
                                            data.Enabled = cmd.First().Enabled;
                                            break;

                                        default:
                                            data.CmdValue = cmd.First().CmdValue;
                                            data.Enabled = cmd.First().Enabled;
                                            break;
                                    }
                                    
                                }
                            }
                        }
                        break;
                }

                // The reconciled batch is dispatched together with the current monitor index
                // before any UpdateBehavior call, so behaviour updates see the values that were
                // sent.
                monitorCtrlUnit.AfterCheckingSendCMD(CurCmds, monitorCtrlUnit.GetMonitorIndex());

                // UpdateBehavior receives each command's final type and value, including commands
                // that reconciliation left unchanged.
                foreach (BaseCmd cmd in CurCmds.GetCMDs())
                {
                    UpdateBehavior(cmd.CmdType, cmd.CmdValue);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remote counterpart of CheckSendingCmdStatus. It works on RemoteCmds and preRemoteCMD and,
        /// like it, returns false only when there is nothing pending.
        /// </summary>
        public bool CheckRemoteSendingCmdStatus()
        {
            if (RemoteCmds != null)
            {
                // The Profile rebuild mirrors the local path but goes through ChangeRemoteCMD, and
                // the model list here also includes KC2Z.
                if (RemoteCmdsType == ChangeCmdType.Profile)
                {
                    CMDs cmds = new CMDs();
                    List<BaseCmd> list = new List<BaseCmd>();

                    var curModel = (ModelType)deviceCoordinator.GetCurrentModel();
                    switch (curModel)
                    {
                        case ModelType.KC2Z:
                        case ModelType.KC7:
                        case ModelType.KC8_UHD:
                        case ModelType.KC9_UHD:
                        case ModelType.KX2Z_QHD:
                        case ModelType.KX2S_UC:
                        case ModelType.KX2S:
                        case ModelType.KX2W_UC:
                        case ModelType.KX4S_CGP:
                        case ModelType.KX4S_SE_UC:
                        case ModelType.KC4SFM:
                        case ModelType.KC5SFM:
                        case ModelType.KC5SFM_4K:
                        case ModelType.KC5SFM_4K_B:
                        case ModelType.KC8_UHD_FFM:
                        case ModelType.KC9_UHD_FFM:
                        case ModelType.KX3SFC:
                        case ModelType.KX2:
                        case ModelType.KX2Z:
                        case ModelType.KX2C:
                        case ModelType.KC3Pro:
                        case ModelType.KX2S_SE:
                            if ((CurProfile.Gaming.GameTimerEnabled == 1) && (CurProfile.Gaming.GameTimerCounterLoc.CmdValue == 4))
                            {
                                list.AddRange(BuildPositionCMD(CommandType.GameTimer));
                            }
                            if ((CurProfile.Gaming.FPSCounter.CmdValue == 1) && (CurProfile.Gaming.FPSCounterLoc.CmdValue == 4))
                            {
                                list.AddRange(BuildPositionCMD(CommandType.FPS));
                            }
                            break;
                    }
                    // The special commands follow any position commands in the rebuilt remote
                    // batch, as on the local path.
                    list.AddRange(CurProfile.BuildSpecialCMD(curModel, deviceCoordinator.GetUARTVersion()));
                    cmds.SetCMDs(list);
                    ChangeRemoteCMD(cmds, ChangeCmdType.Profile);
                }

                // Unlike the local path, the remote rules overwrite a command only when the
                // profile's matching entry is disabled. A command whose profile entry is enabled
                // keeps the value that came with the remote batch.
                var specModel = (ModelType)deviceCoordinator.GetCurrentModel();
                switch (specModel)
                {
                    case ModelType.KC3Pro:
                    case ModelType.KX2S_SE:
                        {
                            foreach (var data in RemoteCmds.GetCMDs())
                            {
                                var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                                if ((cmd != null) && (cmd.Count() != 0))
                                {
                                    // For example, a remote command whose profile entry has
                                    // Enabled false gets the profile's value and becomes disabled.
                                    // If the profile entry is enabled, the remote value is kept.
                                    if (!cmd.First().Enabled)
                                    {
                                        data.CmdValue = cmd.First().CmdValue;
                                        data.Enabled = cmd.First().Enabled;
                                    }
                                }
                            }
                        }
                        break;

                    case ModelType.KC2Z:
                        foreach (var data in RemoteCmds.GetCMDs())
                        {
                            var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                            if ((cmd != null) && (cmd.Count() != 0))
                            {
                                if (!cmd.First().Enabled)
                                {
                                    data.CmdValue = cmd.First().CmdValue;
                                    data.Enabled = cmd.First().Enabled;
                                }
                            }
                            // As on the local path, the PIP/PBP switches and AudioEnable are
                            // turned off when the first remote command is BFI or NVIDIAG_Sync with
                            // value 1. This happens whether or not any profile entry matched.
                            if (RemoteCmds.GetCMDs().First().CmdType == CommandType.BFI || RemoteCmds.GetCMDs().First().CmdType == CommandType.NVIDIAG_Sync)
                            {
                                if (RemoteCmds.GetCMDs().First().CmdValue == 1)
                                {
                                    CurProfile.PIPPBP.AudioSwitch.Enabled = false;
                                    CurProfile.PIPPBP.DisplaySwitch.Enabled = false;
                                    AudioEnable = false;
                                }
                            }
                        }
                        break;

                    case ModelType.KC7:
                    case ModelType.KC8_UHD:
                    case ModelType.KC9_UHD:
                    case ModelType.KX2Z_QHD:
                    case ModelType.KX2S_UC:
                    case ModelType.KX2S:
                    case ModelType.KX2W_UC:
                    case ModelType.KX4S_CGP:
                    case ModelType.KX4S_SE_UC:
                    case ModelType.KC4SFM:
                    case ModelType.KC5SFM:
                    case ModelType.KC5SFM_4K:
                    case ModelType.KC5SFM_4K_B:
                    case ModelType.KC8_UHD_FFM:
                    case ModelType.KC9_UHD_FFM:
                    case ModelType.KX3SFC:
                    case ModelType.KX2:
                    case ModelType.KX2Z:
                    case ModelType.KX2C:
                        foreach (var data in RemoteCmds.GetCMDs())
                        {
                            var cmd = CurProfile.BuildAllCMD((ModelType)deviceCoordinator.GetCurrentModel(), deviceCoordinator.GetUARTVersion()).Where(c => (c.CmdType == data.CmdType));
                            if ((cmd != null) && (cmd.Count() != 0))
                            {
                                // The HDR and AntiBlur rules below apply only to commands whose
                                // profile entry is disabled, so an enabled AntiBlur or GSync
                                // command passes through untouched.
                                if (!cmd.First().Enabled)
                                {
                                    if (CurProfile.HDRStatus.CmdValue == 1)
                                    {
                                        switch (cmd.First().CmdType)
                                        {
                                            case CommandType.Picture_Boost:
                                                break;

                                            case CommandType.AMA_OD:
                                            case CommandType.DCR:
                                            case CommandType.HDR:
                                            case CommandType.UFO:
                                            case CommandType.OD:
                                            case CommandType.Color:
                                            case CommandType.GSync:
                                                // The previous value comes from preRemoteCMD, not
                                                // preCMD, so the remote history is kept separate
                                                // from the local one.
                                                if (cmd.First().CmdType == preRemoteCMD.GetCMDs().First().CmdType)
                                                {
                                                    data.CmdValue = preRemoteCMD.GetCMDs().First().CmdValue;
                                                }
                                                data.Enabled = cmd.First().Enabled;
                                                break;

                                            default:
                                                data.CmdValue = cmd.First().CmdValue;
                                                data.Enabled = cmd.First().Enabled;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (cmd.First().CmdType)
                                        {
                                            case CommandType.Picture_Boost:
                                                break;

                                            case CommandType.AntiBlur:
                                                // AntiBlur takes preRemoteCMD's first value only
                                                // when ImageAntiBlur is 1 and the types match.
                                                // Otherwise it takes the profile value.
                                                if ((CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1) && (cmd.First().CmdType == preRemoteCMD.GetCMDs().First().CmdType))
                                                {
                                                    data.CmdValue = preRemoteCMD.GetCMDs().First().CmdValue;
                                                }
                                                else
                                                {
                                                    data.CmdValue = cmd.First().CmdValue;
                                                }
                                                data.Enabled = cmd.First().Enabled;
                                                break;

                                            default:
                                                data.CmdValue = cmd.First().CmdValue;
                                                data.Enabled = cmd.First().Enabled;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
                // The remote batch is dispatched through RemoteAfterCheckingSendCMD with the
                // current monitor index, and only after that do the behaviour updates run.
                monitorCtrlUnit.RemoteAfterCheckingSendCMD(RemoteCmds, monitorCtrlUnit.GetMonitorIndex());

                // Behaviour is updated from the remote batch's final values, the same way as on
                // the local path.
                foreach (BaseCmd cmd in RemoteCmds.GetCMDs())
                {
                    UpdateBehavior(cmd.CmdType, cmd.CmdValue);
                }
                return true;
            }
            return false;
        }
    }
}
