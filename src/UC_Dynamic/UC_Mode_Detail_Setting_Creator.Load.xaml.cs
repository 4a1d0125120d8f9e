/*
 * Fills the creator-mode detail settings page from the current profile when the control loads.
 * UserControl_Loaded copies the main page's current profile into this page's view model. It then
 * sets sliders, combo boxes, radio buttons and toggles from the profile's command values, and
 * shows, hides or enables controls by profile name, monitor model, a registry value and DataCenter
 * support flags. Init_Setting_Data runs part way through. It mixes profile values with values read
 * live from the monitor and writes some of those readings back into the profile. Much of the state
 * is shared through static DataCenter members, and DataCenter.UC_MainPage_Creator must already
 * have a view model with a current profile.
 */
using GamingMonitor;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using static MonitorControlLibrary.MonitorFactory;
using SecondScreenLibrary;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
	public partial class UC_Mode_Detail_Setting_Creator : UserControl, ILinkApp
	{
		/// <summary>
		/// Runs each time the control loads. The view model is kept across loads, but its profile
		/// is replaced each time, so every control is set again from the newest profile.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Set at the very start of loading. Nothing in this method resets it.
			infilter = true;
			// Stored first because GetSelectedModel and every GetMonitorStatus call below,
			// including those in Init_Setting_Data, read the selected monitor index from
			// DataCenter.
			DataCenter.PelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
			if (this.viewModel == null)
			{
				this.viewModel = new GamingMonitor.TabPage.Control.PageCtrlViewModel_Creator();
			}
			// The page edits the same profile object the main page holds, not a separate one.
			this.viewModel.CurProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;
			// TryFindResource gives null rather than throwing when a key is missing, so a missing
			// string leaves the title empty. Each slider gets its own range here: 0 to 100 for
			// brightness and contrast, 0 to 5 for sharpness, and 0 to 20 for gray level.
			Slider_Brightness.Set_FeedBack_CurValue(0);
			Slider_Brightness.LabelTitle.Text = TryFindResource("T_OSD_Brightness") as string;
			Slider_Brightness._slider.Minimum = 0.0;
			Slider_Brightness._slider.Maximum = 100.0;
			Slider_Brightness.SliderValue.Text = this.viewModel.CurProfile.Image.Brightness.CmdValue.ToString();
			// The text and the slider position are both set from the same CmdValue, so the label
			// and the thumb agree on load.
			Slider_Brightness._slider.Value = (double)this.viewModel.CurProfile.Image.Brightness.CmdValue;
			Slider_Contrast.Set_FeedBack_CurValue(1);
			Slider_Contrast.LabelTitle.Text = TryFindResource("T_OSD_Contrast") as string;
			Slider_Contrast._slider.Minimum = 0.0;
			Slider_Contrast._slider.Maximum = 100.0;
			Slider_Contrast.SliderValue.Text = this.viewModel.CurProfile.Image.Contrast.CmdValue.ToString();
			Slider_Contrast._slider.Value = (double)this.viewModel.CurProfile.Image.Contrast.CmdValue;
			Slider_Sharpness.Set_FeedBack_CurValue(2);
			Slider_Sharpness.LabelTitle.Text = TryFindResource("T_OSD_Sharpness") as string;
			Slider_Sharpness._slider.Minimum = 0.0;
			Slider_Sharpness._slider.Maximum = 5.0;
			Slider_Sharpness.SliderValue.Text = this.viewModel.CurProfile.Image.Sharpness.CmdValue.ToString();
			Slider_Sharpness._slider.Value = (double)this.viewModel.CurProfile.Image.Sharpness.CmdValue;
			Slider_GrayLevel.Set_FeedBack_CurValue(3);
			Slider_GrayLevel.LabelTitle.Text = TryFindResource("T_OSD_GrayLevel") as string;
			Slider_GrayLevel._slider.Minimum = 0.0;
			Slider_GrayLevel._slider.Maximum = 20.0;
			Slider_GrayLevel.SliderValue.Text = this.viewModel.CurProfile.Image.GrayLevel.CmdValue.ToString();
			Slider_GrayLevel._slider.Value = (double)this.viewModel.CurProfile.Image.GrayLevel.CmdValue;
			this.CurProfileName = this.viewModel.CurProfile.FileName;
            ModelType MonitorModel_Setting;
			// The Standard profile can't have linked apps or be deleted, and it offers restore
			// buttons instead. Every other profile gets the link-app tab and no restore buttons.
			if (this.viewModel.CurProfile.FileName == "Standard")
			{
				this.tab_link_app.Visibility = Visibility.Hidden;
				this.DeleteProfileBtn.Visibility = Visibility.Hidden;
				this.restore_btn_basic_setting.Visibility = Visibility.Visible;
				this.restore_btn_pip_pbp.Visibility = Visibility.Visible;
				this.restore_btn_alarm_clock.Visibility = Visibility.Visible;
				this.restore_btn_screen_assistance.Visibility = Visibility.Visible;
            }
			else
			{
				DataCenter.App_Link_List_Creator.Clear();
				// Starts at 1: entry 0 of LinkAppList is the add tile, not a linked app. The
				// list is cleared first so it does not grow each time the page loads.
				for (int i = 1; i < this.viewModel.CurProfile.LinkAppList.Count<LinkAppInfo>(); i++)
				{
					string appPath = this.viewModel.CurProfile.LinkAppList[i].Path;
					DataCenter.App_Link_List_Creator.Add(appPath);
                }
				// Called after App_Link_List_Creator has been refilled, so the UI is built from
				// the current profile's apps.
				this.App_Link_UI();
				this.tab_link_app.Visibility = Visibility.Visible;
				this.restore_btn_basic_setting.Visibility = Visibility.Hidden;
				this.restore_btn_pip_pbp.Visibility = Visibility.Hidden;
				this.restore_btn_alarm_clock.Visibility = Visibility.Hidden;
				this.restore_btn_screen_assistance.Visibility = Visibility.Hidden;
			}
			this.color_temp_combobox.SelectedIndex = this.viewModel.CurProfile.Image.ColorTemperauter.CmdValue;
			this.Gamma_combobox.SelectedIndex = this.viewModel.CurProfile.Image.Gamma.CmdValue;
			// Init runs before the view model becomes the DataContext, so bindings attach to a
			// view model that is already set up.
			this.viewModel.Init();
			base.DataContext = this.viewModel;
			this.tab_basic_setting.IsChecked = new bool?(true);
			string s = this.viewModel.CurProfile.Type.ToString();
			// The title is a display label plus the localized T_OSD_Profile string. FindResource
			// throws if that key is missing, unlike TryFindResource above. User and any type not
			// listed use the type name itself.
			switch (s)
			{
			case "User":
				this.profile_title.Text = this.viewModel.CurProfile.Type.ToString() + " " + base.FindResource("T_OSD_Profile");
				break;
			case "FPS":
				this.profile_title.Text = "Adobe RGB " + base.FindResource("T_OSD_Profile");
				break;
			case "Racing":
				this.profile_title.Text = "Display P3 " + base.FindResource("T_OSD_Profile");
				break;
			case "RTS":
				this.profile_title.Text = "sRGB " + base.FindResource("T_OSD_Profile");
				break;
			case "RPG":
				this.profile_title.Text = "Movie " + base.FindResource("T_OSD_Profile");
				break;
			case "Reader":
				this.profile_title.Text = "Office " + base.FindResource("T_OSD_Profile");
				break;
			case "Cinema":
				this.profile_title.Text = "Black-White " + base.FindResource("T_OSD_Profile");
				break;
			case "Designer":
				this.profile_title.Text = "DICOM " + base.FindResource("T_OSD_Profile");
				break;
			case "HDR":
				this.profile_title.Text = "Anti-Blue " + base.FindResource("T_OSD_Profile");
				break;
			default:
				this.profile_title.Text = this.viewModel.CurProfile.Type.ToString() + " " + base.FindResource("T_OSD_Profile");
				break;
			}
			// Runs before the model checks below. It sets refresh_rate_toggle.IsChecked to true or
			// false, and the read of IsChecked.Value further down needs that, because .Value
			// throws on null.
			this.Init_Setting_Data();
			this.MonitorModel = (ModelType)this.devCoordinator.GetSelectedModel(DataCenter.PelravelCurrentSelectedIndex);
			MonitorModel_Setting = this.MonitorModel;
			// Subtracting CreatorPD2700Q and casting to uint passes only when the difference is 0
			// or 1, which is that model and the enum value one above it. A lower model gives a
			// negative difference that wraps to a huge uint and fails the check.
			if ((uint)(MonitorModel_Setting - ModelType.CreatorPD2700Q) <= 1U)
			{
				this.Alarm_Location_Customized_Bottom.IsEnabled = true;
				this.Assistance_Location_Customized_Bottom.IsEnabled = true;
				this.RefreshRate_Location_Customized_Bottom.IsEnabled = true;
				// Copies the profile's saved overlay positions into DataCenter for the
				// customized-position sliders.
				DataCenter.AlarmClock_Slider_Creator_X = this.viewModel.CurProfile.Gaming.AlarmClockPX;
				DataCenter.AlarmClock_Slider_Creator_Y = this.viewModel.CurProfile.Gaming.AlarmClockPY;
				DataCenter.Assistance_Slider_Creator_X = this.viewModel.CurProfile.Gaming.ScreenAssistancePX;
				DataCenter.Assistance_Slider_Creator_Y = this.viewModel.CurProfile.Gaming.ScreenAssistancePY;
				DataCenter.Slider_RefreshRate_Creator_X = this.viewModel.CurProfile.Gaming.RefreshRatePX;
				DataCenter.Slider_RefreshRate_Creator_Y = this.viewModel.CurProfile.Gaming.RefreshRatePY;
				// The X and Y sliders for each overlay show only when its customized position is
				// checked. A null IsChecked counts as unchecked here.
				if (this.Alarm_Location_Customized_Bottom.IsChecked == true)
				{
					this.Slider_Alarm_Creator_X.Visibility = Visibility.Visible;
					this.Slider_Alarm_Creator_Y.Visibility = Visibility.Visible;
				}
				else
				{
					this.Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
					this.Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
				}
				if (this.Assistance_Location_Customized_Bottom.IsChecked == true)
				{
					this.Slider_Assistance_Creator_X.Visibility = Visibility.Visible;
					this.Slider_Assistance_Creator_Y.Visibility = Visibility.Visible;
				}
				else
				{
					this.Slider_Assistance_Creator_X.Visibility = Visibility.Hidden;
					this.Slider_Assistance_Creator_Y.Visibility = Visibility.Hidden;
				}
				if (this.refresh_rate_toggle.IsChecked.Value)
                {
					this.Btn_refresh_Setting.Visibility = Visibility.Visible;
				}
				else
				{
					this.Btn_refresh_Setting.Visibility = Visibility.Hidden;
				}
				if (this.RefreshRate_Location_Customized_Bottom.IsChecked == true)
				{
					this.Slider_RefreshRate_Creator_X.Visibility = Visibility.Visible;
					this.Slider_RefreshRate_Creator_Y.Visibility = Visibility.Visible;
				}
				else
				{
					this.Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
					this.Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
				}
				// A null IsChecked is not equal to false, so an indeterminate state leaves the
				// center-bottom radio as it is.
				if (this.Assistance_Location_Customized_Bottom.IsChecked == false)
				{
					this.Assistance_Location_Center_Bottom.IsChecked = new bool?(true);
				}
            }
			else
			{
				// Other models can't use customized positions, so those options are disabled and
				// all their X and Y sliders are hidden, whatever the profile holds.
				this.Alarm_Location_Customized_Bottom.IsEnabled = false;
				this.Slider_Alarm_Creator_X.Visibility = Visibility.Hidden;
				this.Slider_Alarm_Creator_Y.Visibility = Visibility.Hidden;
				this.Assistance_Location_Customized_Bottom.IsEnabled = false;
				this.Slider_Assistance_Creator_X.Visibility = Visibility.Hidden;
				this.Slider_Assistance_Creator_Y.Visibility = Visibility.Hidden;
				this.RefreshRate_Location_Customized_Bottom.IsEnabled = false;
				this.Slider_RefreshRate_Creator_X.Visibility = Visibility.Hidden;
				this.Slider_RefreshRate_Creator_Y.Visibility = Visibility.Hidden;
				if (this.Assistance_Location_Customized_Bottom.IsChecked == false)
				{
					this.Assistance_Location_Center_Bottom.IsChecked = new bool?(true);
				}
			}
			// Saturation and hue pack three 0 to 999 values into one int in base 1000. For
			// example, 50049051 gives 50049051 / 1000000 truncated to 50 for R, 50049051 / 1000 =
			// 50049 with 50049 % 1000 = 49 for G, and 50049051 % 1000 = 51 for B.
			this.viewModel.Saturation_value_R = (int)(this.viewModel.CurProfile.Image.Saturation_RGB.CmdValue / Math.Pow(1000.0, 2.0));
			this.viewModel.Saturation_value_G = (int)(this.viewModel.CurProfile.Image.Saturation_RGB.CmdValue / Math.Pow(1000.0, 1.0) % 1000.0);
			this.viewModel.Saturation_value_B = this.viewModel.CurProfile.Image.Saturation_RGB.CmdValue % 1000;
			// Same base-1000 unpacking for the C, M and Y channels.
			this.viewModel.Saturation_value_C = (int)(this.viewModel.CurProfile.Image.Saturation_CMY.CmdValue / Math.Pow(1000.0, 2.0));
			this.viewModel.Saturation_value_M = (int)(this.viewModel.CurProfile.Image.Saturation_CMY.CmdValue / Math.Pow(1000.0, 1.0) % 1000.0);
			this.viewModel.Saturation_value_Y = this.viewModel.CurProfile.Image.Saturation_CMY.CmdValue % 1000;
			this.viewModel.Hue_value_R = (int)(this.viewModel.CurProfile.Image.Hue_RGB.CmdValue / Math.Pow(1000.0, 2.0));
			this.viewModel.Hue_value_G = (int)(this.viewModel.CurProfile.Image.Hue_RGB.CmdValue / Math.Pow(1000.0, 1.0) % 1000.0);
			this.viewModel.Hue_value_B = this.viewModel.CurProfile.Image.Hue_RGB.CmdValue % 1000;
			this.viewModel.Hue_value_C = (int)(this.viewModel.CurProfile.Image.Hue_CMY.CmdValue / Math.Pow(1000.0, 2.0));
			this.viewModel.Hue_value_M = (int)(this.viewModel.CurProfile.Image.Hue_CMY.CmdValue / Math.Pow(1000.0, 1.0) % 1000.0);
			this.viewModel.Hue_value_Y = this.viewModel.CurProfile.Image.Hue_CMY.CmdValue % 1000;
			// Runs for every model, so DataCenter holds the profile's positions even when the
			// range check above failed.
			DataCenter.AlarmClock_Slider_Creator_X = this.viewModel.CurProfile.Gaming.AlarmClockPX;
			DataCenter.AlarmClock_Slider_Creator_Y = this.viewModel.CurProfile.Gaming.AlarmClockPY;
			DataCenter.Assistance_Slider_Creator_X = this.viewModel.CurProfile.Gaming.ScreenAssistancePX;
			DataCenter.Assistance_Slider_Creator_Y = this.viewModel.CurProfile.Gaming.ScreenAssistancePY;
			DataCenter.Slider_RefreshRate_Creator_X = this.viewModel.CurProfile.Gaming.RefreshRatePX;
			DataCenter.Slider_RefreshRate_Creator_Y = this.viewModel.CurProfile.Gaming.RefreshRatePY;
			// Stays 0 if the model check fails or the registry read throws. Mode 0 matches none of
			// the specific cases, so under that check it leads to every control being enabled.
			int Mode = 0;
			MonitorModel_Setting = this.MonitorModel;
			if ((uint)(MonitorModel_Setting - ModelType.CreatorPD2700Q) <= 1U)
			{
				try
				{
					// Any exception from the read or the conversion is swallowed, and Mode keeps
					// its earlier value.
					Mode = Convert.ToInt32(CRegistry.GetKeyValue("", "Creator_Standard"));
				}
				catch
				{
				}
				// Mode 4 disables only brightness. Every other value enables it.
				if (Mode == 4)
				{
					this.Slider_Brightness.IsEnabled = false;
				}
				else
				{
					this.Slider_Brightness.IsEnabled = true;
				}
				// Modes 1, 2, 3 and 7 lock contrast, gray level, low blue light, gamma and all
				// saturation and hue channels. Every other mode unlocks them.
				if (Mode == 1 || Mode == 2 || Mode == 3 || Mode == 7)
				{
					this.Slider_Contrast.IsEnabled = false;
					this.Slider_GrayLevel.IsEnabled = false;
					this.viewModel.CurProfile.Image.LowBlueLight.Enabled = false;
					this.LowBlueLight_toggle.IsEnabled = false;
					this.Gamma_combobox.IsEnabled = false;
					this.Image_Gamma_Disable.Visibility = Visibility.Visible;
					this.Enabled_All_RGBCMY("Saturation", false);
					this.Enabled_All_RGBCMY("Hue", false);
				}
				else
				{
					this.Slider_Contrast.IsEnabled = true;
					this.Slider_GrayLevel.IsEnabled = true;
					this.viewModel.CurProfile.Image.LowBlueLight.Enabled = true;
					this.LowBlueLight_toggle.IsEnabled = true;
					this.Gamma_combobox.IsEnabled = true;
					this.Image_Gamma_Disable.Visibility = Visibility.Collapsed;
					this.Enabled_All_RGBCMY("Saturation", true);
					this.Enabled_All_RGBCMY("Hue", true);
				}
				// Checked after the unlock above, so mode 6 ends with saturation locked and hue
				// unlocked.
				if (Mode == 6)
				{
					this.Enabled_All_RGBCMY("Saturation", false);
					this.Enabled_All_RGBCMY("Hue", true);
				}
				// Mode 7 forces color temperature index 6 and locks it together with the R, G and
				// B sliders. This overrides the profile's color temperature set earlier.
				if (Mode == 7)
				{
					this.color_temp_combobox.SelectedIndex = 6;
					this.color_temp_combobox.IsEnabled = false;
					this.Image_Color_Disable.Visibility = Visibility.Visible;
					this.ColorR.IsEnabled = false;
					this.ColorG.IsEnabled = false;
					this.ColorB.IsEnabled = false;
				}
				else
				{
					this.color_temp_combobox.IsEnabled = true;
					this.Image_Color_Disable.Visibility = Visibility.Collapsed;
					this.ColorR.IsEnabled = true;
					this.ColorG.IsEnabled = true;
					this.ColorB.IsEnabled = true;
				}
			}
			MonitorModel_Setting = this.MonitorModel;
			// Reads the registry value again. If this read throws, Mode keeps the value from the
			// first read. Only mode 4 acts here, disabling brightness.
			if ((uint)(MonitorModel_Setting - ModelType.CreatorPD2700Q) <= 1U)
			{
				try
				{
					Mode = Convert.ToInt32(CRegistry.GetKeyValue("", "Creator_Standard"));
				}
				catch
				{
				}
				if (Mode == 4)
				{
					this.Slider_Brightness.IsEnabled = false;
				}
			}

            // Called before IsScreenSizeCmdSupport and AspectRatioList are read below.
            DataCenter.UC_MainPage_Creator.viewModel.UpdateUI_ScreenSize();
			if (DataCenter.IsScreenSizeCmdSupport)
			{
				// Four fixed entries whose CmdValue equals their list position, so the profile's
				// ScreenSize CmdValue can be used directly as SelectedIndex.
				this.ScreenSizeList = new ObservableCollection<ScreenSizeModel>
				{
					new ScreenSizeModel
					{
						CmdValue = 0,
						ScreenSize = "Auto",
						IsEnabled = true
					},
					new ScreenSizeModel
					{
						CmdValue = 1,
						ScreenSize = "4:3",
						IsEnabled = true
					},
					new ScreenSizeModel
					{
						CmdValue = 2,
						ScreenSize = "16:9",
						IsEnabled = true
					},
					new ScreenSizeModel
					{
						CmdValue = 3,
						ScreenSize = "1:1",
						IsEnabled = true
					}
				};
				this.screen_size_combobox.ItemsSource = this.ScreenSizeList;
			}
			else
			{
				// The handler reads ScreenSizeModel items, so the aspect labels are listed as such.
				this.ScreenSizeList = new ObservableCollection<ScreenSizeModel>(DataCenter.UC_MainPage_Creator.viewModel.AspectRatioList
					.Select((label, index) => new ScreenSizeModel { CmdValue = index, ScreenSize = label, IsEnabled = true }));
				this.screen_size_combobox.ItemsSource = this.ScreenSizeList;
			}
			// Set only after ItemsSource is in place, so the index refers to the list chosen
			// above.
			this.screen_size_combobox.SelectedIndex = this.viewModel.CurProfile.Image.ScreenSize.CmdValue;

			if (DataCenter.iSPIPPBPEnable_Creator)
			{
				this.OnCheckMonitor += this.ViewModel_OnCheckMonitor;
				MonitorModel_Setting = (ModelType)DataCenter.PelravelCurrentModelName;
				// This check uses PelravelCurrentModelName, not MonitorModel. PBP3 and PBP4 are
				// hidden for PD2700QM and for the two models in the range check.
				if (MonitorModel_Setting == ModelType.CreatorPD2700QM || (uint)(MonitorModel_Setting - ModelType.CreatorPD2700Q) <= 1U)
				{
					this.RadioButton_PBP3.Visibility = Visibility.Collapsed;
					this.TextBlock_PBP3.Visibility = Visibility.Collapsed;
					this.RadioButton_PBP4.Visibility = Visibility.Collapsed;
					this.TextBlock_PBP4.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.RadioButton_PBP3.Visibility = Visibility.Visible;
					this.TextBlock_PBP3.Visibility = Visibility.Visible;
					this.RadioButton_PBP4.Visibility = Visibility.Visible;
					this.TextBlock_PBP4.Visibility = Visibility.Visible;
				}
			}
			else
			{
				// Without PIP/PBP support, the whole tab is disabled rather than hidden.
				this.tab_pip_pbp.IsEnabled = false;
			}
			if (DataCenter.IsAdaptiveSyncSupport_Creator)
			{
				this.adaptive_sync_toggle.IsEnabled = true;
			}
			else
			{
				this.adaptive_sync_toggle.IsEnabled = false;
			}
			if (DataCenter.CustomNumber_Creator <= 0)
				ExportProfileBtn.Visibility = Visibility.Hidden;
			else
				ExportProfileBtn.Visibility = Visibility.Visible;
			// The export button ends up visible for any profile other than Standard.
			if (this.viewModel.CurProfile.FileName.Equals("Standard"))
			{
				ExportProfileBtn.Visibility = Visibility.Hidden;
			}
			else
			{
				ExportProfileBtn.Visibility = Visibility.Visible;
			}
			this.ColorR.Value = (double)this.viewModel.CurProfile.Image.ColorR.CmdValue;
			this.ColorG.Value = (double)this.viewModel.CurProfile.Image.ColorG.CmdValue;
			this.ColorB.Value = (double)this.viewModel.CurProfile.Image.ColorB.CmdValue;
			this.RValue.Text = this.viewModel.CurProfile.Image.ColorR.CmdValue.ToString();
			this.GValue.Text = this.viewModel.CurProfile.Image.ColorG.CmdValue.ToString();
			this.BValue.Text = this.viewModel.CurProfile.Image.ColorB.CmdValue.ToString();
			// Packs R, G and B into a 24-bit number shown as six hex digits. For example, R 255, G
			// 128, B 0 gives 255*65536 + 128*256 + 0 = 16744448, shown as "FF8000".
			int num = (int)this.ColorR.Value * 65536 + (int)this.ColorG.Value * 256 + (int)this.ColorB.Value;
			this.ColorValue.Text = num.ToString("X6");
			// Reads the profile's value, not the combo box, so forcing index 6 under mode 7 does
			// not by itself show this button.
			if (this.viewModel.CurProfile.Image.ColorTemperauter.CmdValue == 6)
			{
				this.Btn_ColorTemper_Setting.Visibility = Visibility.Visible;
			}
			else
			{
				this.Btn_ColorTemper_Setting.Visibility = Visibility.Collapsed;
			}
			this.UpdateUI_FreeSync();
			// Values 0 to 3 pick the four corners. Value 4 picks the customized position only when
			// DataCenter reports support and otherwise falls back to left-top, as do all other
			// values.
			switch (this.viewModel.CurProfile.Gaming.FPSCounterLoc.CmdValue)
			{
			case 0:
				this.RefreshRate_Location_Left_Top.IsChecked = new bool?(true);
				break;
			case 1:
				this.RefreshRate_Location_Right_Top.IsChecked = new bool?(true);
				break;
            case 2:
				this.RefreshRate_Location_Left_Bottom.IsChecked = new bool?(true);
				break;
            case 3:
				this.RefreshRate_Location_right_Bottom.IsChecked = new bool?(true);
				break;
            case 4:
				if (DataCenter.iSSupportCustomReflashRateLocation_Creator)
				{
					this.RefreshRate_Location_Customized_Bottom.IsChecked = new bool?(true);
				}
				else
				{
					this.RefreshRate_Location_Left_Top.IsChecked = new bool?(true);
				}
				break;
			default:
				this.RefreshRate_Location_Left_Top.IsChecked = new bool?(true);
				break;
			}
			if (this.viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit == 0)
			{
				this.Assistance_inch.IsChecked = new bool?(true);
			}
			else
			{
				this.Assistance_Centimeter.IsChecked = new bool?(true);
			}
			// The monitor's answer goes into CmdResult and GettingValue. The radio choice below is
			// taken from the profile.
			this.CmdResult = this.monitorUnit.GetMonitorStatus(CommandType.ZoomInLocation, DataCenter.PelravelCurrentSelectedIndex, out GettingValue);
			// Values outside 0 to 4 match no case and leave the radios unchanged.
			switch (this.viewModel.CurProfile.Image.ZoomInLocation.CmdValue)
			{
			case 0:
				this.ZoomIn_Location_center.IsChecked = new bool?(true);
				break;
            case 1:
				this.ZoomIn_Location_Left_Top.IsChecked = new bool?(true);
				break;
            case 2:
				this.ZoomIn_Location_Right_Top.IsChecked = new bool?(true);
				break;
            case 3:
				this.ZoomIn_Location_Left_Bottom.IsChecked = new bool?(true);
				break;
            case 4:
				this.ZoomIn_Location_right_Bottom.IsChecked = new bool?(true);
				break;
			}
			this.CmdResult = this.monitorUnit.GetMonitorStatus(CommandType.ZoomInState, DataCenter.PelravelCurrentSelectedIndex, out GettingValue);
			// Only a value of exactly 1 turns zoom on. Any other value turns it off.
			if (this.viewModel.CurProfile.Image.ZoomIn.CmdValue == 1)
			{
				this.ZoomIn_toggle.IsChecked = new bool?(true);
			}
			else
			{
				this.ZoomIn_toggle.IsChecked = new bool?(false);
			}
			// Runs last, after every control has been set.
			this.CheckHDRSignal();
		}

        /// <summary>
        /// Called from UserControl_Loaded after DataContext is set and before the model-specific
        /// visibility logic, which reads refresh_rate_toggle set here.
        /// </summary>
        private void Init_Setting_Data()
		{

			// Only brightness, contrast and sharpness get a feedback value here. Gray level does
			// not.
			this.Slider_Brightness.SetFeedBackValue(this.viewModel.CurProfile.Image.Brightness.CmdValue);
			this.Slider_Contrast.SetFeedBackValue(this.viewModel.CurProfile.Image.Contrast.CmdValue);
			this.Slider_Sharpness.SetFeedBackValue(this.viewModel.CurProfile.Image.Sharpness.CmdValue);

			// When adaptive sync is supported, the live monitor value overwrites the profile
			// value, and any non-zero reading turns the toggle on. Otherwise the monitor is not
			// queried and the toggle is forced off.
			if (DataCenter.IsAdaptiveSyncSupport_Creator)
			{
				int Value;
				this.monitorUnit.GetMonitorStatus(CommandType.AdaptiveSync, DataCenter.PelravelCurrentSelectedIndex, out Value);
				this.viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue = Value;
				this.adaptive_sync_toggle.IsChecked = new bool?(!(Value == 0));
			}
			else
			{
				this.adaptive_sync_toggle.IsChecked = new bool?(false);
			}

			if (this.viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 1)
			{
				this.refresh_rate_toggle.IsChecked = new bool?(true);
			}
			else
			{
				this.refresh_rate_toggle.IsChecked = new bool?(false);
			}

			int TestOutOfRange;
			this.monitorUnit.GetMonitorStatus(CommandType.ResponseTimeOutOfRange, DataCenter.PelravelCurrentSelectedIndex, out TestOutOfRange);
			// Anti motion blur is usable only when DataCenter reports support and the monitor's
			// reading is at least 85. When it is not usable, the toggle is disabled but its
			// checked state is left as it was.
			if (DataCenter.iSSupportAntiMotionBlur_Creator && TestOutOfRange >= 85)
			{
				this.anti_motion_blur_toggle.IsEnabled = true;
				this.viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = true;
				if (this.viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
				{
					this.anti_motion_blur_toggle.IsChecked = new bool?(true);
				}
				else
				{
					this.anti_motion_blur_toggle.IsChecked = new bool?(false);
				}
			}
            else
			{
				this.anti_motion_blur_toggle.IsEnabled = false;
				this.viewModel.CurProfile.Perfessional.ImageAntiBlur.Enabled = false;
			}

			this.color_temp_combobox.SelectedIndex = this.viewModel.CurProfile.Image.ColorTemperauter.CmdValue;
			this.image_enhancement_combobox.SelectedIndex = this.viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue;
			this.resp_time_combobox.SelectedIndex = this.viewModel.CurProfile.Gaming.ResponseTime.CmdValue;
		
			// Uses the profile value as it stands before the monitor reads below overwrite it.
			// Values 1 and 2 select red_1, 3 and 4 select red_2, 5 to 7 select red_3 to red_5, and
			// 8 to 12 select white_1 to white_5. Zero and all other values fall back to red_1.
			switch (this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue)
			{
			case 1:
            case 2:
				this.red_1.IsChecked = new bool?(true);
				break;
            case 3:
            case 4:
				this.red_2.IsChecked = new bool?(true);
				break;
            case 5:
				this.red_3.IsChecked = new bool?(true);
				break;
            case 6:
				this.red_4.IsChecked = new bool?(true);
				break;
            case 7:
				this.red_5.IsChecked = new bool?(true);
				break;
            case 8:
				this.white_1.IsChecked = new bool?(true);
				break;
            case 9:
				this.white_2.IsChecked = new bool?(true);
				break;
            case 10:
				this.white_3.IsChecked = new bool?(true);
				break;
            case 11:
				this.white_4.IsChecked = new bool?(true);
				break;
            case 12:
				this.white_5.IsChecked = new bool?(true);
				break;
			default:
				this.red_1.IsChecked = new bool?(true);
				break;
			}

			int screenAssistEnable;
			// Both assistance values are read live from the monitor and written into the profile
			// before the toggle is decided.
			this.monitorUnit.GetMonitorStatus(CommandType.CreatorScreenAssistanceEnable, DataCenter.PelravelCurrentSelectedIndex, out screenAssistEnable);
			this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue = screenAssistEnable;
			int assistanceRed;
			this.monitorUnit.GetMonitorStatus(CommandType.CreatorScreenAssistance, DataCenter.PelravelCurrentSelectedIndex, out assistanceRed);
			this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = assistanceRed;
            
			// The toggle is on only when both the assistance value and the enable flag from the
			// monitor are non-zero.
			if (this.viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 0)
			{
				this.assistance_start_toggle.IsChecked = new bool?(false);
			}
			else if (this.viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 0)
			{
				this.assistance_start_toggle.IsChecked = new bool?(false);
			}
			else
			{
				this.assistance_start_toggle.IsChecked = new bool?(true);
			}
			// Indices 1 to 4 select the matching timer radio. Any other index, including 0,
			// selects time_1.
			switch (this.viewModel.CurProfile.Gaming.GameTimerSelectedIndex)
			{
			case 1:
				this.time_1.IsChecked = new bool?(true);
				break;
            case 2:
				this.time_2.IsChecked = new bool?(true);
				break;
            case 3:
				this.time_3.IsChecked = new bool?(true);
				break;
            case 4:
				this.time_4.IsChecked = new bool?(true);
				break;
			default:
				this.time_1.IsChecked = new bool?(true);
				break;
			}
			// Only a value of exactly 1 turns the alarm clock toggle on.
			if (this.viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
			{
				this.alarm_clock_start_toggle.IsChecked = new bool?(true);
			}
			else
			{
				this.alarm_clock_start_toggle.IsChecked = new bool?(false);
			}
		}
    }
}
