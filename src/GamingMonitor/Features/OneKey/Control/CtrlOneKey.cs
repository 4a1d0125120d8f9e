/*
 * A WPF user control that lets the user pick a one-key function from a combo box and then a value
 * for it from a list or from radio buttons, passing each choice to a OneKeyViewModel that also
 * serves as its DataContext. Selecting the control reloads the function list, rebuilds the values
 * for the current function, and shows the icon for that function's type. The edit button appears
 * only for foreground and ambient light functions and hands editing to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GamingMonitor.Features.Interface;

namespace GamingMonitor.Features.OneKey.Control
{
    public partial class CtrlOneKey : UserControl, IControl
    {
        /// <summary>
        /// Created in Init and read by every handler, so Init must run before any event is handled.
        /// </summary>
        OneKeyViewModel viewModel;
        public CtrlOneKey()
        {
            InitializeComponent();
            // Init runs after InitializeComponent because it subscribes to named list controls,
            // which exist only once the XAML has loaded.
            this.Init();
        }


        void Init()
        {
            viewModel = new OneKeyViewModel();
            this.DataContext = viewModel;

            OneKeyFuncList.SelectionChanged += OneKeyFuncList_SelectionChanged;
            OneKeyFuncValueList.SelectionChanged += OneKeyFuncValueList_SelectionChanged;
        }

        public event EventHandler OnControlEvent;

        /// <summary>
        /// The function list is reloaded first, so the value list is built for the list's current
        /// SelectedOneKeyFunc; icons are refreshed last because they read the function type from
        /// the view model.
        /// </summary>
        public void Select()
        {
            viewModel.InitOnekeyList();
            viewModel.UpdateOneKeyList(viewModel.SelectedOneKeyFunc);
            this.ChangeFuncIcon();
        }

        public void Unselect()
        {
        }

        public void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
        }

        public void Close()
        {
        }

        #region Private Method

        private void OneKeyFuncList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox sel = sender as ComboBox;
            // SelectedItem is null when the selection is cleared, and then nothing is updated.
            if (sel.SelectedItem != null)
            {
                // The cast assumes every combo item is a OneKeyFuncInfo; any other item type
                // throws InvalidCastException.
                viewModel.UpdateOneKeyList((OneKeyFuncInfo)sel.SelectedItem);
                this.ChangeFuncIcon();
            }
        }

        private void OneKeyFuncValueList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView sel = sender as ListView;
            if (sel.SelectedItem != null)
            {
                // The chosen value reaches the view model as the item's ToString text.
                viewModel.UpdateOneKeyFuncValue(sel.SelectedItem.ToString());
            }
        }

        private void ChangeFuncIcon()
        {
            var func = viewModel.GetFuncType();

            // All seven icons are hidden first so that at most one is visible after the switch; an
            // unmatched type leaves all of them hidden.
            FaceIcon.Visibility = Visibility.Hidden;
            AmbientLightIcon.Visibility = Visibility.Hidden;
            ForgroundIcon.Visibility = Visibility.Hidden;
            PBPIcon.Visibility = Visibility.Hidden;
            PIPIcon.Visibility = Visibility.Hidden;
            SwitchProfileIcon.Visibility = Visibility.Hidden;
            SplitWindowIcon.Visibility = Visibility.Hidden;

            switch (func)
            {
                case MicroKeyUnit.FuncActive.AmbientLight:
                    AmbientLightIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.Foreground:
                    ForgroundIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.PBP:
                    PBPIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.PIP:
                    PIPIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.ProfileSwitch:
                    SwitchProfileIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.SwitchSplitWindow:
                    SplitWindowIcon.Visibility = Visibility.Visible;
                    break;
                case MicroKeyUnit.FuncActive.SmartProfile:
                    FaceIcon.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

            // The edit button is refreshed here so that it follows the same function type as the
            // icon.
            EditBtnVisible();
        }

        private void EditBtnVisible()
        {
            var func = viewModel.GetFuncType();
            if (func == MicroKeyUnit.FuncActive.Foreground ||
                func == MicroKeyUnit.FuncActive.AmbientLight)
            {
                EditBtn.Visibility = Visibility.Visible;
            }
            else
            {
                EditBtn.Visibility = Visibility.Hidden;
            }
        }

        private void RadioButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton sel = sender as RadioButton;
            // OnChangeFuncValue runs before the value is applied, the same order the value list
            // uses.
            viewModel.OnChangeFuncValue();
            // The Tag is bound to the crosshair item's Tag, so its string is the value passed on.
            viewModel.UpdateOneKeyFuncValue(sel.Tag.ToString());
        }
        #endregion

        private void EditBtn_Click(object sender, RoutedEventArgs e)
        {
            viewModel.EditFunction();
        }

        private void OneKeyFuncValueList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Preview mouse-down fires before SelectionChanged, so OnChangeFuncValue runs before
            // the new value is passed on.
            viewModel.OnChangeFuncValue();
        }

        private void OneKeyFuncList_DropDownOpened(object sender, EventArgs e)
        {
            // Before the drop-down opens, the view model checks which entries of the list are
            // visible.
            viewModel.CheckOneKeyVisableOfList();
        }
    }
}
