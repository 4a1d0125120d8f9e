/*
 * Uses FHD's dependency table unchanged; the constructor adds nothing.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG271CR : FHD {
        public MAG271CR() : base() { }
    }
}
