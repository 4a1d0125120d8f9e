using GamingMonitor.TabPage.Profile;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    /// <summary>
    /// MPG341CQR's status bytes take MAG270CR's layout (screen size in the low nibble after the FPS counter).
    /// </summary>
    class MPG341CQR
    {
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            return MAG270CR.ConvertValue(Info, profiles, monitorStatus);
        }
    }
}
