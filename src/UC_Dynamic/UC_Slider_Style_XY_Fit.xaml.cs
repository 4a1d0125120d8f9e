using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UC_Dynamic
{
    /// <summary>
    /// A saturation or hue channel slider of the creator detail page: the dragged value goes into
    /// the DataCenter field of its channel, and the page sends it when the mouse is released.
    /// </summary>
    public partial class UC_Slider_Style_XY_Fit : UserControl
    {
        /// <summary>
        /// -1 selects no case in FeedBack_CurValue until Set_FeedBack_CurValue picks an option.
        /// </summary>
        private int OptionIndex = -1;

        public UC_Slider_Style_XY_Fit()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Options 1 to 6 are saturation R, G, B, C, M, Y; 7 to 12 are hue R, G, B, C, M, Y.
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
                case 1:
                    DataCenter.Saturation_Slider_R = CurValue;
                    break;
                case 2:
                    DataCenter.Saturation_Slider_G = CurValue;
                    break;
                case 3:
                    DataCenter.Saturation_Slider_B = CurValue;
                    break;
                case 4:
                    DataCenter.Saturation_Slider_C = CurValue;
                    break;
                case 5:
                    DataCenter.Saturation_Slider_M = CurValue;
                    break;
                case 6:
                    DataCenter.Saturation_Slider_Y = CurValue;
                    break;
                case 7:
                    DataCenter.Hue_Slider_R = CurValue;
                    break;
                case 8:
                    DataCenter.Hue_Slider_G = CurValue;
                    break;
                case 9:
                    DataCenter.Hue_Slider_B = CurValue;
                    break;
                case 10:
                    DataCenter.Hue_Slider_C = CurValue;
                    break;
                case 11:
                    DataCenter.Hue_Slider_M = CurValue;
                    break;
                case 12:
                    DataCenter.Hue_Slider_Y = CurValue;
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
    }
}
