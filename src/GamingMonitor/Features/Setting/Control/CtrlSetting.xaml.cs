/*
 * Settings panel that passes mouse, display-projection, power, magnifier, keyboard and
 * display-setting actions from its controls to a SettingViewModel, which is also its binding
 * source. Each mouse slider change is bracketed: OnSetting when it begins, then the Set method and
 * SettingDone when the mouse button or arrow key is released. Keyboard changes only update the
 * bound view-model property on key down; the system value is written on key up. Select and
 * Unselect start and stop the view model's mouse-info watching. Shutdown goes through a
 * confirmation dialog shown over a ShutdownDisable overlay before StartShutdown runs.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using GamingMonitor.Features.Interface;
using GamingOSDLiteLibrary.Helper;


namespace GamingMonitor.Features.Setting.Control
{
    /// <summary>
    /// CtrlSetting.xaml 的互動邏輯
    /// </summary>
    public partial class CtrlSetting : UserControl, IControl
    {
        public event EventHandler OnControlEvent;
        /// <summary>
        /// Created once in Init and shared by every handler; it is also the DataContext, so
        /// property changes made here show up in the bound sliders and text.
        /// </summary>
        private SettingViewModel viewModel;


        /// <summary>
        /// Init must run after InitializeComponent so the DataContext is set on the loaded XAML
        /// tree.
        /// </summary>
        public CtrlSetting() {
            InitializeComponent();

            Init();
        }


        /// <summary>
        /// Called when this control becomes the active page; pairs with Unselect, which stops the
        /// watching started here.
        /// </summary>
        public void Select() {
            viewModel.StartWatchMouseInfo();
        }

        public void Unselect() {
            viewModel.StopWatchMouseInfo();
        }

        public void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam) {
        }

        public void Close() {
        }

        private void Init() {
            viewModel = new SettingViewModel();
            this.DataContext = viewModel;
        }

        #region Mouse
        /// <summary>
        /// Releasing the mouse commits the slider's final position, truncated to int, to the view
        /// model, then closes the change with SettingDone.
        /// </summary>
        private void MouseSpeedSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Slider slider = sender as Slider;

            viewModel.SetMouseMoveSpeed((int)slider.Value);
            viewModel.SettingDone();
        }

        private void DoubleClickSpeedSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Slider slider = sender as Slider;

            viewModel.SetMouseDoubleClickSpeed((int)slider.Value);
            viewModel.SettingDone();
        }

        private void MouseScrollSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Slider slider = sender as Slider;

            viewModel.SetMouseWheelLines((int)slider.Value);
            viewModel.SettingDone();
        }
        #endregion

        #region ProjectMode

        private void InternalBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.DisplayProject(DisplayModeType.Internal_Only);
        }

        private void CloneBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.DisplayProject(DisplayModeType.Duplicate);
        }

        private void ExtendBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.DisplayProject(DisplayModeType.Extend);
        }

        private void ExternalBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.DisplayProject(DisplayModeType.External_Only);
        }
        #endregion

        #region Power
        /// <summary>
        /// Shows the confirmation dialog with the overlay behind it and refreshes the shutdown time
        /// text shown in it; nothing is scheduled until the Yes button is pressed.
        /// </summary>
        private void startshutdownBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            ShutdownDisable.Visibility = System.Windows.Visibility.Visible;
            ShutdownDialog.Visibility = System.Windows.Visibility.Visible;
            viewModel.UpdateShutdownTimeText();
        }

        /// <summary>
        /// The sender button is disabled while CancelShutdown runs and enabled again after it
        /// returns; the start button and combo box locked by the Yes handler are then unlocked and
        /// the countdown panel is hidden.
        /// </summary>
        private void cancelshutdownBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            (sender as Button).IsEnabled = false;
            Button startshuatdownButton = sender as Button;
            viewModel.CancelShutdown();
            startshuatdownButton.IsEnabled = true;
            startshutdownBtn.IsEnabled = true;
            AutoShutDownCombobox.IsEnabled = true;
            ShutDownTimePanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        #region Shutdown Dialog
        /// <summary>
        /// Locks the start button and the auto-shutdown combo box so the schedule cannot be changed
        /// while it is pending; only cancelshutdownBtn_Click unlocks them.
        /// </summary>
        private void shutdownYesBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            startshutdownBtn.IsEnabled = false;
            AutoShutDownCombobox.IsEnabled = false;
            ShutdownDisable.Visibility = System.Windows.Visibility.Collapsed;
            ShutdownDialog.Visibility = System.Windows.Visibility.Collapsed;
            viewModel.StartShutdown();
            // The text is refreshed after StartShutdown so the panel shown next reflects the
            // shutdown that was just started.
            viewModel.UpdateShutdownTimeText();
            ShutDownTimePanel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Only closes the dialog; no view-model state changes.
        /// </summary>
        private void shutdownNoBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            ShutdownDisable.Visibility = System.Windows.Visibility.Collapsed;
            ShutdownDialog.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        private void powersleepBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.ShowPowerAndSleep();
        }
        #endregion

        #region OSD_Magnifier
        /// <summary>
        /// The three magnifier buttons differ only in the MagnifierMode they pass.
        /// </summary>
        private void ZoomInBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.Magnifier(Win32Api.MagnifierMode.ZoomIn);
        }

        private void ZoomOutBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.Magnifier(Win32Api.MagnifierMode.ZoomOut);
        }

        private void MagnifierCloseBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.Magnifier(Win32Api.MagnifierMode.Close);
        }
        #endregion

        #region ConectDrive
        private void connectDisplay_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.ShowProjectCharmBar();
        }
        #endregion

        #region OnScreenKeyboard
        private void OnScrnKbBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.OnScreenKeyboard();
        }
        #endregion

        #region WindowsDisplaySetting
        private void DPIControlPanel_Click(object sender, System.Windows.RoutedEventArgs e) {
            viewModel.WindowsDisplaySetting();
        }
        #endregion

        #region MouseSlider Key
        /// <summary>
        /// Marks the start of a mouse-drag change; the matching SettingDone comes from the
        /// PreviewMouseLeftButtonUp handler.
        /// </summary>
        private void MouseSpeedSlider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            viewModel.OnSetting();
        }

        /// <summary>
        /// Left, Down and PageDown (Key.Next) lower the value by LargeChange, while Right, Up and
        /// PageUp (Key.Prior) raise it, clamped to the slider's range. Each key press, including
        /// auto-repeats, calls OnSetting but only changes the bound property.
        /// </summary>
        private void MouseSpeedSlider_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next) {
                viewModel.OnSetting();
                // Strict comparison: with value 7, LargeChange 5 and Minimum 2, 7-5=2 is not
                // greater than 2, so the else branch sets Minimum, giving the same 2.
                if (viewModel.MouseMoveSpeed - MouseSpeedSlider.LargeChange > MouseSpeedSlider.Minimum) {
                    viewModel.MouseMoveSpeed = viewModel.MouseMoveSpeed - (int)MouseSpeedSlider.LargeChange;
                }
                else {
                    viewModel.MouseMoveSpeed = (int)MouseSpeedSlider.Minimum;
                }
            }
            else if (e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.OnSetting();
                // With value 18, LargeChange 5 and Maximum 20, 18+5=23 is not below 20, so the
                // value is clamped to 20 instead of overshooting.
                if (viewModel.MouseMoveSpeed + MouseSpeedSlider.LargeChange < MouseSpeedSlider.Maximum) {
                    viewModel.MouseMoveSpeed = viewModel.MouseMoveSpeed + (int)MouseSpeedSlider.LargeChange;
                }
                else {
                    viewModel.MouseMoveSpeed = (int)MouseSpeedSlider.Maximum;
                }
            }
        }

        /// <summary>
        /// Covers the same six keys as key down and writes the accumulated value once, so holding a
        /// key produces many OnSetting calls but a single Set and SettingDone.
        /// </summary>
        private void MouseSpeedSlider_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next
                || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.SetMouseMoveSpeed(viewModel.MouseMoveSpeed);
                viewModel.SettingDone();
            }
        }
         
        /// <summary>
        /// Same stepping and clamping as the mouse speed slider, applied to MouseDoubleClickSpeed
        /// with DoubleClickSpeedSlider's limits.
        /// </summary>
        private void DoubleClickSpeedSlider_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next) {
                viewModel.OnSetting();
                if (viewModel.MouseDoubleClickSpeed - DoubleClickSpeedSlider.LargeChange > DoubleClickSpeedSlider.Minimum) {
                    viewModel.MouseDoubleClickSpeed = viewModel.MouseDoubleClickSpeed - (int)DoubleClickSpeedSlider.LargeChange;
                }
                else {
                    viewModel.MouseDoubleClickSpeed = (int)DoubleClickSpeedSlider.Minimum;
                }
            }
            else if (e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.OnSetting();
                if (viewModel.MouseDoubleClickSpeed + DoubleClickSpeedSlider.LargeChange < DoubleClickSpeedSlider.Maximum) {
                    viewModel.MouseDoubleClickSpeed = viewModel.MouseDoubleClickSpeed + (int)DoubleClickSpeedSlider.LargeChange;
                }
                else {
                    viewModel.MouseDoubleClickSpeed = (int)DoubleClickSpeedSlider.Maximum;
                }
            }
        }

        /// <summary>
        /// Commits the double-click speed reached by the key-down steps.
        /// </summary>
        private void DoubleClickSpeedSlider_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next
                || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.SetMouseDoubleClickSpeed(viewModel.MouseDoubleClickSpeed);
                viewModel.SettingDone();
            }
        }


        /// <summary>
        /// Same stepping and clamping, applied to MouseWheelLines with MouseScrollSlider's limits.
        /// </summary>
        private void MouseScrollSlider_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next) {
                viewModel.OnSetting();
                if (viewModel.MouseWheelLines - MouseScrollSlider.LargeChange > MouseScrollSlider.Minimum) {
                    viewModel.MouseWheelLines = viewModel.MouseWheelLines - (int)MouseScrollSlider.LargeChange;
                }
                else {
                    viewModel.MouseWheelLines = (int)MouseScrollSlider.Minimum;
                }
            }
            else if (e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.OnSetting();
                if (viewModel.MouseWheelLines + MouseScrollSlider.LargeChange < MouseScrollSlider.Maximum) {
                    viewModel.MouseWheelLines = viewModel.MouseWheelLines + (int)MouseScrollSlider.LargeChange;
                }
                else {
                    viewModel.MouseWheelLines = (int)MouseScrollSlider.Maximum;
                }
            }
        }

        /// <summary>
        /// Commits the wheel-lines value reached by the key-down steps.
        /// </summary>
        private void MouseScrollSlider_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Left || e.Key == Key.Down || e.Key == Key.Next
                || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Prior) {
                viewModel.SetMouseWheelLines(viewModel.MouseWheelLines);
                viewModel.SettingDone();
            }
        }
        #endregion
    }
}
