using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using CS_CommonAPI;
using GamingMonitor.Helper;
using GamingMonitor.Interface;
using GamingMonitor.Monitor.Display;
using GamingMonitor.Monitor.Remote;
using GamingMonitor.PopupPage;
using UC_Dynamic;

namespace GamingMonitor
{
    /// <summary>
    /// The program's window. It does the host program's part for the plug-in (UC_Dynamic.PluginClass), in the
    /// order the plug-in's comment gives, and starts the parts of the program that nothing else starts.
    /// </summary>
    public partial class MainWindow : Window, IMicroKey
    {
        /// <summary>
        /// App posts this message to the running copy when a second copy is started.
        /// </summary>
        private const int WM_SHOW_RUNNING_COPY = 4752;
        private const int WM_HOTKEY = 0x0312;
        private const int PluginComponentID = 1;

        private readonly PluginClass plugin = new PluginClass();
        private bool isContentMapped = false;

        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// The host's part runs once the window is shown: the pop-ups the pages make take it as their owner, and
        /// a second copy's queued shutdown ends it before this runs.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs args)
        {
            C_Client.DataSent += C_Client_DataSent;
            plugin.ComponentID(PluginComponentID);
            plugin.Transfer_StructData(new Struct_PlatformInfo());
            plugin.Transfer_ToUI(Plugin_ToUI);
            plugin.MainEntry();

            DeviceCoordinator deviceCoordinator = DeviceCoordinator.GetInstance();
            deviceCoordinator.OnInitialDone += (s, e) => Dispatcher.BeginInvoke(new Action(() => ShowPlugin(true)));
            deviceCoordinator.OnGetModelFail += (s, e) => Dispatcher.BeginInvoke(new Action(() => ShowPlugin(false)));
            MonitorCtrlUnit monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            monitorCtrlUnit.Start();
            monitorCtrlUnit.ShowPinCodeWindowsEvent += (s, e) => Dispatcher.BeginInvoke(new Action(() => ShowPinCode((string)s)));
            MicroKeyUnit.GetInstance().AddKeyFunction(this);
            MicroKeyUnit.GetInstance().Start();
            NamedPipeClient.GetInstance().Start();
            StartRemoteUnit();
            monitorCtrlUnit.Initial();
        }

        /// <summary>
        /// The remote unit runs unless the remote switch in the settings is off; it is created on this thread,
        /// whose dispatcher runs its keep-alive timer, and may take commands once the monitors are detected.
        /// </summary>
        private void StartRemoteUnit()
        {
            Unit remoteUnit = Unit.GetInstance();
            remoteUnit.Init();
            string remoteEnabled;
            RegistryUnit.TryGetKeyValue(RegistryUnit.path, RegistryUnit.remoteKey, out remoteEnabled);
            if (remoteEnabled != "false")
            {
                remoteUnit.Start(true);
            }
            DeviceCoordinator.GetInstance().OnInitialDone += (s, e) => remoteUnit.SetSystemStatus(Unit.SystemStatus.InitDone);
            Closed += (s, e) => remoteUnit.Stop();
        }

        /// <summary>
        /// Shows the PIN a remote client has to enter; the pop-up closes itself when pairing ends.
        /// </summary>
        private void ShowPinCode(string pinCode)
        {
            PopupWindow popupWindow = new PopupWindow();
            popupWindow.SetPinCode(pinCode);
            popupWindow.Show();
        }

        /// <summary>
        /// After each detection: the page of the detected monitor's kind goes into the window once, the
        /// macro key takes its saved setting, and the show-OSD command goes to the plug-in.
        /// </summary>
        private void ShowPlugin(bool isDetected)
        {
            if (!isContentMapped)
            {
                isContentMapped = true;
                plugin.MapToContent(DataCenter.MonitorOSDType ? "Creator_OSD" : "Gaming_OSD", Grid_Content);
            }
            if (isDetected)
            {
                MicroKeyUnit microKeyUnit = MicroKeyUnit.GetInstance();
                microKeyUnit.LoadMicrokeySetting();
                if (AppSetting.OnStart)
                {
                    AppSetting.OnStart = false;
                    microKeyUnit.ChangeStatus(AppSetting.OnStartIndex);
                }
                OfferOptimizedRefreshRate();
            }
            plugin.Transfer_Command((byte[])DataCenter.CMD_Show_GamingOSD.Clone());
        }

