/*
 * A WPF control for building named window-layout actions and running them. Each action holds
 * application path slots and a target monitor. Its DataContext is a SecondScreenViewModel, also
 * used through ISecondScreen: ActionList, NorActionInfo and the device and window view models all
 * come from it. Running an action means executing ChangeActionCommand, then ActionApplyCommand.
 * Most edits hand the whole ActionList to ProfileManager and start its save timer. The control
 * registers with MicroKeyUnit, so the hardware key can run an action by its list index. The apply
 * and split buttons raise onScrnatioActionStart, and onScenarioActionDone follows when the view
 * model reports the windows moved.
 */
using GamingMonitor;
using GamingMonitor.Features.SplitWindow;
using GamingMonitor.Helper;
using GamingMonitor.TabPage.Profile;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SecondScreenLibrary;
using SecondScreenLibrary.SplitWindowAction;
using static SecondScreenLibrary.SecondScreenViewModel;

namespace GamingMonitor.Features.ScenarioActions.Control
{
    public partial class CtrlScenarioAction : UserControl, Features.Interface.IControl, GamingMonitor.Interface.IMicroKey
    {

        #region Varibales 

        /// <summary>
        /// The same object as DataContext, captured once in Init; a later DataContext change does
        /// not update this field.
        /// </summary>
        SecondScreenLibrary.ISecondScreen ISecondScrn;
        /// <summary>
        /// Given the device and window view models in Init and refreshed once there.
        /// </summary>
        BoundTypeCoordinator boundTypeCoordinator;
        /// <summary>
        /// Combo boxes whose SelectedIndex values SaveActionList stores, in list order.
        /// </summary>
        List<ComboBox> ActionListSave = new List<ComboBox>();
        ProfileManager profileManger;
        #endregion

