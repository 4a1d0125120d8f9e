/*
 * Pairs a command type and an integer value with a success flag, held as plain get/set properties.
 * Unlike BaseCmd, it raises no change notifications.
 */
using MonitorControlLibrary;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// 基本指令获取结果
    /// </summary>
    class BaseCmdResult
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
                // Stored as given, with no check or event.
                cmdType = value;
            }
        }


        /// <summary>
        /// 指令值
        /// </summary>
        private int cmdValue;
        /// <summary>
        /// 指令值
        /// </summary>
        public int CmdValue
        {
            get
            {
                return cmdValue;
            }
            set
            {
                cmdValue = value;
            }
        }

        /// <summary>
        /// 成功与否
        /// </summary>
        private bool cmdResult;
        /// <summary>
        /// 成功与否
        /// </summary>
        public bool CmdResult
        {
            // Defaults to false, so a result whose flag is never set reads as failed.
            get
            {
                return cmdResult;
            }
            set
            {
                cmdResult = value;
            }
        }

    }
}
