/*
 * Keeps the creator page's row of mode buttons and applies a mode when one of them is clicked.
 * ModifyButtonArray keeps three collections aligned by slot index: the button controls, their
 * names and their style strings. It either puts a new custom button just before the trailing add
 * button, or shifts later entries down over a deleted one. ChangeZone rebuilds the SYNCZone
 * container around the button canvas and sizes it from IconCount. stack_button_Click maps the
 * clicked button's tag to a mode number and profile type and sends standard modes to the client.
 * It then runs ChangeMode, UpdateUI_Mode and Init_Data in that order, and refreshes toggles and
 * the profile by monitor model. Its main work runs under ModeRbtnLock and is skipped when the tag
 * equals the last applied one in DataCenter.OldMainMenuSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


using System.Threading;
using System.Windows.Media.Animation;

using MonitorControlLibrary;

using System.ComponentModel;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;



using System.Security.Principal;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Resources;



using CS_CommonAPI;
using Newtonsoft.Json;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_MainPage_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_MainPage_Creator : UserControl, GamingMonitor.Interface.ITabPage
    {
        /// <summary>
        /// Edits the slot collections in place for Add or Delete; any other EditType value changes
        /// nothing. StackButtonArray, StackButtonNameArray and StringStyleArray are read by the
        /// same index, so each step writes all three for a slot. Add puts the new button at
        /// StandardNumber_Creator + CustomNumber_Creator - 1, so those counts must already include
        /// it.
        /// </summary>
        public void ModifyButtonArray(int EditType, string btnName, string btnStyle)
        {
            switch (EditType)
            {
                case (int)EditButton.Add:
                    // Starts at the last existing slot; the new custom button goes in that slot,
                    // StandardNumber_Creator + CustomNumber_Creator - 1, the add button after it, and every
                    // later name is blanked or appended so the name list covers the whole array.
                    for (int i = DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator - 1; i < this.StackButtonArray.Length; i++)
                    {
                        if (i == DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator - 1)
                        {
                            // Removes the old controls from the canvas, then clears two slots, the
                            // one being rebuilt and the next.
                            this.cv_SyncBTN_Window.Children.Remove(this.StackButtonArray[i]);
                            this.cv_SyncBTN_Window.Children.Remove(this.StackButtonArray[i + 1]);
                            // The controls are detached from the canvas before Array.Clear drops
                            // the references. Slot i + 1 is freed because the next pass puts the
                            // add button there, so the array needs at least one slot past i.
                            Array.Clear(this.StackButtonArray, i, 2);

                            StackButtonNameArray[i] = btnName;
                            StringStyleArray[i] = btnStyle;
                            // The control is built from the style and name just stored, so the
                            // collections and the control agree; its Name is then set to the style
                            // string.
                            this.StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                            this.StackButtonArray[i].Width = 192;
                            // Custom buttons send clicks to stack_button_Click, which identifies
                            // the pick from the RadioButton's Tag.
                            this.StackButtonArray[i].stack_button.Click += new RoutedEventHandler(stack_button_Click);
                            this.StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);
                            this.StackButtonArray[i].Name = this.StringStyleArray[i];
                            // Buttons sit on even grid columns, slot i at column i * 2; slot 10,
                            // for example, goes to column 20.
                            System.Windows.Controls.Grid.SetColumn(this.StackButtonArray[i], i * 2);
                            this.cv_SyncBTN_Window.Children.Add(this.StackButtonArray[i]);
                        }
                        if (i == DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator)
                        {
                            // The add button takes the slot right after the last custom one and
                            // uses AddModeRbtn as both name and style. Delete treats that name as
                            // an occupied slot when shifting.
                            StackButtonNameArray[i] = "AddModeRbtn";
                            StringStyleArray[i] = "AddModeRbtn";
                            this.StackButtonArray[i] = new UC_SyncBTN(StringStyleArray[i], StackButtonNameArray[i]);
                            this.StackButtonArray[i].Width = 192;
                            // Its click goes to Add_Mode_click, not stack_button_Click, so picking
                            // it does not switch modes through this file's handler.
                            this.StackButtonArray[i].stack_button.Click += new RoutedEventHandler(Add_Mode_click);
                            this.StackButtonArray[i].stack_button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(stack_button_PreviewMouseLeftButtonDown);
                            this.StackButtonArray[i].Name = this.StringStyleArray[i];
                            System.Windows.Controls.Grid.SetColumn(this.StackButtonArray[i], i * 2);
                            this.cv_SyncBTN_Window.Children.Add(this.StackButtonArray[i]);
                            // The add button is checked when the profile type's numeric value
                            // equals its slot index. With 9 standard and 2 custom buttons the add
                            // slot is 11, so only a type of value 11 checks it.
                            if ((int)viewModel.CurProfile.Type == i)
                            {
                                this.StackButtonArray[i].stack_button.IsChecked = true;
                            }
                        }
                        if (i > DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator)
                        {
                            // Past the add button the name list may be shorter than the button
                            // array. One empty name is appended per missing slot, so index reads
                            // up to StackButtonArray.Length, such as the Delete scan, stay in
                            // range.
                            if (i >= StackButtonNameArray.Count)
                            {
                                StackButtonNameArray.Add("");
                                continue;
                            }
                            StackButtonNameArray[i] = "";
                        }
                    }
                    break;

                case (int)EditButton.Delete:
                    // Scans for the first slot whose name equals btnName; if none matches, nothing
                    // is changed.
                    for (int i = 0; i < this.StackButtonArray.Length; i++)
                    {
                        if (StackButtonNameArray[i] == btnName)
                        {
                            // From the match onward, each slot takes the next slot's entry until
                            // the next name is empty. Example: slots 5 to 8 hold A, B, AddModeRbtn
                            // and an empty name, and A is deleted. Slot 5 gets B, slot 6 gets the
                            // add button, and at slot 7 the next name is empty, so slot 7 is
                            // blanked and the method returns.
                            for (int j = i; j < this.StackButtonArray.Length; j++)
                            {
                                if (j < StackButtonArray.Length - 1)
                                {
                                    if (StackButtonNameArray[j + 1] != "")
                                    {
                                        StackButtonNameArray[j] = StackButtonNameArray[j + 1];
                                        StringStyleArray[j] = StringStyleArray[j + 1];


                                        // Only the reference moves, so for a moment slots j and j
                                        // + 1 hold the same control; the RemoveAt further down
                                        // drops the trailing duplicate.
                                        this.StackButtonArray[j] = this.StackButtonArray[j + 1];
                                        this.StackButtonArray[j].ModifyTag();
                                        // After ModifyTag the moved entry's name is rebuilt as
                                        // sMainDevice, iStartIndex and iCount joined by |. It no
                                        // longer holds the name Add stored, and later btnName
                                        // matches are compared against this form.
                                        StackButtonNameArray[j] = StackButtonArray[j].sMainDevice + "|" + StackButtonArray[j].iStartIndex.ToString() + "|" + StackButtonArray[j].iCount.ToString();
                                    }
                                    else if (StackButtonNameArray[j + 1] == "")
                                    {
                                        // The last occupied slot is blanked, and the array is
                                        // rebuilt without element j and padded with null at the
                                        // end. StackButtonArray keeps its length while every later
                                        // element moves down one.
                                        StackButtonNameArray[j] = "";
                                        StringStyleArray[j] = "";

                                        var list = new List<UC_SyncBTN>(StackButtonArray);
                                        list.RemoveAt(j);
                                        list.Add(null);
                                        // A new array replaces StackButtonArray, so code still
                                        // holding the old array reference does not see the change.
                                        StackButtonArray = list.ToArray();
                                        return;
                                    }
                                }
                                else if (j == StackButtonArray.Length - 1)
                                {
                                    // At the final slot there is no next entry to read, so it is
                                    // cleared the same way and the method ends.
                                    StackButtonNameArray[j] = "";
                                    StringStyleArray[j] = "";
                                    var list = new List<UC_SyncBTN>(StackButtonArray);
                                    list.RemoveAt(j);
                                    list.Add(null);
                                    StackButtonArray = list.ToArray();
                                    return;
                                }
                            }
                            break;
                        }
                    }
                    break;
            }
        }

        public void ChangeZone(int iShow, UC_SyncBTN[] NewButtonArray)
        {
            // The zone is emptied and given back only the button canvas, so any other child it
            // held is dropped.
            SYNCZone.Children.Clear();
            SYNCZone.Children.Add(this.cv_SyncBTN_Window);
            // The width fits IconCount + 1 buttons at 210 plus the menu gap each, minus one. For
            // example, IconCount 9 and a gap of 10 give 10 * 220 - 1 = 2199.
            SYNCZone.Width = (IconCount + 1) * (210 + DataCenter.MainMenuGapWidth) - 1;
            // The left margin returns to zero and the top margin is kept. stack_button_Click later
            // compares this left margin against 238 either way.
            SYNCZone.Margin = new Thickness(0, SYNCZone.Margin.Top, 0, 0);
        }

        private void stack_button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// CheckHDR runs before the lock; the mode switch runs under ModeRbtnLock; the zone check
        /// and monitor selection run after the lock is released. cDevice_Name stays Standard unless
        /// a custom slot matches.
        /// </summary>
        public void stack_button_Click(object sender, RoutedEventArgs e)
        {
            CheckHDR();
            string cDevice_Name = "Standard";
            lock (ModeRbtnLock)
            {
                RadioButton rb = sender as RadioButton;
                // A click on the tag already applied returns at once and also skips the steps
                // after the lock. DataCenter.OldMainMenuSelected is updated only near the end of a
                // full switch.
                if (DataCenter.OldMainMenuSelected == rb.Tag.ToString())
                {
                    return;
                }
                if (rb != null)
                {
                    if (DataCenter.OldMainMenuSelected != rb.Tag.ToString() || DataCenter.EnableTrueColor || DataCenter.IsCustomizedProfileDeleted_Creator || DataCenter.IsChangeSelectedMonitorModel_Creator)
                    {
                        // The three flags are reset here, so they do not carry over to the next
                        // click.
                        DataCenter.EnableTrueColor = false;
                        DataCenter.IsCustomizedProfileDeleted_Creator = false;
                        DataCenter.IsChangeSelectedMonitorModel_Creator = false;

                        // Clients are told of the profile change, and the monitor check is
                        // disabled, before any setting is changed.
                        viewModel.SendStatusMessageToClient(GamingMonitor.Monitor.Remote.Unit.RemoteStatus.Check, GamingMonitor.Monitor.Remote.Package.ConnectType.ServerProfileChanged, CommandType.Standard_Mode, "");
                        if (OnCheckMonitor != null)
                        {
                            Console.WriteLine("OnCheck Disable");
                            OnCheckMonitor(DataCenter.CheckMonitorStatus.DisableOnCheck, null);
                        }
                        // monitorUnit is fetched again on each pass and used for the adaptive sync
                        // call below.
                        monitorUnit = MonitorUnit.GetInstance();
                        // Hidden for every mode and made visible again only in the default case,
                        // so the delete button shows only after a custom mode is picked.
                        Btn_ModeDelete.Visibility = Visibility.Hidden;
                        switch (rb.Tag.ToString())
                        {
                            // Each standard tag sets a fixed mode number from 0 to 8, a profile
                            // ModeType, the label text and the Standard file name. For example,
                            // SRGBRbtn gives mode 3 with ModeType.RTS.
                            case "UserRbtn":
                                DataCenter.UserSelectMode_Creator = 0;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.User;
                                // Only this case takes its label from the MainMenuItem enum, so
                                // mode 0 shows that enum member's name.
                                MenuButton_Selected_Sign.Text = ((MainMenuItem)DataCenter.UserSelectMode_Creator).ToString();
                                DataCenter.CurrentFileName_Creator = "Standard";
                                break;
                            case "AdobeRGBRbtn":
                                DataCenter.UserSelectMode_Creator = 1;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.FPS;
                                MenuButton_Selected_Sign.Text = "Adobe RGB";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "Displayp3Rbtn":
                                DataCenter.UserSelectMode_Creator = 2;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.Racing;
                                MenuButton_Selected_Sign.Text = "Display P3";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "SRGBRbtn":
                                DataCenter.UserSelectMode_Creator = 3;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.RTS;
                                MenuButton_Selected_Sign.Text = "sRGB";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "MovieRbtn":
                                DataCenter.UserSelectMode_Creator = 4;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.RPG;
                                // Movie alone sends an extra fixed command here, ahead of the
                                // general mode command sent after the switch.
                                C_Client.SendData(DataCenter.ComponentID, new byte[] { 0x47, 0x48, 0x02, 0x01, 0x04 });
                                MenuButton_Selected_Sign.Text = "Movie";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "OfficeRbtn":
                                DataCenter.UserSelectMode_Creator = 5;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.Reader;
                                MenuButton_Selected_Sign.Text = "Office";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "BlackWhiteRbtn":
                                DataCenter.UserSelectMode_Creator = 6;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.Cinema;
                                MenuButton_Selected_Sign.Text = "Black-White";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "DICOMRbtn":
                                DataCenter.UserSelectMode_Creator = 7;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.Designer;
                                MenuButton_Selected_Sign.Text = "DICOM";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            case "AntiBlueRbtn":
                                DataCenter.UserSelectMode_Creator = 8;
                                viewModel.CurProfile.Type = GamingMonitor.TabPage.PageFactory.ModeType.HDR;
                                MenuButton_Selected_Sign.Text = "Anti-Blue";
                                DataCenter.CurrentFileName_Creator = "Standard";
                                
                                break;
                            default:
                                // Any other tag is a custom mode with mode number 9. The loop
                                // walks the custom slots, i counting them from 1 and j giving
                                // their array index StandardNumber_Creator + i - 1.
                                DataCenter.UserSelectMode_Creator = 9;
                                for (int i = 1, j = DataCenter.StandardNumber_Creator; j < DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator; j++, i++)
                                {
                                    string str = rb.Tag.ToString();
                                    int index = str.IndexOf("n");
                                    // The digits after the tag's first n name the custom slot. A
                                    // tag whose only n is followed by 2 matches i = 2, so j =
                                    // StandardNumber_Creator + 1.
                                    int n = Convert.ToInt32(str.Substring(index + 1));
                                    if (n == i)
                                    {
                                        // rightShiftTimes counts slots past the tenth. With 9
                                        // standard buttons, custom slot 3 gives 12 - 10 = 2, while
                                        // slot 1 gives 10 and so 0.
                                        if (DataCenter.StandardNumber_Creator + i > 10)
                                        {
                                            DataCenter.rightShiftTimes = (DataCenter.StandardNumber_Creator + i) - 10;
                                        }
                                        else
                                        {
                                            DataCenter.rightShiftTimes = 0;
                                        }
                                        System.Windows.Controls.UserControl selectPage = DataCenter.UC_MainPage_OSD_Creator.viewModel.GetTabContent(StackButtonArray[j].sMainDevice);

                                        // Tab i is marked selected and every other tab from index
                                        // 1 up is cleared; index 0 is not touched.
                                        for (int k = 1; k < DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection.Count; k++)
                                        {
                                            if (k == i)
                                            {
                                                DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[i].TabSelected = true;
                                            }
                                            else
                                            {
                                                DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[k].TabSelected = false;
                                            }
                                        }

                                        cDevice_Name = StackButtonArray[j].sMainDevice;
                                        DataCenter.CurrentFileName_Creator = cDevice_Name;
                                        // The page is swapped only when a tab page exists for the
                                        // device. Errors in the swap are swallowed, and the label
                                        // is then left unchanged.
                                        if (selectPage != null)
                                        {
                                            try
                                            {
                                                (DataCenter.UC_MainPage_OSD_Creator.TabContent.Children[0] as GamingMonitor.Interface.ITabPage).Unselect();
                                                DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Clear();
                                                DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Add(selectPage);
                                                (selectPage as GamingMonitor.Interface.ITabPage).Select();
                                                MenuButton_Selected_Sign.Text = StackButtonArray[j].sMainDevice;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                Btn_ModeDelete.Visibility = Visibility.Visible;
                                break;
                        }
                        // Only standard modes send the mode command: the mode number as ASCII
                        // decimal text goes after the first three bytes of
                        // CMD_Creator_Standard_Mode, which Array.Resize keeps. Mode 3 becomes one
                        // byte and a 4-byte command. Custom picks use mode 9, so they send it only
                        // when StandardNumber_Creator is above 9.
                        if (DataCenter.UserSelectMode_Creator < DataCenter.StandardNumber_Creator)
                        {
                            JSON_Bytes = (new ASCIIEncoding()).GetBytes((DataCenter.UserSelectMode_Creator).ToString());
                            Array.Resize(ref DataCenter.CMD_Creator_Standard_Mode, 3 + JSON_Bytes.Length);
                            Array.Copy(JSON_Bytes, 0, DataCenter.CMD_Creator_Standard_Mode, 3, JSON_Bytes.Length);
                            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Creator_Standard_Mode);
                        }

                        // Listeners are told to apply settings before ChangeMode runs.
                        if (OnApplySetting != null)
                        {
                            OnApplySetting(null, null);
                        }

                        // RemoveEvent comes first, and settingStatus stays Running from ChangeMode
                        // through Init_Data, then returns to Idle. ChangeMode gets either the
                        // custom device name or Standard.
                        RemoveEvent();
                        settingStatus = SettingStatus.Running;
                        ChangeMode(DataCenter.UserSelectMode_Creator, cDevice_Name);
                        // A user's pick records the profile it switched to, which a linked
                        // application's way back returns to. An app-link switch records nothing,
                        // so it is skipped once and the flag reset.
                        if (!DataCenter.IsApplink_Status_Creator)
                        {
                            monitorCtrlUnit.SetPreProfileFileName_Creator(viewModel.CurProfile);
                        }
                        else
                        {
                            DataCenter.IsApplink_Status_Creator = false;
                        }

                        UpdateUI_Mode();

                        Init_Data();
                        settingStatus = SettingStatus.Idle;

                        // Adaptive sync is sent again from the new profile for the monitor at
                        // DataCenter.PelravelCurrentSelectedIndex, only when the model supports
                        // it.
                        if (DataCenter.IsAdaptiveSyncSupport_Creator)
                        {
                            monitorUnit.SettingChanged(CommandType.AdaptiveSync_Mode, viewModel.CurProfile.Gaming.AdaptiveSync.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                        }

                        // The timer toggle is on only when the timer is enabled (1) and its value
                        // is nonzero; a zero value keeps it off even when enabled.
                        if ((viewModel.CurProfile.Gaming.GameTimerEnabled == 1) & (viewModel.CurProfile.Gaming.GameTimer.CmdValue != 0))
                        {
                            alarm_clock_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            alarm_clock_start_toggle.IsChecked = false;
                        }
           


                        // In this branch only the value 1 turns the assistance toggle on.
                        if (viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 1)
                        {
                            assistance_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            assistance_start_toggle.IsChecked = false;
                        }
                        // The tag is recorded only after the mode is applied, so if an earlier
                        // step throws, a later click with the same tag is not cut short at the
                        // start.
                        DataCenter.OldMainMenuSelected = rb.Tag.ToString();

                        MonitorControlLibrary.MonitorFactory.ModelType cDeviceModel = viewModel.GetCurentModel();
                        // GP27UCP, and models for which EnableOSDBehavior_FW17 returns true,
                        // refresh the profile and then call ChangeProfile. Other models call
                        // SetMode first and skip ChangeProfile.
                        if (cDeviceModel == MonitorFactory.ModelType.GP27UCP)
                        {
                            viewModel.UpdateProfile();
                            ChangeProfile();
                        }
                        else
                        {
                            if (viewModel.EnableOSDBehavior_FW17())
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
                }
                else
                {
                    // A sender that is not a RadioButton is used as a ProfileInfo. Its FileName
                    // picks the tab page, the label and the pre-profile record, and ChangeMode
                    // runs with the current mode number and no device name.
                    GamingMonitor.TabPage.Profile.ProfileInfo profileInfo = sender as GamingMonitor.TabPage.Profile.ProfileInfo;
                    // The whole branch sits in one try with an empty catch, so a failure silently
                    // stops everything after it, including the OldMainMenuSelected update.
                    try
                    {
                        System.Windows.Controls.UserControl selectPage = DataCenter.UC_MainPage_OSD_Creator.viewModel.GetTabContent(profileInfo.FileName);
                        if (selectPage != null)
                        {
                            (DataCenter.UC_MainPage_OSD_Creator.TabContent.Children[0] as GamingMonitor.Interface.ITabPage).Unselect();
                            DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Clear();
                            DataCenter.UC_MainPage_OSD_Creator.TabContent.Children.Add(selectPage);
                            (selectPage as GamingMonitor.Interface.ITabPage).Select();
                            MenuButton_Selected_Sign.Text = profileInfo.FileName;

                            // Here the pre-profile is set on the OSD page's view model by file
                            // name, and only when a page was found.
                            DataCenter.UC_MainPage_OSD_Creator.viewModel.SetPreProfile(profileInfo.FileName);

                        }

                        if (OnApplySetting != null)
                        {
                            OnApplySetting(null, null);
                        }

                        RemoveEvent();
                        settingStatus = SettingStatus.Running;
                        ChangeMode(DataCenter.UserSelectMode_Creator);
                        // This branch calls no Init_Data after UpdateUI_Mode.
                        UpdateUI_Mode();
                        settingStatus = SettingStatus.Idle;

                        if ((viewModel.CurProfile.Gaming.GameTimerEnabled == 1) & (viewModel.CurProfile.Gaming.GameTimer.CmdValue != 0))
                        {
                            alarm_clock_start_toggle.IsChecked = true;
                        }
                        else
                        {
                            alarm_clock_start_toggle.IsChecked = false;
                        }
                       

                        // Here any nonzero value turns assistance on, while the RadioButton branch
                        // requires exactly 1.
                        if (viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 0)
                        {
                            assistance_start_toggle.IsChecked = false;
                        }
                        else
                        {
                            assistance_start_toggle.IsChecked = true;
                        }
                        DataCenter.OldMainMenuSelected = rb.Tag.ToString();
                        MonitorControlLibrary.MonitorFactory.ModelType cDeviceModel = viewModel.GetCurentModel();
                        if (cDeviceModel == MonitorFactory.ModelType.GP27UCP)
                        {
                            viewModel.UpdateProfile();
                            ChangeProfile();
                        }
                        else
                        {
                            if (viewModel.EnableOSDBehavior_FW17())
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
                    catch
                    {
                    }
                }
            }

            // The check reads the instance stored in DataCenter, not this one. An offset beyond
            // 238 either way shows the left menu button, which this method never hides.
            if (DataCenter.UC_MainPage_Creator.SYNCZone.Margin.Left > 238 ||
               DataCenter.UC_MainPage_Creator.SYNCZone.Margin.Left < -238)
            {
                bt_MainMenu_Left_Select.Visibility = Visibility.Visible;
            }
            // The creator monitor is selected again from the device mapped to
            // DataCenter.PelravelCurrentSelectedIndex, outside ModeRbtnLock.
            devCoordinator.SelectCreatorMonitor(devCoordinator.GetRevMonitorDeviceDictionary(DataCenter.PelravelCurrentSelectedIndex));
        }

        
    }
}
