using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CS_CommonAPI;
using MonitorControlLibrary;
using UC_Dynamic;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// The plug-in protocol as a host (MainWindow) drives it: Transfer_ToUI, then Transfer_Command with the host's
    /// commands; what comes back goes to the host's UI handler and through C_Client.
    /// </summary>
    public class PluginTests
    {
        private const int ComponentID = 7;
        private static readonly byte[] ShowOSD = { 0x02, 0x00, 0x00, 0x01, 0xFF, 0xFF, 0xFF, 0x08 };
        private static readonly byte[] MacroKey = { 0x02, 0x00, 0x00, 0x01, 0xFF, 0xFF, 0xFF, 0x10 };

        private sealed class Host
        {
            public readonly PluginClass Plugin = new PluginClass();
            public readonly List<string> ToUI = new List<string>();
            public readonly List<string> Sent = new List<string>();

            public Host()
            {
                Plugin.ComponentID(ComponentID);
                // The plug-in reuses and resizes its command arrays, so what arrives is read at once.
                Plugin.Transfer_ToUI((target, data) => ToUI.Add(target + ":" + Text(data, 8)));
            }

            public void Command(byte[] command)
            {
                Action<int, byte[]> onSent = (id, data) => Sent.Add(id + ":" + BitConverter.ToString(data, 0, 3) + ":" + Text(data, 3));
                C_Client.DataSent += onSent;
                try
                {
                    Assert.Null(Plugin.Transfer_Command(command));
                }
                finally
                {
                    C_Client.DataSent -= onSent;
                }
            }

            private static string Text(byte[] data, int header)
            {
                return Encoding.ASCII.GetString(data, header, data.Length - header);
            }
        }

        [Fact]
        public void WithoutAMonitorOnlyTheShowOsdCommandIsAnsweredAndBothEntrancesAreReset()
        {
            MonitorUnit.Connected = new List<SimulatedMonitor>();
            // As the main page sets it when it is made.
            DataCenter.PELRAVELMonitorDetect = MonitorControlLibrary.Helper.MonitorHelper.IsDetected();
            var host = new Host();

            host.Command(MacroKey);
            Assert.Empty(host.ToUI);
            Assert.Empty(host.Sent);

            host.Command(ShowOSD);
            Assert.Equal(new[] { "MainUI:" }, host.ToUI);
            Assert.Equal(new[] { ComponentID + ":47-48-10:0", ComponentID + ":47-48-11:0" }, host.Sent);
            Assert.Equal(string.Empty, DataCenter.ResponseDC2);
        }

        [Fact]
        public void WithMonitorsTheShowOsdCommandReportsTheDetectedModelsAndTheirPorts()
        {
            Assert.True(Detection.Detect(new List<SimulatedMonitor>
            {
                new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "PLUGIN-1"),
                new SimulatedMonitor(MonitorFactory.ModelType.MAG272C, 17, "PLUGIN-2"),
                new SimulatedMonitor(MonitorFactory.ModelType.MP27QREV_DC, 19, "PLUGIN-3")
            }));
            DataCenter.PELRAVELMonitorDetect = MonitorControlLibrary.Helper.MonitorHelper.IsDetected();
            var host = new Host();

            host.Command(ShowOSD);

            // Only the kept models are reported; the port suffix counts them, not the driver's positions.
            Assert.Equal(new[] { "MainUI:G27U_DC;MP27QREV_DC" }, host.ToUI);
            Assert.Equal("G27U_DC;MP27QREV_DC;", DataCenter.ResponseDC2);
            Assert.Equal(new[] { ComponentID + ":47-48-0A:PELRAVEL G27U_DC-0,PELRAVEL MP27QREV_DC-1" }, host.Sent);
        }
    }
}
