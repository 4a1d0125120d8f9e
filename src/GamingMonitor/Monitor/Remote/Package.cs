using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace GamingMonitor.Monitor.Remote
{
    /// <summary>
    /// Codec of the remote protocol, pairing store and PIN generator. A message is UTF-8 text of
    /// eight fields split by "\n", the layout Unit.SendFormat writes:
    /// [appver][uartver][model][devicename][pincode][Connect Type][command type][value].
    /// A client's messages carry its own device name and the PIN it was paired with.
    /// </summary>
    public class Package
    {
        public enum ConnectType
        {
            None = 0,
            ClientSearch = 1,
            ClientResponse = 2,
            ClientConnect = 3,
            ServerPairedRequest = 4,
            ServerPairedTimeout = 5,
            /// <summary>
            /// Also the reply that ends an accepted pairing (Unit sends the number 6).
            /// </summary>
            ServerConnectResponse = 6,
            ClientRemote = 7,
            ServerReceiveResponse = 8,
            ClientSendCheckCommand = 9,
            ClientCheckConnected = 10,
            ServerAliveResponse = 11,
            ClientAliveCheck = 12,
            ClientAliveAck = 13,
            ServerAliveCheck = 14,
            ClientLEDModeChange = 15,
            ClientStartLEDRemote = 16,
            ClientLEDDeviceChange = 17,
            ServerProfileChanged = 18,
            ServerAckProfileDone = 19,
            ServerAckStatus = 20,
            ServerWaitFreeSyncStatus = 21,
            ServerWaitFreeSyncStatusDone = 22,
        }

        private const int DeviceNameField = 3;
        private const int PinCodeField = 4;
        private const int ConnectTypeField = 5;
        private const int CommandTypeField = 6;
        private const int CommandValueField = 7;

        /// <summary>
        /// The paired clients, device name to PIN, kept in the settings folder.
        /// </summary>
        public static string PairedListFile = Path.Combine(AppSetting.SettingFolder, "RemotePairedList.json");

        private static Package instance;
        private static Random random = new Random();
        private object lockObj = new object();

        public Dictionary<string, string> PairedList = new Dictionary<string, string>();
        public string CurPinCode { get; set; }
        public string CurDeviceName { get; private set; }
        public string CurClientPinCode { get; private set; }
        public string CurConnectType { get; private set; }
        public string CurCommandType { get; private set; }
        public string CurCommandValue { get; private set; }
        public int ColorBarIndex { get; private set; }
        public int LEDNumber { get; private set; }

        private Package()
        {
            CurPinCode = string.Empty;
            CurDeviceName = string.Empty;
            CurClientPinCode = string.Empty;
            CurConnectType = ((int)ConnectType.None).ToString();
            CurCommandType = "0";
            CurCommandValue = "0";
        }

        public static Package GetInstance()
        {
            if (instance == null)
            {
                instance = new Package();
            }
            return instance;
        }

        public void LoadPairedList()
        {
            try
            {
                if (File.Exists(PairedListFile))
                {
                    PairedList = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(PairedListFile)) ?? new Dictionary<string, string>();
                }
            }
            catch (Exception)
            {
                PairedList = new Dictionary<string, string>();
            }
        }

        public void SavePairedList()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PairedListFile));
                File.WriteAllText(PairedListFile, JsonConvert.SerializeObject(PairedList, Formatting.Indented));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A new four-digit PIN, for example "0427".
        /// </summary>
        public string CreatePinCode()
        {
            lock (lockObj)
            {
                return random.Next(0, 10000).ToString("D4");
            }
        }

        public string GetCurrentAppVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public int GetCurrentUARTVersion()
        {
            return DeviceCoordinator.GetInstance().GetUARTVersion();
        }

        /// <summary>
        /// The Connect Type of a TCP message, without keeping any of its fields.
        /// </summary>
        public ConnectType AnalysisCommandType_TCP(byte[] data)
        {
            return ReadConnectType(Split(data));
        }

        /// <summary>
        /// The Connect Type of a discovery datagram (the UDP buffer is zero-padded).
        /// </summary>
        public ConnectType AnalysisMessage_UDP(byte[] data)
        {
            return ReadConnectType(Split(data));
        }

        /// <summary>
        /// Keeps the fields of a TCP message as the current sender, type, command and value.
        /// </summary>
        public ConnectType AnalysisMessage_TCP(byte[] data)
        {
            string[] fields = Split(data);
            ConnectType type = ReadConnectType(fields);
            lock (lockObj)
            {
                CurDeviceName = Field(fields, DeviceNameField);
                CurClientPinCode = Field(fields, PinCodeField);
                CurConnectType = ((int)type).ToString();
                CurCommandType = Number(Field(fields, CommandTypeField));
                CurCommandValue = Number(Field(fields, CommandValueField));
            }
            return type;
        }

        /// <summary>
        /// True when the last sender is paired and sent the PIN it was paired with.
        /// </summary>
        public bool CheckDevicePaired()
        {
            lock (lockObj)
            {
                string pinCode;
                return !string.IsNullOrEmpty(CurDeviceName) && PairedList.TryGetValue(CurDeviceName, out pinCode) && pinCode == CurClientPinCode;
            }
        }

        private static string[] Split(byte[] data)
        {
            return Encoding.UTF8.GetString(data).TrimEnd('\0').Split('\n');
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index].Trim('\0', '\r', ' ') : string.Empty;
        }

        /// <summary>
        /// "@FF" and other non-numbers mean no command: 0.
        /// </summary>
        private static string Number(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value.ToString() : "0";
        }

        private static ConnectType ReadConnectType(string[] fields)
        {
            int value;
            if (int.TryParse(Field(fields, ConnectTypeField), out value) && Enum.IsDefined(typeof(ConnectType), value))
            {
                return (ConnectType)value;
            }
            return ConnectType.None;
        }
    }
}
