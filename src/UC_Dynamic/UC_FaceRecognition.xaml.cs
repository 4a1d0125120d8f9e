/*
 * Shows the stored face-recognition users as tiles, keeps that list in step with the profiles that
 * still exist, and drives detection, deletion and the auto-detect setting. The constructor
 * publishes the page through DataCenter and creates the shared capture control and popup window
 * once. It then builds a fresh ViewModel and lays out the tiles. FaceProfile_UI is the rebuild
 * entry point: it first drops users whose profile is gone, then refreshes the view model and
 * redraws. Deletions and the auto-detect toggle are sent through C_Client as commands. Local face
 * data is one .bmp and one .dat per user under the common application data folder, named by
 * FileGuid.
 */
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.AIPage;
using GamingMonitor.Monitor;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_FaceRecognition.xaml interaction logic for FaceRecognition
    /// </summary>
    public partial class UC_FaceRecognition : UserControl
    {
        ViewModel viewModel;

        public UC_FaceRecognition()
        {
            InitializeComponent();
            // The page, its capture dialog and the dialog's window are the ones the tiles and the
            // capture dialog reach through DataCenter.
            DataCenter._UC_FaceRecognition = this;
            // Only the first page creates these; later pages reuse them.
            if (DataCenter._FaceRecognition_Capture == null)
            {
                DataCenter._FaceRecognition_Capture = new UC_FaceRecognition_Capture();
            }
            if (DataCenter._W_FacePopContent == null)
            {
                new W_FacePopContent(new UserControl(), ref DataCenter._W_FacePopContent);
            }
            Init();
            FaceProfile_UI();
        }

        /// <summary>
        /// Each call replaces DataCenter.viewModel with a new instance and binds this page to it.
        /// </summary>
        private void Init()
        {
            DataCenter.viewModel = new ViewModel();
            this.DataContext = DataCenter.viewModel;
            DataCenter.viewModel.UpdateProfileList();
        }

        public void FaceProfile_UI()
        {
            check_Userinfo();
            DataCenter.viewModel.CheckFaceInitStatus();

            DataCenter.viewModel.UpdateProfileList();

            int temp_user = 0;
            Add_FaceProfile.Children.Clear();

            int count = DataCenter.UserInfo.Count;

            temp_user = DataCenter.UserInfo.Count;

            double picnumber = temp_user / 3 + 1;
            int count_temp = 0;

            // With ten users, starting at 1 skips the add tile, so only user tiles appear: there
            // are 10 / 3 + 1 = 4 rows, and slots 1 to 10 show users 0 to 9. With fewer users, slot
            // 0 is the add tile; for example, 4 users give 2 rows holding the add tile and users 0
            // to 3.
            if (temp_user == 10)
            {
                count_temp = 1;
            }

            for (int i = 0; i < picnumber; i++)
            {
                Grid grid = createGrid();
                Add_FaceProfile.Children.Add(grid);

                for (int j = 0; j < 5; j++)
                {
                    if (j == 0 || j == 2 || j == 4)
                    {
                        if (count_temp <= count)
                        {
                            if (count_temp == 0)
                            {
                                UserControl UC_Add_FaceProfile = new UC_Add_FaceRecognition_Component();
                                grid.Children.Add(UC_Add_FaceProfile);
                                Grid.SetColumn(UC_Add_FaceProfile, j);
                                Grid.SetRow(UC_Add_FaceProfile, i);
                            }
                            else
                            {
                                // Slot n shows user n - 1 because slot 0 is reserved for the add
                                // tile.
                                UserControl UC_App_FaceProfile_Component = new UC_FaceRecognition_Component(count_temp - 1);

                                grid.Children.Add(UC_App_FaceProfile_Component);
                                Grid.SetColumn(UC_App_FaceProfile_Component, j);
                                Grid.SetRow(UC_App_FaceProfile_Component, i);
                            }
                            count_temp++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the users from last to first so that removing one doesn't shift the ones still to
        /// be visited. A user is kept when any tab from index 1 to DataCenter.CustomNumber has a
        /// FileName equal to its ProfileName. Tab 0 is never compared.
        /// </summary>
        private void check_Userinfo()
        {
           
            for (int i = DataCenter.UserInfo.Count; 0 < i; i--)
            {
                bool check = false;
                for (int j = 1; j <= DataCenter.CustomNumber; j++)
                {
                   if(DataCenter.UC_MainPage_OSD.viewModel.TabCollection[j].Info.FileName.Equals(DataCenter.UserInfo[i - 1].ProfileName))
                    {
                        check = true;
                        break;
                    }
                }

                if(!check)
                {
                    string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Gaming\face\";
                    string tempPath_bmp = FilePath + DataCenter.UserInfo[i - 1].FileGuid + @".bmp";
                    string tempPath_dat = FilePath + DataCenter.UserInfo[i - 1].FileGuid + @".dat";
                    // A failed delete is ignored, but if the .bmp delete throws, the .dat delete
                    // in the same block is skipped.
                    try
                    {
                        System.IO.File.Delete(tempPath_bmp);
                        System.IO.File.Delete(tempPath_dat);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        DataCenter.UserInfo.Remove(DataCenter.UserInfo[i - 1]);
                    }
                    catch
                    {
                        // If removal throws, the scan stops and the users at lower indices are
                        // left unchecked.
                        break;
                    }
                }

            }

        }

        private Grid createGrid()
        {
            Grid grid = new Grid();
            grid.Margin = new System.Windows.Thickness(0, 0, 0, 50);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            return grid;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            DataCenter._W_OSDPopContent.Close_Window();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The box starts checked only when the registry value is exactly "true"; any other
            // value leaves it unchecked.
            if (CRegistry.GetKeyValue(@"\face", "AutoDetect") == "true")
            {
                CheckBox_Face.IsChecked = true;
            }
            else
            {
                CheckBox_Face.IsChecked = false;
            }
        }

        private void btn_OSD_Face_Recognition_Click(object sender, RoutedEventArgs e)
        {

            // Detection starts only when no camera session is flagged and at least one user
            // exists. CameraFlag then stays set until FaceDetect_cancel_click clears it.
            if (!DataCenter.CameraFlag && DataCenter.UserInfo.Count != 0)
            {
                DataCenter.CameraFlag = true;
                DataCenter.Recognition = 1;
                msg_text.Text = this.TryFindResource("T_OSD_Recognition") as string;
                msg_cancel.Content = this.TryFindResource("Cancel") as string;
                Grid_FaceRecognition.Visibility = Visibility.Visible;

                DataCenter.viewModel.OnUserDetect();
            }
        }

        private void msg_delete_cancel_click(object sender, RoutedEventArgs e)
        {
            Grid_DeleteUserProfile.Visibility = Visibility.Hidden;
        }

        private void msg_delete_click(object sender, RoutedEventArgs e)
        {
            // Recreates the view model if none exists before the user list is changed.
            if (DataCenter.viewModel == null)
            {
                Init();
            }
            Grid_DeleteUserProfile.Visibility = Visibility.Hidden;
            // The overlay's Tag carries the FileGuid of the user to delete, and it is matched
            // against each user's FileGuid as text.
            string strtemp = Grid_DeleteUserProfile.Tag.ToString();

            UserFileInfo curProfileDir = DataCenter.UserInfo.Find(x => x.FileGuid.ToString().Equals(strtemp));
            try
            {
                DataCenter.UserInfo.Remove(curProfileDir);
            }
            catch
            {
                return;
            }
            string FilePath = curProfileDir.FileGuid.ToString();
            DeleteDataFace(FilePath);
            // Redrawing also re-runs the stale-user cleanup in check_Userinfo.
            FaceProfile_UI();
        }

       void DeleteDataFace(string FilePath)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PELRAVEL\One Dragon Center\Gaming_OSD\Profile\Gaming\face\";
            string tempPath_bmp = path + FilePath + @".bmp";
            string tempPath_dat = path + FilePath + @".dat";
            try
            {
                System.IO.File.Delete(tempPath_bmp);
                System.IO.File.Delete(tempPath_dat);
            }
            catch (Exception)
            {
            }
            try
            {
                // Resize keeps the command's first three bytes, and the ASCII text of the id is
                // copied in from index 3. A standard 36-character GUID string makes the array 39
                // bytes. The length is reset on every call, so a shorter id shrinks it again.
                byte[] data_temp = Encoding.ASCII.GetBytes(FilePath);
                Array.Resize(ref DataCenter.CMD_Reg_FACE_Delete, 3 + data_temp.Length);
                Array.Copy(data_temp, 0, DataCenter.CMD_Reg_FACE_Delete, 3, data_temp.Length);
                // The delete command is still sent if a file delete throws, because the file
                // deletes have their own try block.
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_Delete);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Sends the ON or OFF command and updates DataCenter.Autodetect only when the registry
        /// value doesn't already match the box, so reapplying the stored state sends nothing. If
        /// the registry read throws, the error is ignored and the command is sent anyway.
        /// </summary>
        private void CheckBox_Changed(object sender, RoutedEventArgs e)
        {
            RegistryKey CmdCheckValue = Registry.LocalMachine;
            if (CheckBox_Face.IsChecked == true)
            {
                try
                {
                    //By Target: "AutoDetect" , "true"
                    if (CRegistry.GetKeyValue(@"\face", "AutoDetect") == "true")
                    {
                        return;
                    }
                }
                catch
                {

                }
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_autodetect_ON);
                DataCenter.Autodetect = true;
            }
            else
            {
                try
                {
                    //By Target: "AutoDetect" , "false"
                    if (CRegistry.GetKeyValue(@"\face", "AutoDetect") == "false")
                    {
                        return;
                    }
                }
                catch
                {

                }
                C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_Reg_FACE_autodetect_OFF);
                DataCenter.Autodetect = false;
            }
        }

        /// <summary>
        /// Hides the overlay, stops recognition on the main page and clears CameraFlag, so the
        /// recognition button can start a new session.
        /// </summary>
        private void FaceDetect_cancel_click(object sender, RoutedEventArgs e)
        {
            Grid_FaceRecognition.Visibility = Visibility.Hidden;
            DataCenter.UC_MainPage_OSD.StopFaceRecognition();
            DataCenter.CameraFlag = false;
        }
    }
}
