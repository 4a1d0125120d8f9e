using GamingMonitor.TabPage.Profile;
using System.Collections.ObjectModel;
using GamingMonitor.TabPage;

namespace GamingMonitor.Monitor.Remote.ValueConvert.Model
{
    /// <summary>
    /// MAG322CQRV takes the QHD rules of the MAG322CQR family, as MPG27CQ does, so its status bytes
    /// are MPG27CQ's.
    /// </summary>
    class MAG322CQRV
    {
        public static string ConvertValue(ProfileInfo Info, ObservableCollection<TabInfo> profiles, string monitorStatus)
        {
            return MPG27CQ.ConvertValue(Info, profiles, monitorStatus);
        }
    }
}
