using System.Collections.Generic;
using System.Threading;
using GamingMonitor;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class DeviceUnitTests
    {
        /// <summary>
        /// MonitorUnit.Connected is shared by all tests. Tests that change it restore this one
        /// monitor.
        /// </summary>
        private static readonly List<SimulatedMonitor> OneMonitor = new List<SimulatedMonitor>
        {
            new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "TEST-1")
        };

        [Fact]
        public void InitialRequestReachesTheMonitorsInitialDone()
        {
            MonitorUnit.Connected = OneMonitor;
            var done = new ManualResetEventSlim();
            var unit = Start((s, e) => done.Set(), null);
            try
            {
                unit.SettingChange(DeviceUnit.DeviceStatus.Initial);
                Assert.True(done.Wait(5000));
                // A successful start leaves the status at Initial.
                Assert.Equal(DeviceUnit.DeviceStatus.Initial, unit.GetDllStatus());
                Assert.Equal(new List<int> { (int)MonitorFactory.ModelType.G27U_DC }, MonitorUnit.GetInstance().GetMonitorModelList());
            }
            finally
            {
                // Disposed in finally so the unit is released even when an assertion fails.
                unit.Dispose();
            }
        }

        [Fact]
        public void NoMonitorReportsGetModelFail()
        {
            MonitorUnit.Connected = new List<SimulatedMonitor>();
            var failed = new AutoResetEvent(false);
            var unit = Start(null, (s, e) => failed.Set());
            try
            {
                unit.SettingChange(DeviceUnit.DeviceStatus.Initial);
                Assert.True(failed.WaitOne(5000));
                // When no model can be read, the unit drops to Release.
                Assert.Equal(DeviceUnit.DeviceStatus.Release, unit.GetDllStatus());
            }
            finally
            {
                unit.Dispose();
                MonitorUnit.Connected = OneMonitor;
            }
        }

        [Fact]
        public void ARequestMadeWhileIdleIsNotCarriedOut()
        {
            MonitorUnit.Connected = OneMonitor;
            var done = new ManualResetEventSlim();
            var unit = Start((s, e) => done.Set(), null);
            try
            {
                // While the unit is idle, the request brings no OnInitialDone within 300 ms. The
                // wait is short only to keep the test quick.
                unit.ChangeStatus(false);
                unit.SettingChange(DeviceUnit.DeviceStatus.Initial);
                Assert.False(done.Wait(300));

                unit.ChangeStatus(true);
                unit.SettingChange(DeviceUnit.DeviceStatus.Initial);
                Assert.True(done.Wait(5000));
            }
            finally
            {
                unit.Dispose();
            }
        }

        private static DeviceUnit Start(System.EventHandler onInitialDone, System.EventHandler onGetModelFail)
        {
            var unit = new DeviceUnit();
            // Handlers are attached before Start so an event raised early is not missed. Adding a
            // null handler leaves the event unchanged.
            unit.OnInitialDone += onInitialDone;
            unit.OnGetModelFail += onGetModelFail;
            unit.Start();
            return unit;
        }
    }
}
