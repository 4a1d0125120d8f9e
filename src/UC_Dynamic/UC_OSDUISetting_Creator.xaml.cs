/*
 * Edits the menu transparency and time-out of a profile in the creator profile set, with the same
 * value mappings as the standard settings control. It saves through ProfileEditor_Creator, reports
 * to UC_MainPage_Creator and raises OnCancelClick after closing. On Loaded it reads the profile
 * from DataContext and the monitor index, and checks the buttons that match the stored values.
 * Each Checked handler converts the label, sends the value to the monitor with SettingChanged and
 * stores it in the profile. Restore applies the defaults at once, with no confirmation dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MonitorControlLibrary;
using GamingMonitor;

namespace UC_Dynamic
{
    public partial class UC_OSDUISetting_Creator : UserControl
    {
        /// <summary>
        /// Raised last in Btn_close_Click with null event args, after saving and closing the popup.
        /// </summary>
        public event EventHandler OnCancelClick;

        private GamingMonitor.TabPage.Profile.ProfileEditor_Creator EditorHandle = GamingMonitor.TabPage.Profile.ProfileEditor_Creator.GetInstance();

        private MonitorUnit monitorUnit;
        private GamingMonitor.TabPage.Profile.ProfileInfo CurrentProfile;

        private MonitorCtrlUnit monitorCtrlUnit;

        /// <summary>
        /// Monitor index captured on Loaded, and every SettingChanged here targets it, even if the
        /// selection changes later.
        /// </summary>
        private int pelravelCurrentSelectedIndex;
        public UC_OSDUISetting_Creator()
        {
            this.InitializeComponent();
            this.monitorUnit = MonitorControlLibrary.MonitorUnit.GetInstance();
            this.monitorCtrlUnit = GamingMonitor.MonitorCtrlUnit.GetInstance();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.pelravelCurrentSelectedIndex = this.monitorCtrlUnit.GetMonitorIndex();

            CurrentProfile = this.DataContext as GamingMonitor.TabPage.Profile.ProfileInfo;

            // Inverse mapping: 0 checks the 100% button rb_OSDUI_Transparency5 and 1 the 80% one,
            // down to 5 for 10%, while values outside 0 to 5 check nothing.
            switch (this.CurrentProfile.Global.Transparency.CmdValue)
            {
                case 0:
                    this.rb_OSDUI_Transparency5.IsChecked = true;
                    break;
                case 1:
                    this.rb_OSDUI_Transparency4.IsChecked = true;
                    break;
                case 2:
                    this.rb_OSDUI_Transparency3.IsChecked = true;
                    break;
                case 3:
                    this.rb_OSDUI_Transparency2.IsChecked = true;
                    break;
                case 4:
                    this.rb_OSDUI_Transparency1.IsChecked = true;
                    break;
                case 5:
                    this.rb_OSDUI_Transparency0.IsChecked = true;
                    break;
            }


            // Seconds map straight to buttons, from 5 for rb_OSDUI_TimeOut_1 up to 30 for
            // rb_OSDUI_TimeOut_6, and other values leave all of them unchecked.
            switch (this.CurrentProfile.Global.OSDTimerOut.CmdValue)
            {
                case 5:
                    this.rb_OSDUI_TimeOut_1.IsChecked = true;
                    break;
                case 10:
                    this.rb_OSDUI_TimeOut_2.IsChecked = true;
                    break;
                case 15:
                    this.rb_OSDUI_TimeOut_3.IsChecked = true;
                    break;
                case 20:
                    this.rb_OSDUI_TimeOut_4.IsChecked = true;
                    break;
                case 25:
                    this.rb_OSDUI_TimeOut_5.IsChecked = true;
                    break;
                case 30:
                    this.rb_OSDUI_TimeOut_6.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// The edited profile replaces templates[(int)Type], e.g. Type 1 overwrites slot 1. The
        /// array goes back to the creator editor and is saved before the main page callback, the
        /// popup close and OnCancelClick run, in that order.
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
            DataCenter.UC_MainPage_Creator.UC_OSDUI_Setting_CallBack();
            DataCenter._W_OSDPopContent.Close_Window();
            if (OnCancelClick != null)
            {
                OnCancelClick(this, null);
            }
        }

        private void Rb_OSDUI_Transparency_Checked(object sender, RoutedEventArgs e)
        {
            int pelravelValue = 0;
            // The label sets the preview opacity and an inverse value, e.g. "20%" gives 0.2 and 4.
            // The monitor is updated before the profile, and an unmatched label sends 0 with the
            // opacity unchanged.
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

        private void Rb_OSDUI_TimeOut_Checked(object sender, RoutedEventArgs e)
        {
            int pelravelValue = 0;
            // For example "10s" gives 10, and an unmatched label sends 0 as the time-out.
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
        /// Resets at once to transparency 0, the 100% button, and a 20-second time-out, storing,
        /// sending and then checking each in turn.
        /// </summary>
        private void Btn_OSDUI_Restore_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentProfile.Global.Transparency.CmdValue = 0;
            this.monitorUnit.SettingChanged(CommandType.GamingOSD_Transparency, this.CurrentProfile.Global.Transparency.CmdValue, pelravelCurrentSelectedIndex);
            this.rb_OSDUI_Transparency5.IsChecked = true;

            this.CurrentProfile.Global.OSDTimerOut.CmdValue = 20;
            this.monitorUnit.SettingChanged(CommandType.GamingOSD_TimeOut, this.CurrentProfile.Global.OSDTimerOut.CmdValue, pelravelCurrentSelectedIndex);
            this.rb_OSDUI_TimeOut_4.IsChecked = true;
        }

        private void ThumbTop_Move(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left mouse button to be down at the call, so this belongs on a
            // button-down event.
            var currentWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            currentWindow.DragMove();
        }

    }
}
