/*
 * Inherits everything from QHD unchanged; the constructor only calls the base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG321CQR : QHD {
        public MAG321CQR() : base() { }
    }
}
