using System;

namespace GamingMonitor.Interface
{
    /// <summary>
    /// Sends commands to the attached monitors and reports progress through its events.
    /// </summary>
    public interface IMonitorCmd {
        event EventHandler OnGetMonitorStatus;
        event EventHandler OnApplySettingDone;
        event EventHandler OnOneSettingDone;
        event EventHandler OnInitialDone;

        void Start();
        /// <summary>
        /// The index picks the monitor (its position on the driver's list) the command set is sent to.
        /// </summary>
        void SendCommand(CMDs cmds, int index);
        void GetMonitorStatus(CMDs cmds, int index);
        void ChangeStatus(bool isRunning);
        /// <summary>
        /// Returns how many monitors are found; ChangeMonitor takes a number on that basis.
        /// </summary>
        int GetMonitors();
        void ChangeMonitor(int number);
        void Dispose();
        void Initial();
        void Release();
        /// <summary>
        /// Lets a caller check the native layer is set up before it sends commands.
        /// </summary>
        bool IsDllInitial();
    }
}
