/*
 * A slider that writes its whole-number value into one picture setting of the creator main page's
 * current profile and shows that value as text. Set_FeedBack_CurValue picks the setting: 0
 * brightness, 1 contrast, 2 sharpness, 3 gray level. The repeat buttons, thumb drags and
 * SetFeedBackValue all move the slider first. Each then passes the slider's rounded value to
 * FeedBack_CurValue, which clamps it, stores it and updates the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GamingMonitor.TabPage.Profile;

namespace UC_Dynamic
{
    /// <summary>
    /// The creator page's picture slider: like UC_Slider_Style, but the value goes into the
    /// creator main page's current profile.
    /// </summary>
    public partial class UC_Slider_Style_Creator : UserControl
    {
        /// <summary>
        /// Re-read from the main page on every change, so a profile switch there takes effect on
        /// the next slider change.
        /// </summary>
        private ProfileInfo CurrentProfile;

        /// <summary>
        /// -1 selects no case in FeedBack_CurValue until Set_FeedBack_CurValue picks an option.
        /// </summary>
        private int OptionIndex = -1;

        public UC_Slider_Style_Creator()
        {
            this.InitializeComponent();
        }

        public void Set_FeedBack_CurValue(int OptionIndex)
        {
            this.OptionIndex = OptionIndex;
        }

        private void FeedBack_CurValue(int CurValue)
        {
            // An option outside 0..3 returns before the clamp and the text update, so the slider
            // moves but nothing is stored or shown.
            if (OptionIndex < 0 || OptionIndex > 3)
                return;

            // Values at or below 0 are pinned to 0; the slider's Maximum bounds the top.
            if (CurValue <= 0)
            {
                _slider.Value = 0;
                CurValue = 0;
            }
            this.CurrentProfile = DataCenter.UC_MainPage_Creator.viewModel.CurProfile;
            switch (OptionIndex)
            {
                case 0://亮度
                    CurrentProfile.Image.Brightness.CmdValue = CurValue;
                    break;
                case 1://對比
                    CurrentProfile.Image.Contrast.CmdValue = CurValue;
                    break;
                case 2://銳利
                    CurrentProfile.Image.Sharpness.CmdValue = CurValue;
                    break;
                case 3://色階
                    CurrentProfile.Image.GrayLevel.CmdValue = CurValue;
                    break;
            }
            SliderValue.Text = CurValue.ToString();
        }

        private void PART_IncreaseRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            _slider.Value = _slider.Value + 1;
            // Convert.ToInt32 rounds half values to the even neighbour: a slider value of 2.5 is
            // stored as 2 and 3.5 as 4.
            this.FeedBack_CurValue(Convert.ToInt32(_slider.Value));
        }

        private void PART_DecreaseRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            _slider.Value = _slider.Value - 1;
            this.FeedBack_CurValue(Convert.ToInt32(_slider.Value));
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // DragDelta fires on every step of a drag, so the profile value tracks the thumb
            // continuously.
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }

        public void SetFeedBackValue(int value)
        {
            // The Slider coerces Value into its Minimum..Maximum range, so the stored value is the
            // coerced one, not necessarily value.
            this._slider.Value = value;
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }

        private void RepeatButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The value text's style and the disabled overlay follow the repeat button's new
            // IsEnabled state.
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
