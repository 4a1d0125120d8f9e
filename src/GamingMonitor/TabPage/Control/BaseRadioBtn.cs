using System.ComponentModel;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// One crosshair choice in a radio-button list: Tag is the crosshair value as text ("1" to
    /// "12"). Background holds the brush the item shows; it is typed object so the view models
    /// that keep these lists need no WPF drawing types.
    /// </summary>
    public class BaseRadioBtn : INotifyPropertyChanged
    {
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Tag { get; set; }

        public object Background { get; set; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }
    }
}
