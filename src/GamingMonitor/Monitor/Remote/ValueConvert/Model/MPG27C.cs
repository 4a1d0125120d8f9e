using GamingMonitor.TabPage.Profile;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    /// <summary>
    /// MPG27C takes the FHD rules, as MAG271R does, so its status bytes are MAG271R's.
    /// </summary>
    class MPG27C
    {
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            return MAG271R.ConvertValue(Info, profiles, monitorStatus);
        }
    }
}
