/*
 * Uses FHD's dependency table unchanged; the constructor adds nothing.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG241CR : FHD {
        public MAG241CR() : base() { }
    }
}
