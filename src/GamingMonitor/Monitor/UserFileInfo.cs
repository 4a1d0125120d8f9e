/*
 * Holds one user profile entry for display: user name, profile name, image path, a hover flag, two
 * button-visibility flags, an ID and a GUID. Each bindable setter stores the value and then raises
 * PropertyChanged through one shared helper, so bound views refresh.
 */
using System;
using System.Windows;
using MonitorControlLibrary;
using System.ComponentModel;
using GamingMonitor.Monitor;
using System.Windows.Controls;
using System.Management;
using System.Runtime.InteropServices;

namespace GamingMonitor.Monitor
{
    public class UserFileInfo : INotifyPropertyChanged
    {
        private string userName = string.Empty;
        private string profileName = string.Empty;
        private string imagePath = string.Empty;
        private bool mouseOver = false;
        private Guid fileGuid;
        private int _ID;
        /// <summary>
        /// The add button starts hidden and the other button starts shown.
        /// </summary>
        private bool addBtnVisible = false;
        private bool btnVisible = true;

        /// <summary>
        /// Each setter raises a notification even when the new value equals the old one.
        /// </summary>
        public string UserName { get { return userName; } set { userName = value; OnPropertyChanged("UserName"); } }
        public string ProfileName { get { return profileName; } set { profileName = value; OnPropertyChanged("ProfileName"); } }
        public string ImagePath { get { return imagePath; } set { imagePath = value; OnPropertyChanged("ImagePath"); } }
        public bool MouseOver { get { return mouseOver; } set { mouseOver = value; OnPropertyChanged("MouseOver"); } }
        
        /// <summary>
        /// Unlike the other setters, this one raises no PropertyChanged, so bindings to FileGuid
        /// see a new value only when they read it again.
        /// </summary>
        public Guid FileGuid { get { return fileGuid; } set { fileGuid = value; } }
        public int ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }

        public bool AddBtnVisible { get { return addBtnVisible; } set { addBtnVisible = value; OnPropertyChanged("AddBtnVisible"); } }
        public bool BtnVisible { get { return btnVisible; } set { btnVisible = value; OnPropertyChanged("BtnVisible"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // after the null check cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }  
}
