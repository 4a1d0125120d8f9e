/*
 * Bindable pair of a profile name and a UserFileInfo. Each setter stores the value, then raises
 * PropertyChanged with that property's name so WPF bindings refresh.
 */
using GamingMonitor.Monitor;

namespace GamingMonitor.AIPage.Info
{
  class FaceProfileInfo_Creator : System.ComponentModel.INotifyPropertyChanged
  {
    // Declare the event
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    private string profileName = string.Empty;
    private UserFileInfo userFileInfo;

    public string ProfileName
    {
      set
      {
        this.profileName = value;
        this.OnPropertyChanged("ProfileName");
      }
      get
      {
        return this.profileName;
      }
    }

    public UserFileInfo UserFileInfo
    {
      set
      {
        this.userFileInfo = value;
        this.OnPropertyChanged("UserFileInfo");
      }
      get
      {
        return this.userFileInfo;
      }
    }

    /// <summary>
    /// Does nothing when no handler is subscribed. propName must match the property name exactly
    /// for bindings to update.
    /// </summary>
    private void OnPropertyChanged(string propName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
      }
    }
  }
}
