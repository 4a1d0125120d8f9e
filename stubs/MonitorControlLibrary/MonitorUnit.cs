// Stand-in for the outside MonitorControlLibrary, which is not to be had: the monitors are devices,
// so this is a simulated monitor bus. Detection reports the monitors in MonitorUnit.Connected; each
// keeps the value last written for each setting and answers reads with it (0 until written).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonitorControlLibrary
{
    /// <summary>
    /// One simulated monitor: its model, firmware (UART) version, serial barcode and settings.
    /// </summary>
    public class SimulatedMonitor
    {
        public SimulatedMonitor(MonitorFactory.ModelType model, int uartVersion, string barCode)
        {
            Model = model;
            UARTVersion = uartVersion;
            BarCode = barCode;
        }

        public MonitorFactory.ModelType Model { get; private set; }
        public int UARTVersion { get; private set; }
        public string BarCode { get; private set; }
        internal Dictionary<CommandType, int> Values = new Dictionary<CommandType, int>();
    }

    public class MonitorUnit
    {
        /// <summary>
        /// The monitors on the bus, in driver order: by default one monitor of a model that
        /// DeviceCoordinator keeps. A test replaces the list before Initialize.
        /// </summary>
        public static List<SimulatedMonitor> Connected = new List<SimulatedMonitor>
        {
            new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "G27U_DC-0001")
        };

        private static MonitorUnit instance;
        private readonly object lockObj = new object();
        private List<SimulatedMonitor> detected = new List<SimulatedMonitor>();
        private int selected;

        public event EventHandler OnInitialDone;
        public event EventHandler OnGetModelFail;

        public static MonitorUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new MonitorUnit();
            }
            return instance;
        }

        /// <summary>
        /// Detects the connected monitors; OnGetModelFail when there is none.
        /// </summary>
        public void Initialize()
        {
            lock (lockObj)
            {
                detected = new List<SimulatedMonitor>(Connected);
                selected = 0;
            }
            Report(detected.Count > 0);
        }

        public void Release()
        {
            lock (lockObj)
            {
                detected = new List<SimulatedMonitor>();
            }
        }

        /// <summary>
        /// Selects the monitor at the driver position; OnGetModelFail when there is none there.
        /// </summary>
        public void InitMonitor(int index)
        {
            bool found;
            lock (lockObj)
            {
                found = index >= 0 && index < detected.Count;
                if (found)
                {
                    selected = index;
                }
            }
            Report(found);
        }

        public List<int> GetMonitorModelList()
        {
            lock (lockObj)
            {
                return detected.Select(m => (int)m.Model).ToList();
            }
        }

        public int GetMonitors()
        {
            lock (lockObj)
            {
                return detected.Count;
            }
        }

        public int GetUARTVersion(int index)
        {
            SimulatedMonitor monitor = Find(index);
            return monitor == null ? 0 : monitor.UARTVersion;
        }

        public string GetBarCode()
        {
            SimulatedMonitor monitor = Find(selected);
            return monitor == null ? "" : monitor.BarCode;
        }

        public bool SettingChanged(CommandType type, int value, int index)
        {
            SimulatedMonitor monitor = Find(index);
            if (monitor == null)
            {
                return false;
            }
            lock (lockObj)
            {
                monitor.Values[type] = value;
            }
            return true;
        }

        public bool GetMonitorStatus(CommandType type, int index, out int value)
        {
            value = 0;
            SimulatedMonitor monitor = Find(index);
            if (monitor == null)
            {
                return false;
            }
            lock (lockObj)
            {
                monitor.Values.TryGetValue(type, out value);
            }
            return true;
        }

        public bool GetHDCR(int index, out int value)
        {
            return GetMonitorStatus(CommandType.HDCR, index, out value);
        }

        private SimulatedMonitor Find(int index)
        {
            lock (lockObj)
            {
                return index >= 0 && index < detected.Count ? detected[index] : null;
            }
        }

        private void Report(bool found)
        {
            EventHandler handler = found ? OnInitialDone : OnGetModelFail;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
