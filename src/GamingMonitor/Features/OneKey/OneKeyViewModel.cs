/*
 * Backs the one-key settings view. It reads the function list, the active function and its stored
 * sub-value from the shared MicroKeyUnit and exposes them as bindable properties. User changes go
 * back through the same unit, for the model that DeviceCoordinator reports. InitOnekeyList fills
 * the view. UpdateOneKeyList then switches the function, reloads its sub-value choices and decides
 * which one of three panels (icon, value list, crosshair grid) is shown. A one-shot flag gates
 * value writes, so UpdateOneKeyFuncValue writes only after OnChangeFuncValue has armed it. Every
 * setter here raises PropertyChanged on each assignment, even when the value is unchanged.
 */
using GamingMonitor;
using GamingMonitor.Features;
using static MonitorControlLibrary.MonitorFactory;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GamingMonitor.TabPage.Control;
using GamingMonitor.Helper;

namespace GamingMonitor.Features.OneKey
{
    class OneKeyViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared instance set in Init; every read and write of key settings in this class goes
        /// through it.
        /// </summary>
        MicroKeyUnit microKeyUnit;
        /// <summary>
        /// Supplies the current model, which each function or value change casts to ModelType.
        /// </summary>
        DeviceCoordinator devCoordinator;
        /// <summary>
        /// Tags run from 1 to 12: red styles 1 to 6, then white styles 1 to 6. The stored sub-value
        /// is the Tag of the button picked, and UpdateScreenAssistance checks the button with that Tag.
        /// </summary>
        ObservableCollection<BaseRadioBtn> crosshairList = new ObservableCollection<BaseRadioBtn>()
        {
            new BaseRadioBtn(){Tag="1",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_1_red.png")))},
            new BaseRadioBtn(){Tag="2",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_2_red.png")))},
            new BaseRadioBtn(){Tag="3",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_3_red.png")))},
            new BaseRadioBtn(){Tag="4",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_4_red.png")))},
            new BaseRadioBtn(){Tag="5",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_5_red.png")))},
            new BaseRadioBtn(){Tag="6",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_6_red.png")))},
            new BaseRadioBtn(){Tag="7",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_1_white.png")))},
            new BaseRadioBtn(){Tag="8",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_2_white.png")))},
            new BaseRadioBtn(){Tag="9",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_3_white.png")))},
            new BaseRadioBtn(){Tag="10",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_4_white.png")))},
            new BaseRadioBtn(){Tag="11",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_5_white.png")))},
            new BaseRadioBtn(){Tag="12",Background=new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/TabPage/Resources/Images/crosshair_icon_6_white.png")))},
        };

        public ObservableCollection<BaseRadioBtn> CrosshairList
        {
            get { return crosshairList; }
            set { crosshairList = value; OnPropertyChanged("CrosshairList"); }
        }
        /// <summary>
        /// A plain List, so bindings see a change only when the whole list is replaced, not when
        /// items are added.
        /// </summary>
        List<OneKeyFuncInfo> oneKeyList = new List<OneKeyFuncInfo>();
        public List<OneKeyFuncInfo> OneKeyList
        {
            get { return oneKeyList; }
            set { oneKeyList = value; OnPropertyChanged("OneKeyList"); }
        }
        /// <summary>
        /// Sub-value choices for the current function; UpdateOneKeyList keeps the old list when
        /// MicroKeyUnit returns null.
        /// </summary>
        List<string> oneKeyValueList = new List<string>();
        public List<string> OneKeyValueList
        {
            get { return oneKeyValueList; }
            set { oneKeyValueList = value; OnPropertyChanged("OneKeyValueList"); }
        }
        /// <summary>
        /// Starts as a blank entry with FuncID 0 until InitOnekeyList picks the active function.
        /// </summary>
        OneKeyFuncInfo selectedOneKeyFunc = new OneKeyFuncInfo();
        public OneKeyFuncInfo SelectedOneKeyFunc
        {
            get { return selectedOneKeyFunc; }
            set { selectedOneKeyFunc = value; OnPropertyChanged("SelectedOneKeyFunc"); }
        }
        /// <summary>
        /// UpdateOneKeyList sets this flag together with ImageVisible and ScreenAssistanceVisible,
        /// one true and two false.
        /// </summary>
        bool itemListVisible = false;
        public bool ItemListVisible
        {
            get { return itemListVisible; }
            set { itemListVisible = value; OnPropertyChanged("ItemListVisible"); }
        }
        bool imageVisible = false;
        public bool ImageVisible
        {
            get { return imageVisible; }
            set { imageVisible = value; OnPropertyChanged("ImageVisible"); }
        }
        bool screenAssistanceVisible = false;
        public bool ScreenAssistanceVisible
        {
            get { return screenAssistanceVisible; }
            set { screenAssistanceVisible = value; OnPropertyChanged("ScreenAssistanceVisible"); }
        }
        /// <summary>
        /// Stored sub-value as text. For the crosshair it is a CrosshairList Tag, e.g. "8" selects
        /// the second white style.
        /// </summary>
        string selectedFuncValueIndex = string.Empty;
        public string SelectedFuncValueIndex
        {
            get { return selectedFuncValueIndex; }
            set { selectedFuncValueIndex = value; OnPropertyChanged("SelectedFuncValueIndex"); }
        }
        private ImageBrush oneKeyFuncIcon;
        public ImageBrush OneKeyFuncIcon
        {
            get { return oneKeyFuncIcon; }
            set
            {
                oneKeyFuncIcon = value;
                OnPropertyChanged("OneKeyFuncIcon");
            }
        }

        string oneKeyFuncIntro = string.Empty;
        public string OneKeyFuncIntro
        {
            get { return oneKeyFuncIntro; }
            set { oneKeyFuncIntro = value; OnPropertyChanged("OneKeyFuncIntro"); }
        }
        public OneKeyViewModel()
        {
            Init();
        }
        /// <summary>
        /// Only the singletons are fetched here; the list and the selection stay empty until
        /// InitOnekeyList is called.
        /// </summary>
        void Init()
        {
            microKeyUnit = MicroKeyUnit.GetInstance();
            devCoordinator = DeviceCoordinator.GetInstance();
        }
        public void InitOnekeyList()
        {
            // Runs before every read below, so the list, active function and sub-value come from
            // the loaded setting.
            microKeyUnit.LoadMicrokeySetting();
            // If reading the list throws, OneKeyList keeps its previous value (an empty list on
            // the first call), and the selection below works on that.
            try
            {
                OneKeyList = microKeyUnit.GetFunctionKetList();
            }
            catch (Exception)
            {
            }

            MicroKeyUnit.FuncActive func = microKeyUnit.GetModelMicroKeyFun();
            try
            {
                // If SmartProfile is active but the registry has no face GDPR consent, the first
                // entry is shown instead. Otherwise the entry whose FuncID equals the active
                // FuncActive value is chosen.
                if (func == MicroKeyUnit.FuncActive.SmartProfile && !RegistryUnit.GetFaceGDPRChecked())
                    SelectedOneKeyFunc = OneKeyList.First();
                else
                    SelectedOneKeyFunc = OneKeyList.Find(n => n.FuncID == (int)func);
            }
            catch
            {
                // Any exception during the lookup falls back to the first entry of OneKeyList.
                SelectedOneKeyFunc = OneKeyList.First();
            }
            // Read after the selection, so the crosshair sync below uses the stored sub-value.
            SelectedFuncValueIndex = microKeyUnit.GetMicroKeySubValue();

            // Only when the selected FuncID is 6 are the crosshair radio buttons synced to
            // SelectedFuncValueIndex; other IDs leave them alone.
            if (SelectedOneKeyFunc.FuncID == 6)
                UpdateScreenAssistance();
        }
        private void UpdateScreenAssistance()
        {
            try
            {
                // A sub-value that is no button's Tag is ignored, and no radio button changes.
                CrosshairList.First(c => c.Tag == SelectedFuncValueIndex).IsChecked = true;
            }
            catch { }
        }
        public void UpdateOneKeyList(OneKeyFuncInfo func)
        {
            // The function is changed first, so the sub-value list and the sub-value read next
            // belong to the new function.
            microKeyUnit.ChangeOneKeyFunction((ModelType)devCoordinator.GetCurrentModel(), (MicroKeyUnit.FuncActive)func.FuncID);
            List<string> tempList = microKeyUnit.GetKeySubValueList((ModelType)devCoordinator.GetCurrentModel());
            if (tempList != null)
                OneKeyValueList = tempList;
            MicroKeyUnit.FuncActive funcact = (MicroKeyUnit.FuncActive)func.FuncID;
            // Re-read after the change, so the crosshair resync in the switch checks the new
            // function's button.
            SelectedFuncValueIndex = microKeyUnit.GetMicroKeySubValue();
            // Each case shows one panel: the icon for direct actions, the value list for functions
            // with choices, or the crosshair grid, which is also resynced. Brightness and any
            // value not listed leave all three flags as they were.
            switch (funcact)
            {
                case MicroKeyUnit.FuncActive.Foreground:
                case MicroKeyUnit.FuncActive.SwitchSplitWindow:
                case MicroKeyUnit.FuncActive.ProfileSwitch:
                case MicroKeyUnit.FuncActive.PIP:
                case MicroKeyUnit.FuncActive.PBP:
                case MicroKeyUnit.FuncActive.AmbientLight:
                case MicroKeyUnit.FuncActive.SmartProfile:
                    ImageVisible = true;
                    ItemListVisible = false;
                    ScreenAssistanceVisible = false;
                    break;
                case MicroKeyUnit.FuncActive.SplitAction:
                case MicroKeyUnit.FuncActive.Profile:
                case MicroKeyUnit.FuncActive.NightVision:
                case MicroKeyUnit.FuncActive.InputSource:
                    ImageVisible = false;
                    ItemListVisible = true;
                    ScreenAssistanceVisible = false;
                    break;
                case MicroKeyUnit.FuncActive.Crosshair:
                    ImageVisible = false;
                    ItemListVisible = false;
                    ScreenAssistanceVisible = true;
                    UpdateScreenAssistance();
                    break;
                case MicroKeyUnit.FuncActive.Brightness:
                    break;
            }
        }
        private void ChangeFunctionIntro(MicroKeyUnit.FuncActive func)
        {
            // Only Foreground and ProfileSwitch get intro text; every other function clears it.
            switch (func)
            {
                case MicroKeyUnit.FuncActive.Foreground:
                    OneKeyFuncIntro = "Now you can launch and use Gaming OSD anytime.";
                    break;
                case MicroKeyUnit.FuncActive.ProfileSwitch:
                    OneKeyFuncIntro = "Now you can switch to ";
                    break;
                default:
                    OneKeyFuncIntro = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// One-shot gate: OnChangeFuncValue sets it, and UpdateOneKeyFuncValue clears it after one
        /// write. A call with no OnChangeFuncValue before it writes nothing. Two calls after one
        /// arming write only the first value.
        /// </summary>
        bool ChangeFuncValue = false;
        public void UpdateOneKeyFuncValue(string value)
        {
            if (ChangeFuncValue)
            {
                microKeyUnit.ChangeOneKeyFunValue((ModelType)devCoordinator.GetCurrentModel(), value);
                ChangeFuncValue = false;
            }
        }
        public void OnChangeFuncValue()
        {
            ChangeFuncValue = true;
        }

        public void EditFunction()
        {
            // Reads FuncID from the selected entry, so SelectedOneKeyFunc must not be null.
            // MicroKeyUnit chooses the page to open from the resulting FuncActive value.
            MicroKeyUnit.FuncActive curFunc = (MicroKeyUnit.FuncActive)SelectedOneKeyFunc.FuncID;
            microKeyUnit.SwitchToFunctionPage(curFunc);

        }
        public MicroKeyUnit.FuncActive GetFuncType()
        {
            return (MicroKeyUnit.FuncActive)SelectedOneKeyFunc.FuncID;
        }

        public void CheckOneKeyVisableOfList()
        {
            // Only the entry with FuncID 12 is touched. It is enabled exactly when the registry's
            // face GDPR check is set, the same check InitOnekeyList applies to SmartProfile.
            // Setting Enabled raises that entry's PropertyChanged, so a bound item updates without
            // replacing OneKeyList.
            foreach (var item in OneKeyList)
            {
                if (item.FuncID == 12)
                {
                    if (RegistryUnit.GetFaceGDPRChecked())
                    {
                        item.Enabled = true;
                    }
                    else
                    {
                        item.Enabled = false;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
    /// <summary>
    /// One entry of the function list. FuncID is compared with MicroKeyUnit.FuncActive values by
    /// cast, FuncName is the shown text, and Enabled (true by default) lets
    /// CheckOneKeyVisableOfList turn an entry off. Each setter raises PropertyChanged, so a bound
    /// list item updates in place.
    /// </summary>
    public class OneKeyFuncInfo : INotifyPropertyChanged
    {
        int funcID;
        public int FuncID
        {
            get { return funcID; }
            set { funcID = value; OnPropertyChanged("FuncID"); }
        }
        string funcName = string.Empty;
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; OnPropertyChanged("FuncName"); }
        }
        bool enabled = true;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnPropertyChanged("Enabled"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
