/*
 * Builds the face-profile page for creator profiles. It prunes face entries whose profile tab is
 * gone, lays out tiles in rows of three (usually with an add tile first), and handles confirmed
 * deletes, the auto-detect checkbox and a live recognition run. The constructor registers the page
 * in DataCenter and creates the shared capture dialog and popup windows only when they are absent.
 * Init then creates the view model before the first layout. FaceProfile_UI is the rebuild point
 * and runs again after each delete, while recognition and delete state passes through DataCenter
 * flags and overlay grids that the handlers show and hide.
 */
using CS_CommonAPI;
using GamingMonitor.AIPage;
using GamingMonitor.Helper;
using GamingMonitor.Monitor;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
/// <summary>
/// UC_FaceRecognition_Creator.xaml 的互動邏輯
/// </summary>
public partial class UC_FaceRecognition_Creator : UserControl
{
ViewModel viewModel_Creator;
public UC_FaceRecognition_Creator()
{
    InitializeComponent();
    // The page, its capture dialog and the windows are the ones the tiles and the capture dialog
    // reach through DataCenter.
    DataCenter._UC_FaceRecognition_Creator = this;
    if (DataCenter._FaceRecognition_Capture_Creator == null)
    {
        DataCenter._FaceRecognition_Capture_Creator = new UC_FaceRecognition_Capture_Creator();
    }
    if (DataCenter._W_FacePopContent == null)
    {
        // The window stores itself into DataCenter._W_FacePopContent through the ref argument; the
        // empty UserControl is only its initial content.
        new W_FacePopContent(new UserControl(), ref DataCenter._W_FacePopContent);
    }
    // The "no device" message of this page and its capture dialog (it replaces itself when closed).
    if (DataCenter._W_PopMsg_Mask == null)
    {
        new W_PopMsg_Mask();
    }
    Init();
    FaceProfile_UI();
}

private void Init()
{
    DataCenter.viewModel_Creator = new ViewModel();
    this.DataContext = DataCenter.viewModel_Creator;
    DataCenter.viewModel_Creator.UpdateProfileList();
    return;
}

public void FaceProfile_UI()
{
    // Orphaned entries are pruned before counting, so no tile is built for a face whose profile is
    // gone.
    this.check_Userinfo();
    DataCenter.viewModel_Creator.CheckFaceInitStatus();
    DataCenter.viewModel_Creator.UpdateProfileList();
    int nAddfaceStatus = 0;
    Add_FaceProfile.Children.Clear();
    if (DataCenter.UserInfo_Creator.Count != 0)
    {
        nAddfaceStatus = DataCenter.UserInfo_Creator.Count;
    }
    else
    {
        nAddfaceStatus = 0;
    }
    // Tiles fill rows of three with the add tile first; count/3 + 1 rows leave room for count + 1
    // tiles. For example, 4 profiles give 2 rows and 5 tiles, and 0 profiles give one row with
    // just the add tile.
    int nRowNumber = nAddfaceStatus / 3 + 1;
    int nCount = 0;
    // At exactly ten profiles counting starts at 1, so the add tile is skipped and profiles 0 to 9
    // fill the first ten of twelve slots.
    if (nAddfaceStatus == 10)
    {
        nCount = 1;
    }
    for (int i = 0; i < nRowNumber; i++)
    {
        Grid grid = createGrid();
        Add_FaceProfile.Children.Add(grid);
        for (int j = 0; j < 5; j++)
        {

            if (j == 0 || j == 2 || j == 4)
            {
                if (nCount <= nAddfaceStatus)
                {
                    if (nCount == 0)
                    {
                        UserControl uc = new UC_Add_FaceRecognition_Component_Creator();
                        grid.Children.Add(uc);
                        Grid.SetColumn(uc, j);
                        Grid.SetRow(uc, i);
                    }
                    else
                    {
                        UserControl uc = new UC_FaceRecognition_Component_Creator(nCount - 1);
                        grid.Children.Add(uc);
                        Grid.SetColumn(uc, j);
                        Grid.SetRow(uc, i);
                    }
                    nCount++;
                }
            }
        }
    }
}

private void check_Userinfo()
{
    int temp_cnt = DataCenter.UserInfo_Creator.Count;    //這個變數一定要使用因為迴圈中會有user被刪
    // Walking from the end lets entries be removed by index without shifting those still to visit.
    for (int i = temp_cnt; i > 0; i--)
    {
        bool bcheck = false;
        // Only tabs 1 to CustomNumber_Creator are searched for a FileName equal to the entry's
        // ProfileName.
        for (int j = 1; j <= DataCenter.CustomNumber_Creator; j++)
        {
            if (DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection[j].Info.FileName.Equals(DataCenter.UserInfo_Creator[i - 1].ProfileName))
            {
                bcheck = true;
                break;
            }
        }

        if (!bcheck)
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Creator\face\";
            string pathSkinPicture = path + DataCenter.UserInfo_Creator[i - 1].FileGuid + ".bmp";
            string pathSkin_Vector = path + DataCenter.UserInfo_Creator[i - 1].FileGuid + ".dat";
            // One try block covers both GUID-named files, so a failed picture delete skips the
            // vector file; unlike DeleteDataFace, no command goes to the service.
            try
            {
                System.IO.File.Delete(pathSkinPicture);
                System.IO.File.Delete(pathSkin_Vector);
            }
            catch (Exception)
            {

            }
            try {
                DataCenter.UserInfo_Creator.Remove(DataCenter.UserInfo_Creator[i - 1]);
            }
            catch {
                // A failed remove ends the pass, leaving lower-indexed entries unchecked until the
                // next rebuild.
                break;
            }
            
        }
    }
}

