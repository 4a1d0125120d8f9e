/*
 * Shows one saved face profile as a tile and opens its edit or delete flow. The constructor reads
 * the entry at the given index of DataCenter.UserInfo_Creator, keeps its file GUID in UserName.Tag
 * and its view-model index in editbtn.Tag, and loads its picture. The edit handler finds the entry
 * again by that GUID, switches the shared capture dialog to edit mode and shows it modally. The
 * delete handler only hands the GUID to the parent page's confirmation grid.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
/// <summary>
/// UC_FaceRecognition_Component_Creator.xaml 的互動邏輯
/// </summary>
public partial class UC_FaceRecognition_Component_Creator : UserControl
{
/// <summary>
/// The path ends in a separator, so image file names are appended by plain concatenation; Combine
/// with a single argument returns it unchanged.
/// </summary>
string LoadImagepath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\PELRAVEL\\One Dragon Center\\Gaming_OSD\\Profile\\Creator\\face\\");
public UC_FaceRecognition_Component_Creator(int i)
{
    InitializeComponent();
    // The label shows the entry's UserName; the linked profile name is kept only in
    // ProfileName.Tag.
    ProfileName.Text = DataCenter.UserInfo_Creator[i].UserName;
    UserName.Tag = DataCenter.UserInfo_Creator[i].FileGuid;
    ProfileName.Tag = DataCenter.UserInfo_Creator[i].ProfileName;
    // The edit button carries the face's index in the view model's list (after its add entry).
    editbtn.Tag = DataCenter.viewModel_Creator.UserFaceProfileList.IndexOf(DataCenter.viewModel_Creator.UserFaceProfileList.FirstOrDefault(x => x.FileGuid == DataCenter.UserInfo_Creator[i].FileGuid));
    try
    {
        // A missing or unreadable image is swallowed and the tile stays without a picture; the
        // using block disposes the bitmap once it has been converted.
        using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(LoadImagepath + DataCenter.UserInfo_Creator[i].ImagePath, true))
        {
            UserImage.Source = GamingMonitor.Helper.BmpHelper.CreateBitmapSourceFromBitmap(bmp);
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

private void editbtn_Click(object sender, RoutedEventArgs e)
{
    // A missing entry stops the edit before the capture dialog is touched.
    GamingMonitor.Monitor.UserFileInfo file = DataCenter.UserInfo_Creator.Find(x => x.FileGuid.ToString().Equals(UserName.Tag.ToString()));
    if (file == null)
    {
        return;
    }
    // After the save flag is raised, the save button, the four alarms and closing are disabled for
    // the new edit session.
    DataCenter.Bcheck_Save = true;
    System.Windows.Controls.Button b = sender as System.Windows.Controls.Button;

    DataCenter._FaceRecognition_Capture_Creator.FaceRecShotBtn.Visibility = Visibility.Collapsed;
    DataCenter._FaceRecognition_Capture_Creator.FaceRecEditBtn.Visibility = Visibility.Visible;
    DataCenter._FaceRecognition_Capture_Creator.CreateWebCamImage.Visibility = Visibility.Collapsed;
    DataCenter._FaceRecognition_Capture_Creator.EditWebCamImage.Visibility = Visibility.Visible;
    DataCenter._FaceRecognition_Capture_Creator.EditWebCamImage.Tag = UserName.Tag;
    // The panel index comes from the button's Tag.
    DataCenter.viewModel_Creator.ShowEditFaceRecPanel(Convert.ToInt32(b.Tag));
    // All three dialog buttons get the same view-model index taken from this tile's edit button.
    DataCenter._FaceRecognition_Capture_Creator.FaceRecShotBtn.Tag = b.Tag;
    DataCenter._FaceRecognition_Capture_Creator.FaceRecEditBtn.Tag = b.Tag;
    DataCenter._FaceRecognition_Capture_Creator.btn_Save_Profile.Tag = b.Tag;
    DataCenter.viewModel_Creator.SetFaceSaveBtnEnable(false);
    DataCenter.viewModel_Creator.SetFaceAlarmEnable(false);
    DataCenter.viewModel_Creator.SetUserNameAlarmEnable(false);
    DataCenter.viewModel_Creator.SetProfileNameAlarmEnable(false);
    DataCenter.viewModel_Creator.SetWebcamAlarmEnable(false);
    DataCenter.viewModel_Creator.SetCloseEnable(false);
    // Like the constructor, a missing or unreadable image is swallowed here, so the edit popup
    // still opens, just without a picture.
    try
    {
        using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(this.LoadImagepath + file.ImagePath, true))
        {
            DataCenter._FaceRecognition_Capture_Creator.EditWebCamImage.Source = GamingMonitor.Helper.BmpHelper.CreateBitmapSourceFromBitmap(bmp);
        }
    }
    catch (Exception)
    {
        // Clearing the source keeps an earlier profile's picture from showing for this one.
        DataCenter._FaceRecognition_Capture_Creator.EditWebCamImage.Source = null;
    }

    DataCenter._FaceRecognition_Capture_Creator.CreateWebCamImage.Visibility = Visibility.Collapsed;
    DataCenter._FaceRecognition_Capture_Creator.EditWebCamImage.Visibility = Visibility.Visible;
    DataCenter._FaceRecognition_Capture_Creator.Text_UserName.Text = ProfileName.Text;
    DataCenter._FaceRecognition_Capture_Creator.Currespond_box.SelectedItem = file.ProfileName;
    DataCenter._FaceRecognition_Capture_Creator.Currespond_box.Tag = file.ProfileName;
    DataCenter._W_FacePopContent.setUC(DataCenter._FaceRecognition_Capture_Creator);
    // ShowDialog blocks until the popup closes, so every dialog field must be set before this
    // call.
    DataCenter._W_FacePopContent.ShowDialog();
}

private void deletebtn_Click(object sender, RoutedEventArgs e)
{
    // Nothing is deleted here; msg_delete_click on the page removes the entry only after the user
    // confirms.
    DataCenter._UC_FaceRecognition_Creator.Grid_DeleteUserProfile.Tag = UserName.Tag;
    DataCenter._UC_FaceRecognition_Creator.Grid_DeleteUserProfile.Visibility = Visibility.Visible;
}

private void _Border_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
{
    // The buttons are visible only while the pointer is over the tile.
    deletebtn.Visibility = Visibility.Visible;
    editbtn.Visibility = Visibility.Visible;
}

private void _Border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
{
    deletebtn.Visibility = Visibility.Collapsed;
    editbtn.Visibility = Visibility.Collapsed;
}
}
}
