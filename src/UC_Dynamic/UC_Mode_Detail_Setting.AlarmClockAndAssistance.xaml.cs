/*
 * Handles the alarm-clock and screen-assistance panels of the mode detail settings. It turns
 * radio-button, toggle, slider and button events into profile changes and monitor commands. Each
 * handler first writes the chosen value into viewModel.CurProfile and then pushes it to the
 * monitor in one of two ways: one value per call through monitorUnit.SettingChanged, or as a list
 * of BaseCmd objects wrapped in CMDs and sent with monitorCtrlUnit.SendCMD. Multi-value settings,
 * such as the four timer times and the custom clock position, go out as fixed-length runs of
 * SettingChanged calls whose order and length the handlers keep the same. Custom positions reach
 * these handlers through DataCenter slider fields, and several handlers end by calling
 * UpdateProfile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;
using System.IO.Ports;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.Xml.Serialization;

using GamingMonitor;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;

using MonitorControlLibrary;

namespace UC_Dynamic
{
    public partial class UC_Mode_Detail_Setting : UserControl
    {
        /// <summary>
        /// Stores the selected crosshair position in the profile, forwards it to the monitor, and
        /// swaps the preview image to match. The sender must be a RadioButton whose Tag holds an
        /// integer string. A non-numeric Tag makes Convert.ToInt32 throw FormatException, and a
        /// sender of another type gives a null from the cast and then a NullReferenceException.
        /// </summary>
        private void Assistance_Icon_Checked(object sender, RoutedEventArgs e)
        {
            int tag = Convert.ToInt32((sender as RadioButton).Tag.ToString());
            // The profile is written before the monitor check, so it holds the new choice even
            // when the feature is switched off.
            viewModel.CurProfile.Gaming.Crosshair.CmdValue = tag;

            // The monitor only receives the crosshair value while CrosshairEnable is 1. When it is
            // disabled, the choice is kept in the profile alone.
            if (viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue == 1)
                monitorUnit.SettingChanged(CommandType.CROSSHAIR, viewModel.CurProfile.Gaming.Crosshair.CmdValue, DataCenter.PelravelCurrentSelectedIndex);

            // Values 1 to 6 pick red preview images 1 to 6, and values 7 to 12 pick white images 1
            // to 6, so the image number is the value minus 6 for the white range. For example, a
            // value of 9 gives white image 3. Every case also chooses an "_old_" image variant for
            // one specific model type.
            switch (viewModel.CurProfile.Gaming.Crosshair.CmdValue)
            {
                case 1:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_1");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_1");
                    break;
                case 2:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_2");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_2");
                    break;
                case 3:
                    // Position 3 is the only red image that also uses the "_old_" variant for a
                    // second model type. White position 9 does the same below.
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF || DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MAGC343QR)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_3");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_3");
                    break;
                case 4:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_4");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_4");
                    break;
                case 5:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_5");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_5");
                    break;
                case 6:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_6");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_6");
                    break;

                // From here on, values select the white image set.
                case 7:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_1");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_1");
                    break;
                case 8:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_2");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_2");
                    break;
                case 9:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF || DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MAGC343QR)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_3");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_3");
                    break;
                case 10:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_4");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_4");
                    break;
                case 11:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_5");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_5");
                    break;
                case 12:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_old_6");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_white_computer_6");
                    break;
                // Any value outside 1 to 12, such as 0 or 13, shows red image 1.
                default:
                    if (DataCenter.PelravelCurrentModelName == MonitorFactory.ModelType.MEG274URF)
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_old_1");
                    else
                        Computer_Assistance_Image.Source = (ImageSource)FindResource("PNG_GMOSD_img_setting_gamingassistance_red_computer_1");
                    // The profile value is normalized to 1 only after SettingChanged above has
                    // already been called with the original value. Only the stored profile is
                    // corrected here, not the value that was sent.
                    viewModel.CurProfile.Gaming.Crosshair.CmdValue = 1;
                    break;
            }
        }

        /// <summary>
        /// Pushes the full timer setup to the monitor first, and then marks the timer as enabled in
        /// the profile.
        /// </summary>
        private void Detail_Alarm_Clock_Start_Checked(object sender, RoutedEventArgs e)
        {
            Alarm_Clock_Start();
            viewModel.CurProfile.Gaming.GameTimerEnabled = 1;
        }
        /// <summary>
        /// Turning the timer off clears both the enabled flag and the GameTimer value, then sends
        /// GAME_TIMER 0 to the index given by monitorCtrlUnit.GetMonitorIndex. The other handlers
        /// that call SettingChanged use DataCenter.PelravelCurrentSelectedIndex instead.
        /// </summary>
        private void Detail_Alarm_Clock_Start_Unchecked(object sender, RoutedEventArgs e)
        {
            int MonitorIndex = monitorCtrlUnit.GetMonitorIndex();
            viewModel.CurProfile.Gaming.GameTimerEnabled = 0;
            viewModel.CurProfile.Gaming.GameTimer.CmdValue = 0;
            monitorUnit.SettingChanged(CommandType.GAME_TIMER, 0, MonitorIndex);
        }

        /// <summary>
        /// Records which of the preset times is chosen, taken from the RadioButton's integer Tag.
        /// If the timer is already enabled, the whole timer setup is resent right away. Otherwise
        /// only the index is stored, and it takes effect the next time Alarm_Clock_Start runs.
        /// </summary>
        private void Alarm_Clock_Time_Checked(object sender, RoutedEventArgs e)
        {
            int tag = Convert.ToInt32((sender as RadioButton).Tag.ToString());
            viewModel.CurProfile.Gaming.GameTimerSelectedIndex = tag;
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                Alarm_Clock_Start();
                // GameTimer.CmdValue follows the selected index only while the timer is on. When
                // the timer is turned off, the Unchecked handler resets it to 0.
                viewModel.CurProfile.Gaming.GameTimer.CmdValue = viewModel.CurProfile.Gaming.GameTimerSelectedIndex;
            }
        }

        /// <summary>
        /// Sends the timer configuration as twenty GAME_TIMER_SET_TIME values in a fixed order, one
        /// SettingChanged call each. The order is four minute/second pairs, then the selected
        /// index, then ten zeros, then 13. Reordering, dropping or adding a call shifts every later
        /// value into a different slot of the sequence.
        /// </summary>
        private void Alarm_Clock_Start()
        {
            int MonitorIndex = monitorCtrlUnit.GetMonitorIndex();
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameMinTime1, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameSecTime1, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameMinTime2, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameSecTime2, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameMinTime3, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameSecTime3, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameMinTime4, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameSecTime4, MonitorIndex);
            // The ninth value is the chosen preset index, placed after the four minute/second
            // pairs.
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, viewModel.CurProfile.Gaming.GameTimerSelectedIndex, MonitorIndex);
            // Ten zero values pad the sequence before its final value.
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 0, MonitorIndex);
            // The sequence always ends with 13, the same closing value used by the clock-placement
            // sequences in this file.
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_SET_TIME, 13, MonitorIndex);
        }

        /// <summary>
        /// When the brightness slider is released, the shared profile is reloaded and its current
        /// Brightness value is sent as a single LIGHT command. The profile is then updated, and the
        /// HDR signal is checked.
        /// </summary>
        private void Slider_Brightness_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // OnCheckMonitor is raised with null sender and args before anything is sent, and only
            // if a handler is attached.
            OnCheckMonitor?.Invoke(null, null);
            // Replaces this control's profile with the main page's profile. The value sent below
            // therefore comes from that shared profile as it stands at mouse-up, not from a local
            // copy.
            viewModel.CurProfile = DataCenter.UC_MainPage.viewModel.CurProfile;
            CMDs cmd = new CMDs();
            cmd.SetCMDs(new BaseCmd() { CmdType = CommandType.LIGHT, CmdValue = viewModel.CurProfile.Image.Brightness.CmdValue });
            monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }


        /// <summary>
        /// Works the same way as the brightness handler, but sends the profile's Contrast value as
        /// a CONTRAST command.
        /// </summary>
        private void Slider_Contrast_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage.viewModel.CurProfile;
            CMDs cmd = new CMDs();
            cmd.SetCMDs(new BaseCmd() { CmdType = CommandType.CONTRAST, CmdValue = viewModel.CurProfile.Image.Contrast.CmdValue });
            monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }

        /// <summary>
        /// Works the same way as the brightness handler, but sends the profile's Sharpness value as
        /// a SHARPNESS command.
        /// </summary>
        private void Slider_Sharpness_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnCheckMonitor?.Invoke(null, null);
            viewModel.CurProfile = DataCenter.UC_MainPage.viewModel.CurProfile;
            CMDs cmd = new CMDs();
            cmd.SetCMDs(new BaseCmd() { CmdType = CommandType.SHARPNESS, CmdValue = viewModel.CurProfile.Image.Sharpness.CmdValue });
            monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            UpdateProfile();
            CheckHDRSignal();
        }

        /// <summary>
        /// Sets where the timer appears on the monitor. Tags "0" to "3" choose fixed spots: the
        /// position sliders are hidden and disabled, and the tag number is sent as
        /// GAME_TIMER_PLACE. Tag "4" chooses a custom position: the sliders are shown, and the
        /// stored coordinates are sent before the place command. In every branch, Alarm_Location
        /// and GameTimerCounterLoc end up equal to the chosen number.
        /// </summary>
        private void Alarm_Clock_Location_Checked(object sender, RoutedEventArgs e)
        {

            // The Tag is compared as an object against string constants, so only a string Tag
            // matches a case. A Tag that is an integer 2, for example, falls through to default.
            switch ((sender as RadioButton).Tag)
            {
                case "0":
                    Slider_Alarm_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Y.Visibility = Visibility.Hidden;
                    Slider_Alarm_X.IsEnabled = false;
                    Slider_Alarm_Y.IsEnabled = false;
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 0;
                    Alarm_Location = 0;
                    break;
                case "1":
                    Slider_Alarm_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Y.Visibility = Visibility.Hidden;
                    Slider_Alarm_X.IsEnabled = false;
                    Slider_Alarm_Y.IsEnabled = false;
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 1, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 1;
                    Alarm_Location = 1;
                    break;
                case "2":
                    Slider_Alarm_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Y.Visibility = Visibility.Hidden;
                    Slider_Alarm_X.IsEnabled = false;
                    Slider_Alarm_Y.IsEnabled = false;
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 2, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 2;
                    Alarm_Location = 2;
                    break;
                case "3":
                    Slider_Alarm_X.Visibility = Visibility.Hidden;
                    Slider_Alarm_Y.Visibility = Visibility.Hidden;
                    Slider_Alarm_X.IsEnabled = false;
                    Slider_Alarm_Y.IsEnabled = false;
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 3, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 3;
                    Alarm_Location = 3;
                    break;
                // For the custom position, the sliders are set from the saved AlarmClockPX and
                // AlarmClockPY, so they start at the last stored coordinates.
                case "4":
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 4;
                    Slider_Alarm_X.Visibility = Visibility.Visible;
                    Slider_Alarm_Y.Visibility = Visibility.Visible;
                    Slider_Alarm_X.IsEnabled = true;
                    Slider_Alarm_Y.IsEnabled = true;
                    Slider_Alarm_X.SetFeedBackValue(viewModel.CurProfile.Gaming.AlarmClockPX);
                    Slider_Alarm_Y.SetFeedBackValue(viewModel.CurProfile.Gaming.AlarmClockPY);
                    List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                    // Indexes 0 to 7 are read below, so BuildAlarmClockPositionCMD must return at
                    // least eight commands. With fewer, the list indexing throws
                    // ArgumentOutOfRangeException.
                    lstBaseCmd.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                    Alarm_Location = 4;
                    // Each coordinate command is sent separately through SettingChanged rather
                    // than as one batch. That makes a twenty-value GAME_TIMER_CLOCK_PLACEMENT run:
                    // eight computed values, eleven zeros, and a closing 13.
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[0].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[1].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[2].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[3].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[4].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[5].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[6].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, lstBaseCmd[7].CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 13, DataCenter.PelravelCurrentSelectedIndex);
                    // GAME_TIMER_PLACE 4 is sent only after the whole coordinate run, so the
                    // custom-place command follows the position values.
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 4, DataCenter.PelravelCurrentSelectedIndex);
                    break;
                // An unmatched Tag is handled like position 0 for the monitor and the profile, but
                // the slider visibility and enabled state are left as they were.
                default:
                    monitorUnit.SettingChanged(CommandType.GAME_TIMER_PLACE, 0, DataCenter.PelravelCurrentSelectedIndex);
                    viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue = 0;
                    Alarm_Location = 0;
                    break;
            }

            // Runs after every branch, including default, so the profile is updated on each
            // location change.
            UpdateProfile();
        }



        /// <summary>
        /// When a position slider is released while the custom location is selected, the slider
        /// coordinates are read from DataCenter into the profile. The full position command list is
        /// then sent as one CMDs batch. Releasing a slider with any other location selected changes
        /// nothing.
        /// </summary>
        private void Slider_Alarm_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Alarm_Location_Customized_Bottom.IsChecked == true)
            {
                viewModel.CurProfile.Gaming.AlarmClockPX = DataCenter.AlarmClock_Slider_X;
                viewModel.CurProfile.Gaming.AlarmClockPY = DataCenter.AlarmClock_Slider_Y;
                List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                lstBaseCmd.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                CMDs cmd = new CMDs();
                cmd.SetCMDs(lstBaseCmd);
                monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Tag "1" chooses the default assistance position: the sliders are hidden, and for the
        /// model types listed the position is reset through the view model. Tag "2" chooses the
        /// custom position: the sliders are shown, and the current slider coordinates are sent.
        /// Assistance_Location is 0 for tag "1" and 1 for tag "2". Any other tag changes nothing.
        /// </summary>
        private void Assistance_Location_Checked(object sender, RoutedEventArgs e)
        {
            switch ((sender as RadioButton).Tag)
            {
                case "1":
                    Slider_Assistance_X.IsEnabled = false;
                    Slider_Assistance_Y.IsEnabled = false;
                    Slider_Assistance_X.Visibility = Visibility.Hidden;
                    Slider_Assistance_Y.Visibility = Visibility.Hidden;
                    if (OnCheckMonitor != null)
                        OnCheckMonitor(null, null);
                    // The position is reset only for the listed model types. Any other type only
                    // gets the sliders hidden here.
                    switch (MonitorModel)
                    {
                        case MonitorFactory.ModelType.MEG274URF:
                        case MonitorFactory.ModelType.MAGC343QR:
                        case MonitorFactory.ModelType.MPGC341QR:
                        case MonitorFactory.ModelType.MPGC463QRG:
                        case MonitorFactory.ModelType.MPGC343QR:
                        case MonitorFactory.ModelType.MPGC275QRF:
                        case MonitorFactory.ModelType.MPGC275QR:
                        case MonitorFactory.ModelType.MPGC275QRP:
                        case MonitorFactory.ModelType.MPGC275QF:
                        case MonitorFactory.ModelType.MPGC276Q:
                        case MonitorFactory.ModelType.MPGC275MR:
                        case MonitorFactory.ModelType.MPGC275MRQ:
                        case MonitorFactory.ModelType.MPGC275MP:
                        case MonitorFactory.ModelType.MPGC275MPQ:
                        case MonitorFactory.ModelType.MPGC275MF:
                        case MonitorFactory.ModelType.MPGC275MFQP:
                        case MonitorFactory.ModelType.MPGC273QRP:
                        case MonitorFactory.ModelType.MPGC273QRF:
                        case MonitorFactory.ModelType.MPGC274URP:
                        case MonitorFactory.ModelType.MPGC274URF:
                        case MonitorFactory.ModelType.MPGC273QP:
                        case MonitorFactory.ModelType.MPGC273QF:
                            viewModel.ResetScreenAssistancePos();
                            break;
                    }
                    Assistance_Location = 0;
                    break;
                case "2":
                    Slider_Assistance_X.IsEnabled = true;
                    Slider_Assistance_Y.IsEnabled = true;  
                    Slider_Assistance_X.Visibility = Visibility.Visible;
                    Slider_Assistance_Y.Visibility = Visibility.Visible;
                    List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                    Assistance_Location = 1;
                    // This sends the coordinates from the DataCenter slider fields, not from
                    // ScreenAssistancePX/PY. Those profile fields are only updated on slider
                    // release.
                    lstBaseCmd.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(DataCenter.Assistance_Slider_X, DataCenter.Assistance_Slider_Y));
                    CMDs cmd = new CMDs();
                    cmd.SetCMDs(lstBaseCmd);
                    monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Works like the alarm slider release, but for screen assistance. It copies the DataCenter
        /// slider values into ScreenAssistancePX/PY and sends the built command list as a single
        /// CMDs batch, but only while the custom location is checked.
        /// </summary>
        private void Slider_Assistance_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Assistance_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                viewModel.CurProfile.Gaming.ScreenAssistancePX = DataCenter.Assistance_Slider_X;
                viewModel.CurProfile.Gaming.ScreenAssistancePY = DataCenter.Assistance_Slider_Y;
                lstBaseCmd.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));
                CMDs cmd = new CMDs();
                cmd.SetCMDs(lstBaseCmd);
                monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Resends the screen-assistance position already stored in the profile, without reading
        /// the sliders. It does nothing unless the custom location is checked.
        /// </summary>
        private void Bt_Assistance_FPS_OK_Click(object sender, RoutedEventArgs e)
        {
            if (Assistance_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                lstBaseCmd.AddRange(viewModel.CurProfile.BuildScreenAssistancePositionCMD(viewModel.CurProfile.Gaming.ScreenAssistancePX, viewModel.CurProfile.Gaming.ScreenAssistancePY));
                CMDs cmd = new CMDs();
                cmd.SetCMDs(lstBaseCmd);
                monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Resends the alarm-clock position already stored in the profile as one CMDs batch. It
        /// does nothing unless the custom location is checked.
        /// </summary>
        private void Bt_AlarmClock_FPS_OK_Click(object sender, RoutedEventArgs e)
        {
            if (Alarm_Location_Customized_Bottom.IsChecked == true)
            {
                List<BaseCmd> lstBaseCmd = new List<BaseCmd>();
                lstBaseCmd.AddRange(viewModel.CurProfile.BuildAlarmClockPositionCMD(viewModel.CurProfile.Gaming.AlarmClockPX, viewModel.CurProfile.Gaming.AlarmClockPY));
                CMDs cmd = new CMDs();
                cmd.SetCMDs(lstBaseCmd);
                monitorCtrlUnit.SendCMD(cmd, monitorCtrlUnit.GetMonitorIndex());
            }
        }

        /// <summary>
        /// Sends a twenty-value GAME_TIMER_CLOCK_PLACEMENT run of nineteen zeros and a closing 13.
        /// This has the same length and ending as the custom-position run in
        /// Alarm_Clock_Location_Checked, but with no coordinates.
        /// </summary>
        private void AlarmClockClear()
        {
            for (int i = 0; i < 19; i++)
            {
                monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 0, DataCenter.PelravelCurrentSelectedIndex);
            }
            monitorUnit.SettingChanged(CommandType.GAME_TIMER_CLOCK_PLACEMENT, 13, DataCenter.PelravelCurrentSelectedIndex);
        }

        /// <summary>
        /// Only opens the restore confirmation popup for the alarm clock. No settings are changed
        /// here, and clicking again while the popup is visible does nothing.
        /// </summary>
        private void Restore_btn_alarm_clock_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility != Visibility.Visible)
            {
                Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Restores the alarm-clock defaults: the top-left location (Alarm_Location 0), preset
        /// times of 15, 30, 45 and 60 minutes with zero seconds, the first time option selected,
        /// and the timer toggle cleared. UpdateProfile is called last, after the profile fields and
        /// the control states have all been set.
        /// </summary>
        private void Alarm_Default_Setting()
        {
            Alarm_Location_Left_Top.IsChecked = true;
            Alarm_Location = 0;
            // The preset times are written to the profile before time_1 and the toggle change
            // state below.
            viewModel.CurProfile.Gaming.GameMinTime1 = 15;
            viewModel.CurProfile.Gaming.GameSecTime1 = 0;
            viewModel.CurProfile.Gaming.GameMinTime2 = 30;
            viewModel.CurProfile.Gaming.GameSecTime2 = 0;
            viewModel.CurProfile.Gaming.GameMinTime3 = 45;
            viewModel.CurProfile.Gaming.GameSecTime3 = 0;
            viewModel.CurProfile.Gaming.GameMinTime4 = 60;
            viewModel.CurProfile.Gaming.GameSecTime4 = 0;
            time_1.IsChecked = true;
            alarm_clock_start_toggle.IsChecked = false;
            UpdateProfile();
        }

        /// <summary>
        /// Only opens the restore confirmation popup for screen assistance, and leaves it alone if
        /// it is already visible. No position is reset here.
        /// </summary>
        private void Restore_btn_screen_assistance_Click(object sender, RoutedEventArgs e)
        {
            if (Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility != Visibility.Visible)
            {
                Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Visible;
            }
        }
    }
}
