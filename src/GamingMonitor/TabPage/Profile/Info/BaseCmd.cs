/*
 * Holds one monitor command as a bindable item: its command type, integer value, display name,
 * delay, and enabled and visible flags. The CmdType, CmdValue, Enabled and Visible setters store
 * the value and then raise PropertyChanged with the property's name so bound views refresh.
 * CommandName and DelayTime raise nothing.
 */
using MonitorControlLibrary;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// 基本指令
    /// </summary>
    public class BaseCmd : INotifyPropertyChanged
    {
        private CommandType cmdType;

        /// <summary>
        /// 指令类型
        /// </summary>
        public CommandType CmdType
        {
            get { return cmdType; }
            set
            {
                cmdType = value;
                // The string must match the property name exactly, or listeners that check the
                // name will not react.
                OnPropertyChanged("CmdType");
            }
        }

        /// <summary>
        /// 指令值
        /// </summary>
        private int cmdValue;

        public int CmdValue
        {
            get
            {
                return cmdValue;
            }
            set
            {
                // There is no equality check, so assigning the same value still raises the event.
                cmdValue = value;
                OnPropertyChanged("CmdValue");
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public int DelayTime;

        /// <summary>
        /// A name shown for the setting, such as the picture mode read from the monitor.
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// 指令是否可用
        /// </summary>
        private bool enabled = true;
        /// <summary>
        /// Starts true, as Visible does, so a new command is usable and shown until told otherwise.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                OnPropertyChanged("Enabled");
            }
        }
        private bool visible = true;
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                OnPropertyChanged("Visible");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            // With no subscribers the event is null, and nothing is raised.
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }


    }
}
