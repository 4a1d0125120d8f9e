/*
 * Inherits MonitorType.MAG251RX.FHD unchanged; the constructor only calls its base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG251RX : MonitorType.MAG251RX.FHD {
        public MAG251RX() : base() { }
    }
}
