/*
 * Builds a batch of monitor status queries after a remote command and hands it to the control
 * unit. RemoteCheckFreeSyncStatus chooses which profile commands to read back from two inputs: the
 * current model type and the type of the first pending remote command. It collects those commands
 * in a list, wraps them in a CMDs object and passes that object, with the monitor index, to
 * monitorCtrlUnit.RemoteCheckMonitorStatus. Several queries are left out depending on that first
 * command, for example BFI, pivot or refresh-rate commands, and on the stored ImageAntiBlur and
 * LatencyFree values.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace GamingMonitor.TabPage.Control
{
    public partial class PageCtrlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Most branches call LINQ's First on RemoteCmds.GetCMDs(), which throws
        /// InvalidOperationException on an empty sequence, so RemoteCmds is expected to hold a
        /// pending command before this runs.
        /// </summary>
        public void RemoteCheckFreeSyncStatus()
        {
            CMDs cmds = new CMDs();
            // DelayTime is zeroed for the FreeSync and refresh-rate queries before any branch
            // runs, so the G35SXI branch, which does not reset it itself, still sends them with a
            // DelayTime of 0.
            CurProfile.FreeSyncStatus.DelayTime = 0;
            CurProfile.RefreshRateHz.DelayTime = 0;
            // Collects the queries for this model; the order of the Add calls is the order handed
            // to SetCMDs.
            List<BaseCmd> list = new List<BaseCmd>();
            // The model number from deviceCoordinator is cast to MonitorFactory.ModelType to pick
            // the query set; unlisted models fall to default, where the UART protocol version
            // decides.
            switch ((MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel())
            {
                // Shared query set for these models: HDR status, FreeSync status when allowed,
                // refresh rate, and screen size unless a pivot command is pending.
                case MonitorFactory.ModelType.MP27G15G:
                case MonitorFactory.ModelType.MP27G15GFP:
                case MonitorFactory.ModelType.OI27G2P:
                case MonitorFactory.ModelType.GM27G15G:
                case MonitorFactory.ModelType.MAG274QRF:
                case MonitorFactory.ModelType.MAG274QRFQDE:
                case MonitorFactory.ModelType.MAG276QR:
                case MonitorFactory.ModelType.MAG27CQXD:
                case MonitorFactory.ModelType.MAG274QSYD:
                case MonitorFactory.ModelType.G27H3A:
                case MonitorFactory.ModelType.G27H3D:
                case MonitorFactory.ModelType.G27H3T:
                case MonitorFactory.ModelType.MP321UPE:
                case MonitorFactory.ModelType.PSMP324R5:
                case MonitorFactory.ModelType.MAG322CQRV:
                case MonitorFactory.ModelType.OI32G4QP:
                case MonitorFactory.ModelType.PS324MP5:
                    CurProfile.FreeSyncStatus.DelayTime = 0;
                    CurProfile.RefreshRateHz.DelayTime = 0;
                    list.Add(CurProfile.HDRStatus);
                    // FreeSync status is not read at all when the first remote command is SetBFI.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI)
                    {
                        // Any other explicit command except SetImageAntiBlur reads FreeSync
                        // unconditionally; None and SetImageAntiBlur read it only while the stored
                        // ImageAntiBlur value is 0. Example: a None command with ImageAntiBlur at
                        // 1 matches none of the three arms, so FreeSync is skipped.
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                    }
                    // Refresh rate is read whatever the pending command is.
                    list.Add(CurProfile.RefreshRateHz);
                    // Screen size is not read back when the pending command is a pivot change.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        list.Add(CurProfile.Image.ScreenSize);
                    }
                    cmds.SetCMDs(list);
                    break;
                // Same as the shared group above, plus the ECO-friendly setting, which is left out
                // when the first command is Set144Hz.
                case MonitorFactory.ModelType.OI25G3:
                    CurProfile.FreeSyncStatus.DelayTime = 0;
                    CurProfile.RefreshRateHz.DelayTime = 0;
                    list.Add(CurProfile.HDRStatus);
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.Set144Hz)
                    {
                        list.Add(CurProfile.Global.ECOFriendly);
                    }
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI)
                    {
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                    }
                    list.Add(CurProfile.RefreshRateHz);
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        list.Add(CurProfile.Image.ScreenSize);
                    }
                    cmds.SetCMDs(list);
                    break;
                // Wider exclusions than the shared group. Refresh-rate and pivot commands also
                // suppress FreeSync. Screen size and PIP/PBP-off each follow their own command
                // list, and both use the same ImageAntiBlur gate for None and SetImageAntiBlur.
                case MonitorFactory.ModelType.MIC238F:
                    CurProfile.FreeSyncStatus.DelayTime = 0;
                    CurProfile.RefreshRateHz.DelayTime = 0;
                    list.Add(CurProfile.HDRStatus);
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                    }
                    list.Add(CurProfile.RefreshRateHz);
                    // Screen size is skipped for pivot, BFI, refresh-rate, Set240Hz and Set180Hz
                    // commands; otherwise the anti-blur gate applies. Example: Set180Hz skips it,
                    // while Set144Hz reads it because Set144Hz is neither None nor
                    // SetImageAntiBlur.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz && RemoteCmds.GetCMDs().First().CmdType != CommandType.Set240Hz && RemoteCmds.GetCMDs().First().CmdType != CommandType.Set180Hz)
                    {
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.Image.ScreenSize);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.Image.ScreenSize);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.Image.ScreenSize);
                        }
                    }
                    // PIP/PBP-off has a shorter exclusion list than screen size: Set180Hz and
                    // SetPivotPosition do not suppress it, so a pivot command still reads the
                    // PIP/PBP state.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.Set240Hz && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz)
                    {
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.PIPPBP.PIPPBPOff);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.PIPPBP.PIPPBPOff);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
                        {
                            list.Add(CurProfile.PIPPBP.PIPPBPOff);
                        }
                    }
                    cmds.SetCMDs(list);
                    break;
                // No anti-blur gate on this model: FreeSync is read unless the command is BFI,
                // refresh rate or pivot.
                case MonitorFactory.ModelType.GN27H2:
                    CurProfile.FreeSyncStatus.DelayTime = 0;
                    CurProfile.RefreshRateHz.DelayTime = 0;
                    list.Add(CurProfile.HDRStatus);
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        list.Add(CurProfile.FreeSyncStatus);
                    }
                    list.Add(CurProfile.RefreshRateHz);
                    // HDCR is read only for an explicit command other than PIP/PBP mode, BFI or
                    // image anti-blur; a None first command never queries it.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPIP_PBPMode && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                    {
                        list.Add(CurProfile.Perfessional.HDCR);
                    }
                    // Screen size is skipped for pivot, BFI and refresh-rate commands.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz)
                    {
                        list.Add(CurProfile.Image.ScreenSize);
                    }
                    // PIP/PBP-off is skipped only for BFI and refresh-rate commands, so a pivot
                    // command still reads it.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz)
                    {
                        list.Add(CurProfile.PIPPBP.PIPPBPOff);
                    }
                    cmds.SetCMDs(list);
                    break;
                // These two models skip the HDR query and add a stricter FreeSync gate that also
                // depends on the LatencyFree value.
                case MonitorFactory.ModelType.MP275C7D:
                case MonitorFactory.ModelType.OI27G5F:
                    CurProfile.FreeSyncStatus.DelayTime = 0;
                    CurProfile.RefreshRateHz.DelayTime = 0;
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetRefreshRateHz)
                    {
                        // For None or SetImageAntiBlur, FreeSync is read only when ImageAntiBlur
                        // is 0 and LatencyFree is 1. Example: ImageAntiBlur 0 with LatencyFree 0
                        // skips it, while any other explicit command reads it regardless of both
                        // values.
                        if (RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.None && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0 && CurProfile.Gaming.LatencyFree.CmdValue == 1)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        else if (RemoteCmds.GetCMDs().First().CmdType == CommandType.SetImageAntiBlur && CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0 && CurProfile.Gaming.LatencyFree.CmdValue == 1)
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                    }
                    list.Add(CurProfile.RefreshRateHz);
                    // Same HDCR rule as GN27H2: never read for a None command.
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPIP_PBPMode && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetBFI && RemoteCmds.GetCMDs().First().CmdType != CommandType.None && RemoteCmds.GetCMDs().First().CmdType != CommandType.SetImageAntiBlur)
                    {
                        list.Add(CurProfile.Perfessional.HDCR);
                    }
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        list.Add(CurProfile.Image.ScreenSize);
                    }
                    cmds.SetCMDs(list);
                    break;
                // Reads FreeSync, refresh rate and PIP/PBP-off with no condition; only screen size
                // depends on the pending command.
                case MonitorFactory.ModelType.G35SXI:
                    list.Add(CurProfile.FreeSyncStatus);
                    list.Add(CurProfile.RefreshRateHz);
                    if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                    {
                        list.Add(CurProfile.Image.ScreenSize);
                    }
                    list.Add(CurProfile.PIPPBP.PIPPBPOff);
                    cmds.SetCMDs(list);
                    break;
                default:
                    // Other models are split by UART protocol version: version 17 and later get a
                    // multi-query batch, earlier versions a single adaptive-sync query.
                    if (deviceCoordinator.GetUARTVersion() >= 17)
                    {
                        CurProfile.FreeSyncStatus.DelayTime = 0;
                        CurProfile.RefreshRateHz.DelayTime = 0;
                        list.Add(CurProfile.Global.InputSource);
                        // AG275UXF reads HDR status in place of FreeSync status; every other model
                        // on this path reads FreeSync.
                        if ((MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel() == MonitorFactory.ModelType.AG275UXF)
                        {
                            list.Add(CurProfile.HDRStatus);
                        }
                        else
                        {
                            list.Add(CurProfile.FreeSyncStatus);
                        }
                        list.Add(CurProfile.RefreshRateHz);
                        // Only the models listed here also read PIP/PBP-off and, unless a pivot
                        // command is pending, screen size; other models go straight to the game
                        // timer.
                        switch ((MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel())
                        {
                            case MonitorFactory.ModelType.MAG27CQDP:
                            case MonitorFactory.ModelType.OI27G4SP:
                            case MonitorFactory.ModelType.GM34WQ2:
                            case MonitorFactory.ModelType.MAG342CQ:
                            case MonitorFactory.ModelType.AG275UXF:
                            case MonitorFactory.ModelType.G35SXI:
                            case MonitorFactory.ModelType.MAG322CQRVQDE:
                                list.Add(CurProfile.PIPPBP.PIPPBPOff);
                                if (RemoteCmds.GetCMDs().First().CmdType != CommandType.SetPivotPosition)
                                {
                                    list.Add(CurProfile.Image.ScreenSize);
                                }
                                break;
                        }
                        // The game timer is appended last for every model on this path.
                        list.Add(CurProfile.Gaming.GameTimer);
                        cmds.SetCMDs(list);
                    }
                    else
                    {
                        // Below version 17 the batch is just the adaptive-sync command, and
                        // RemoteCmds is not consulted.
                        cmds.SetCMDs(CurProfile.Gaming.AdaptiveSync);
                    }
                    break;
            }
            // Sends whichever batch the branch filled to the monitor index the control unit
            // reports, so this call does not depend on which model matched.
            monitorCtrlUnit.RemoteCheckMonitorStatus(cmds, monitorCtrlUnit.GetMonitorIndex());
        }
    }
}
