/*
 * Inherits MonitorType.MAG272CRX.FHD unchanged; the constructor only calls its base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG272CRX : MonitorType.MAG272CRX.FHD {
        public MAG272CRX() : base() { }
    }
}
