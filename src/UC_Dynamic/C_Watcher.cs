/*
 * Runs up to three WMI event watchers, for USB device changes, power events and one registry
 * value, and passes each event to a caller-supplied handler. StartWatcher chooses the watcher by
 * looking for a fixed substring in the callback method's signature text. It first calls
 * StopWatcher with that same text, so starting a watcher again replaces the running one. Each
 * watcher lives in its own static field until StopWatcher stops, disposes and clears it.
 * GetUSBPNPDeviceID and GetPowerEventType read the event arguments that those handlers receive.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
namespace UC_Dynamic
{
    public static class C_Watcher
    {
        private static string ClassName = "CWatcher";

        // GUID for USB devices
        private static readonly Guid GUID_DEVCLASS_USB = new Guid("{36fc9e60-c465-11cf-8056-444553540000}");
        private static ManagementEventWatcher USBEventWatcher = null;

        public delegate void Delegate_EventWatcher(object sender, EventArrivedEventArgs e);
        /// <summary>
        /// GetPowerEventType matches these numbers against the EventType number that the power
        /// event reports.
        /// </summary>
        public enum PowerEvent : int
        {
            Unknow =        0,
            EnteringSuspend = 4,
            ResumeFromSuspend = 7,
            PowerStatusChange = 10,
            OEMEvent = 11,
            ResumeAutomatic = 18,
        }
        private static ManagementEventWatcher PowerEventWatcher = null;
        private static ManagementEventWatcher TrueColorSyncEventWatcher = null;
        /// <summary>
        /// 啟動網路硬體通知事件
        /// </summary>
        /// <param name="In_CallbackFun"></param>
        public static void StartWatcher(Delegate_EventWatcher In_CallbackFun)
        {
            // MethodInfo.ToString gives the signature text, which includes the method's name. The
            // callback's name must therefore contain USBEventWatcher, PowerEventWatcher or
            // TrueColorSyncEventWatcher, or no watcher starts.
            string MethodName = Convert.ToString(In_CallbackFun.Method);


            StopWatcher(MethodName);
            if (MethodName.IndexOf("USBEventWatcher") > -1)
            {
                // WITHIN 1 makes WMI poll for created, deleted or modified USB controller-device
                // links about once a second.
                USBEventWatcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM __InstanceOperationEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_USBControllerDevice'"));
                USBEventWatcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                USBEventWatcher.Start();
            }
            else if (MethodName.IndexOf("PowerEventWatcher") > -1)
            {
                PowerEventWatcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_PowerManagementEvent"));
                PowerEventWatcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                PowerEventWatcher.Start();
            }
            else if (MethodName.IndexOf("TrueColorSyncEventWatcher") > -1)
            {
                // RegistryValueChangeEvent needs each backslash in KeyPath doubled inside the WQL
                // string literal. The path is the same project path that CRegistry reads, and only
                // the TrueColorSync value is watched.
                string TrueColorSync_RegistryPath = @"SOFTWARE\Wow6432Node\PELRAVEL\One Dragon Center\Component\Gaming_OSD".Replace(@"\", @"\\");
                TrueColorSyncEventWatcher = new ManagementEventWatcher(new WqlEventQuery(
                    @"SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + TrueColorSync_RegistryPath + @"' AND ValueName = 'TrueColorSync'"));
                TrueColorSyncEventWatcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                TrueColorSyncEventWatcher.Start();
            }
        }

        /// <summary>
        /// 停止網路硬體通知事件
        /// </summary>
        /// <param name="MethodName"></param>
        public static void StopWatcher(string MethodName)
        {
            // The same substring checks, in the same order, as StartWatcher. A name that matches
            // none of them does nothing, and stopping a watcher that is not running is a no-op.
            if (MethodName.IndexOf("USBEventWatcher") > -1)
            {
                if (USBEventWatcher != null)
                {
                    USBEventWatcher.Stop();
                    USBEventWatcher.Dispose();
                    USBEventWatcher = null;
                }
            }
            else if (MethodName.IndexOf("PowerEventWatcher") > -1)
            {
                if (PowerEventWatcher != null)
                {
                    PowerEventWatcher.Stop();
                    PowerEventWatcher.Dispose();
                    PowerEventWatcher = null;
                }
            }
            else if (MethodName.IndexOf("TrueColorSyncEventWatcher") > -1)
            {
                if (TrueColorSyncEventWatcher != null)
                {
                    TrueColorSyncEventWatcher.Stop();
                    TrueColorSyncEventWatcher.Dispose();
                    TrueColorSyncEventWatcher = null;
                }
            }
        }
        /// <summary>
        /// 取得PNPDeviceID
        /// </summary>
        /// <param name="In_EventArrivedEventArgs"></param>
        /// <returns></returns>
        public static string GetUSBPNPDeviceID(EventArrivedEventArgs In_EventArrivedEventArgs)
        {
            using (ManagementBaseObject O_ManagementBaseObject = In_EventArrivedEventArgs.NewEvent["TargetInstance"] as ManagementBaseObject)
            {
                if (O_ManagementBaseObject["Dependent"] != null)
                {
                    //檢查是否有USB設備
                    string USB_Vendor = O_ManagementBaseObject["Dependent"].ToString();
                    // Dependent holds a reference string such as
                    // ...DeviceID="USB\\VID_1234&PID_5678\\SN". The doubled backslash before VID
                    // is located here.
                    int SearchIndex = USB_Vendor.IndexOf("\\\\VID");
                    if (SearchIndex > -1)
                    {
                        // Drops everything up to and including the two backslashes, and trimming
                        // then removes the closing quote, which leaves VID_1234&PID_5678\\SN.
                        USB_Vendor = USB_Vendor.Remove(0, SearchIndex + 2);
                        USB_Vendor = USB_Vendor.Trim('"');
                        // The search starts at index 9, which passes the '&' at index 8 right
                        // after the vendor ID, so the product part stays. In the example no later
                        // '&' exists, and the cut at the backslash (index 17) gives
                        // VID_1234&PID_5678.
                        SearchIndex = USB_Vendor.IndexOf("&", 9);
                        if (SearchIndex > -1)
                        {
                            USB_Vendor = USB_Vendor.Remove(SearchIndex);
                        }
                        SearchIndex = USB_Vendor.IndexOf(@"\", 9);
                        if (SearchIndex > -1)
                        {
                            USB_Vendor = USB_Vendor.Remove(SearchIndex);
                        }
                    }
                    // When no "\\VID" is found, the whole Dependent string is returned as it
                    // stands.
                    if (!string.IsNullOrWhiteSpace(USB_Vendor))
                    {
                        return USB_Vendor;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// 取得PnpEntityWatcher類型
        /// </summary>
        /// <param name="In_EventArrivedEventArgs"></param>
        /// <returns></returns>
        public static PowerEvent GetPowerEventType(EventArrivedEventArgs In_EventArrivedEventArgs)
        {
            PowerEvent EventType = PowerEvent.Unknow;
            using (ManagementBaseObject O_ManagementBaseObject = In_EventArrivedEventArgs.NewEvent)
            {
                // Enum.TryParse accepts the numeric text, so "4" becomes EnteringSuspend; if
                // parsing fails, EventType is reset to 0, which is Unknow.
                Enum.TryParse(Convert.ToString(O_ManagementBaseObject["EventType"]), true, out EventType);
            }

            return EventType;
        }
    }
}   
