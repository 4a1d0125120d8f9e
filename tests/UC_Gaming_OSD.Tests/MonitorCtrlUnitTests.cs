using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GamingMonitor;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class MonitorCtrlUnitTests
    {
        /// <summary>
        /// Replaces the static monitor list and initialises again, so each test starts from one
        /// G27U_DC whatever earlier tests left.
        /// </summary>
        private static void ConnectOneMonitor()
        {
            MonitorUnit.Connected = new List<SimulatedMonitor>
            {
                new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "HUB-1")
            };
            MonitorUnit.GetInstance().Initialize();
        }

        private static CMDs Batch(params BaseCmd[] cmds)
        {
            var batch = new CMDs();
            batch.SetCMDs(new List<BaseCmd>(cmds));
            return batch;
        }

        [Fact]
        public void ASettingSentReachesTheMonitorAndItsReadBackEventFires()
        {
            ConnectOneMonitor();
            var hub = MonitorCtrlUnit.GetInstance();
            object sent = null;
            object readBack = null;
            var sentDone = new ManualResetEventSlim();
            var readDone = new ManualResetEventSlim();
            // The result arrives as the event's sender, not in its EventArgs.
            EventHandler onSent = (s, e) => { sent = s; sentDone.Set(); };
            EventHandler onRead = (s, e) => { readBack = s; readDone.Set(); };
            hub.OnOneSettingDone += onSent;
            hub.OnCheckMonitorStatus += onRead;
            try
            {
                hub.SendCMD(Batch(new BaseCmd() { CmdType = CommandType.Brightness, CmdValue = 70 }), 0);
                Assert.True(sentDone.Wait(5000));
                Assert.True(((BaseCmdResult)sent).CmdResult);
                int value;
                // Read straight from the simulated monitor to confirm the value arrived, not just
                // that it was reported.
                MonitorUnit.GetInstance().GetMonitorStatus(CommandType.Brightness, 0, out value);
                Assert.Equal(70, value);

                var brightness = new BaseCmd() { CmdType = CommandType.Brightness };
                hub.CheckMonitorStatus(Batch(brightness), 0);
                Assert.True(readDone.Wait(5000));
                Assert.Equal(70, brightness.CmdValue);
                // Read-back fills the BaseCmd objects passed in, and the sender is their list.
                Assert.Same(brightness, ((List<BaseCmd>)readBack)[0]);
            }
            finally
            {
                hub.OnOneSettingDone -= onSent;
                hub.OnCheckMonitorStatus -= onRead;
            }
        }

        [Fact]
        public void AProfileIsAppliedAsOneSetAndItsDisabledSettingsStayOffTheMonitor()
        {
            ConnectOneMonitor();
            var hub = MonitorCtrlUnit.GetInstance();
            int oneSetting = 0;
            var applied = new ManualResetEventSlim();
            EventHandler onOne = (s, e) => oneSetting++;
            EventHandler onApplied = (s, e) => applied.Set();
            hub.OnOneSettingDone += onOne;
            hub.OnApplySettingDone += onApplied;
            try
            {
                hub.SendCMD(Batch(new BaseCmd() { CmdType = CommandType.Contrast, CmdValue = 40 },
                                  new BaseCmd() { CmdType = CommandType.Sharpness, CmdValue = 3, Enabled = false }), 0);
                Assert.True(applied.Wait(5000));
                // Two commands count as one profile, so OnApplySettingDone fires and
                // OnOneSettingDone never does.
                Assert.Equal(0, oneSetting);
                int contrast, sharpness;
                MonitorUnit.GetInstance().GetMonitorStatus(CommandType.Contrast, 0, out contrast);
                MonitorUnit.GetInstance().GetMonitorStatus(CommandType.Sharpness, 0, out sharpness);
                Assert.Equal(40, contrast);
                // The disabled setting is not sent, so sharpness keeps the monitor's 0.
                Assert.Equal(0, sharpness);
            }
            finally
            {
                hub.OnOneSettingDone -= onOne;
                hub.OnApplySettingDone -= onApplied;
            }
        }

        [Fact]
        public void WhatTheDetailPagesSendUnderTheirNamesReadsBackIntoTheProfilesSettings()
        {
            ConnectOneMonitor();
            var hub = MonitorCtrlUnit.GetInstance();
            var applied = new ManualResetEventSlim();
            var readDone = new ManualResetEventSlim();
            EventHandler onApplied = (s, e) => applied.Set();
            EventHandler onRead = (s, e) => readDone.Set();
            hub.OnApplySettingDone += onApplied;
            hub.OnCheckMonitorStatus += onRead;
            try
            {
                // These are the names the detail pages send. Values 1..9 are all different, so any
                // setting read back under the wrong profile field shows up.
                var sent = new[] { CommandType.LIGHT, CommandType.CONTRAST, CommandType.SHARPNESS, CommandType.ColorTemperauter, CommandType.LatencyFree,
                                   CommandType.RefleshRate, CommandType.CROSSHAIR, CommandType.GAME_TIMER, CommandType.ImageAntiBlur };
                hub.SendCMD(Batch(sent.Select((type, i) => new BaseCmd() { CmdType = type, CmdValue = i + 1 }).ToArray()), 0);
                Assert.True(applied.Wait(5000));

                var profile = new ProfileInfo(PageFactory.ModeType.User);
                var kept = new[] { profile.Image.Brightness, profile.Image.Contrast, profile.Image.Sharpness, profile.Image.ColorTemperauter, profile.Gaming.LatencyFree,
                                   profile.Gaming.FPSCounter, profile.Gaming.Crosshair, profile.Gaming.GameTimer, profile.Perfessional.ImageAntiBlur };
                hub.CheckMonitorStatus(Batch(kept), 0);
                Assert.True(readDone.Wait(5000));
                // Each profile field must read back the value sent under its paired name, in
                // order: 1, 2, ... 9.
                Assert.Equal(Enumerable.Range(1, sent.Length), kept.Select(c => c.CmdValue));
            }
            finally
            {
                hub.OnApplySettingDone -= onApplied;
                hub.OnCheckMonitorStatus -= onRead;
            }
        }

        [Fact]
        public void AnInputSourceTheMonitorRefusesIsReportedAsFailedAndNotKept()
        {
            ConnectOneMonitor();
            var hub = MonitorCtrlUnit.GetInstance();
            // Set to 1 first so a refused change can be seen as unchanged.
            hub.SetInputSourceStatus(1);
            object sent = null;
            var sentDone = new ManualResetEventSlim();
            EventHandler onSent = (s, e) => { sent = s; sentDone.Set(); };
            hub.OnOneSettingDone += onSent;
            try
            {
                // Driver position 5 holds no monitor.
                hub.SendCMD(Batch(new BaseCmd() { CmdType = CommandType.InputSource, CmdValue = 2 }), 5);
                Assert.True(sentDone.Wait(5000));
                var result = (BaseCmdResult)sent;
                Assert.Equal(CommandType.InputSource, result.CmdType);
                Assert.False(result.CmdResult);
                // The refused source is not kept, so the status stays at the earlier 1.
                Assert.Equal(1, hub.GetInputSourceStatus());
            }
            finally
            {
                hub.OnOneSettingDone -= onSent;
            }
        }

        [Fact]
        public void AfterTheChecksOneCommandEndsAsASettingAndSeveralAsAProfile()
        {
            ConnectOneMonitor();
            var hub = MonitorCtrlUnit.GetInstance();
            var ends = new List<string>();
            var done = new SemaphoreSlim(0);
            // Locked because the events may be raised on another thread. The semaphore counts both
            // endings.
            EventHandler onCommand = (s, e) => { lock (ends) ends.Add("command"); done.Release(); };
            EventHandler onProfile = (s, e) => { lock (ends) ends.Add("profile"); done.Release(); };
            hub.OnAfterCheckingCommandSetting += onCommand;
            hub.OnAfterCheckingProfileSetting += onProfile;
            try
            {
                hub.AfterCheckingSendCMD(Batch(new BaseCmd() { CmdType = CommandType.Brightness, CmdValue = 10 }), 0);
                hub.AfterCheckingSendCMD(Batch(new BaseCmd() { CmdType = CommandType.Brightness, CmdValue = 20 },
                                               new BaseCmd() { CmdType = CommandType.Contrast, CmdValue = 30 }), 0);
                Assert.True(done.Wait(5000));
                Assert.True(done.Wait(5000));
                // A single command ends as "command" and two as "profile", in the order they were
                // sent.
                Assert.Equal(new List<string> { "command", "profile" }, ends);
            }
            finally
            {
                hub.OnAfterCheckingCommandSetting -= onCommand;
                hub.OnAfterCheckingProfileSetting -= onProfile;
            }
        }
    }
}
