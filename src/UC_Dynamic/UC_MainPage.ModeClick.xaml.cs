/*
 * Applies a mode picked from the main page's row of mode radio buttons, then refreshes the page's
 * controls from the resulting profile. The click handler records the chosen mode in the shared
 * DataCenter state and notifies listeners. For custom entries it swaps the OSD page's tab content;
 * for fixed modes it sends a standard-mode command through C_Client. It then calls ChangeMode,
 * UpdateUI_Mode and Init_Data with settingStatus set to Running. Init_Data copies each profile
 * setting into a toggle, label, image or number, and ends with LoadMacroKeyStatus, which reads the
 * macro key function from the registry. DataCenter.OldMainMenuSelected holds the tag of the last
 * applied button, so a repeat click is ignored unless a one-shot flag forces it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Text;
using System.Threading;

using MonitorControlLibrary;
using CS_CommonAPI;


using GamingMonitor.Interface;

namespace UC_Dynamic
{
    /// <summary>
    /// Interaction logic for UC_MainPage.xaml
    /// </summary>
    public partial class UC_MainPage : UserControl, ITabPage
    {
        /// <summary>
        /// Empty handler: e.Handled is never set, so the preview press keeps routing and the
        /// button's own Click still fires.
        /// </summary>
        private void stack_button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The sender's Tag picks the mode. The nine fixed tags map to modes 0 to 8, and any other
        /// tag is treated as a custom profile numbered by the text after its first 'n'. When the
        /// sender is not a RadioButton, the else branch reads it as a ProfileInfo and shows the
        /// page named by its FileName.
        /// </summary>
        public void stack_button_Click(object sender, RoutedEventArgs e)
        {

            // CheckHDR runs before the lock on every click, including clicks that are then ignored
            // as repeats.
            CheckHDR();
            // Fixed modes pass this default to ChangeMode. The custom branch replaces it with the
            // matching stack button's device name.
            string Deviceid = "Standard";
            // ModeRbtnLock serializes mode switches. The whole switch, the early return included,
            // runs while it is held.
            lock (ModeRbtnLock)
            {
                RadioButton rb = sender as RadioButton;
                // A click proceeds only when its tag differs from the last applied tag or a
                // customized profile was just deleted. Otherwise the method returns at once and
                // also skips the SYNCZone check and SelectGamingMonitor after the lock.
                if ((DataCenter.OldMainMenuSelected != rb.Tag.ToString()) || (DataCenter.IsCustomizedProfileDeleted == true))
                {
                    if (rb != null)
                    {

                        // EnableTrueColor, IsCustomizedProfileDeleted and
                        // IsChangeSelectedMonitorModel are one-shot flags. Each is cleared just
                        // below, so the next click is judged on its tag alone.
                        if ((DataCenter.OldMainMenuSelected != rb.Tag.ToString()) || (DataCenter.EnableTrueColor == true) || (DataCenter.IsCustomizedProfileDeleted == true) || DataCenter.IsChangeSelectedMonitorModel == true)
                        {

                            DataCenter.EnableTrueColor = false;
                            DataCenter.IsCustomizedProfileDeleted = false;

                            DataCenter.IsChangeSelectedMonitorModel = false;
                            // Reports to the remote client that the server profile changed, with
                            // status Check, no command and an empty payload.
                            viewModel.SendStatusMessageToClient(GamingMonitor.Monitor.Remote.Unit.RemoteStatus.Check, GamingMonitor.Monitor.Remote.Package.ConnectType.ServerProfileChanged, CommandType.Null, "");

                            if (OnCheckMonitor != null)
                            {
                                // Raised with the argument 2 before any mode state changes, and
                                // only when someone has subscribed.
                                OnCheckMonitor(2, null);
                            }

                            // monitorUnit is refreshed here because the adaptive-sync update
                            // further down uses it.
                            monitorUnit = MonitorUnit.GetInstance();

                            // The delete button is hidden for every mode. Only the custom branch
                            // makes it visible again, since only custom profiles are deletable
                            // from here.
                            Btn_ModeDelete.Visibility = Visibility.Hidden;
                            string names = rb.Tag.ToString();

                            switch (names)
                            {
                                case "UserRbtn":
                                    // The mode number is cast to MainMenuItem to get the label
                                    // text; for example "FPSRbtn" gives 1 and the label shows
                                    // MainMenuItem value 1's name. Every fixed mode also resets
                                    // CurrentFileName to "Standard".
                                    DataCenter.UserSelectMode = 0;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "FPSRbtn":
                                    DataCenter.UserSelectMode = 1;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "RacingRbtn":
                                    DataCenter.UserSelectMode = 2;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "RTSRbtn":
                                    DataCenter.UserSelectMode = 3;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "RPGRbtn":
                                    DataCenter.UserSelectMode = 4;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "ReaderRbtn":
                                    DataCenter.UserSelectMode = 5;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "CinemaRbtn":
                                    DataCenter.UserSelectMode = 6;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "DesignerRbtn":
                                    DataCenter.UserSelectMode = 7;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;
                                case "HDRRbtn":
                                    DataCenter.UserSelectMode = 8;
                                    MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode).ToString();
                                    DataCenter.CurrentFileName = "Standard";
                                    break;                                    
                                default:
                                    // Mode 9 stands for every custom profile. The specific profile
                                    // is found below from the tag's number.
                                    DataCenter.UserSelectMode = 9;

                                    int customIndex = 0;
                                    // i walks the custom slots of StackButtonArray, from
                                    // StandardNumber to StandardNumber + CustomNumber - 1, while
                                    // customIndex counts 1, 2, 3 and so on. A tag whose text after
                                    // its first 'n' is "2" matches on the second pass, where i is
                                    // StandardNumber + 1. That text must parse as an integer, or
                                    // Convert.ToInt32 throws.
                                    for (int i = DataCenter.StandardNumber; i < DataCenter.StandardNumber + DataCenter.CustomNumber; i++)
                                    {
                                        customIndex++;
                                        string tagName = rb.Tag.ToString();
                                        int numberPosition = tagName.IndexOf("n");
                                        if (Convert.ToInt32(tagName.Substring(numberPosition + 1)) == customIndex)
                                        {
                                            // rightShiftTimes counts how far the chosen button
                                            // sits past the tenth position. With StandardNumber 9,
                                            // customIndex 3 gives 12, so rightShiftTimes is 2;
                                            // customIndex 1 gives 10, so it is 0.
                                            if ((DataCenter.StandardNumber + customIndex) > 10)
                                            {
                                                DataCenter.rightShiftTimes = DataCenter.StandardNumber + customIndex - 10;
                                            }
                                            else
                                            {
                                                DataCenter.rightShiftTimes = 0;
                                            }

                                            // Looks up the page for this custom slot's device name
                                            // in the OSD main page's view model. A null result
                                            // leaves the shown page as it is.
                                            UserControl getCtrl = DataCenter.UC_MainPage_OSD.viewModel.GetTabContent(StackButtonArray[i].sMainDevice, null);
                                                   
                                            // Marks only tab customIndex as selected and clears
                                            // the rest, starting from index 1, so tab 0 keeps
                                            // whatever selection it had.
                                            for (int t = 1; t < DataCenter.UC_MainPage_OSD.viewModel.TabCollection.Count; t++)
                                            {
                                                if (t == customIndex)
                                                {
                                                    DataCenter.UC_MainPage_OSD.viewModel.TabCollection[t].TabSelected = true;
                                                }
                                                else
                                                {
                                                    DataCenter.UC_MainPage_OSD.viewModel.TabCollection[t].TabSelected = false;
                                                }
                                            }

                                            // The device name is carried to ChangeMode and stored
                                            // as CurrentFileName, so later steps know which custom
                                            // profile is active.
                                            Deviceid = StackButtonArray[i].sMainDevice;

                                            DataCenter.CurrentFileName = Deviceid;

                                            // Swaps the OSD content: unselect the current first
                                            // child, clear, add the new page and select it, then
                                            // label it with the device name. Any exception in
                                            // these steps is caught and dropped, and the loop
                                            // carries on.
                                            if (getCtrl != null)
                                            {
                                                try
                                                {
                                                    ((ITabPage)DataCenter.UC_MainPage_OSD.TabContent.Children[0]).Unselect();
                                                    DataCenter.UC_MainPage_OSD.TabContent.Children.Clear();
                                                    DataCenter.UC_MainPage_OSD.TabContent.Children.Add(getCtrl);
                                                    ((ITabPage)getCtrl).Select();
                                                    MenuButton_Selected_Sign.Text = StackButtonArray[i].sMainDevice;
                                                }
                                                catch
                                                {

                                                }
                                            }

                                        }
                                    }
                                    // Shown only after a custom profile is chosen, undoing the
                                    // hide above.
                                    Btn_ModeDelete.Visibility = Visibility.Visible;
                                    break;
                            }


                            // Only modes below StandardNumber send the standard-mode command. The
                            // mode number is written as ASCII digits after the first three bytes
                            // of the shared array, and the array is resized in place. Mode 4, for
                            // example, becomes the single byte for "4", making the array 4 bytes
                            // long with that byte at index 3.
                            if (DataCenter.UserSelectMode < DataCenter.StandardNumber)
                            {
                                JSON_Bytes = Encoding.ASCII.GetBytes(DataCenter.UserSelectMode.ToString());
                                Array.Resize(ref DataCenter.CMD_Gaming_Standard_Mode, 3 + JSON_Bytes.Length);
                                Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Gaming_Standard_Mode, 3, JSON_Bytes.Length);
                                // Sends the built command to the component identified by
                                // DataCenter.ComponentID.
                                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Gaming_Standard_Mode);
                                
                            }                                   

                            if (OnApplySetting != null)
                            {
                                // Listeners are told to apply settings before the mode itself
                                // changes.
                                OnApplySetting(null, null);
                            }


                            // RemoveEvent runs before settingStatus becomes Running. Running then
                            // covers ChangeMode, UpdateUI_Mode and Init_Data, and is set back to
                            // Idle once they finish.
                            RemoveEvent();

                            settingStatus = SettingStatus.Running;


                            ChangeMode(DataCenter.UserSelectMode, Deviceid);
                            // A user's pick records the profile it switched to, which a linked
                            // application's way back returns to. A switch started from an app link
                            // records nothing; the flag is consumed here, so only one switch is
                            // treated that way.
                            if (DataCenter.IsApplink_Status == false)
                            {
                                monitorCtrlUnit.SetPreProfileFileName(viewModel.CurProfile);
                            }
                            else
                            {

                                DataCenter.IsApplink_Status = false;
                            }
                            // Init_Data runs after ChangeMode because it reloads CurProfile from
                            // the DataContext and fills the controls from it.
                            UpdateUI_Mode();
                            Init_Data();
                            settingStatus = SettingStatus.Idle;



                            if (DataCenter.IsAdaptiveSyncSupport == true)
                            {
                                // Pushes the new profile's adaptive-sync value to the monitor at
                                // the currently selected index, only on monitors that support it.
                                monitorUnit.SettingChanged(CommandType.AdaptiveSync, viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                            }


                            // The tag is stored only after the mode is fully applied. A later
                            // click on the same button then fails the gate at the top and does
                            // nothing.
                            DataCenter.OldMainMenuSelected = rb.Tag.ToString();

                            // The MAG271CX model and monitors with the FW17 OSD behavior get
                            // UpdateProfile followed by ChangeProfile. All others get SetMode
                            // followed by UpdateProfile.
                            if (viewModel.GetCurentModel() == MonitorControlLibrary.MonitorFactory.ModelType.MAG271CX)
                            {
                                viewModel.UpdateProfile();
                                ChangeProfile();
                            }
                            else if (viewModel.EnableOSDBehavior_FW17() == true)
                            {
                                viewModel.UpdateProfile();
                                ChangeProfile();
                            }
                            else
                            {
                                viewModel.SetMode();
                                viewModel.UpdateProfile();
                            }


                        }
                    }
                    else
                    {

                        // In this branch the page is found by the profile's FileName rather than
                        // by a stack button slot.
                        GamingMonitor.TabPage.Profile.ProfileInfo info = sender as GamingMonitor.TabPage.Profile.ProfileInfo;

                        try
                        {


                            // If a page exists for the file name, it replaces the current OSD
                            // content in the same unselect, clear, add, select order, and both the
                            // label and CurrentFileName take the file name.
                            UserControl getCtrl = DataCenter.UC_MainPage_OSD.viewModel.GetTabContent(info.FileName, null);
                            if (getCtrl != null)
                            {
                                ((ITabPage)DataCenter.UC_MainPage_OSD.TabContent.Children[0]).Unselect();
                                DataCenter.UC_MainPage_OSD.TabContent.Children.Clear();
                                DataCenter.UC_MainPage_OSD.TabContent.Children.Add(getCtrl);
                                ((ITabPage)getCtrl).Select();
                                MenuButton_Selected_Sign.Text = info.FileName;
                                DataCenter.CurrentFileName = info.FileName;
                            }


                            if (OnApplySetting != null)
                            {
                                OnApplySetting(null, null);
                            }

                            RemoveEvent();
                            settingStatus = SettingStatus.Running;
                            // ChangeMode is called without a device name, and UserSelectMode keeps
                            // its previous value. Init_Data is not run here; the two toggles are
                            // set directly below instead.
                            ChangeMode(DataCenter.UserSelectMode);
                            UpdateUI_Mode();
                            settingStatus = SettingStatus.Idle;


                            // Uses the non-short-circuit '&', so both sides are evaluated; the
                            // toggle is checked only when the timer is enabled and its value is
                            // nonzero.
                            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1 & viewModel.CurProfile.Gaming.GameTimer.CmdValue != 0)
                            {
                                alarm_clock_start_toggle.IsChecked = true;
                            }
                            else
                            {
                                alarm_clock_start_toggle.IsChecked = false;
                            }

                            if (viewModel.CurProfile.Gaming.Crosshair.CmdValue == 0)
                            {
                                assistance_start_toggle.IsChecked = false;
                            }
                            else
                            {
                                // A nonzero crosshair style forces CrosshairEnable to 1 in the
                                // profile and checks the toggle. A zero style unchecks the toggle
                                // and leaves CrosshairEnable as stored.
                                viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue = 1;
                                assistance_start_toggle.IsChecked = true;
                            }

                            // Records the tag so a repeat click is ignored, then finishes with the
                            // same model-dependent profile calls as the radio-button branch.
                            DataCenter.OldMainMenuSelected = rb.Tag.ToString();
                            if (viewModel.GetCurentModel() == MonitorControlLibrary.MonitorFactory.ModelType.MAG271CX)
                            {
                                viewModel.UpdateProfile();
                                ChangeProfile();
                            }
                            else if (viewModel.EnableOSDBehavior_FW17() == true)
                            {
                                viewModel.UpdateProfile();
                                ChangeProfile();
                            }
                            else
                            {
                                viewModel.SetMode();
                                viewModel.UpdateProfile();
                            }

                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    return;
                }
            }
            // Runs only for clicks that passed the gate. The left-select arrow is shown when
            // SYNCZone's left margin lies beyond 238 either way; otherwise its visibility is left
            // as it was.
            if (DataCenter.UC_MainPage.SYNCZone.Margin.Left > 238 || DataCenter.UC_MainPage.SYNCZone.Margin.Left < -238)
            {
                this.bt_MainMenu_Left_Select.Visibility = Visibility.Visible;
            }

            // Reselects the gaming monitor for the current index, mapped through the coordinator's
            // reverse device dictionary.
            devCoordinator.SelectGamingMonitor(devCoordinator.GetRevMonitorDeviceDictionary(DataCenter.PelravelCurrentSelectedIndex));
        }

        /// <summary>
        /// Makes the page's controls match the current profile. Several steps also write a default
        /// back into the profile when a stored value is out of range.
        /// </summary>
        private void Init_Data()
        {

            // DataContext must be a PageCtrlViewModel, or this cast throws. Its CurProfile becomes
            // the view model's profile for all steps below.
            GamingMonitor.TabPage.Control.PageCtrlViewModel TabPageCtrlViewModel = (GamingMonitor.TabPage.Control.PageCtrlViewModel)this.DataContext;
            viewModel.CurProfile = TabPageCtrlViewModel.CurProfile;


            //Initial Profile for Current Mode
            if (viewModel.CurProfile.Perfessional.HDCR.CmdValue == 1)
            {
                // This pattern repeats for each on/off setting below. A value of 1 checks the
                // toggle and 0 unchecks it, enabling it at the same time, but only when its state
                // differs. Any other value leaves the toggle untouched.
                if (hdcr_value.IsChecked.Value == false)
                {
                    hdcr_value.IsEnabled = true;
                    hdcr_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Perfessional.HDCR.CmdValue == 0)
            {
                if (hdcr_value.IsChecked.Value == true)
                {
                    hdcr_value.IsEnabled = true;
                    hdcr_value.IsChecked = false;
                }
            }

            if (viewModel.CurProfile.Perfessional.EyeCare.CmdValue == 1)
            {
                if (eye_saver_value.IsChecked.Value == false)
                {
                    eye_saver_value.IsEnabled = true;
                    eye_saver_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Perfessional.EyeCare.CmdValue == 0)
            {
                if (eye_saver_value.IsChecked.Value == true)
                {
                    eye_saver_value.IsEnabled = true;
                    eye_saver_value.IsChecked = false;
                }
            }

            if (DataCenter.IsAdaptiveSyncSupport == true)
            {
                if (viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue == 1)
                {
                    if (adaptive_sync_value.IsChecked.Value == false)
                    {
                        adaptive_sync_value.IsEnabled = true;
                        adaptive_sync_value.IsChecked = true;
                    }
                }
                else if (viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue == 0)
                {
                    if (adaptive_sync_value.IsChecked.Value == true)
                    {
                        adaptive_sync_value.IsEnabled = true;
                        adaptive_sync_value.IsChecked = false;
                    }
                }
            }
            else
            {
                // On monitors without adaptive sync the toggle is only unchecked; its IsEnabled
                // state is left as it was.
                adaptive_sync_value.IsChecked = false;
            }

            if (viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 1)
            {
                if (refresh_rate_value.IsChecked.Value == false)
                {
                    refresh_rate_value.IsEnabled = true;
                    refresh_rate_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Gaming.FPSCounter.CmdValue == 0)
            {
                if (refresh_rate_value.IsChecked.Value == true)
                {
                    refresh_rate_value.IsEnabled = true;
                    refresh_rate_value.IsChecked = false;
                }
            }


            if (DataCenter.IsLatencyFreeSupport == true)
            {
                if (viewModel.CurProfile.Gaming.LatencyFree.CmdValue == 1)
                {
                    if (zero_latency_value.IsChecked.Value == false)
                    {
                        zero_latency_value.IsEnabled = true;
                        zero_latency_value.IsChecked = true;
                    }
                }
                else if (viewModel.CurProfile.Gaming.LatencyFree.CmdValue == 0)
                {
                    if (zero_latency_value.IsChecked.Value == true)
                    {
                        zero_latency_value.IsEnabled = true;
                        zero_latency_value.IsChecked = false;
                    }
                }
            }
            else
            {
                // Without latency-free support the toggle is both unchecked and disabled, unlike
                // the adaptive-sync case.
                zero_latency_value.IsChecked = false;
                zero_latency_value.IsEnabled = false;
            }


            if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 1)
            {
                if (anti_motion_blur_value.IsChecked.Value == false)
                {
                    anti_motion_blur_value.IsEnabled = true;
                    anti_motion_blur_value.IsChecked = true;
                }
            }
            else if (viewModel.CurProfile.Perfessional.ImageAntiBlur.CmdValue == 0)
            {
                if (anti_motion_blur_value.IsChecked.Value == true)
                {
                    anti_motion_blur_value.IsEnabled = true;
                    anti_motion_blur_value.IsChecked = false;
                }
            }

            // Maps 0 to 3 to Cool, Normal, Warm and Customization. Any other value shows Normal
            // and writes 1 back so the profile matches the label.
            switch (viewModel.CurProfile.Image.ColorTemperauter.CmdValue)
            {
                case 0:
                    viewModel.ColorTemperatureName = (string)this.FindResource("T_OSD_Cool");
                    break;
                case 1:
                    viewModel.ColorTemperatureName = (string)this.FindResource("T_OSD_Normal");
                    break;
                case 2:
                    viewModel.ColorTemperatureName = (string)this.FindResource("T_OSD_Warm");
                    break;
                case 3:
                    viewModel.ColorTemperatureName = (string)this.FindResource("T_OSD_Customization");
                    break;
                default:
                    viewModel.ColorTemperatureName = (string)this.FindResource("T_OSD_Normal");
                    viewModel.CurProfile.Image.ColorTemperauter.CmdValue = 1;
                    break;
            }

            // Maps 0 to 2 to Normal, Fast and Fastest. Any other value shows the Normal text and
            // writes 1 back into the profile.
            switch (viewModel.CurProfile.Gaming.ResponseTime.CmdValue)
            {
                case 0:
                    viewModel.ResponseTimeName = (string)this.FindResource("T_OSD_Normal");
                    break;
                case 1:
                    viewModel.ResponseTimeName = (string)this.FindResource("T_OSD_Fast");
                    break;
                case 2:
                    viewModel.ResponseTimeName = (string)this.FindResource("T_OSD_Fastest");
                    break;
                default:
                    viewModel.ResponseTimeName = (string)this.FindResource("T_OSD_Normal");
                    viewModel.CurProfile.Gaming.ResponseTime.CmdValue = 1;
                    break;
            }

            // The lists are rebuilt before indexing. A stored index at or past the list's count is
            // reset to 0; with 3 entries and a value of 5, the first entry is shown. Any exception
            // while indexing is caught, and ScreenSizeName keeps its old text.
            viewModel.UpdateUI_ScreenSize();
            try
            {
                // Monitors that support the screen-size command take names from ScreenSizeList;
                // others use AspectRatioList with the same index.
                if (DataCenter.IsScreenSizeCmdSupport == true)
                {
                    if (viewModel.CurProfile.Image.ScreenSize.CmdValue >= viewModel.ScreenSizeList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    viewModel.ScreenSizeName = viewModel.ScreenSizeList[viewModel.CurProfile.Image.ScreenSize.CmdValue];
                }
                else
                {
                    if (viewModel.CurProfile.Image.ScreenSize.CmdValue >= viewModel.AspectRatioList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    viewModel.ScreenSizeName = viewModel.AspectRatioList[viewModel.CurProfile.Image.ScreenSize.CmdValue];
                }
            }
            catch
            {

            }

            // Values 0 to 4 pick a label. Any other value leaves NightVisionName as it was and
            // does not change the profile.
            switch (viewModel.CurProfile.Gaming.Nightvision.CmdValue)
            {
                case 0:
                    viewModel.NightVisionName = (string)this.FindResource("T_OSD_OFF");
                    break;
                case 1:
                    viewModel.NightVisionName = (string)this.FindResource("T_OSD_Normal");
                    break;
                case 2:
                    viewModel.NightVisionName = (string)this.FindResource("T_OSD_Strong");
                    break;
                case 3:
                    viewModel.NightVisionName = (string)this.FindResource("T_OSD_Strongest");
                    break;
                case 4:
                    viewModel.NightVisionName = (string)this.FindResource("T_OSD_AI");
                    break;
            }

            // Maps 0 to 4 to Off, Weak, Medium, Strong and Strongest. Any other value shows Off
            // and writes 1 back into the profile.
            switch (viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue)
            {
                case 0:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_OFF");
                    break;
                case 1:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_Weak");
                    break;
                case 2:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_Medium");
                    break;
                case 3:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_Strong");
                    break;
                case 4:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_Strongest");
                    break;
                default:
                    viewModel.ImageEnhancementName = (string)this.FindResource("T_OSD_OFF");
                    viewModel.CurProfile.Perfessional.ContrastEnhance.CmdValue = 1;
                    break;
            }


            // Timer slots 1 to 4 supply their stored minute and second. Any other index shows
            // 00:00; 5 minutes and 7 seconds format as "05:07".
            int sMinute = 0, sSecond = 0;
            switch (viewModel.CurProfile.Gaming.GameTimerSelectedIndex)
            {
                case 1:
                    sMinute = viewModel.CurProfile.Gaming.GameMinTime1;
                    sSecond = viewModel.CurProfile.Gaming.GameSecTime1;
                    break;
                case 2:
                    sMinute = viewModel.CurProfile.Gaming.GameMinTime2;
                    sSecond = viewModel.CurProfile.Gaming.GameSecTime2;
                    break;
                case 3:
                    sMinute = viewModel.CurProfile.Gaming.GameMinTime3;
                    sSecond = viewModel.CurProfile.Gaming.GameSecTime3;
                    break;
                case 4:
                    sMinute = viewModel.CurProfile.Gaming.GameMinTime4;
                    sSecond = viewModel.CurProfile.Gaming.GameSecTime4;
                    break;
            }

            viewModel.AlarmClock_Value = string.Format("{0:00}:{1:00}", sMinute, sSecond);

            // This first setting is overwritten at the later check, which also needs a nonzero
            // timer value. The final toggle state comes from that later test.
            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1)
            {
                alarm_clock_start_toggle.IsChecked = true;
            }
            else
            {
                alarm_clock_start_toggle.IsChecked = false;
            }

            // Styles 1 to 6 pick the red crosshair images and 7 to 12 the white ones, so value 8
            // shows white_2. Any other value shows red_1 and writes 1 back.
            switch (viewModel.CurProfile.Gaming.Crosshair.CmdValue)
            {
                case 1:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_1");
                    break;
                case 2:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_2");
                    break;
                case 3:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_3");
                    break;
                case 4:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_4");
                    break;
                case 5:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_5");
                    break;
                case 6:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_6");
                    break;

                case 7:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_1");
                    break;
                case 8:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_2");
                    break;
                case 9:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_3");
                    break;
                case 10:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_4");
                    break;
                case 11:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_5");
                    break;
                case 12:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_white_6");
                    break;

                default:
                    assistance_img.Source = (ImageSource)this.FindResource("PNG_GMOSD_img_main_assistance_red_1");
                    viewModel.CurProfile.Gaming.Crosshair.CmdValue = 1;
                    break;
            }

            // The crosshair toggle follows CrosshairEnable alone, whatever style value is stored.
            if (viewModel.CurProfile.Gaming.CrosshairEnable.CmdValue == 1)
            {
                assistance_start_toggle.IsChecked = true;
            }
            else
            {
                assistance_start_toggle.IsChecked = false;
            }

            if (viewModel.CurProfile.Gaming.GameTimerEnabled == 1 & viewModel.CurProfile.Gaming.GameTimer.CmdValue != 0)
            {
                alarm_clock_start_toggle.IsChecked = true;
            }
            else
            {
                alarm_clock_start_toggle.IsChecked = false;
            }


            // Each of the four hotkey directions shows its white image when its value is 0 and its
            // red image otherwise. Exactly one image of each pair is visible.
            if (viewModel.CurProfile.Global.FiveWayHotkeyUp.CmdValue == 0)
            {
                image_MainPage_Up_White.Visibility = Visibility.Visible;
                image_MainPage_Up_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Up_White.Visibility = Visibility.Hidden;
                image_MainPage_Up_Red.Visibility = Visibility.Visible;
            }

            if (viewModel.CurProfile.Global.FiveWayHotkeyLeft.CmdValue == 0)
            {
                image_MainPage_Left_White.Visibility = Visibility.Visible;
                image_MainPage_Left_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Left_White.Visibility = Visibility.Hidden;
                image_MainPage_Left_Red.Visibility = Visibility.Visible;
            }

            if (viewModel.CurProfile.Global.FiveWayHotkeyDown.CmdValue == 0)
            {
                image_MainPage_Down_White.Visibility = Visibility.Visible;
                image_MainPage_Down_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Down_White.Visibility = Visibility.Hidden;
                image_MainPage_Down_Red.Visibility = Visibility.Visible;
            }

            if (viewModel.CurProfile.Global.FiveWayHotkeyRight.CmdValue == 0)
            {
                image_MainPage_Right_White.Visibility = Visibility.Visible;
                image_MainPage_Right_Red.Visibility = Visibility.Hidden;
            }
            else
            {
                image_MainPage_Right_White.Visibility = Visibility.Hidden;
                image_MainPage_Right_Red.Visibility = Visibility.Visible;
            }

            // Steps 0 to 5 map to 100, 80, 60, 40, 20 and 10. Any other value leaves
            // TransparencyValue as it was.
            switch (viewModel.CurProfile.Global.Transparency.CmdValue)
            {
                case 0:
                    viewModel.TransparencyValue = 100;
                    break;
                case 1:
                    viewModel.TransparencyValue = 80;
                    break;
                case 2:
                    viewModel.TransparencyValue = 60;
                    break;
                case 3:
                    viewModel.TransparencyValue = 40;
                    break;
                case 4:
                    viewModel.TransparencyValue = 20;
                    break;
                case 5:
                    viewModel.TransparencyValue = 10;
                    break;
            }

            // The OSD timeout is shown as the stored number in plain decimal text.
            viewModel.OSDTimeOut_Value = viewModel.CurProfile.Global.OSDTimerOut.CmdValue.ToString();

            // The app-link button appears only for custom mode 9 whose profile has more than one
            // linked app.
            if (viewModel.CurProfile.LinkAppList.Count > 1 && DataCenter.UserSelectMode == 9)
            {
                Btn_AppLink.Visibility = Visibility.Visible;
            }
            else
            {
                Btn_AppLink.Visibility = Visibility.Hidden;
            }

            // The app-link viewer is closed on every refresh, whatever the mode.
            ApplinkViewer.Visibility = System.Windows.Visibility.Hidden;

            LoadMacroKeyStatus();
        }


        /// <summary>
        /// Builds the registry key from the current model's name and maps the stored
        /// SelectedFunction text "0" to "12" to a label. A null or unrecognized value falls to
        /// default, which shows the same text as "0". Any exception is caught and dropped, leaving
        /// MacroKeyMessage unchanged.
        /// </summary>
        void LoadMacroKeyStatus()
        {
            try
            {
                string Model_ID = this.viewModel.GetCurentModel().ToString();

                string SelectedFunction = CRegistry.GetKeyValue("\\MicroKey\\" + Model_ID.ToString(), "SelectedFunction");

                switch (SelectedFunction)
                {
                    case "0":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroForeground_DC");
                        break;

                    case "1":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroSwitchSplitWindow");
                        break;

                    case "2":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroSplitAction");
                        break;

                    case "3":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroProfile");
                        break;

                    case "4":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroProfileSwitch");
                        break;

                    case "5":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroNightVision");
                        break;

                    case "6":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroCrosshair");
                        break;

                    case "7":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroBrightness");
                        break;

                    case "8":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroPIP");
                        break;

                    case "9":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroPBP");
                        break;

                    case "10":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroInputSource");
                        break;

                    case "11":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroAmbientLight");
                        break;

                    case "12":

                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroSmartProfile");
                        break;
                    default:
                        MacroKeyMessage.Text = (string)this.FindResource("T_OSD_MicroForeground_DC");
                        break;
                }
            }
            catch
            {

            }
        }
    }
}
