/*
 * Builds a page that shows a split-window layout preview and connects the current monitor profile
 * to a page view model. The constructor reads a comma-separated list of paths and a layout name
 * from the registry, loads up to five icons, then places, shows or hides the five icon slots over
 * the layout picture. It also creates the shared scenario-action and split-window feature objects
 * and subscribes to their events. Init must run after the DataContext holds a ProfileInfo: it
 * wraps that profile in a PageCtrlViewModel, subscribes to its events, makes it the DataContext,
 * sends one client message and may call CheckHDR, which queries the monitor and sets the profile's
 * PreFix and HDCR command name. When the split-window feature finishes moving windows, the tooltip
 * of the split button is picked from which icon slots still show the default image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.Interface;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingOSDLiteLibrary;
using Microsoft.Win32.TaskScheduler;
using MonitorControlLibrary;
using GamingMonitor.Features.ScenarioActions;
using SecondScreenLibrary;
using BrightnessDetectLibrary;
using GamingMonitor.Helper;
using System.Windows.Threading;
using GamingMonitor.Features;
using GamingMonitor.Features.ScenarioActions.Control;

namespace UC_Dynamic
{
    /// <summary>
    /// Interaction logic for UC_MainPage.xaml
    /// </summary>
    public partial class UC_MainPage : UserControl, ITabPage
    {
        /// <summary>
        /// Count of stack buttons, set to 15 here.
        /// </summary>
        public int StackButtonArraySize = 15;

        public List<string> StackButtonNameArray = new List<string>();
        public List<string> StringStyleArray = new List<string>();

        public List<ProfileInfo> ModeProfiles = new List<ProfileInfo>();

        public PageCtrlViewModel viewModel = null;

        private string CurProfileName = string.Empty;

        public event EventHandler OnDelect;
        public event EventHandler OnChangeProfile;
        public event EventHandler OnLoadProfileDone;
        public event EventHandler OnApplySetting;
        public event EventHandler OnSettingDone;
        public event EventHandler OnFreeSyncChange;
        public event EventHandler OnControlInitDone;
        public event EventHandler OnCheckMonitor;
        public event EventHandler OnAfterCheckCommandDone;

        private ResourceDictionary MultiLang;

        private ResourceDictionary rStyleDictionary = null;

        public DeviceCoordinator devCoordinator = null;

        /// <summary>
        /// Starts at -1, a value no valid zero-based mode index can take.
        /// </summary>
        private int lastMode = -1;

        private ThreadStart ThreadStart_ReflashUI_Function;
        private Thread Thread_ReflashUI_Function;

        public UC_SyncBTN[] StackButtonArray;
        public int IconCount;

        private string ItemStyle;
        private string CustomRadioButtonName;

        public static BitmapImage Icon_Temp;
        public BitmapImage[] Icon_Temp_Array;
        public BitmapImage Background_Temp;
        public string[] Array_Reg_Action_Path;
        public string[] Array_Reg_Action_Path_Temp;
        public string[] Array_Reg_PIP;
        public string[] Array_Reg_PBP;
        public DeviceCoordinator Micro_devCoordinator;
        private byte[] JSON_Bytes;

        /// <summary>
        /// Lock object reserved for the mode radio buttons.
        /// </summary>
        private object ModeRbtnLock = new object();

        private string deleteProfileName = string.Empty;

        private ProfileEditor EditorHandle = ProfileEditor.GetInstance();

        public string Reg_Action_Type = "";
        private string Reg_Action_Path = "";
        public string Reg_PIP = "";
        public string Reg_PBP = "";
        /// <summary>
        /// Starts as the ModelType enum value cast from -1.
        /// </summary>
        public MonitorFactory.ModelType Micro_CurrentModel = (MonitorFactory.ModelType)(-1);

        public bool bWindow = true;

        /// <summary>
        /// Static, so every page instance shares one object; each constructor call replaces it with
        /// a new CtrlFeatures and subscribes this page to the new one.
        /// </summary>
        public static CtrlFeatures liteWindow;

        /// <summary>
        /// Pack URI of the default icon image. An icon slot whose Source prints as this string is
        /// treated as empty by the split-button checks in the constructor and in
        /// liteWindow_OnMoveWindowCompleted.
        /// </summary>
        public string RESOURCE_IMAGE_FOLDER_PATH = "pack://application:,,,/UC_Gaming_OSD;Component/Images/Gaming/SplitWindow/DefaultIcon.png";

        List<RadioButton> GameTimerRbtnList = new List<RadioButton>();

        private ProfileEditor editor = ProfileEditor.GetInstance();

        /// <summary>
        /// Three setting states with fixed integer values 0, 1 and 2; settingStatus starts at Idle.
        /// </summary>
        private enum SettingStatus : int
        {
            Idle = 0,
            Setting = 1,
            Running = 2,
        }
        private SettingStatus settingStatus = SettingStatus.Idle;
        private ProfileManager profileMagr = null;
        private MonitorDetector monitorDetector = null;
        private MonitorCtrlUnit monitorCtrlUnit = null;
        private MonitorUnit monitorUnit = null;
        private ProfileConverter pConvert = null;
        private ProfileEditor pEditor = null;
        private int eventCount = 0;
        private ProfileInfo profile;

        private UC_HWQuickSetting _UC_HWQuickSetting;
        private UC_SplitWindowSetting _UC_SplitWindowSetting;
        private UC_OSDUISetting _UC_OSDUISetting;
        private UC_Add_Profile _UC_Add_Profile;

        /// <summary>
        /// True only while Init itself sets PIP_PBP_start_toggle, so a check of this flag can
        /// separate that code-driven change from a user click.
        /// </summary>
        public bool PiPPbPSelfChecked = false;

        private PageUnit pageUnit = null;

        /// <summary>
        /// Only the visual setup happens here. Profile and device wiring wait for Init, because
        /// Init needs the DataContext that is assigned after construction.
        /// </summary>
        public UC_MainPage()
        {
            InitializeComponent();
            MultiLang = Application.Current.Resources;

            // Caches in DataCenter whether the monitor was detected at the moment the page is
            // built.
            DataCenter.PELRAVELMonitorDetect = MonitorControlLibrary.Helper.MonitorHelper.IsDetected();

            monitorUnit = MonitorControlLibrary.MonitorUnit.GetInstance();

            // Fixed at five entries, one for each icon slot BoundsImage_Icon1 to
            // BoundsImage_Icon5.
            Array_Reg_Action_Path = new string[5];
            Reg_Action_Path = CRegistry.GetKeyValue("", "Reg_Action_Path");
            // Split on commas. "a,b" gives two entries, and an empty registry value gives one
            // empty entry that still passes through the loop below.
            Array_Reg_Action_Path_Temp = Reg_Action_Path.Split(',');
            Icon_Temp_Array = new BitmapImage[Array_Reg_Action_Path.Length];

            // Both bounds are needed: the registry list can be shorter or longer than five. With
            // seven entries only the first five are used. With two entries, slots 3 to 5 keep the
            // Source the XAML gave them.
            for (int i = 0; i < Array_Reg_Action_Path_Temp.Length && i < Array_Reg_Action_Path.Length; i++)
            {
                Array_Reg_Action_Path[i] = Array_Reg_Action_Path_Temp[i];
                Icon_Temp_Array[i] = GetBitmapImage(Array_Reg_Action_Path[i]);

                // A null image leaves the slot's current Source unchanged, so the default icon
                // stays in place.
                if (Icon_Temp_Array[i] != null)
                {
                    if (i == 0)
                        BoundsImage_Icon1.Source = Icon_Temp_Array[i];
                    else if (i == 1)
                        BoundsImage_Icon2.Source = Icon_Temp_Array[i];
                    else if (i == 2)
                        BoundsImage_Icon3.Source = Icon_Temp_Array[i];
                    else if (i == 3)
                        BoundsImage_Icon4.Source = Icon_Temp_Array[i];
                    else if (i == 4)
                        BoundsImage_Icon5.Source = Icon_Temp_Array[i];
                }
            }

            // Enabled by default. Each layout case below disables it only when every icon slot
            // that layout shows still has the default image.
            MainPageSplitButton.IsEnabled = true;
            
            Reg_Action_Type = CRegistry.GetKeyValue("", "Reg_Action_Type");

            // Picks the preview picture and the icon positions for the stored layout name. "None",
            // "Single" and any unknown or empty value fall into the default branch and use the
            // single-window layout.
            switch (Reg_Action_Type)
            {
                case "None":
                case "Single":
                default:
                    BoundsImage_Window.Source = this.TryFindResource("Pic_singleWindow") as BitmapImage;
                    // Margins are left and top offsets inside the preview. Only Icon1 is placed
                    // here, because this layout shows a single slot.
                    BoundsImage_Icon1.Margin = new Thickness(157, 82, 0, 0);

                    // Single layout: the button is disabled when the only visible slot still shows
                    // the default image. For example, an empty path list leaves Icon1 at the
                    // default, so the button starts disabled.
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                        MainPageSplitButton.IsEnabled = false;

                    break;
                // Dual layouts place two icons side by side or stacked, and disable the button
                // only when both slots are default.
                case "DualHorizontal":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowHorizontal") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 82, 0, 0);

                    // The conditions use &&, so a single custom icon in either slot keeps the
                    // button enabled.
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                case "DualHorizontalLeft":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowHorizontalLeft") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(97, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(277, 82, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                case "DualVertical":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowVertical") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(157, 37, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(157, 135, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                // Triple layouts place three icons, and all three must be default to disable the
                // button.
                case "TripleLeft":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindow") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                case "TripleRight":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowRight") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 82, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                case "TripleTop":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowTop") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(157, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                case "TripleBottom":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowBottom") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 135, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                case "TripleBalance":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowBalance") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(38, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(277, 82, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Quad uses a 2x2 grid. The columns sit at left 68 and 247 and the rows at top 30
                // and 134.
                case "Quad":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_window_quad") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(247, 134, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }


                    break;
                // Five-slot layouts put Icon3 in the centre column and two icons in each outer
                // column. The outer offsets differ between the two variants (23/292 against
                // 37/277).
                case "QuintupleCenterFor27":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_quintupleCenter") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(23, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(23, 135, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(292, 30, 0, 0);
                    BoundsImage_Icon5.Margin = new Thickness(292, 135, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                        && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                        && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                        && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                        && BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                        )
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
                case "QuintupleCenterFor24":
                    BoundsImage_Window.Source = this.TryFindResource("Pic_quintupleCenter24") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(37, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(37, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(277, 30, 0, 0);
                    BoundsImage_Icon5.Margin = new Thickness(277, 134, 0, 0);

                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                    && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                    && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                    && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                    && BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH
                    )
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }

                    break;
            }

            // A second switch on the same name sets visibility. Single shows one slot, dual two,
            // triple three, quad four and quintuple five, and the rest are Hidden so they keep
            // their layout space. This keeps the visible count in line with the slots tested in
            // the first switch.
            switch (Reg_Action_Type)
            {
                case "None":
                case "Single":
                default:
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Hidden;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "DualHorizontal":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "DualHorizontalLeft":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "DualVertical":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleLeft":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleRight":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleTop":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleBottom":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleBalance":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "Quad":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Visible;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "QuintupleCenterFor27":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Visible;
                    BoundsImage_Icon5.Visibility = Visibility.Visible;
                    break;
                case "QuintupleCenterFor24":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Visible;
                    BoundsImage_Icon5.Visibility = Visibility.Visible;
                    break;
            }

            // Replaces the shared scenario-action object in DataCenter every time a page is
            // constructed.
            DataCenter._CtrlScenarioAction = new CtrlScenarioAction();
            liteWindow = new CtrlFeatures();
            // Subscribes to the new static liteWindow. Handlers on an older instance stay attached
            // to that older object.
            liteWindow.OnMoveWindowCompleted += new EventHandler(liteWindow_OnMoveWindowCompleted);
            liteWindow.OnSplitWindowActStart += new EventHandler(LiteWindow_OnSplitWindowActStart);
        }

        /// <summary>
        /// Precondition: DataContext must hold a ProfileInfo when this runs, because it is read
        /// with 'as' and dereferenced at once. Afterwards the DataContext is the view model, so the
        /// cast at the next line would give null on a later call.
        /// </summary>
        public void Init()
        {
            // With no model in the list, nothing is wired: viewModel stays null and DataContext
            // keeps the profile.
            if (DataCenter.GamingMonitorModelList.Count <= 0) return;

            viewModel = new PageCtrlViewModel();
            ProfileInfo profile = this.DataContext as ProfileInfo;
            int value = 0;
            // Uses the selected index stored before this call. The index is refreshed from
            // monitorCtrlUnit only near the end of Init.
            monitorUnit.GetMonitorStatus(MonitorControlLibrary.CommandType.GET_REMOTE_CONTROL, DataCenter.PelravelCurrentSelectedIndex, out value);
            // The GET_REMOTE_CONTROL reading is written into the profile's AdaptiveSync CmdValue
            // before the view model checks and adopts the profile.
            profile.Gaming.AdaptiveSync.CmdValue = value;
            this.viewModel.CheckProfileData(profile);
            this.viewModel.CurProfile = profile;
            // All handlers are attached before viewModel.Init(), so events raised during its
            // initialisation already reach this page.
            viewModel.OnApplySettingDone += new EventHandler(viewModel_OnApplySettingDone);
            viewModel.OnGetMonitorStatus += new EventHandler(viewModel_OnGetMonitorStatus);
            viewModel.OnOneSettingDone += new EventHandler(viewModel_OnOneSettingDone);
            viewModel.OnHotkeyCrosshair += new EventHandler(viewModel_OnHotkeyCrosshair);
            viewModel.OnRemoteApplySettingDone += new EventHandler(viewModel_OnRemoteApplySettingDone);
            viewModel.OnRemoteCheckMonitorStatus += new EventHandler(viewModel_OnRemoteCheckMonitorStatus);
            viewModel.OnRemoteSendAdaptiveSync += new EventHandler(viewModel_OnRemoteSendAdaptiveSync);
            viewModel.OnRemote += new PageCtrlViewModel.Remote_OnRemote(viewModel_OnRemote);
            viewModel.OnCommandSent += new EventHandler(viewModel_OnCommandSent);
            viewModel.OnDisplayFrequencyChange += new EventHandler(viewModel_OnDisplayFrequencyChange);
            viewModel.OnCheckMonitorStatus += new EventHandler(viewModel_OnCheckMonitorStatus);
            viewModel.OnCheckInputSource += new EventHandler(viewModel_OnCheckInputSource);
            viewModel.OnCheckFreeSycnStatus += new EventHandler(viewModel_OnCheckFreeSycnStatus);
            viewModel.OnSendAdaptiveSync += new EventHandler(viewModel_OnSendAdaptiveSync);
            viewModel.OnRemoteCheckInputSource += new EventHandler(viewModel_OnRemoteCheckInputSource);
            viewModel.OnRemoteCheckFreeSyncStatus += new EventHandler(viewModel_OnRemoteCheckFreeSyncStatus);
            viewModel.OnAfterCheckingCommandSetting += new EventHandler(viewModel_OnAfterCheckingCommandSetting);
            viewModel.OnAfterCheckingProfileSetting += new EventHandler(viewModel_OnAfterCheckingProfileSetting);
            viewModel.OnRemoteAfterCheckingCommandSetting += new EventHandler(viewModel_OnRemoteAfterCheckingCommandSetting);
            viewModel.OnRemoteAfterCheckingProfileSetting += new EventHandler(viewModel_OnRemoteAfterCheckingProfileSetting);
            viewModel.OnOneKeyChecking += new PageCtrlViewModel.dlg_OneKeyChecking(ViewModel_OnOneKeyChecking);
            viewModel.OnHotkeySendCMD += new PageCtrlViewModel.dlg_OnHotkeySendCMD(ViewModel_OnHotkeySendCMD);
            viewModel.Init();
            RemoveEvent();
            // From here on, bindings resolve against the view model and no longer against the raw
            // profile.
            this.DataContext = viewModel;
            LoadModeProfiles();
            // Read after LoadModeProfiles, so it takes the file name of whatever CurProfile the
            // view model holds at that point.
            this.CurProfileName = this.viewModel.CurProfile.FileName;

            pEditor = ProfileEditor.GetInstance();

            UpdateUI();

            // Shared DataCenter instances are created only once. Later Init calls on any page
            // reuse them.
            if (DataCenter._UC_SplitWindowSetting == null)
            {
                DataCenter._UC_SplitWindowSetting = new UC_SplitWindowSetting();
            }

            if (DataCenter._Mode_Detail_Setting == null)
            {
                DataCenter._Mode_Detail_Setting = new UC_Mode_Detail_Setting();
            }

            // The flag brackets the toggle assignment, so the Checked and Unchecked changes caused
            // here happen while it is true.
            PiPPbPSelfChecked = true;

            // A CmdValue of 0 unchecks the toggle, and any other value, including negative ones,
            // checks it.
            if (viewModel.CurProfile.PIPPBP.PIPPBPOff.CmdValue == 0)
                PIP_PBP_start_toggle.IsChecked = false;
            else
                PIP_PBP_start_toggle.IsChecked = true;

            PiPPbPSelfChecked = false;

            #region 初始化避免弱光视窗未设定时Korean视窗影响
            JSON_Bytes = null;
            // "False" becomes five ASCII bytes.
            JSON_Bytes = Encoding.ASCII.GetBytes("False");

            // Array.Resize keeps the existing leading bytes. The command keeps its first three
            // bytes and grows to 3 + 5 = 8 bytes, and the text goes into indexes 3 to 7.
            System.Array.Resize(ref DataCenter.CMD_MicroKeyWaitDC, 3 + JSON_Bytes.Length);

            System.Array.Copy(JSON_Bytes,
                     0,
                     DataCenter.CMD_MicroKeyWaitDC,
                     3,
                     JSON_Bytes.Length);

            // Sends the rebuilt command through the common client under this component's ID. The
            // buffer stays resized in DataCenter for later senders.
            CS_CommonAPI.C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKeyWaitDC);
            #endregion

            // Singletons are fetched again here, after the view model is ready. pEditor and editor
            // end up pointing at the same instance that GetInstance returns.
            monitorUnit = MonitorUnit.GetInstance();
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            pConvert = ProfileConverter.GetInstance();
            editor = ProfileEditor.GetInstance();
            devCoordinator = DeviceCoordinator.GetInstance();
            // Refreshes the monitor count and the selected index before the curve-mode query,
            // which then targets the current monitor.
            DataCenter.PelravelMonitorNumber = devCoordinator.GetMonitors();
            DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
            monitorUnit.GetMonitorStatus(CommandType.GET_CURVE_MODE, DataCenter.PelravelCurrentSelectedIndex, out value);

            // Only a curve-mode reading of exactly 1 triggers CheckHDR. Its boolean result is not
            // used here.
            if (value == 1)
                CheckHDR();
        }

        #region LiteWindow API Event
        /// <summary>
        /// Has an empty body, so the split-action start event changes nothing on this page.
        /// </summary>
        private void LiteWindow_OnSplitWindowActStart(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Chooses the split button's tooltip from how many icon slots, counted from Icon2 upward,
        /// no longer show the default image. Icon1 is never tested. The first branch whose slot
        /// pattern matches and whose resource text is non-empty wins.
        /// </summary>
        private void liteWindow_OnMoveWindowCompleted(object sender, EventArgs e)
        {
            // All of Icon2 to Icon5 default: the "None" text is used. If that text is empty,
            // control falls through to the later branches and ends in the final else.
            if (BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_None"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_None"].ToString() != null)
            {
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_None"].ToString();
            }
            else if (BoundsImage_Icon2.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Window"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Window"].ToString() != null)
            {
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Window"].ToString();
            }
            else if (BoundsImage_Icon3.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Windows"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Windows"].ToString() != null)
            {
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windows"].ToString();
            }
            else if (BoundsImage_Icon4.Source.ToString() != RESOURCE_IMAGE_FOLDER_PATH &&
            BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH &&
                MultiLang["Text_GamingRM_Window"].ToString() != string.Empty &&
                MultiLang["Text_GamingRM_Window"].ToString() != null)
            {
                MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windows"].ToString();
            }
            else
            {
                try
                {
                    MainPageSplitButton.ToolTip = MultiLang["Text_GamingRM_Windowss"].ToString();
                }
                catch
                {
                }
            }

            // Runs after every tooltip branch, so a completed move always re-enables the button,
            // even when the constructor had disabled it.
            MainPageSplitButton.IsEnabled = true;
        }
        #endregion

        #region 002, 007, 008, 009, 010, 012, 013 指令

        /// <summary>
        /// Queries the monitor in a fixed order and stops at the first match, setting
        /// viewModel.CurProfile.PreFix and the HDCR CommandName. GetHDCR values 4, 5 and 3 map to
        /// PreFix 8, 9 and 10. After that come the HDR mode (PreFix 13), the hyper race mode
        /// (PreFix 1), the bright frame mode (PreFix 11) and the remote-control status (PreFix 12),
        /// each matched when the reading is 1. When nothing matches, PreFix falls back to 1 with
        /// "Native". Requires Init to have created viewModel, and the method always returns false.
        /// </summary>
        private bool CheckHDR()
        {
            int data = 0;

            // One out variable is reused for every query. Each later query overwrites it and runs
            // only when every earlier reading failed to match.
            monitorUnit.GetHDCR(DataCenter.PelravelCurrentSelectedIndex, out data);

            if (data == 4)
            {
                viewModel.CurProfile.PreFix = 8;
                viewModel.CurProfile.Gaming.HDCR.CommandName = "EyeEazing HDR";
            }
            else if (data == 5)
            {
                viewModel.CurProfile.PreFix = 9;
                viewModel.CurProfile.Gaming.HDCR.CommandName = "EyeEazing Brightness";
            }
            else if (data == 3)
            {
                viewModel.CurProfile.PreFix = 10;
                viewModel.CurProfile.Gaming.HDCR.CommandName = "EyeEazing Contrast";
            }
            else
            {
                // Reached for any GetHDCR value other than 3, 4 or 5, for example 0.
                monitorUnit.GetMonitorStatus(CommandType.GET_HDR_MODE, DataCenter.PelravelCurrentSelectedIndex, out data);

                if (data == 1)
                {
                    viewModel.CurProfile.PreFix = 13;
                    viewModel.CurProfile.Gaming.HDCR.CommandName = "HDR";
                }
                else
                {
                    monitorUnit.GetMonitorStatus(CommandType.GET_HYPER_RACE_MODE, DataCenter.PelravelCurrentSelectedIndex, out data);

                    if (data == 1)
                    {
                        // A hyper race reading of 1 gives the same PreFix 1 and "Native" name as
                        // the final fallback.
                        viewModel.CurProfile.PreFix = 1;
                        viewModel.CurProfile.Gaming.HDCR.CommandName = "Native";
                    }
                    else
                    {
                        monitorUnit.GetMonitorStatus(CommandType.GET_BRIGHT_FRAME_MODE, DataCenter.PelravelCurrentSelectedIndex, out data);

                        if (data == 1)
                        {
                            viewModel.CurProfile.PreFix = 11;
                            viewModel.CurProfile.Gaming.HDCR.CommandName = "Low Blue Light";
                        }
                        else
                        {
                            // The remote-control status queried here is the same one Init stores
                            // in AdaptiveSync.CmdValue. A reading of 1 gives PreFix 12.
                            monitorUnit.GetMonitorStatus(CommandType.GET_REMOTE_CONTROL, DataCenter.PelravelCurrentSelectedIndex, out data);

                            if(data == 1)
                            {
                                viewModel.CurProfile.PreFix = 12;
                                viewModel.CurProfile.Gaming.HDCR.CommandName = "ECO Mode";
                            }
                            else
                            {
                                // Fallback when every query returns something other than its match
                                // value: PreFix 1 and "Native".
                                viewModel.CurProfile.PreFix = 1;
                                viewModel.CurProfile.Gaming.HDCR.CommandName = "Native";
                            }
                        }
                    }

                }

            }

            return false;
        }
        #endregion
    }
}
