/*
 * Holds process-wide static settings: fixed folder paths, flags that App.OnStartup fills from the
 * command line and the manufacturer check, and string values behind getter and setter pairs. There
 * is no locking around any of it.
 */
using System;

namespace GamingMonitor
{
    public class AppSetting
    {
        /// <summary>
        /// Under the shared CommonApplicationData folder, so every user on the machine gets the
        /// same path.
        /// </summary>
        public static readonly string SettingFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Gaming Monitor";
        public static readonly string AppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\PELRAVEL";

        public static readonly string APPFolder = System.AppDomain.CurrentDomain.BaseDirectory;
        public static double AppResizeFactor = 1;

        private static string firstBootTime = string.Empty;

        private static string barCode = string.Empty;
        public static void SetBarCode(string EDID)
        {
            barCode = EDID;
        }
        public static string GetBarCode()
        {
            return barCode;
        }

        public static bool OnStart = false;
        /// <summary>
        /// Stays -1 when no "-key" argument was given; OnStart tells whether the index was set.
        /// </summary>
        public static int OnStartIndex = -1;
        public static bool OnAutoStart = false;

        public static bool IsPELRAVELProduct = false;

        public static bool WaitToDoRefreshRate = false;

        public static void SetFirstBootTime(string time)
        {
            firstBootTime = time;
        }

        public static string GetFirstBootTime()
        {
            return firstBootTime;
        }
    }
}
