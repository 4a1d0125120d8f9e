/*
 * Captures a webcam face shot, pairs it with a user name and one of the custom profiles, and saves
 * that pairing, doing almost all of its work through the shared view model held in DataCenter.
 * Capture_Photo prepares the panel and shows the hosting popup as a modal dialog. The shot, edit,
 * save, cancel and close buttons then move the panel between states. DataCenter.Bcheck_Save
 * records whether a shot was taken after the last edit. EditWebCamImage.Tag holds the file id of
 * an existing record being edited, or null for a new one. Save, cancel and close each call Clear
 * and close the popup window.
 */
using GamingMonitor;
using GamingMonitor.Monitor;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_FaceRecognition_Capture.xaml 的互動邏輯
    /// </summary>
    public partial class UC_FaceRecognition_Capture : UserControl
    {
        GamingMonitor.AIPage.ViewModel viewModel;
        public delegate void dlg_OnClosing();
        public dlg_OnClosing OnClosing;
        FaceRecUnit faceRecUnit;
        /// <summary>
        /// Path.Combine with one argument just returns the concatenated string; the trailing
        /// backslash lets file names be appended directly, as UpdateFaceInfo does.
        /// </summary>
        string LoadImagepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PELRAVEL\\One Dragon Center\\Gaming_OSD\\Profile\\Gaming\\face\\");
        
        string FileGrid = "";

        public UC_FaceRecognition_Capture()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the shared view model with a new instance, binds this control to it and
        /// refreshes its profile list.
        /// </summary>
        private void Init()
        {
            DataCenter.viewModel = new GamingMonitor.AIPage.ViewModel();
            this.DataContext = DataCenter.viewModel;

            DataCenter.viewModel.UpdateProfileList();
        }

        /// <summary>
        /// Fills the profile box with the file names of TabCollection entries 1 through
        /// DataCenter.CustomNumber, skipping entry 0; with CustomNumber 3 it adds entries 1, 2 and
        /// 3. Tag serves as a pending selection that is applied once and then cleared, so a later
        /// load does not select it again. A failed selection is ignored.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Currespond_box.Items.Clear();
            for (int i = 1; i <= DataCenter.CustomNumber; i++)
            {
                string strFileName = DataCenter.UC_MainPage_OSD.viewModel.TabCollection[i].Info.FileName;
                Currespond_box.Items.Add(strFileName);
            }

            if (Currespond_box.Tag != null)
            {
                try
                {
                    Currespond_box.SelectedItem = Currespond_box.Tag;
                }
                catch
                { }
                Currespond_box.Tag = null;
            }
        }
        
        /// <summary>
        /// Notifies any OnClosing subscriber first, then rolls back the capture session in the view
        /// model: temp file cleared, recognition stopped, closing re-enabled. Unlike cancel, it
        /// also sets BackStopRec. Resetting Bcheck_Save means the next session needs a fresh shot
        /// before it can save.
        /// </summary>
        void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            if (OnClosing != null)
            {
                OnClosing();
            }
            DataCenter.viewModel.OnClearTempFile();
            DataCenter.viewModel.HideFaceRecPanel();
            DataCenter.viewModel.SetBackStopRecEnable(true);
            DataCenter.viewModel.StopFaceRecognization();
            DataCenter.viewModel.SetCloseEnable(true);
            //Clear Status text
            DataCenter.viewModel.FaceResultText = string.Empty;
            DataCenter.viewModel.BackStopRec = true;

            DataCenter.Bcheck_Save = false;

            EditWebCamImage.Tag = null;
            DataCenter.CameraFlag = false;
            Clear();
            DataCenter._W_FacePopContent.Close_Window();
        }

        /// <summary>
        /// The selection handler is detached during setup and reattached just before ShowDialog.
        /// This keeps the profile-box handler from running in the middle of setup. The same index
        /// goes into the Tag of the shot, edit and save buttons, so their handlers address the same
        /// entry through Convert.ToInt32(Tag). Any exception during setup is swallowed, so the
        /// dialog still opens. ShowDialog blocks until the popup closes.
        /// </summary>
        public void Capture_Photo(bool status)
        {
            FaceRecShotBtn.Visibility = Visibility.Visible;
            FaceRecEditBtn.Visibility = Visibility.Hidden;
            Currespond_box.SelectionChanged -= Currespond_box_Change;
            
            try
            {
                int itemCount = 0;
                // With no face profile list yet, the panel is shown as if for one entry. The new face
                // takes the index after the last entry of the view model's list.
                if(DataCenter.viewModel.UserFaceProfileList == null)
                {
                    itemCount = 1;
                }
                else
                {
                    itemCount = DataCenter.viewModel.UserFaceProfileList.Count;
                }
                FaceRecShotBtn.Tag = itemCount;
                FaceRecEditBtn.Tag = itemCount;
                btn_Save_Profile.Tag = itemCount;

                DataCenter.viewModel.ShowFaceRecPanel(itemCount);
                DataCenter.viewModel.SelectedProfile = string.Empty;
                DataCenter.viewModel.SelectedUserName = string.Empty;
                DataCenter.viewModel.SetBackStopRecEnable(false);
                DataCenter.viewModel.StartFaceRecognization(false);
                DataCenter.viewModel.SetCloseEnable(false);
                DataCenter.viewModel.SetUserNameAlarmEnable(true);
                DataCenter.viewModel.SetProfileNameAlarmEnable(true);
                DataCenter.viewModel.SetWebcamAlarmEnable(false);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            Currespond_box.SelectionChanged += Currespond_box_Change;
            DataCenter._W_FacePopContent.setUC(DataCenter._FaceRecognition_Capture);
            DataCenter._W_FacePopContent.ShowDialog();
        }

        /// <summary>
        /// Save is enabled only when the edit button is enabled and both the selected profile and
        /// user name are non-empty; otherwise the face alarm is shown. The profile-name alarm
        /// depends on SelectedProfile alone.
        /// </summary>
        public void Currespond_box_Change(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (DataCenter.viewModel.EditFaceImageBtnEnable && !string.IsNullOrEmpty(DataCenter.viewModel.SelectedProfile) && !string.IsNullOrEmpty(DataCenter.viewModel.SelectedUserName))
            {
                DataCenter.viewModel.SetFaceSaveBtnEnable(true);
                DataCenter.viewModel.SetFaceAlarmEnable(false);
            }
            else
            {
                DataCenter.viewModel.SetFaceSaveBtnEnable(false);
                DataCenter.viewModel.SetFaceAlarmEnable(true);
            }

            if(!string.IsNullOrEmpty(DataCenter.viewModel.SelectedProfile))
            {
                DataCenter.viewModel.SetProfileNameAlarmEnable(false);
            }
            else
            {
                DataCenter.viewModel.SetProfileNameAlarmEnable(true);
            }
        }

        /// <summary>
        /// Performs the same rollback as close, but without notifying OnClosing or setting
        /// BackStopRec.
        /// </summary>
        void btn_Cancel_Profile_Click(object sender, RoutedEventArgs e)
        {
            DataCenter.viewModel.OnClearTempFile();
            DataCenter.viewModel.HideFaceRecPanel();
            DataCenter.viewModel.SetBackStopRecEnable(true);
            DataCenter.viewModel.StopFaceRecognization();
            DataCenter.viewModel.SetCloseEnable(true);
            //Clear Status text
            DataCenter.viewModel.FaceResultText = string.Empty;
            DataCenter.Bcheck_Save = false;

            EditWebCamImage.Tag = null;
            DataCenter.CameraFlag = false;
            Clear();
            DataCenter._W_FacePopContent.Close_Window();
        }

        /// <summary>
        /// Checks run in order: a profile is selected, the name is not blank, a shot was taken, the
        /// name is unused. Because each check also requires !alert, only the first failure sets the
        /// message. For example, with no profile and a blank name, only SelectCorrespondProfile is
        /// shown.
        /// </summary>
        void btn_Save_Profile_Click(object sender, RoutedEventArgs e)
        {
            Log.Print("Start SaveProfile");
            bool alert = false;
            string AlertString = "";
            if (Currespond_box.SelectedItem == null && !alert)
            {
                alert = true;
                AlertString = (string)FindResource("SelectCorrespondProfile");
                msg_text.Text = AlertString;
                Grid_msg.Visibility = Visibility.Visible;
            }
            string username = Text_UserName.Text;
            if (string.IsNullOrWhiteSpace(username) && !alert)
            {
                alert = true;
                AlertString = (string)FindResource("EnterUserName");
                msg_text.Text = AlertString;
                Grid_msg.Visibility = Visibility.Visible;
            }
            if(false == DataCenter.Bcheck_Save && !alert)
            {
                alert = true;
                AlertString = (string)FindResource("T_OSD_PhotoSave_Alarm");
                msg_text.Text = AlertString;
                Grid_msg.Visibility = Visibility.Visible;
            }
            // This matches when the entered text equals the user name of another record than the one being edited.
            if (!alert && DataCenter.UserInfo.Find(x => string.Equals(x.UserName, Text_UserName.Text) && !x.FileGuid.ToString().Equals(EditWebCamImage.Tag?.ToString())) != null)
            {
                alert = true;
                AlertString = (string)FindResource("UserNameExisted");
                msg_text.Text = AlertString;
                Grid_msg.Visibility = Visibility.Visible;
            }
            if (!alert)
            {
                var senderBtn = sender as Button;
                DataCenter.PicPath = "";
                string ProfileName = string.Empty;
                if (DataCenter.viewModel.CheckUserNameExisted(Text_UserName.Text, Convert.ToInt32(senderBtn.Tag)))
                {
                    DataCenter.viewModel.SetDuplicateUserNameAlarmEnable(true);    
                }
                if (Currespond_box.SelectedItem != null)
                {
                    ProfileName = Currespond_box.Text;
                }
                DataCenter.viewModel.ChangeFaceRecInfo(Text_UserName.Text, ProfileName, Convert.ToInt32(senderBtn.Tag));
                // Only an existing record, one whose file id is in the Tag, gets its files and its
                // UserInfo entry updated here.
                if(EditWebCamImage.Tag != null)
                {
                    string filegrid = EditWebCamImage.Tag.ToString();
                    UpdateFaceInfo(Text_UserName.Text, ProfileName, filegrid);
                }                           
                DataCenter.viewModel.HideFaceRecPanel();
                DataCenter.viewModel.SetCloseEnable(true);
                DataCenter.viewModel.SetDuplicateUserNameAlarmEnable(false);

                EditWebCamImage.Tag = null;
                DataCenter.CameraFlag = false;
                Clear();
                // The view model is re-initialised and the main face page rebuilt before the popup
                // closes, so the list reflects the saved change.
                DataCenter.viewModel.Init();
                DataCenter._UC_FaceRecognition.FaceProfile_UI();

                DataCenter._W_FacePopContent.Close_Window();
                Log.Print("Stop SaveProfile");
            }
            else
            {
                Log.Print("Save Error");
                return;
            }
        }

        public void Switch_FaceRecognition()
        {
            
        }

        /// <summary>
        /// Returning to live capture resets Bcheck_Save, so saving requires a new shot. Recognition
        /// is restarted with true, and save stays disabled until the next shot.
        /// </summary>
        void FaceRecEditBtn_Click(object sender, RoutedEventArgs e)
        {
            DataCenter.Bcheck_Save = false;
            FaceRecEditBtn.Visibility = Visibility.Hidden;
            FaceRecShotBtn.Visibility = Visibility.Visible;
            CreateWebCamImage.Visibility = Visibility.Visible;
            EditWebCamImage.Visibility = Visibility.Hidden;
            var senderBtn = sender as Button;
            DataCenter.viewModel.ShowFaceRecPanel(Convert.ToInt32(senderBtn.Tag));
            DataCenter.viewModel.SetBackStopRecEnable(false);
            DataCenter.viewModel.StartFaceRecognization(true);
            DataCenter.viewModel.SetFaceSaveBtnEnable(false);
            DataCenter.viewModel.SetFaceAlarmEnable(true);       
            DataCenter.viewModel.SetCloseEnable(false);
            DataCenter.viewModel.FaceResultText = string.Empty;
        }

        /// <summary>
        /// Setting Bcheck_Save lets the third save check pass; the view model takes the image for
        /// the index stored in the button Tag.
        /// </summary>
        void FaceRecShotBtn_Click(object sender, RoutedEventArgs e)
        {
            FaceRecEditBtn.Visibility = Visibility.Visible;
            FaceRecShotBtn.Visibility = Visibility.Hidden;
            DataCenter.Bcheck_Save = true;
            var senderBtn = sender as Button;
            DataCenter.viewModel.ShotFaceImage(Convert.ToInt32(senderBtn.Tag));
            //Clear Status text
            DataCenter.viewModel.FaceResultText = string.Empty;
        }

        /// <summary>
        /// Applies only when a new temporary capture (DataCenter.temp_data) differs from the record
        /// id and its .dat and .bmp files both exist. Each record file is then deleted and the temp
        /// file moved into its name. Any file error is ignored. Then the first UserInfo entry whose
        /// FileGuid string equals filegrid gets the new name and profile; if none matches, nothing
        /// changes.
        /// </summary>
        private void UpdateFaceInfo(string username, string profileName, string filegrid)
        {
            if (DataCenter.temp_data != null && !DataCenter.temp_data.Equals(filegrid)
                && File.Exists(DataCenter.filePath + DataCenter.temp_data + ".dat")
                && File.Exists(DataCenter.filePath + DataCenter.temp_data + ".bmp"))
            {
                try
                {
                    File.Delete(LoadImagepath + filegrid + ".dat");
                    File.Move(LoadImagepath + DataCenter.temp_data + ".dat", LoadImagepath + filegrid + ".dat");
                    File.Delete(LoadImagepath + filegrid + ".bmp");
                    File.Move(LoadImagepath + DataCenter.temp_data + ".bmp", LoadImagepath + filegrid + ".bmp");
                    File.Delete(LoadImagepath + DataCenter.temp_data + ".dat");
                    File.Delete(LoadImagepath + DataCenter.temp_data + ".bmp");
                }
                catch
                { }
            }

            for (int i = 0; i < DataCenter.UserInfo.Count; i++)
            {
                if (DataCenter.UserInfo[i].FileGuid.ToString().Equals(filegrid))
                {
                    DataCenter.UserInfo[i].UserName = username;
                    DataCenter.UserInfo[i].ProfileName = profileName;
                    break;
                }
            }
        }

        /// <summary>
        /// Nulling DataCenter.temp_data keeps UpdateFaceInfo from reusing a capture left over from
        /// an earlier session.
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

        private void Username_SelectionChanged(object sender, RoutedEventArgs e)
        {
            MoveCustomCaret(sender as TextBox, Caret);
        }
        /// <summary>
        /// Places the Border used as a caret at the caret index's position, in the Canvas
        /// coordinates of the TextBox plus its margin. X is clamped: below 20 (the left padding) it
        /// is pinned to 20, and past Width − Padding.Right − 1 it is pinned there. With Width 200,
        /// right padding 10 and pos.X 195, it is placed at 189 + margin.Left + the Canvas left. An
        /// axis whose coordinate is infinite, as in an empty Rect, is left unchanged.
        /// </summary>
        public static void MoveCustomCaret(TextBox textbox, Border Caret)
        {
            var paddingright = textbox.Padding.Right;
            var pos = textbox.GetRectFromCharacterIndex(textbox.CaretIndex).Location;
            var margin = textbox.Margin;

            if (!double.IsInfinity(pos.X))
            {
                
                if (pos.X < 20)//TextBox Padding Left
                {
                    Canvas.SetLeft(Caret, margin.Left + 20 + Canvas.GetLeft(textbox));
                }
                else if (pos.X > textbox.Width - paddingright - 1)
                {
                    Canvas.SetLeft(Caret, ((textbox.Width - paddingright - 1) + margin.Left) + Canvas.GetLeft(textbox));
                }
                else
                {
                    Canvas.SetLeft(Caret, pos.X + margin.Left + Canvas.GetLeft(textbox));
                }
            }

            if (!double.IsInfinity(pos.Y))
            {
                Canvas.SetTop(Caret, pos.Y + margin.Top + Canvas.GetTop(textbox));
            }
        }

        /// <summary>
        /// The name is cleared on every focus, so text typed earlier is erased when the field
        /// regains focus; the text brush is switched to the caret colour.
        /// </summary>
        private void UserName_GotFocus(object sender, RoutedEventArgs e)
        {
            MoveCustomCaret(sender as TextBox, Caret);
            Caret.Visibility = Visibility.Visible;
            Text_UserName.Text = "";            
            Text_UserName.Foreground = Application.Current.Resources["Style_GamingOSD_Color_Caret"] as SolidColorBrush;
        }

        /// <summary>
        /// The normal foreground is restored only when the field is left empty; otherwise the
        /// caret-coloured text remains.
        /// </summary>
        private void UserName_LostFocus(object sender, RoutedEventArgs e)
        {
            Caret.Visibility = Visibility.Hidden;
            if (Text_UserName.Text == "")
            {
                Text_UserName.Foreground = Application.Current.Resources["Style_GamingOSD_Color_TextBox_Foreground"] as SolidColorBrush;
            }
        }
    }
}
