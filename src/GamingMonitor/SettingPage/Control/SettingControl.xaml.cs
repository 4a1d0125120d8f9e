/*
 * Code-behind for a WPF settings panel that turns checkbox, radio button, slider, combo box and
 * key events into calls on a SettingViewModel, which in turn sends monitor commands. The view
 * model is created in the constructor and set as the DataContext, and its OnOneSettingDone event
 * is forwarded as OnSendingCommandDone. Several handlers raise OnSendingCommand before they send.
 * The remote and auto-start checkboxes keep their state as "true"/"false" strings in the registry
 * through RegistryUnit. Hotkeys are captured on the list view's PreviewKeyDown and saved whenever
 * the list selection changes. Callers run LoadMonitorSetting to load global settings and refresh
 * the registry-driven parts of the UI.
 */
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using GamingMonitor.Monitor.Remote;
using GamingMonitor.SettingPage.Model;
using MonitorControlLibrary;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using static GamingMonitor.SettingPage.Model.ModelInfo;

namespace GamingMonitor.SettingPage.Control
{
    /// <summary>
    /// SettingControl.xaml 的互動邏輯
    /// </summary>

    public partial class SettingControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created once in Init and used by every handler, so Init must run before any event can
        /// fire.
        /// </summary>
        private SettingViewModel viewModel;
        /// <summary>
        /// Shared remote instance taken in Init; in this control it is only stopped, when the
        /// remote checkbox is unchecked.
        /// </summary>
        GamingMonitor.Monitor.Remote.Unit RemoteUnit;

        //Event
        public event EventHandler OnCloseSetting;
        /// <summary>
        /// Raised with a null sender and null args before some commands are sent, so listeners
        /// learn only that a send has started.
        /// </summary>
        public event EventHandler OnSendingCommand;
        /// <summary>
        /// Raised only in response to the view model's OnOneSettingDone.
        /// </summary>
        public event EventHandler OnSendingCommandDone;

        public SettingControl()
        {
            InitializeComponent();
            // Init runs after InitializeComponent because it reads and sets named XAML elements
            // such as RemoteCb.
            Init();
        }

        private void Init()
        {
         
            viewModel = new SettingViewModel();
            this.DataContext = viewModel;
            viewModel.OnOneSettingDone += ViewModel_OnOneSettingDone;
            RemoteUnit = GamingMonitor.Monitor.Remote.Unit.GetInstance();
            string remoteEnabled;
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.remoteKey, out remoteEnabled);
            // Only the exact string "false" leaves the box unchecked: "true" checks it, and so
            // does "False", because the comparison is case-sensitive.
            RemoteCb.IsChecked = remoteEnabled != "false";

