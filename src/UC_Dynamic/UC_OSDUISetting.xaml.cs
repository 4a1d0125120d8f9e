/*
 * Lets the user set the on-screen menu transparency and time-out of one profile, sending each
 * choice to the monitor as it is picked and saving the profile on close. UserControl_Loaded takes
 * the ProfileInfo from DataContext and the monitor index, then checks the buttons that match the
 * stored values. The Checked handlers turn a button label into a command value, send it through
 * MonitorUnit.SettingChanged and copy it into that same profile. Btn_close_Click writes that
 * profile into the standard templates and saves it, and Restore resets both settings after a
 * confirmation dialog.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MonitorControlLibrary;
using GamingMonitor;

namespace UC_Dynamic
{
    public partial class UC_OSDUISetting : UserControl
    {
        private GamingMonitor.TabPage.Profile.ProfileEditor EditorHandle = GamingMonitor.TabPage.Profile.ProfileEditor.GetInstance();

        private MonitorUnit monitorUnit;
        private GamingMonitor.TabPage.Profile.ProfileInfo CurrentProfile;

        private MonitorCtrlUnit monitorCtrlUnit;

        /// <summary>
        /// Read once on Loaded and passed as the target monitor to every SettingChanged call in
        /// this control.
        /// </summary>
        private int pelravelCurrentSelectedIndex;
        public UC_OSDUISetting()
        {
            this.InitializeComponent();
            this.monitorUnit = MonitorControlLibrary.MonitorUnit.GetInstance();
            this.monitorCtrlUnit = GamingMonitor.MonitorCtrlUnit.GetInstance();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.pelravelCurrentSelectedIndex = this.monitorCtrlUnit.GetMonitorIndex();

            CurrentProfile = this.DataContext as GamingMonitor.TabPage.Profile.ProfileInfo;

            // Stored transparency runs opposite to the labels: 0 checks the 100% button and 5 the
            // 10% one, and a value outside 0 to 5 leaves all these buttons unchecked.
            switch (this.CurrentProfile.Global.Transparency.CmdValue)
            {
                case 0:
                    this.rb_OSDUI_Transparency5.IsChecked = true;//100
                    break;
                case 1:
                    this.rb_OSDUI_Transparency4.IsChecked = true; //80
                    break;
                case 2:
                    this.rb_OSDUI_Transparency3.IsChecked = true; //60
                    break;
                case 3:
                    this.rb_OSDUI_Transparency2.IsChecked = true;//40
                    break;
                case 4:
                    this.rb_OSDUI_Transparency1.IsChecked = true; //20
                    break;
                case 5:
                    this.rb_OSDUI_Transparency0.IsChecked = true; //10
                    break;
            }


            // Stored in seconds, so 15 checks rb_OSDUI_TimeOut_3, and anything but 5, 10, 15, 20,
            // 25 or 30 checks nothing.
            switch (this.CurrentProfile.Global.OSDTimerOut.CmdValue)
            {
                case 5:
                    this.rb_OSDUI_TimeOut_1.IsChecked = true;//[5]
                    break;
                case 10:
                    this.rb_OSDUI_TimeOut_2.IsChecked = true;//[10]
                    break;
                case 15:
                    this.rb_OSDUI_TimeOut_3.IsChecked = true;
                    break;
                case 20:
                    this.rb_OSDUI_TimeOut_4.IsChecked = true;
                    break;
                case 25:
                    this.rb_OSDUI_TimeOut_5.IsChecked = true;//[25]
                    break;
                case 30:
                    this.rb_OSDUI_TimeOut_6.IsChecked = true;//[30]
                    break;
            }
        }

        /// <summary>
        /// Overwrites the template whose slot is (int)CurrentProfile.Type, so a Type of 2 replaces
        /// templates[2]. It then hands the whole array back to the editor and saves it, and only
        /// then calls the main page back and closes the shared popup.
        /// </summary>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            // 1. 讀原檔
            var templates = EditorHandle.GetStandardTemplates();

            // 2. 覆蓋進去（依 type 對應）
            templates[(int)this.CurrentProfile.Type] = CurrentProfile;
            EditorHandle.UpdataStandardProfile(templates);

            // 3. 存檔
            EditorHandle.Save();
            DataCenter.UC_MainPage.UC_OSDUI_Setting_CallBack();
            DataCenter._W_OSDPopContent.Close_Window();
        }

        /// <summary>
        /// Turns the label into the preview opacity and the inverse command value, e.g. "60%" gives
        /// opacity 0.6 and value 2. The value goes to the monitor first, then into the profile, and
        /// an unmatched label keeps the opacity and sends 0.
        /// </summary>
        private void Rb_OSDUI_Transparency_Checked(object sender, RoutedEventArgs e)
        {
            int pelravelValue = 0;
            switch ((sender as RadioButton).Content.ToString())
            {
                case "10%":
                    this.TransparencyBlock.Opacity = 0.1;
                    pelravelValue = 5;
                    break;
                case "20%":
                    this.TransparencyBlock.Opacity = 0.2;
                    pelravelValue = 4;
                    break;
                case "40%":
                    this.TransparencyBlock.Opacity = 0.4;
                    pelravelValue = 3;
                    break;
                case "60%":
                    this.TransparencyBlock.Opacity = 0.6;
                    pelravelValue = 2;
                    break;
                case "80%":
                    this.TransparencyBlock.Opacity = 0.8;
                    pelravelValue = 1;
                    break;
                case "100%":
                    this.TransparencyBlock.Opacity = 1.0;
                    pelravelValue = 0;
                    break;
            }

            this.monitorUnit.SettingChanged(CommandType.GamingOSD_Transparency, pelravelValue, pelravelCurrentSelectedIndex);
            this.CurrentProfile.Global.Transparency.CmdValue = pelravelValue;
        }

        /// <summary>
        /// Converts the label to seconds, e.g. "25s" gives 25, and an unmatched label sends 0 as
        /// the time-out.
        /// </summary>
        private void Rb_OSDUI_TimeOut_Checked(object sender, RoutedEventArgs e)
        {
            int pelravelValue = 0;
            switch ((sender as RadioButton).Content.ToString())
            {
                case "5s":
                    pelravelValue = 5;
                    break;
                case "10s":
                    pelravelValue = 10;
                    break;
                case "15s":
                    pelravelValue = 15;
                    break;
                case "20s":
                    pelravelValue = 20;
                    break;
                case "25s":
                    pelravelValue = 25;
                    break;
                case "30s":
                    pelravelValue = 30;
                    break;
            }
            this.monitorUnit.SettingChanged(CommandType.GamingOSD_TimeOut, pelravelValue, pelravelCurrentSelectedIndex);
            this.CurrentProfile.Global.OSDTimerOut.CmdValue = pelravelValue;
        }

        /// <summary>
        /// W_PopRestore returns the user's answer in its static bApplyDelete flag, which is read
        /// once the modal dialog closes, and declining changes nothing.
        /// </summary>
        private void Btn_OSDUI_Restore_Click(object sender, RoutedEventArgs e)
        {
            // The restore is confirmed first.
            new W_PopRestore(DataCenter.UC_MainPage_OSD).ShowDialog();
            if (!W_PopRestore.bApplyDelete)
                return;
            // The defaults are 0, the 100% button, and 20 seconds, and each is stored, sent to the
            // monitor, then shown by checking its button.
            this.CurrentProfile.Global.Transparency.CmdValue = 0;
            this.monitorUnit.SettingChanged(CommandType.GamingOSD_Transparency, this.CurrentProfile.Global.Transparency.CmdValue, pelravelCurrentSelectedIndex);
            this.rb_OSDUI_Transparency5.IsChecked = true;

            this.CurrentProfile.Global.OSDTimerOut.CmdValue = 20; //[20]
            this.monitorUnit.SettingChanged(CommandType.GamingOSD_TimeOut, this.CurrentProfile.Global.OSDTimerOut.CmdValue, pelravelCurrentSelectedIndex);
            this.rb_OSDUI_TimeOut_4.IsChecked = true;
        }

        /// <summary>
        /// Drags the active window, and DragMove needs the left mouse button held down when it is
        /// called.
        /// </summary>
        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            var currentWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            currentWindow.DragMove();
        }

    }
}
