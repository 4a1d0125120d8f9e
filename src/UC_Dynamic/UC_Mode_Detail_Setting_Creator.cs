/*
 * Drives a profile-detail panel of a WPF user control, with five tabs chosen by radio buttons
 * whose Tag is "0" to "4". Checking a tab shows its grid and fills its sliders and radio buttons
 * from viewModel.CurProfile, and the screen-assistance tab also reads values from the monitor
 * through monitorUnit. The app-link tab copies the profile's linked paths into the shared
 * DataCenter.App_Link_List_Creator, which App_Link_UI draws as tiles. The close handler writes
 * that list back through DataCenter.UC_MainPage_Creator, makes the profile name unique and renames
 * the profile. For the profile named "Standard", closing skips all of that and saves the profile
 * through UpdateProfile instead.
 */
using GamingMonitor;
using GamingMonitor.MutilLanguage;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using SecondScreenLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : UserControl , ILinkApp
    {
        private void Mode_Detail_Setting_Close_Click(object sender, RoutedEventArgs e)
        {          
            // Only profiles other than "Standard" get the app-link commit, the name check and the
            // rename. The "Standard" profile goes straight to UpdateProfile in the else branch.
            if(viewModel.CurProfile.FileName != "Standard")
            {
                // The working list is committed only when it holds entries. An empty working list
                // leaves the profile's links as they are.
                if(DataCenter.App_Link_List_Creator.Count != 0)
                {
                    // Counts down and stops at index 1, so entry 0 of the profile's link list is
                    // never removed. This matches tab "0", which copies the links from index 1
                    // onward. The upper bound is read once from CurProfile.LinkAppList, while the
                    // removals go through the main page's view model.
                    for (int i = viewModel.CurProfile.LinkAppList.Count - 1; i > 0; i--)
                    {
                        DataCenter.UC_MainPage_Creator.viewModel.RemoveAppLink_Edit(i);
                    }
                    foreach (string str in DataCenter.App_Link_List_Creator)
                    {
                        // 扣掉路徑，獲得單純的 application process file name
                        int index = str.LastIndexOf("\\");                        
                        // For "dir\app.exe", LastIndexOf returns 3 and app is "app.exe". With no
                        // backslash, LastIndexOf returns -1, so the substring starts at 0 and
                        // keeps the whole string.
                        string app = str.Substring(index + 1);

                        DataCenter.UC_MainPage_Creator.viewModel.AddAppLink(str, app);
                    }

                    // Emptying the list after the commit means a later close with no new edits
                    // skips the whole block above. Tab "0" refills it from the profile the next
                    // time it is checked.
                    DataCenter.App_Link_List_Creator.Clear();
                }              

                // seq is the numeric suffix tried for a generated name, and it always starts at 1,
                // so the lowest free number is chosen.
                string correct_pn = string.Empty;
                int seq = 1;

                // A custom profile whose name box is empty or only whitespace gets a generated
                // name: the localized Name resource followed by a number.
                if (isCustomSetting && string.IsNullOrWhiteSpace(profile_name_textbox.Text))
                {
                    correct_pn = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + seq.ToString();
                    // Tries suffixes 1, 2, 3 and so on until CheckProfileNameExist reports the
                    // name as free. For example, if prefix+"1" and prefix+"2" are taken, the loop
                    // ends with prefix+"3". It ends only when a free name is found.
                    while (true)
                    {
                        // 同名檢查
                        if (false == DataCenter.UC_MainPage_Creator.viewModel.CheckProfileNameExist(correct_pn))
                            break;
                        seq++;
                        correct_pn = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + seq.ToString();
                    }                   
                    // Writing the generated name back into the text box lets the rename check
                    // below see it as the new name.
                    profile_name_textbox.Text =  correct_pn;
                    // Marks on the shared DataCenter flag that the custom profile's name was
                    // changed during this close.
                    DataCenter.iSCustomProfileRename_Creator = true;
                }
                else if (DataCenter.UC_MainPage_Creator.viewModel.CheckProfileNameExist(profile_name_textbox.Text) && !CurProfileName.Equals(profile_name_textbox.Text))
                {
                    // Reached when the typed name belongs to a different existing profile, since
                    // keeping the profile's own current name is excluded. The typed text is thrown
                    // away and replaced by a generated name from the same search, not by the typed
                    // name plus a suffix. Unlike the branch above, this one does not test
                    // isCustomSetting.
                    correct_pn = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + seq.ToString();
                    while (true)
                    {
                        // 同名檢查
                        if (false == DataCenter.UC_MainPage_Creator.viewModel.CheckProfileNameExist(correct_pn))
                            break;
                        seq++;
                        correct_pn = LanguageProvider.FindString(LanguageProvider.ResourceType.Name) + seq.ToString();
                    }
                    profile_name_textbox.Text = correct_pn;
                    DataCenter.iSCustomProfileRename_Creator = true;
                }

                // The rename runs only for a custom setting whose box text differs from
                // CurProfileName, whether typed or generated above. ReNameAppLink takes the new
                // name first and the old name second.
                if (!CurProfileName.Equals(profile_name_textbox.Text) && isCustomSetting)
                {
                    DataCenter.UC_MainPage_Creator.viewModel.ReNameAppLink(profile_name_textbox.Text, CurProfileName);
                    // CurProfileName and the profile's FileName are updated after ReNameAppLink,
                    // which still needs the old name. Later comparisons on this control then use
                    // the new name.
                    CurProfileName = profile_name_textbox.Text;
                    viewModel.CurProfile.FileName = CurProfileName;
                    DataCenter.iSCustomProfileRename_Creator = true;
                }
                // The main page is told about the change only after the link list and the name are
                // final, so it sees the committed state.
                DataCenter.UC_MainPage_Creator.OnProfileChanged();
            }
            else
            {
                // The "Standard" profile is saved straight into the standard templates. The link
                // list and the name stay as they are.
                UpdateProfile();
            }

            // Every restore and delete popup is hidden, whichever tab is open, before the OSD
            // popup window is closed.
            Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
            Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
            DataCenter._W_OSDPopContent.Close_Window();
        }

        private void Profile_Name_Got_Focus(object sender, RoutedEventArgs e)
        {
        }

        private void Profile_Name_Lost_Focus(object sender, RoutedEventArgs e)
        {
        }


        private void Profile_Name_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }

        public void App_Link_UI()
        {
            // The tiles are rebuilt from scratch on each call, so the panel always matches the
            // current contents of App_Link_List_Creator.
            stack_link_app_setting.Children.Clear();
            int list_num = DataCenter.App_Link_List_Creator.Count;
            // There is one tile per entry plus the leading add tile, placed three to a row. With 4
            // entries there are 5 tiles and 4/3+1 = 2 rows; with 5 entries, 6 tiles fill exactly 2
            // rows; with 6 entries a third row holds one tile. The last row never ends up empty.
            int row_num = (list_num / 3) + 1;
            int list_index = 0;
            for (int i = 0; i < row_num; ++i)
            {
                Grid grid = createGrid();
                stack_link_app_setting.Children.Add(grid);   //place in row i
                for (int j = 0; j <5; ++j)
                {
                    // Only columns 0, 2 and 4 hold tiles. Columns 1 and 3 are the narrow spacers
                    // made by createGrid.
                    if (j != 0 && j != 2 && j != 4) continue;
                    // list_index runs from 0 to list_num, one position per tile. Once it passes
                    // list_num, the remaining cells of the last row are left empty.
                    if (list_index > list_num) continue;
                    // Position 0 is always the add-app tile, so every later position maps to list
                    // entry list_index - 1.
                    if (list_index == 0)
                    {
                        UserControl el_addapp = new UC_Add_App_Component_Creator(this);
                        Grid.SetColumn(el_addapp, j);
                        grid.Children.Add(el_addapp); //place in column j
                    }
                    else
                    {
                        // The list_index - 1 offset makes up for the add tile. For example, the
                        // tile at position 3 shows list entry 2.
                        UserControl el = new UC_Link_App_Component_Creator(this, DataCenter.App_Link_List_Creator[list_index - 1]);
                        Grid.SetColumn(el, j);
                        grid.Children.Add(el); //place in column j
                    }
                    list_index++;
                }

            }

        }

        private Grid createGrid()
        {
            Grid grid = new Grid();
            // The 50-unit bottom margin separates the stacked rows.
            grid.Margin = new Thickness(0, 0, 0, 50);
            // The star widths 18:1:18:1:18 share 56 parts, so each tile column gets 18/56 of the
            // row width and each spacer gets 1/56.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(18, GridUnitType.Star) });
            return grid;
        }

        private void Tab_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // A button with no Tag is treated as tab "0". A Tag that is not a string gives null,
            // no case matches, and only CheckHDRSignal runs.
            string tag_s = (rb.Tag == null) ? "0" : (rb.Tag as string);

            // The handler acts only when the button is actually checked. Hiding a panel is done by
            // Tab_Unchecked.
            if (rb.IsChecked == true)
            {
                int i, x;

                switch (tag_s)
                {
                    case "0":
                        Grid_Link_App.Visibility = Visibility.Visible;
                        // The name box is reset to the profile's stored name whenever the link tab
                        // opens, so an unsaved edit made before switching tabs is lost.
                        this.profile_name_textbox.Text = viewModel.CurProfile.FileName;
                        this.DeleteProfileBtn.Visibility = Visibility.Visible;
                        // The shared working list is rebuilt from the profile, skipping entry 0,
                        // the same entry the close handler never removes.
                        DataCenter.App_Link_List_Creator.Clear();
                        for (i = 1; i < viewModel.CurProfile.LinkAppList.Count; i++)
                            DataCenter.App_Link_List_Creator.Add(viewModel.CurProfile.LinkAppList[i].Path);
                        // isCustomSetting is set only here, so the close handler's blank-name and
                        // rename steps depend on this tab having been opened.
                        isCustomSetting = true;

                        break;
                    case "1":
                        // The refresh-rate position ranges depend on the model: 39 allows X 0-67
                        // and Y 0-38, while 40 allows X 0-50 and Y 0-28. For any other model this
                        // grid is not made visible here and these sliders are left untouched.
                        if (this.devCoordinator.GetCurrentModel() == 39)
                        {
                            Grid_Basic_Setting.Visibility = Visibility.Visible;
                            //Refresh Rate_X
                            Slider_RefreshRate_Creator_X.Set_FeedBack_CurValue(4);
                            Slider_RefreshRate_Creator_X.LabelTitle.Text = "X:";
                            Slider_RefreshRate_Creator_X._slider.Minimum = 0;
                            Slider_RefreshRate_Creator_X._slider.Maximum = 67;
                            // Only the value text and the limit tip showing the maximum are set
                            // from the profile. The slider's own Value is not assigned here.
                            Slider_RefreshRate_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePX.ToString();
                            Slider_RefreshRate_Creator_X.tb_LimitTip.Text = Slider_RefreshRate_Creator_X._slider.Maximum.ToString();

                            //Refresh Rate_Y
                            Slider_RefreshRate_Creator_Y.Set_FeedBack_CurValue(5);
                            Slider_RefreshRate_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_RefreshRate_Creator_Y._slider.Minimum = 0;
                            Slider_RefreshRate_Creator_Y._slider.Maximum = 38;
                            Slider_RefreshRate_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePY.ToString();
                            Slider_RefreshRate_Creator_Y.tb_LimitTip.Text = Slider_RefreshRate_Creator_Y._slider.Maximum.ToString();
                        }
                        else if (this.devCoordinator.GetCurrentModel() == 40)
                        {
                            Grid_Basic_Setting.Visibility = Visibility.Visible;
                            //Refresh Rate_X
                            Slider_RefreshRate_Creator_X.Set_FeedBack_CurValue(4);
                            Slider_RefreshRate_Creator_X.LabelTitle.Text = "X:";
                            Slider_RefreshRate_Creator_X._slider.Minimum = 0;
                            Slider_RefreshRate_Creator_X._slider.Maximum = 50;
                            Slider_RefreshRate_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePX.ToString();
                            Slider_RefreshRate_Creator_X.tb_LimitTip.Text = Slider_RefreshRate_Creator_X._slider.Maximum.ToString();

                            //Refresh Rate_Y
                            Slider_RefreshRate_Creator_Y.Set_FeedBack_CurValue(5);
                            Slider_RefreshRate_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_RefreshRate_Creator_Y._slider.Minimum = 0;
                            Slider_RefreshRate_Creator_Y._slider.Maximum = 28;
                            Slider_RefreshRate_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.RefreshRatePY.ToString();
                            Slider_RefreshRate_Creator_Y.tb_LimitTip.Text = Slider_RefreshRate_Creator_Y._slider.Maximum.ToString();
                        }
                        //Saturation_R
                        Slider_Saturation_R.Set_FeedBack_CurValue(1);
                        Slider_Saturation_R.LabelTitle.Text = "R:";
                        Slider_Saturation_R._slider.Minimum = 0;
                        Slider_Saturation_R._slider.Maximum = 100;
                        // Saturation_RGB packs three values as R*1000000 + G*1000 + B. For
                        // example, 50040100 gives R = 50, G = 40 and B = 100. Each value goes to
                        // the view model, the slider and its text. R takes every digit above the
                        // millions.
                        i = viewModel.CurProfile.Image.Saturation_RGB.CmdValue / 1000000; viewModel.Saturation_value_R = i;
                        Slider_Saturation_R._slider.Value = i; Slider_Saturation_R.SliderValue.Text = i.ToString();

                        //Saturation_G
                        Slider_Saturation_G.Set_FeedBack_CurValue(2);
                        Slider_Saturation_G.LabelTitle.Text = "G:";
                        Slider_Saturation_G._slider.Minimum = 0;
                        Slider_Saturation_G._slider.Maximum = 100;
                        // G is the middle group of three digits: 50040100 / 1000 = 50040, and
                        // 50040 % 1000 = 40.
                        i = viewModel.CurProfile.Image.Saturation_RGB.CmdValue / 1000 % 1000; viewModel.Saturation_value_G = i;
                        Slider_Saturation_G._slider.Value = i; Slider_Saturation_G.SliderValue.Text = i.ToString();

                        //Saturation_B
                        Slider_Saturation_B.Set_FeedBack_CurValue(3);
                        Slider_Saturation_B.LabelTitle.Text = "B:";
                        Slider_Saturation_B._slider.Minimum = 0;
                        Slider_Saturation_B._slider.Maximum = 100;
                        // B is the lowest three digits: 50040100 % 1000 = 100.
                        i = viewModel.CurProfile.Image.Saturation_RGB.CmdValue % 1000; viewModel.Saturation_value_B = i;
                        Slider_Saturation_B._slider.Value = i; Slider_Saturation_B.SliderValue.Text = i.ToString();

                        //Saturation_C
                        Slider_Saturation_C.Set_FeedBack_CurValue(4);
                        Slider_Saturation_C.LabelTitle.Text = "C:";
                        Slider_Saturation_C._slider.Minimum = 0;
                        Slider_Saturation_C._slider.Maximum = 100;
                        // Saturation_CMY uses the same packing as RGB, with C taking the millions
                        // and above, M the thousands group and Y the lowest three digits.
                        i = viewModel.CurProfile.Image.Saturation_CMY.CmdValue / 1000000; viewModel.Saturation_value_C = i;
                        Slider_Saturation_C._slider.Value = i; Slider_Saturation_C.SliderValue.Text = i.ToString();

                        //Saturation_M
                        Slider_Saturation_M.Set_FeedBack_CurValue(5);
                        Slider_Saturation_M.LabelTitle.Text = "M:";
                        Slider_Saturation_M._slider.Minimum = 0;
                        Slider_Saturation_M._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Saturation_CMY.CmdValue / 1000 % 1000; viewModel.Saturation_value_M = i;
                        Slider_Saturation_M._slider.Value = i; Slider_Saturation_M.SliderValue.Text = i.ToString();

                        //Saturation_Y
                        Slider_Saturation_Y.Set_FeedBack_CurValue(6);
                        Slider_Saturation_Y.LabelTitle.Text = "Y:";
                        Slider_Saturation_Y._slider.Minimum = 0;
                        Slider_Saturation_Y._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Saturation_CMY.CmdValue % 1000; viewModel.Saturation_value_Y = i;
                        Slider_Saturation_Y._slider.Value = i; Slider_Saturation_Y.SliderValue.Text = i.ToString();

                        //Hue_R
                        Slider_Hue_R.Set_FeedBack_CurValue(7);
                        Slider_Hue_R.LabelTitle.Text = "R:";
                        Slider_Hue_R._slider.Minimum = 0;
                        Slider_Hue_R._slider.Maximum = 100;
                        // Hue_RGB and Hue_CMY are split in the same way as the saturation values,
                        // with each part shown on a 0-100 slider.
                        i = viewModel.CurProfile.Image.Hue_RGB.CmdValue / 1000000; viewModel.Hue_value_R = i;
                        Slider_Hue_R._slider.Value = i; Slider_Hue_R.SliderValue.Text = i.ToString();

                        //Hue_G
                        Slider_Hue_G.Set_FeedBack_CurValue(8);
                        Slider_Hue_G.LabelTitle.Text = "G:";
                        Slider_Hue_G._slider.Minimum = 0;
                        Slider_Hue_G._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Hue_RGB.CmdValue / 1000 % 1000; viewModel.Hue_value_G = i;
                        Slider_Hue_G._slider.Value = i; Slider_Hue_G.SliderValue.Text = i.ToString();

                        //Hue_B
                        Slider_Hue_B.Set_FeedBack_CurValue(9);
                        Slider_Hue_B.LabelTitle.Text = "B:";
                        Slider_Hue_B._slider.Minimum = 0;
                        Slider_Hue_B._slider.Maximum = 100;
                        Slider_Hue_B._slider.Value = i;
                        i = viewModel.CurProfile.Image.Hue_RGB.CmdValue % 1000; viewModel.Hue_value_B = i;
                        Slider_Hue_B._slider.Value = i; Slider_Hue_B.SliderValue.Text = i.ToString();

                        //Hue_C
                        Slider_Hue_C.Set_FeedBack_CurValue(10);
                        Slider_Hue_C.LabelTitle.Text = "C:";
                        Slider_Hue_C._slider.Minimum = 0;
                        Slider_Hue_C._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Hue_CMY.CmdValue / 1000000; viewModel.Hue_value_C = i;
                        Slider_Hue_C._slider.Value = (double)i; Slider_Hue_C.SliderValue.Text = i.ToString();

                        //Hue_M
                        Slider_Hue_M.Set_FeedBack_CurValue(11);
                        Slider_Hue_M.LabelTitle.Text = "M:";
                        Slider_Hue_M._slider.Minimum = 0;
                        Slider_Hue_M._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Hue_CMY.CmdValue / 1000 % 1000; viewModel.Hue_value_M = i;
                        Slider_Hue_M._slider.Value = i; Slider_Hue_M.SliderValue.Text = i.ToString();

                        //Hue_Y
                        Slider_Hue_Y.Set_FeedBack_CurValue(12);
                        Slider_Hue_Y.LabelTitle.Text = "Y:";
                        Slider_Hue_Y._slider.Minimum = 0;
                        Slider_Hue_Y._slider.Maximum = 100;
                        i = viewModel.CurProfile.Image.Hue_CMY.CmdValue % 1000; viewModel.Hue_value_Y = i;
                        Slider_Hue_Y._slider.Value = i; Slider_Hue_Y.SliderValue.Text = i.ToString();

                        break;
                    case "2":
                        // The PIP/PBP controls are initialized before their grid is shown.
                        Init_PIPPBP();
                        Grid_PIP_PBP.Visibility = Visibility.Visible;
                        break;
                    case "3":
                        // The alarm position ranges are X 0-65 and Y 0-38 for model 39, and X 0-49
                        // and Y 0-28 for model 40. Other models leave the grid hidden and these
                        // sliders untouched.
                        if (this.devCoordinator.GetCurrentModel() == 39)
                        {
                            Grid_Alarm_Clock.Visibility = Visibility.Visible;
                            //Alarm_X
                            Slider_Alarm_Creator_X.Set_FeedBack_CurValue(0);
                            Slider_Alarm_Creator_X.LabelTitle.Text = "X:";
                            Slider_Alarm_Creator_X._slider.Minimum = 0;
                            Slider_Alarm_Creator_X._slider.Maximum = 65;
                            Slider_Alarm_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPX.ToString();
                            Slider_Alarm_Creator_X.tb_LimitTip.Text = Slider_Alarm_Creator_X._slider.Maximum.ToString();

                            //Alarm_Y
                            Slider_Alarm_Creator_Y.Set_FeedBack_CurValue(1);
                            Slider_Alarm_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_Alarm_Creator_Y._slider.Minimum = 0;
                            Slider_Alarm_Creator_Y._slider.Maximum = 38;
                            Slider_Alarm_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPY.ToString();
                            Slider_Alarm_Creator_Y.tb_LimitTip.Text = Slider_Alarm_Creator_Y._slider.Maximum.ToString();
                        }
                        else if (this.devCoordinator.GetCurrentModel() == 40)
                        {
                            Grid_Alarm_Clock.Visibility = Visibility.Visible;
                            //Alarm_X
                            Slider_Alarm_Creator_X.Set_FeedBack_CurValue(0);
                            Slider_Alarm_Creator_X.LabelTitle.Text = "X:";
                            Slider_Alarm_Creator_X._slider.Minimum = 0;
                            Slider_Alarm_Creator_X._slider.Maximum = 49;
                            Slider_Alarm_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPX.ToString();
                            Slider_Alarm_Creator_X.tb_LimitTip.Text = Slider_Alarm_Creator_X._slider.Maximum.ToString();

                            //Alarm_Y
                            Slider_Alarm_Creator_Y.Set_FeedBack_CurValue(1);
                            Slider_Alarm_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_Alarm_Creator_Y._slider.Minimum = 0;
                            Slider_Alarm_Creator_Y._slider.Maximum = 28;
                            Slider_Alarm_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.AlarmClockPY.ToString();
                            Slider_Alarm_Creator_Y.tb_LimitTip.Text = Slider_Alarm_Creator_Y._slider.Maximum.ToString();
                        }

                        //Alarm_Location
                        x = viewModel.CurProfile.Gaming.GameTimerCounterLoc.CmdValue;
                        switch (x)
                        {
                            case 0:
                                Alarm_Location_Left_Top.IsChecked = true;
                                break;
                            case 1:
                                Alarm_Location_Right_Top.IsChecked = true;
                                break;
                            case 2:
                                Alarm_Location_Left_Bottom.IsChecked = true;
                                break;
                            case 3:
                                Alarm_Location_Right_Bottom.IsChecked = true;
                                break;
                            case 4:
                                Alarm_Location_Customized_Bottom.IsChecked = true;
                                break;
                        }
                        break;
                    case "4":
                        // The screen-assistance ranges are X 0-210 and Y 0-76 for model 39, and X
                        // 0-156 and Y 0-56 for model 40. As with the other tabs, other models skip
                        // the grid and these sliders.
                        if (this.devCoordinator.GetCurrentModel() == 39)
                        {
                            Grid_Screen_Assistance.Visibility = Visibility.Visible;
                            Slider_Assistance_Creator_X.Set_FeedBack_CurValue(2);
                            Slider_Assistance_Creator_X.LabelTitle.Text = "X:";
                            Slider_Assistance_Creator_X._slider.Minimum = 0;
                            Slider_Assistance_Creator_X._slider.Maximum = 210;
                            Slider_Assistance_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePX.ToString();
                            Slider_Assistance_Creator_X.tb_LimitTip.Text = Slider_Assistance_Creator_X._slider.Maximum.ToString();

                            Slider_Assistance_Creator_Y.Set_FeedBack_CurValue(3);
                            Slider_Assistance_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_Assistance_Creator_Y._slider.Minimum = 0;
                            Slider_Assistance_Creator_Y._slider.Maximum = 76;
                            Slider_Assistance_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePY.ToString();
                            Slider_Assistance_Creator_Y.tb_LimitTip.Text = Slider_Assistance_Creator_Y._slider.Maximum.ToString();
                        }
                        else if (this.devCoordinator.GetCurrentModel() == 40)
                        {
                            Grid_Screen_Assistance.Visibility = Visibility.Visible;
                            Slider_Assistance_Creator_X.Set_FeedBack_CurValue(2);
                            Slider_Assistance_Creator_X.LabelTitle.Text = "X:";
                            Slider_Assistance_Creator_X._slider.Minimum = 0;
                            Slider_Assistance_Creator_X._slider.Maximum = 156;
                            Slider_Assistance_Creator_X.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePX.ToString();
                            Slider_Assistance_Creator_X.tb_LimitTip.Text = Slider_Assistance_Creator_X._slider.Maximum.ToString();

                            Slider_Assistance_Creator_Y.Set_FeedBack_CurValue(3);
                            Slider_Assistance_Creator_Y.LabelTitle.Text = "Y:";
                            Slider_Assistance_Creator_Y._slider.Minimum = 0;
                            Slider_Assistance_Creator_Y._slider.Maximum = 56;
                            Slider_Assistance_Creator_Y.SliderValue.Text = viewModel.CurProfile.Gaming.ScreenAssistancePY.ToString();
                            Slider_Assistance_Creator_Y.tb_LimitTip.Text = Slider_Assistance_Creator_Y._slider.Maximum.ToString();
                        }
                        
                        //Assistance Color
                        int t;
                        // The color is read live from the monitor at
                        // DataCenter.PelravelCurrentSelectedIndex and overwrites the profile's
                        // stored value before the radio buttons are set. Values other than 0-2
                        // leave the color radios unchanged.
                        monitorUnit.GetMonitorStatus(CommandType.ScreenAssistanceColor, DataCenter.PelravelCurrentSelectedIndex, out t);
                        viewModel.CurProfile.Gaming.ScreenAssistanceColor.CmdValue = t;
                        x = viewModel.CurProfile.Gaming.ScreenAssistanceColor.CmdValue;

                        switch (x)
                        {
                            case 0:
                                Assistance_Color_Black.IsChecked = true;
                                break;
                            case 1:
                                Assistance_Color_Blue.IsChecked = true;
                                break;
                            case 2:
                                Assistance_Color_White.IsChecked = true;
                                break;
                            default:
                                break;
                        }

                        //Assistance unit conversion
                        monitorUnit.GetMonitorStatus(CommandType.ScreenAssistanceRuler, DataCenter.PelravelCurrentSelectedIndex, out t);
                        if (t == 1 || t == 3)
                        {
                            viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 0;
                        }
                        else if (t == 2 || t == 4) 
                        {
                            viewModel.CurProfile.Gaming.ScreenAssistance_RulerUnit = 1;
                        }

                        //Assistance Mode
                        if (t != 0)
                        {
                            viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue = t;
                        }

                        // red_1 is read before the switch further down updates the radio buttons,
                        // so it still reflects the selection from before this tab was opened.
                        // Modes 1 and 2 enable the customized location on their own.
                        if (red_1.IsChecked == true || viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 1 || viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 2)
                        {
                            Assistance_Location_Customized_Bottom.IsEnabled = true;
                        }
                        else
                        {
                            Assistance_Location_Customized_Bottom.IsEnabled = false;
                        }

                        // Modes 5 and above disable the inch option. Centimeter stays enabled in
                        // both branches.
                        if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue < 5)
                        {
                            Assistance_inch.IsEnabled = true;
                            Assistance_Centimeter.IsEnabled = true;
                        }
                        else
                        {
                            Assistance_inch.IsEnabled = false;
                            Assistance_Centimeter.IsEnabled = true;
                        }

                        //Assistance StartDetection
                        if (viewModel.CurProfile.Gaming.CreatorScreenAssistance.CmdValue == 0)
                        {
                            assistance_start_toggle.IsChecked = false;
                        }

                        else
                        {
                            if (viewModel.CurProfile.Gaming.CreatorScreenAssistanceEnable.CmdValue == 0)
                                assistance_start_toggle.IsChecked = false;
                            else
                                assistance_start_toggle.IsChecked = true;
                        }

                        //Assistance Mode real IsChecked
                        monitorUnit.GetMonitorStatus(CommandType.ScreenAssistanceRuler, DataCenter.PelravelCurrentSelectedIndex, out t);
                        switch (t)
                        {
                            case 1:
                            case 2:
                                red_1.IsChecked = true;
                                break;
                            case 3:
                            case 4:
                                red_2.IsChecked = true;
                                break;
                            case 5:
                                red_3.IsChecked = true;
                                break;
                            case 6:
                                red_4.IsChecked = true;
                                break;
                            case 7:
                                red_5.IsChecked = true;
                                break;
                            case 8:
                                white_1.IsChecked = true;
                                break;
                            case 9:
                                white_2.IsChecked = true;
                                break;
                            case 10:
                                white_3.IsChecked = true;
                                break;
                            case 11:
                                white_4.IsChecked = true;
                                break;
                            case 12:
                                white_5.IsChecked = true;
                                break;
                            default:
                                red_1.IsChecked = true;
                                break;
                        }
                        break;
                }
                // The HDR check runs after any tab becomes checked, including a Tag that matched
                // no case.
                CheckHDRSignal();
            }
        }

        private void Tab_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            string tag_s = (rb.Tag == null) ? "0" : (rb.Tag as string);

            // Mirrors Tab_Checked: the panel for the tag is hidden together with its own popup, so
            // a popup opened on one panel does not stay visible over the next.
            if (rb.IsChecked == false)
            {
                switch (tag_s)
                {
                    case "0":
                        Grid_Link_App.Visibility = Visibility.Hidden;
                        this.DeleteProfileBtn.Visibility = Visibility.Hidden;
                        Pop_AppLink_Msg_Delete_Setting_Canvas.Visibility = Visibility.Hidden;
                        break;
                    case "1":
                        Grid_Basic_Setting.Visibility = Visibility.Hidden;
                        Pop_Basic_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
                        break;
                    case "2":
                        Grid_PIP_PBP.Visibility = Visibility.Hidden;
                        Pop_PIP_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
                        break;
                    case "3":
                        Grid_Alarm_Clock.Visibility = Visibility.Hidden;
                        Pop_Alarm_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
                        break;
                    case "4":
                        Grid_Screen_Assistance.Visibility = Visibility.Hidden;
                        Pop_Assistance_Msg_Restore_Setting_Canvas.Visibility = Visibility.Hidden;
                        break;
                }
            }
        }

        private void UpdateProfile()
        {
            List<ProfileInfo> standard_defines;
            List<ProfileInfo> profiles;

            // Standard profiles are stored as a template list indexed by profile type, not looked
            // up by name.
            if (viewModel.CurProfile.FileName == "Standard")
            {
                standard_defines = pEditor.GetStandardTemplates();
                // The entry at position (int)CurProfile.Type is replaced with the current profile.
                // The whole list is handed back to the editor and then saved to disk.
                standard_defines[(int)(viewModel.CurProfile.Type)] = viewModel.CurProfile;
                pEditor.UpdataStandardProfile(standard_defines);
                pEditor.Save();
            }
            else
            {
                // Other profiles are located by FileName in the loaded list. The list is written
                // back in full and then saved; if none matches, no saved profile is replaced.
                profiles = EditorHandle.LoadProfiles();
                // The linear search leaves index at the first matching entry, or at the last entry
                // when nothing matches. For [A, B, C], FileName B gives index 1, and FileName D
                // stops at index 2.
                int index = 0;
                foreach (ProfileInfo profile in profiles)
                {
                    if (viewModel.CurProfile.FileName == profile.FileName)
                        break;
                    // Stopping at the last element keeps index below Count for any non-empty list.
                    if (index == profiles.Count - 1)
                        break;
                    index++;
                }
                // Both tests are needed. An empty list leaves index 0 with Count 0, and a miss
                // leaves index on the last entry, whose name then differs.
                if (index < profiles.Count && viewModel.CurProfile.FileName == profiles[index].FileName)
                {
                    profiles[index] = viewModel.CurProfile;
                    EditorHandle.UpdateProfiles(profiles);
                    EditorHandle.Save();
                }
            }
        }

        private void Setting_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void Setting_Unchecked(object sender, RoutedEventArgs e)
        {

        }
    }
}
