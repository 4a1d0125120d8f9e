/*
 * Builds the settings panel of a profile detail view in code and connects it to its event
 * handlers. Each field below holds one control. InitializeComponent creates every control, sets
 * its Name to the field's name and subscribes its handlers. Many controls share one handler, so
 * those handlers must tell controls apart by the sender. The controls are grouped into five tabs,
 * plus a colour panel and a refresh-rate panel. The handlers are declared elsewhere in this
 * partial class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UC_Dynamic
{
    public partial class UC_Mode_Detail_Setting : UserControl, ILinkApp
    {
        #region 介面元件
        internal Canvas Canvas_PopContent;
        internal TextBlock profile_title;
        /// <summary>
        /// All five tab radio buttons send both Checked and Unchecked to the same pair, Tab_Checked
        /// and Tab_Unchecked.
        /// </summary>
        internal RadioButton tab_link_app;
        internal RadioButton tab_basic_setting;
        internal RadioButton tab_pip_pbp;
        internal RadioButton tab_alarm_clock;
        internal RadioButton tab_screen_assistance;

        //應用程式連結
        internal Grid Grid_Link_App;
        /// <summary>
        /// Subscribes to GotFocus, LostFocus and SelectionChanged, so every caret or selection move
        /// inside the name box also reaches Profile_Name_SelectionChanged.
        /// </summary>
        internal TextBox profile_name_textbox;
        internal StackPanel stack_link_app_setting;
        /// <summary>
        /// Confirmation pop-up for deleting an app link. Its Cancel and Delete buttons each have
        /// their own Click handler.
        /// </summary>
        internal Canvas Pop_AppLink_Msg_Delete_Setting_Canvas;
        internal Grid Pop_AppLink_Msg_Delete_Setting_Grid;
        internal Border bd_Adjust_Message_AppLink;
        internal Button AppLink_Delete_Message_Cancel;
        internal Button AppLink_Delete_Message_Delete;

        //基本設定
        internal Grid Grid_Basic_Setting;
        internal Button restore_btn_basic_setting;
        /// <summary>
        /// The three sliders get no event subscriptions in InitializeComponent.
        /// </summary>
        internal UC_Slider_Style Slider_Brightness;
        internal UC_Slider_Style Slider_Contrast;
        internal UC_Slider_Style Slider_Sharpness;
        internal ToggleButton night_vision_Name;
        internal ComboBox night_vision_combobox;
        internal Image Image_NightVision_Disable;
        internal ToggleButton screen_size_Name;
        internal ComboBox screen_size_combobox;
        internal Image Image_ScreenSize_Disable;
        internal ToggleButton color_temp_Name;
        internal ComboBox color_temp_combobox;
        internal Image Image_Color_Disable;
        /// <summary>
        /// Besides Click, MouseLeave is also handled for this button.
        /// </summary>
        internal Button Btn_ColorTemper_Setting;
        internal ComboBox image_enhancement_combobox;
        internal ToggleButton resp_Name;
        internal ComboBox resp_time_combobox;
        internal Image Image_resp_time_Disable;
        internal ToggleButton hdcr_Name;
        /// <summary>
        /// Hdcr_toggle_Click also serves the zero-latency, anti-motion-blur, refresh-rate and
        /// eye-saver toggles. The hdcr toggle also sends Checked and Unchecked to the shared
        /// Setting_Checked and Setting_Unchecked.
        /// </summary>
        internal ToggleButton hdcr_toggle;
        internal ToggleButton eye_saver_Name;
        /// <summary>
        /// Only Click is subscribed here. Setting_Checked and Setting_Unchecked do not run for this
        /// toggle.
        /// </summary>
        internal ToggleButton eye_saver_toggle;
        internal ToggleButton zero_latency_Name;
        internal ToggleButton zero_latency_toggle;
        internal ToggleButton Mode_FreeSyncText;
        /// <summary>
        /// Uses Adaptive_sync_toggle_Click instead of the shared Hdcr_toggle_Click, although
        /// Checked and Unchecked still go to the shared setting handlers.
        /// </summary>
        internal ToggleButton adaptive_sync_toggle;
        internal ToggleButton anti_motion_blur_Mode_Name;
        internal ToggleButton anti_motion_blur_toggle;
        /// <summary>
        /// Like the eye-saver toggle, it is wired through Click only.
        /// </summary>
        internal ToggleButton refresh_rate_toggle;
        internal Button Btn_refresh_Setting;
        internal Canvas Pop_Basic_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Basic_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message;
        internal Button Basic_Setting_Message_Cancel;
        internal Button Basic_Setting_Message_Restore;

        //PIP/PBP
        internal Grid Grid_PIP_PBP;
        internal RadioButton RadioButton_PIP;
        internal RadioButton RadioButton_PBP;
        internal Button restore_btn_pip_pbp;
        /// <summary>
        /// Inside this class the simple name Grid refers to this Canvas field when used as a value.
        /// After new, C# resolves it as a type, so "new Grid" still builds a WPF Grid.
        /// </summary>
        internal Canvas Grid;
        internal Canvas Grid_PIP;
        internal Border TransparencyBlock_PIP;
        internal ToggleButton pip_start_toggle;
        /// <summary>
        /// RadioButton_PIPSmall, RadioButton_PBPMedium and RadioButton_PBPLarge all raise
        /// RadioButton_PIPChecked. Only Checked is subscribed.
        /// </summary>
        internal RadioButton RadioButton_PIPSmall;
        internal RadioButton RadioButton_PBPMedium;
        internal RadioButton RadioButton_PBPLarge;
        internal ComboBox PIP_Source_combobox;
        /// <summary>
        /// Shares PIP_Source_combobox_SelectionChanged with the source combo box.
        /// </summary>
        internal ComboBox PIP_Location_combobox;
        internal Canvas Grid_PBP;
        internal Image Image_PBP2;
        internal Image Image_PBP3;
        internal Image Image_PBP4;
        /// <summary>
        /// Shares PIPPBP_Start_Checked and PIPPBP_Start_Unchecked with pip_start_toggle, but has
        /// its own Click handler.
        /// </summary>
        internal ToggleButton pbp_start_toggle;
        internal RadioButton RadioButton_PBP2;
        internal TextBlock TextBlock_PBP2;
        internal RadioButton RadioButton_PBP3;
        internal TextBlock TextBlock_PBP3;
        internal RadioButton RadioButton_PBP4;
        internal TextBlock TextBlock_PBP4;
        internal TextBlock PBP_Source1_TextBlock;
        internal ComboBox PBP_Source1_combobox;
        internal TextBlock PBP_Source2_TextBlock;
        internal ComboBox PBP_Source2_combobox;
        internal TextBlock PBP_Source3_TextBlock;
        internal ComboBox PBP_Source3_combobox;
        internal TextBlock PBP_Source4_TextBlock;
        internal ComboBox PBP_Source4_combobox;
        internal Canvas Grid_Audio_4;
        /// <summary>
        /// The four audio radio buttons send Checked to PIP_Audio_Checked. Audio_Switch.Click uses
        /// the same handler.
        /// </summary>
        internal RadioButton PIP_HDMI1;
        internal RadioButton PIP_HDMI2;
        internal RadioButton PIP_DP;
        internal RadioButton PIP_TypeC;
        /// <summary>
        /// Display_Switch and this button share Pip_Display_Switch_Click.
        /// </summary>
        internal Button pip_Display_Switch;
        internal Canvas Grid_Audio_2;
        internal Button Audio_Switch;
        internal Button Display_Switch;
        internal Canvas Pop_PIP_Msg_Restore_Setting_Canvas;
        internal Grid Pop_PIP_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_PIP;
        internal Button PIP_Setting_Message_Cancel;
        internal Button PIP_Setting_Message_Restore;

        //計時器
        internal Grid Grid_Alarm_Clock;
        internal Button restore_btn_alarm_clock;
        internal ToggleButton alarm_clock_start_toggle;
        internal RadioButton time_1;
        /// <summary>
        /// All eight minute and second combo boxes raise GameTimer_SelectionChanged.
        /// </summary>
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
        /// The five alarm position radio buttons share Alarm_Clock_Location_Checked.
        /// </summary>
        internal RadioButton Alarm_Location_Left_Top;
        internal RadioButton Alarm_Location_Right_Top;
        internal RadioButton Alarm_Location_Left_Bottom;
        internal RadioButton Alarm_Location_Right_Bottom;
        internal RadioButton Alarm_Location_Customized_Bottom;
        internal UC_Slider_Style_XY Slider_Alarm_X;
        internal UC_Slider_Style_XY Slider_Alarm_Y;
        internal Canvas Pop_Alarm_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Alarm_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_Alarm;
        internal Button Alarm_Setting_Message_Cancel;
        internal Button Alarm_Setting_Message_Restore;

        //快捷設定
        internal Grid Grid_Screen_Assistance;
        internal Button restore_btn_screen_assistance;
        internal Image Computer_Assistance_Image;
        internal ToggleButton assistance_start_toggle;
        /// <summary>
        /// The six red and six white icon radio buttons share Assistance_Icon_Checked.
        /// </summary>
        internal RadioButton red_1;
        internal RadioButton red_2;
        internal RadioButton red_3;
        internal RadioButton red_4;
        internal RadioButton red_5;
        internal RadioButton red_6;
        internal RadioButton white_1;
        internal RadioButton white_2;
        internal RadioButton white_3;
        internal RadioButton white_4;
        internal RadioButton white_5;
        internal RadioButton white_6;
        internal RadioButton Assistance_Location_Center_Bottom;
        internal RadioButton Assistance_Location_Customized_Bottom;
        internal UC_Slider_Style_XY Slider_Assistance_X;
        internal UC_Slider_Style_XY Slider_Assistance_Y;
        internal Button DeleteProfileBtn;
        internal Button ExportProfileBtn;
        internal Canvas Pop_Assistance_Msg_Restore_Setting_Canvas;
        internal Grid Pop_Assistance_Msg_Restore_Setting_Grid;
        internal Border bd_Adjust_Message_Assistance;
        internal Button Assistance_Setting_Message_Cancel;
        internal Button Assistance_Setting_Message_Restore;

        //色彩面板
        internal Border ColorPanel_Setting_Border;
        internal Canvas ColorPanel_Setting_Canvas;
        internal Grid ColorPanel_Setting;
        /// <summary>
        /// Each colour slider reacts through PreviewMouseLeftButtonUp and PreviewKeyUp, so its
        /// handlers run when a mouse button or key is released, not on every value change.
        /// </summary>
        internal Slider ColorR;
        internal Slider ColorG;
        internal Slider ColorB;
        /// <summary>
        /// RValue, GValue, BValue and ColorValue get no handlers here.
        /// </summary>
        internal TextBox RValue;
        internal TextBox GValue;
        internal TextBox BValue;
        internal TextBox ColorValue;

        //更新率
        internal Border RefreshRate_Setting_Border;
        internal Canvas RefreshRate_Setting_Canvas;
        internal Grid RefreshRate_Setting_Grid;
        internal RadioButton RefreshRate_Location_Left_Top;
        internal RadioButton RefreshRate_Location_Right_Top;
        internal RadioButton RefreshRate_Location_Left_Bottom;
        /// <summary>
        /// The lowercase "right" in this name also appears in its Name string. Code looking the
        /// control up by name must match that spelling.
        /// </summary>
        internal RadioButton RefreshRate_Location_right_Bottom;
        internal RadioButton RefreshRate_Location_Customized_Bottom;
        internal UC_Slider_Style_XY Slider_RefreshRate_X;
        internal UC_Slider_Style_XY Slider_RefreshRate_Y;
        #endregion 介面元件

        #region 介面元件建立與事件綁定
        /// <summary>
        /// Loaded is subscribed before any control is created. The close button is kept only in a
        /// local variable, so it can be reached through its Click handler but not through a field.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += UserControl_Loaded;

            Canvas_PopContent = new Canvas { Name = "Canvas_PopContent" };
            profile_title = new TextBlock { Name = "profile_title" };

            tab_link_app = new RadioButton { Name = "tab_link_app" };
            tab_link_app.Checked += Tab_Checked;
            tab_link_app.Unchecked += Tab_Unchecked;
            tab_basic_setting = new RadioButton { Name = "tab_basic_setting" };
            tab_basic_setting.Checked += Tab_Checked;
            tab_basic_setting.Unchecked += Tab_Unchecked;
            tab_pip_pbp = new RadioButton { Name = "tab_pip_pbp" };
            tab_pip_pbp.Checked += Tab_Checked;
            tab_pip_pbp.Unchecked += Tab_Unchecked;
            tab_alarm_clock = new RadioButton { Name = "tab_alarm_clock" };
            tab_alarm_clock.Checked += Tab_Checked;
            tab_alarm_clock.Unchecked += Tab_Unchecked;
            tab_screen_assistance = new RadioButton { Name = "tab_screen_assistance" };
            tab_screen_assistance.Checked += Tab_Checked;
            tab_screen_assistance.Unchecked += Tab_Unchecked;

            Button closeButton = new Button();
            closeButton.Click += Mode_Detail_Setting_Close_Click;

            //應用程式連結
            Grid_Link_App = new Grid { Name = "Grid_Link_App" };
            profile_name_textbox = new TextBox { Name = "profile_name_textbox" };
            profile_name_textbox.GotFocus += Profile_Name_Got_Focus;
            profile_name_textbox.LostFocus += Profile_Name_Lost_Focus;
            profile_name_textbox.SelectionChanged += Profile_Name_SelectionChanged;
            stack_link_app_setting = new StackPanel { Name = "stack_link_app_setting" };
            Pop_AppLink_Msg_Delete_Setting_Canvas = new Canvas { Name = "Pop_AppLink_Msg_Delete_Setting_Canvas" };
            Pop_AppLink_Msg_Delete_Setting_Grid = new Grid { Name = "Pop_AppLink_Msg_Delete_Setting_Grid" };
            bd_Adjust_Message_AppLink = new Border { Name = "bd_Adjust_Message_AppLink" };
            AppLink_Delete_Message_Cancel = new Button { Name = "AppLink_Delete_Message_Cancel" };
            AppLink_Delete_Message_Cancel.Click += AppLink_Delete_Message_Cancel_Click;
            AppLink_Delete_Message_Delete = new Button { Name = "AppLink_Delete_Message_Delete" };
            AppLink_Delete_Message_Delete.Click += AppLink_Delete_Message_Delete_Click;

            //基本設定
            Grid_Basic_Setting = new Grid { Name = "Grid_Basic_Setting" };
            restore_btn_basic_setting = new Button { Name = "restore_btn_basic_setting" };
            restore_btn_basic_setting.Click += Restore_btn_basic_setting_Click;
            Slider_Brightness = new UC_Slider_Style { Name = "Slider_Brightness" };
            Slider_Contrast = new UC_Slider_Style { Name = "Slider_Contrast" };
            Slider_Sharpness = new UC_Slider_Style { Name = "Slider_Sharpness" };
            night_vision_Name = new ToggleButton { Name = "night_vision_Name" };
            night_vision_combobox = new ComboBox { Name = "night_vision_combobox" };
            night_vision_combobox.SelectionChanged += Combobox_SelectionChanged;
            Image_NightVision_Disable = new Image { Name = "Image_NightVision_Disable" };
            screen_size_Name = new ToggleButton { Name = "screen_size_Name" };
            screen_size_combobox = new ComboBox { Name = "screen_size_combobox" };
            screen_size_combobox.SelectionChanged += Combobox_SelectionChanged;
            Image_ScreenSize_Disable = new Image { Name = "Image_ScreenSize_Disable" };
            color_temp_Name = new ToggleButton { Name = "color_temp_Name" };
            color_temp_combobox = new ComboBox { Name = "color_temp_combobox" };
            color_temp_combobox.SelectionChanged += Combobox_SelectionChanged;
            Image_Color_Disable = new Image { Name = "Image_Color_Disable" };
            Btn_ColorTemper_Setting = new Button { Name = "Btn_ColorTemper_Setting" };
            Btn_ColorTemper_Setting.Click += Btn_ColorTemper_Setting_Click;
            Btn_ColorTemper_Setting.MouseLeave += Btn_ColorTemper_Setting_MouseLeave;
            image_enhancement_combobox = new ComboBox { Name = "image_enhancement_combobox" };
            image_enhancement_combobox.SelectionChanged += Combobox_SelectionChanged;
            resp_Name = new ToggleButton { Name = "resp_Name" };
            resp_time_combobox = new ComboBox { Name = "resp_time_combobox" };
            resp_time_combobox.SelectionChanged += Combobox_SelectionChanged;
            Image_resp_time_Disable = new Image { Name = "Image_resp_time_Disable" };
            hdcr_Name = new ToggleButton { Name = "hdcr_Name" };
            hdcr_toggle = new ToggleButton { Name = "hdcr_toggle" };
            hdcr_toggle.Checked += Setting_Checked;
            hdcr_toggle.Unchecked += Setting_Unchecked;
            hdcr_toggle.Click += Hdcr_toggle_Click;
            eye_saver_Name = new ToggleButton { Name = "eye_saver_Name" };
            eye_saver_toggle = new ToggleButton { Name = "eye_saver_toggle" };
            eye_saver_toggle.Click += Hdcr_toggle_Click;
            zero_latency_Name = new ToggleButton { Name = "zero_latency_Name" };
            zero_latency_toggle = new ToggleButton { Name = "zero_latency_toggle" };
            zero_latency_toggle.Checked += Setting_Checked;
            zero_latency_toggle.Unchecked += Setting_Unchecked;
            zero_latency_toggle.Click += Hdcr_toggle_Click;
            Mode_FreeSyncText = new ToggleButton { Name = "Mode_FreeSyncText" };
            adaptive_sync_toggle = new ToggleButton { Name = "adaptive_sync_toggle" };
            adaptive_sync_toggle.Checked += Setting_Checked;
            adaptive_sync_toggle.Unchecked += Setting_Unchecked;
            adaptive_sync_toggle.Click += Adaptive_sync_toggle_Click;
            anti_motion_blur_Mode_Name = new ToggleButton { Name = "anti_motion_blur_Mode_Name" };
            anti_motion_blur_toggle = new ToggleButton { Name = "anti_motion_blur_toggle" };
            anti_motion_blur_toggle.Checked += Setting_Checked;
            anti_motion_blur_toggle.Unchecked += Setting_Unchecked;
            anti_motion_blur_toggle.Click += Hdcr_toggle_Click;
            refresh_rate_toggle = new ToggleButton { Name = "refresh_rate_toggle" };
            refresh_rate_toggle.Click += Hdcr_toggle_Click;
            Btn_refresh_Setting = new Button { Name = "Btn_refresh_Setting" };
            Btn_refresh_Setting.Click += Btn_refresh_Setting_Click;
            Pop_Basic_Msg_Restore_Setting_Canvas = new Canvas { Name = "Pop_Basic_Msg_Restore_Setting_Canvas" };
            Pop_Basic_Msg_Restore_Setting_Grid = new Grid { Name = "Pop_Basic_Msg_Restore_Setting_Grid" };
            bd_Adjust_Message = new Border { Name = "bd_Adjust_Message" };
            Basic_Setting_Message_Cancel = new Button { Name = "Basic_Setting_Message_Cancel" };
            Basic_Setting_Message_Cancel.Click += Basic_Setting_Message_Cancel_Click;
            Basic_Setting_Message_Restore = new Button { Name = "Basic_Setting_Message_Restore" };
            Basic_Setting_Message_Restore.Click += Basic_Setting_Message_Restore_Click;

            //PIP/PBP
            Grid_PIP_PBP = new Grid { Name = "Grid_PIP_PBP" };
            RadioButton_PIP = new RadioButton { Name = "RadioButton_PIP" };
            RadioButton_PIP.Checked += RadioButton_PIPPBP_Checked;
            RadioButton_PIP.Unchecked += RadioButton_PIPPBP_Unchecked;
            RadioButton_PBP = new RadioButton { Name = "RadioButton_PBP" };
            RadioButton_PBP.Checked += RadioButton_PIPPBP_Checked;
            RadioButton_PBP.Unchecked += RadioButton_PIPPBP_Unchecked;
            restore_btn_pip_pbp = new Button { Name = "restore_btn_pip_pbp" };
            restore_btn_pip_pbp.Click += Restore_btn_pip_pbp_Click;
            Grid = new Canvas { Name = "Grid" };
            Grid_PIP = new Canvas { Name = "Grid_PIP" };
            TransparencyBlock_PIP = new Border { Name = "TransparencyBlock_PIP" };
            pip_start_toggle = new ToggleButton { Name = "pip_start_toggle" };
            pip_start_toggle.Checked += PIPPBP_Start_Checked;
            pip_start_toggle.Unchecked += PIPPBP_Start_Unchecked;
            pip_start_toggle.Click += Pip_start_toggle_Click;
            RadioButton_PIPSmall = new RadioButton { Name = "RadioButton_PIPSmall" };
            RadioButton_PIPSmall.Checked += RadioButton_PIPChecked;
            RadioButton_PBPMedium = new RadioButton { Name = "RadioButton_PBPMedium" };
            RadioButton_PBPMedium.Checked += RadioButton_PIPChecked;
            RadioButton_PBPLarge = new RadioButton { Name = "RadioButton_PBPLarge" };
            RadioButton_PBPLarge.Checked += RadioButton_PIPChecked;
            PIP_Source_combobox = new ComboBox { Name = "PIP_Source_combobox" };
            PIP_Source_combobox.SelectionChanged += PIP_Source_combobox_SelectionChanged;
            PIP_Location_combobox = new ComboBox { Name = "PIP_Location_combobox" };
            PIP_Location_combobox.SelectionChanged += PIP_Source_combobox_SelectionChanged;
            Grid_PBP = new Canvas { Name = "Grid_PBP" };
            Image_PBP2 = new Image { Name = "Image_PBP2" };
            Image_PBP3 = new Image { Name = "Image_PBP3" };
            Image_PBP4 = new Image { Name = "Image_PBP4" };
            pbp_start_toggle = new ToggleButton { Name = "pbp_start_toggle" };
            pbp_start_toggle.Checked += PIPPBP_Start_Checked;
            pbp_start_toggle.Unchecked += PIPPBP_Start_Unchecked;
            pbp_start_toggle.Click += Pbp_start_toggle_Click;
            RadioButton_PBP2 = new RadioButton { Name = "RadioButton_PBP2" };
            RadioButton_PBP2.Checked += RadioButton_PBP_Checked;
            RadioButton_PBP2.Unchecked += RadioButton_PBP_Unchecked;
            TextBlock_PBP2 = new TextBlock { Name = "TextBlock_PBP2" };
            RadioButton_PBP3 = new RadioButton { Name = "RadioButton_PBP3" };
            RadioButton_PBP3.Checked += RadioButton_PBP_Checked;
            RadioButton_PBP3.Unchecked += RadioButton_PBP_Unchecked;
            TextBlock_PBP3 = new TextBlock { Name = "TextBlock_PBP3" };
            RadioButton_PBP4 = new RadioButton { Name = "RadioButton_PBP4" };
            RadioButton_PBP4.Checked += RadioButton_PBP_Checked;
            RadioButton_PBP4.Unchecked += RadioButton_PBP_Unchecked;
            TextBlock_PBP4 = new TextBlock { Name = "TextBlock_PBP4" };
            PBP_Source1_TextBlock = new TextBlock { Name = "PBP_Source1_TextBlock" };
            PBP_Source1_combobox = new ComboBox { Name = "PBP_Source1_combobox" };
            PBP_Source1_combobox.SelectionChanged += PBP_Source_combobox_SelectionChanged;
            PBP_Source2_TextBlock = new TextBlock { Name = "PBP_Source2_TextBlock" };
            PBP_Source2_combobox = new ComboBox { Name = "PBP_Source2_combobox" };
            PBP_Source2_combobox.SelectionChanged += PBP_Source_combobox_SelectionChanged;
            PBP_Source3_TextBlock = new TextBlock { Name = "PBP_Source3_TextBlock" };
            PBP_Source3_combobox = new ComboBox { Name = "PBP_Source3_combobox" };
            PBP_Source3_combobox.SelectionChanged += PBP_Source_combobox_SelectionChanged;
            PBP_Source4_TextBlock = new TextBlock { Name = "PBP_Source4_TextBlock" };
            PBP_Source4_combobox = new ComboBox { Name = "PBP_Source4_combobox" };
            PBP_Source4_combobox.SelectionChanged += PBP_Source_combobox_SelectionChanged;
            Grid_Audio_4 = new Canvas { Name = "Grid_Audio_4" };
            PIP_HDMI1 = new RadioButton { Name = "PIP_HDMI1" };
            PIP_HDMI1.Checked += PIP_Audio_Checked;
            PIP_HDMI2 = new RadioButton { Name = "PIP_HDMI2" };
            PIP_HDMI2.Checked += PIP_Audio_Checked;
            PIP_DP = new RadioButton { Name = "PIP_DP" };
            PIP_DP.Checked += PIP_Audio_Checked;
            PIP_TypeC = new RadioButton { Name = "PIP_TypeC" };
            PIP_TypeC.Checked += PIP_Audio_Checked;
            pip_Display_Switch = new Button { Name = "pip_Display_Switch" };
            pip_Display_Switch.Click += Pip_Display_Switch_Click;
            Grid_Audio_2 = new Canvas { Name = "Grid_Audio_2" };
            Audio_Switch = new Button { Name = "Audio_Switch" };
            Audio_Switch.Click += PIP_Audio_Checked;
            Display_Switch = new Button { Name = "Display_Switch" };
            Display_Switch.Click += Pip_Display_Switch_Click;
            Pop_PIP_Msg_Restore_Setting_Canvas = new Canvas { Name = "Pop_PIP_Msg_Restore_Setting_Canvas" };
            Pop_PIP_Msg_Restore_Setting_Grid = new Grid { Name = "Pop_PIP_Msg_Restore_Setting_Grid" };
            bd_Adjust_Message_PIP = new Border { Name = "bd_Adjust_Message_PIP" };
            PIP_Setting_Message_Cancel = new Button { Name = "PIP_Setting_Message_Cancel" };
            PIP_Setting_Message_Cancel.Click += PIP_Setting_Message_Cancel_Click;
            PIP_Setting_Message_Restore = new Button { Name = "PIP_Setting_Message_Restore" };
            PIP_Setting_Message_Restore.Click += PIP_Setting_Message_Restore_Click;

            //計時器
            Grid_Alarm_Clock = new Grid { Name = "Grid_Alarm_Clock" };
            restore_btn_alarm_clock = new Button { Name = "restore_btn_alarm_clock" };
            restore_btn_alarm_clock.Click += Restore_btn_alarm_clock_Click;
            alarm_clock_start_toggle = new ToggleButton { Name = "alarm_clock_start_toggle" };
            alarm_clock_start_toggle.Checked += Detail_Alarm_Clock_Start_Checked;
            alarm_clock_start_toggle.Unchecked += Detail_Alarm_Clock_Start_Unchecked;
            time_1 = new RadioButton { Name = "time_1" };
            time_1.Checked += Alarm_Clock_Time_Checked;
            AlarmMin_1 = new ComboBox { Name = "AlarmMin_1" };
            AlarmMin_1.SelectionChanged += GameTimer_SelectionChanged;
            AlarmSec_1 = new ComboBox { Name = "AlarmSec_1" };
            AlarmSec_1.SelectionChanged += GameTimer_SelectionChanged;
            time_2 = new RadioButton { Name = "time_2" };
            time_2.Checked += Alarm_Clock_Time_Checked;
            AlarmMin_2 = new ComboBox { Name = "AlarmMin_2" };
            AlarmMin_2.SelectionChanged += GameTimer_SelectionChanged;
            AlarmSec_2 = new ComboBox { Name = "AlarmSec_2" };
            AlarmSec_2.SelectionChanged += GameTimer_SelectionChanged;
            time_3 = new RadioButton { Name = "time_3" };
            time_3.Checked += Alarm_Clock_Time_Checked;
            AlarmMin_3 = new ComboBox { Name = "AlarmMin_3" };
            AlarmMin_3.SelectionChanged += GameTimer_SelectionChanged;
            AlarmSec_3 = new ComboBox { Name = "AlarmSec_3" };
            AlarmSec_3.SelectionChanged += GameTimer_SelectionChanged;
            time_4 = new RadioButton { Name = "time_4" };
            time_4.Checked += Alarm_Clock_Time_Checked;
            AlarmMin_4 = new ComboBox { Name = "AlarmMin_4" };
            AlarmMin_4.SelectionChanged += GameTimer_SelectionChanged;
            AlarmSec_4 = new ComboBox { Name = "AlarmSec_4" };
            AlarmSec_4.SelectionChanged += GameTimer_SelectionChanged;
            Alarm_Location_Left_Top = new RadioButton { Name = "Alarm_Location_Left_Top" };
            Alarm_Location_Left_Top.Checked += Alarm_Clock_Location_Checked;
            Alarm_Location_Right_Top = new RadioButton { Name = "Alarm_Location_Right_Top" };
            Alarm_Location_Right_Top.Checked += Alarm_Clock_Location_Checked;
            Alarm_Location_Left_Bottom = new RadioButton { Name = "Alarm_Location_Left_Bottom" };
            Alarm_Location_Left_Bottom.Checked += Alarm_Clock_Location_Checked;
            Alarm_Location_Right_Bottom = new RadioButton { Name = "Alarm_Location_Right_Bottom" };
            Alarm_Location_Right_Bottom.Checked += Alarm_Clock_Location_Checked;
            Alarm_Location_Customized_Bottom = new RadioButton { Name = "Alarm_Location_Customized_Bottom" };
            Alarm_Location_Customized_Bottom.Checked += Alarm_Clock_Location_Checked;
            Slider_Alarm_X = new UC_Slider_Style_XY { Name = "Slider_Alarm_X" };
            Slider_Alarm_Y = new UC_Slider_Style_XY { Name = "Slider_Alarm_Y" };
            Pop_Alarm_Msg_Restore_Setting_Canvas = new Canvas { Name = "Pop_Alarm_Msg_Restore_Setting_Canvas" };
            Pop_Alarm_Msg_Restore_Setting_Grid = new Grid { Name = "Pop_Alarm_Msg_Restore_Setting_Grid" };
            bd_Adjust_Message_Alarm = new Border { Name = "bd_Adjust_Message_Alarm" };
            Alarm_Setting_Message_Cancel = new Button { Name = "Alarm_Setting_Message_Cancel" };
            Alarm_Setting_Message_Cancel.Click += Alarm_Setting_Message_Cancel_Click;
            Alarm_Setting_Message_Restore = new Button { Name = "Alarm_Setting_Message_Restore" };
            Alarm_Setting_Message_Restore.Click += Alarm_Setting_Message_Restore_Click;

            //快捷設定
            Grid_Screen_Assistance = new Grid { Name = "Grid_Screen_Assistance" };
            restore_btn_screen_assistance = new Button { Name = "restore_btn_screen_assistance" };
            restore_btn_screen_assistance.Click += Restore_btn_screen_assistance_Click;
            Computer_Assistance_Image = new Image { Name = "Computer_Assistance_Image" };
            assistance_start_toggle = new ToggleButton { Name = "assistance_start_toggle" };
            assistance_start_toggle.Checked += Detail_Scrren_Assistance_Start_Checked;
            assistance_start_toggle.Unchecked += Detail_Scrren_Assistance_Start_Unchecked;
            red_1 = new RadioButton { Name = "red_1" };
            red_1.Checked += Assistance_Icon_Checked;
            red_2 = new RadioButton { Name = "red_2" };
            red_2.Checked += Assistance_Icon_Checked;
            red_3 = new RadioButton { Name = "red_3" };
            red_3.Checked += Assistance_Icon_Checked;
            red_4 = new RadioButton { Name = "red_4" };
            red_4.Checked += Assistance_Icon_Checked;
            red_5 = new RadioButton { Name = "red_5" };
            red_5.Checked += Assistance_Icon_Checked;
            red_6 = new RadioButton { Name = "red_6" };
            red_6.Checked += Assistance_Icon_Checked;
            white_1 = new RadioButton { Name = "white_1" };
            white_1.Checked += Assistance_Icon_Checked;
            white_2 = new RadioButton { Name = "white_2" };
            white_2.Checked += Assistance_Icon_Checked;
            white_3 = new RadioButton { Name = "white_3" };
            white_3.Checked += Assistance_Icon_Checked;
            white_4 = new RadioButton { Name = "white_4" };
            white_4.Checked += Assistance_Icon_Checked;
            white_5 = new RadioButton { Name = "white_5" };
            white_5.Checked += Assistance_Icon_Checked;
            white_6 = new RadioButton { Name = "white_6" };
            white_6.Checked += Assistance_Icon_Checked;
            Assistance_Location_Center_Bottom = new RadioButton { Name = "Assistance_Location_Center_Bottom" };
            Assistance_Location_Center_Bottom.Checked += Assistance_Location_Checked;
            Assistance_Location_Customized_Bottom = new RadioButton { Name = "Assistance_Location_Customized_Bottom" };
            Assistance_Location_Customized_Bottom.Checked += Assistance_Location_Checked;
            Slider_Assistance_X = new UC_Slider_Style_XY { Name = "Slider_Assistance_X" };
            Slider_Assistance_Y = new UC_Slider_Style_XY { Name = "Slider_Assistance_Y" };
            DeleteProfileBtn = new Button { Name = "DeleteProfileBtn" };
            DeleteProfileBtn.Click += DeleteProfileBtn_Click;
            ExportProfileBtn = new Button { Name = "ExportProfileBtn" };
            ExportProfileBtn.Click += ExportProfileBtn_Click;
            Pop_Assistance_Msg_Restore_Setting_Canvas = new Canvas { Name = "Pop_Assistance_Msg_Restore_Setting_Canvas" };
            Pop_Assistance_Msg_Restore_Setting_Grid = new Grid { Name = "Pop_Assistance_Msg_Restore_Setting_Grid" };
            bd_Adjust_Message_Assistance = new Border { Name = "bd_Adjust_Message_Assistance" };
            Assistance_Setting_Message_Cancel = new Button { Name = "Assistance_Setting_Message_Cancel" };
            Assistance_Setting_Message_Cancel.Click += Assistance_Setting_Message_Cancel_Click;
            Assistance_Setting_Message_Restore = new Button { Name = "Assistance_Setting_Message_Restore" };
            Assistance_Setting_Message_Restore.Click += Assistance_Setting_Message_Restore_Click;

            //色彩面板
            ColorPanel_Setting_Border = new Border { Name = "ColorPanel_Setting_Border" };
            ColorPanel_Setting_Border.MouseLeftButtonUp += ColorPanel_Setting_Border_MouseLeftButtonUp;
            ColorPanel_Setting_Canvas = new Canvas { Name = "ColorPanel_Setting_Canvas" };
            ColorPanel_Setting = new Grid { Name = "ColorPanel_Setting" };
            ColorR = new Slider { Name = "ColorR" };
            ColorR.PreviewMouseLeftButtonUp += Color_MouseLeftButtonUp;
            ColorR.PreviewKeyUp += Color_PreviewKeyUp;
            ColorG = new Slider { Name = "ColorG" };
            ColorG.PreviewMouseLeftButtonUp += Color_MouseLeftButtonUp;
            ColorG.PreviewKeyUp += Color_PreviewKeyUp;
            ColorB = new Slider { Name = "ColorB" };
            ColorB.PreviewMouseLeftButtonUp += Color_MouseLeftButtonUp;
            ColorB.PreviewKeyUp += Color_PreviewKeyUp;
            RValue = new TextBox { Name = "RValue" };
            GValue = new TextBox { Name = "GValue" };
            BValue = new TextBox { Name = "BValue" };
            ColorValue = new TextBox { Name = "ColorValue" };

            //更新率
            RefreshRate_Setting_Border = new Border { Name = "RefreshRate_Setting_Border" };
            RefreshRate_Setting_Border.MouseLeftButtonUp += RefreshRate_Setting_Border_MouseLeftButtonUp;
            RefreshRate_Setting_Canvas = new Canvas { Name = "RefreshRate_Setting_Canvas" };
            RefreshRate_Setting_Grid = new Grid { Name = "RefreshRate_Setting_Grid" };
            RefreshRate_Location_Left_Top = new RadioButton { Name = "RefreshRate_Location_Left_Top" };
            RefreshRate_Location_Left_Top.Checked += RefreshRate_Location_Checked;
            RefreshRate_Location_Right_Top = new RadioButton { Name = "RefreshRate_Location_Right_Top" };
            RefreshRate_Location_Right_Top.Checked += RefreshRate_Location_Checked;
            RefreshRate_Location_Left_Bottom = new RadioButton { Name = "RefreshRate_Location_Left_Bottom" };
            RefreshRate_Location_Left_Bottom.Checked += RefreshRate_Location_Checked;
            RefreshRate_Location_right_Bottom = new RadioButton { Name = "RefreshRate_Location_right_Bottom" };
            RefreshRate_Location_right_Bottom.Checked += RefreshRate_Location_Checked;
            RefreshRate_Location_Customized_Bottom = new RadioButton { Name = "RefreshRate_Location_Customized_Bottom" };
            RefreshRate_Location_Customized_Bottom.Checked += RefreshRate_Location_Checked;
            Slider_RefreshRate_X = new UC_Slider_Style_XY { Name = "Slider_RefreshRate_X" };
            Slider_RefreshRate_Y = new UC_Slider_Style_XY { Name = "Slider_RefreshRate_Y" };
        }
        #endregion 介面元件建立與事件綁定
    }
}
