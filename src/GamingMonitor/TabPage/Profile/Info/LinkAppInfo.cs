using System.ComponentModel;

namespace GamingMonitor.TabPage.Profile.Info
{
    /// <summary>
    /// An application linked to a profile: starting it switches to the profile. Entry 0 of a
    /// profile's list is the page's "add" tile, so the pages read the apps from index 1.
    /// </summary>
    public class LinkAppInfo : INotifyPropertyChanged
    {
        public string Path { get; set; }

        private bool isMouseOver;

        public bool IsMouseOver
        {
            get { return isMouseOver; }
            set
            {
                isMouseOver = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsMouseOver"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
