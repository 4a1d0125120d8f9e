namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// Hands a refresh rate set on Windows on to the program: MonitorCtrlUnit keeps it and reports it to the pages
    /// (OnDisplayFrequencyChange).
    /// </summary>
    public class RefreshRateHandler
    {
        private static RefreshRateHandler instance;

        public static RefreshRateHandler GetInstance()
        {
            if (instance == null)
            {
                instance = new RefreshRateHandler();
            }
            return instance;
        }

        /// <summary>
        /// Sends the rate the supported monitor now runs at (60 when none is attached).
        /// </summary>
        public void SendRefreshRateCmd()
        {
            MonitorCtrlUnit.GetInstance().SetRefreshRateValue(DisplayController.GetInstance().CheckRefreshRateValue());
        }
    }
}