            viewModel.CheckModelLayout();
        }

        private void ViewModel_OnOneSettingDone(object sender, EventArgs e)
        {
            // Sender and args are dropped and replaced with null.
            OnSendingCommandDone?.Invoke(null, null);
        }

        public void ReceiveHotkey(int id)
        {
            viewModel.SendHotKeyFunction(id);
        }

        public void LoadMonitorSetting()
        {
            viewModel.LoadGlobalSetting();
            // UpdateUI reads the registry and the thread culture, not the values just loaded.
            UpdateUI();
        }

   
        public void AddHotkey()
        {
            viewModel.AddHotkey();
        }

        private void UpdateUI()
        {
            string result = string.Empty;
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.autoStartUpKey, out result);
            // Unlike the remote key, only an exact "true" checks this box, so an absent or
            // different value leaves auto-start unchecked.
            AutoStartCb.IsChecked = result == "true";

            string local = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;

            // The check uses the thread's formatting culture, not its UI culture; for these five
            // codes the four navigation combo boxes get height 34, for every other culture 24.
            if (local == "de" || local == "es" || local == "id" || local == "ru" || local == "tr")
            {
                NaviUpCbx.Height = 34;
                NaviLeftCbx.Height = 34;
                NaviRightCbx.Height = 34;
                NaviDownCbx.Height = 34;
            }
            else
            {
                NaviUpCbx.Height = 24;
                NaviLeftCbx.Height = 24;
                NaviRightCbx.Height = 24;
                NaviDownCbx.Height = 24;
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // remove all selection first.
            int selectIndex = Convert.ToInt32(((RadioButton)sender).Tag.ToString());
            // If a row was selected, UnselectAll raises HotkeyListView_SelectionChanged, which
            // adds and saves the hotkey list before the tab switches.
            HotkeyListView.UnselectAll();
            // Each tab index shows one panel and its background and collapses the other two; an
            // index matching no case changes nothing.
            switch (selectIndex)
            {

                case (int)SettingDisplayIndex.AUTO_DETECT:
                    MainBg.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/SettingPage/Resources/Images/setting_popup_bg_1.png", UriKind.RelativeOrAbsolute)));
                    SystemPanel.Visibility = Visibility.Visible;
                    HotkeyPanel.Visibility = Visibility.Collapsed;
                    FiveWaysHotkeyPanel.Visibility = Visibility.Collapsed;

                    break;
                case (int)SettingDisplayIndex.HOT_KEY:
                    MainBg.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/SettingPage/Resources/Images/setting_popup_bg_2.png", UriKind.RelativeOrAbsolute)));
                    SystemPanel.Visibility = Visibility.Collapsed;
                    HotkeyPanel.Visibility = Visibility.Visible;
                    FiveWaysHotkeyPanel.Visibility = Visibility.Collapsed;

                    break;
                case (int)SettingDisplayIndex.FIVE_WAYS_HOT_KEY:
                    MainBg.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/UC_Gaming_OSD;component/SettingPage/Resources/Images/setting_popup_bg_3.png", UriKind.RelativeOrAbsolute)));
                    SystemPanel.Visibility = Visibility.Collapsed;
                    HotkeyPanel.Visibility = Visibility.Collapsed;
                    FiveWaysHotkeyPanel.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Checking the system tab first means the panel reopens on that tab; if it was not
            // already checked, RadioButton_Checked runs before listeners hear of the close.
            SystemSettingRbtn.IsChecked = true;
            OnCloseSetting?.Invoke(null, null);
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, and that value is passed on unchanged.
            viewModel.SetHotkey(HotkeyListView.SelectedIndex);
        }

        private void InputSource_Checked(object sender, RoutedEventArgs e)
        {
            OnSendingCommand?.Invoke(null, null);
            int inputSource = Convert.ToInt32((sender as RadioButton).Tag.ToString());

            // Input source goes through SelectInputSource rather than the generic SendCMD used by
            // the other handlers.
            viewModel.SelectInputSource(CommandType.InputSource, inputSource);

        }

        private void Slider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.Slider slider = sender as System.Windows.Controls.Slider;
            // The cast truncates the slider value, so 2.7 is sent as 2; the value is sent only
            // when the left mouse button is released over the slider.
            viewModel.SendCMD(CommandType.picture_aspect_ratio, (int)slider.Value);
        }

        private void TransparencyRbtn_Checked(object sender, RoutedEventArgs e)
        {
            OnSendingCommand?.Invoke(null, null);
            int transparency = Convert.ToInt32((sender as System.Windows.Controls.RadioButton).Tag.ToString());
            viewModel.SendCMD(CommandType.input_backlight, transparency);

        }


        private void HotkeyListView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            // The combo box Tag holds the numeric CommandType, and the selected index is the
            // command value; -1 is sent as is if the selection is cleared.
            int cmd = Convert.ToInt32(cb.Tag.ToString());
            viewModel.SendCMD((CommandType)cmd, cb.SelectedIndex);
        }

        private void HotkeyRestoreDefault(object sender, RoutedEventArgs e)
        {
            OnSendingCommand?.Invoke(null, null);
            viewModel.RestoreDefaultNaviKey();
        }

        private void HotkeyRestore_Click(object sender, RoutedEventArgs e)
        {
            // The entry is cleared before the list is saved, so the saved list omits it.
            viewModel.ClearHotkeySetting(HotkeyListView.SelectedIndex);
            viewModel.SaveHotkeyList();
        }


        private void HotkeyPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // remove all selection first.
            if (System.Windows.Media.VisualTreeHelper.HitTest(this, e.GetPosition(this)).VisualHit.GetType() != typeof(ListBoxItem))
            {
                HotkeyListView.UnselectAll();
            }


        }

        private void HotkeyListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection change saves the list, including those caused by UnselectAll in other
            // handlers.
            viewModel.AddHotkey();
            viewModel.SaveHotkeyList();
        }

        private void HotkeyListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ListView list = sender as ListView;
            // Marked handled for every key, even the ignored ones below, so no key reaches the
            // list's own navigation.
            e.Handled = true;
            Key keyCode = 0;
            // F10 and Alt combinations arrive as Key.System; only F10 is unwrapped here, so for
            // Alt+A keyCode stays Key.System and the real key travels in the SystemKey argument.
            if(e.Key == Key.System && e.SystemKey == Key.F10)
            {
                keyCode = e.SystemKey;
            }
            else
            {
                keyCode = e.Key;
            }

            // Numeric keypad digits, the keypad decimal and keys taken by an IME are never
            // assigned as hotkeys.
            if(e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 ||
                e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9 ||
                e.Key == Key.NumPad0 || e.Key == Key.Decimal || e.Key == Key.ImeProcessed)
            {
                return;
            }

            viewModel.SetHotkey(list.SelectedIndex, e.KeyboardDevice.Modifiers, keyCode, e.SystemKey);
        }


        private void HotkeyCb_Checked(object sender, RoutedEventArgs e)
        {
            // The hotkey is added before hotkey status is enabled.
            viewModel.AddHotkey();
            viewModel.SetHotkeyStatus(true);
        }

        private void HotkeyCb_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the selection first can fire SelectionChanged, which adds and saves the
            // list before RemoveHotkey runs.
            HotkeyListView.UnselectAll();
            viewModel.RemoveHotkey();
            viewModel.SetHotkeyStatus(false);
        }

        private void AudioSource_Checked(object sender, RoutedEventArgs e)
        {
            OnSendingCommand?.Invoke(null, null);
            int audioSource = Convert.ToInt32((sender as RadioButton).Tag.ToString());

            viewModel.SendCMD(CommandType.audio_source, audioSource);


        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {

            // Reads IsChecked, so the same handler serves either state; the registry string
            // written matches the one UpdateUI compares against.
            if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
            {
                viewModel.SetAutoStartUp(true);
                RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.autoStartUpKey, "true");
            }
            else
            {
                viewModel.SetAutoStartUp(false);
                RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.autoStartUpKey, "false");
            }    
    
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Writes "false", the only value that makes Init leave the remote box unchecked at the
            // next start.
            RegistryUnit.SetKeyValue(RegistryUnit.path, RegistryUnit.remoteKey, "false");
            RemoteUnit.Stop();
        }

        private void NaviUpCbx_DropDownClosed(object sender, EventArgs e)
        {
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            int cmd = Convert.ToInt32(cb.Tag.ToString());
            // if different then send;
            if(viewModel.naviup != cb.SelectedIndex)
            {
                OnSendingCommand?.Invoke(null, null);
                viewModel.naviup = cb.SelectedIndex;
                viewModel.SendCMD((CommandType)cmd, cb.SelectedIndex);
            }
        }

        private void NaviLeftCbx_DropDownClosed(object sender, EventArgs e)
        {
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            int cmd = Convert.ToInt32(cb.Tag.ToString());
            if (viewModel.navileft != cb.SelectedIndex)
            {
                OnSendingCommand?.Invoke(null, null);
                viewModel.navileft = cb.SelectedIndex;
                viewModel.SendCMD((CommandType)cmd, cb.SelectedIndex);
            }
        }
        private void NaviDownCbx_DropDownClosed(object sender, EventArgs e)
        {
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            int cmd = Convert.ToInt32(cb.Tag.ToString());
            if (viewModel.navidown != cb.SelectedIndex)
            {
                OnSendingCommand?.Invoke(null, null);
                viewModel.navidown = cb.SelectedIndex;
                viewModel.SendCMD((CommandType)cmd, cb.SelectedIndex);
            }
        }
        private void NaviRightCbx_DropDownClosed(object sender, EventArgs e)
        {
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            int cmd = Convert.ToInt32(cb.Tag.ToString());
            if (viewModel.naviright != cb.SelectedIndex)
            {
                OnSendingCommand?.Invoke(null, null);
                viewModel.naviright = cb.SelectedIndex;
                viewModel.SendCMD((CommandType)cmd, cb.SelectedIndex);
            }
        }

        private void NaviUpCbx_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marks the wheel event handled during the preview pass, so neither the combo box nor
            // its parents act on it.
            e.Handled = true;
        }

      

        private void ECOFriendlyCb_Checked(object sender, RoutedEventArgs e)
        {
            //Send CMD
            viewModel.SendECOFriendlyCMD(1);
        }

        private void ECOFriendlyCb_Unchecked(object sender, RoutedEventArgs e)
        {
            viewModel.SendECOFriendlyCMD(0);
        }

        private void ECOFriendlyCb_Click(object sender, RoutedEventArgs e)
        {
            // A checked box sends 1; unchecked or indeterminate sends 0.
            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            int cmd = 0;
            if (cb.IsChecked == true)
            {
                cmd = 1;
            }

            viewModel.SendECOFriendlyCMD(cmd);
        }

        public void SetECOFriendlyOFF()
        {
            // Sets the view model's stored value to 0 as well as sending 0, so the model and the
            // monitor agree.
            viewModel.SystemSetting.ECOFriendly.CmdValue = 0;
            viewModel.SendECOFriendlyCMD(0);
        }

        public void SetProfileInterface(IProfileCMDSending instance)
        {
            viewModel.SetProfileInterface(instance);
        }

        #region USBType-C
        private void PowerBtn_Click(object sender, RoutedEventArgs e)
        {
            // Convert.ToInt32 on the Tag object parses a string Tag and gives 0 for a null Tag.
            int cmd = Convert.ToInt32((sender as System.Windows.Controls.Button).Tag);

            viewModel.SendCMD(MonitorControlLibrary.CommandType.usbc_power_delivery, cmd);

        }

        #endregion // USBType-C

        #region Info Display
        private void InfoOnScrnBtn_Click(object sender, RoutedEventArgs e)
        {

            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            int cmd = 0;
            if (cb.IsChecked == true)
            {
                cmd = 1;
            }
            // A checked box sends 1; unchecked or indeterminate sends 0.
            viewModel.SendCMD(MonitorControlLibrary.CommandType.infoonscrn, cmd);
        }
        #endregion // Info Display

        #region USB Power Switch
        private void QCBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            int cmd = 0;
            if (cb.IsChecked == true)
            {
                cmd = 1;
            }
            // The same 1/0 mapping as the other checkboxes, sent as the QC30_Power command.
            viewModel.SendCMD(MonitorControlLibrary.CommandType.QC30_Power, cmd);
        }
        #endregion // USB Power Switch

        #region Headphone Volume
        private void AudioVolume_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.Slider slider = sender as System.Windows.Controls.Slider;
            // As with the aspect-ratio slider, the value is truncated to an integer and sent only
            // when the mouse button is released.
            viewModel.SendCMD(MonitorControlLibrary.CommandType.HP_Volume, (int)slider.Value);
        }


        #endregion // Headphone Volume
    }
}
