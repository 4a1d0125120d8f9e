/*
 * Builds the control's elements in code: InitializeComponent hooks Loaded and then runs eight
 * builder methods, one per region of the settings dialog. Each builder assigns the internal fields
 * declared above, so the rest of the partial class can reach them after InitializeComponent
 * returns. Every named element comes from the generic Create<T>, which only instantiates it and
 * sets Name. Wrappers such as CreateButton, CreateRadio, CreateToggle, CreateComboBox and
 * CreateColorSlider add the event subscriptions. Many controls share one handler, so any
 * per-control behavior inside a shared handler has to come from its sender argument.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UC_Dynamic
{
    public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
    {
        // Header and tabs
        internal Canvas Canvas_PopContent;
        /// <summary>
        /// Each field below is assigned by one of the Build methods in this file; nothing here sets
        /// it before InitializeComponent runs, so reading it earlier yields null.
        /// </summary>
        internal TextBlock profile_title;
        /// <summary>
        /// The five tab radios all subscribe Tab_Checked and Tab_Unchecked, so those two handlers
        /// receive every tab change and can tell the tabs apart only through sender.
        /// </summary>
        internal RadioButton tab_link_app;
        internal RadioButton tab_basic_setting;
        internal RadioButton tab_pip_pbp;
        internal RadioButton tab_alarm_clock;
        internal RadioButton tab_screen_assistance;
        /// <summary>
        /// Created with new rather than Create, so unlike the other header elements it has no Name;
        /// only Click is hooked.
        /// </summary>
        internal Button Mode_Detail_Setting_Close_Button;

        // Link app
        internal Grid Grid_Link_App;
        /// <summary>
        /// The one element in the link-app group with three handlers: focus gained, focus lost and
        /// TextBox.SelectionChanged, which also fires when the caret moves without selecting text.
        /// </summary>
        internal TextBox profile_name_textbox;
        internal StackPanel stack_link_app_setting;
        /// <summary>
        /// The pop-up canvas, grid and border get no handlers; of the delete pop-up, only its two
        /// buttons are wired.
        /// </summary>
        internal Canvas Pop_AppLink_Msg_Delete_Setting_Canvas;
        internal Grid Pop_AppLink_Msg_Delete_Setting_Grid;
        internal Border bd_Adjust_Message_AppLink;
        internal Button AppLink_Delete_Message_Cancel;
        internal Button AppLink_Delete_Message_Delete;

        // Basic setting
        internal Grid Grid_Basic_Setting;
        /// <summary>
        /// The restore button and the Pop_Basic_Msg_* fields further down each get their own Click
        /// handler, so the restore step and its cancel/confirm buttons are handled separately.
        /// </summary>
        internal Button restore_btn_basic_setting;
        internal Canvas Canvas_Basic_Setting;
        internal ScrollViewer Basic_Setting_ScrollViewer;
        internal Canvas Canvas_Commands_MainItem;
        /// <summary>
        /// These four sliders get no event subscription in this file.
        /// </summary>
        internal UC_Slider_Style_Creator Slider_Brightness;
        internal UC_Slider_Style_Creator Slider_Contrast;
        internal UC_Slider_Style_Creator Slider_Sharpness;
        internal UC_Slider_Style_Creator Slider_GrayLevel;
        internal Button Btn_Saturation_Setting;
        internal Button Btn_Hue_Setting;
        /// <summary>
        /// None of the *_Name toggles in this section gets a handler here; the subscriptions sit on
        /// the paired combobox or *_toggle.
        /// </summary>
        internal ToggleButton color_temp_Name;
        /// <summary>
        /// color_temp, image_enhancement, resp_time, Gamma and screen_size comboboxes all share
        /// Combobox_SelectionChanged.
        /// </summary>
        internal ComboBox color_temp_combobox;
        internal Image Image_Color_Disable;
        internal Button Btn_ColorTemper_Setting;
        internal ComboBox image_enhancement_combobox;
        internal ToggleButton resp_time_Name;
        internal ComboBox resp_time_combobox;
        internal Image Image_resp_time_Disable;
        internal ToggleButton Gamma_Name;
        internal ComboBox Gamma_combobox;
        internal Image Image_Gamma_Disable;
        internal ToggleButton screen_size_Name;
        internal ComboBox screen_size_combobox;
        internal Image Image_ScreenSize_Disable;
        internal ToggleButton anti_motion_blur_Mode_Name;
        /// <summary>
        /// anti_motion_blur, refresh_rate, LowBlueLight, LocalDimming and ZoomIn toggles share
        /// BasicSetting_toggle_Click; refresh_rate and LocalDimming have no Checked/Unchecked
        /// handlers, so a programmatic IsChecked change on them reaches no handler wired here.
        /// </summary>
        internal ToggleButton anti_motion_blur_toggle;
        internal ToggleButton refresh_rate_toggle;
        internal Button Btn_refresh_Setting;
        internal TextBlock Mode_FreeSyncText;
        /// <summary>
        /// Shares Setting_Checked/Setting_Unchecked with the other basic toggles but has its own
        /// Click handler, Adaptive_sync_toggle_Click.
        /// </summary>
        internal ToggleButton adaptive_sync_toggle;
        internal ToggleButton LowBlueLigh_Name;
        internal ToggleButton LowBlueLight_toggle;
        internal ToggleButton LocalDimming_Name;
        internal ToggleButton LocalDimming_toggle;
        internal ToggleButton ZoomIn_Name;
        internal ToggleButton ZoomIn_toggle;
        internal Button Btn_Zoom_Setting;
        internal Canvas SaturationPanel_Setting_Canvas;
        /// <summary>
        /// The six saturation sliders and the six hue sliders below are UC_Slider_Style_XY_Fit
        /// instances with no handlers hooked in this file.
        /// </summary>
        internal UC_Slider_Style_XY_Fit Slider_Saturation_R;
        internal UC_Slider_Style_XY_Fit Slider_Saturation_G;
        internal UC_Slider_Style_XY_Fit Slider_Saturation_B;
        internal UC_Slider_Style_XY_Fit Slider_Saturation_C;
        internal UC_Slider_Style_XY_Fit Slider_Saturation_M;
        internal UC_Slider_Style_XY_Fit Slider_Saturation_Y;
        internal Canvas HuePanel_Setting_Canvas;
        internal UC_Slider_Style_XY_Fit Slider_Hue_R;
        internal UC_Slider_Style_XY_Fit Slider_Hue_G;
        internal UC_Slider_Style_XY_Fit Slider_Hue_B;
        internal UC_Slider_Style_XY_Fit Slider_Hue_C;
        internal UC_Slider_Style_XY_Fit Slider_Hue_M;
        internal UC_Slider_Style_XY_Fit Slider_Hue_Y;
        internal Canvas ZoomIn_Setting_Canvas;
        internal Grid ZoomIn_Setting_Grid;
        /// <summary>
        /// All five zoom location radios share ZoomIn_Location_Checked and have no Unchecked
        /// handler.
        /// </summary>
        internal RadioButton ZoomIn_Location_center;
        internal RadioButton ZoomIn_Location_Left_Top;
        internal RadioButton ZoomIn_Location_Right_Top;
        internal RadioButton ZoomIn_Location_Left_Bottom;
        internal RadioButton ZoomIn_Location_right_Bottom;
        internal Canvas Pop_Basic_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Basic_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message;
        internal Button Basic_Setting_Message_Cancel;
        internal Button Basic_Setting_Message_Restore;

        // PIP / PBP
        internal Grid Grid_PIP_PBP;
        /// <summary>
        /// Both mode radios share RadioButton_PIPPBP_Checked and RadioButton_PIPPBP_Unchecked.
        /// </summary>
        internal RadioButton RadioButton_PIP;
        internal RadioButton RadioButton_PBP;
        internal Button restore_btn_pip_pbp;
        internal Canvas Grid;
        internal Canvas Grid_PIP;
        internal Border TransparencyBlock_PIP;
        internal ToggleButton pip_start_toggle;
        /// <summary>
        /// The size radios and the source and location comboboxes get no handlers here, so changing
        /// them calls nothing wired in this file.
        /// </summary>
        internal RadioButton RadioButton_PIPSmall;
        internal RadioButton RadioButton_PBPMedium;
        internal RadioButton RadioButton_PBPLarge;
        internal ComboBox PIP_Source_combobox;
        internal ComboBox PIP_Location_combobox;
        internal Canvas Grid_PBP;
        internal Image Image_PBP2;
        internal Image Image_PBP3;
        internal Image Image_PBP4;
        internal ToggleButton pbp_start_toggle;
        /// <summary>
        /// The three PBP count radios share RadioButton_PBP_Checked and RadioButton_PBP_Unchecked;
        /// their TextBlocks and the Image_PBP* images have no handlers.
        /// </summary>
        internal RadioButton RadioButton_PBP2;
        internal TextBlock TextBlock_PBP2;
        internal RadioButton RadioButton_PBP3;
        internal TextBlock TextBlock_PBP3;
        internal RadioButton RadioButton_PBP4;
        internal TextBlock TextBlock_PBP4;
        internal TextBlock PBP_Source1_TextBlock;
        /// <summary>
        /// None of the four PBP source comboboxes gets a SelectionChanged handler in this file.
        /// </summary>
        internal ComboBox PBP_Source1_combobox;
        internal TextBlock PBP_Source2_TextBlock;
        internal ComboBox PBP_Source2_combobox;
        internal TextBlock PBP_Source3_TextBlock;
        internal ComboBox PBP_Source3_combobox;
        internal TextBlock PBP_Source4_TextBlock;
        internal ComboBox PBP_Source4_combobox;
        internal Canvas Grid_Audio_4;
        /// <summary>
        /// The four audio radios share PIP_Audio_Checked as their Checked handler, and Audio_Switch
        /// uses the same method as its Click handler; this compiles because both events use
        /// RoutedEventHandler.
        /// </summary>
        internal RadioButton PIP_HDMI1;
        internal RadioButton PIP_HDMI2;
        internal RadioButton PIP_DP;
        internal RadioButton PIP_TypeC;
        internal Button pip_Display_Switch;
        internal Canvas Grid_Audio_2;
        internal Button Audio_Switch;
        /// <summary>
        /// Display_Switch and pip_Display_Switch share Pip_Display_Switch_Click.
        /// </summary>
        internal Button Display_Switch;
        internal Canvas Pop_PIP_Msg_Restore_Setting_Canvas;
        internal Grid Pop_PIP_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_PIP;
        internal Button PIP_Setting_Message_Cancel;
        internal Button PIP_Setting_Message_Restore;

        // Alarm clock
        internal Grid Grid_Alarm_Clock;
        internal Button restore_btn_alarm_clock;
        internal ToggleButton alarm_clock_start_toggle;
        /// <summary>
        /// The four time radios share Alarm_Clock_Time_Checked, and all eight minute and second
        /// comboboxes share GameTimer_SelectionChanged.
        /// </summary>
        internal RadioButton time_1;
        internal ComboBox AlarmMin_1;
        internal ComboBox AlarmSec_1;
        internal RadioButton time_2;
        internal ComboBox AlarmMin_2;
        internal ComboBox AlarmSec_2;
        internal RadioButton time_3;
        internal ComboBox AlarmMin_3;
        internal ComboBox AlarmSec_3;
        internal RadioButton time_4;
        internal ComboBox AlarmMin_4;
        internal ComboBox AlarmSec_4;
        /// <summary>
        /// The five alarm location radios share Alarm_Clock_Location_Checked.
        /// </summary>
        internal RadioButton Alarm_Location_Left_Top;
        internal RadioButton Alarm_Location_Right_Top;
        internal RadioButton Alarm_Location_Left_Bottom;
        internal RadioButton Alarm_Location_Right_Bottom;
        internal RadioButton Alarm_Location_Customized_Bottom;
        /// <summary>
        /// The X and Y sliders get no handlers in this file.
        /// </summary>
        internal UC_Slider_Style_XY_Creator Slider_Alarm_Creator_X;
        internal UC_Slider_Style_XY_Creator Slider_Alarm_Creator_Y;
        internal Canvas Pop_Alarm_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Alarm_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_Alarm;
        internal Button Alarm_Setting_Message_Cancel;
        internal Button Alarm_Setting_Message_Restore;

        // Screen assistance
        internal Grid Grid_Screen_Assistance;
        /// <summary>
        /// Computer_Assistance_Image gets no handler; the restore button has its own Click handler.
        /// </summary>
        internal Button restore_btn_screen_assistance;
        internal Image Computer_Assistance_Image;
        internal ToggleButton assistance_start_toggle;
        internal Grid Grid_Assistance_Red;
        /// <summary>
        /// All ten icon radios, red_1 to red_5 and white_1 to white_5, share
        /// Assistance_Icon_Checked.
        /// </summary>
        internal RadioButton red_1;
        internal RadioButton red_2;
        internal RadioButton red_3;
        internal RadioButton red_4;
        internal RadioButton red_5;
        internal Grid Grid_Assistance_White;
        internal RadioButton white_1;
        internal RadioButton white_2;
        internal RadioButton white_3;
        internal RadioButton white_4;
        internal RadioButton white_5;
        /// <summary>
        /// The three color radios share Assistance_Color_Checked; the inch and centimeter radios
        /// share Assistance_Color_Unit_Checked.
        /// </summary>
        internal RadioButton Assistance_Color_Black;
        internal RadioButton Assistance_Color_Blue;
        internal RadioButton Assistance_Color_White;
        internal RadioButton Assistance_inch;
        internal RadioButton Assistance_Centimeter;
        internal RadioButton Assistance_Location_Center_Bottom;
        internal RadioButton Assistance_Location_Customized_Bottom;
        internal UC_Slider_Style_XY_Creator Slider_Assistance_Creator_X;
        internal UC_Slider_Style_XY_Creator Slider_Assistance_Creator_Y;
        /// <summary>
        /// Both profile buttons are created in BuildScreenAssistance, each with its own Click
        /// handler.
        /// </summary>
        internal Button DeleteProfileBtn;
        internal Button ExportProfileBtn;
        internal Canvas Pop_Assistance_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Assistance_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_Assistance;
        internal Button Assistance_Setting_Message_Cancel;
        internal Button Assistance_Setting_Message_Restore;

        // Color panel
        internal Border ColorPanel_Setting_Border;
        /// <summary>
        /// Of the color panel's containers, only the border gets a handler, MouseLeftButtonUp; the
        /// canvas and grid get none.
        /// </summary>
        internal Canvas ColorPanel_Setting_Canvas;
        internal Grid ColorPanel_Setting;
        /// <summary>
        /// All three sliders come from CreateColorSlider and share the same two preview handlers.
        /// </summary>
        internal Slider ColorR;
        internal Slider ColorG;
        internal Slider ColorB;
        /// <summary>
        /// The four value text boxes get no handlers in this file.
        /// </summary>
        internal TextBox RValue;
        internal TextBox GValue;
        internal TextBox BValue;
        internal TextBox ColorValue;

        // Refresh rate panel
        internal Border RefreshRate_Setting_Border;
        internal Canvas RefreshRate_Setting_Canvas;
        internal Grid RefreshRate_Setting_Grid;
        /// <summary>
        /// The five refresh-rate location radios share RefreshRate_Location_Checked; the X and Y
        /// sliders get no handlers.
        /// </summary>
        internal RadioButton RefreshRate_Location_Left_Top;
        internal RadioButton RefreshRate_Location_Right_Top;
        internal RadioButton RefreshRate_Location_Left_Bottom;
        internal RadioButton RefreshRate_Location_right_Bottom;
        internal RadioButton RefreshRate_Location_Customized_Bottom;
        internal UC_Slider_Style_XY_Creator Slider_RefreshRate_Creator_X;
        internal UC_Slider_Style_XY_Creator Slider_RefreshRate_Creator_Y;

        /// <summary>
        /// Loaded is raised only after the control joins a presentation source, which cannot happen
        /// while this method runs, so hooking it first still lets UserControl_Loaded see every
        /// field assigned. No builder reads a field another builder sets, so their order only
        /// decides creation order. Calling this method a second time replaces every field with new
        /// elements and subscribes UserControl_Loaded again, so it would then run twice per Loaded
        /// event.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += UserControl_Loaded;

            BuildHeader();
            BuildLinkApp();
            BuildBasicSetting();
            BuildPipPbp();
            BuildAlarmClock();
            BuildScreenAssistance();
            BuildColorPanel();
            BuildRefreshRatePanel();
        }

        /// <summary>
        /// Creates the header canvas, title, the five tab radios and the close button.
        /// </summary>
        private void BuildHeader()
        {
            Canvas_PopContent = Create<Canvas>("Canvas_PopContent");
            profile_title = Create<TextBlock>("profile_title");
            // Passing Tab_Unchecked makes CreateRadio subscribe Unchecked too. WPF raises
            // Unchecked on the previously checked radio of a group when another is checked, so the
            // handlers see both sides of one tab switch.
            tab_link_app = CreateRadio("tab_link_app", Tab_Checked, Tab_Unchecked);
            tab_basic_setting = CreateRadio("tab_basic_setting", Tab_Checked, Tab_Unchecked);
            tab_pip_pbp = CreateRadio("tab_pip_pbp", Tab_Checked, Tab_Unchecked);
            tab_alarm_clock = CreateRadio("tab_alarm_clock", Tab_Checked, Tab_Unchecked);
            tab_screen_assistance = CreateRadio("tab_screen_assistance", Tab_Checked, Tab_Unchecked);

            // The only header element built without Create, so its Name stays unset.
            Mode_Detail_Setting_Close_Button = new Button();
            Mode_Detail_Setting_Close_Button.Click += Mode_Detail_Setting_Close_Click;
        }

        /// <summary>
        /// Creates the link-app grid, the profile name box, the settings stack panel and the delete
        /// pop-up with its two buttons.
        /// </summary>
        private void BuildLinkApp()
        {
            Grid_Link_App = Create<Grid>("Grid_Link_App");

            profile_name_textbox = Create<TextBox>("profile_name_textbox");
            profile_name_textbox.GotFocus += Profile_Name_Got_Focus;
            profile_name_textbox.LostFocus += Profile_Name_Lost_Focus;
            // TextBox.SelectionChanged, not Selector.SelectionChanged; it reports caret and
            // text-selection changes.
            profile_name_textbox.SelectionChanged += Profile_Name_SelectionChanged;

            stack_link_app_setting = Create<StackPanel>("stack_link_app_setting");
            Pop_AppLink_Msg_Delete_Setting_Canvas = Create<Canvas>("Pop_AppLink_Msg_Delete_Setting_Canvas");
            Pop_AppLink_Msg_Delete_Setting_Grid = Create<Grid>("Pop_AppLink_Msg_Delete_Setting_Grid");
            bd_Adjust_Message_AppLink = Create<Border>("bd_Adjust_Message_AppLink");
            AppLink_Delete_Message_Cancel = CreateButton("AppLink_Delete_Message_Cancel", AppLink_Delete_Message_Cancel_Click);
            AppLink_Delete_Message_Delete = CreateButton("AppLink_Delete_Message_Delete", AppLink_Delete_Message_Delete_Click);
        }

        /// <summary>
        /// Creates every basic-setting element: sliders, comboboxes, toggles, the saturation, hue
        /// and zoom sub-panels, and the restore pop-up.
        /// </summary>
        private void BuildBasicSetting()
        {
            Grid_Basic_Setting = Create<Grid>("Grid_Basic_Setting");
            restore_btn_basic_setting = CreateButton("restore_btn_basic_setting", Restore_btn_basic_setting_Click);
            Canvas_Basic_Setting = Create<Canvas>("Canvas_Basic_Setting");

            // Built with new, so it has no Name. PreviewMouseWheel tunnels, so
            // ScrollViewer_PreviewMouseWheel runs before the ScrollViewer's own wheel scrolling
            // and can stop it by marking the event handled.
            Basic_Setting_ScrollViewer = new ScrollViewer();
            Basic_Setting_ScrollViewer.PreviewMouseWheel += ScrollViewer_PreviewMouseWheel;

            Canvas_Commands_MainItem = Create<Canvas>("Canvas_Commands_MainItem");
            Slider_Brightness = Create<UC_Slider_Style_Creator>("Slider_Brightness");
            Slider_Contrast = Create<UC_Slider_Style_Creator>("Slider_Contrast");
            Slider_Sharpness = Create<UC_Slider_Style_Creator>("Slider_Sharpness");
            Slider_GrayLevel = Create<UC_Slider_Style_Creator>("Slider_GrayLevel");
            Btn_Saturation_Setting = CreateButton("Btn_Saturation_Setting", Btn_Saturation_Setting_Click);
            Btn_Hue_Setting = CreateButton("Btn_Hue_Setting", Btn_Hue_Setting_Click);

            color_temp_Name = Create<ToggleButton>("color_temp_Name");
            color_temp_combobox = CreateComboBox("color_temp_combobox", Combobox_SelectionChanged);
            Image_Color_Disable = Create<Image>("Image_Color_Disable");
            Btn_ColorTemper_Setting = CreateButton("Btn_ColorTemper_Setting", Btn_ColorTemper_Setting_Click);
            image_enhancement_combobox = CreateComboBox("image_enhancement_combobox", Combobox_SelectionChanged);

            resp_time_Name = Create<ToggleButton>("resp_time_Name");
            resp_time_combobox = CreateComboBox("resp_time_combobox", Combobox_SelectionChanged);
            Image_resp_time_Disable = Create<Image>("Image_resp_time_Disable");

            Gamma_Name = Create<ToggleButton>("Gamma_Name");
            Gamma_combobox = CreateComboBox("Gamma_combobox", Combobox_SelectionChanged);
            Image_Gamma_Disable = Create<Image>("Image_Gamma_Disable");

            screen_size_Name = Create<ToggleButton>("screen_size_Name");
            screen_size_combobox = CreateComboBox("screen_size_combobox", Combobox_SelectionChanged);
            Image_ScreenSize_Disable = Create<Image>("Image_ScreenSize_Disable");

            anti_motion_blur_Mode_Name = Create<ToggleButton>("anti_motion_blur_Mode_Name");
            // Checked/Unchecked fire on any IsChecked change, programmatic ones included, while
            // Click fires only on a click. On a click, ToggleButton flips IsChecked before raising
            // Click, so Setting_Checked or Setting_Unchecked runs before
            // BasicSetting_toggle_Click.
            anti_motion_blur_toggle = CreateToggle("anti_motion_blur_toggle", Setting_Checked, Setting_Unchecked, BasicSetting_toggle_Click);
            // Null Checked/Unchecked handlers are skipped by CreateToggle, so only Click is
            // subscribed.
            refresh_rate_toggle = CreateToggle("refresh_rate_toggle", null, null, BasicSetting_toggle_Click);
            Btn_refresh_Setting = CreateButton("Btn_refresh_Setting", Btn_refresh_Setting_Click);
            Mode_FreeSyncText = Create<TextBlock>("Mode_FreeSyncText");
            adaptive_sync_toggle = CreateToggle("adaptive_sync_toggle", Setting_Checked, Setting_Unchecked, Adaptive_sync_toggle_Click);

            LowBlueLigh_Name = Create<ToggleButton>("LowBlueLigh_Name");
            LowBlueLight_toggle = CreateToggle("LowBlueLight_toggle", Setting_Checked, Setting_Unchecked, BasicSetting_toggle_Click);

            LocalDimming_Name = Create<ToggleButton>("LocalDimming_Name");
            LocalDimming_toggle = CreateToggle("LocalDimming_toggle", null, null, BasicSetting_toggle_Click);

            ZoomIn_Name = Create<ToggleButton>("ZoomIn_Name");
            ZoomIn_toggle = CreateToggle("ZoomIn_toggle", Setting_Checked, Setting_Unchecked, BasicSetting_toggle_Click);
            Btn_Zoom_Setting = CreateButton("Btn_Zoom_Setting", Btn_ZoomIn_Click);

            SaturationPanel_Setting_Canvas = Create<Canvas>("SaturationPanel_Setting_Canvas");
            // MouseLeave fires when the pointer exits the canvas bounds; the hue and zoom canvases
            // below use the same pattern with their own handlers.
            SaturationPanel_Setting_Canvas.MouseLeave += SaturationPanel_Setting_Canvas_MouseLeave;
            Slider_Saturation_R = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_R");
            Slider_Saturation_G = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_G");
            Slider_Saturation_B = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_B");
            Slider_Saturation_C = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_C");
            Slider_Saturation_M = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_M");
            Slider_Saturation_Y = Create<UC_Slider_Style_XY_Fit>("Slider_Saturation_Y");

            HuePanel_Setting_Canvas = Create<Canvas>("HuePanel_Setting_Canvas");
            HuePanel_Setting_Canvas.MouseLeave += HuePanel_Setting_Canvas_MouseLeave;
            Slider_Hue_R = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_R");
            Slider_Hue_G = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_G");
            Slider_Hue_B = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_B");
            Slider_Hue_C = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_C");
            Slider_Hue_M = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_M");
            Slider_Hue_Y = Create<UC_Slider_Style_XY_Fit>("Slider_Hue_Y");

            ZoomIn_Setting_Canvas = Create<Canvas>("ZoomIn_Setting_Canvas");
            ZoomIn_Setting_Canvas.MouseLeave += ZoomIn_Setting_Canvas_MouseLeave;
            ZoomIn_Setting_Grid = Create<Grid>("ZoomIn_Setting_Grid");
            // No Unchecked handler is passed, so CreateRadio uses its null default and subscribes
            // only Checked.
            ZoomIn_Location_center = CreateRadio("ZoomIn_Location_center", ZoomIn_Location_Checked);
            ZoomIn_Location_Left_Top = CreateRadio("ZoomIn_Location_Left_Top", ZoomIn_Location_Checked);
            ZoomIn_Location_Right_Top = CreateRadio("ZoomIn_Location_Right_Top", ZoomIn_Location_Checked);
            ZoomIn_Location_Left_Bottom = CreateRadio("ZoomIn_Location_Left_Bottom", ZoomIn_Location_Checked);
            ZoomIn_Location_right_Bottom = CreateRadio("ZoomIn_Location_right_Bottom", ZoomIn_Location_Checked);

            // The restore pop-up elements; only the cancel and restore buttons get Click handlers.
            Pop_Basic_Msg_Restore_Setting_Canvas = Create<Canvas>("Pop_Basic_Msg_Restore_Setting_Canvas");
            Pop_Basic_Msg_Restore_Setting_Grid = Create<Grid>("Pop_Basic_Msg_Restore_Setting_Grid");
            bd_Adjust_Message = Create<Border>("bd_Adjust_Message");
            Basic_Setting_Message_Cancel = CreateButton("Basic_Setting_Message_Cancel", Basic_Setting_Message_Cancel_Click);
            Basic_Setting_Message_Restore = CreateButton("Basic_Setting_Message_Restore", Basic_Setting_Message_Restore_Click);
        }

        /// <summary>
        /// Creates the PIP/PBP mode radios, the PIP and PBP panels, the audio and display switch
        /// controls and the restore pop-up.
        /// </summary>
        private void BuildPipPbp()
        {
            Grid_PIP_PBP = Create<Grid>("Grid_PIP_PBP");
            RadioButton_PIP = CreateRadio("RadioButton_PIP", RadioButton_PIPPBP_Checked, RadioButton_PIPPBP_Unchecked);
            RadioButton_PBP = CreateRadio("RadioButton_PBP", RadioButton_PIPPBP_Checked, RadioButton_PIPPBP_Unchecked);
            restore_btn_pip_pbp = CreateButton("restore_btn_pip_pbp", Restore_btn_pip_pbp_Click);

            Grid = Create<Canvas>("Grid");
            Grid_PIP = Create<Canvas>("Grid_PIP");
            TransparencyBlock_PIP = Create<Border>("TransparencyBlock_PIP");
            // pip_start_toggle and pbp_start_toggle share PIPPBP_Start_Checked/Unchecked. The null
            // click argument makes CreateToggle skip Click, so only IsChecked changes reach these
            // handlers.
            pip_start_toggle = CreateToggle("pip_start_toggle", PIPPBP_Start_Checked, PIPPBP_Start_Unchecked, null);
            // Plain Create calls: these radios and comboboxes are named but get no handlers.
            RadioButton_PIPSmall = Create<RadioButton>("RadioButton_PIPSmall");
            RadioButton_PBPMedium = Create<RadioButton>("RadioButton_PBPMedium");
            RadioButton_PBPLarge = Create<RadioButton>("RadioButton_PBPLarge");
            PIP_Source_combobox = Create<ComboBox>("PIP_Source_combobox");
            PIP_Location_combobox = Create<ComboBox>("PIP_Location_combobox");

            Grid_PBP = Create<Canvas>("Grid_PBP");
            Image_PBP2 = Create<Image>("Image_PBP2");
            Image_PBP3 = Create<Image>("Image_PBP3");
            Image_PBP4 = Create<Image>("Image_PBP4");
            pbp_start_toggle = CreateToggle("pbp_start_toggle", PIPPBP_Start_Checked, PIPPBP_Start_Unchecked, null);
            // Each PBP count radio has both Checked and Unchecked, so switching from PBP2 to PBP3
            // calls RadioButton_PBP_Unchecked for one and RadioButton_PBP_Checked for the other.
            RadioButton_PBP2 = CreateRadio("RadioButton_PBP2", RadioButton_PBP_Checked, RadioButton_PBP_Unchecked);
            TextBlock_PBP2 = Create<TextBlock>("TextBlock_PBP2");
            RadioButton_PBP3 = CreateRadio("RadioButton_PBP3", RadioButton_PBP_Checked, RadioButton_PBP_Unchecked);
            TextBlock_PBP3 = Create<TextBlock>("TextBlock_PBP3");
            RadioButton_PBP4 = CreateRadio("RadioButton_PBP4", RadioButton_PBP_Checked, RadioButton_PBP_Unchecked);
            TextBlock_PBP4 = Create<TextBlock>("TextBlock_PBP4");
            PBP_Source1_TextBlock = Create<TextBlock>("PBP_Source1_TextBlock");
            PBP_Source1_combobox = Create<ComboBox>("PBP_Source1_combobox");
            PBP_Source2_TextBlock = Create<TextBlock>("PBP_Source2_TextBlock");
            PBP_Source2_combobox = Create<ComboBox>("PBP_Source2_combobox");
            PBP_Source3_TextBlock = Create<TextBlock>("PBP_Source3_TextBlock");
            PBP_Source3_combobox = Create<ComboBox>("PBP_Source3_combobox");
            PBP_Source4_TextBlock = Create<TextBlock>("PBP_Source4_TextBlock");
            PBP_Source4_combobox = Create<ComboBox>("PBP_Source4_combobox");

            Grid_Audio_4 = Create<Canvas>("Grid_Audio_4");
            PIP_HDMI1 = CreateRadio("PIP_HDMI1", PIP_Audio_Checked);
            PIP_HDMI2 = CreateRadio("PIP_HDMI2", PIP_Audio_Checked);
            PIP_DP = CreateRadio("PIP_DP", PIP_Audio_Checked);
            PIP_TypeC = CreateRadio("PIP_TypeC", PIP_Audio_Checked);
            pip_Display_Switch = CreateButton("pip_Display_Switch", Pip_Display_Switch_Click);

            Grid_Audio_2 = Create<Canvas>("Grid_Audio_2");
            // A Button whose Click uses the same method the PIP_* radios use for Checked.
            Audio_Switch = CreateButton("Audio_Switch", PIP_Audio_Checked);
            Display_Switch = CreateButton("Display_Switch", Pip_Display_Switch_Click);

            Pop_PIP_Msg_Restore_Setting_Canvas = Create<Canvas>("Pop_PIP_Msg_Restore_Setting_Canvas");
            Pop_PIP_Msg_Restore_Setting_Grid = Create<Grid>("Pop_PIP_Msg_Restore_Setting_Grid");
            bd_Adjust_Message_PIP = Create<Border>("bd_Adjust_Message_PIP");
            PIP_Setting_Message_Cancel = CreateButton("PIP_Setting_Message_Cancel", PIP_Setting_Message_Cancel_Click);
            PIP_Setting_Message_Restore = CreateButton("PIP_Setting_Message_Restore", PIP_Setting_Message_Restore_Click);
        }

        /// <summary>
        /// Creates the alarm start toggle, four time slots with minute and second comboboxes, the
        /// location radios, X/Y sliders and the restore pop-up.
        /// </summary>
        private void BuildAlarmClock()
        {
            Grid_Alarm_Clock = Create<Grid>("Grid_Alarm_Clock");
            restore_btn_alarm_clock = CreateButton("restore_btn_alarm_clock", Restore_btn_alarm_clock_Click);
            // The null click argument means only Detail_Alarm_Clock_Start_Checked/Unchecked are
            // subscribed.
            alarm_clock_start_toggle = CreateToggle("alarm_clock_start_toggle", Detail_Alarm_Clock_Start_Checked, Detail_Alarm_Clock_Start_Unchecked, null);

            time_1 = CreateRadio("time_1", Alarm_Clock_Time_Checked);
            // SelectionChanged also fires when SelectedIndex or SelectedItem is set in code, so
            // setting these comboboxes programmatically calls GameTimer_SelectionChanged as well.
            AlarmMin_1 = CreateComboBox("AlarmMin_1", GameTimer_SelectionChanged);
            AlarmSec_1 = CreateComboBox("AlarmSec_1", GameTimer_SelectionChanged);
            time_2 = CreateRadio("time_2", Alarm_Clock_Time_Checked);
            AlarmMin_2 = CreateComboBox("AlarmMin_2", GameTimer_SelectionChanged);
            AlarmSec_2 = CreateComboBox("AlarmSec_2", GameTimer_SelectionChanged);
            time_3 = CreateRadio("time_3", Alarm_Clock_Time_Checked);
            AlarmMin_3 = CreateComboBox("AlarmMin_3", GameTimer_SelectionChanged);
            AlarmSec_3 = CreateComboBox("AlarmSec_3", GameTimer_SelectionChanged);
            time_4 = CreateRadio("time_4", Alarm_Clock_Time_Checked);
            AlarmMin_4 = CreateComboBox("AlarmMin_4", GameTimer_SelectionChanged);
            AlarmSec_4 = CreateComboBox("AlarmSec_4", GameTimer_SelectionChanged);

            Alarm_Location_Left_Top = CreateRadio("Alarm_Location_Left_Top", Alarm_Clock_Location_Checked);
            Alarm_Location_Right_Top = CreateRadio("Alarm_Location_Right_Top", Alarm_Clock_Location_Checked);
            Alarm_Location_Left_Bottom = CreateRadio("Alarm_Location_Left_Bottom", Alarm_Clock_Location_Checked);
            Alarm_Location_Right_Bottom = CreateRadio("Alarm_Location_Right_Bottom", Alarm_Clock_Location_Checked);
            Alarm_Location_Customized_Bottom = CreateRadio("Alarm_Location_Customized_Bottom", Alarm_Clock_Location_Checked);
            // Created through Create<T>, so UC_Slider_Style_XY_Creator must have a public
            // parameterless constructor.
            Slider_Alarm_Creator_X = Create<UC_Slider_Style_XY_Creator>("Slider_Alarm_Creator_X");
            Slider_Alarm_Creator_Y = Create<UC_Slider_Style_XY_Creator>("Slider_Alarm_Creator_Y");

            Pop_Alarm_Msg_Restore_Setting_Canvas = Create<Canvas>("Pop_Alarm_Msg_Restore_Setting_Canvas");
            Pop_Alarm_Msg_Restore_Setting_Grid = Create<Grid>("Pop_Alarm_Msg_Restore_Setting_Grid");
            bd_Adjust_Message_Alarm = Create<Border>("bd_Adjust_Message_Alarm");
            Alarm_Setting_Message_Cancel = CreateButton("Alarm_Setting_Message_Cancel", Alarm_Setting_Message_Cancel_Click);
            Alarm_Setting_Message_Restore = CreateButton("Alarm_Setting_Message_Restore", Alarm_Setting_Message_Restore_Click);
        }

        /// <summary>
        /// Creates the assistance start toggle, the red and white icon radios, the color, unit and
        /// location radios, X/Y sliders, the delete and export buttons, and the restore pop-up.
        /// </summary>
        private void BuildScreenAssistance()
        {
            Grid_Screen_Assistance = Create<Grid>("Grid_Screen_Assistance");
            restore_btn_screen_assistance = CreateButton("restore_btn_screen_assistance", Restore_btn_screen_assistance_Click);
            Computer_Assistance_Image = Create<Image>("Computer_Assistance_Image");
            // The null click argument means only the Checked/Unchecked handlers are subscribed.
            assistance_start_toggle = CreateToggle("assistance_start_toggle", Detail_Scrren_Assistance_Start_Checked, Detail_Scrren_Assistance_Start_Unchecked, null);

            Grid_Assistance_Red = Create<Grid>("Grid_Assistance_Red");
            // No Unchecked handler is passed for any icon radio, so only the newly checked radio
            // reaches Assistance_Icon_Checked.
            red_1 = CreateRadio("red_1", Assistance_Icon_Checked);
            red_2 = CreateRadio("red_2", Assistance_Icon_Checked);
            red_3 = CreateRadio("red_3", Assistance_Icon_Checked);
            red_4 = CreateRadio("red_4", Assistance_Icon_Checked);
            red_5 = CreateRadio("red_5", Assistance_Icon_Checked);

            Grid_Assistance_White = Create<Grid>("Grid_Assistance_White");
            white_1 = CreateRadio("white_1", Assistance_Icon_Checked);
            white_2 = CreateRadio("white_2", Assistance_Icon_Checked);
            white_3 = CreateRadio("white_3", Assistance_Icon_Checked);
            white_4 = CreateRadio("white_4", Assistance_Icon_Checked);
            white_5 = CreateRadio("white_5", Assistance_Icon_Checked);

            Assistance_Color_Black = CreateRadio("Assistance_Color_Black", Assistance_Color_Checked);
            Assistance_Color_Blue = CreateRadio("Assistance_Color_Blue", Assistance_Color_Checked);
            Assistance_Color_White = CreateRadio("Assistance_Color_White", Assistance_Color_Checked);
            Assistance_inch = CreateRadio("Assistance_inch", Assistance_Color_Unit_Checked);
            Assistance_Centimeter = CreateRadio("Assistance_Centimeter", Assistance_Color_Unit_Checked);
            Assistance_Location_Center_Bottom = CreateRadio("Assistance_Location_Center_Bottom", Assistance_Location_Checked);
            Assistance_Location_Customized_Bottom = CreateRadio("Assistance_Location_Customized_Bottom", Assistance_Location_Checked);
            Slider_Assistance_Creator_X = Create<UC_Slider_Style_XY_Creator>("Slider_Assistance_Creator_X");
            Slider_Assistance_Creator_Y = Create<UC_Slider_Style_XY_Creator>("Slider_Assistance_Creator_Y");

            // Both buttons use CreateButton, so each gets its own Click handler.
            DeleteProfileBtn = CreateButton("DeleteProfileBtn", DeleteProfileBtn_Click);
            ExportProfileBtn = CreateButton("ExportProfileBtn", ExportProfileBtn_Click);

            Pop_Assistance_Msg_Restore_Setting_Canvas = Create<Canvas>("Pop_Assistance_Msg_Restore_Setting_Canvas");
            Pop_Assistance_Msg_Restore_Setting_Grid = Create<Grid>("Pop_Assistance_Msg_Restore_Setting_Grid");
            bd_Adjust_Message_Assistance = Create<Border>("bd_Adjust_Message_Assistance");
            Assistance_Setting_Message_Cancel = CreateButton("Assistance_Setting_Message_Cancel", Assistance_Setting_Message_Cancel_Click);
            Assistance_Setting_Message_Restore = CreateButton("Assistance_Setting_Message_Restore", Assistance_Setting_Message_Restore_Click);
        }

        /// <summary>
        /// Creates the color panel border, canvas and grid, three color sliders and four value text
        /// boxes.
        /// </summary>
        private void BuildColorPanel()
        {
            ColorPanel_Setting_Border = Create<Border>("ColorPanel_Setting_Border");
            // MouseLeftButtonUp bubbles, so a release over any child of the border also reaches
            // this handler unless a child marks it handled.
            ColorPanel_Setting_Border.MouseLeftButtonUp += ColorPanel_Setting_Border_MouseLeftButtonUp;
            ColorPanel_Setting_Canvas = Create<Canvas>("ColorPanel_Setting_Canvas");
            ColorPanel_Setting = Create<Grid>("ColorPanel_Setting");

            ColorR = CreateColorSlider("ColorR");
            ColorG = CreateColorSlider("ColorG");
            ColorB = CreateColorSlider("ColorB");

            RValue = Create<TextBox>("RValue");
            GValue = Create<TextBox>("GValue");
            BValue = Create<TextBox>("BValue");
            ColorValue = Create<TextBox>("ColorValue");
        }

        /// <summary>
        /// Creates the refresh-rate panel border, canvas, grid, five location radios and the X/Y
        /// sliders.
        /// </summary>
        private void BuildRefreshRatePanel()
        {
            RefreshRate_Setting_Border = Create<Border>("RefreshRate_Setting_Border");
            // MouseLeftButtonUp bubbles, so a release over any child of the border also reaches
            // this handler unless a child marks it handled.
            RefreshRate_Setting_Border.MouseLeftButtonUp += RefreshRate_Setting_Border_MouseLeftButtonUp;
            RefreshRate_Setting_Canvas = Create<Canvas>("RefreshRate_Setting_Canvas");
            RefreshRate_Setting_Grid = Create<Grid>("RefreshRate_Setting_Grid");

            RefreshRate_Location_Left_Top = CreateRadio("RefreshRate_Location_Left_Top", RefreshRate_Location_Checked);
            RefreshRate_Location_Right_Top = CreateRadio("RefreshRate_Location_Right_Top", RefreshRate_Location_Checked);
            RefreshRate_Location_Left_Bottom = CreateRadio("RefreshRate_Location_Left_Bottom", RefreshRate_Location_Checked);
            RefreshRate_Location_right_Bottom = CreateRadio("RefreshRate_Location_right_Bottom", RefreshRate_Location_Checked);
            RefreshRate_Location_Customized_Bottom = CreateRadio("RefreshRate_Location_Customized_Bottom", RefreshRate_Location_Checked);
            Slider_RefreshRate_Creator_X = Create<UC_Slider_Style_XY_Creator>("Slider_RefreshRate_Creator_X");
            Slider_RefreshRate_Creator_Y = Create<UC_Slider_Style_XY_Creator>("Slider_RefreshRate_Creator_Y");
        }

        /// <summary>
        /// Hooks tunneling mouse-up and key-up events, so Color_MouseLeftButtonUp and
        /// Color_PreviewKeyUp run before the Slider handles the same event. Because ValueChanged is
        /// not hooked, these handlers fire once per mouse or key release rather than once per value
        /// step.
        /// </summary>
        private Slider CreateColorSlider(string name)
        {
            Slider slider = Create<Slider>(name);
            slider.PreviewMouseLeftButtonUp += Color_MouseLeftButtonUp;
            slider.PreviewKeyUp += Color_PreviewKeyUp;
            return slider;
        }

        /// <summary>
        /// The new() constraint requires a public parameterless constructor, so every type passed
        /// here must have one for the call to compile. Setting Name does not register the element
        /// in a XAML namescope, so FindName will not return it unless RegisterName is also called.
        /// </summary>
        private static T Create<T>(string name) where T : FrameworkElement, new()
        {
            T element = new T();
            element.Name = name;
            return element;
        }

        /// <summary>
        /// Click is a routed event whose add accessor calls AddHandler, which throws
        /// ArgumentNullException for a null handler, so click must be non-null.
        /// </summary>
        private static Button CreateButton(string name, RoutedEventHandler click)
        {
            Button button = Create<Button>(name);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Checked is subscribed unconditionally, so onChecked must be non-null for the same reason
        /// as in CreateButton; onUnchecked is optional and defaults to null.
        /// </summary>
        private static RadioButton CreateRadio(string name, RoutedEventHandler onChecked, RoutedEventHandler onUnchecked = null)
        {
            RadioButton radio = Create<RadioButton>(name);
            radio.Checked += onChecked;
            // Skipping a null handler avoids the ArgumentNullException that AddHandler would throw
            // for Unchecked.
            if (onUnchecked != null)
            {
                radio.Unchecked += onUnchecked;
            }
            return radio;
        }

        /// <summary>
        /// Each of the three handlers is optional and is subscribed only when non-null. For
        /// example, refresh_rate_toggle passes null, null and BasicSetting_toggle_Click, so only
        /// Click is hooked.
        /// </summary>
        private static ToggleButton CreateToggle(string name, RoutedEventHandler onChecked, RoutedEventHandler onUnchecked, RoutedEventHandler click)
        {
            ToggleButton toggle = Create<ToggleButton>(name);
            if (onChecked != null)
            {
                toggle.Checked += onChecked;
            }
            if (onUnchecked != null)
            {
                toggle.Unchecked += onUnchecked;
            }
            if (click != null)
            {
                toggle.Click += click;
            }
            return toggle;
        }

        /// <summary>
        /// selectionChanged must be non-null, since SelectionChanged is a routed event and adding a
        /// null handler throws ArgumentNullException.
        /// </summary>
        private static ComboBox CreateComboBox(string name, SelectionChangedEventHandler selectionChanged)
        {
            ComboBox comboBox = Create<ComboBox>(name);
            comboBox.SelectionChanged += selectionChanged;
            return comboBox;
        }
    }
}
