// Stand-in for the outside MonitorControlLibrary, which is not to be had: detection over the
// simulated monitor bus (MonitorUnit.Connected).
using System.Collections.Generic;
using System.Linq;

namespace MonitorControlLibrary.Helper
{
    public static class MonitorHelper
    {
        /// <summary>
        /// The model names of the connected monitors, which DisplayController looks for in the
        /// Windows display descriptions.
        /// </summary>
        public static IEnumerable<string> MonitorModel
        {
            get { return MonitorUnit.Connected.Select(m => m.Model.ToString()).ToList(); }
        }

        public static bool IsDetected()
        {
            return MonitorUnit.Connected.Count > 0;
        }
    }
}
