/*
 * Supplies a fixed list of four WindowViewModel_Creator entries, titled Monitor-1 to Monitor-4, in
 * an ObservableCollection that bound combo boxes observe for added or removed entries.
 */
using System.Collections.ObjectModel;
using GamingMonitor;

namespace UC_Dynamic
{
    public class CurMonitorModelObject_Creator
    {
        /// <summary>
        /// Gaming Monitor
        /// </summary>
        public ObservableCollection<WindowViewModel_Creator> ComboxModelList { get; set; }
        /// <summary>
        /// 建構子
        /// </summary>
        public CurMonitorModelObject_Creator()
        {
            // Every instance builds its own collection, and the entries are added in display
            // order.
            ComboxModelList = new ObservableCollection<WindowViewModel_Creator>();
            ComboxModelList.Add(new WindowViewModel_Creator() { CurMonitorTitle = "Monitor-1" });
            ComboxModelList.Add(new WindowViewModel_Creator() { CurMonitorTitle = "Monitor-2" });
            ComboxModelList.Add(new WindowViewModel_Creator() { CurMonitorTitle = "Monitor-3" });
            ComboxModelList.Add(new WindowViewModel_Creator() { CurMonitorTitle = "Monitor-4" });
        }
    }
}
