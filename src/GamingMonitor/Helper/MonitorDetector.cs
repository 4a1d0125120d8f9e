/*
 * A single lazily created instance subscribes once, in its private constructor, to
 * DeviceCoordinator's two outcome events and turns each into a call of OnDetected, so listeners
 * need only this one event.
 */
namespace GamingMonitor.Helper
{
    using System;

    /// <summary>
    /// Reports whether a supported monitor is attached: it passes on the result of each detection
    /// DeviceCoordinator runs (found: true, none: false).
    /// </summary>
    public class MonitorDetector
    {
        public delegate void dlg_Detected(bool isDetected);
        public event dlg_Detected OnDetected;

        private static MonitorDetector instance;

        public static MonitorDetector GetInstance()
        {
            if (instance == null)
            {
                instance = new MonitorDetector();
            }
            return instance;
        }

        private MonitorDetector()
        {
            // The subscription happens when GetInstance is first called, so a detection that ends
            // before then reaches no listener here.
            DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
            devCoordinator.OnInitialDone += new EventHandler(devCoordinator_OnInitialDone);
            devCoordinator.OnGetModelFail += new EventHandler(devCoordinator_OnGetModelFail);
        }

        private void devCoordinator_OnInitialDone(object sender, EventArgs e)
        {
            // With no subscriber the result is simply dropped.
            if (OnDetected != null)
            {
                OnDetected(true);
            }
        }

        private void devCoordinator_OnGetModelFail(object sender, EventArgs e)
        {
            if (OnDetected != null)
            {
                OnDetected(false);
            }
        }
    }
}
