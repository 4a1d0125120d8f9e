/*
 * Handles the monitor-list and display-setting side of the creator page and supplies two XAML
 * value converters. The page sends the TrueColor sync list to a client by writing an ASCII payload
 * after a 3-byte prefix in a shared command buffer. The screen-size toggle sends either a
 * ScreenSize or an AspectRatio command and then reads the HDR status, which enables the stack
 * buttons when HDR reads 0 and disables them otherwise. The gap-width converter picks a menu gap
 * from a numeric input, stores it in DataCenter, and queues a resize of the SYNCZone strip on the
 * page's dispatcher.
 */
using CS_CommonAPI;
using GamingMonitor;
using GamingMonitor.Interface;
using MonitorControlLibrary;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Creator 的互動邏輯
    /// </summary>
    public partial class UC_MainPage_Creator : UserControl, ITabPage
    {
        public void TrueColorSyncMonitorList()
        {
            // Each model name comes from the coordinator's selected model at the same monitor
            // index.
            devCoordinator = DeviceCoordinator.GetInstance();
            string modelList = string.Empty;
            for (int i = 0; i < monitorUnit.GetMonitors(); i++)
            {
                //add monitorName to list
                MonitorFactory.ModelType model = (MonitorFactory.ModelType)devCoordinator.GetSelectedModel(i);
                // The comma is added only when this is not the last index, so two monitors give
                // "PELRAVEL <model0>-0,PELRAVEL <model1>-1" with no trailing comma. Zero monitors
                // leave the list empty, which sends the same message as TrueColorSyncMonitorClear.
                modelList += "PELRAVEL " + model.ToString() + "-" + i;
                if (i == (monitorUnit.GetMonitors() - 1))
                    break;
                modelList += ",";
            }
            JSON_Bytes = Encoding.ASCII.GetBytes(modelList);
            // Array.Resize keeps the existing leading bytes, so the first 3 bytes of the command
            // stay in place and the payload is written from offset 3 onward.
            Array.Resize(ref DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3 + JSON_Bytes.Length);
            Array.Copy(JSON_Bytes, 0, DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3, JSON_Bytes.Length);
            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_TrueColorSyncDetectedMonitorList);
        }

        public void TrueColorSyncMonitorClear()
        {
            // An empty string encodes to zero bytes, so the buffer shrinks to its 3-byte prefix
            // and only that prefix is sent.
            string modelList = string.Empty;
            JSON_Bytes = Encoding.ASCII.GetBytes(modelList);
            Array.Resize(ref DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3 + JSON_Bytes.Length);
            Array.Copy(JSON_Bytes, 0, DataCenter.CMD_TrueColorSyncDetectedMonitorList, 3, JSON_Bytes.Length);
            C_Client.SendData(DataCenter.ComponentID, DataCenter.CMD_TrueColorSyncDetectedMonitorList);
        }

        private void ScreenSize_toggle_Click(Object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag decides which command and which list bound the value. A CmdValue above
                // the list's Count is reset to 0 before it is sent.
                if (DataCenter.IsScreenSizeCmdSupport == true)
                {
                    if (viewModel.CurProfile.Image.ScreenSize.CmdValue >  viewModel.ScreenSizeList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    monitorUnit.SettingChanged(CommandType.ScreenSize, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
                else
                {
                    if(viewModel.CurProfile.Image.ScreenSize.CmdValue > viewModel.AspectRatioList.Count)
                    {
                        viewModel.CurProfile.Image.ScreenSize.CmdValue = 0;
                    }
                    monitorUnit.SettingChanged(CommandType.AspectRatio, viewModel.CurProfile.Image.ScreenSize.CmdValue, DataCenter.PelravelCurrentSelectedIndex);
                }
            }
            catch
            {

            }
            // Runs after the try block, so the buttons are refreshed from the HDR status even if
            // the command above throws.
            CheckHDR();
		}

        private void Image_Saturation_Display_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            Image_Saturation_Display_Canvas.Visibility = Visibility.Hidden;
        }

        private void Image_Hue_Display_Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            Image_Hue_Display_Canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The saturation and hue canvases are shown while the pointer moves over their value
        /// controls and are hidden when it leaves either the control or the canvas.
        /// </summary>
        private void Saturation_value_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Image_Saturation_Display_Canvas.Visibility = Visibility.Visible;
        }

        private void Saturation_value_MouseLeave(object sender, MouseEventArgs e)
        {
            Image_Saturation_Display_Canvas.Visibility = Visibility.Hidden;
        }

        private void Hue_value_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Image_Hue_Display_Canvas.Visibility = Visibility.Visible;
        }

        private void Hue_value_MouseLeave(object sender, MouseEventArgs e)
        {
            Image_Hue_Display_Canvas.Visibility = Visibility.Hidden;
        }

        private void Btn_AppLink_MouseLeave(object sender, MouseEventArgs e)
        {
            ApplinkViewer.Visibility = Visibility.Hidden;
        }

        private enum SettingStatus
        {
            Running,
            Idle
        }

        public enum MainMenuItem
        {
            User = 0,
            FPS = 1,
            Racing = 2,
            RTS = 3,
            RPG = 4,
            Reader = 5,
            Designer = 6,
            Cinema = 7,
            HDR = 8
        }

        private enum ResetBtArray
        {
            Insert,
            Remove
        }

        private void CheckHDR()
        {
            int GettingValue = 0;
            // The status is read for the currently selected monitor index, and an HDR value of 0
            // enables the buttons.
            monitorUnit.GetMonitorStatus(CommandType.HDR, DataCenter.PelravelCurrentSelectedIndex, out GettingValue);
            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                // Slots with an empty name are skipped and keep their current enabled state. The
                // loop uses the length of StackButtonArray to index both arrays.
                if (StackButtonNameArray[i] != "")
                {
                    StackButtonArray[i].stack_button.IsEnabled = (GettingValue == 0) ? true : false;
                }
            }
        }

        private void CheckHDR_Wait()
        {
            int GettingValue = 0;
            int countTimer = 0;
            // The status is read up to three times. Each SpinUntil returns at once if the value
            // read is 1 and otherwise waits about 100 ms. The loop stops early as soon as the
            // value is nonzero.
            do
            {
                monitorUnit.GetMonitorStatus(CommandType.HDR, DataCenter.PelravelCurrentSelectedIndex, out GettingValue);
                System.Threading.SpinWait.SpinUntil(() => { return GettingValue == 1; }, 100);
                countTimer++;
            } while (countTimer < 3 && GettingValue == 0);

            for (int i = 0; i < StackButtonArray.Length; i++)
            {
                if (StackButtonNameArray[i] != "")
                {
                    StackButtonArray[i].stack_button.IsEnabled = (GettingValue == 0) ? true : false;
                }
            }
        }

    }

    public class GapWidthConverter_Creator : System.Windows.Data.IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string NewValue = value.ToString();
            // A value that does not parse leaves 0, which falls to the default branch.
            int.TryParse(NewValue, out int NewValue_Int);

            // Any value above 2500 gives a gap of 73. Every value up to and including 2500 gives
            // 28, whether through the 2500 case or the default.
            if (NewValue_Int > 2500)
            {
                DataCenter.MainMenuGapWidth = 73;
            }
            else
            {
                switch (NewValue_Int)
                {
                    case 2500:
                        DataCenter.MainMenuGapWidth = 28;
                        break;
                    default:
                        DataCenter.MainMenuGapWidth = 28;
                        break;
                }
            }

            DataCenter.UC_MainPage_Creator.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The current left offset is turned into a whole number of 238-wide steps and then
                // multiplied by the new step of 210 plus the gap. For example, with Margin.Left of
                // -476 and a gap of 73, the step count is 476 / 238 = 2, so the new margin is -2 *
                // 283 = -566.
                double turn = -((((int)-DataCenter.UC_MainPage_Creator.SYNCZone.Margin.Left / (210 + 28)) * (210 + DataCenter.MainMenuGapWidth)));
                // The bar count is the standard count plus the custom count plus 2. With 3
                // standard, 1 custom and a gap of 73, the width is 6 * 283 = 1698.
                int MenuBarNumber = DataCenter.StandardNumber_Creator + DataCenter.CustomNumber_Creator + 2;
                DataCenter.UC_MainPage_Creator.SYNCZone.Width = ((210 + DataCenter.MainMenuGapWidth) * (MenuBarNumber));
                DataCenter.UC_MainPage_Creator.SYNCZone.Margin = new Thickness(turn, DataCenter.UC_MainPage_Creator.SYNCZone.Margin.Top, 0, 0);
            }));

            // The gap is returned as a boxed int. The layout change queued above runs later on the
            // page's dispatcher.
            return DataCenter.MainMenuGapWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is handled, and any attempt to convert back throws.
            throw new Exception("UC_MainPage_Creator ConverBack() unknown value {0}");
        }
    }

    public class FiveWayKeyConverter_Creator : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string NewValue = value.ToString();
            string _OutputString = string.Empty;

            // The value is matched by its string form, so the integer 3 and the string "3" both
            // give "Design Assistance". "0" and anything outside "0" to "8" give "OFF".
            switch (NewValue)
            {
                case "0":
                    _OutputString = "OFF";
                    break;
                case "1":
                    _OutputString = "Brightness";
                    break;
                case "2":
                    _OutputString = "Pro Mode";
                    break;
                case "3":
                    _OutputString = "Design Assistance";
                    break;
                case "4":
                    _OutputString = "Alarm Clock";
                    break;
                case "5":
                    _OutputString = "Input Source";
                    break;
                case "6":
                    _OutputString = "PIP/PBP Mode";
                    break;
                case "7":
                    _OutputString = "Zoom In";
                    break;
                case "8":
                    _OutputString = "Information Screen";
                    break;
                default:
                    _OutputString = "OFF";
                    break;
            }
            return _OutputString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("UC_MainPage ConverBack() unknown value {0}");
        }
    }

}
