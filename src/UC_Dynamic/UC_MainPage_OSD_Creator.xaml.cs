using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GamingMonitor;
using GamingMonitor.AIPage;
using GamingMonitor.Interface;
using GamingMonitor.Monitor;
using GamingMonitor.TabPage;

namespace UC_Dynamic
{
    /// <summary>
    /// The creator OSD as the host shows it (PluginClass.MapToContent puts it in the host's grid): a bar
    /// with the smart profile and ambient light buttons, and TabContent, which shows the page of the
    /// selected profile (a UC_MainPage_Creator, through PageFactory).
    /// </summary>
    public partial class UC_MainPage_OSD_Creator : UserControl, IMicroKey
    {
        public MainPageOSDViewModel_Creator viewModel = new MainPageOSDViewModel_Creator();

        private bool ambientLightRequested = false;

        public UC_MainPage_OSD_Creator()
        {
            InitializeComponent();
            AmbientLightUnit.GetInstance().onTaskFinished += AmbientLight_onTaskFinished;
            DeviceCoordinator.GetInstance().OnInitialDone += DeviceCoordinator_OnInitialDone;
            // The face view model reports into the capture page and the face window also when
            // the smart profile starts from this bar, so they are ready from the start.
            DataCenter._FaceRecognition_Capture_Creator = new UC_FaceRecognition_Capture_Creator();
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
            if (TabContent.Children.Count > 0 || DataCenter.CreatorMonitorModelList.Count <= 0)
                return;
            viewModel.LoadTabList();
            UserControl page = viewModel.GetTabContent(viewModel.TabCollection[0].Info.FileName);
            if (page != null)
            {
                TabContent.Children.Add(page);
                UC_MainPage_OSD.LoadMonitorStatus((ITabPage)page, ((UC_MainPage_Creator)page).viewModel);
                ((ITabPage)page).Select();
                MicroKeyUnit.GetInstance().AddKeyFunction(this);
            }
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
                new W_OSDPopContent(new UC_FaceRecognition_Creator(), ref DataCenter._W_OSDPopContent);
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
            DataCenter.viewModel_Creator.SetBackStopRecEnable(false);
            DataCenter.viewModel_Creator.UserFaceRecognization();
        }

        /// <summary>
        /// The smart profile can run only when the model has it and a face user is saved.
        /// </summary>
        public bool Check_SmartProfile()
        {
            if (DataCenter.viewModel_Creator == null)
            {
                DataCenter.viewModel_Creator = new ViewModel();
            }
            return DataCenter.iSSupportSmartProfile_Creator && DataCenter.UserInfo_Creator.Count != 0;
        }

        public void StopFaceRecognition()
        {
            if (DataCenter.viewModel_Creator != null)
            {
                DataCenter.viewModel_Creator.SetBackStopRecEnable(true);
                DataCenter.viewModel_Creator.StopFaceRecognization();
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
                    DataCenter.UC_MainPage_Creator.SwitchToProfile(viewModel.TabCollection[value + 1].Info.FileName);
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
    /// The profiles of the creator OSD: tab 0 is the standard profile, tabs 1.. the custom ones. Each
    /// profile's page is built once, when it is first asked for.
    /// </summary>
    public class MainPageOSDViewModel_Creator
    {
        public ObservableCollection<TabInfo> TabCollection = new ObservableCollection<TabInfo>();

        private Dictionary<string, UserControl> tabContents = new Dictionary<string, UserControl>();

        public void LoadTabList()
        {
            TabCollection = PageUnit_Creator.GetInstance().LoadTabList();
            tabContents.Clear();
            DataCenter.StandardNumber_Creator = Enum.GetNames(typeof(UC_MainPage_Creator.MainMenuItem)).Length;
            DataCenter.CustomNumber_Creator = TabCollection.Count - 1;
            DataCenter.CurProfile_Creator = TabCollection[0].Info;
            HandOverTabs();
        }

        /// <summary>
        /// AppLinkFilter switches these profiles when no gaming monitor is there; with both kinds it keeps
        /// the gaming shell's.
        /// </summary>
        private void HandOverTabs()
        {
            if (DataCenter.GamingMonitorModelList.Count <= 0)
                AppLinkFilter.GetInstance().SetProfileCollection(TabCollection);
        }

        public UserControl GetTabContent(string fileName)
        {
            UserControl page;
            if (tabContents.TryGetValue(fileName, out page))
                return page;
            foreach (TabInfo tab in TabCollection)
            {
                if (tab.Info.FileName == fileName)
                {
                    DataCenter.MonitorOSDType = true;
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
        /// Marks the profile whose page was just put in TabContent as the selected tab and the
        /// current profile.
        /// </summary>
        public void SetPreProfile(string fileName)
        {
            foreach (TabInfo tab in TabCollection)
            {
                tab.TabSelected = tab.Info.FileName == fileName;
                if (tab.TabSelected)
                {
                    DataCenter.CurProfile_Creator = tab.Info;
                    DataCenter.CurrentFileName_Creator = fileName;
                }
            }
        }

        /// <summary>
        /// A profile added from the mode bar gets its tab; its page is built when it is shown.
        /// </summary>
        public void AddTab(GamingMonitor.TabPage.Profile.ProfileInfo info)
        {
            TabCollection.Add(PageUnit.CreateTabInfo(PageFactory.PageType.Custom, info, TabCollection.Count));
            DataCenter.CustomNumber_Creator = TabCollection.Count - 1;
            HandOverTabs();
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
            DataCenter.CustomNumber_Creator = TabCollection.Count - 1;
            HandOverTabs();
        }
    }
}
