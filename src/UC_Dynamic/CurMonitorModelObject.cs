/*
 * Supplies a fixed list of four WindowViewModel entries, titled Monitor-1 to Monitor-4, in an
 * ObservableCollection so that bound combo boxes see later changes.
 */
using System.Collections.ObjectModel;
using GamingMonitor;

namespace UC_Dynamic
{
    public class CurMonitorModelObject
    {
        /// <summary>
        /// Gaming Monitor
        /// </summary>
        public ObservableCollection<WindowViewModel> ComboxModelList { get; set; }
        /// <summary>
        /// 建構子
        /// </summary>
        public CurMonitorModelObject()
        {
            // Every instance builds its own fresh collection, so instances never share entries.
            ComboxModelList = new ObservableCollection<WindowViewModel>();
            ComboxModelList.Add(new WindowViewModel() { CurMonitorTitle = "Monitor-1" });
            ComboxModelList.Add(new WindowViewModel() { CurMonitorTitle = "Monitor-2" });
            ComboxModelList.Add(new WindowViewModel() { CurMonitorTitle = "Monitor-3" });
            ComboxModelList.Add(new WindowViewModel() { CurMonitorTitle = "Monitor-4" });
        }
    }
}
