/*
 * A WPF user control that, when constructed, rebuilds a preview of the saved split-window layout
 * from two registry values: a comma-separated list of up to five action paths and a layout type.
 * It places up to five icon images over a layout picture and keeps the split button enabled unless
 * every icon slot the layout checks still shows the image named by RESOURCE_IMAGE_FOLDER_PATH. The
 * constructor also replaces the shared scenario-action object in DataCenter and the static
 * CtrlFeatures instance, which the click and resize handlers use later. SubscribeEvent connects
 * the control to the view model, DataCenter, the editor, the page unit, the child setting
 * controls, PdfCanvas and the main window, so the fields it touches must be assigned before it
 * runs. The click handlers show panels or dialogs, or pass the request on to the scenario-action
 * object.
 */
using GamingMonitor;
using GamingMonitor.Features;
using GamingMonitor.Features.ScenarioActions.Control;
using GamingMonitor.Helper;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Timer = System.Timers.Timer;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_MainPage_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_MainPage_Creator : System.Windows.Controls.UserControl, GamingMonitor.Interface.ITabPage
    {
        #region Attributes/Parameters
        public List<GamingMonitor.TabPage.Profile.ProfileInfo> ModeProfiles;
        /// <summary>
        /// Taken from the ProfileEditor_Creator singleton when the control is created. The separate
        /// pEditor field, not this one, is the editor whose event SubscribeEvent attaches to.
        /// </summary>
        private GamingMonitor.TabPage.Profile.ProfileEditor_Creator editor = GamingMonitor.TabPage.Profile.ProfileEditor_Creator.GetInstance();

        /// <summary>
        /// SubscribeEvent attaches to this view model's OnListChange, so the owner must assign it
        /// before calling SubscribeEvent.
        /// </summary>
        public GamingMonitor.TabPage.Control.PageCtrlViewModel_Creator viewModel;

        private ResourceDictionary MultiLang;

        public List<string> StackButtonNameArray = new List<string>();
        public List<string> StringStyleArray = new List<string>();
        ResourceDictionary rStyleDictionary;

        public GamingMonitor.DeviceCoordinator devCoordinator;

        ThreadStart ThreadStart_ReflashUI_Function;
        Thread Thread_ReflashUI_Function;

        public UC_SyncBTN[] StackButtonArray;
        public int IconCount;

        public int StackButtonArraySize = 15;
        //ItemStyle
        String ItemStyle;
        String CustomRadioButtonName;

        string CurProfileName = string.Empty;

        GamingMonitor.TabPage.Profile.ProfileManager profileMagr;
        GamingMonitor.Helper.MonitorDetector monitorDetector;
        GamingMonitor.MonitorCtrlUnit monitorCtrlUnit;
        MonitorControlLibrary.MonitorUnit monitorUnit;
        GamingMonitor.TabPage.Profile.ProfileConverter pConvert;
        /// <summary>
        /// SubscribeEvent attaches to this editor's On100HzStatusChange event. It is not assigned
        /// in the constructor, so it must be set before SubscribeEvent runs.
        /// </summary>
        GamingMonitor.TabPage.Profile.ProfileEditor_Creator pEditor;

        int eventCount = 0;
        int lastMode = -1;

        SettingStatus settingStatus = SettingStatus.Idle;

        GamingMonitor.TabPage.Profile.ProfileInfo profile;

        /// <summary>
        /// SubscribeEvent attaches to this child control's OnCancelClick, so it must be assigned
        /// before that call.
        /// </summary>
        private UC_SplitWindowSetting_Creator _UC_SplitWindowSetting_Creator;

        private UC_OSDUISetting_Creator _UC_OSDUISetting_Creator;

        private UC_Add_Profile_Creator _UC_Add_Profile_Creator;

        public event EventHandler OnDelect;

        /// <summary>
        /// SubscribeEvent attaches two handlers to this page unit: one for device selection changes
        /// and one for monitor status changes.
        /// </summary>
        private GamingMonitor.TabPage.PageUnit_Creator pageUnit;
        public event EventHandler OnChangeProfile;

        public event EventHandler OnLoadProfileDone;

        public event EventHandler OnApplySetting;

        public event EventHandler OnSettingDone;

        public event EventHandler OnFreeSyncChange;

        public event EventHandler OnControlInitDone;

        public event EventHandler OnCheckMonitor;

        public event EventHandler OnAfterCheckCommandDone;

        public static BitmapImage Icon_Temp;
        /// <summary>
        /// Sized in the constructor to match the five path slots. Index n holds the bitmap loaded
        /// for slot n, or null when that slot has no entry or no image could be loaded.
        /// </summary>
        public BitmapImage[] Icon_Temp_Array;
        public BitmapImage Background_Temp;

        //Split Handle 
        public string[] Array_Reg_Action_Path;
        /// <summary>
        /// Holds the raw result of splitting the registry value, so it can have more or fewer than
        /// five entries. Only the first five are copied into Array_Reg_Action_Path.
        /// </summary>
        public string[] Array_Reg_Action_Path_Temp;

        private List<RadioButton> GameTimerRbtnList = new List<RadioButton>();
        private Object ModeRbtnLock = new Object();
        private string deleteProfileName = string.Empty; //save the profile name which be deleted
        /// <summary>
        /// Supplies the current profile name and file type to the split button. It must be assigned
        /// before that button is clicked.
        /// </summary>
        public GamingMonitor.DeviceCoordinator Micro_devCoordinator;
        /// <summary>
        /// Read from the registry once, in the constructor. It selects the preview layout and is
        /// later passed unchanged to the hardware quick-setting handler, so later registry changes
        /// are not picked up here.
        /// </summary>
        public string Reg_Action_Type = "";
        private string Reg_Action_Path = "";

        public string[] Array_Reg_PIP;
        public string[] Array_Reg_PBP;
        public string Reg_PIP = "";
        public string Reg_PBP = "";

        /// <summary>
        /// Nine mode names in a fixed order.
        /// </summary>
        private List<String> CreatorMenu = new List<string>() { "User", "Adobe RGB", "Display P3", "sRGB", "Movie", "Office", "Black-White", "DICOM", "Anti-Blue" };

        /// <summary>
        /// Starts as -1 cast to ModelType rather than as one of the enum's named members.
        /// </summary>
        public MonitorControlLibrary.MonitorFactory.ModelType Micro_CurrentModel = (MonitorControlLibrary.MonitorFactory.ModelType)(-1);

        //File Choosing
        private byte[] JSON_Bytes;
        /// <summary>
        /// Static, so all instances share it. Each constructor replaces it with a new CtrlFeatures
        /// and attaches that instance's handlers. MainWindow_SizeChanged always uses whichever
        /// object was assigned last.
        /// </summary>
        public static GamingMonitor.Features.CtrlFeatures liteWindow;

        public bool PiPPbPSelfChecked;
        public bool bWindow = true;
        /// <summary>
        /// Despite its name, this holds the pack URI of a single image file. The constructor
        /// compares each icon's Source string against it to decide whether the split button stays
        /// enabled.
        /// </summary>
        public string RESOURCE_IMAGE_FOLDER_PATH = "pack://application:,,,/UC_Gaming_OSD;Component/Images/Gaming/SplitWindow/DefaultIcon.png";
        #endregion
        #region Inittial Method
        public UC_MainPage_Creator()
        {
            InitializeComponent();
            // Keeps a reference to the application-wide resource dictionary rather than loading a
            // separate one.
            MultiLang = Application.Current.Resources;

            // Monitor detection runs once per construction, and its result is stored in the shared
            // DataCenter field.
            DataCenter.PELRAVELMonitorDetect = MonitorControlLibrary.Helper.MonitorHelper.IsDetected();
            monitorUnit = MonitorControlLibrary.MonitorUnit.GetInstance();

            //Split Divicded Init
            Array_Reg_Action_Path = new string[5];
            // Comma-separated list of action paths saved for the split-window slots.
            Reg_Action_Path = CRegistry.GetKeyValue("", "Reg_Action_Path");
            // For example, "a.exe,b.exe" splits into two entries, so slots 0 and 1 are filled and
            // slots 2 to 4 stay null. An empty string still splits into one empty entry, so slot 0
            // then gets an empty path.
            Array_Reg_Action_Path_Temp = Reg_Action_Path.Split(',');
            Icon_Temp_Array = new BitmapImage[Array_Reg_Action_Path.Length];
            // The loop runs over the stored entries, up to the five slots. Slots with no entry keep
            // a null path and a null icon.
            for (int n = 0; n < Array_Reg_Action_Path_Temp.Length && n < Array_Reg_Action_Path.Length; n++)
            {
                Array_Reg_Action_Path[n] = Array_Reg_Action_Path_Temp[n];

                // The bitmap is loaded from the slot's path. A null result leaves the XAML-defined
                // source of the matching icon untouched, because the assignment below is skipped.
                Icon_Temp_Array[n] = GetBitmapImage(Array_Reg_Action_Path[n]);


                if (Icon_Temp_Array[n] != null)
                {
                    // Slot n maps to BoundsImage_Icon(n+1). The default branch is never reached,
                    // because the loop stops at five slots.
                    switch (n)
                    {
                        case 0:
                            BoundsImage_Icon1.Source = Icon_Temp_Array[n];
                            break;
                        case 1:
                            BoundsImage_Icon2.Source = Icon_Temp_Array[n];
                            break;
                        case 2:
                            BoundsImage_Icon3.Source = Icon_Temp_Array[n];
                            break;
                        case 3:
                            BoundsImage_Icon4.Source = Icon_Temp_Array[n];
                            break;
                        case 4:
                            BoundsImage_Icon5.Source = Icon_Temp_Array[n];
                            break;
                        default:
                            break;
                    }
                }


            }

            // The button is enabled first, so the layout switch below only has to turn it off when
            // every icon it checks still shows the image at RESOURCE_IMAGE_FOLDER_PATH.
            MainPageSplitButton.IsEnabled = true;

            Reg_Action_Type = CRegistry.GetKeyValue("", "Reg_Action_Type");

            // Each layout picks a background picture and places its icons with left and top
            // margins. The button is disabled only when all of that layout's icons compare equal
            // to RESOURCE_IMAGE_FOLDER_PATH; one icon with a different source is enough to keep it
            // enabled.
            switch (Reg_Action_Type)
            {
                // "None", "Single", an empty value and any unrecognised value all share this
                // branch: the single-window picture with icon 1 at left 157, top 82.
                case "None":
                case "Single":
                default:
                    BoundsImage_Window.Source = TryFindResource("Pic_singleWindow") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(157, 82, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Two icons side by side at the same top of 82, with lefts of 68 and 247.
                case "DualHorizontal":
                    BoundsImage_Window.Source = TryFindResource("Pic_dualWindowHorizontal") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 82, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Same row as DualHorizontal but shifted right, with lefts of 97 and 277.
                case "DualHorizontalLeft":
                    BoundsImage_Window.Source = TryFindResource("Pic_dualWindowHorizontalLeft") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(97, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(277, 82, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Two icons stacked in the same column at left 157, with tops of 37 and 135.
                case "DualVertical":
                    BoundsImage_Window.Source = TryFindResource("Pic_dualWindowVertical") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(157, 37, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(157, 135, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Icon 1 sits alone in the left column at mid height (top 82). Icons 2 and 3 share
                // the right column at tops 30 and 134.
                case "TripleLeft":
                    BoundsImage_Window.Source = TryFindResource("Pic_tripleWindow") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Mirror of TripleLeft: icons 1 and 2 share the left column and icon 3 sits alone
                // at mid height on the right.
                case "TripleRight":
                    BoundsImage_Window.Source = TryFindResource("Pic_tripleWindowRight") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 82, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Icon 1 is centred on top at left 157. Icons 2 and 3 sit below it at lefts 68 and
                // 247.
                case "TripleTop":
                    BoundsImage_Window.Source = TryFindResource("Pic_tripleWindowTop") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(157, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Icons 1 and 2 sit on top at lefts 68 and 247. Icon 3 is centred below at left
                // 157.
                case "TripleBottom":
                    BoundsImage_Window.Source = TryFindResource("Pic_tripleWindowBottom") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 135, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Three icons in one row at top 82, with lefts of 38, 157 and 277.
                case "TripleBalance":
                    BoundsImage_Window.Source = TryFindResource("Pic_tripleWindowBalance") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(38, 82, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(277, 82, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // A two-by-two grid filled row by row: icons 1 and 2 at top 30, icons 3 and 4 at
                // top 134, with lefts of 68 and 247.
                case "Quad":
                    BoundsImage_Window.Source = TryFindResource("Pic_window_quad") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(68, 134, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(247, 134, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Two icons in the left column, icon 3 in the centre at 157 and 82, and two in the
                // right column. The outer columns sit at 23 and 292.
                case "QuintupleCenterFor27":
                    BoundsImage_Window.Source = TryFindResource("Pic_quintupleCenter") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(23, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(23, 135, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(292, 30, 0, 0);
                    BoundsImage_Icon5.Margin = new Thickness(292, 135, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
                // Same arrangement as QuintupleCenterFor27, but the outer columns move inward to
                // 37 and 277, and the lower row sits at 134 instead of 135.
                case "QuintupleCenterFor24":
                    BoundsImage_Window.Source = TryFindResource("Pic_quintupleCenter24") as BitmapImage;
                    BoundsImage_Icon1.Margin = new Thickness(37, 30, 0, 0);
                    BoundsImage_Icon2.Margin = new Thickness(37, 134, 0, 0);
                    BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
                    BoundsImage_Icon4.Margin = new Thickness(277, 30, 0, 0);
                    BoundsImage_Icon5.Margin = new Thickness(277, 134, 0, 0);
                    if (BoundsImage_Icon1.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon2.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon3.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon4.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH && BoundsImage_Icon5.Source.ToString() == RESOURCE_IMAGE_FOLDER_PATH)
                    {
                        MainPageSplitButton.IsEnabled = false;
                    }
                    break;
            }

            // Visibility follows the number of windows in the layout: 1 for None, Single and
            // unrecognised values, 2 for Dual layouts, 3 for Triple layouts, 4 for Quad and 5 for
            // Quintuple. Hidden icons are not drawn but still take part in layout.
            switch (Reg_Action_Type)
            {
                // Kept as its own case, but it gives the same result as the default branch.
                case "None":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Hidden;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "Single":
                default:
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Hidden;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "DualHorizontal":
                case "DualHorizontalLeft":
                case "DualVertical":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Hidden;
                    BoundsImage_Icon4.Visibility = Visibility.Hidden;
                    BoundsImage_Icon5.Visibility = Visibility.Hidden;
                    break;
                case "TripleLeft":
                case "TripleRight":
                case "TripleTop":
                case "TripleBottom":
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
                case "QuintupleCenterFor24":
                    BoundsImage_Icon1.Visibility = Visibility.Visible;
                    BoundsImage_Icon2.Visibility = Visibility.Visible;
                    BoundsImage_Icon3.Visibility = Visibility.Visible;
                    BoundsImage_Icon4.Visibility = Visibility.Visible;
                    BoundsImage_Icon5.Visibility = Visibility.Visible;
                    break;
            }



            // Replaces the shared scenario-action object in DataCenter. The split button, the
            // hardware quick-setting button and the resize handler all call through it, so it must
            // exist before any of them fire.
            DataCenter._CtrlScenarioAction = new CtrlScenarioAction();

            // The new instance becomes the static liteWindow, and its move-completed and
            // split-start events are routed to this control.
            liteWindow = new GamingMonitor.Features.CtrlFeatures();
            liteWindow.OnMoveWindowCompleted += liteWindow_OnMoveWindowCompleted;
            liteWindow.OnSplitWindowActStart += LiteWindow_OnSplitWindowActStart;

        }
        #endregion

        #region Subscribe/Unsubscribe Event
        /// <summary>
        /// Each call adds every handler again, so calling it twice makes each handler run twice per
        /// event. Handlers added to DataCenter's static events keep this control reachable for as
        /// long as they stay attached.
        /// </summary>
        public void SubscribeEvent()
        {
            viewModel.OnListChange += new EventHandler(listChangEvent);



            DataCenter.OnFadeComplete += UC_HWQuickSetting_OnMouseFadeComplete;
            DataCenter.OnDeviceChangeHandler += new EventHandler(OnLoadStatus);

            pEditor.On100HzStatusChange += new EventHandler(vari_rbtn_Checked);



            DataCenter.OnOSDBlending += new EventHandler(OnOSDBlending);

            pageUnit.OnDeviceSelectionChanged += new NotifyCollectionChangedEventHandler(OnDeviceSelectionChanged);
            pageUnit.OnMonitorStatusChange += new EventHandler(OnMonitorStatusDetected);



            _UC_SplitWindowSetting_Creator.OnCancelClick += _UC_SplitWindowSetting_Creator_OnCancelClick;

            _UC_OSDUISetting_Creator.OnCancelClick += _UC_OSDUISetting_Creator_OnCancelClick;

            DataCenter.OnModeChangeBegin += DataCenter_OnModeChangeBegin;

            DataCenter.OnScalingChange += new EventHandler(OnDeviceScalingChange);

            PdfCanvas.OnOpenCanvasEvent += PdfCanvas_OnOpenCanvasEvent;
            PdfCanvas.OnCloseCanvasEvent += PdfCanvas_OnCloseCanvasEvent;
            PdfCanvas.OnGetLocation += PdfCanvas_OnGetLocation;

            // Requires Application.Current.MainWindow to exist at the time of the call.
            System.Windows.Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;

        }


        #endregion

        #region Event handlers

        /// <summary>
        /// Runs whenever the main window is resized. It repositions the application window, reloads
        /// the location data, and then repositions the PDF canvas window.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            liteWindow._ApplicationsHandle.AdjustMainWindowLocation();

            // The location data is reloaded after the main window has been adjusted and before the
            // PDF canvas window is moved.
            DataCenter._CtrlScenarioAction.LoadPiBookLocationData();
            liteWindow._PdfHandle.AdjustPdfCanvasWindowLocation();
        }
        #endregion

        private void MainPageSplitButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Read again on every click, so a status written elsewhere is seen without reloading
            // the control. Only the exact string "No Display" stops the action.
            String TabPageStatus = CRegistry.GetKeyValue("", "TabPageStatus");
            DataCenter.LogCommon("MainHandler_TabPageStatus" + TabPageStatus);
            if (TabPageStatus == "No Display")
                return;
            // Only a null profile name aborts the click. An empty name, or any file type, is
            // passed through unchanged.
            string Micro_profileName = Micro_devCoordinator.GetCurProfileName();
            string Micro_FileType = Micro_devCoordinator.GetCurProfileFiletype();

            if (Micro_profileName == null)
                return;

            // The profile name and file type are handed to the shared scenario-action object,
            // which switches the split state for that profile.
            DataCenter._CtrlScenarioAction.Split_Self_Send_OnOff(Micro_profileName, Micro_FileType);

        }

        private void Btn_HWQuickSetting_Click(object sender, RoutedEventArgs e)
        {
            HWSetting.Visibility = Visibility.Visible;
            // The panel is shown before the handler runs. The handler receives the layout type
            // read when the control was constructed.
            DataCenter._CtrlScenarioAction.HWSetting_HandlerFirst(Reg_Action_Type);
        }

        private void Btn_ModeDelete_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog blocks until the warning closes. The decision is then read from the
            // dialog class's static bApplyDelete flag, not from a return value.
            new W_PopWarnning_Creator(DataCenter.UC_MainPage_OSD_Creator).ShowDialog();
            if (W_PopWarnning_Creator.bApplyDelete)
            {
                // Delete runs first. DeleteCurrentProfile then receives whatever file name
                // DataCenter holds at that moment.
                Delete();
                DeleteCurrentProfile(DataCenter.CurrentFileName_Creator);
            }
        }

        private void Btn_Editor_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The constructor receives the shared DataCenter field by reference. The next line
            // shows whatever window that field holds afterwards, not a locally stored instance.
            new W_OSDPopContent(DataCenter._Mode_Detail_Setting_Creator, ref DataCenter._W_OSDPopContent);
            DataCenter._W_OSDPopContent.ShowDialog();
        }

        private void Btn_AppLink_Click(object sender, RoutedEventArgs e)
        {
            // Only makes the viewer visible; nothing in this handler hides it again.
            ApplinkViewer.Visibility = Visibility.Visible;
        }
    }
}
