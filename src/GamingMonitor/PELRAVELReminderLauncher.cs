/*
 * Declares a launcher holding a fixed executable path, with a static Launch method that takes an
 * argument string.
 */
using Microsoft.Win32.TaskScheduler;

namespace GamingMonitor
{
    public class PELRAVELReminderLauncher
    {
        private static string path = @"C:\Program Files\GamingOSD\Register\MNTOnlineRegister.exe";

        public static void Launch(string args)
        {
        }


    }
}
