/*
 * Inherits everything from QHD unchanged; the constructor only calls the base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG322CQR : QHD {
        public MAG322CQR() : base() { }
    }
}
