/*
 * Code-behind for a WPF user control that turns clicks, checks and selections into calls on a
 * ViewModel it creates and uses as its DataContext; it also shows and hides some panels directly.
 * SwitchPage shows the face-recognition panel or the smart RGB panel for a widget index. The
 * face-profile dialog opens with ShowFaceRecPanel, StartFaceRecognization and
 * SetCloseEnable(false). Save, Back or Stop end it by hiding the panel or stopping recognition,
 * and Save and Back also re-enable close. While the dialog is open, the Save button and the alarms
 * are recomputed whenever the user name text or the profile selection changes.
 */
using GamingMonitor.Monitor;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace GamingMonitor.AIPage.Control
{
  /// <summary>
  /// Interaction logic for MainPage.xaml
  /// </summary>
  public partial class MainPage : UserControl
  {
    /// <summary>
    /// Assigned by the host. CloseBtn_Click invokes it only when it is not null, so with no handler
    /// the close button does nothing.
    /// </summary>
    public dlg_OnClosing OnClosing;

    public delegate void dlg_OnClosing();
    /// <summary>
    /// Created once in Init and shared by every handler. It is also the DataContext, so state set
    /// here is what the bindings show.
    /// </summary>
    ViewModel viewModel;
    public MainPage()
    {
      this.InitializeComponent();
      this.Init();
    }

    private void Init()
    {
      this.viewModel = new ViewModel();
      this.DataContext = this.viewModel;
      this.viewModel.UpdateProfileList();
    }

    /// <summary>
    /// idx is compared with AIWidgetType values cast to int. Any other value leaves both panels as
    /// they were.
    /// </summary>
    public void SwitchPage(int idx)
    {
      switch (idx)
      {
        case (int)GamingMonitor.Common.AI.AIWidgetType.FaceRecognization:
          this.FaceRecognizationPanel.Visibility = Visibility.Visible;
          // The face panel rechecks its init status and reloads the profile list each time it is
          // shown.
          this.viewModel.CheckFaceInitStatus();
          this.SmartRGBPanel.Visibility = Visibility.Collapsed;
          this.viewModel.UpdateProfileList();
          break;
        case (int)GamingMonitor.Common.AI.AIWidgetType.Null:
          this.FaceRecognizationPanel.Visibility = Visibility.Collapsed;
          this.SmartRGBPanel.Visibility = Visibility.Collapsed;
          break;
        case (int)GamingMonitor.Common.AI.AIWidgetType.SmartSensing:
          this.FaceRecognizationPanel.Visibility = Visibility.Collapsed;
          this.SmartRGBPanel.Visibility = Visibility.Visible;
          break;
      }
    }

    private void OneKeyCb_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

    }

    private void OneKeySubCb_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBox cb = sender as ComboBox;
      // SelectedIndex is passed as is, so -1 reaches the view model when nothing is selected.
      this.viewModel.OnChangeOneKeyFunValue(cb.SelectedIndex);
    }

    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {

    }

    private void FaceRecStartBtn_Click(object sender, RoutedEventArgs e)
    {
      this.viewModel.StartFaceRecognization(false);
    }

    private void FaceRecStopBtn_Click(object sender, RoutedEventArgs e)
    {
      this.CreateFaceFilePanel.Visibility = Visibility.Collapsed;
      this.viewModel.StopFaceRecognization();
    }

    private void FaceRecShotBtn_Click(object sender, RoutedEventArgs e)
    {
      Button btn = sender as Button;
      // The button's Tag is converted to an int and passed as the argument to ShotFaceImage. Any
      // earlier result text is cleared after the shot.
      this.viewModel.ShotFaceImage(Convert.ToInt32(btn.Tag));
      this.viewModel.FaceResultText = string.Empty;
    }

    private void FaceRecProfileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    private void CreateUserBtn_Click(object sender, RoutedEventArgs e)
    {
      // The selection handler is detached so that UnselectAll and the resets below do not rerun
      // the Save validation. It is reattached after the try even when a step throws, and any
      // exception is discarded.
      this.UserCorrespondProfileList.SelectionChanged -= this.UserCorrespondProfileList_SelectionChanged;
      try
      {
        // The current item count is passed for the new profile, e.g. with 3 profiles listed, 3 is
        // passed.
        this.viewModel.ShowFaceRecPanel(this.FaceProfileList.Items.Count);
        this.viewModel.SelectedProfile = string.Empty;
        this.viewModel.SelectedUserName = string.Empty;
        this.viewModel.SetBackStopRecEnable(false);
        this.viewModel.StartFaceRecognization(false);
        this.viewModel.SetCloseEnable(false);

        // The name and profile alarms start on because both fields have just been emptied.
        this.viewModel.SetUserNameAlarmEnable(true);
        this.viewModel.SetProfileNameAlarmEnable(true);
        this.viewModel.SetWebcamAlarmEnable(false);
        this.UserCorrespondProfileList.UnselectAll();
      }
      catch { }
      this.UserCorrespondProfileList.SelectionChanged += this.UserCorrespondProfileList_SelectionChanged;
    }

    private void UserFaceProfileCob_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

    }


    private void FaceRecLoginCb_Checked(object sender, RoutedEventArgs e)
    {
      this.viewModel.OnSetLoginFaceRecEnable(true);
      // Turning on face login when CheckExistProfile is false opens the same creation flow as
      // CreateUserBtn_Click, but without resetting the alarms or the list selection.
      if (!this.viewModel.CheckExistProfile())
      {
        this.viewModel.ShowFaceRecPanel(this.FaceProfileList.Items.Count);
        this.viewModel.SelectedProfile = string.Empty;
        this.viewModel.SelectedUserName = string.Empty;
        this.viewModel.SetBackStopRecEnable(false);
        this.viewModel.StartFaceRecognization(false);
        this.viewModel.SetCloseEnable(false);
      }
    }

    private void FaceRecLoginCb_Unchecked(object sender, RoutedEventArgs e)
    {
      this.viewModel.OnSetLoginFaceRecEnable(false);
    }

    private void CloseBtn_Click(object sender, RoutedEventArgs e)
    {
      if (OnClosing != null)
      {
        OnClosing();
      }
    }


    private void DetectUserBtn_Click(object sender, RoutedEventArgs e)
    {
      this.viewModel.UserFaceRecognization();
    }

    private void SmartRGBEnableBtn_Checked(object sender, RoutedEventArgs e)
    {
      this.viewModel.OnEnableSmartRGB(true);
    }

    private void SmartRGBEnableBtn_Unchecked(object sender, RoutedEventArgs e)
    {

    }

    private void WeatherBtn_Checked(object sender, RoutedEventArgs e)
    {
      this.SmartRGBWeatherIntro.Visibility = Visibility.Visible;
      this.SmartRGBTemperatureIntro.Visibility = Visibility.Collapsed;
      this.WeatherIntroImg.Visibility = Visibility.Visible;
      this.TemperatureIntroImg.Visibility = Visibility.Collapsed;
    }

    private void TemperatureBtn_Checked(object sender, RoutedEventArgs e)
    {
      this.SmartRGBWeatherIntro.Visibility = Visibility.Collapsed;
      this.SmartRGBTemperatureIntro.Visibility = Visibility.Visible;
      this.WeatherIntroImg.Visibility = Visibility.Collapsed;
      this.TemperatureIntroImg.Visibility = Visibility.Visible;
    }

    private void SmartRGBEnableBtn_Click(object sender, RoutedEventArgs e)
    {
      // IsChecked is a nullable bool, so an indeterminate (null) state counts as off here.
      if ((sender as CheckBox).IsChecked == true)
      {
        this.viewModel.OnEnableSmartRGB(true);
      }
      else
      {
        this.viewModel.OnEnableSmartRGB(false);
      }
    }

    private void LocationBtn_Click(object sender, RoutedEventArgs e)
    {
      this.viewModel.OnShowLocationPage();
    }

    private void SaveBtn_Click(object sender, RoutedEventArgs e)
    {
      Button btn = sender as Button;
      string _profileName = string.Empty;
      // The Tag identifies the entry being saved and goes to the duplicate-name check. On a
      // duplicate, the alarm is shown and the method returns, leaving the panel open and nothing
      // saved.
      if (this.viewModel.CheckUserNameExisted(this.faceRecUserName.Text, Convert.ToInt32(btn.Tag)))
      {
        this.viewModel.SetDuplicateUserNameAlarmEnable(true);
        return;
      }
      else
      {
        // With no selection, the profile name passed on stays an empty string.
        if (this.UserCorrespondProfileList.SelectedItem != null)
          _profileName = this.UserCorrespondProfileList.SelectedItem.ToString();
      }

      this.viewModel.ChangeFaceRecInfo(this.faceRecUserName.Text, _profileName, Convert.ToInt32(btn.Tag));
      // After saving, the panel is hidden, close is re-enabled and the duplicate alarm is cleared.
      this.viewModel.HideFaceRecPanel();
      this.viewModel.SetCloseEnable(true);
      this.viewModel.SetDuplicateUserNameAlarmEnable(false);
    }

    private void DeleteImageBtn_Click(object sender, RoutedEventArgs e)
    {
      this.EditImage.Visibility = Visibility.Collapsed;
    }


    private void UserImage_MouseEnter(object sender, MouseEventArgs e)
    {
      Image _img = sender as Image;
      // The image's Tag chooses the entry whose edit controls appear. EditPanel_MouseLeave hides
      // them using the Grid's Tag, so both Tags must hold the same index.
      this.viewModel.ChangeEditFileStatus(true, Convert.ToInt32(_img.Tag));
    }
    private void EditPanel_MouseLeave(object sender, MouseEventArgs e)
    {
      Grid _panel = sender as Grid;
      this.viewModel.ChangeEditFileStatus(false, Convert.ToInt32(_panel.Tag));
    }

    private void EditBtn_Click(object sender, RoutedEventArgs e)
    {
      Button btn = sender as Button;
      // The back button is shown only in edit mode. EditFaceFileBackBtn_Click collapses it again.
      this.EditFaceFileBackBtn.Visibility = Visibility.Visible;
      this.viewModel.ShowEditFaceRecPanel(Convert.ToInt32(btn.Tag));
      // Save starts disabled and all alarms start off until the name or profile selection changes.
      this.viewModel.SetFaceSaveBtnEnable(false);
      this.viewModel.SetFaceAlarmEnable(false);
      this.viewModel.SetUserNameAlarmEnable(false);
      this.viewModel.SetProfileNameAlarmEnable(false);
      this.viewModel.SetWebcamAlarmEnable(false);
      this.viewModel.SetCloseEnable(false);


    }

    private void DeleteBtn_Click(object sender, RoutedEventArgs e)
    {
      Button btn = sender as Button;
      this.viewModel.OnDeleteFace(Convert.ToInt32(btn.Tag));
    }

    private void CreateFaceFileBackBtn_Click(object sender, RoutedEventArgs e)
    {
      // Undoes the create flow: clears the temporary file, hides the panel, stops recognition,
      // re-enables close and clears the result text.
      this.viewModel.OnClearTempFile();
      this.viewModel.HideFaceRecPanel();
      this.viewModel.SetBackStopRecEnable(true);
      this.viewModel.StopFaceRecognization();
      this.viewModel.SetCloseEnable(true);
      this.viewModel.FaceResultText = string.Empty;
    }

    private void FaceRecUserName_TextChanged(object sender, TextChangedEventArgs e)
    {
      TextBox tb = sender as TextBox;
      // Save is enabled only when the image edit button is enabled, a profile is selected and the
      // typed name is non-empty. Otherwise the face alarm is shown. This reads the TextBox text,
      // not SelectedUserName.
      if (this.viewModel.EditFaceImageBtnEnable && !string.IsNullOrEmpty(this.viewModel.SelectedProfile) && !string.IsNullOrEmpty(tb.Text))
      {
        this.viewModel.SetFaceSaveBtnEnable(true);
        this.viewModel.SetFaceAlarmEnable(false);
      }
      else
      {
        this.viewModel.SetFaceSaveBtnEnable(false);
        this.viewModel.SetFaceAlarmEnable(true);
      }
      if (!string.IsNullOrEmpty(tb.Text))
      {
        this.viewModel.SetUserNameAlarmEnable(false);
      }
      else
      {
        this.viewModel.SetUserNameAlarmEnable(true);
      }
      
    }

    private void EditFaceFileBackBtn_Click(object sender, RoutedEventArgs e)
    {

      // Same detach-and-reattach pattern as CreateUserBtn_Click, so UnselectAll does not trigger
      // validation.
      this.UserCorrespondProfileList.SelectionChanged -= this.UserCorrespondProfileList_SelectionChanged;
      try
      {
        
        this.viewModel.OnClearTempFile();
        this.viewModel.HideFaceRecPanel();
        this.viewModel.SetBackStopRecEnable(true);
        this.viewModel.StopFaceRecognization();
        this.EditFaceFileBackBtn.Visibility = Visibility.Collapsed;
        this.viewModel.SetCloseEnable(true);
        this.viewModel.FaceResultText = string.Empty;
        this.UserCorrespondProfileList.UnselectAll();
      }
      catch { }
      this.UserCorrespondProfileList.SelectionChanged += this.UserCorrespondProfileList_SelectionChanged;
    }

    private void FaceRecEditBtn_Click(object sender, RoutedEventArgs e)
    {
      Button btn = sender as Button;
      // Opens the dialog for the existing entry at the Tag index. Unlike the create flow, the
      // selected profile and user name are not cleared.
      this.viewModel.ShowFaceRecPanel(Convert.ToInt32(btn.Tag));
      this.viewModel.SetBackStopRecEnable(false);
      this.viewModel.StartFaceRecognization(false);
      this.viewModel.SetFaceSaveBtnEnable(false);
      this.viewModel.SetFaceAlarmEnable(true);
      this.viewModel.SetCloseEnable(false);
      this.viewModel.FaceResultText = string.Empty;
    }

    private void UserCorrespondProfileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Same Save rule as FaceRecUserName_TextChanged, but it takes the name from the view model's
      // SelectedUserName instead of the text box.
      if (this.viewModel.EditFaceImageBtnEnable && !string.IsNullOrEmpty(this.viewModel.SelectedProfile) && !string.IsNullOrEmpty(this.viewModel.SelectedUserName))
      {
        this.viewModel.SetFaceSaveBtnEnable(true);
        this.viewModel.SetFaceAlarmEnable(false);
      }
      else
      {
        this.viewModel.SetFaceSaveBtnEnable(false);
        this.viewModel.SetFaceAlarmEnable(true);
      }
      if (!string.IsNullOrEmpty(this.viewModel.SelectedProfile))
      {
        this.viewModel.SetProfileNameAlarmEnable(false);
      }
      else
      {
        this.viewModel.SetProfileNameAlarmEnable(true);
      }
    }

    private void FaceRecLoginCb_Click(object sender, RoutedEventArgs e)
    {
      // Repeats the Checked and Unchecked logic in one handler, driven by the checkbox's final
      // state.
      if ((sender as CheckBox).IsChecked == true)
      {
        this.viewModel.OnSetLoginFaceRecEnable(true);
        if (!this.viewModel.CheckExistProfile())
        {
          this.viewModel.ShowFaceRecPanel(this.FaceProfileList.Items.Count);
          this.viewModel.SelectedProfile = string.Empty;
          this.viewModel.SelectedUserName = string.Empty;
          this.viewModel.SetBackStopRecEnable(false);
          this.viewModel.StartFaceRecognization(false);
          this.viewModel.SetCloseEnable(false);
        }
      }
      else
      {
        this.viewModel.OnSetLoginFaceRecEnable(false);
      }
    }
    private void TemperatureBtn_Click(object sender, RoutedEventArgs e)
    {
      RadioButton rb = sender as RadioButton;
      // The Tag holds the smart RGB type index. It is applied only when the button ends up
      // checked, so a click that leaves it unchecked sends nothing.
      int _index = Convert.ToInt32(rb.Tag);
      if (rb.IsChecked == true)
      {
        this.viewModel.ChangeSmartRGBType(_index);
      }
     
    }

    private void WeatherBtn_Click(object sender, RoutedEventArgs e)
    {
      RadioButton rb = sender as RadioButton;
      int _index = Convert.ToInt32(rb.Tag);
      if (rb.IsChecked == true)
      {
        this.viewModel.ChangeSmartRGBType(_index);
      }

    }

    private void UserDetectBtn_Click(object sender, RoutedEventArgs e)
    {
      this.viewModel.OnUserDetect();
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {

    }
  }
}
