/*
 * Inherits everything from QHD unchanged; the constructor only calls the base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG271CQR : QHD {
        public MAG271CQR() : base() { }
    }
}
