/*
 * Contract that returns, for a given command type, a list of behavior entries.
 */
using GamingMonitor.TabPage.Control;
using System.Collections.Generic;
using MonitorControlLibrary;

namespace GamingMonitor.Interface {
    public interface IBehavior {
        List<BehaviorInfo> GetBehavior(CommandType cmd);
    }
}
