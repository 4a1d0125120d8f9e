using System;
using System.Collections.Generic;
using System.Threading;
using GamingMonitor;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class DeviceCoordinatorTests
    {
        /// <summary>
        /// MonitorUnit.Connected is static. Each test puts this single monitor back so later tests
        /// find what they expect.
        /// </summary>
        private static readonly List<SimulatedMonitor> OneMonitor = new List<SimulatedMonitor>
        {
            new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "TEST-1")
        };

        [Fact]
        public void DetectionKeepsTheSupportedMonitorsAndAddressesThemByDriverPosition()
        {
            try
            {
                Assert.True(Detection.Detect(new List<SimulatedMonitor>
                {
                    new SimulatedMonitor(MonitorFactory.ModelType.MAG272C, 17, "OLD-1"),
                    new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "DC-1"),
                    new SimulatedMonitor(MonitorFactory.ModelType.G27_Creator_DC, 19, "DC-2")
                }));
                var coordinator = DeviceCoordinator.GetInstance();

                // The unsupported MAG272C is dropped, and the two supported models keep their
                // detection order.
                Assert.Equal(new List<int> { (int)MonitorFactory.ModelType.G27U_DC, (int)MonitorFactory.ModelType.G27_Creator_DC },
                             coordinator.GetModeList());
                Assert.Equal(0, coordinator.GetGamingMonitorIndex());
                Assert.Equal(1, coordinator.GetCreatorMonitorIndex());

                coordinator.SelectGamingMonitor(0);
                Assert.Equal((int)MonitorFactory.ModelType.G27U_DC, coordinator.GetCurrentModel());
                // Coordinator index 0 is driver position 1 because positions count every connected
                // monitor, including the unsupported one at 0. In the same way, index 1 is
                // position 2.
                Assert.Equal(1, MonitorCtrlUnit.GetInstance().GetMonitorIndex());
                coordinator.SelectCreatorMonitor(1);
                // Picking the creator monitor switches the profile file type to "Creator".
                Assert.Equal("Creator", coordinator.GetCurProfileFiletype());
                Assert.Equal(2, MonitorCtrlUnit.GetInstance().GetMonitorIndex());
            }
            finally
            {
                MonitorUnit.Connected = OneMonitor;
            }
        }

        [Fact]
        public void OnlyUnsupportedMonitorsReportNoModel()
        {
            try
            {
                Assert.False(Detection.Detect(new List<SimulatedMonitor>
                {
                    new SimulatedMonitor(MonitorFactory.ModelType.MAG272C, 17, "OLD-1")
                }));
                // With no supported monitor, the count is 0.
                Assert.Equal(0, DeviceCoordinator.GetInstance().GetMonitors());
            }
            finally
            {
                MonitorUnit.Connected = OneMonitor;
            }
        }
    }
}