        /// <summary>
        /// Sets the detected monitors to their best refresh rate when they are not at it and the user allows
        /// the offer; the change is kept only if confirmed within the pop-up's countdown.
        /// </summary>
        private void OfferOptimizedRefreshRate()
        {
            DisplayController displayController = DisplayController.GetInstance();
            if (RegistryUnit.CheckAllowShowOptimizedRefresh() && displayController.CheckOptimizedRefreshRateSupported()
                && displayController.CheckCurrentRefreshRateOptimized())
            {
                displayController.OptimizeRefreshRate();
                new W_PopContent(true).ShowDialog();
                if (!W_PopContent.bApplyYesNo)
                {
                    displayController.RestoreRefreshRate();
                }
            }
        }

        public MicroKeyUnit.FunctionType GetMicroKeyType()
        {
            return MicroKeyUnit.FunctionType.ShowWindow;
        }

        /// <summary>
        /// SmartProfile (the face page's Recognize): the smart profile of the OSD that is shown starts, as its
        /// smart-profile button starts it, before the face page reads whether the webcam is open.
        /// </summary>
        public void onMicroKeyPressed(MicroKeyUnit.FuncActive act, int value)
        {
            if (act != MicroKeyUnit.FuncActive.SmartProfile)
                return;
            Dispatcher.Invoke(new Action(() =>
            {
                if (Grid_Content.Children.Contains(DataCenter.UC_MainPage_OSD_Creator))
                    DataCenter.UC_MainPage_OSD_Creator.CallSmartProfile(1);
                else
                    DataCenter.UC_MainPage_OSD.CallSmartProfile(1);
            }));
        }

        /// <summary>
        /// The window's actions take no sub-value.
        /// </summary>
        public List<string> GetKeySubValues(MicroKeyUnit.FuncActive act)
        {
            return null;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SHOW_RUNNING_COPY)
            {
                if (WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;
                }
                Show();
                Activate();
                handled = true;
            }
            else if (msg == WM_HOTKEY && DataCenter.SettingControl != null)
            {
                DataCenter.SettingControl.ReceiveHotkey(wParam.ToInt32());
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// What the plug-in sends to the host's UI (the show-OSD command with the detected monitor list).
        /// </summary>
        private void Plugin_ToUI(string target, byte[] data)
        {
            Log.Print("Host UI " + target + ": " + BitConverter.ToString(data));
        }

        /// <summary>
        /// What the plug-in sends to the host through C_Client. The preset mode a page's standard profile is in
        /// (the mode command's ASCII digits) is kept where the plug-in reads it: "Standard" for the gaming page,
        /// "Creator_Standard" for the creator page.
        /// </summary>
        private void C_Client_DataSent(int componentId, byte[] data)
        {
            Log.Print("Host from component " + componentId + ": " + BitConverter.ToString(data));
            if (C_API.CompareBytes(data, DataCenter.CMD_Gaming_Standard_Mode, 0, 3) == 0)
            {
                RegistryUnit.SetKeyValue(RegistryUnit.path, "Standard", Encoding.ASCII.GetString(data, 3, data.Length - 3));
            }
            else if (C_API.CompareBytes(data, DataCenter.CMD_Creator_Standard_Mode, 0, 3) == 0)
            {
                RegistryUnit.SetKeyValue(RegistryUnit.path, "Creator_Standard", Encoding.ASCII.GetString(data, 3, data.Length - 3));
            }
        }
    }
}
