using System.ComponentModel;

namespace GamingMonitor
{
    /// <summary>
    /// One entry of the monitor selection list: the title shown for a monitor.
    /// </summary>
    public class WindowViewModel : INotifyPropertyChanged
    {
        private string curMonitorTitle;

        public string CurMonitorTitle
        {
            get { return curMonitorTitle; }
            set
            {
                curMonitorTitle = value;
                OnPropertyChanged("CurMonitorTitle");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
