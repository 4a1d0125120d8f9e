using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GamingMonitor;
using GamingMonitor.AIPage;
using GamingMonitor.AIPage.Control;
using GamingMonitor.Interface;
using GamingMonitor.Monitor;
using GamingMonitor.SettingPage.Control;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile.Info;

namespace UC_Dynamic
{
    /// <summary>
    /// The gaming OSD as the host shows it (PluginClass.MapToContent puts it in the host's grid): a bar
    /// with the smart profile and ambient light buttons, and TabContent, which shows the page of the
    /// selected profile (a UC_MainPage, through PageFactory).
    /// </summary>
    public partial class UC_MainPage_OSD : UserControl, IMicroKey
    {
        public MainPageOSDViewModel viewModel = new MainPageOSDViewModel();

        private bool ambientLightRequested = false;

        public UC_MainPage_OSD()
        {
            InitializeComponent();
            AmbientLightUnit.GetInstance().onTaskFinished += AmbientLight_onTaskFinished;
            DeviceCoordinator.GetInstance().OnInitialDone += DeviceCoordinator_OnInitialDone;
            // The face view model reports into the capture page and the face window also when
            // the smart profile starts from this bar, so they are ready from the start.
            DataCenter._FaceRecognition_Capture = new UC_FaceRecognition_Capture();
            new W_FacePopContent(new UserControl(), ref DataCenter._W_FacePopContent);
            new W_PopMsg_Mask();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ShowStandardPage();
        }

        /// <summary>
        /// The monitors may be found after the OSD is on screen.
        /// </summary>
        private void DeviceCoordinator_OnInitialDone(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(ShowStandardPage));
        }

