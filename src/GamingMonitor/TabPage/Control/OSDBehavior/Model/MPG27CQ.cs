/*
 * Uses QHD's table as is, so HDR changes find no rules.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MPG27CQ : QHD {
        public MPG27CQ() : base() { }
    }
}
