/*
 * Four rotation states, from the default through 90, 180 and 270 degrees clockwise.
 */
using System.Windows.Forms;

namespace GamingMonitor.Monitor.Display
{
    public enum Orientation

    {
        Default,
        Clockwise90,
        Clockwise180,
        Clockwise270,
    }
}
