/*
 * Drives PageCtrlViewModel as the pages do, against one simulated G27U_DC monitor. Page detects
 * the monitor and then sets up the view model in the pages' order: CheckProfileData, CurProfile,
 * Init. MonitorValue reads what the simulated monitor holds for a command at the current monitor
 * index. Tests attach handlers to events on the view model and on MonitorCtrlUnit's instance, wait
 * on them for at most five seconds, and detach them in finally so that later tests on the same
 * instance do not receive them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GamingMonitor;
using GamingMonitor.Monitor.IconOnScreen;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// The pages' view model driven as PageControl/StandardPageControl drive it, against the command
    /// hub and the simulated monitor.
    /// </summary>
    public class PageCtrlViewModelTests
    {
        /// <summary>
        /// The list is static, so every Page call passes the same monitor to Detection.
        /// </summary>
        private static readonly List<SimulatedMonitor> OneMonitor = new List<SimulatedMonitor>
        {
            new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "VM-1")
        };

        /// <summary>
        /// The hub detects the monitor (as the program starts it), then a page builds its view
        /// model: CheckProfileData, CurProfile, Init.
        /// </summary>
        private static PageCtrlViewModel Page(ProfileInfo profile)
        {
            // Asserting on Detect stops the test here if no monitor is found, rather than leaving
            // a later wait to time out.
            Assert.True(Detection.Detect(OneMonitor));

            var viewModel = new PageCtrlViewModel();
            viewModel.CheckProfileData(profile);
            viewModel.CurProfile = profile;
            viewModel.Init();
            return viewModel;
        }

        /// <summary>
        /// GetMonitorStatus's return value is ignored, and only the out value is used. The index is
        /// whatever MonitorCtrlUnit reports as current.
        /// </summary>
        private static int MonitorValue(CommandType type)
        {
            int value;
            MonitorUnit.GetInstance().GetMonitorStatus(type, MonitorCtrlUnit.GetInstance().GetMonitorIndex(), out value);
            return value;
        }

        [Fact]
        public void AChangedSettingIsQueuedCheckedSentToTheMonitorAndKeptInTheProfile()
        {
            var profile = new ProfileInfo(PageFactory.ModeType.User) { FileName = "Race" };
            PageCtrlViewModel viewModel = Page(profile);
            // The done handler sets this event. queueEmptied records whether CheckSendingCmdStatus
            // returned false once ClearCMD had run.
            var done = new ManualResetEventSlim();
            bool queueEmptied = false;
            // The page's handlers: the monitor's read-back releases the queue, the end clears it.
            EventHandler onStatus = (s, e) =>
            {
                // The sender of OnCheckMonitorStatus is the batch of commands read back. Each one
                // is passed to CheckFreeSyncEnabled before the sending status is checked.
                foreach (BaseCmd data in (List<BaseCmd>)s)
                {
                    viewModel.CheckFreeSyncEnabled(data.CmdType, data.CmdValue);
                }
                viewModel.CheckSendingCmdStatus();
            };
            EventHandler onDone = (s, e) =>
            {
                viewModel.ClearCMD();
                queueEmptied = !viewModel.CheckSendingCmdStatus();
                done.Set();
            };
            viewModel.OnCheckMonitorStatus += onStatus;
            viewModel.OnAfterCheckingCommandSetting += onDone;
            try
            {
                // ChangeValue: the brightness slider let go at 70.
                var cmds = new CMDs();
                cmds.SetCMDs(new BaseCmd() { CmdType = CommandType.Brightness, CmdValue = 70 });
                // Value is the change kind used for a released slider. The test calls
                // CheckFreeSyncStatus right after ChangeCMD, as the page does, and then waits for
                // OnAfterCheckingCommandSetting.
                viewModel.ChangeCMD(cmds, PageCtrlViewModel.ChangeCmdType.Value);
                viewModel.CheckFreeSyncStatus();

                // If the event never fires, Wait returns false after 5000 ms and the test fails
                // instead of hanging.
                Assert.True(done.Wait(5000));
                // The value must show up both on the monitor and in the profile, and the queue
                // must end empty.
                Assert.Equal(70, MonitorValue(CommandType.Brightness));
                Assert.Equal(70, profile.Image.Brightness.CmdValue);
                Assert.True(queueEmptied);
            }
            finally
            {
                viewModel.OnCheckMonitorStatus -= onStatus;
                viewModel.OnAfterCheckingCommandSetting -= onDone;
            }
        }

        [Fact]
        public void TurningPipPbpOnAndOffSwitchesTheAudioAndDisplayChoicesWithIt()
        {
            var profile = new ProfileInfo(PageFactory.ModeType.User) { FileName = "Split" };
            PageCtrlViewModel viewModel = Page(profile);
            // The semaphore is released once for each completed PIPPBPOff send, so the two Waits
            // match the start and the close.
            var sent = new SemaphoreSlim(0);
            EventHandler onSent = (s, e) =>
            {
                if (((BaseCmdResult)s).CmdType == CommandType.PIPPBPOff)
                    sent.Release();
            };
            MonitorCtrlUnit.GetInstance().OnOneSettingDone += onSent;
            try
            {
                // The PIP page saves its choice (mode 1) and starts it.
                profile.PIPPBP.PIPPBPOff.CmdValue = 1;
                // StartPBPX4 sends the mode already stored in the profile. After it, the audio
                // option and both switch controls are enabled.
                viewModel.StartPBPX4();
                Assert.True(sent.Wait(5000));
                Assert.Equal(1, MonitorValue(CommandType.PIPPBPOff));
                Assert.True(viewModel.AudioEnable);
                Assert.True(profile.PIPPBP.AudioSwitch.Enabled);
                Assert.True(profile.PIPPBP.DisplaySwitch.Enabled);

                // Closing sends 0, resets the profile's mode to 0 and disables the audio option
                // and both switches again.
                viewModel.ClosePIPPBP();
                Assert.True(sent.Wait(5000));
                Assert.Equal(0, MonitorValue(CommandType.PIPPBPOff));
                Assert.Equal(0, profile.PIPPBP.PIPPBPOff.CmdValue);
                Assert.False(viewModel.AudioEnable);
                Assert.False(profile.PIPPBP.AudioSwitch.Enabled);
                Assert.False(profile.PIPPBP.DisplaySwitch.Enabled);
            }
            finally
            {
                MonitorCtrlUnit.GetInstance().OnOneSettingDone -= onSent;
            }
        }

        [Fact]
        public void AProfileHandedToThePageHasItsNegativeValuesRaisedToZeroAndItsSettingsShown()
        {
            var profile = new ProfileInfo(PageFactory.ModeType.FPS) { FileName = "Old" };
            profile.Image.Contrast.CmdValue = -3;
            profile.Gaming.ResponseTime.Enabled = false;
            profile.Perfessional.HDCR.Visible = false;
            profile.Image.Brightness.CmdValue = 55;

            // The asserts are on the profile object passed in, so the page setup changes that
            // object itself. Contrast goes from -3 to 0, brightness keeps 55, and the disabled and
            // hidden flags come back as true.
            Page(profile);

            Assert.Equal(0, profile.Image.Contrast.CmdValue);
            Assert.Equal(55, profile.Image.Brightness.CmdValue);
            Assert.True(profile.Gaming.ResponseTime.Enabled);
            Assert.True(profile.Perfessional.HDCR.Visible);
        }

        [Fact]
        public void AnOverlayPositionMovedUnderEachPagesNameForItReachesTheMonitor()
        {
            var profile = new ProfileInfo(PageFactory.ModeType.User) { FileName = "Aim" };
            PageCtrlViewModel viewModel = Page(profile);
            // The page loads the positions kept for the model (ProfileEditor.GetModelPosData).
            viewModel.OnLoadIconPos(new Dictionary<string, List<IconPosition>>
            {
                { "Aim", new List<IconPosition>
                    {
                        new IconPosition(CommandType.ScreenAssistance) { PosX = 900, PosY = 500 },
                        new IconPosition(CommandType.AlarmClock) { PosX = 1234, PosY = 567 },
                        new IconPosition(CommandType.RefreshRate) { PosX = 40, PosY = 30 }
                    }
                }
            });
            // The handler adds to this list under a lock. Only batches that begin with
            // AlarmClockPosX or ScreenAssistancePosX are kept and counted.
            var batches = new List<List<BaseCmd>>();
            var sent = new SemaphoreSlim(0);
            EventHandler onApplied = (s, e) =>
            {
                var batch = (List<BaseCmd>)s;
                if (batch[0].CmdType == CommandType.AlarmClockPosX || batch[0].CmdType == CommandType.ScreenAssistancePosX)
                {
                    lock (batches) batches.Add(batch);
                    sent.Release();
                }
            };
            MonitorCtrlUnit.GetInstance().OnApplySettingDone += onApplied;
            try
            {
                // The standard page's X text box (Tag AlarmClockPosX), then PageControl's save
                // button for the timer (Tag Timer).
                Assert.True(viewModel.SetPositionXValue(CommandType.AlarmClockPosX, 1237));
                viewModel.SendPositionCMD(CommandType.Timer);
                // The standard page's save button for the crosshair's Y (Tag ScreenAssistancePosY).
                viewModel.SendPositionCMD(CommandType.ScreenAssistancePosY);

                // batches[0] is taken to be the alarm clock and batches[1] the crosshair, so the
                // asserts depend on the batches arriving in send order.
                Assert.True(sent.Wait(5000));
                Assert.True(sent.Wait(5000));
                // Eight commands, four digits each for X and Y. X 1237 gives 1,2,3,7 and the
                // stored Y 567 gives 0,5,6,7. In the crosshair batch, 900 and 500 give 0,9,0,0 and
                // 0,5,0,0.
                Assert.Equal(new[] { 1, 2, 3, 7, 0, 5, 6, 7 }, batches[0].Select(c => c.CmdValue).ToArray());
                Assert.Equal(CommandType.AlarmClockPosX, batches[0][0].CmdType);
                Assert.Equal(CommandType.AlarmClockPosY, batches[0][7].CmdType);
                Assert.Equal(new[] { 0, 9, 0, 0, 0, 5, 0, 0 }, batches[1].Select(c => c.CmdValue).ToArray());
                Assert.Equal(CommandType.ScreenAssistancePosY, batches[1][7].CmdType);
                Assert.Equal(7, MonitorValue(CommandType.AlarmClockPosX));
                // After the send, the view model's previous-value field and the profile both hold
                // 1237.
                Assert.Equal(1237, viewModel.PreAlarmClockPosX);
                Assert.Equal(1237, profile.Gaming.AlarmClockPX);
            }
            finally
            {
                MonitorCtrlUnit.GetInstance().OnApplySettingDone -= onApplied;
            }
        }
    }
}
