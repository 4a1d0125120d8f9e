/*
 * Checks how OSDCoordinator rewrites a profile after one setting changes, for several model
 * families. Each test builds a profile at 144 Hz and screen size 2 and sets chosen values and
 * Enabled flags. Change then writes the new value into the profile and asks the coordinator for
 * the dependent settings. The asserts read values and Enabled flags back from the profile,
 * including cascades where a setting that one rule changed goes on to apply its own rules. The
 * last test compares whole-profile snapshots to show that a setting with no rules for a model
 * changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using Xunit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// The OSD rules as the page's view model applies them after a setting is sent: the new value
    /// is put in the profile, then OSDCoordinator adjusts the settings that depend on it.
    /// </summary>
    public class OSDRuleTests
    {
        /// <summary>
        /// The same firmware goes to BuildAllCMD and to GetDefaultSetting, so the commands recorded
        /// and the rules looked up belong to one firmware.
        /// </summary>
        private const int Firmware = 17;

        /// <summary>
        /// The order matters: the profile must already hold the new value when the coordinator
        /// reads it, as it does in the view model after a send.
        /// </summary>
        private static void Change(ProfileInfo profile, ModelType model, CommandType type, int value)
        {
            Record(profile, model, type, value);
            // The call's return value is ignored; its effect is judged only by what changed in the
            // profile.
            OSDCoordinator.GetInstance().GetDefaultSetting(type, value, profile, model, Firmware);
        }

        /// <summary>
        /// Every command of the model's list whose type matches gets the value. If the model has no
        /// such command, nothing is written.
        /// </summary>
        private static void Record(ProfileInfo profile, ModelType model, CommandType type, int value)
        {
            foreach (var cmd in profile.BuildAllCMD(model, Firmware).Where(c => c.CmdType == type))
            {
                cmd.CmdValue = value;
            }
        }

        /// <summary>
        /// A User profile at 144 Hz and screen size 2 is the common start. Tests assert that these
        /// values survive, for example 144 in the FreeSync test and 2 in the anti-blur-off test.
        /// </summary>
        private static ProfileInfo Profile()
        {
            var profile = new ProfileInfo(PageFactory.ModeType.User);
            profile.RefreshRateHz.CmdValue = 144;
            profile.Image.ScreenSize.CmdValue = 2;
            return profile;
        }

        [Fact]
        public void DefaultRules_FreeSyncOnResetsAntiBlurAndAntiBlursOwnRulesReleaseWhatItHeld()
        {
            // QHD model on the default rules, anti-blur on: it had locked zero latency and HDCR.
            var profile = Profile();
            profile.Perfessional.ImageAntiBlur.CmdValue = 1;
            profile.Gaming.LatencyFree.Enabled = false;
            profile.Perfessional.HDCR.Enabled = false;

            // On MAG271CQR, FreeSync on resets anti-blur from 1 to 0 and locks it. It moves screen
            // size from 2 to 3 and locks it, locks response time and PIP/PBP, and sets adaptive
            // sync to 1, while the refresh rate stays at 144.
            Change(profile, ModelType.MAG271CQR, CommandType.FreeSyncStatus, 1);

            Assert.Equal(0, profile.Perfessional.ImageAntiBlur.CmdValue);
            Assert.False(profile.Perfessional.ImageAntiBlur.Enabled);
            Assert.Equal(3, profile.Image.ScreenSize.CmdValue);
            Assert.False(profile.Image.ScreenSize.Enabled);
            Assert.False(profile.Gaming.ResponseTime.Enabled);
            Assert.False(profile.PIPPBP.PIPPBPOff.Enabled);
            Assert.Equal(1, profile.Gaming.AdaptiveSync.CmdValue);
            Assert.Equal(144, profile.RefreshRateHz.CmdValue);
            // Anti-blur, now off, releases the settings it held.
            Assert.True(profile.Gaming.LatencyFree.Enabled);
            Assert.True(profile.Perfessional.HDCR.Enabled);
        }

        [Fact]
        public void DefaultRules_AntiBlurOffKeepsResponseTimeLockedWhileHdcrIsOn()
        {
            var profile = Profile();
            profile.Perfessional.HDCR.CmdValue = 1;
            profile.Gaming.ResponseTime.Enabled = false;
            profile.Gaming.LatencyFree.Enabled = false;
            profile.Image.ScreenSize.Enabled = false;

            // Latency-free and screen size are released, but response time stays disabled because
            // HDCR is 1. Screen size keeps its value of 2 and HDCR is untouched.
            Change(profile, ModelType.MAG271CQR, CommandType.AntiMotionBlur, 0);

            Assert.False(profile.Gaming.ResponseTime.Enabled);
            Assert.True(profile.Gaming.LatencyFree.Enabled);
            Assert.True(profile.Image.ScreenSize.Enabled);
            Assert.Equal(2, profile.Image.ScreenSize.CmdValue);
            Assert.Equal(1, profile.Perfessional.HDCR.CmdValue);
        }

        [Fact]
        public void FourKRules_HdrLocksScreenSizeAndReleasesItWhenTurnedOff()
        {
            var profile = Profile();
            profile.Gaming.ResponseTime.Enabled = false;

            // Both changes run on the same profile, so the second sees what the first left. HDR on
            // sets screen size to 0 and locks it. HDR off releases screen size and also response
            // time, which was disabled before either change.
            Change(profile, ModelType.MAG321CUR, CommandType.HDRStatus, 1);
            Assert.Equal(0, profile.Image.ScreenSize.CmdValue);
            Assert.False(profile.Image.ScreenSize.Enabled);

            Change(profile, ModelType.MAG321CUR, CommandType.HDRStatus, 0);
            Assert.True(profile.Image.ScreenSize.Enabled);
            Assert.True(profile.Gaming.ResponseTime.Enabled);
        }

        [Fact]
        public void Mag272cRules_SixtyHertzTurnsAntiBlurOffAndItsRulesReopenHdcr()
        {
            var profile = Profile();
            profile.Perfessional.ImageAntiBlur.CmdValue = 1;
            profile.Perfessional.HDCR.Enabled = false;
            profile.Image.Brightness.Enabled = false;
            profile.Gaming.ResponseTime.Enabled = false;

            // On MAG272C, 60 Hz sets anti-blur to 0 and locks it. Response time, brightness and
            // HDCR, all disabled beforehand, end up enabled.
            Change(profile, ModelType.MAG272C, CommandType.RefreshRateHz, 60);

            Assert.Equal(0, profile.Perfessional.ImageAntiBlur.CmdValue);
            Assert.False(profile.Perfessional.ImageAntiBlur.Enabled);
            Assert.True(profile.Gaming.ResponseTime.Enabled);
            Assert.True(profile.Image.Brightness.Enabled);
            Assert.True(profile.Perfessional.HDCR.Enabled);
        }

        [Fact]
        public void Mpg341cqrRules_AntiBlurOnSetsZeroLatencyWhoseRulesResetAdaptiveSync()
        {
            var profile = Profile();
            profile.Image.ScreenSize.CmdValue = 4;
            profile.FreeSyncStatus.CmdValue = 1;
            profile.Gaming.AdaptiveSync.CmdValue = 1;

            // Anti-blur on moves screen size from 4 to 0 and FreeSync from 1 to 0, locks
            // brightness and response time, and sets zero latency to 1. That setting's own rules
            // then move adaptive sync from 1 to 0 and leave it enabled.
            Change(profile, ModelType.MPG341CQR, CommandType.AntiMotionBlur, 1);

            Assert.Equal(0, profile.Image.ScreenSize.CmdValue);
            Assert.Equal(0, profile.FreeSyncStatus.CmdValue);
            Assert.False(profile.Image.Brightness.Enabled);
            Assert.False(profile.Gaming.ResponseTime.Enabled);
            Assert.Equal(1, profile.Gaming.LatencyFree.CmdValue);
            // Zero latency, now on, resets adaptive sync at screen size 4.
            Assert.Equal(0, profile.Gaming.AdaptiveSync.CmdValue);
            Assert.True(profile.Gaming.AdaptiveSync.Enabled);
        }

        [Fact]
        public void Mpg341cqrvRules_SixtyHertzLocksAntiBlurAndReleasesTheControlsItHeld()
        {
            var profile = Profile();
            profile.Perfessional.ImageAntiBlur.CmdValue = 1;
            profile.Gaming.ResponseTime.Enabled = false;
            profile.Gaming.LatencyFree.Enabled = false;
            profile.Image.Brightness.Enabled = false;

            // The same outcome as the MAG272C 60 Hz test, except that latency-free, not HDCR, is
            // among the controls released.
            Change(profile, ModelType.MPG341CQRV, CommandType.RefreshRateHz, 60);

            Assert.Equal(0, profile.Perfessional.ImageAntiBlur.CmdValue);
            Assert.False(profile.Perfessional.ImageAntiBlur.Enabled);
            Assert.True(profile.Gaming.ResponseTime.Enabled);
            Assert.True(profile.Gaming.LatencyFree.Enabled);
            Assert.True(profile.Image.Brightness.Enabled);
        }

        [Fact]
        public void Mpg341cqrvRules_ScreenSizeFourLocksAntiBlurAndOtherSizesReleaseIt()
        {
            var profile = Profile();
            profile.Perfessional.ImageAntiBlur.CmdValue = 1;
            profile.Gaming.ResponseTime.Enabled = false;

            // Screen size 4 forces anti-blur from 1 to 0, locks it and releases response time.
            Change(profile, ModelType.MPG341CQRV, CommandType.ScreenSize, 4);
            Assert.Equal(0, profile.Perfessional.ImageAntiBlur.CmdValue);
            Assert.False(profile.Perfessional.ImageAntiBlur.Enabled);
            Assert.True(profile.Gaming.ResponseTime.Enabled);

            // Size 2 only re-enables anti-blur. Its value stays at 0 and is not restored to the 1
            // it had.
            Change(profile, ModelType.MPG341CQRV, CommandType.ScreenSize, 2);
            Assert.True(profile.Perfessional.ImageAntiBlur.Enabled);
            Assert.Equal(0, profile.Perfessional.ImageAntiBlur.CmdValue);
        }

        [Fact]
        public void Mag270crRules_FreeSyncReenablesAdaptiveSync()
        {
            var profile = Profile();
            profile.Gaming.AdaptiveSync.Enabled = false;

            // Only the adaptive sync flag is checked; the test makes no claim about the other
            // settings on this model.
            Change(profile, ModelType.MAG270CR, CommandType.FreeSyncStatus, 1);

            Assert.True(profile.Gaming.AdaptiveSync.Enabled);
        }

        [Fact]
        public void ASettingWithoutRulesLeavesTheProfileUnchanged()
        {
            // Each pair is a model and a setting with no rule for it, including a model of type
            // UNKNOW.
            var cases = new[]
            {
                Tuple.Create(ModelType.MAG271CQR, CommandType.Brightness),
                Tuple.Create(ModelType.MAG271CQR, CommandType.HDRStatus),
                Tuple.Create(ModelType.MAG272C, CommandType.Sharpness),
                Tuple.Create(ModelType.MPG341CQRV, CommandType.ZeroLatency),
                Tuple.Create(ModelType.UNKNOW, CommandType.AntiMotionBlur),
            };
            foreach (var c in cases)
            {
                // A fresh profile for each case keeps one case's changes from reaching the next.
                var profile = Profile();
                // These values differ from the profile's starting state, so a rule that did act
                // would show up in the snapshot.
                profile.Perfessional.ImageAntiBlur.CmdValue = 1;
                profile.FreeSyncStatus.CmdValue = 1;
                profile.Image.Brightness.Enabled = false;
                // The value is recorded before the snapshot, so only what the coordinator does
                // afterwards is compared, not the change itself.
                Record(profile, c.Item1, c.Item2, 1);
                var before = Snapshot(profile, c.Item1);

                OSDCoordinator.GetInstance().GetDefaultSetting(c.Item2, 1, profile, c.Item1, Firmware);

                Assert.Equal(before, Snapshot(profile, c.Item1));
            }
        }

        /// <summary>
        /// One string per command, such as type=1/True/True, in BuildAllCMD order. List equality
        /// therefore also fails if commands were reordered.
        /// </summary>
        private static List<string> Snapshot(ProfileInfo profile, ModelType model)
        {
            return profile.BuildAllCMD(model, Firmware)
                .Select(c => c.CmdType + "=" + c.CmdValue + "/" + c.Enabled + "/" + c.Visible).ToList();
        }
    }
}
