/*
 * Takes FHD's dependency table unchanged; the constructor only calls base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MPG27C : FHD {
        public MPG27C() : base() { }
    }
}
