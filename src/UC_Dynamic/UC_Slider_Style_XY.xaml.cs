using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UC_Dynamic
{
    /// <summary>
    /// A position slider of the gaming detail page: the dragged value goes into the DataCenter
    /// field of its overlay, and the page sends it when the mouse is released or Enter pressed.
    /// </summary>
    public partial class UC_Slider_Style_XY : UserControl
    {
        /// <summary>
        /// -1 selects no case in FeedBack_CurValue until Set_FeedBack_CurValue picks an option.
        /// </summary>
        private int OptionIndex = -1;

        public UC_Slider_Style_XY()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Option 0/1 is the game timer X/Y, 2/3 the crosshair X/Y, 4/5 the frame counter X/Y.
        /// </summary>
        public void Set_FeedBack_CurValue(int OptionIndex)
        {
            this.OptionIndex = OptionIndex;
        }

        private void FeedBack_CurValue(int CurValue)
        {
            if (CurValue <= 0)
            {
                _slider.Value = 0;
                CurValue = 0;
            }
            switch (OptionIndex)
            {
                case 0:
                    DataCenter.AlarmClock_Slider_X = CurValue;
                    break;
                case 1:
                    DataCenter.AlarmClock_Slider_Y = CurValue;
                    break;
                case 2:
                    DataCenter.Assistance_Slider_X = CurValue;
                    break;
                case 3:
                    DataCenter.Assistance_Slider_Y = CurValue;
                    break;
                case 4:
                    DataCenter.Slider_RefreshRate_X = CurValue;
                    break;
                case 5:
                    DataCenter.Slider_RefreshRate_Y = CurValue;
                    break;
                default:
                    return;
            }
            SliderValue.Text = CurValue.ToString();
        }

        private void PART_IncreaseRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            _slider.Value = _slider.Value + 1;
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
        /// Sets the slider from code and writes the value to its DataCenter field at once.
        /// </summary>
        public void SetFeedBackValue(int value)
        {
            this._slider.Value = value;
            this.FeedBack_CurValue(Convert.ToInt32(this._slider.Value));
        }
    }
}
