/*
 * Holds a monitor's index and identifier for data binding, raising PropertyChanged with the
 * property's name whenever either setter runs.
 */
using System;
using System.ComponentModel;

namespace GamingMonitor
{
    class MonitorInfo : INotifyPropertyChanged
    {
        private string id;        
        private int index;
        
        public string ID
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("ID");
            }
        }

        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Assigns the fields directly, so building the object raises no change notifications.
        /// </summary>
        public MonitorInfo(int _index,string _id)
        {
            index = _index;
            id = _id;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, 
                        new PropertyChangedEventArgs(propName));
        }
    }
}
