/*
 * Loads the profile-editing panel for the selected monitor. When the control loads, it takes the
 * main page's current profile and fills the sliders, colour fields, location radio buttons and
 * combo boxes from that profile's command values. It also shows, hides or disables controls based
 * on the profile name, the monitor model and the DataCenter support flags. State is shared through
 * static DataCenter fields, such as the selected monitor index, linked-app paths and overlay
 * coordinates, and through instances fetched in the constructor. Some steps also write back into
 * the profile, for example forcing latency-free off and setting which features are marked Enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.IO;

using GamingMonitor;
using MonitorControlLibrary;
using GamingMonitor.TabPage.Profile;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Dynamic
{
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp
    {
        ProfileEditor pEditor = null;
        Microsoft.Win32.SaveFileDialog saveFileDialog = null;
        ProfileEditor EditorHandle = ProfileEditor.GetInstance();
        String CurProfileName = string.Empty;
        MonitorCtrlUnit monitorCtrlUnit = null;

        DeviceCoordinator devCoordinator = null;
        bool bFirstLoad = true;
        private int Alarm_Location = 0;
        private int Assistance_Location = 0;
        private int Refresh_Location = 0;
        /// <summary>
        /// Filled during load from the device coordinator for the selected monitor index. It
        /// decides which overlay-location options are offered.
        /// </summary>
        ModelType MonitorModel;
        /// <summary>
        /// Set to true at the start of every load.
        /// </summary>
        bool infilter;
        bool isCustomSetting = false;
        public GamingMonitor.TabPage.Control.PageCtrlViewModel viewModel;
        private MonitorUnit monitorUnit;
        private byte[] JSON_Bytes;
        private string PIP = "";
        private string PBP = "";
        

        /// <summary>
        /// Fetches the shared device, monitor, editor and control units, then starts the control
        /// unit. This happens before any Loaded event, so the monitor index read in
        /// UserControl_Loaded comes from a running unit.
        /// </summary>
        public UC_Mode_Detail_Setting()
        {
            InitializeComponent();
            this.devCoordinator = DeviceCoordinator.GetInstance();
            this.monitorUnit = MonitorUnit.GetInstance();
            this.pEditor = ProfileEditor.GetInstance();       
            this.monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            this.monitorCtrlUnit.Start();

        }
          public event EventHandler OnFreeSyncChange;

          public bool PiPPbPSelfChecked;

        /// <summary>
        /// Runs on every load and rebuilds the whole panel from the current profile. The order
        /// matters: the monitor index is stored first, because the model lookup, the screen-size
        /// list and the LUT read all use DataCenter.PelravelCurrentSelectedIndex.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            infilter = true; 
            // Later lookups read the selected monitor from this DataCenter field, so it must be
            // set before them.
            DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();

            if (this.viewModel == null)
            {
                this.viewModel = new GamingMonitor.TabPage.Control.PageCtrlViewModel();
            }

            // Takes its profile from the main page's view model, so this panel shows the profile
            // selected there.
            viewModel.CurProfile = DataCenter.UC_MainPage.viewModel.CurProfile;
            viewModel.Init();
            Slider_Brightness.Set_FeedBack_CurValue(0);
            Slider_Brightness.LabelTitle.Text = this.TryFindResource("T_OSD_Brightness") as String;
            // Brightness and contrast sliders span 0 to 100, while sharpness spans only 0 to 5.
            // Each value label shows the profile's stored command value rather than a slider
            // position.
            Slider_Brightness._slider.Minimum = 0;
            Slider_Brightness._slider.Maximum = 100; 
            Slider_Brightness.SliderValue.Text = viewModel.CurProfile.Image.Brightness.CmdValue.ToString();

            Slider_Contrast.Set_FeedBack_CurValue(1);
            Slider_Contrast.LabelTitle.Text = this.TryFindResource("T_OSD_Contrast") as String;
            Slider_Contrast._slider.Minimum = 0;
            Slider_Contrast._slider.Maximum = 100; 
            Slider_Contrast.SliderValue.Text = viewModel.CurProfile.Image.Contrast.CmdValue.ToString();

            Slider_Sharpness.Set_FeedBack_CurValue(2);
            Slider_Sharpness.LabelTitle.Text = this.TryFindResource("T_OSD_Sharpness") as String;
            Slider_Sharpness._slider.Minimum = 0;
            Slider_Sharpness._slider.Maximum = 5; 
            Slider_Sharpness.SliderValue.Text = viewModel.CurProfile.Image.Sharpness.CmdValue.ToString();

            CurProfileName = viewModel.CurProfile.FileName;
           
            // The profile named exactly "Standard" gets restore buttons and no linked-app tab or
            // delete button. Every other profile gets the reverse.
            if (viewModel.CurProfile.FileName == "Standard")
            {
                this.tab_link_app.Visibility = Visibility.Collapsed;
                this.DeleteProfileBtn.Visibility = Visibility.Collapsed;
                this.restore_btn_basic_setting.Visibility = Visibility.Visible;
                this.restore_btn_pip_pbp.Visibility = Visibility.Visible;
                this.restore_btn_alarm_clock.Visibility = Visibility.Visible;
                this.restore_btn_screen_assistance.Visibility = Visibility.Visible;
            }
            else
            {
                // Cleared before refilling so that paths from a previously loaded profile don't
                // linger. The list must be filled before App_Link_UI runs.
                DataCenter.App_Link_List.Clear();
                // Entry 0 of LinkAppList is the add tile, not a linked app, so copying into
                // App_Link_List starts at 1; a list holding only that entry adds nothing.
                for (int i = 1; i < viewModel.CurProfile.LinkAppList.Count(); i++)
                {
                    String link_path = viewModel.CurProfile.LinkAppList[i].Path;
                        DataCenter.App_Link_List.Add(link_path);
                }

                App_Link_UI();
                this.tab_link_app.Visibility = Visibility.Visible;
                this.restore_btn_basic_setting.Visibility = Visibility.Collapsed;
                this.restore_btn_pip_pbp.Visibility = Visibility.Collapsed;
                this.restore_btn_alarm_clock.Visibility = Visibility.Collapsed;
                this.restore_btn_screen_assistance.Visibility = Visibility.Collapsed;
            } 

            // Each load opens on the basic-settings tab.
            this.tab_basic_setting.IsChecked = true;
            this.profile_title.Text = viewModel.CurProfile.Type.ToString() + " " + this.FindResource("T_OSD_Profile");

            // Runs before the model switch below, which then adjusts the location controls it may
            // have set.
            Init_Setting_Data();

            MonitorModel = (ModelType)devCoordinator.GetSelectedModel(DataCenter.PelravelCurrentSelectedIndex);

            // Only the models listed in the cases can place the alarm, screen-assistance and
            // refresh-rate overlays at custom positions. For those models, the saved X/Y
            // coordinates are copied into DataCenter for the sliders to use. Every other model
            // gets those options disabled and the sliders collapsed.
            switch (MonitorModel) 
            {
                case ModelType.LANRALIN_27G2U_H:
                case ModelType.Crystal_27A2P1:
                case ModelType.Crystal_324UPX:
                case ModelType.Osaka_329M2RA:
                case ModelType.Osaka_329C4UA_P32Y9:
                case ModelType.Osaka_329C4UA_P32V4A:
                case ModelType.Osaka_32C2A:
                case ModelType.Osaka_32V2A:
                case ModelType.Osaka_27A2PX:
                case ModelType.Osaka_324URXDF:
                case ModelType.BlueOne_27A2P2A:
                case ModelType.BlueOne_27A2P2ASP:
                case ModelType.Rhino_C34wq:
                case ModelType.Rhino_C34Lqi:
                case ModelType.Rhino_F34DQ:
                case ModelType.Rhino_F34CQ:
                    this.Alarm_Location_Customized_Bottom.IsEnabled = true; 
                    this.Assistance_Location_Customized_Bottom.IsEnabled = true; 
                    this.RefreshRate_Location_Customized_Bottom.IsEnabled = true; 

                    DataCenter.AlarmClock_Slider_X = viewModel.CurProfile.Gaming.AlarmClockPX;
                    DataCenter.AlarmClock_Slider_Y = viewModel.CurProfile.Gaming.AlarmClockPY;
                    DataCenter.Assistance_Slider_X = viewModel.CurProfile.Gaming.ScreenAssistancePX;
                    DataCenter.Assistance_Slider_Y = viewModel.CurProfile.Gaming.ScreenAssistancePY;

                    DataCenter.Slider_RefreshRate_X = viewModel.CurProfile.Gaming.RefreshRatePX;
                    DataCenter.Slider_RefreshRate_Y = viewModel.CurProfile.Gaming.RefreshRatePY;          

                    // Slider visibility here reads the radio state as it stands before the switch
                    // further down applies the profile's alarm location.
                    if (this.Alarm_Location_Customized_Bottom.IsChecked == true)
                    {
                        this.Slider_Alarm_X.Visibility = Visibility.Visible;
                        this.Slider_Alarm_Y.Visibility = Visibility.Visible;
                    }

                    if (this.Assistance_Location_Customized_Bottom.IsChecked == true)
                    {
                        this.Slider_Assistance_X.Visibility = Visibility.Visible;
                        this.Slider_Assistance_Y.Visibility = Visibility.Visible;
                    }

                    // The refresh-rate settings button appears only when the profile's
                    // refresh-rate command value is above zero.
                    if (viewModel.CurProfile.RefreshRateHz.CmdValue > 0)
                    {
                        this.Btn_refresh_Setting.Visibility = Visibility.Visible; 
                    }
                    else
                    {
                        this.Btn_refresh_Setting.Visibility = Visibility.Collapsed;
                    }

                    if (this.RefreshRate_Location_Customized_Bottom.IsChecked == true)
                    {
                        this.Slider_RefreshRate_X.Visibility = Visibility.Visible;
                        this.Slider_RefreshRate_Y.Visibility = Visibility.Visible;
                    }
                    else
                    {  
                        this.Slider_RefreshRate_X.Visibility = Visibility.Collapsed;
                        this.Slider_RefreshRate_Y.Visibility = Visibility.Collapsed;
                    }

                    // If screen assistance isn't at a custom position, it falls back to
                    // center-bottom. The default branch repeats the same fallback.
                    if (this.Assistance_Location_Customized_Bottom.IsChecked == false)
                    {  
                        this.Assistance_Location_Center_Bottom.IsChecked = true;
                    }

                    break;

                default:  
                    this.Alarm_Location_Customized_Bottom.IsEnabled = false;
                    this.Slider_Alarm_X.Visibility = Visibility.Collapsed;
                    this.Slider_Alarm_Y.Visibility = Visibility.Collapsed;
                     
                    this.Assistance_Location_Customized_Bottom.IsEnabled = false;
                    this.Slider_Assistance_X.Visibility = Visibility.Collapsed;
                    this.Slider_Assistance_Y.Visibility = Visibility.Collapsed;

                    this.RefreshRate_Location_Customized_Bottom.IsEnabled = false;
                    this.Slider_RefreshRate_X.Visibility = Visibility.Collapsed;
                    this.Slider_RefreshRate_Y.Visibility = Visibility.Collapsed;

                    if (this.Assistance_Location_Customized_Bottom.IsChecked == false)
                    {  
                        this.Assistance_Location_Center_Bottom.IsChecked = true;
                    }

                break;
            }
            // Maps the stored alarm location, 0 to 4, onto one radio button. For example, 2 checks
            // left-bottom. A value outside 0 to 4 checks nothing, leaving whatever selection the
            // controls already had.
            switch (viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue)
            {
                case 0:
                    this.Alarm_Location_Left_Top.IsChecked = true;
                    break;
                case 1:
                    this.Alarm_Location_Right_Top.IsChecked = true;
                    break;
                case 2:
                    this.Alarm_Location_Left_Bottom.IsChecked = true;
                    break;
                case 3:
                    this.Alarm_Location_Right_Bottom.IsChecked = true;
                    break;
                case 4:
                    this.Alarm_Location_Customized_Bottom.IsChecked = true;
                    break;
            }

          
            // Refreshes the main page's lists first so that the combo box below binds to current
            // data.
            DataCenter.UC_MainPage.viewModel.UpdateUI_ScreenSize();
            // The monitor uses either a screen-size list or an aspect-ratio list. Either way, the
            // stored command value is used directly as the list index, so the list order must
            // match the command values.
            if (DataCenter.IsScreenSizeCmdSupport)
            {
                this.screen_size_combobox.ItemsSource = (System.Collections.IEnumerable)DataCenter.UC_MainPage.viewModel.ScreenSizeList;
            }
            else
            {
                this.screen_size_combobox.ItemsSource = (System.Collections.IEnumerable)DataCenter.UC_MainPage.viewModel.AspectRatioList;
            }
            this.screen_size_combobox.SelectedIndex = viewModel.CurProfile.Image.ScreenSize.CmdValue;

            // When PIP/PBP is supported, the monitor-check handler is attached on each load.
            if (DataCenter.iSPIPPBPEnable)
            {
                this.OnCheckMonitor += new EventHandler(this.ViewModel_OnCheckMonitor);

                switch (DataCenter.PelravelCurrentModelName)
                {
                    // For this one model, the third and fourth PBP options are hidden with Hidden
                    // rather than Collapsed, so they still keep their space in the layout.
                    case ModelType.Crystal_324UPX:
                        this.RadioButton_PBP3.Visibility = Visibility.Hidden;
	                    this.TextBlock_PBP3.Visibility = Visibility.Hidden;
	                    this.RadioButton_PBP4.Visibility = Visibility.Hidden;
	                    this.TextBlock_PBP4.Visibility = Visibility.Hidden;
                        break;
                    default:
	                    this.RadioButton_PBP3.Visibility = Visibility.Visible;
	                    this.TextBlock_PBP3.Visibility = Visibility.Visible;
	                    this.RadioButton_PBP4.Visibility = Visibility.Visible;
	                    this.TextBlock_PBP4.Visibility = Visibility.Visible;
                        break;
                }
            }
            else
            {
                // Without PIP/PBP support, the whole tab is disabled rather than hidden.
                this.tab_pip_pbp.IsEnabled = false;
            }

            if (DataCenter.IsLatencyFreeSupport)
            {
                // These branches bring the toggle into line with the stored value in either
                // direction, re-enabling the feature each time. When toggle and value already
                // agree, neither branch runs.
                if ((viewModel.CurProfile.Gaming.LatencyFree.CmdValue == 1) && (this.zero_latency_toggle.IsChecked == false))
                {
                    this.zero_latency_toggle.IsEnabled = true;
                    this.zero_latency_toggle.IsChecked = true;
                    viewModel.CurProfile.Gaming.LatencyFree.Enabled = true;
                    viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 1;
                }
                else if ((viewModel.CurProfile.Gaming.LatencyFree.CmdValue == 0) && (this.zero_latency_toggle.IsChecked == true))
                {
                    this.zero_latency_toggle.IsEnabled = true;
                    this.zero_latency_toggle.IsChecked = false;
                    viewModel.CurProfile.Gaming.LatencyFree.Enabled = true;
                    viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 0;
                }

                // A 1:1 screen size always forces latency-free off. For one model, it also makes
                // the toggle unavailable; for other models, the toggle stays usable but unchecked.
                if (this.screen_size_combobox.SelectedItem.ToString().Equals("1:1"))
                {
                    if (DataCenter.UC_MainPage.viewModel.GetCurentModel() == ModelType.Crystal_324UPX)
                    {
                        this.zero_latency_toggle.IsEnabled = false;
                        viewModel.CurProfile.Gaming.LatencyFree.Enabled = false;
                    }
                    else
                    {
                        this.zero_latency_toggle.IsEnabled = true;
                        viewModel.CurProfile.Gaming.LatencyFree.Enabled = true;
                    }
                    this.zero_latency_toggle.IsChecked = false;
                    viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 0;
                }
            }
            else
            {
                // Without latency-free support, both the toggle and the profile are forced to off
                // and not enabled.
                this.zero_latency_toggle.IsChecked = false;
                this.zero_latency_toggle.IsEnabled = false;
                viewModel.CurProfile.Gaming.LatencyFree.Enabled = false;
                viewModel.CurProfile.Gaming.LatencyFree.CmdValue = 0;
            }

            if (DataCenter.IsNightvisionSupport)
            {
                this.night_vision_combobox.IsEnabled = true;
            }
            else
            {
                this.night_vision_combobox.IsEnabled = false;
            }
            if (DataCenter.IsAdaptiveSyncSupport)
            {
                this.adaptive_sync_toggle.IsEnabled = true;
            }
            else
            {
                this.adaptive_sync_toggle.IsEnabled = false;
            }

            // Export is hidden when the custom-profile count is zero or negative.
            if(DataCenter.CustomNumber <= 0)
            {
                this.ExportProfileBtn.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.ExportProfileBtn.Visibility = Visibility.Visible;
            }

             // Export is hidden for the Standard profile and shown for every other profile.
             if(viewModel.CurProfile.FileName.Equals("Standard"))
             {
                this.ExportProfileBtn.Visibility = Visibility.Collapsed;
             }
             else
             {
                this.ExportProfileBtn.Visibility = Visibility.Visible;
             } 

            this.night_vision_combobox.ItemsSource = (System.Collections.IEnumerable)DataCenter.UC_MainPage.viewModel.NightvisionList;
   

            // Each channel is set on both its slider and its text label from the same stored
            // value.
            ColorR.Value = viewModel.CurProfile.Image.ColorR.CmdValue;
            ColorG.Value = viewModel.CurProfile.Image.ColorG.CmdValue;
            ColorB.Value = viewModel.CurProfile.Image.ColorB.CmdValue;

            this.RValue.Text = viewModel.CurProfile.Image.ColorR.CmdValue.ToString();
            this.GValue.Text = viewModel.CurProfile.Image.ColorG.CmdValue.ToString();
            this.BValue.Text = viewModel.CurProfile.Image.ColorB.CmdValue.ToString();
            // Packs the three channels into one 24-bit RGB number shown as six hex digits. For
            // example, R=255, G=128, B=0 gives 16711680 + 32768 + 0 = 16744448, shown as "FF8000".
            // Casting to int drops any fractional slider value.
            int n = (int)ColorR.Value * 65536 + (int)ColorG.Value * 256 + (int)ColorB.Value;
            this.ColorValue.Text = n.ToString("X6");

            // The colour-temperature settings button is shown only when the stored mode is 3.
            // Otherwise it is Hidden, so its layout space is kept.
            if (viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 3)
            {
                 Btn_ColorTemper_Setting.Visibility = Visibility.Visible;
            }    
            else
            {
                 Btn_ColorTemper_Setting.Visibility = Visibility.Hidden;
            } 
           
              UpdateUI_FreeSync();

            // Maps the stored FPS-counter location onto a radio button. Value 4 (custom) is
            // honoured only when custom refresh-rate placement is supported, and otherwise becomes
            // left-top. Any value outside 0 to 4 also becomes left-top.
            switch (viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue)
            {
                case 0:
                    this.RefreshRate_Location_Left_Top.IsChecked = true;
                    break;
                case 1:
                    this.RefreshRate_Location_Right_Top.IsChecked = true;
                    break;
                case 2:
                    this.RefreshRate_Location_Left_Bottom.IsChecked = true;
                    break;
                case 3:
                    this.RefreshRate_Location_right_Bottom.IsChecked = true;
                    break;
                case 4:
                    if (DataCenter.iSSupportCustomReflashRateLocation == true)
                    {
                        this.RefreshRate_Location_Customized_Bottom.IsChecked = true;
                    }
                    else
                    {
                        this.RefreshRate_Location_Left_Top.IsChecked = true;
                    } 
                    break;

                default:
                    this.RefreshRate_Location_Left_Top.IsChecked = true;
                    break;
            }

            // Bindings declared in the XAML resolve against this view model from this point on.
            this.DataContext = this.viewModel;

            // Adaptive sync is marked Enabled exactly when the monitor reports support, whatever
            // the profile stored.
            viewModel.CurProfile.Gaming.AdaptiveSync.Enabled = DataCenter.IsAdaptiveSyncSupport;
            int cmdV2;
            // Reads the LUT-table status of the selected monitor into cmdV2, which decides the
            // anti-blur availability below.
            this.monitorUnit.GetMonitorStatus(CommandType.Get_LUT_Table, DataCenter.PelravelCurrentSelectedIndex, out cmdV2);
            
            if (DataCenter.iSSupportAntiMotionBlur == true)
            {
                // With anti-motion-blur support, a readback of 75 or more enables the feature; for
                // example, 60 disables it. Without support, it is always disabled.
                if (cmdV2 >= 75)
                {
                    viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
                }
                else
                {
                    viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
                } 
            }
            else
            {
                viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
            }

            // The HDR signal check runs last, after all profile values and Enabled flags have been
            // set.
            CheckHDRSignal();
        }
    }
}
