/*
 * Plain data holder pairing a command value with a screen size label and an enabled flag, with no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Threading;

namespace UC_Dynamic
{
    public class ScreenSizeModel
    {
        public int CmdValue
        {
            get;
            set;
        }
        public string ScreenSize
        {
            get;
            set;
        }

        public bool IsEnabled
        {
            get;
            set;
        }
    }

}