private Grid createGrid()
{
    // Star widths 18:1:18:1:18 give three equal tile columns, 0, 2 and 4, split by thin gaps; the
    // bottom margin spaces the rows.
    Grid grid = new Grid
    {
        Margin = new Thickness(0, 0, 0, 50),
        ColumnDefinitions =
    {
        new ColumnDefinition{ Width = new GridLength(18, GridUnitType.Star)},
        new ColumnDefinition{ Width = new GridLength(1,  GridUnitType.Star)},
        new ColumnDefinition{ Width = new GridLength(18, GridUnitType.Star)},
        new ColumnDefinition{ Width = new GridLength(1,  GridUnitType.Star)},
        new ColumnDefinition{ Width = new GridLength(18, GridUnitType.Star)}
    },
    };
    return grid;
}

private void Btn_close_Click(object sender, RoutedEventArgs e)
{
    DataCenter._W_OSDPopContent.Close_Window();
    return;
}

private void UserControl_Loaded(object sender, RoutedEventArgs e)
{
    string temp = CRegistry.GetKeyValue(@"\face", "AutoDetect");
    // Only the exact string "true" checks the box; a missing or other value unchecks it.
    if (temp == "true")
    {
        CheckBox_Face.IsChecked = true;
    }
    else
    {
        CheckBox_Face.IsChecked = false;
    }
    return;
}

private void btn_OSD_Face_Recognition_Click(object sender, RoutedEventArgs e)
{
    // A run starts only when no camera session is flagged and at least one face exists; otherwise
    // the click does nothing.
    if (DataCenter.CameraFlag == false)
    {
        if (DataCenter.UserInfo_Creator.Count != 0)
        {
            DataCenter.CameraFlag = true;
            DataCenter.Recognition = 1;
            msg_text.Text = TryFindResource("T_OSD_Recognition") as string;
            msg_cancel.Content = TryFindResource("Cancel") as string;
            Grid_FaceRecognition.Visibility = Visibility.Visible;
            DataCenter.viewModel_Creator.OnUserDetect();
            // DeviceOpen is read after OnUserDetect has run. When it is false, the overlay and
            // camera flag are rolled back and the modal no-device message is shown; otherwise the
            // overlay stays up until FaceDetect_cancel_click.
            if (DataCenter.DeviceOpen == false)
            {
                Grid_FaceRecognition.Visibility = Visibility.Collapsed;
                DataCenter.CameraFlag = false;
                DataCenter._W_PopMsg_Mask.msg_text.Text = (string)TryFindResource("T_OSD_Detect_Device");
                DataCenter._W_PopMsg_Mask.image.Source = null;
                DataCenter._W_PopMsg_Mask.ShowDialog();
            }
            return;
        }
    }
    return;
}

