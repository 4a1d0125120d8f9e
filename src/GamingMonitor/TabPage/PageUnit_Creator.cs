using GamingMonitor.TabPage.Profile;
using System;
using System.Collections.Specialized;

namespace GamingMonitor.TabPage
{
    /// <summary>
    /// The creator monitors' tab list, read from the creator profile store. It also tells the
    /// creator page when DeviceCoordinator has rebuilt the monitor list (OnDeviceSelectionChanged)
    /// and when a detection has ended, with or without a supported monitor (OnMonitorStatusChange).
    /// </summary>
    public class PageUnit_Creator : PageUnit
    {
        static PageUnit_Creator instance;

        public event NotifyCollectionChangedEventHandler OnDeviceSelectionChanged;
        public event EventHandler OnMonitorStatusChange;

        public static new PageUnit_Creator GetInstance()
        {
            if (instance == null)
            {
                instance = new PageUnit_Creator();
            }
            return instance;
        }

        public PageUnit_Creator()
        {
            editor = ProfileEditor_Creator.GetInstance();
            DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
            devCoordinator.OnInitialDone += new EventHandler(devCoordinator_OnInitialDone);
            devCoordinator.OnGetModelFail += new EventHandler(devCoordinator_OnGetModelFail);
        }

        private void devCoordinator_OnInitialDone(object sender, EventArgs e)
        {
            if (OnDeviceSelectionChanged != null)
            {
                OnDeviceSelectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            if (OnMonitorStatusChange != null)
            {
                OnMonitorStatusChange(this, EventArgs.Empty);
            }
        }

        private void devCoordinator_OnGetModelFail(object sender, EventArgs e)
        {
            if (OnMonitorStatusChange != null)
            {
                OnMonitorStatusChange(this, EventArgs.Empty);
            }
        }
    }
}
