// Stand-in for the outside MonitorControlLibrary, which is not to be had: the list of applications
// that cannot be linked to a profile (Windows' own shell processes and this program).
using System.Collections.Generic;

namespace MonitorControlLibrary.Helper
{
    public static class BlackListManager
    {
        private static readonly List<string> BlackList = new List<string>
        {
            "explorer.exe", "dwm.exe", "taskmgr.exe", "searchui.exe", "searchapp.exe",
            "shellexperiencehost.exe", "startmenuexperiencehost.exe", "applicationframehost.exe",
            "lockapp.exe", "uc_gaming_osd.exe"
        };

        /// <summary>
        /// True when the (lower-case) application file name is on the list.
        /// </summary>
        public static bool CheckAppNameInList(string name)
        {
            return BlackList.Contains(name);
        }
    }
}
