using GamingMonitor.Interface;
using MonitorControlLibrary;
using System.Collections.Generic;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model.MonitorType
{
    /// <summary>
    /// The rule set of a model without dependency rules: no setting affects another.
    /// </summary>
    internal class NonType : IBehavior
    {
        public List<BehaviorInfo> GetBehavior(CommandType cmd)
        {
            return null;
        }
    }
}
