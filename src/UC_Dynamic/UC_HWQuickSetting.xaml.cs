/*
 * Backs a WPF panel for the monitor's hardware quick settings: the input source, audio, the four
 * five-way navigation key assignments and, when supported, the MicroKey function with its
 * sub-options. The constructor captures the second-screen context and swaps DataContext to a
 * SettingViewModel, and UserControl_Loaded then reads the monitor, the registry and the view model
 * to set every control and starts a background thread that polls the input source. Changes made
 * here go two ways: monitor settings are sent through monitorUnit and copied into CurrentProfile,
 * while MicroKey choices are packed as ASCII text into the shared DataCenter command buffers and
 * sent with C_Client.SendData. CurrentProfile is only assigned in Loaded, so the handlers that
 * write to it depend on Loaded having run first. Btn_close_Click copies CurrentProfile into
 * DataCenter.CurProfile, saves it through the ProfileEditor, stops the polling thread and closes
 * the host window.
 */
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.Features.SplitWindow;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Newtonsoft.Json;
using SecondScreenLibrary;
using SecondScreenLibrary.SplitWindowAction;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using static GamingMonitor.TabPage.Profile.Info.GlobalSetting;
using static GamingMonitor.TabPage.Profile.ProfileInfo;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Dynamic
{
	/// <summary>
	/// UC_HWQuickSetting.xaml 的互動邏輯
	/// </summary>
	public partial class UC_HWQuickSetting : UserControl
	{
		/// <summary>
		/// Shared ProfileEditor instance; Btn_close_Click uses it to replace the current profile in
		/// its list and save, and the HDR toggle handler also calls Save on it.
		/// </summary>
		ProfileEditor EditorHandle = ProfileEditor.GetInstance();
		public static string Reg_Action_Path = "";
		/// <summary>
		/// Last SelectedIndex read by any of the four arrow-key handlers. All four share this one
		/// field, so it only holds the most recent value and is reset to 0 when one of them fails.
		/// </summary>
		private int selectItem;

		/// <summary>
		/// Delegate and thread for ReadMonitorInput; Loaded replaces both each time it runs, and
		/// Unloaded and Btn_close_Click abort the thread.
		/// </summary>
		private ThreadStart ThreadStart_ReadMonitorInput;
		private Thread Thread_ReadMonitorInput;

		/// <summary>
		/// monitorUnit reads and writes individual monitor settings, and monitorCtrlUnit supplies
		/// the monitor index and sends the grouped HDR command.
		/// </summary>
		private MonitorUnit monitorUnit;
		private MonitorCtrlUnit monitorCtrlUnit;

		/// <summary>
		/// Monitor index taken once in Loaded from monitorCtrlUnit; every monitorUnit read and
		/// write in this control, including those on the polling thread, goes to this index.
		/// </summary>
		private int pelravelCurrentSelectedIndex;

		private ISecondScreen ISecondScrn_Action;
		private BoundTypeCoordinator boundTypeCoordinator_Action;
		private ProfileManager profileManger;

		private MicroKeyUnit microKeyUnit;
		private List<ComboBox> ActionListSave = new List<ComboBox>();

		/// <summary>
		/// Scratch buffer for the latest outgoing payload. It holds comma- or semicolon-separated
		/// ASCII text built from the model, a key name and a value, and is overwritten before each
		/// send.
		/// </summary>
		private byte[] JSON_Bytes;

		private SecondScreenLibrary.SplitWindowAction.ProcessInfo curProcInfo;
		/// <summary>
		/// Split-window actions loaded from the action file. The position of each entry matches the
		/// Tag of the radio button built for it in Loaded, and Micro_SplitAction_Checked looks
		/// entries up by that Tag.
		/// </summary>
		private ObservableCollection<ActionInfo> actList;

		public static List<string> Action_Name = null;
		/// <summary>
		/// Supplies the current model number that decides in Loaded whether the Type-C input button
		/// is enabled.
		/// </summary>
		private DeviceCoordinator devCoordinator;

		/// <summary>
		/// Stored Tag string of the MicroKey function, read from the registry under the current
		/// model's MicroKey key.
		/// </summary>
		string CurrentSelectedFunction = "";
		/// <summary>
		/// Global settings object taken from viewModel.SystemSetting in Loaded. The input, audio
		/// and arrow handlers write their values here, and Btn_close_Click stores it as
		/// DataCenter.CurProfile.Global.
		/// </summary>
		GlobalSetting CurrentProfile;


		/// <summary>
		/// View model created by Init and set as DataContext, so XAML bindings resolve against it
		/// after construction.
		/// </summary>
		GamingMonitor.SettingPage.Control.SettingViewModel viewModel;

		public event EventHandler onScenarioActionDone;
		public event EventHandler onScrnatioActionStart;

		/// <summary>
		/// Builds the visual tree, takes the shared singletons, loads the action list, preselects
		/// the stored MicroKey function and then replaces DataContext. The monitor and registry
		/// values for the other controls are left to UserControl_Loaded.
		/// </summary>
		public UC_HWQuickSetting()
		{
			InitializeComponent();

			monitorUnit = MonitorUnit.GetInstance();
			monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
			profileManger = ProfileManager.GetInstance();
			// Read the second-screen context while DataContext is still the one given from
			// outside. Init() replaces DataContext with SettingViewModel further down, so moving
			// this cast after Init() would make it fail.
			ISecondScrn_Action = (ISecondScreen)DataContext;
			// The second-screen view model and actList each get the result of their own
			// LoadActionFile call. Loaded reloads actList before it builds the split-action
			// buttons, and the view model's list is the one that sets the scroll height there.
			ISecondScrn_Action.GetActViewModel().LoadActionList(profileManger.LoadActionFile());
            actList = profileManger.LoadActionFile();

            if (DataCenter.iSSupportMacroKey)
			{
				// The stored value is the Tag of a ComboBox_CorrespondFunction item; an empty or
				// unknown value matches no item.
				CurrentSelectedFunction = CRegistry.GetKeyValue("\\MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "SelectedFunction");
				
				try
				{
					// Finds the combo item whose Tag text equals the stored value. If no Tag
					// matches, or an item's Tag is null and ToString throws, selection falls back
					// to the first item.
					ComboBoxItem comboBoxItem = ComboBox_CorrespondFunction.Items.Cast<ComboBoxItem>().Where(e => e.Tag.ToString() == CurrentSelectedFunction).FirstOrDefault();
					if (comboBoxItem == null)
					{
						ComboBox_CorrespondFunction.SelectedIndex = 0;
					}
					else
					{
						ComboBox_CorrespondFunction.SelectedValue = comboBoxItem;
					}
				}
				catch
				{
					ComboBox_CorrespondFunction.SelectedIndex = 0;
				}
			}
            // devCoordinator must be set before Loaded runs, because Loaded uses it to pick the
            // models that allow Type-C input.
            devCoordinator = DeviceCoordinator.GetInstance();
			Init();
            
            
            // Item 1 gets a different localized label on Prestige platforms; both keys are looked
            // up with TryFindResource, so a missing resource leaves the content null instead of
            // throwing.
            if (DataCenter.PlatformInfo.IsPrestige)
			{
				ComboBoxItemFunction1.Content = this.TryFindResource("T_OSD_MicroForeground_CC") as string;
			}
			else
			{
				ComboBoxItemFunction1.Content = this.TryFindResource("T_OSD_MicroForeground_DC") as string;
			}
			
			
		}


		

		/// <summary>
		/// Replaces DataContext with a fresh SettingViewModel. The constructor has to read the
		/// incoming second-screen DataContext before calling this.
		/// </summary>
		private void Init()
		{
			viewModel = new GamingMonitor.SettingPage.Control.SettingViewModel();
			DataContext = viewModel;
		}

		/// <summary>
		/// Fills every control from live state each time the control is loaded: the monitor index,
		/// the global setting, the model, the monitor's input source, and the MicroKey values
		/// stored in the registry. It ends by restarting the polling thread.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			pelravelCurrentSelectedIndex = monitorCtrlUnit.GetMonitorIndex();
            // LoadGlobalSetting has to run before SystemSetting is read, and CurrentProfile has to
            // be set before any handler that writes into it can succeed.
            viewModel.LoadGlobalSetting();
            CurrentProfile = viewModel.SystemSetting;


            // Icon rule shared with the arrow-key handlers: a value of 0 shows the white icon, and
            // any other value, including negative ones, shows the red one.
            if (CurrentProfile.FiveWayHotkeyUp.CmdValue == 0)
            {
                icon_above_white.Visibility = Visibility.Visible;
                icon_above_red.Visibility = Visibility.Collapsed;
            }
            else
            {
                icon_above_white.Visibility = Visibility.Collapsed;
                icon_above_red.Visibility = Visibility.Visible;
            }

            if (CurrentProfile.FiveWayHotkeyDown.CmdValue == 0)
            {
                icon_below_white.Visibility = Visibility.Visible;
                icon_below_red.Visibility = Visibility.Collapsed;
            }
            else
            {
                icon_below_white.Visibility = Visibility.Collapsed;
                icon_below_red.Visibility = Visibility.Visible;
            }


            if (CurrentProfile.FiveWayHotkeyLeft.CmdValue == 0)
            {
                icon_left_white.Visibility = Visibility.Visible;
                icon_left_red.Visibility = Visibility.Collapsed;
            }
            else
            {
                icon_left_white.Visibility = Visibility.Collapsed;
                icon_left_red.Visibility = Visibility.Visible;
            }

            if (CurrentProfile.FiveWayHotkeyRight.CmdValue == 0)
            {
                icon_right_white.Visibility = Visibility.Visible;
                icon_right_red.Visibility = Visibility.Collapsed;
            }
            else
            {
                icon_right_white.Visibility = Visibility.Collapsed;
                icon_right_red.Visibility = Visibility.Visible;
            }


            // Type-C selection is enabled only for the model numbers listed here; every other
            // model value disables the button.
            switch ((ModelType)devCoordinator.GetCurrentModel())
			{
				case (ModelType)11:
                case (ModelType)14:
                case (ModelType)17:
                case (ModelType)18:
                case (ModelType)19:
                case (ModelType)20:
                case (ModelType)21:
                case (ModelType)22:
                case (ModelType)23:
                case (ModelType)24:
                case (ModelType)26:
                case (ModelType)27:
                case (ModelType)28:
                case (ModelType)31:
                case (ModelType)32:
                case (ModelType)33:
                case (ModelType)34:
                case (ModelType)41:
                case (ModelType)42:
                    rb_HW_QSetting_Type_C.IsEnabled = true;
                    break;
                default:
					rb_HW_QSetting_Type_C.IsEnabled = false;
					break;
			}

			int GetInputValue = 0;

			// Reads the active input once so the matching radio button starts checked. A value
			// that matches none of the four cases leaves all four unchecked until the polling
			// thread reports a known value.
			monitorUnit.GetMonitorStatus(CommandType.InputSource, pelravelCurrentSelectedIndex, out GetInputValue);

			switch (GetInputValue)
			{
				case (int)InputSourceCmd.HDMI1:
					rb_HW_QSetting_HDMI_1.IsChecked = true;
					break;

				case (int)InputSourceCmd.HDMI2:
					rb_HW_QSetting_HDMI_2.IsChecked = true;
					break;

				case (int)InputSourceCmd.DP:
					rb_HW_QSetting_DP.IsChecked = true;
					break;

				case (int)InputSourceCmd.Type_C:
					rb_HW_QSetting_Type_C.IsChecked = true;
					break;
			}

			// Reuses GetInputValue for the audio reading. The input-source switch above has
			// already used its earlier value, so overwriting it does not change the radio buttons.
			monitorUnit.GetMonitorStatus(CommandType.Audio, pelravelCurrentSelectedIndex, out GetInputValue);

			if (DataCenter.iSSupportMacroKey)
			{
				lb_OSD_HWQSetting_MicroKey.Visibility = Visibility.Visible;
				br_MicroKey.Visibility = Visibility.Visible;

				// Each optional function item is first made visible and then collapsed if its
				// feature flag is off. Visibility is therefore set fresh on every load instead of
				// keeping a state from an earlier one.
				ComboBoxItemFunction9.Visibility = Visibility.Visible;
				ComboBoxItemFunction10.Visibility = Visibility.Visible;

				if (!DataCenter.iSPIPPBPEnable)
				{
					ComboBoxItemFunction9.Visibility = Visibility.Collapsed;
					ComboBoxItemFunction10.Visibility = Visibility.Collapsed;
				}

				ComboBoxItemFunction12.Visibility = Visibility.Visible;

				if (!DataCenter.iSSupportSmartBrightness)
				{
					ComboBoxItemFunction12.Visibility = Visibility.Collapsed;

				}

				ComboBoxItemFunction13.Visibility = Visibility.Visible;

				// Because || short-circuits, Check_SmartProfile is called only when smart profiles
				// are supported, and item 13 is hidden when either test fails.
				if (!DataCenter.iSSupportSmartProfile || !DataCenter.UC_MainPage_OSD.Check_SmartProfile())
				{
					ComboBoxItemFunction13.Visibility = Visibility.Collapsed;
				}

				ComboBoxItemFunction7.Visibility = Visibility.Visible;

				if (!DataCenter.iSSupportAssistanceCustom)
				{
					ComboBoxItemFunction7.Visibility = Visibility.Collapsed;
				}

				try
				{
					// Clearing the panel first keeps repeated Loaded events from stacking a second
					// set of action buttons.
					Micro_SplitAction_StackPanel.Children.Clear();

					string Action_Index = CRegistry.GetKeyValue("MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "Action_Index");
					// -1 means no stored action. For example, an empty registry value keeps -1 and
					// clears the label, and "2" makes the third button checked. Non-numeric text
					// makes Convert.ToInt16 throw, and the empty catch below stops building at
					// that point.
					int currentSetActionIndex = -1;
					if (Action_Index != "")
					{
						currentSetActionIndex = Convert.ToInt16(Action_Index);
					}

					if (currentSetActionIndex == -1)
                    {
						Micro_SplitAction_Label.Content = "";
					}
					
					actList = profileManger.LoadActionFile();
					for (int i = 0; i < actList.Count; i++)
                    {
						RadioButton RB = new RadioButton();
						RB.Content = actList[i].ActionName;
						RB.Style = this.TryFindResource("Style_HWQSetting_InputSource") as Style;
						RB.Margin = new Thickness(20, 10, 0, 10);
						RB.HorizontalAlignment = HorizontalAlignment.Left;
						// The Tag stores the action's index in actList, which is how
						// Micro_SplitAction_Checked finds the action's device, paths and layout.
						RB.Tag = i;

						// The Checked handler is attached before IsChecked is set below. Restoring
						// the stored selection therefore raises Micro_SplitAction_Checked, which
						// resends the action data and redraws the main page's layout icons during
						// load.
						RB.Checked += Micro_SplitAction_Checked;

						Micro_SplitAction_StackPanel.Children.Add(RB);

						if (currentSetActionIndex == i)
						{
							RB.IsChecked = true;
						}
                    }

					if (actList.Count == 0)
					{
						Micro_SplitAction_Label.Content = "";
					}

                    // The threshold counts the view model's ActionList, not actList. With six or
                    // more actions the scroll area is fixed at 420 so the list scrolls instead of
                    // growing.
                    if (ISecondScrn_Action.GetActViewModel().ActionList.Count >= 6)
                    {
						Micro_SplitAction_ScrollViewer.Height = 420;
					}
				}
				catch
				{
					
				}

				try
				{
					// Stored input values 0 to 3 select HDMI 1, HDMI 2, DP and Type-C. An empty
					// value, any other number, or text that fails to parse falls back to HDMI 1.
					string InputSource = CRegistry.GetKeyValue("\\MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "InputSource");

					int KeyValue = 0;
					if (InputSource != "")
					{
						KeyValue = Convert.ToInt16(InputSource);
					}

					switch (KeyValue)
					{
						case 0:
						default:
							Micro_InputSource_HDMI_1.IsChecked = true;
							break;

						case 1:
							Micro_InputSource_HDMI_2.IsChecked = true;
							break;

						case 2:
							Micro_InputSource_DP.IsChecked = true;
							break;

						case 3:
							Micro_InputSource_Type_C.IsChecked = true;
							break;
					}
				}
				catch
				{
					Micro_InputSource_HDMI_1.IsChecked = true;
				}

				try
				{
					// Stored values 1 to 4 select Normal, Strong, Strongest and A.I. An empty
					// value, 0, any other number or a parse failure selects Off.
					string NightVision = CRegistry.GetKeyValue("\\MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "NightVision");

					int KeyValue = 0;
					if (NightVision != "")
					{
						KeyValue = Convert.ToInt16(NightVision);
					}

					switch (KeyValue)
					{
						case 0:
						default:
							Micro_Off.IsChecked = true;
							break;

						case 1:
							Micro_Normal.IsChecked = true;
							break;

						case 2:
							Micro_Strong.IsChecked = true;
							break;

						case 3:
							Micro_Strongest.IsChecked = true;
							break;

						case 4:
							Micro_AI.IsChecked = true;
							break;
					}
				}
				catch
				{
					Micro_Off.IsChecked = true;
				}

				try
				{
					// Values 1 to 6 select the red crosshairs 1 to 6 and values 7 to 12 the white
					// ones 1 to 6, and the preview image is set to match. An empty value becomes
					// 0, which like any out-of-range number or parse failure takes the red 1
					// default.
					string Crosshair = CRegistry.GetKeyValue("\\MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "Crosshair");

					int KeyValue = 0;
					if (Crosshair != "")
					{
						KeyValue = Convert.ToInt16(Crosshair);
					}

					switch (KeyValue)
					{
						case 1:
						default:
							Micro_red_1.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_1") as BitmapImage;
							break;

						case 2:
							Micro_red_2.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_2") as BitmapImage;
							break;

						case 3:
							Micro_red_3.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_3") as BitmapImage;
							break;

						case 4:
							Micro_red_4.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_4") as BitmapImage;
							break;

						case 5:
							Micro_red_5.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_5") as BitmapImage;
							break;

						case 6:
							Micro_red_6.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_6") as BitmapImage;
							break;

						case 7:
							Micro_white_1.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_1") as BitmapImage;
							break;

						case 8:
							Micro_white_2.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_2") as BitmapImage;
							break;

						case 9:
							Micro_white_3.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_3") as BitmapImage;
							break;

						case 10:
							Micro_white_4.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_4") as BitmapImage;
							break;

						case 11:
							Micro_white_5.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_5") as BitmapImage;
							break;

						case 12:
							Micro_white_6.IsChecked = true;
							Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_6") as BitmapImage;
							break;
					}
				}
				catch
				{
					Micro_red_1.IsChecked = true;
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_1") as BitmapImage;
				}
			}
			else
			{
				// Without MicroKey support the whole MicroKey section is hidden and none of the
				// registry values above are read.
				lb_OSD_HWQSetting_MicroKey.Visibility = Visibility.Collapsed;
				br_MicroKey.Visibility = Visibility.Collapsed;
			}

			// Profile-related functions 4 and 5 are offered only when at least one custom profile
			// exists.
			if (DataCenter.CustomNumber > 0)
			{
				ComboBoxItemFunction4.Visibility = Visibility.Visible;
				ComboBoxItemFunction5.Visibility = Visibility.Visible;
			}
			else
			{
				ComboBoxItemFunction4.Visibility = Visibility.Collapsed;
				ComboBoxItemFunction5.Visibility = Visibility.Collapsed;

                CurrentSelectedFunction = CRegistry.GetKeyValue("\\MicroKey\\" + DataCenter.UC_MainPage.Micro_CurrentModel.ToString(), "SelectedFunction");

				// With no custom profiles left, a stored Profile or ProfileSwitch function cannot
				// be used. The combo is reset to the first item and "0" is sent as the
				// SelectedFunction so the stored value is replaced as well.
				if (CurrentSelectedFunction == MicroKeyUnit.FuncActive.Profile.ToString() || CurrentSelectedFunction == MicroKeyUnit.FuncActive.ProfileSwitch.ToString())
				{
					string ResultValue = "0";
					ComboBox_CorrespondFunction.SelectedIndex = 0;
					
					// Payload format is "<model>,SelectedFunction,<value>". For a model that
					// prints as 1 this is "1,SelectedFunction,0", 20 ASCII bytes.
					JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",SelectedFunction," + ResultValue);

					// Array.Resize keeps the existing leading bytes of the shared buffer, so its
					// 3-byte header survives and the payload goes from offset 3. In the 20-byte
					// example the buffer becomes 23 bytes.
					Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

					Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
					C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);
				}
			}

			// A new polling thread is started on every Loaded event, replacing any earlier one.
			// It runs in the background so it does not keep the process alive.
			if (Thread_ReadMonitorInput != null)
			{
				Thread_ReadMonitorInput.Abort();
			}
			ThreadStart_ReadMonitorInput = new ThreadStart(ReadMonitorInput);
			Thread_ReadMonitorInput = new Thread(ThreadStart_ReadMonitorInput);
			Thread_ReadMonitorInput.IsBackground = true;
			Thread_ReadMonitorInput.Start();
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			// The polling thread is stopped when the control unloads; Loaded starts it again.
			if (Thread_ReadMonitorInput != null)
			{
				Thread_ReadMonitorInput.Abort();
			}
		}

		/// <summary>
		/// Polls the monitor's input source every 2.5 s so the radio buttons follow changes made on
		/// the monitor itself. The loop never ends on its own and is stopped by Thread.Abort when
		/// the control unloads, is loaded again, or in Btn_close_Click.
		/// </summary>
		public void ReadMonitorInput()
		{
			int GettingValue;

			while (true)
			{
				try
				{
					// The read runs on the polling thread. Only the UI update is sent to the
					// dispatcher, because WPF controls can only be touched from their own thread.
					monitorUnit.GetMonitorStatus(CommandType.InputSource, pelravelCurrentSelectedIndex, out GettingValue);

					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						// Raw values 0 to 3 map to HDMI 1, HDMI 2, DP and Type-C; any other value
						// leaves the buttons as they are. Setting IsChecked raises Checked but not
						// Click, so these updates do not run Rb_HW_QSetting_InputSource_Click and
						// are not written back to the monitor.
						switch (GettingValue)
						{
							case 0:
								rb_HW_QSetting_HDMI_1.IsChecked = true;
								break;

							case 1:
								rb_HW_QSetting_HDMI_2.IsChecked = true;
								break;

							case 2:
								rb_HW_QSetting_DP.IsChecked = true;
								break;

							case 3:
								rb_HW_QSetting_Type_C.IsChecked = true;
								break;
						}
					}));
				}
				catch
				{
					// ignored.
				}

				Thread.Sleep(2500);
			}
		}
        
		/// <summary>
		/// Saves CurrentProfile into the active profile, then stops polling and closes the host
		/// window. Micro_SplitAction_CheckBox_Click calls this with null arguments, which is
		/// allowed because neither argument is read.
		/// </summary>
		public void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            // The "Standard" profile lives in the standard template list at the slot given by its
            // Type, so that slot is replaced instead of searching the list by file name.
            if (DataCenter.CurProfile.FileName == "Standard")
            {
                DataCenter.CurProfile.Global = this.CurrentProfile;
                List<ProfileInfo> OldProfiles = EditorHandle.GetStandardTemplates();
                OldProfiles[(int)DataCenter.CurProfile.Type] = DataCenter.CurProfile;
                EditorHandle.UpdataStandardProfile(OldProfiles);
                EditorHandle.Save();
            }
            else
            {
                DataCenter.CurProfile.Global = this.CurrentProfile;
                List<ProfileInfo> OldProfiles = EditorHandle.LoadProfiles();
                // Linear search by FileName. If no profile matches, index ends equal to the list
                // count and the assignment below throws ArgumentOutOfRangeException before
                // anything is saved.
                int index = 0;
                foreach (ProfileInfo profile in OldProfiles)
                {
                    if (DataCenter.CurProfile.FileName == profile.FileName)
                    {
                        break;
                    }
                    ++index;
                }
                OldProfiles[index] = DataCenter.CurProfile;
                EditorHandle.UpdateProfiles(OldProfiles);
                EditorHandle.Save();
            }


            // Polling is stopped before the window closes.
            if (Thread_ReadMonitorInput != null)
			{
				Thread_ReadMonitorInput.Abort();
			}

            DataCenter._W_HWQuickSetting.Close_Window();
		}

		/// <summary>
		/// Kept empty; the input source is sent to the monitor by the Click handler below instead.
		/// </summary>
		private void Rb_HW_QSetting_InputSource_Checked(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// Maps the radio text to an AudioCmd value, sends it to the monitor and then records it in
		/// CurrentProfile. Any other text leaves GetValue at 0, and 0 is sent. If CurrentProfile is
		/// still null, the monitor write has already happened when the profile write throws.
		/// </summary>
		private void Rb_HW_QSetting_Audio_Checked(object sender, RoutedEventArgs e)
		{
			int GetValue = 0;

			switch ((sender as RadioButton).Content)
			{
				case "Analog":
					GetValue = (int)AudioCmd.Analog;
					break;

				case "Digital":
					GetValue = (int)AudioCmd.Digital;
					break;
			}

			monitorUnit.SettingChanged(CommandType.Audio, GetValue, pelravelCurrentSelectedIndex);
			CurrentProfile.AudioSelect.CmdValue = GetValue;
        }

		/// <summary>
		/// Shared pattern of the four arrow-key handlers: the combo's SelectedIndex is used
		/// directly as the command value, the icon is switched by the zero rule, the value is sent
		/// to the monitor and then stored in CurrentProfile.
		/// </summary>
		private void ComboBox_Up_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				selectItem = (sender as ComboBox).SelectedIndex;

				if (selectItem == 0)
				{
					icon_above_white.Visibility = Visibility.Visible;
					icon_above_red.Visibility = Visibility.Collapsed;
				}
				else
				{
					icon_above_white.Visibility = Visibility.Collapsed;
					icon_above_red.Visibility = Visibility.Visible;
				}

				int SendValue = 0;
				// The assignment inside the argument both sends selectItem and keeps it in
				// SendValue for the profile write. A cleared selection gives -1, which shows the
				// red icon and sends -1.
				monitorUnit.SettingChanged(CommandType.Arrow_Up, SendValue = selectItem, pelravelCurrentSelectedIndex);
                CurrentProfile.FiveWayHotkeyUp.CmdValue = SendValue;

            }
            catch (NullReferenceException)
			{
				selectItem = 0;
			}


		}

		/// <summary>
		/// Right key: same steps as the Up handler, using Arrow_Right and FiveWayHotkeyRight.
		/// </summary>
		private void ComboBox_Right_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				selectItem = (sender as ComboBox).SelectedIndex;

				if (selectItem == 0)
				{
					icon_right_white.Visibility = Visibility.Visible;
					icon_right_red.Visibility = Visibility.Collapsed;
				}
				else
				{
					icon_right_white.Visibility = Visibility.Collapsed;
					icon_right_red.Visibility = Visibility.Visible;
				}

				int SendValue = 0;
				monitorUnit.SettingChanged(CommandType.Arrow_Right, SendValue = selectItem, pelravelCurrentSelectedIndex);
                CurrentProfile.FiveWayHotkeyRight.CmdValue = SendValue;

            }
			catch (NullReferenceException)
			{
				selectItem = 0;
			}
		}

		/// <summary>
		/// Down key: same steps as the Up handler, using Arrow_Down and FiveWayHotkeyDown.
		/// </summary>
		private void ComboBox_Down_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				selectItem = (sender as ComboBox).SelectedIndex;

				if (selectItem == 0)
				{
					icon_below_white.Visibility = Visibility.Visible;
					icon_below_red.Visibility = Visibility.Collapsed;
				}
				else
				{
					icon_below_white.Visibility = Visibility.Collapsed;
					icon_below_red.Visibility = Visibility.Visible;
				}

				int SendValue = 0;
				monitorUnit.SettingChanged(CommandType.Arrow_Down, SendValue = selectItem, pelravelCurrentSelectedIndex);
                CurrentProfile.FiveWayHotkeyDown.CmdValue = SendValue;

            }
			catch (NullReferenceException)
			{
				selectItem = 0;
			}
		}

		/// <summary>
		/// Left key: same steps as the Up handler, using Arrow_Left and FiveWayHotkeyLeft.
		/// </summary>
		private void ComboBox_Left_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				selectItem = (sender as ComboBox).SelectedIndex;

				if (selectItem == 0)
				{
					icon_left_white.Visibility = Visibility.Visible;
					icon_left_red.Visibility = Visibility.Collapsed;
				}
				else
				{
					icon_left_white.Visibility = Visibility.Collapsed;
					icon_left_red.Visibility = Visibility.Visible;
				}

				int SendValue = 0;
				monitorUnit.SettingChanged(CommandType.Arrow_Left, SendValue = selectItem, pelravelCurrentSelectedIndex);
                CurrentProfile.FiveWayHotkeyLeft.CmdValue = SendValue;

            }
			catch (NullReferenceException)
			{
				selectItem = 0;
			}
		}

		/// <summary>
		/// Puts the four navigation keys back to their FiveWayHotkeyCmd defaults, both in
		/// CurrentProfile and on the monitor. It then re-reads the live input source and sets audio
		/// to Digital in the profile and on the radio button. CurrentProfile must already be set by
		/// Loaded.
		/// </summary>
		public void RestoreDefaultNaviKey()
		{
            CurrentProfile.FiveWayHotkeyUp.CmdValue = (int)FiveWayHotkeyCmd.Brightness;
            CurrentProfile.FiveWayHotkeyDown.CmdValue = (int)FiveWayHotkeyCmd.DisplayMode;
            CurrentProfile.FiveWayHotkeyLeft.CmdValue = (int)FiveWayHotkeyCmd.GameModeOff;
            CurrentProfile.FiveWayHotkeyRight.CmdValue = (int)FiveWayHotkeyCmd.InputSource;

            monitorUnit.SettingChanged(CommandType.Arrow_Up, CurrentProfile.FiveWayHotkeyUp.CmdValue, pelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.Arrow_Down, CurrentProfile.FiveWayHotkeyDown.CmdValue, pelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.Arrow_Left, CurrentProfile.FiveWayHotkeyLeft.CmdValue, pelravelCurrentSelectedIndex);
            monitorUnit.SettingChanged(CommandType.Arrow_Right, CurrentProfile.FiveWayHotkeyRight.CmdValue, pelravelCurrentSelectedIndex);

            

            // Combo indexes are set from the same enum values that were sent, relying on each
            // combo listing its items in enum order, as the arrow handlers also assume.
            ComboBox_Up.SelectedIndex = (int)FiveWayHotkeyCmd.Brightness;
            ComboBox_Down.SelectedIndex = (int)FiveWayHotkeyCmd.DisplayMode;
            ComboBox_Left.SelectedIndex = (int)FiveWayHotkeyCmd.GameModeOff;
            ComboBox_Right.SelectedIndex = (int)FiveWayHotkeyCmd.InputSource;

            // All four icons are switched to red here whatever the default values are, instead of
            // applying the zero rule used elsewhere.
            icon_above_white.Visibility = Visibility.Collapsed;
            icon_above_red.Visibility = Visibility.Visible;
            icon_below_white.Visibility = Visibility.Collapsed;
            icon_below_red.Visibility = Visibility.Visible;
            icon_left_white.Visibility = Visibility.Collapsed;
            icon_left_red.Visibility = Visibility.Visible;
            icon_right_white.Visibility = Visibility.Collapsed;
            icon_right_red.Visibility = Visibility.Visible;

			int SendValue = 0;

			// The input source is not reset; the monitor's current value is read back so the radio
			// buttons and CurrentProfile agree with the monitor.
			monitorUnit.GetMonitorStatus(CommandType.InputSource, pelravelCurrentSelectedIndex, out SendValue);

			switch (SendValue)
			{
				case (int)InputSourceCmd.HDMI1:
					rb_HW_QSetting_HDMI_1.IsChecked = true;
					break;

				case (int)InputSourceCmd.HDMI2:
					rb_HW_QSetting_HDMI_2.IsChecked = true;
					break;

				case (int)InputSourceCmd.DP:
					rb_HW_QSetting_DP.IsChecked = true;
					break;

				case (int)InputSourceCmd.Type_C:
					rb_HW_QSetting_Type_C.IsChecked = true;
					break;
			}
			CurrentProfile.InputSource.CmdValue = SendValue;

			// Only the profile and the radio button are changed here; this method sends no audio
			// command to the monitor itself.
			CurrentProfile.AudioSelect.CmdValue = (int)AudioCmd.Digital;
            rb_HW_QSetting_Digital.IsChecked = true;
        }


        private void Btn_OSD_HWQSetting_Restore_Click(object sender, RoutedEventArgs e)
		{
			RestoreDefaultNaviKey();
		}

		/// <summary>
		/// Maps the clicked button's text to an InputSourceCmd value, sends it to the monitor and
		/// records it in CurrentProfile. Text matching none of the four cases leaves the value at
		/// 0, and 0 is sent.
		/// </summary>
		private void Rb_HW_QSetting_InputSource_Click(object sender, RoutedEventArgs e)
		{
            int setInputSource = 0;
			switch ((sender as RadioButton).Content)
			{
				case "HDMI1":
                    setInputSource = (int)InputSourceCmd.HDMI1;
					break;

				case "HDMI2":
                    setInputSource = (int)InputSourceCmd.HDMI2;
                    break;

				case "DP":
                    setInputSource = (int)InputSourceCmd.DP;
                    break;

				case "Type-C":
                    setInputSource = (int)InputSourceCmd.Type_C;
                    break;
			}

			monitorUnit.SettingChanged(CommandType.InputSource, setInputSource, pelravelCurrentSelectedIndex);
			CurrentProfile.InputSource.CmdValue = setInputSource;
		}

		/// <summary>
		/// Collapses every MicroKey detail panel, shows the one that belongs to the chosen
		/// function's Tag, and sends the Tag as the new SelectedFunction. A null SelectedItem makes
		/// the cast's Tag access throw, and this method has no catch.
		/// </summary>
		private void ComboBox_CorrespondFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			Micro_Image.Visibility = Visibility.Collapsed;
			Micro_SplitAction_Canvas.Visibility = Visibility.Collapsed;
			Micro_Profile_Canvas.Visibility = Visibility.Collapsed;
			Micro_InputSource_Canvas.Visibility = Visibility.Collapsed;
			Micro_NightVision_Canvas.Visibility = Visibility.Collapsed;
			Micro_Crosshair_Canvas.Visibility = Visibility.Collapsed;

			string ResultValue = ((ComboBoxItem)ComboBox_CorrespondFunction.SelectedItem).Tag.ToString();
			switch (ResultValue)
			{
				// Tag "0" and any unlisted Tag show the gaming OSD picture.
				case "0":
				default:
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_Gaming_osd") as BitmapImage;
					break;
				case "1":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_splitwindow") as BitmapImage;
					break;
				case "2":
					Micro_SplitAction_Canvas.Visibility = Visibility.Visible;
					break;
				case "3":
					Micro_Profile_Canvas.Visibility = Visibility.Visible;
					break;
				case "4":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_autoswitch") as BitmapImage;
					break;
				case "5":
					Micro_NightVision_Canvas.Visibility = Visibility.Visible;
					break;
				case "6":

                    // Before the crosshair panel opens, its radio buttons are synced to the main
                    // page profile's crosshair value, using the same 1 to 12 mapping as Loaded.
                    // Any other value leaves the current check unchanged.
                    switch (DataCenter.UC_MainPage.viewModel.CurProfile.Gaming.Crosshair.CmdValue)
                    {
                        case 1:
                            Micro_red_1.IsChecked = true;
                            break;

                        case 2:
                            Micro_red_2.IsChecked = true;
                            break;

                        case 3:
                            Micro_red_3.IsChecked = true;
                            break;

                        case 4:
                            Micro_red_4.IsChecked = true;
                            break;

                        case 5:
                            Micro_red_5.IsChecked = true;
                            break;

                        case 6:
                            Micro_red_6.IsChecked = true;
                            break;

                        case 7:
                            Micro_white_1.IsChecked = true;
                            break;

                        case 8:
                            Micro_white_2.IsChecked = true;
                            break;

                        case 9:
                            Micro_white_3.IsChecked = true;
                            break;

                        case 10:
                            Micro_white_4.IsChecked = true;
                            break;

                        case 11:
                            Micro_white_5.IsChecked = true;
                            break;

                        case 12:
                            Micro_white_6.IsChecked = true;
                            break;
                    }

                    Micro_Crosshair_Canvas.Visibility = Visibility.Visible;
					break;
				// Functions 7 and 13 have no detail panel, so everything stays collapsed and only
				// the selection is sent.
				case "7":
				case "13":
					break;
				case "8":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_pipmode") as BitmapImage;
					break;
				case "9":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_pbpmode") as BitmapImage;
					break;
				case "10":
					Micro_InputSource_Canvas.Visibility = Visibility.Visible;
					break;
				case "11":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_detect") as BitmapImage;
					break;
				case "12":
					Micro_Image.Visibility = Visibility.Visible;
					Micro_Image.Source = this.TryFindResource("Pic_ic_facerecognition") as BitmapImage;
					break;
			}

			JSON_Bytes = null;
			// Format "<model>,SelectedFunction,<Tag>", written after the 3-byte header of the
			// shared CMD_MicroKey buffer.
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",SelectedFunction," + ResultValue);

			Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);
		}

		/// <summary>
		/// With no saved actions, the panel saves and closes itself and opens the main page's
		/// split-window settings so an action can be created. Otherwise the checkbox only shows or
		/// hides the action list.
		/// </summary>
		private void Micro_SplitAction_CheckBox_Click(object sender, RoutedEventArgs e)
		{
            if (actList == null || actList.Count <= 0)
            {
                //close function
                Btn_close_Click(null, null);
                //default change tooptipfunction
                DataCenter.UC_MainPage.bWindow = false;
                DataCenter.UC_MainPage.Btn_SplitWindow_Setting_Click(null, null);
            }
            else
            {
                //show action list
                if (Micro_SplitAction_CheckBox.IsChecked == true)
                {
                    Micro_SplitAction_ScrollViewer.Visibility = Visibility.Visible;
                }
                else
                {
                    Micro_SplitAction_ScrollViewer.Visibility = Visibility.Collapsed;
                }
            }

		}


		/// <summary>
		/// Fills the five profile radio buttons from TabCollection entries 1 to 5, skipping entry
		/// 0, and shows the first CustomNumber of them. For example, with CustomNumber 3 buttons 0
		/// to 2 get the names of tabs 1 to 3 and buttons 3 and 4 are collapsed. The button whose
		/// name equals the stored SetProfile value is checked. Unchecking the box changes nothing
		/// here; the MouseLeave handler hides the list.
		/// </summary>
		private void Micro_Profile_CheckBox_Click(object sender, RoutedEventArgs e)
		{
			string CurrentModelIndex = DataCenter.UC_MainPage.Micro_CurrentModel.ToString();
			string ProfileValue = CRegistry.GetKeyValue("\\MicroKey\\" + CurrentModelIndex.ToString(), "SetProfile");

			if (Micro_Profile_CheckBox.IsChecked == true)
			{
				for (int i = 1; i <= 5; i++)
				{
					switch(i)
					{
						case 1:
							if (DataCenter.CustomNumber >= 1)
							{
								Micro_Profile_Index_0.Content = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
								Micro_Profile_Index_0.Visibility = Visibility.Visible;

								if (ProfileValue != "")
								{
									if (ProfileValue == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName)
									{
										Micro_Profile_Index_0.IsChecked = true;
									}
								}
							}
							else
							{
								Micro_Profile_Index_0.Visibility = Visibility.Collapsed;
							}
							break;
						case 2:
							if (DataCenter.CustomNumber >= 2)
							{
								Micro_Profile_Index_1.Content = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
								Micro_Profile_Index_1.Visibility = Visibility.Visible;

								if (ProfileValue != "")
								{
									if (ProfileValue == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName)
									{
										Micro_Profile_Index_1.IsChecked = true;
									}
								}
							}
							else
							{
								Micro_Profile_Index_1.Visibility = Visibility.Collapsed;
							}
							break;
						case 3:
							if (DataCenter.CustomNumber >= 3)
							{
								Micro_Profile_Index_2.Content = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
								Micro_Profile_Index_2.Visibility = Visibility.Visible;

								if (ProfileValue != "")
								{
									if (ProfileValue == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName)
									{
										Micro_Profile_Index_2.IsChecked = true;
									}
								}
							}
							else
							{
								Micro_Profile_Index_2.Visibility = Visibility.Collapsed;
							}
							break;
						case 4:
							if (DataCenter.CustomNumber >= 4)
							{
								Micro_Profile_Index_3.Content = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
								Micro_Profile_Index_3.Visibility = Visibility.Visible;

								if (ProfileValue != "")
								{
									if (ProfileValue == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName)
									{
										Micro_Profile_Index_3.IsChecked = true;
									}
								}
							}
							else
							{
								Micro_Profile_Index_3.Visibility = Visibility.Collapsed;
							}
							break;
						case 5:
							if (DataCenter.CustomNumber >= 5)
							{
								Micro_Profile_Index_4.Content = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
								Micro_Profile_Index_4.Visibility = Visibility.Visible;

								if (ProfileValue != "")
								{
									if (ProfileValue == DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName)
									{
										Micro_Profile_Index_4.IsChecked = true;
									}
								}
							}
							else
							{
								Micro_Profile_Index_4.Visibility = Visibility.Collapsed;
							}
							break;
					}
				}
				Micro_Profile_Scrollvoer.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows or hides the input-source choices to follow the checkbox;
		/// Micro_InputSource_Checked hides them again after a choice.
		/// </summary>
		private void Micro_InputSource_CheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (Micro_InputSource_CheckBox.IsChecked == true)
			{
				Micro_InputSource_StackPanel.Visibility = Visibility.Visible;
			}
			else
			{
				Micro_InputSource_StackPanel.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Shows or hides the night-vision choices; Micro_NightVision_Checked hides them after a
		/// choice.
		/// </summary>
		private void Micro_NightVision_CheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (Micro_NightVision_CheckBox.IsChecked == true)
			{
				Micro_NightVision_StackPanel.Visibility = Visibility.Visible;
			}
			else
			{
				Micro_NightVision_StackPanel.Visibility = Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Shows or hides the crosshair choices; Micro_Crosshair_Checked hides them after a choice.
		/// </summary>
		private void Micro_Crosshair_CheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (Micro_Crosshair_CheckBox.IsChecked == true)
			{
				Micro_Crosshair_StackPanel.Visibility = Visibility.Visible;
			}
			else
			{
				Micro_Crosshair_StackPanel.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Sends the chosen split-window action as five separate messages over the shared
		/// CMD_Micro_Action buffer, then redraws the main page's layout preview. Each message uses
		/// ';' as its separator, unlike the ',' of the CMD_MicroKey messages. Loaded also runs this
		/// when it restores the stored selection.
		/// </summary>
		private void Micro_SplitAction_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton RadioSelected = sender as RadioButton;
			Micro_SplitAction_Label.Content = RadioSelected.Content;
			Micro_SplitAction_ScrollViewer.Visibility = Visibility.Collapsed;
			JSON_Bytes = null;
			// The Tag holds the boxed int index set in Loaded, so Convert.ToInt16 reads it back
			// directly and it also indexes actList in the messages below.
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ";" + "Action_Index" + ";" + Convert.ToInt16(RadioSelected.Tag).ToString());

			// The sends are sequential and each one reuses the same buffer, so each resize and
			// copy replaces the previous payload after the 3-byte header.
			Array.Resize(ref DataCenter.CMD_Micro_Action, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Micro_Action, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Micro_Action);


			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ";" + "Action_DevName" + ";" + actList[Convert.ToInt16(RadioSelected.Tag)].Device.DeviceName);

			Array.Resize(ref DataCenter.CMD_Micro_Action, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Micro_Action, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Micro_Action);


			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ";" + "Action_DevFriName" + ";" + actList[Convert.ToInt16(RadioSelected.Tag)].Device.FriendlyName);

			Array.Resize(ref DataCenter.CMD_Micro_Action, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Micro_Action, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Micro_Action);

			string Path = "";

			// Joins exactly five process paths with commas. For example, paths "a" and "b"
			// followed by three empty ones give "a,b,,,". An action with fewer than five
			// ProcessPath entries makes the indexer throw.
			for (int i = 0; i < 5; i++)
			{
				if (i != 0)
				{
					Path += ",";
				}

				Path += actList[Convert.ToInt16(RadioSelected.Tag)].ProcessPath[i].ProcessPath;
			}

			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ";" + "Action_Path" + ";" + Path);

			Array.Resize(ref DataCenter.CMD_Micro_Action, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Micro_Action, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Micro_Action);

			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ";" + "Action_Type" + ";" + actList[Convert.ToInt16(RadioSelected.Tag)].ActionBound.ToString());

			Array.Resize(ref DataCenter.CMD_Micro_Action, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Micro_Action, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Micro_Action);

			// The number of visible window icons follows the layout: 1 for Single and any unlisted
			// layout, 2 for the dual layouts, 3 for the triple ones, 4 for Quad and 5 for the
			// quintuple ones.
			switch (actList[Convert.ToInt16(RadioSelected.Tag)].ActionBound.ToString())
			{
				case "Single":
				default:
					DataCenter.UC_MainPage.BoundsImage_Icon1.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon2.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon3.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon4.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon5.Visibility = Visibility.Collapsed;
					break;
				case "DualHorizontal":
				case "DualHorizontalLeft":
				case "DualVertical":
					DataCenter.UC_MainPage.BoundsImage_Icon1.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon2.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon3.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon4.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon5.Visibility = Visibility.Collapsed;
					break;
				case "TripleLeft":
				case "TripleRight":
				case "TripleTop":
				case "TripleBottom":
				case "TripleBalance":
					DataCenter.UC_MainPage.BoundsImage_Icon1.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon2.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon3.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon4.Visibility = Visibility.Collapsed;
					DataCenter.UC_MainPage.BoundsImage_Icon5.Visibility = Visibility.Collapsed;
					break;
				case "Quad":
					DataCenter.UC_MainPage.BoundsImage_Icon1.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon2.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon3.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon4.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon5.Visibility = Visibility.Collapsed;
					break;
				case "QuintupleCenterFor27":
				case "QuintupleCenterFor24":
					DataCenter.UC_MainPage.BoundsImage_Icon1.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon2.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon3.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon4.Visibility = Visibility.Visible;
					DataCenter.UC_MainPage.BoundsImage_Icon5.Visibility = Visibility.Visible;
					break;
			}

			// Picks the preview picture for the layout and positions each visible icon with a left
			// and top margin. Icons hidden by the switch above keep their old margins.
			switch (actList[Convert.ToInt16(RadioSelected.Tag)].ActionBound.ToString())
			{
				case "Single":
				default:
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_singleWindow") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(157, 82, 0, 0);
					break;
				case "DualHorizontal":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowHorizontal") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(247, 82, 0, 0);
					break;
				case "DualHorizontalLeft":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowHorizontalLeft") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(97, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(277, 82, 0, 0);
					break;
				case "DualVertical":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_dualWindowVertical") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(157, 37, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(157, 135, 0, 0);
					break;
				case "TripleLeft":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindow") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(68, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);
					break;
				case "TripleRight":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowRight") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(247, 82, 0, 0);
					break;
				case "TripleTop":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowTop") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(157, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(68, 134, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(247, 134, 0, 0);
					break;
				case "TripleBottom":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowBottom") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(157, 135, 0, 0);
					break;
				case "TripleBalance":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_tripleWindowBalance") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(38, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(157, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(277, 82, 0, 0);
					break;
				case "Quad":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_window_quad") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(68, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(247, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(68, 134, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon4.Margin = new Thickness(247, 134, 0, 0);
					break;
				case "QuintupleCenterFor27":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_quintupleCenter") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(23, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(23, 135, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon4.Margin = new Thickness(292, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon5.Margin = new Thickness(292, 135, 0, 0);
					break;
				case "QuintupleCenterFor24":
					DataCenter.UC_MainPage.BoundsImage_Window.Source = this.TryFindResource("Pic_quintupleCenter24") as BitmapImage;
					DataCenter.UC_MainPage.BoundsImage_Icon1.Margin = new Thickness(37, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon2.Margin = new Thickness(37, 134, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon3.Margin = new Thickness(157, 82, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon4.Margin = new Thickness(277, 30, 0, 0);
					DataCenter.UC_MainPage.BoundsImage_Icon5.Margin = new Thickness(277, 134, 0, 0);
					break;
			}
			
			// Unchecking the dropdown box closes it; the scroll viewer itself was already
			// collapsed at the top of this method.
			Micro_SplitAction_CheckBox.IsChecked = false;
		}

		/// <summary>
		/// Maps the chosen text to an InputSourceCmd value and sends
		/// "&lt;model&gt;,InputSource,&lt;value&gt;". Text matching none of the four cases sends 0.
		/// Afterwards the label shows the choice and the dropdown closes.
		/// </summary>
		private void Micro_InputSource_Checked(object sender, RoutedEventArgs e)
		{
			int ResultValue = 0;
			RadioButton RadioSelected = sender as RadioButton;
			switch (RadioSelected.Content)
			{
				case "HDMI1":
					ResultValue = (int)InputSourceCmd.HDMI1;
					break;
				case "HDMI2":
					ResultValue = (int)InputSourceCmd.HDMI2;
					break;
				case "DP":
					ResultValue = (int)InputSourceCmd.DP;
					break;
				case "Type-C":
					ResultValue = (int)InputSourceCmd.Type_C;
					break;
			}

			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",InputSource," + ResultValue.ToString());

			Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);


			Micro_InputSource_Label.Content = RadioSelected.Content;
			Micro_InputSource_StackPanel.Visibility = Visibility.Collapsed;
			Micro_InputSource_CheckBox.IsChecked = false;
		}

		private void Micro_NightVision_Checked(object sender, RoutedEventArgs e)
		{
			int ResultValue = 0;
			RadioButton RadioSelected = sender as RadioButton;
			// Each label is sent as the enum member one step further along. OFF sends
			// NightVisionKeyCmd.Normal, Normal sends Low, Strong sends Medium, Strongest sends
			// High and A.I. sends MostHigh. Any other text sends 0.
			switch (RadioSelected.Content)
			{
				case "OFF":
					ResultValue = (int)NightVisionKeyCmd.Normal;
					break;
				case "Normal":
					ResultValue = (int)NightVisionKeyCmd.Low;
					break;
				case "Strong":
					ResultValue = (int)NightVisionKeyCmd.Medium;
					break;
				case "Strongest":
					ResultValue = (int)NightVisionKeyCmd.High;
					break;
				case "A.I.":
					ResultValue = (int)NightVisionKeyCmd.MostHigh;
					break;
			}

			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",NightVision," + ResultValue.ToString());

			Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);


			Micro_NightVision_Label.Content = RadioSelected.Content;
			Micro_NightVision_StackPanel.Visibility = Visibility.Collapsed;
			Micro_NightVision_CheckBox.IsChecked = false;

		}

		/// <summary>
		/// The Tag text "1" to "12" picks the preview image: red 1 to 6, then white 1 to 6, and red
		/// 1 for anything else. The same Tag is then sent as the crosshair number. Unlike the input
		/// and night-vision handlers, no label text is updated.
		/// </summary>
		private void Micro_Crosshair_Checked(object sender, RoutedEventArgs e)
		{
			int ResultValue = 0;
			RadioButton RadioSelected = sender as RadioButton;
			switch (RadioSelected.Tag)
			{
				case "1":
				default:
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_1") as BitmapImage;
					break;
				case "2":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_2") as BitmapImage;
					break;
				case "3":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_3") as BitmapImage;
					break;
				case "4":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_4") as BitmapImage;
					break;
				case "5":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_5") as BitmapImage;
					break;
				case "6":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_red_6") as BitmapImage;
					break;
				case "7":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_1") as BitmapImage;
					break;
				case "8":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_2") as BitmapImage;
					break;
				case "9":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_3") as BitmapImage;
					break;
				case "10":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_4") as BitmapImage;
					break;
				case "11":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_5") as BitmapImage;
					break;
				case "12":
					Micro_Crosshair_Image.Source = this.TryFindResource("PNG_GMOSD_ic_pop_assistance_white_6") as BitmapImage;
					break;
			}
			// A Tag that is not numeric makes Convert.ToInt16 throw after the preview image has
			// already changed, so nothing is sent.
			ResultValue = Convert.ToInt16(RadioSelected.Tag);


			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",Crosshair," + ResultValue.ToString());

			Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);

			Micro_Crosshair_StackPanel.Visibility = Visibility.Collapsed;
			Micro_Crosshair_CheckBox.IsChecked = false;

		}

		/// <summary>
		/// Sends "&lt;model&gt;,SetProfile,&lt;name&gt;". The button text is the profile file name
		/// filled in by Micro_Profile_CheckBox_Click, and it is also the value that method compares
		/// with the registry to restore the check.
		/// </summary>
		private void Micro_Profile_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton RadioSelected = sender as RadioButton;
			Micro_Profile_Label.Content = RadioSelected.Content;

			JSON_Bytes = null;
			JSON_Bytes = ASCIIEncoding.ASCII.GetBytes(DataCenter.UC_MainPage.Micro_CurrentModel.ToString() + ",SetProfile," + RadioSelected.Content);

			Array.Resize(ref DataCenter.CMD_MicroKey, 3 + JSON_Bytes.Length);

			Array.Copy(JSON_Bytes, 0, DataCenter.CMD_MicroKey, 3, JSON_Bytes.Length);
			C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_MicroKey);
		}
		/// <summary>
		/// Clears the label when a profile button loses its check.
		/// </summary>
		private void Micro_Profile_UnChecked(object sender, RoutedEventArgs e)
		{
			Micro_Profile_Label.Content = "";
		}

		/// <summary>
		/// The profile list closes when the pointer leaves it, and unchecking the box keeps the box
		/// in step with the hidden list.
		/// </summary>
		private void Micro_Profile_Scrollvoer_MouseLeave(object sender, MouseEventArgs e)
		{
			Micro_Profile_Scrollvoer.Visibility = Visibility.Collapsed;
			Micro_Profile_CheckBox.IsChecked = false;
		}

        /// <summary>
        /// When the toggle tagged "1" is turned off, global HDR is switched off on the monitor
        /// reported by monitorCtrlUnit at that moment; other tags send nothing. Save runs for every
        /// tag, and CurrentProfile is not copied into the active profile here, unlike
        /// Btn_close_Click.
        /// </summary>
        private void Global_Information_Unchecked_Gaming(object sender, RoutedEventArgs e)
        {
            ToggleButton ToggleButton = sender as ToggleButton;
            CMDs CMD = new CMDs();
            switch (ToggleButton.Tag)
            {
                case "1":
                    CMD.SetCMDs(new BaseCmd() { CmdType = CommandType.GlobalHDR, CmdValue = (int)GlobalHDR.OFF });
                    monitorCtrlUnit.SendCMD(CMD, monitorCtrlUnit.GetMonitorIndex());
                    break;
            }
            EditorHandle.Save();
        }
    }
}
