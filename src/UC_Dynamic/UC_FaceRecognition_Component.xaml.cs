/*
 * Shows one saved face, with its image and name, in the gaming face list, built from
 * DataCenter.UserInfo by index, with edit and delete buttons that appear on hover. The constructor
 * stores the face's GUID, its profile name and its view-model index in control Tags. Edit uses
 * these values to put the shared capture control into edit mode and open the pop-up, and delete
 * hands the GUID to the parent list's confirmation grid.
 */
using GamingMonitor.Helper;
using GamingMonitor.Monitor;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Drawing;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_FaceRecognition_Component.xaml 的互動邏輯
    /// </summary>
    public partial class UC_FaceRecognition_Component : UserControl
    {
        /// <summary>
        /// Folder of the gaming face images; each entry's ImagePath is appended directly, so the
        /// folder path ends with a separator.
        /// </summary>
        string LoadImagepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Gaming\face\");

        /// <summary>
        /// i indexes DataCenter.UserInfo. The ProfileName text shows the user name, UserName.Tag
        /// holds the GUID and ProfileName.Tag holds the profile name.
        /// </summary>
        public UC_FaceRecognition_Component(int i)
        {
            InitializeComponent();
            ProfileName.Text = DataCenter.UserInfo[i].UserName;
            UserName.Tag = DataCenter.UserInfo[i].FileGuid;
            ProfileName.Tag = DataCenter.UserInfo[i].ProfileName;
            // The edit button carries the face's index in the view model's list (after its add entry).
            editbtn.Tag = DataCenter.viewModel.UserFaceProfileList.IndexOf(DataCenter.viewModel.UserFaceProfileList.FirstOrDefault(x => x.FileGuid == DataCenter.UserInfo[i].FileGuid));
            // A load failure is ignored and the item is built without a picture; the using block
            // disposes the Bitmap after it is converted.
            try
            {
                using (Bitmap output1 = new Bitmap(this.LoadImagepath + DataCenter.UserInfo[i].ImagePath, true))
                {
                    UserImage.Source = BmpHelper.CreateBitmapSourceFromBitmap(output1);
                }
            }
            catch (Exception)
            {

            }
            LoadData();
        }
        private void LoadData()
        {

        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Puts the shared capture control into edit mode: retake visible, stored image shown and
        /// this face's GUID placed in EditWebCamImage.Tag.
        /// </summary>
        private void editbtn_Click(object sender, RoutedEventArgs e)
        {
            // A missing entry stops the edit before the capture dialog is touched.
            UserFileInfo UserFileInfo = DataCenter.UserInfo.Find(x => x.FileGuid.ToString().Equals(UserName.Tag.ToString()));
            if (UserFileInfo == null)
            {
                return;
            }
            // Bcheck_Save starts true because a stored photo already exists; the view-model index
            // from the button's Tag is copied to all three capture buttons.
            DataCenter.Bcheck_Save = true;
            Button c = sender as Button;
            DataCenter._FaceRecognition_Capture.FaceRecShotBtn.Visibility = Visibility.Hidden;
            DataCenter._FaceRecognition_Capture.FaceRecEditBtn.Visibility = Visibility.Visible;
            DataCenter._FaceRecognition_Capture.CreateWebCamImage.Visibility = Visibility.Hidden;
            DataCenter._FaceRecognition_Capture.EditWebCamImage.Visibility = Visibility.Visible;
            DataCenter._FaceRecognition_Capture.EditWebCamImage.Tag = UserName.Tag;
            DataCenter.viewModel.ShowEditFaceRecPanel(Convert.ToInt32(c.Tag));
            DataCenter._FaceRecognition_Capture.FaceRecShotBtn.Tag = c.Tag;
            DataCenter._FaceRecognition_Capture.FaceRecEditBtn.Tag = c.Tag;
            DataCenter._FaceRecognition_Capture.btn_Save_Profile.Tag = c.Tag;
            DataCenter.viewModel.SetFaceSaveBtnEnable(false);
            DataCenter.viewModel.SetFaceAlarmEnable(false);
            DataCenter.viewModel.SetUserNameAlarmEnable(false);
            DataCenter.viewModel.SetProfileNameAlarmEnable(false);
            DataCenter.viewModel.SetWebcamAlarmEnable(false);
            DataCenter.viewModel.SetCloseEnable(false);
            // A missing or unreadable image leaves no picture.
            try
            {
                using (Bitmap output1 = new Bitmap(this.LoadImagepath + UserFileInfo.ImagePath, true))
                {
                    DataCenter._FaceRecognition_Capture.EditWebCamImage.Source = BmpHelper.CreateBitmapSourceFromBitmap(output1);
                }
            }
            catch (Exception)
            {

            }

            DataCenter._FaceRecognition_Capture.CreateWebCamImage.Visibility = Visibility.Hidden;
            DataCenter._FaceRecognition_Capture.EditWebCamImage.Visibility = Visibility.Visible;

            // SelectedItem and Tag both get the profile name; setting SelectedItem only takes
            // effect if that name is already among the combo's items.
            DataCenter._FaceRecognition_Capture.Text_UserName.Text = ProfileName.Text;
            DataCenter._FaceRecognition_Capture.Currespond_box.SelectedItem = UserFileInfo.ProfileName;
            DataCenter._FaceRecognition_Capture.Currespond_box.Tag = UserFileInfo.ProfileName;
            DataCenter._W_FacePopContent.setUC(DataCenter._FaceRecognition_Capture);
            DataCenter._W_FacePopContent.ShowDialog();
        }

        /// <summary>
        /// Deletes nothing itself: it stores this face's GUID on the parent list's confirmation
        /// grid and shows the grid.
        /// </summary>
        private void deletebtn_Click(object sender, RoutedEventArgs e)
        {
            DataCenter._UC_FaceRecognition.Grid_DeleteUserProfile.Tag = UserName.Tag;
            DataCenter._UC_FaceRecognition.Grid_DeleteUserProfile.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The edit and delete buttons are visible only while the pointer is over the item.
        /// </summary>
        private void _Border_MouseEnter(object sender, MouseEventArgs e)
        {
            deletebtn.Visibility = Visibility.Visible;
            editbtn.Visibility = Visibility.Visible;
        }

        private void _Border_MouseLeave(object sender, MouseEventArgs e)
        {
            deletebtn.Visibility = Visibility.Hidden;
            editbtn.Visibility = Visibility.Hidden;
        }
    }
}
