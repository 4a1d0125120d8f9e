/*
 * Keeps the list of supported monitors and which one is selected, and passes selection and SDK
 * requests to a DeviceUnit worker. Init creates a DeviceUnit and an HttpUnit. When the DeviceUnit
 * reports that init is done, the barcode is stored, checked over HTTP and sent to the component
 * client. SetMonitorListStatus then rebuilds the model list and the two index maps, and
 * OnInitialDone or OnGetModelFail is raised. Later calls read the current model through
 * curSelecedMonitor, a position in deviceModelList, and reach MonitorUnit through the device
 * position that MonitorDeviceDictionary maps it to.
 */
namespace GamingMonitor
{
    using System;
    using System.Linq;
    using MonitorControlLibrary;
    using System.Collections.Generic;
    using static MonitorControlLibrary.MonitorFactory;

    public class DeviceCoordinator {
        /// <summary>
        /// Remote is set by RemoteChangeMonitor and Local by ClearDeviceSelectStatus; Local is also
        /// the default value of the field.
        /// </summary>
        public enum DeviceSelectStatus
        {
            Local,
            Remote
        }
        public enum UARTVersionType
        {
            AspectRatio_FW16 = 16,
            FreeSyncStatus_RefreshRate_FW17 = 17,
            FreeSyncNonDisable_FW19 = 19,
        }

        private DeviceCoordinator.DeviceSelectStatus deviceSelectStatus;
        private static DeviceCoordinator instance;
        private MonitorUnit monitorUnit;
        private DeviceUnit devUnit;
        private HttpUnit httpUnit;
        private object devSelLock = new object();
        private Dictionary<int, int> MonitorDeviceDictionary = new Dictionary<int, int>(); // index to monitor order;
        private Dictionary<int, int> RevMonitorDeviceDictionary = new Dictionary<int, int>(); // monitor order to index;

        /// <summary>
        /// Model codes of the supported monitors, in the order MonitorUnit reported them. Positions
        /// in this list are the indexes used by curSelecedMonitor, the combo box IDs and the keys
        /// of the gaming and creator lists.
        /// </summary>
        private List<int> deviceModelList = new List<int>();
        /// <summary>
        /// Position in deviceModelList that every current-model query reads. The gaming and creator
        /// fields keep the last choice of each kind so that kind can be made current again.
        /// </summary>
        private int curSelecedMonitor;
        private int curSelecedMonitor_Gaming;
        private int curSelecedMonitor_Creator;

        public event EventHandler OnInitialDone;
        public event EventHandler OnGetModelFail;
         
