/*
 * Code-behind for a WPF user control that implements ILinkApp. Its constructor loads the XAML
 * layout, then fetches shared instances of the device coordinator, monitor unit, profile editor
 * and monitor control unit, and starts the monitor control unit.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CS_CommonAPI;
using CS_CommonAPI.Class_Common;
using Microsoft.Win32;
using MonitorControlLibrary;
using Newtonsoft.Json.Linq;
using GamingMonitor;
using GamingMonitor.TabPage.Profile;
using UC_Dynamic;

namespace UC_Dynamic
{
    /// <summary>
    /// UC_Mode_Detail_Setting_Creator.xaml 的互動邏輯
    /// </summary>
    public partial class UC_Mode_Detail_Setting_Creator : System.Windows.Controls.UserControl, ILinkApp
    {
        /// <summary>
        /// Set from ProfileEditor_Creator.GetInstance() at field initialization, before the
        /// constructor body runs. pEditor is set by the same call later, inside the constructor.
        /// </summary>
        private ProfileEditor_Creator EditorHandle = ProfileEditor_Creator.GetInstance();
        private ProfileEditor_Creator pEditor;
        private SaveFileDialog saveFileDialog;
        private MonitorCtrlUnit monitorCtrlUnit;
        private DeviceCoordinator devCoordinator;
        private int Alarm_Location = 0;
        private int Assistance_Location = 0;
        private int Refresh_Location = 0;
        private int BaseColorValue = 1000;
        private MonitorControlLibrary.MonitorFactory.ModelType MonitorModel;
        private bool infilter = false;
        private bool bFirstLoad = true;
        //宣告MonitorUnit
        private MonitorUnit monitorUnit;
        private bool isCustomSetting;
        public GamingMonitor.TabPage.Control.PageCtrlViewModel_Creator viewModel;
        private string CurProfileName = string.Empty;
        private int GettingValue;
        private bool CmdResult;
        private ObservableCollection<ScreenSizeModel> ScreenSizeList;
        public bool PiPPbPSelfChecked = false;
        private string PIP = "";
        private string PBP = "";
        private byte[] JSON_Bytes;

        public event EventHandler OnFreeSyncChange;

        public UC_Mode_Detail_Setting_Creator()
        {
            // Builds the XAML-declared element tree first. The shared instances are fetched only
            // after this.
            InitializeComponent();
            devCoordinator = DeviceCoordinator.GetInstance();
            monitorUnit = MonitorUnit.GetInstance();

            pEditor = ProfileEditor_Creator.GetInstance();
            monitorCtrlUnit = MonitorCtrlUnit.GetInstance();
            // Start runs every time this control is constructed, so each new instance calls Start
            // again on whatever GetInstance returns.
            monitorCtrlUnit.Start();
        }
    }
}
