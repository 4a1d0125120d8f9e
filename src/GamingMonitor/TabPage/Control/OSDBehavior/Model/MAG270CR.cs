/*
 * Inherits MonitorType.MAG270CR.FHD unchanged; the constructor only calls its base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG270CR : MonitorType.MAG270CR.FHD {
        public MAG270CR() : base() { }
    }
}
