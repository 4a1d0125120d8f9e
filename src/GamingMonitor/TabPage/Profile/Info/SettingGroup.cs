using MonitorControlLibrary;
using System.Collections.Generic;
using System.Linq;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// A group of a profile's settings; each BaseCmd property is one monitor command.
    /// </summary>
    public abstract class SettingGroup
    {
        protected static BaseCmd Cmd(CommandType type)
        {
            return new BaseCmd() { CmdType = type };
        }

        /// <summary>
        /// The group's commands, in the order the class declares them.
        /// </summary>
        public IEnumerable<BaseCmd> Commands()
        {
            return GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(BaseCmd))
                .Select(p => (BaseCmd)p.GetValue(this));
        }
    }
}
