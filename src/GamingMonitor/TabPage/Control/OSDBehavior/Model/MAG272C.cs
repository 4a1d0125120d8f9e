/*
 * Inherits everything from FHD2 unchanged; the constructor only calls the base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG272C : FHD2 {
        public MAG272C() : base() { }
    }
}
