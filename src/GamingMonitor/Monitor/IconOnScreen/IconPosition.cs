/*
 * Holds an icon's on-screen X and Y position, both freely settable, with a CommandType that is
 * fixed once the constructor sets it.
 */
using MonitorControlLibrary;

namespace GamingMonitor.Monitor.IconOnScreen
{
    public class IconPosition
    {
        private int posX;
        private int posY;
        public int PosX { get => posX; set => posX = value; }
        public int PosY { get => posY; set => posY = value; }
        public CommandType CmdType { get; private set; }

        public IconPosition(CommandType _cmd)
        {
            this.CmdType = _cmd;
        }
    }
}