        /// <summary>
        /// Once monitors of this kind are known, the profiles are read and the standard profile's
        /// page is shown.
        /// </summary>
        private void ShowStandardPage()
        {
            if (TabContent.Children.Count > 0 || DataCenter.GamingMonitorModelList.Count <= 0)
                return;
            viewModel.LoadTabList();
            UserControl page = viewModel.GetTabContent(viewModel.TabCollection[0].Info.FileName, null);
            if (page != null)
            {
                TabContent.Children.Add(page);
                LoadMonitorStatus((ITabPage)page, ((UC_MainPage)page).viewModel);
                ((ITabPage)page).Select();
                MicroKeyUnit.GetInstance().AddKeyFunction(this);
            }
            // The settings page is made once the monitors are known: it registers the hotkeys, which
            // MainWindow hands back to it.
            DataCenter.SettingControl = new SettingControl();
            DataCenter.SettingControl.SetProfileInterface(page as IProfileCMDSending);
            DataCenter.SettingControl.LoadMonitorSetting();
            DataCenter.SettingControl.OnCloseSetting += (s, e) => DataCenter._W_OSDPopContent.Close_Window();
            SettingBtn.Visibility = Visibility.Visible;
            DataCenter.SmartProfile = new MainPage();
            DataCenter.SmartProfile.OnClosing += () => DataCenter._W_OSDPopContent.Close_Window();
            SmartRGBBtn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// As a tab host does (this shell and the creator one): once the page that is about to be selected
        /// has sent its settings, the monitor's current settings are read and handed to the page.
        /// </summary>
        internal static void LoadMonitorStatus(ITabPage page, PageCtrlViewModel viewModel)
        {
            MonitorCtrlUnit monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            EventHandler onStatus = null;
            onStatus = (s, e) =>
            {
                monitorCtrlUnit.OnGetMonitorStatus -= onStatus;
                page.LoadMonitorStatus(s);
            };
            EventHandler onSettingDone = null;
            onSettingDone = (s, e) =>
            {
                page.OnSettingDone -= onSettingDone;
                CMDs status = new CMDs();
                status.SetCMDs(viewModel.GetModeSetting().GetCMDs().Select(c => new BaseCmd() { CmdType = c.CmdType }).ToList());
                monitorCtrlUnit.OnGetMonitorStatus += onStatus;
                monitorCtrlUnit.GetMonitorStatus(status, monitorCtrlUnit.GetMonitorIndex());
            };
            page.OnSettingDone += onSettingDone;
        }

        /// <summary>
        /// Opens the settings page, taken out of the pop-up it was last shown in.
        /// </summary>
        private void SettingBtn_Click(object sender, RoutedEventArgs e)
        {
            ContentControl host = DataCenter.SettingControl.Parent as ContentControl;
            if (host != null)
                host.Content = null;
            new W_OSDPopContent(DataCenter.SettingControl, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        /// <summary>
        /// Opens the Smart RGB settings, taken out of the pop-up they were last shown in.
        /// </summary>
        private void SmartRGBBtn_Click(object sender, RoutedEventArgs e)
        {
            ContentControl host = DataCenter.SmartProfile.Parent as ContentControl;
            if (host != null)
                host.Content = null;
            DataCenter.SmartProfile.SwitchPage((int)GamingMonitor.Common.AI.AIWidgetType.SmartSensing);
            new W_OSDPopContent(DataCenter.SmartProfile, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        /// <summary>
        /// With a face user saved the smart profile starts; otherwise the face page opens, where
        /// users are enrolled.
        /// </summary>
        private void UserRecBtn_Click(object sender, RoutedEventArgs e)
        {
            if (Check_SmartProfile())
            {
                CallSmartProfile(1);
            }
            else
            {
                new W_OSDPopContent(new UC_FaceRecognition(), ref DataCenter._W_OSDPopContent);
                DataCenter._W_OSDPopContent.ShowDialog();
            }
        }

        private void AmbientLightBtn_Click(object sender, RoutedEventArgs e)
        {
            CallAmbientLight();
        }

        /// <summary>
        /// Smart profile: the webcam looks for a saved face user and switches to that user's
        /// profile. mode is kept in DataCenter.Recognition (1 from the button, 3 from the macro key).
        /// </summary>
        public void CallSmartProfile(int mode)
        {
            if (!Check_SmartProfile())
                return;
            DataCenter.Recognition = mode;
            DataCenter.CameraFlag = true;
            DataCenter.Stop_BrightnessorProfile = "SmartProfile";
            DataCenter.viewModel.SetBackStopRecEnable(false);
            DataCenter.viewModel.UserFaceRecognization();
        }

        /// <summary>
        /// The smart profile can run only when the model has it and a face user is saved.
        /// </summary>
        public bool Check_SmartProfile()
        {
            if (DataCenter.viewModel == null)
            {
                DataCenter.viewModel = new ViewModel();
            }
            return DataCenter.iSSupportSmartProfile && DataCenter.UserInfo.Count != 0;
        }

        public void StopFaceRecognition()
        {
            if (DataCenter.viewModel != null)
            {
                DataCenter.viewModel.SetBackStopRecEnable(true);
                DataCenter.viewModel.StopFaceRecognization();
            }
            DataCenter.Recognition = 0;
        }

        public MicroKeyUnit.FunctionType GetMicroKeyType()
        {
            return MicroKeyUnit.FunctionType.OSDFunction;
        }

        /// <summary>
        /// The profiles the macro key and a recognised face switch to: the file names of the custom profiles'
        /// tabs (all but the standard profile's), in order.
        /// </summary>
        public List<string> GetKeySubValues(MicroKeyUnit.FuncActive act)
        {
            return viewModel.TabCollection.Skip(1).Select(t => t.Info.FileName).ToList();
        }

        /// <summary>
        /// Profile: the page switches to custom profile value, as the macro key's Profile action does; an index
        /// outside the list changes nothing.
        /// </summary>
        public void onMicroKeyPressed(MicroKeyUnit.FuncActive act, int value)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (act == MicroKeyUnit.FuncActive.Profile && value >= 0 && value < viewModel.TabCollection.Count - 1)
                    DataCenter.UC_MainPage.SwitchToProfile(viewModel.TabCollection[value + 1].Info.FileName);
            }));
        }

        /// <summary>
        /// Ambient light: the webcam measures the room's brightness, and AmbientLightUnit sets the
        /// monitor's brightness to it.
        /// </summary>
        public void CallAmbientLight()
        {
            DataCenter.Stop_BrightnessorProfile = "AmbientLight";
            ambientLightRequested = true;
            AmbientLightUnit.GetInstance().onAmbientDetection();
        }

        public void StopBrightness()
        {
            AmbientLightUnit.GetInstance().StopBrightnessCalc();
            DataCenter.DeviceOpen = false;
        }

        private void AmbientLight_onTaskFinished()
        {
            if (!ambientLightRequested)
                return;
            ambientLightRequested = false;
            DataCenter.DeviceOpen = false;
        }
    }

