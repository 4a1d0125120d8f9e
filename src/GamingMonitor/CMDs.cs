using GamingMonitor.TabPage.Profile.Info;
using System.Collections.Generic;

namespace GamingMonitor
{
    /// <summary>
    /// A batch of commands sent to a monitor in one go; SetCMDs replaces the batch.
    /// </summary>
    public class CMDs
    {
        private List<BaseCmd> cmds = new List<BaseCmd>();

        public void SetCMDs(BaseCmd cmd)
        {
            cmds = new List<BaseCmd>() { cmd };
        }

        public void SetCMDs(List<BaseCmd> list)
        {
            cmds = list;
        }

        public List<BaseCmd> GetCMDs()
        {
            return cmds;
        }
    }
}
