using GamingMonitor.Interface;
using System;
using System.Windows.Controls;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// EmptyControl.xaml 的互動邏輯
    /// </summary>
    public partial class EmptyControl : UserControl, ITabPage
    {
        /// <summary>
        /// Construct Function
        /// </summary>
        public EmptyControl()
        {
            // The XAML declares no children, so the page shows nothing; every ITabPage method
            // below is a deliberate no-op.
            InitializeComponent();
        }

        /// <summary>
        /// 載入機種型號
        /// </summary>
        /// <param name="monitorData">MonitorData</param>
        public void LoadMonitorStatus(object monitorData)
        {
           
        }

        /// <summary>
        /// Show一頁調整
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// 被選取
        /// </summary>
        public void Select()
        {
        }

        /// <summary>
        /// 被反選
        /// </summary>
        public void Unselect()
        {
        }

        /// <summary>
        /// 刪除專屬一頁調整
        /// </summary>
        public void Delete()
        {
        }

        /// <summary>
        /// 移除專屬一頁調整的Event
        /// </summary>
        public void RemoveEvent()
        {
        }

        /// <summary>
        /// 增加專屬一頁調整的Event
        /// </summary>
        public void AddEvent()
        {
        }

        /// <summary>
        /// These events are declared only to satisfy ITabPage; this control never raises any of
        /// them, so handlers attached here are never called.
        /// </summary>
        public event EventHandler OnDelect; //刪除專屬一頁調整
        public event EventHandler OnChangeProfile; //換Profile
        public event EventHandler OnLoadProfileDone; //Load Profile完成
        public event EventHandler OnApplySetting;  //套用選轉
        public event EventHandler OnSettingDone; //設定完成
        public event EventHandler OnFreeSyncChange; //Free Sync
        public event EventHandler OnControlInitDone; //TabPage Done
        public event EventHandler OnCheckMonitor; //Check Monitor Again
        public event EventHandler OnAfterCheckCommandDone; //AfterCheckCommand 
    }
}