    /// <summary>
    /// The profiles of the gaming OSD: tab 0 is the standard profile, tabs 1.. the custom ones. Each
    /// profile's page is built once, when it is first asked for.
    /// </summary>
    public class MainPageOSDViewModel
    {
        public ObservableCollection<TabInfo> TabCollection = new ObservableCollection<TabInfo>();

        private Dictionary<string, UserControl> tabContents = new Dictionary<string, UserControl>();

        public void LoadTabList()
        {
            TabCollection = PageUnit.GetInstance().LoadTabList();
            tabContents.Clear();
            DataCenter.StandardNumber = Enum.GetNames(typeof(UC_MainPage.MainMenuItem)).Length;
            DataCenter.CustomNumber = TabCollection.Count - 1;
            DataCenter.CurProfile = TabCollection[0].Info;
            AppLinkFilter.GetInstance().SetProfileCollection(TabCollection);
        }

        public UserControl GetTabContent(string fileName, object data)
        {
            UserControl page;
            if (tabContents.TryGetValue(fileName, out page))
                return page;
            foreach (TabInfo tab in TabCollection)
            {
                if (tab.Info.FileName == fileName)
                {
                    DataCenter.MonitorOSDType = false;
                    page = PageFactory.newPage(tab.Type);
                    page.DataContext = tab.Info;
                    ((ITabPage)page).Init();
                    tabContents[fileName] = page;
                    return page;
                }
            }
            return null;
        }

        /// <summary>
        /// A profile added from the mode bar gets its tab; its page is built when it is shown.
        /// </summary>
        public void AddTab(GamingMonitor.TabPage.Profile.ProfileInfo info)
        {
            TabCollection.Add(PageUnit.CreateTabInfo(PageFactory.PageType.Custom, info, TabCollection.Count));
            DataCenter.CustomNumber = TabCollection.Count - 1;
            AppLinkFilter.GetInstance().SetProfileCollection(TabCollection);
        }

        /// <summary>
        /// The custom profile whose page this is; null for the standard profile's page.
        /// </summary>
        public GamingMonitor.TabPage.Profile.ProfileInfo GetPageProfile(UserControl page)
        {
            UserControl cached;
            TabInfo tab = TabCollection.Skip(1).FirstOrDefault(t => tabContents.TryGetValue(t.Info.FileName, out cached) && cached == page);
            return tab == null ? null : tab.Info;
        }

        /// <summary>
        /// A renamed profile keeps its page under its new name.
        /// </summary>
        public void RenameTab(string fileName, string newFileName)
        {
            UserControl page;
            if (tabContents.TryGetValue(fileName, out page))
            {
                tabContents.Remove(fileName);
                tabContents[newFileName] = page;
            }
        }

        /// <summary>
        /// A deleted profile loses its tab and its page.
        /// </summary>
        public void RemoveTab(string fileName)
        {
            for (int i = TabCollection.Count - 1; i > 0; i--)
            {
                if (TabCollection[i].Info.FileName == fileName)
                {
                    TabCollection.RemoveAt(i);
                }
            }
            tabContents.Remove(fileName);
            DataCenter.CustomNumber = TabCollection.Count - 1;
            AppLinkFilter.GetInstance().SetProfileCollection(TabCollection);
        }
    }
}
