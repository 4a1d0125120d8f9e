/*
 * Uses FHD's dependency table unchanged; the constructor adds nothing.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG271C : FHD {
        public MAG271C() : base() { }
    }
}