        /// <summary>
        /// Created on the first call and shared afterwards; Init must run before any call that uses
        /// monitorUnit or devUnit.
        /// </summary>
        public static DeviceCoordinator GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceCoordinator();
            }
            return instance;
        }
        private bool testTriggle =false;
        /// <summary>
        /// Alternates on each call between raising the DeviceUnit's initial-done event and its
        /// model-fail event, starting with initial-done.
        /// </summary>
        public void Test()
        {
            if (!testTriggle)
            {
                devUnit.InitSuccess();
                testTriggle = true;
            }
            else
            {
                devUnit.InitFail();
                testTriggle = false;
            }
        }

        /// <summary>
        /// Each unit is created and started only once, so a second call only refreshes monitorUnit.
        /// Handlers are attached before Start.
        /// </summary>
        public void Init()
        {
            monitorUnit = MonitorUnit.GetInstance();

            if (devUnit == null)
            {
                devUnit = new DeviceUnit();
                devUnit.OnInitialDone += new EventHandler(devUnit_OnInitialDone);
                devUnit.OnGetModelFail += new EventHandler(devUnit_OnGetModelFail);
                devUnit.Start();
            }
            if (httpUnit == null)
            {
                httpUnit = new HttpUnit();
                httpUnit.OnCheckDone += new EventHandler(httpUnit_OnCheckDone);
                httpUnit.Start();
            }
        }

        private void devUnit_OnGetModelFail(object sender, EventArgs e)
        {
            if (OnGetModelFail != null)
            {
                OnGetModelFail(null, null);
            }
        }

        /// <summary>
        /// The HttpUnit passes its check result as a boxed bool in sender. On false, the registry
        /// flag is set if it is not already, and the barcode is sent.
        /// </summary>
        private void httpUnit_OnCheckDone(object sender, EventArgs e)
        {
            if (!(bool)sender)
            {
                if (!Helper.RegistryUnit.GetRegisterEnabled())
                {
                    Helper.RegistryUnit.SetRegisterEnabled();
                }
                httpUnit.SendBarCode();
            }
        }

        /// <summary>
        /// Any exception is swallowed, so if devUnit.Dispose throws, httpUnit is never disposed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                devUnit.Dispose();
                httpUnit.Dispose();
            }
            catch (Exception)
            {
            }
        }

        public void ChangeStatus(bool isChanged)
        {
            devUnit.ChangeStatus(isChanged);
        }
        
        public List<int> GetModeList()
        {
            return this.deviceModelList;
        }
        public int GetCurrentModel()
        {
            return this.deviceModelList[GetMonitorIndex()];
        }
        /// <summary>
        /// Returns the restored position, not a model code.
        /// </summary>
        public int SetGamingCurrentModel()
        {
            return curSelecedMonitor = curSelecedMonitor_Gaming;
        }
        public int SetCreatorCurrentModel()
        {
            return curSelecedMonitor = curSelecedMonitor_Creator;
        }
        
        /// <summary>
        /// Scans deviceModelList, with cnt as the position, for an entry of the requested kind
        /// (true means creator) whose position equals that kind's combo box ID. It makes that entry
        /// current and returns its model code. Example: list [G27U_DC, G27_Creator_DC] with
        /// Creator_ComboxSelectedID 1 returns G27_Creator_DC and selects position 1. With no match
        /// it returns 0 and leaves the selection as it was.
        /// </summary>
        public int GetCurrentModel(bool monitorModel)
        {
            int sel = 0;
            int cnt = 0;
            int mode;

            foreach (var item in deviceModelList)
            {
                mode = (int)item;
                string text = ((MonitorFactory.ModelType)mode).ToString();

                if (text.IndexOf("_Creator") >= 0)
                {
                    if (monitorModel && UC_Dynamic.DataCenter.Creator_ComboxSelectedID == cnt)
                    {
                        sel = mode;
                        SelectCreatorMonitor(cnt);
                    }
                }
                else
                {
                    if (!monitorModel && UC_Dynamic.DataCenter.Gaming_ComboxSelectedID == cnt)
                    {
                        sel = mode;
                        SelectGamingMonitor(cnt);
                    }
                }

                cnt += 1;
            }

            return sel;
        }


        public bool QueryMonitorModelType(bool monitorModel)
        {
            bool IsCreator = false;

            foreach (var item in deviceModelList)
            {
                int mode = (int)item;
                string text = ((MonitorFactory.ModelType)mode).ToString();

                text.IndexOf("_Creator");
            }

            return IsCreator;
        }

        public int GetCurrentGamingModel()
        {
            return this.deviceModelList[GetMonitorIndex()];
        }

        public int GetCurrentCreatorModel()
        {
            return this.deviceModelList[GetMonitorIndex()];
        }

        /// <summary>
        /// index is a position in MonitorUnit's reported list and is mapped to a deviceModelList
        /// position. An unknown index or a failing lookup falls back to the current model, and that
        /// fallback throws if the list is empty.
        /// </summary>
        public int GetSelectedModel(int index)
        {
            try
            {
                if (RevMonitorDeviceDictionary.ContainsKey(index))
                {
                    return this.deviceModelList[RevMonitorDeviceDictionary[index]];
                }
                else
                {
                    return this.deviceModelList[GetMonitorIndex()];
                }
            }
            catch
            {
                return this.deviceModelList[GetMonitorIndex()];
            }
        }

        /// <summary>
        /// An unknown device index yields 0, which cannot be told apart from the first listed
        /// monitor.
        /// </summary>
        public int GetRevMonitorDeviceDictionary(int index) // devcie index to monitor order;
        {
            int sel = 0;

            try
            {
                if (RevMonitorDeviceDictionary.ContainsKey(index))
                {
                    sel = RevMonitorDeviceDictionary[index];
                }
            }
            catch
            {

            }

            return sel;
        }

        /// <summary>
        /// True when the raw code at index in MonitorUnit's list is any defined ModelType, not only
        /// one in SupportDC2List, so it can accept a monitor that SetMonitorListStatus leaves out.
        /// </summary>
        public bool CheckSelectedIndexIsSupport(int index)
        {
            foreach (var item in System.Enum.GetValues(typeof(MonitorControlLibrary.MonitorFactory.ModelType)))
            {
                if ((int)item == monitorUnit.GetMonitorModelList()[index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// SetMonitorListStatus keeps only these models. The list has no repeats, so each reported
        /// monitor is added at most once.
        /// </summary>
        private static List<ModelType> SupportDC2List = new List<ModelType>
        {
            ModelType.G27U_DC,
            ModelType.G27_Creator_DC,
            ModelType.MP27QREV_DC,
            ModelType.MP32QREV_DC
        };

        public int GetMonitors()
        {
            return this.deviceModelList.Count<int>();
        }

        /// <summary>
        /// Translates the current position to the device position. The Dictionary indexer throws
        /// KeyNotFoundException when no supported monitor is listed.
        /// </summary>
        public int GetUARTVersion()
        {
            return monitorUnit.GetUARTVersion(this.MonitorDeviceDictionary[GetMonitorIndex()]);
        }

        public void SelectMonitor(int index)
        {
            curSelecedMonitor = index;
        }

        /// <summary>
        /// Both kind-specific setters also move the shared current selection, so the last one
        /// called decides what GetCurrentModel reads.
        /// </summary>
        public void SelectGamingMonitor(int index)
        {
            curSelecedMonitor_Gaming = index;
            curSelecedMonitor = index;
        }

        public void SelectCreatorMonitor(int index)
        {
            curSelecedMonitor_Creator = index;
            curSelecedMonitor = index;
        }

        public int GetMonitorIndex()
        {
            return curSelecedMonitor;
        }
        public int GetGamingMonitorIndex()
        {
            return curSelecedMonitor_Gaming;
        }
        public int GetCreatorMonitorIndex()
        {
            return curSelecedMonitor_Creator;
        }
        public int GetRealDeviceIndex()
        {
            return this.MonitorDeviceDictionary[GetMonitorIndex()];
        }

        /// <summary>
        /// index is a deviceModelList position. DeviceUnit receives the device position and runs
        /// the selection on its worker thread only while its state is Running.
        /// </summary>
        public void ChangeMonitor(int index)
        {
            devUnit.SelectMonitor(this.MonitorDeviceDictionary[index]);
        }

        /// <summary>
        /// Marks the switch as Remote before queuing it, so GetDeviceSelectStatus reports Remote
        /// until ClearDeviceSelectStatus runs.
        /// </summary>
        public void RemoteChangeMonitor(int index)
        {
            ChangeDeviceSelectStatus();
            devUnit.SelectMonitor(this.MonitorDeviceDictionary[index]);
        }

        public void InitialSDK()
        {
            devUnit.SettingChange(DeviceUnit.DeviceStatus.Initial);
        }

        public void ReleaseSDK()
        {
            devUnit.SettingChange(DeviceUnit.DeviceStatus.Release);
        }

        /// <summary>
        /// DeviceUnit sets Release whenever its worker starts a request, and sets Initial only when
        /// MonitorUnit reports init done. False therefore also covers work still in progress.
        /// </summary>
        public bool IsDllInitial()
        {
            if (devUnit.GetDllStatus() == DeviceUnit.DeviceStatus.Initial)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs when MonitorUnit finishes init. The barcode is stored and checked over HTTP, then
        /// sent on unless the EDID registry value already contains it. The command array keeps its
        /// first three bytes and gets the barcode plus a comma after them: barcode "AB12" gives 5
        /// bytes and an 8-byte command. Finally the model list is rebuilt. An empty list raises
        /// OnGetModelFail; otherwise OnInitialDone is raised when either kind list has an entry.
        /// </summary>
        private void devUnit_OnInitialDone(object sender, EventArgs e)
        {
            string str = monitorUnit.GetBarCode();
            AppSetting.SetBarCode(str);
            httpUnit.CheckBarCode();

            if (UC_Dynamic.CRegistry.IsKeyNameExist("", "EDID"))
            {
                if (UC_Dynamic.CRegistry.GetKeyValue("", "EDID").IndexOf(str) == -1)
                {
                    str += ",";
                    byte[] b = System.Text.Encoding.ASCII.GetBytes(str);
                    // Array.Resize keeps the leading bytes, so the three header bytes survive.
                    // Sizing to the exact length drops any leftover bytes from a longer earlier
                    // barcode.
                    Array.Resize<byte>(ref UC_Dynamic.DataCenter.CMD_SetMonitorBarCode, 3 + b.Length);
                    Array.Copy(b, 0, UC_Dynamic.DataCenter.CMD_SetMonitorBarCode, 3, b.Length);
                    CS_CommonAPI.C_Client.SendData(UC_Dynamic.DataCenter.ComponentID, UC_Dynamic.DataCenter.CMD_SetMonitorBarCode);
                }
            }
            else
            {
                str += ",";
                byte[] b = System.Text.Encoding.ASCII.GetBytes(str);
                Array.Resize<byte>(ref UC_Dynamic.DataCenter.CMD_SetMonitorBarCode, 3 + b.Length);
                Array.Copy(b, 0, UC_Dynamic.DataCenter.CMD_SetMonitorBarCode, 3, b.Length);
                CS_CommonAPI.C_Client.SendData(UC_Dynamic.DataCenter.ComponentID, UC_Dynamic.DataCenter.CMD_SetMonitorBarCode);
            }

            if (SetMonitorListStatus() == 0)
            {
                if (OnGetModelFail != null)
                {
                    OnGetModelFail(null, null);
                }
            }
            else
            {
                if (OnInitialDone != null)
                {
                    if (UC_Dynamic.DataCenter.GamingMonitorModelList.Count > 0 ||
                        UC_Dynamic.DataCenter.CreatorMonitorModelList.Count > 0)
                    {
                        OnInitialDone(null, null);
                    }                
                }
            }
        }

        /// <summary>
        /// Rebuilds every list from scratch. DispIndex counts every reported monitor, while cnt
        /// counts only the kept ones. Example: reported [unsupported, G27U_DC, MP27QREV_DC] give
        /// deviceModelList [G27U_DC, MP27QREV_DC], MonitorDeviceDictionary {0→1, 1→2} and
        /// RevMonitorDeviceDictionary {1→0, 2→1}. Returns the kept count, so 0 means no supported
        /// monitor.
        /// </summary>
        public int SetMonitorListStatus()
        {
            int cnt = 0;
            int DispIndex = 0;

            UC_Dynamic.DataCenter.MonitorModelList.Clear();
            MonitorDeviceDictionary.Clear();
            RevMonitorDeviceDictionary.Clear();
            this.deviceModelList.Clear();

            UC_Dynamic.DataCenter.GamingMonitorModelList.Clear();
            UC_Dynamic.DataCenter.CreatorMonitorModelList.Clear();
                    
            foreach (var item in this.monitorUnit.GetMonitorModelList())
            {
                foreach (ModelType item2 in SupportDC2List)
                {
                    if (item == (int)((MonitorFactory.ModelType)item2))
                    {
                        if (item != -1 && item >= 0)
                        { // verify model type is defined in MonitorFactory.ModelType
                            foreach (var item3 in System.Enum.GetValues(typeof(MonitorControlLibrary.MonitorFactory.ModelType)))
                            {
                                if (item == (int)item3)
                                {
                                    MonitorDeviceDictionary.Add(cnt, DispIndex);
                                    RevMonitorDeviceDictionary.Add(DispIndex, cnt);
                                    this.deviceModelList.Add(item);

                                    UC_Dynamic.DataCenter.MonitorModelList.Add(item); // for backward compatible
                                    cnt += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                DispIndex += 1;
            }

            // save gaming and creator monitor model into list
                        
            int listIndex = 0;

            // listIndex counts across both kinds, so keys in GamingMonitorModelList and
            // CreatorMonitorModelList are deviceModelList positions, e.g. gaming {0, 2} and
            // creator {1}. Each kind's selection ends at its last monitor, and MonitorOSDType
            // follows the last monitor in the whole list.
            foreach (int modelNo in this.deviceModelList)
            {
                try
                {
                    if (modelNo >= 0)
                    {
                        string modelName = ((MonitorControlLibrary.MonitorFactory.ModelType)modelNo).ToString();
                        if (modelName.IndexOf("_Creator") == -1) //:Gaming monitor
                        {
                            UC_Dynamic.DataCenter.GamingMonitorModelList.Add(listIndex, modelName);
                            UC_Dynamic.DataCenter.MonitorOSDType = false;
                            curSelecedMonitor_Gaming = listIndex;
                        }
                        else//:Creator monitor
                        {
                            UC_Dynamic.DataCenter.CreatorMonitorModelList.Add(listIndex, modelName);
                            UC_Dynamic.DataCenter.MonitorOSDType = true;
                            curSelecedMonitor_Creator = listIndex;
                        }
                        listIndex += 1;
                    }
                }
                catch
                {

                }
            }

            return this.deviceModelList.Count;
        }



        /// <summary>
        /// The profile selected on the page of the current monitor's kind (gaming or creator).
        /// </summary>
        public string GetCurProfileName()
        {
            return GetCurProfileFiletype() == "Creator" ? UC_Dynamic.DataCenter.CurrentFileName_Creator : UC_Dynamic.DataCenter.CurrentFileName;
        }

        /// <summary>
        /// The kind of profile the current monitor takes: "Creator" for a model whose name contains
        /// "_Creator" (as SetMonitorListStatus classes them), else "Gaming".
        /// </summary>
        public string GetCurProfileFiletype()
        {
            return ((MonitorFactory.ModelType)GetCurrentModel()).ToString().IndexOf("_Creator") >= 0 ? "Creator" : "Gaming";
        }

        public DeviceSelectStatus GetDeviceSelectStatus()
        {
            return deviceSelectStatus;
        }

        public void ClearDeviceSelectStatus()
        {
            lock (devSelLock)
            {
                deviceSelectStatus = DeviceSelectStatus.Local;
            }
        }

        private void ChangeDeviceSelectStatus()
        {
            lock (devSelLock)
            {
                deviceSelectStatus = DeviceSelectStatus.Remote;
            }
        }
    }
}