private void msg_delete_cancel_click(object sender, RoutedEventArgs e)
{
    Grid_DeleteUserProfile.Visibility = Visibility.Collapsed;
}

private void msg_delete_click(object sender, RoutedEventArgs e)
{
    if (DataCenter.viewModel_Creator == null)
    {
        Init();
    }
    Grid_DeleteUserProfile.Visibility = Visibility.Collapsed;
    // The Tag holds the GUID string that a tile's delete button put there.
    string strtemp = Grid_DeleteUserProfile.Tag.ToString();
    UserFileInfo s = DataCenter.UserInfo_Creator.Find(x => x.FileGuid.ToString().Equals(strtemp));

    try
    {
        DataCenter.UserInfo_Creator.Remove(s);
    }
    catch
    {
        return;
    }
    string filename = s.FileGuid.ToString();
    // The entry leaves the list before its files and service command are handled, and the rebuild
    // comes last so the deleted tile disappears.
    DeleteDataFace(filename);
    
    this.FaceProfile_UI();
}

private void DeleteDataFace(string FilePath)
{
    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Creator\face\";
    string pathSkinPicture = path + @FilePath + ".bmp";
    string pathSkin_Vector = path + @FilePath + ".dat";
    try
    {
        System.IO.File.Delete(pathSkinPicture);
        System.IO.File.Delete(pathSkin_Vector);
    }
    catch (Exception)
    {
    }
    try
    {
        // The command keeps its first three bytes and takes the ASCII GUID text from offset 3.
        // Resizing on each call drops the tail of a longer earlier GUID; for example, a
        // 36-character GUID gives 39 bytes.
        byte[] data = Encoding.ASCII.GetBytes(@FilePath.ToString());
        Array.Resize(ref DataCenter.CMD_Reg_FACE_Delete, 3 + data.Length);
        Array.Copy(data, 0, DataCenter.CMD_Reg_FACE_Delete, 3, data.Length);
        // The delete command is still sent if a file delete throws, because the file deletes have
        // their own try block.
        C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_Delete);
    }
    catch (Exception)
    {
    }
    return;
}



private void CheckBox_Changed(object sender, RoutedEventArgs e)
{
    // Comparing with the registry sends nothing when the stored value already matches, for example
    // stored "true" with the box checked; a failed read falls through and sends the command.
    if (CheckBox_Face.IsChecked == true)
    {
        try
        {
            string strtemp = CRegistry.GetKeyValue(@"\face", "AutoDetect");
            if (strtemp == "true")
            {
                return;
            }
        }
        catch
        { }
        C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_autodetect_ON);   //開啟 AutoDetect
        DataCenter.Autodetect = true;
    }
    else
    {
        try
        {
            string strtemp = CRegistry.GetKeyValue(@"\face", "AutoDetect");
            if (strtemp == "false")
            {
                return;
            }
        }
        catch
        { }
        C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_autodetect_OFF); //關閉 AutoDetect
        DataCenter.Autodetect = false;
    }
    return;
}


private void FaceDetect_cancel_click(object sender, RoutedEventArgs e)
{
    // Stopping recognition and clearing CameraFlag lets the button start a new run.
    Grid_FaceRecognition.Visibility = Visibility.Collapsed;
    DataCenter.UC_MainPage_OSD_Creator.StopFaceRecognition();
    DataCenter.CameraFlag = false;
}



}
}
