/*
 * Runs the pop-up for capturing a new face or re-editing a saved one in the creator face list,
 * pairing a typed user name with a profile name picked from a combo box. Nearly all state sits in
 * the static DataCenter: the creator view model, which runs recognition and toggles alarms and
 * buttons, the Bcheck_Save and CameraFlag flags, temp_data and the UserInfo_Creator list.
 * Capture_Photo prepares the view model and opens the window, and the shot and retake buttons take
 * the picture. Save validates the form, writes through the view model and, for an edit, renames
 * files and updates the list entry. Close and cancel stop recognition, clear the fields and close
 * the host window.
 */
using GamingMonitor.AIPage;
using GamingMonitor.Helper;
using GamingMonitor.Monitor;
using Microsoft.Win32.TaskScheduler;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_FaceRecognition_Capture_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_FaceRecognition_Capture_Creator : UserControl
    {
        /// <summary>
        /// Callback raised first by the close button, before any view-model reset; when nothing is
        /// attached it is skipped.
        /// </summary>
        public delegate void dlg_OnClosing();
        public dlg_OnClosing OnClosing;
        private FaceRecUnit faceRecUnit_Creator;
        public UC_FaceRecognition_Capture_Creator()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Folder under the machine-wide application data folder that holds the creator face files;
        /// it ends in a separator so UpdateFaceInfo can append a file name with +.
        /// </summary>
        string LoadImagepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Creator\face\");
        private string FileGrid = "";
        private ViewModel viewModel_Creator;
        /// <summary>
        /// Creates a new shared creator view model, binds this control to it and fills its profile
        /// list; other code reaches the same instance through DataCenter.
        /// </summary>
        private void Init()
        {
            DataCenter.viewModel_Creator = new ViewModel();
            this.DataContext = DataCenter.viewModel_Creator;
            DataCenter.viewModel_Creator.UpdateProfileList();
        }
        /// <summary>
        /// Rebuilds the combo box on every load, so the profile names current at that moment are
        /// listed.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Currespond_box.Items.Clear();

            // Reads TabCollection entries 1 through CustomNumber_Creator and never lists entry 0;
            // with CustomNumber_Creator at 3 the box holds the names of tabs 1, 2 and 3.
            for (int num = 1; num <= DataCenter.CustomNumber_Creator; num++)
            {
                string Name = DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[num].Info.FileName;
                Currespond_box.Items.Add(Name);
            }

            // A profile name stored in Tag before loading is selected only now, after the items
            // exist, and Tag is then cleared so a later load does not select it again; an
            // exception from the selection is ignored.
            if (Currespond_box.Tag != null)
            {
                try { Currespond_box.SelectedItem = Currespond_box.Tag; } catch { }
                Currespond_box.Tag = null;
            }
        }

        /// <summary>
        /// Ends the session: it notifies the subscriber, has the view model clear temp files, hide
        /// the panel and stop recognition, re-enables closing, then resets the flags and fields and
        /// closes the window. Unlike cancel, it also sets BackStopRec to true.
        /// </summary>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            if (OnClosing != null)
            {
                OnClosing();
            }
            DataCenter.viewModel_Creator.OnClearTempFile();
            DataCenter.viewModel_Creator.HideFaceRecPanel();
            DataCenter.viewModel_Creator.SetBackStopRecEnable(true);
            DataCenter.viewModel_Creator.StopFaceRecognization();
            DataCenter.viewModel_Creator.SetCloseEnable(true);
            DataCenter.viewModel_Creator.FaceResultText = string.Empty;
            DataCenter.viewModel_Creator.BackStopRec = true;
            // Clearing Bcheck_Save means the next session needs a new shot before save is
            // accepted.
            DataCenter.Bcheck_Save = false;
            EditWebCamImage.Tag = null;
            DataCenter.CameraFlag = false;

            // Clear runs before the window closes, so the next opening starts with empty images,
            // an empty name and temp_data at null.
            Clear();
            DataCenter._W_FacePopContent.Close_Window();
        }

        /// <summary>
        /// The selection handler is detached while the view model is reset and attached again just
        /// before the window opens, so it only reacts to changes made while the form is shown.
        /// </summary>
        public void Capture_Photo(bool status)
        {
            // A new capture starts with the shot button showing and the retake button hidden.
            FaceRecShotBtn.Visibility = Visibility.Visible;
            FaceRecEditBtn.Visibility = Visibility.Hidden;
            Currespond_box.SelectionChanged -= Currespond_box_Change;
            // Any exception thrown in this block is discarded and execution goes on to re-attach
            // the handler and open the window; only the missing-device branch skips that.
            try
            {
                int profileCount = 0;
                // With no saved list, 1 is passed so the panel is shown as if one profile existed;
                // otherwise the view model's count is passed, the index the new face takes.
                if (DataCenter.viewModel_Creator.UserFaceProfileList == null)
                {
                    profileCount = 1;
                }
                else
                {
                    profileCount = DataCenter.viewModel_Creator.UserFaceProfileList.Count;
                }
                // The same index goes on the shot, retake and save buttons, whose handlers read it
                // back from Tag and pass it to the view model; with three saved faces, all three
                // carry 3.
                FaceRecShotBtn.Tag = profileCount;
                FaceRecEditBtn.Tag = profileCount;
                btn_Save_Profile.Tag = profileCount;
                DataCenter.viewModel_Creator.ShowFaceRecPanel(profileCount);
                DataCenter.viewModel_Creator.SelectedProfile = string.Empty;
                DataCenter.viewModel_Creator.SelectedUserName = string.Empty;
                DataCenter.viewModel_Creator.SetBackStopRecEnable(false);
                // Passes false here, while the retake button passes true.
                DataCenter.viewModel_Creator.StartFaceRecognization(false);
                // DeviceOpen is checked after recognition starts. When it is false, a message
                // window reports the missing device and the method returns early, so the handler
                // stays detached and the capture window is not shown.
                if (!DataCenter.DeviceOpen)
                {
                    DataCenter._W_PopMsg_Mask.msg_text.Text = (string)TryFindResource("T_OSD_Detect_Device");
                    DataCenter._W_PopMsg_Mask.image.Source = null;
                    DataCenter._W_PopMsg_Mask.ShowDialog();

                    return;
                }
                // With a device present, closing is disabled, the user-name and profile-name
                // alarms are raised and the webcam alarm is cleared.
                DataCenter.viewModel_Creator.SetCloseEnable(false);
                DataCenter.viewModel_Creator.SetUserNameAlarmEnable(true);
                DataCenter.viewModel_Creator.SetProfileNameAlarmEnable(true);
                DataCenter.viewModel_Creator.SetWebcamAlarmEnable(false);
            }
            catch (Exception)
            {
            }
            Currespond_box.SelectionChanged += Currespond_box_Change;
            // Hands the shared DataCenter instance of this control to the pop-up window and shows
            // it.
            DataCenter._W_FacePopContent.setUC(DataCenter._FaceRecognition_Capture_Creator);
            DataCenter._W_FacePopContent.ShowDialog();
        }
        /// <summary>
        /// On each selection change, save is enabled and the face alarm cleared only when
        /// EditFaceImageBtnEnable is true and both SelectedProfile and SelectedUserName are
        /// non-empty; any missing piece disables save and raises the alarm. The profile-name alarm
        /// separately tracks whether SelectedProfile is empty.
        /// </summary>
        public void Currespond_box_Change(object sender, SelectionChangedEventArgs e)
        {
            if (DataCenter.viewModel_Creator.EditFaceImageBtnEnable && !string.IsNullOrEmpty(DataCenter.viewModel_Creator.SelectedProfile) && !string.IsNullOrEmpty(DataCenter.viewModel_Creator.SelectedUserName))
            {
                DataCenter.viewModel_Creator.SetFaceSaveBtnEnable(true);
                DataCenter.viewModel_Creator.SetFaceAlarmEnable(false);
            }
            else
            {
                DataCenter.viewModel_Creator.SetFaceSaveBtnEnable(false);
                DataCenter.viewModel_Creator.SetFaceAlarmEnable(true);
            }

            if (!string.IsNullOrEmpty(DataCenter.viewModel_Creator.SelectedProfile))
            {
                DataCenter.viewModel_Creator.SetProfileNameAlarmEnable(false);
            }
            else
            {
                DataCenter.viewModel_Creator.SetProfileNameAlarmEnable(true);
            }
        }
        /// <summary>
        /// Same teardown as the close button, except that it skips the OnClosing callback and the
        /// BackStopRec reset; nothing is saved.
        /// </summary>
        private void btn_Cancel_Profile_Click(object sender, RoutedEventArgs e)
        {
            DataCenter.viewModel_Creator.OnClearTempFile();
            DataCenter.viewModel_Creator.HideFaceRecPanel();
            DataCenter.viewModel_Creator.SetBackStopRecEnable(true);
            DataCenter.viewModel_Creator.StopFaceRecognization();

            DataCenter.viewModel_Creator.SetCloseEnable(true);
            DataCenter.viewModel_Creator.FaceResultText = string.Empty;
            DataCenter.Bcheck_Save = false;
            EditWebCamImage.Tag = null;
            DataCenter.CameraFlag = false;

            Clear();
            DataCenter._W_FacePopContent.Close_Window();
        }
        /// <summary>
        /// The checks run in a fixed order, and checkIngnore stops at the first failure so Grid_msg
        /// shows one message: no profile chosen, blank name, no photo taken, then a name already
        /// used by another face. For example, a blank name with no profile reports only the profile
        /// message.
        /// </summary>
        private void btn_Save_Profile_Click(object sender, RoutedEventArgs e)
        {
            bool checkIngnore = false;
            string msgTip = "";
            if (!checkIngnore && Currespond_box.SelectedItem == null)
            {
                checkIngnore = true;

                msgTip = (string)this.FindResource("SelectCorrespondProfile");
                msg_text.Text = msgTip;
                Grid_msg.Visibility = Visibility.Visible;
            }

            // Text made only of whitespace counts as a blank name.
            string profileName = Text_UserName.Text;
            if (!checkIngnore && string.IsNullOrWhiteSpace(profileName))
            {
                checkIngnore = true;

                msgTip = (string)this.FindResource("EnterUserName");
                msg_text.Text = msgTip;
                Grid_msg.Visibility = Visibility.Visible;
            }
            if (!checkIngnore && !DataCenter.Bcheck_Save)
            {
                checkIngnore = true;

                msgTip = (string)this.FindResource("T_OSD_PhotoSave_Alarm");
                msg_text.Text = msgTip;
                Grid_msg.Visibility = Visibility.Visible;
            }
            // Compares the typed text with each saved user name, skipping the face being edited.
            if (!checkIngnore && DataCenter.UserInfo_Creator.Find(x => string.Equals(x.UserName, Text_UserName.Text) && (EditWebCamImage.Tag == null || !x.FileGuid.ToString().Equals(EditWebCamImage.Tag.ToString()))) != null)
            {
                checkIngnore = true;

                msgTip = (string)this.FindResource("UserNameExisted");
                msg_text.Text = msgTip;
                Grid_msg.Visibility = Visibility.Visible;
            }

            // Runs only when every check passed; sender is read as a Button for the index stored
            // in its Tag.
            if (!checkIngnore)
            {
                Button c = sender as Button;
                DataCenter.PicPath = "";
                string strSelectedProfileName_CheckDuplicate = string.Empty;

                // The view model's own duplicate check only raises the duplicate alarm, which is
                // cleared again before the window closes; it does not stop the save.
                if (DataCenter.viewModel_Creator.CheckUserNameExisted(Text_UserName.Text, Convert.ToInt32(c.Tag)))
                {
                    DataCenter.viewModel_Creator.SetDuplicateUserNameAlarmEnable(true);
                }

                // The combo's Text supplies the chosen profile name passed to the view model.
                if (Currespond_box.SelectedItem != null)
                {
                    strSelectedProfileName_CheckDuplicate = Currespond_box.Text;
                }

                // ChangeFaceRecInfo runs for both new and edited faces; only an edit, where
                // EditWebCamImage.Tag holds the face's file GUID, also goes through
                // UpdateFaceInfo.
                DataCenter.viewModel_Creator.ChangeFaceRecInfo(Text_UserName.Text, strSelectedProfileName_CheckDuplicate, Convert.ToInt32(c.Tag));
                if (EditWebCamImage.Tag != null)
                {
                    string fileguid = EditWebCamImage.Tag.ToString();
                    UpdateFaceInfo(Text_UserName.Text, strSelectedProfileName_CheckDuplicate, fileguid);
                }
                DataCenter.viewModel_Creator.HideFaceRecPanel();
                DataCenter.viewModel_Creator.SetCloseEnable(true);
                DataCenter.viewModel_Creator.SetDuplicateUserNameAlarmEnable(false);
                EditWebCamImage.Tag = null;
                DataCenter.CameraFlag = false;
                Clear();
                // After the form is cleared, the view model is re-initialised and the creator face
                // list UI is rebuilt, so the saved face shows before the window closes.
                DataCenter.viewModel_Creator.Init();
                DataCenter._UC_FaceRecognition_Creator.FaceProfile_UI();
                DataCenter._W_FacePopContent.Close_Window();
            }
        }
        public void Switch_FaceRecognition()
        {
        }

        /// <summary>
        /// Clears Bcheck_Save so save is blocked until a new shot is taken, shows the live capture
        /// image instead of the stored one, and restarts recognition with true for the index in the
        /// button's Tag.
        /// </summary>
        private void FaceRecEditBtn_Click(object sender, RoutedEventArgs e)
        {
            DataCenter.Bcheck_Save = false;
            FaceRecEditBtn.Visibility = Visibility.Hidden;
            FaceRecShotBtn.Visibility = Visibility.Visible;
            CreateWebCamImage.Visibility = Visibility.Visible;
            EditWebCamImage.Visibility = Visibility.Hidden;
            Button c = sender as Button;
            DataCenter.viewModel_Creator.ShowFaceRecPanel(Convert.ToInt32(c.Tag));
            DataCenter.viewModel_Creator.SetBackStopRecEnable(false);
            DataCenter.viewModel_Creator.StartFaceRecognization(true);
            // Without a device the earlier state comes back: the retake button and stored image
            // show again and Bcheck_Save returns to true, so the previous photo can still be
            // saved.
            if (!DataCenter.DeviceOpen)
            {
                DataCenter._W_PopMsg_Mask.msg_text.Text = (string)TryFindResource("T_OSD_Detect_Device");
                DataCenter._W_PopMsg_Mask.image.Source = null;
                DataCenter._W_PopMsg_Mask.ShowDialog();
                FaceRecEditBtn.Visibility = Visibility.Visible;
                FaceRecShotBtn.Visibility = Visibility.Hidden;
                CreateWebCamImage.Visibility = Visibility.Hidden;
                EditWebCamImage.Visibility = Visibility.Visible;
                DataCenter.Bcheck_Save = true;
                return;
            }

            // With a device present, save is disabled, the face alarm is raised, closing is
            // disabled and the result text is cleared.
            DataCenter.viewModel_Creator.SetFaceSaveBtnEnable(false);
            DataCenter.viewModel_Creator.SetFaceAlarmEnable(true);
            DataCenter.viewModel_Creator.SetCloseEnable(false);
            DataCenter.viewModel_Creator.FaceResultText = string.Empty;
        }
        /// <summary>
        /// Marks a photo as taken, which the save check requires, switches back to the retake
        /// button and has the view model capture the image for the index in Tag.
        /// </summary>
        private void FaceRecShotBtn_Click(object sender, RoutedEventArgs e)
        {
            DataCenter.Bcheck_Save = true;
            FaceRecEditBtn.Visibility = Visibility.Visible;
            FaceRecShotBtn.Visibility = Visibility.Hidden;
            Button c = sender as Button;
            DataCenter.viewModel_Creator.ShotFaceImage(Convert.ToInt32(c.Tag));
            DataCenter.viewModel_Creator.FaceResultText = string.Empty;
        }
        /// <summary>
        /// temp_data names a pair of .dat and .bmp files. When temp_data differs from the face's
        /// GUID and both files exist, the GUID's old files are deleted and the new ones are renamed
        /// to the GUID, so the entry keeps its file names. In every case the first UserInfo_Creator
        /// entry with that GUID gets the new user and profile names.
        /// </summary>
        private void UpdateFaceInfo(string username, string profileName, string filegrid)
        {
            if (DataCenter.temp_data != null && !DataCenter.temp_data.Equals(filegrid))
            {
                // Existence is checked under DataCenter.filePath_Creator, the folder LoadImagepath
                // names, where the files are moved.
                if (File.Exists(DataCenter.filePath_Creator + DataCenter.temp_data + ".dat") && File.Exists(DataCenter.filePath_Creator + DataCenter.temp_data + ".bmp"))
                {
                    // Errors from any delete or move are discarded, leaving whatever was already
                    // changed, and the list update below still runs.
                    try
                    {
                        File.Delete(LoadImagepath + filegrid + ".dat");
                        File.Move(LoadImagepath + DataCenter.temp_data + ".dat", LoadImagepath + filegrid + ".dat");
                        File.Delete(LoadImagepath + filegrid + ".bmp");
                        File.Move(LoadImagepath + DataCenter.temp_data + ".bmp", LoadImagepath + filegrid + ".bmp");

                        // After a successful move these names no longer exist; File.Delete does
                        // not throw for a missing file.
                        File.Delete(LoadImagepath + DataCenter.temp_data + ".dat");
                        File.Delete(LoadImagepath + DataCenter.temp_data + ".bmp");
                    }
                    catch { }
                }

                // Only the first matching entry is changed, because break ends the scan.
                for (int i = 0; i < DataCenter.UserInfo_Creator.Count; i++)
                {
                    if (DataCenter.UserInfo_Creator[i].FileGuid.ToString().Equals(filegrid))
                    {
                        DataCenter.UserInfo_Creator[i].UserName = username;
                        DataCenter.UserInfo_Creator[i].ProfileName = profileName;
                        break;
                    }
                }
            }
            else
            {
                // When temp_data is null or already equals the GUID, no file is touched and only
                // the names are updated.
                for (int i = 0; i < DataCenter.UserInfo_Creator.Count; i++)
                {
                    if (DataCenter.UserInfo_Creator[i].FileGuid.ToString().Equals(filegrid))
                    {
                        DataCenter.UserInfo_Creator[i].UserName = username;
                        DataCenter.UserInfo_Creator[i].ProfileName = profileName;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Resets the edit GUID, the name box, both images and temp_data; close, cancel and a
        /// successful save all call it.
        /// </summary>
        private void Clear()
        {
            EditWebCamImage.Tag = null;
            Text_UserName.Text = "";
            EditWebCamImage.Source = null;
            CreateWebCamImage.Source = null;
            DataCenter.temp_data = null;
        }
        private void msg_cancel_click(object sender, RoutedEventArgs e)
        {
            Grid_msg.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Keeps the custom caret at the text box's caret as the selection moves.
        /// </summary>
        private void Username_SelectionChanged(object sender, RoutedEventArgs e)
        {
            MoveCustomCaret(sender as TextBox, Caret);
        }
        /// <summary>
        /// Places a separate Border on the Canvas as the caret, using the character rectangle at
        /// CaretIndex plus the text box's margin and Canvas position. X is clamped: below 20 the
        /// caret sits 20 in from the box's left edge, and past Width minus right padding minus 1 it
        /// stops there. With width 200 and padding 10, it stops at 189. An infinite coordinate, as
        /// from an empty rectangle, leaves that axis unchanged.
        /// </summary>
        public static void MoveCustomCaret(TextBox textbox, System.Windows.Controls.Border Caret)
        {
            double Right_Padding = textbox.Padding.Right;

            Point point = textbox.GetRectFromCharacterIndex(textbox.CaretIndex).Location;

            Thickness margin = textbox.Margin;
            double left = Canvas.GetLeft(textbox);

            if (!double.IsInfinity(point.X))
            {
                if (point.X < 20d)
                {
                    Canvas.SetLeft(Caret, margin.Left + 20.0 + Canvas.GetLeft(textbox));
                }
                else if (point.X > textbox.Width - Right_Padding - 1d)
                {
                    Canvas.SetLeft(Caret, textbox.Width - Right_Padding - 1d + margin.Left + Canvas.GetLeft(textbox));
                }
                else
                {
                    Canvas.SetLeft(Caret, point.X + margin.Left + Canvas.GetLeft(textbox));
                }

            }

            if (!double.IsInfinity(point.Y))
            {
                Canvas.SetTop(Caret, point.Y + margin.Top + Canvas.GetTop(textbox));
            }
        }

        /// <summary>
        /// Focusing shows the caret, clears whatever the box holds and switches the text to the
        /// caret colour.
        /// </summary>
        private void UserName_GotFocus(object sender, RoutedEventArgs e)
        {
            MoveCustomCaret(sender as TextBox, Caret);

            Caret.Visibility = Visibility.Visible;

            Text_UserName.Text = "";
            Text_UserName.Foreground = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.Resources["Style_GamingOSD_Color_Caret"];
        }
        /// <summary>
        /// Hides the caret; only an empty box gets the default foreground back, while typed text
        /// keeps the caret colour.
        /// </summary>
        private void UserName_LostFocus(object sender, RoutedEventArgs e)
        {
            Caret.Visibility = Visibility.Hidden;
            if (Text_UserName.Text.Equals(""))
            {
                Text_UserName.Foreground = (SolidColorBrush)System.Windows.Application.Current.Resources["Style_GamingOSD_Color_TextBox_Foreground"];
            }
        }
    }
}
