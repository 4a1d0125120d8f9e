using GamingMonitor.TabPage.Profile;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    /// <summary>
    /// MAG321CUR's status bytes take MAG270CR's layout (screen size in the low nibble after the FPS counter).
    /// </summary>
    class MAG321CUR
    {
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            return MAG270CR.ConvertValue(Info, profiles, monitorStatus);
        }
    }
}
