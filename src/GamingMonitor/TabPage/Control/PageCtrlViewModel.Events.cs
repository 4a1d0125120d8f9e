/*
 * Holds the command side of the control-page view model: a change-notification helper, setters for
 * icon positions, and methods that build command batches and send them to the monitor through
 * monitorCtrlUnit. The position setters use IconPosType to map a command type onto one of three
 * X/Y pairs and report whether a value changed. SetLocPosition can put a position command ahead of
 * the requested command for a fixed list of OLED models, so both go out in one batch. Two pending
 * single-command slots, preCMD and preRemoteCMD, are replaced or cleared, each under its own lock
 * object.
 */
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System.Collections.Generic;
using static System.Net.Mime.MediaTypeNames;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.ComponentModel;
using System.Timers;
using GamingMonitor.TabPage.Control;
using System.Windows.Media.Animation;
using GamingMonitor;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Threading;
using System.Windows.Media.TextFormatting;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using static System.Windows.Forms.LinkLabel;
using System.Windows.Forms;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// Control 控制命令傳遞System Class
    /// </summary>
    public partial class PageCtrlViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        //Enum
        public enum ChangeCmdType : int
        {
            None = 0,
            Value = 1,
            Profile = 2,
        }

        //Delegate
        public delegate void Remote_OnRemote(int Cmd, int value);
        

        //Event
        public event PropertyChangedEventHandler PropertyChanged;

        //Delegate Event
        public delegate void dlg_OnDeviceDetect(bool isDetected);
        public delegate void dlg_OnHotkeySendCMD(CommandType type, int value);
        public delegate void dlg_OneKeyChecking(bool isDone);


        //Func - Sys
        protected void OnPropertyChanged(string propName)
        {
            // Raises PropertyChanged only when at least one handler is subscribed; with no
            // subscribers the call does nothing.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Recenters the screen-assistance icon using the model's midpoint X and Y from
        /// monitorCtrlUnit, then sends the position command so the monitor matches the view model.
        /// </summary>
        public void ResetScreenAssistancePos()
        {
            this.ScreenAssistancePosX = monitorCtrlUnit.GetMidScreenAssistancePosX(GetCurentModel());
            this.ScreenAssistancePosY = monitorCtrlUnit.GetMidScreenAssistancePosY(GetCurentModel());

            SendPositionCMD(CommandType.ScreenAssistance);
        }

        /// <summary>
        /// Returns false when the mapped icon already has this X value and true otherwise. A type
        /// that IconPosType maps to none of the three cases stores nothing and still returns true.
        /// Example: with ScreenAssistancePosX at 100, passing 100 returns false, and passing 120
        /// stores 120 and returns true.
        /// </summary>
        public bool SetPositionXValue(CommandType type, int value)
        {
            switch (IconPosType(type)) {
                case CommandType.ScreenAssistance:
                    if (ScreenAssistancePosX == value) {
                        return false;
                    }
                    ScreenAssistancePosX = value;
                    break;
                case CommandType.AlarmClock:
                    if (AlarmClockPosX == value) {
                        return false;
                    }
                    AlarmClockPosX = value;
                    break;
                case CommandType.RefreshRate:
                    if (RefreshRatePosX == value) {
                        return false;
                    }
                    RefreshRatePosX = value;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Follows the same rule as SetPositionXValue for the Y coordinate. If ScreenAssistancePosY
        /// is already 50, passing 50 returns false.
        /// </summary>
        public bool SetPositionYValue(CommandType type, int value)
        {
            switch (IconPosType(type)) {
                case CommandType.ScreenAssistance:
                    if (ScreenAssistancePosY == value) {
                        return false;
                    }
                    ScreenAssistancePosY = value;
                    break;
                case CommandType.AlarmClock:
                    if (AlarmClockPosY == value) {
                        return false;
                    }
                    AlarmClockPosY = value;
                    break;
                case CommandType.RefreshRate:
                    if (RefreshRatePosY == value) {
                        return false;
                    }
                    RefreshRatePosY = value;
                    break;
            }
            return true;

        }

        public void OnSetPBPMode(int mode)
        {
        }


        /// <summary>
        /// Sends one batch to the monitor index reported by monitorCtrlUnit. For the listed models,
        /// Input with value 4 puts the refresh-rate position commands ahead of the requested
        /// command. OsdSetting with value 4 does the same with the alarm-clock position commands.
        /// Every other case sends only the requested command.
        /// </summary>
        public void SetLocPosition(CommandType type, int value)
        {
            var cmds = new List<BaseCmd>();
            var monitorCmds = new CMDs();
            // The current model comes from deviceCoordinator and is cast to ModelType so it can be
            // compared with the list below.
            var modelType = (MonitorFactory.ModelType)deviceCoordinator.GetCurrentModel();    


            if (modelType == MonitorFactory.ModelType.TMTCS_24_OrganicLED || 
                modelType == MonitorFactory.ModelType.TMTCS_24_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.TMTCS_24_OrganicLED_2_zero ||
                modelType == MonitorFactory.ModelType.MAG274URF_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.MAG_24_QFHD_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.MAG_24_QFHD_OrganicLED_2_zero ||
                modelType == MonitorFactory.ModelType.MPGCS_27_OrganicLED ||
                modelType == MonitorFactory.ModelType.MPGCS_27_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.MPGCS_27_OrganicLED_2_zero ||
                modelType == MonitorFactory.ModelType.MPG274URF_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.Titan271UPS_OrganicLED ||
                modelType == MonitorFactory.ModelType.Titan271UPS_OrganicLED_2 ||
                modelType == MonitorFactory.ModelType.Titan271UPS_OrganicLED_2_zero ||
                modelType == MonitorFactory.ModelType.MPGQD271URF_E_OrganicLED_2||
                modelType == MonitorFactory.ModelType.MAGCS_27_QD_OLED||
                modelType == MonitorFactory.ModelType.MAGCS_27_QD_OLED_zero ||
                modelType == MonitorFactory.ModelType.MAG_27_QD_OLED_2 ||
                modelType == MonitorFactory.ModelType.MAG_27_QD_OLED_2_zero ||
                modelType == MonitorFactory.ModelType.POWER_4K ||
                modelType == MonitorFactory.ModelType.MAG_32_QD_OLED ||
                modelType == MonitorFactory.ModelType.MPG_32_QD_OLED ||
                modelType == MonitorFactory.ModelType.MPG_32_QD_OLED_zero)
            {
                if (type == CommandType.Input && value == 4)
                {
                    cmds.AddRange(BuildPositionCMD(CommandType.RefreshRate));
                }
                else if (type == CommandType.OsdSetting && value == 4)
                {
                    cmds.AddRange(BuildPositionCMD(CommandType.AlarmClock));
                }
            }

            // The requested command is added last, so any position commands built above come
            // before it in the batch.
            cmds.Add(new BaseCmd() { CmdType = type, CmdValue = value });
            monitorCmds.SetCMDs(cmds);

            monitorCtrlUnit.SendCMD(monitorCmds, monitorCtrlUnit.GetMonitorIndex());
        }

        /// <summary>
        /// Replaces the pending command with a new single-command batch. The int type is cast to
        /// CommandType without any range check. Holding preCMDLock keeps this swap from
        /// interleaving with ClearPreCMD.
        /// </summary>
        public void ChangePreCMD(int type, int value)
        {
            lock (preCMDLock) {
                var m_cmd = new CMDs();
                m_cmd.SetCMDs(new BaseCmd() { CmdType = (CommandType)type, CmdValue = value });

                preCMD = m_cmd;
            }
        }

        public void ClearPreCMD()
        {
            lock (preCMDLock) {
                // A null value means no command is pending.
                preCMD = null;
            }
        }

        /// <summary>
        /// Works like ChangePreCMD for the remote slot. It uses the separate preRemoteCMDLock, so
        /// changes to the local and remote slots never wait on each other.
        /// </summary>
        public void ChangePreRemoteCMD(int type, int value)
        {
            lock (preRemoteCMDLock) {
                var m_cmd = new CMDs();
                m_cmd.SetCMDs(new BaseCmd() { CmdType = (CommandType)type, CmdValue = value });

                preRemoteCMD = m_cmd;
            }
        }

        public void ClearPreRemoteCMD()
        {
            lock (preRemoteCMDLock) {
                preRemoteCMD = null;
            }
        }
        /// <summary>
        /// Passes the current profile and the new name to monitorCtrlUnit, which carries out the
        /// rename.
        /// </summary>
        public void ChangeNameWithPos(string name)
        {
            monitorCtrlUnit.ChangeNameWithPosData(CurProfile, name);
        }

    }



}
