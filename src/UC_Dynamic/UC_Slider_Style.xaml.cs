/*
 * Wraps a slider that edits one image setting of the current profile, chosen by an option index
 * set from outside. The repeat buttons, thumb drags and SetFeedBackValue all move the slider and
 * then send its whole-number value through FeedBack_CurValue. That method clamps values of 0 or
 * below to 0, writes the value into the profile and shows it as text. A separate handler restyles
 * the value text and shows an overlay image when the buttons are enabled or disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;

namespace UC_Dynamic
{
    public partial class UC_Slider_Style : UserControl
    {
        private ProfileInfo CurrentProfile;

        /// <summary>
        /// A value of -1 selects no setting, so until Set_FeedBack_CurValue is called, slider moves
        /// update neither the profile nor the text.
        /// </summary>
        private int OptionIndex = -1;

		public UC_Slider_Style()
        {
			this.InitializeComponent();
        }


        public void Set_FeedBack_CurValue(int OptionIndex)
        {
            this.OptionIndex = OptionIndex;
        }

        private void FeedBack_CurValue(int CurValue)
        {
            // Re-read from the main page's view model on every call, so the value lands in
            // whichever profile is current at that moment.
            this.CurrentProfile = DataCenter.UC_MainPage.viewModel.CurProfile;
            switch (OptionIndex)
            {   
                case 0://亮度
                    {
                        // A value of 0 or below resets the slider and is stored as 0, e.g. -1
                        // after a decrease becomes 0.
                        if (CurValue <= 0)
                        {
                            _slider.Value = 0;
                            CurValue = 0;
                        }
                            
                        CurrentProfile.Image.Brightness.CmdValue = CurValue;
                        SliderValue.Text = CurValue.ToString();
                    }
                    break;
                case 1://對比
                    {  
                        if (CurValue <= 0)
                        {
                            _slider.Value = 0;
                            CurValue = 0;
                        }

                        CurrentProfile.Image.Contrast.CmdValue = CurValue;
                        SliderValue.Text = CurValue.ToString();
                    }
                    break;
                case 2://銳利
                    { 
                        if (CurValue <= 0)
                        {
                            _slider.Value = 0;
                            CurValue = 0;
                        }

                        CurrentProfile.Image.Sharpness.CmdValue = CurValue;
                        SliderValue.Text = CurValue.ToString();
                    }
                    break;
                case 3://色階 
                    {
                        if (CurValue <= 0)
                        {
                            _slider.Value = 0;
                            CurValue = 0;
                        }

                        CurrentProfile.Image.GrayLevel.CmdValue = CurValue;
                        SliderValue.Text = CurValue.ToString();
                    }
                    break;
            }
        } 

        private void PART_IncreaseRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            _slider.Value = _slider.Value + 1;
            // Convert.ToInt32 rounds halves to even, so a slider value of 2.5 is sent as 2.
            this.FeedBack_CurValue(Convert.ToInt32(_slider.Value));
        }

        private void PART_DecreaseRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            _slider.Value = _slider.Value - 1;
            this.FeedBack_CurValue(Convert.ToInt32(_slider.Value));
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }

        /// <summary>
        /// Used to set a value from outside, and it still writes that value back into the current
        /// profile through FeedBack_CurValue.
        /// </summary>
        public void SetFeedBackValue(int value)
        {
            this._slider.Value = value;
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }

        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }

        /// <summary>
        /// e.NewValue is the new IsEnabled flag: true gives the normal text style and hides the
        /// disabled overlay, and false swaps in the _Disable style and shows the overlay.
        /// </summary>
        private void RepeatButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.SliderValue.Style = (Style)this.TryFindResource("Style_TextBlock_Mode_User_Title2");
                this._sliderDisableImage.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.SliderValue.Style = (Style)this.TryFindResource("Style_TextBlock_Mode_User_Title2_Disable");
                this._sliderDisableImage.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
