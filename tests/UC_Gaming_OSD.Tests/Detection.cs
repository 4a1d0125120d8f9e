using System;
using System.Collections.Generic;
using System.Threading;
using GamingMonitor;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    internal static class Detection
    {
        /// <summary>
        /// Starts the hub as MainWindow does (the remote unit first, on a thread with a dispatcher; Start:
        /// DeviceCoordinator.Init; Initial: detection) over the given simulated monitors, and waits for the outcome:
        /// true when a supported monitor was kept, which is then selected, as a page selects it.
        /// </summary>
        public static bool Detect(List<SimulatedMonitor> monitors)
        {
            RemoteUnitHost.Get();
            MonitorUnit.Connected = monitors;
            var coordinator = DeviceCoordinator.GetInstance();
            bool? found = null;
            var done = new ManualResetEventSlim();
            EventHandler onFound = (s, e) => { found = true; done.Set(); };
            EventHandler onNone = (s, e) => { found = false; done.Set(); };
            coordinator.OnInitialDone += onFound;
            coordinator.OnGetModelFail += onNone;
            try
            {
                MonitorCtrlUnit.GetInstance().Start();
                MonitorCtrlUnit.GetInstance().Initial();
                Assert.True(done.Wait(5000));
            }
            finally
            {
                coordinator.OnInitialDone -= onFound;
                coordinator.OnGetModelFail -= onNone;
            }
            if (found.Value)
            {
                coordinator.SelectMonitor(0);
            }
            return found.Value;
        }
    }
}
