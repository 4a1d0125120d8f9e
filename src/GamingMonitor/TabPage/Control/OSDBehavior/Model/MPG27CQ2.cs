/*
 * Uses QHD's table unchanged; like MPG27CQ, it adds no rules.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MPG27CQ2 : QHD {
        public MPG27CQ2() : base() { }
    }
}
