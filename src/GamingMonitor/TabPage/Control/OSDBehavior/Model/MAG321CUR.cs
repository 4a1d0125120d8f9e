/*
 * Inherits everything from _4K unchanged; the constructor only calls the base.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    internal class MAG321CUR : _4K {
        public MAG321CUR() : base() { }
    }
}
