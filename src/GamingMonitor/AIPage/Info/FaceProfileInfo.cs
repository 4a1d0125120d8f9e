/*
 * Bindable model pairing a profile name with a UserFileInfo: each setter stores its value, then
 * raises PropertyChanged with that property's name.
 */
using System.ComponentModel;
using GamingMonitor.Monitor;

namespace GamingMonitor.AIPage.Info
{
    
    
    internal class FaceProfileInfo : INotifyPropertyChanged
    {
        public string ProfileName
        {
            get
            {
                return profileName;
            }
            set
            {
                profileName = value;
                // Raised even when the value is unchanged, since no equality check is made.
                OnPropertyChanged("ProfileName");
            }
        }
        public UserFileInfo UserFileInfo
        {
            get
            {
                return userFileInfo;
            }
            set
            {
                userFileInfo = value;
                OnPropertyChanged("UserFileInfo");
            }
        }

        private UserFileInfo userFileInfo;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts empty rather than null, so ProfileName returns a string before any set.
        /// </summary>
        private string profileName = string.Empty;

        public FaceProfileInfo()
        {
            
        }

        private void OnPropertyChanged(string propName)
        {
            // With no subscribers the event is null, so raising is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