        public CtrlScenarioAction()
        {
            InitializeComponent();
            Init();
        }
        public MicroKeyUnit.FunctionType GetMicroKeyType()
        {
            return MicroKeyUnit.FunctionType.SplitAction;
        }
        /// <summary>
        /// Dispatcher.Invoke runs the body synchronously on the control's UI thread, whatever
        /// thread reports the key. value is an index into ActionListCob, e.g. 1 selects and runs
        /// the second action.
        /// </summary>
        public void onMicroKeyPressed(MicroKeyUnit.FuncActive act, int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                ActionListCob.SelectedIndex = value;
                ((SecondScreenViewModel)DataContext).ChangeActionCommand.Execute(ActionListCob.SelectedItem);
                ((SecondScreenViewModel)DataContext).ActionApplyCommand.Execute(null);
            });
        }
        /// <summary>
        /// Returns the names in ActionList order; onMicroKeyPressed treats its value as an index
        /// into ActionListCob.
        /// </summary>
        public List<string> GetKeySubValues(MicroKeyUnit.FuncActive act)
        {
            var selectItems = new List<string>();
            foreach (ActionInfo info in ISecondScrn.GetActViewModel().ActionList)
            {
                selectItems.Add(info.ActionName);            }

            return selectItems;
        }
        MicroKeyUnit microKeyUnit;
        /// <summary>
        /// Slot chosen by the last browse button; openFileDialog_FileOk writes the picked path into
        /// it.
        /// </summary>
        SecondScreenLibrary.SplitWindowAction.ProcessInfo curProcInfo;

        public event EventHandler OnControlEvent;

        public event EventHandler onScenarioActionDone;
        public event EventHandler onScrnatioActionStart;

        public void Select()
        {
        }

        public void Unselect()
        {
        }

        /// <summary>
        /// Passes window messages unchanged to the second-screen view model.
        /// </summary>
        public void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            ISecondScrn.ReceiveMessage(msg, wParam, lParam);
        }

        public void Close()
        {
        }

        void Init()
        {
            profileManger = ProfileManager.GetInstance();
            // Read right after InitializeComponent, so DataContext must be set by then. The next
            // line dereferences it, and other methods cast it to SecondScreenViewModel.
            ISecondScrn = (SecondScreenLibrary.ISecondScreen)DataContext;
            ISecondScrn.OnMoveWindowsCompleted += ISecondScrn_OnMoveWindowsCompleted;
            boundTypeCoordinator = new BoundTypeCoordinator();
            boundTypeCoordinator.InitDevListInstance(ISecondScrn.GetDevViewModel());
            boundTypeCoordinator.InitWndListInstance(ISecondScrn.GetWndViewModel());
            boundTypeCoordinator.RefreshBoundList();
            // Stored actions replace the list before the first one is passed to
            // ChangeActionCommand; an empty list skips that step.
            ISecondScrn.GetActViewModel().LoadActionList(profileManger.LoadActionFile());

            if (ISecondScrn.GetActViewModel().ActionList.Count != 0)
                ((SecondScreenViewModel)DataContext).ChangeActionCommand.Execute(ISecondScrn.GetActViewModel().ActionList[0]);
            microKeyUnit = MicroKeyUnit.GetInstance();
            // Registers this control, so MicroKeyUnit can call onMicroKeyPressed and
            // GetKeySubValues on it.
            microKeyUnit.AddKeyFunction(this);
        }
        private void ISecondScrn_OnMoveWindowsCompleted()
        {
            try
            {
                // Listeners run synchronously on Application.Current's dispatcher with a null
                // sender and args. Any exception, including one thrown by a listener, is
                // swallowed.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (onScenarioActionDone != null)
                        onScenarioActionDone.Invoke(null, null);                   
                });
            }
            catch
            {

            }

        }

        #region event handler
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            AddActionBorder.Visibility = Visibility.Visible;
        }

        private void ActionAddBtn_Click(object sender, RoutedEventArgs e)
        {
            // Names must be non-empty and unique by exact, case-sensitive comparison. With "Work"
            // saved, a second "Work" shows the alarm and keeps the panel and text, while "work" is
            // added.
            if (ActionNameBox.Text.Equals(string.Empty))
                return;

            foreach (var action in ISecondScrn.GetActViewModel().ActionList)
            {
                if (action.ActionName.Equals(ActionNameBox.Text))
                {
                    ActionNameExitedAlarm.Visibility = Visibility.Visible;                    
                    return;
                }
            }

            ActionNameExitedAlarm.Visibility = Visibility.Hidden;
            AddActionBorder.Visibility = Visibility.Hidden;
            ActionInfo newAction = new ActionInfo() { ActionName = ActionNameBox.Text };
            ISecondScrn.GetActViewModel().ActionList.Add(newAction);
            ActionListCob.SelectedItem = newAction;
            ActionNameBox.Text = string.Empty;
            SaveActionFiles();
        }

        private void ActionCancelBtn_Click(object sender, RoutedEventArgs e)
        {
            ActionNameExitedAlarm.Visibility = Visibility.Hidden;
            AddActionBorder.Visibility = Visibility.Hidden;
            ActionNameBox.Text = string.Empty;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void ActionSwitch_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                MainActionPanel.Visibility = Visibility.Visible;
                LvBoundsList.Visibility = Visibility.Visible;
                ActListPanel.Visibility = Visibility.Visible;
                ActionDeviceList.Visibility = Visibility.Visible;
                AddActionBtn.Visibility = Visibility.Visible;
                DelBtn.Visibility = Visibility.Visible;
                NorBg.Visibility = Visibility.Hidden;
                ActBg.Visibility = Visibility.Visible;
                ActionTitle.Visibility = Visibility.Visible;

                // Shows the first action when none is selected; any exception while showing the
                // panels is swallowed.
                if (ActionListCob.SelectedItem == null)
                    ActionListCob.SelectedIndex = 0;
            }
            catch { }
        }
        /// <summary>
        /// Notifies listeners that the window moving action should start.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            if (onScrnatioActionStart != null)
                onScrnatioActionStart.Invoke(null, null);
        }

        /// <summary>
        /// Empties every slot of the action shown; the slots themselves are kept.
        /// </summary>
        private void CleanBtn_Click(object sender, RoutedEventArgs e)
        {
            ActionInfo action = ActionListCob.SelectedItem as ActionInfo;
            if (action == null)
                return;
            foreach (ProcessInfo proc in action.ProcessPath)
                proc.ProcessPath = string.Empty;
            SaveActionFiles();
        }
        private void LvBoundsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SaveActionFiles();
        }

        private void SaveActionFiles()
        {
            // Does nothing while ISecondScrn is null; otherwise the full list goes to
            // ProfileManager before its save timer starts.
            if (ISecondScrn != null)
            {
                profileManger.SetActionFiles(ISecondScrn.GetActViewModel().ActionList);
                profileManger.StartSaveTimer();
            }
        }

        private void ActionDeviceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The action shown moves its windows to the monitor picked here.
            ActionInfo action = ActionListCob.SelectedItem as ActionInfo;
            if (action != null && ActionDeviceList.SelectedItem != null)
                action.Device = (DeviceInfo)ActionDeviceList.SelectedItem;
            SaveActionFiles();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The button's Tag is the slot to fill. It is kept in curProcInfo because the FileOk
            // handler receives only the dialog. DereferenceLinks makes a chosen shortcut resolve
            // to its target.
            curProcInfo = btn.Tag as ProcessInfo;
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Execution file|*.exe";
            openFileDialog.DereferenceLinks = true;
            openFileDialog.FileOk += openFileDialog_FileOk;
            openFileDialog.ShowDialog();
        }
        private void openFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var openFileDlg = sender as OpenFileDialog;
            // A path is refused if the same action already holds it. A slot of NorActionInfo is
            // checked against NorActionInfo; any other slot is checked against each action that
            // contains it. Comparison is exact and case-sensitive. E.g. with slots "C:\a.exe" and
            // "" in one action, picking a.exe for the second slot returns early and leaves that
            // slot empty.
            if (ISecondScrn.GetActViewModel().NorActionInfo.ProcessPath.Where(p => p == curProcInfo).Count() == 0)
            {
                foreach (var info in ISecondScrn.GetActViewModel().ActionList)
                {
                    if (info.ProcessPath.Where(f => f == curProcInfo).Count() > 0)
                    {
                        foreach (var proc in info.ProcessPath)
                        {
                            if (proc.ProcessPath.Equals(openFileDlg.FileName)) { return; }
                        }
                    }
                }
            }
            else
            {
                foreach (var proc in ISecondScrn.GetActViewModel().NorActionInfo.ProcessPath)
                {
                    if (proc.ProcessPath.Equals(openFileDlg.FileName)) { return; }
                }
            }
            curProcInfo.ProcessPath = openFileDlg.FileName;
            SaveActionFiles();
        }

        /// <summary>
        /// PNG-encodes the bitmap into memory and decodes it with OnLoad, so the pixels are read
        /// before the using block disposes the stream. On any failure an uninitialized BitmapImage
        /// is returned.
        /// </summary>
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();

            try
            {
                using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
                {
                    bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    memory.Position = 0;
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                }
            }
            catch (Exception)
            {
            }
            return bitmapImage;
        }



        #endregion
        /// <summary>
        /// Returns -1 without saving when both indexes are equal; otherwise saves the combo
        /// selections and returns index1.
        /// </summary>
        int CheckSelectedIndexDuplicate(int index1, int index2)
        {
            if (index1 == index2)
                return -1;

            SaveActionList();
            return index1;
        }
        private void SaveActionList()
        {
            // One SelectedIndex per box, -1 for a box with nothing selected.
            var actionlist = new List<int>();
            foreach (var box in ActionListSave)
            {
                actionlist.Add(box.SelectedIndex);
            }
            profileManger.SetActionListFiles(actionlist);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Empties the slot's path but keeps the slot. No SaveActionFiles call follows, so the
            // change reaches the profile with the next save.
            Button btn = sender as Button;

            (btn.Tag as ProcessInfo).ProcessPath = string.Empty;
        }
        public void MicroKeyLaunch()
        {

        }
        /// <summary>
        /// Maps an action to its enabled slot paths, e.g. slots a (enabled) and b (disabled) give
        /// [a]. A null action is ignored, and an action already in the dictionary keeps its first
        /// list.
        /// </summary>
        static void CreatePathList(Dictionary<ActionInfo, List<string>> actionDictionary, ActionInfo action)
        {
            if (action == null)
                return;

            List<string> pathList = new List<string>();
            foreach (ProcessInfo info in action.ProcessPath)
            {
                if (info.Enabled == true)
                {
                    pathList.Add(info.ProcessPath);
                }
            }
            if (!actionDictionary.ContainsKey(action))
                actionDictionary.Add(action, pathList);
        }


        /// <summary>
        /// Reloads the saved actions (which application goes to which pane of which monitor) from the
        /// profile store, keeping the action shown.
        /// </summary>
        public void LoadPiBookLocationData()
        {
            // Matched by ActionName, not by reference, so the selection is found again even if
            // LoadActionList creates new objects. If the name is gone, nothing is selected.
            ActionInfo shown = ActionListCob.SelectedItem as ActionInfo;
            ISecondScrn.GetActViewModel().LoadActionList(profileManger.LoadActionFile());
            if (shown != null)
                ActionListCob.SelectedItem = ISecondScrn.GetActViewModel().ActionList.FirstOrDefault(a => a.ActionName == shown.ActionName);
        }

        /// <summary>
        /// The page's split button: moves the windows of the action shown, as the hardware key does,
        /// for the page's current profile.
        /// </summary>
        public void Split_Self_Send_OnOff(string profileName, string fileType)
        {
            // profileName and fileType appear only in this log line; the action run is whatever
            // ActionListCob shows.
            UC_Dynamic.DataCenter.LogCommon("Split_Self_Send_OnOff " + profileName + "." + fileType);
            if (onScrnatioActionStart != null)
                onScrnatioActionStart.Invoke(null, null);
            ((SecondScreenViewModel)DataContext).ChangeActionCommand.Execute(ActionListCob.SelectedItem);
            ((SecondScreenViewModel)DataContext).ActionApplyCommand.Execute(null);
        }

        /// <summary>
        /// Before the hardware quick setting opens, shows the first action whose layout is the one the
        /// page has saved. regActionType is an ActionBound name (TripleLeft, not the layout list's
        /// tripleWindow), so it is matched against each action's ActionBound.
        /// </summary>
        public void HWSetting_HandlerFirst(string regActionType)
        {
            // If no action matches, the current selection stays as it is.
            ActionInfo action = ISecondScrn.GetActViewModel().ActionList.FirstOrDefault(a => a.ActionBound.ToString() == regActionType);
            if (action != null)
                ActionListCob.SelectedItem = action;
        }

        #region notuse
        private void ScenarioApplyBtn_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Removes the action shown from the action list, shows the first action left and saves the
        /// list.
        /// </summary>
        private void DelBtn_Click(object sender, RoutedEventArgs e)
        {
            ISecondScrn.GetActViewModel().ActionList.Remove(ActionListCob.SelectedItem as ActionInfo);
            // Once the list is empty, FirstOrDefault gives null and the combo shows nothing.
            ActionListCob.SelectedItem = ISecondScrn.GetActViewModel().ActionList.FirstOrDefault();
            SaveActionFiles();
        }

        private void ActionDeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            ((sender as Button).Tag as ProcessInfo).ProcessPath = string.Empty;
            SaveActionFiles();
        }
    }
}
