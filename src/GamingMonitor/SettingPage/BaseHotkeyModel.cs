/*
 * Holds the data behind one hotkey setting so that WPF bindings can show and edit it. BaseKey
 * pairs a display name with an integer key value, and BaseHotkeySetting groups two of these keys
 * with the command the hotkey triggers and its display and state fields. Every setter in both
 * classes stores the value and then raises PropertyChanged with the property's name. It raises the
 * event even when the value is unchanged, and it does no validation.
 */
using MonitorControlLibrary;
using SecondScreenLibrary;
using System.ComponentModel;
using System.Management;
using System.Windows;

namespace GamingMonitor.SettingPage
{
    /// <summary>
    /// A name and code pair for one key, shared by VirtualKey and ModifierKey below.
    /// </summary>
    public class BaseKey : INotifyPropertyChanged
    {
        string keyName;
        int keyValue;

        public string KeyName
        {
            get { return keyName; }
            set
            {
                keyName = value;
                this.OnPropertyChanged("KeyName");
            }
        }

        public int KeyValue
        {
            get { return keyValue; }
            set
            {
                keyValue = value;
                this.OnPropertyChanged("KeyValue");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check lets the setters run when no binding has subscribed. The string passed
        /// must match the property name exactly, or bound controls will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
    public class BaseHotkeySetting : INotifyPropertyChanged
    {
        /// <summary>
        /// Both keys start as empty BaseKey objects, so callers can read their members without a
        /// null check until someone assigns null.
        /// </summary>
        BaseKey virtualKey = new BaseKey();
        BaseKey modifierKey = new BaseKey();
        CommandType osdFunction;
        /// <summary>
        /// Shown text for the key combination, "None" until a combination is assigned.
        /// </summary>
        string combination = "None";
        int hotkeyID;
        /// <summary>
        /// These three flags are stored apart from ModifierKey, and nothing in this class keeps
        /// them in step with it.
        /// </summary>
        bool shiftSelected;
        bool altSelected;
        bool ctrlSelected;
        string functionName;
        /// <summary>
        /// A new setting starts enabled.
        /// </summary>
        bool functionEnabled = true;

        public CommandType OSDFunction
        {
            get { return osdFunction; }
            set
            {
                osdFunction = value;
                OnPropertyChanged("OSDFunction");
            }
        }

        public BaseKey VirtualKey
        {
            get
            {
                return virtualKey;

            }
            set
            {
                virtualKey = value;
                this.OnPropertyChanged("VirtualKey");
            }
        }

        public BaseKey ModifierKey
        {
            get { return modifierKey; }
            set
            {
                modifierKey = value;
                this.OnPropertyChanged("ModifierKey");
            }
        }

        public string Combination
        {
            get { return combination; }
            set
            {
                combination = value;
                this.OnPropertyChanged("Combination");
            }
        }

        public int HotkeyID
        {
            get { return hotkeyID; }
            set
            {
                hotkeyID = value;
                OnPropertyChanged("HotkeyID");
            }
        }
        public bool ShiftSelected
        {
            get { return shiftSelected; }
            set
            {
                shiftSelected = value;
                OnPropertyChanged("ShiftSelected");
            }
        }
        public bool AltSelected
        {
            get { return altSelected; }
            set
            {
                altSelected = value;
                OnPropertyChanged("AltSelected");
            }
        }
        public bool CtrlSelected
        {
            get { return ctrlSelected; }
            set
            {
                ctrlSelected = value;
                OnPropertyChanged("CtrlSelected");
            }
        }

        public string FunctionName
        {
            get { return functionName; }
            set
            {
                functionName = value;
                OnPropertyChanged("FunctionName");
            }
        }

        public bool FunctionEnabled
        {
            get { return functionEnabled; }
            set
            {
                functionEnabled = value;
                OnPropertyChanged("FunctionEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same pattern as in BaseKey; each class raises its own event with itself as the sender.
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
