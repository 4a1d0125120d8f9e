/*
 * Backs the PIN code popup. It holds the displayed text for binding, forwards the user's accept or
 * reject to MonitorCtrlUnit, and relays that unit's request to close the PIN code window.
 */
using System;
using System.ComponentModel;

namespace GamingMonitor.PopupPage
{
    class PopupViewModel : INotifyPropertyChanged
    {
        private string popupContext;
        MonitorCtrlUnit monitorCtrlUnit;

        public event EventHandler ClosePinCodeWindowEvent;
        /// <summary>
        /// Must run before SetPinCodeStatus, which uses the unit obtained here.
        /// </summary>
        public void Init()
        {
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            monitorCtrlUnit.ClosePinCodeWindowsEvent += monitorCtrlUnit_ClosePinCodeWindowsEvent;
        }

        void monitorCtrlUnit_ClosePinCodeWindowsEvent(object sender, EventArgs e)
        {
            if (ClosePinCodeWindowEvent != null)
            {
                // Raised with a null sender and null arguments, so handlers cannot rely on either.
                ClosePinCodeWindowEvent(null, null);
            }
        }

        public string PopupContext
        {
            get
            {
                return popupContext;
            }
            // Private so that text changes go through SetPopupContext, and every change raises
            // PropertyChanged for the bound view.
            private set
            {
                popupContext = value;
                OnPropertyChanged("PopupContext");
            }
        }

        public void SetPopupContext(string text)
        {
            this.PopupContext = text;
        }

        public void SetPinCodeStatus(bool accepted)
        {
            monitorCtrlUnit.SetRemotePinCodeStatus(accepted);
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
