/*
 * Bindable setting item holding a checked state, display text and a tag, each announced through
 * PropertyChanged for WPF bindings.
 */
using System.ComponentModel;

namespace GamingMonitor.SettingPage.Control
{
    public class BaseSetting : INotifyPropertyChanged
    {
        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            // Every setter raises PropertyChanged even when the value is unchanged, so bound views
            // refresh on any assignment.
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private string content;
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                OnPropertyChanged("Content");
            }
        }

        private string tag;
        public string Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
                OnPropertyChanged("Tag");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property name is passed as a string and must match the property exactly for bindings
        /// to update.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
