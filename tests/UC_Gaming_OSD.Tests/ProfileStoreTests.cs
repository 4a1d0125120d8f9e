/*
 * Checks the profile store round trips. One editor saves and a second editor reads back from a
 * fresh temp folder, and a profile exported to a txt file is imported again. It also checks the
 * fallback to mode templates when the store is missing or broken, that ProfileManager.SetProfiles
 * stores only custom tabs, and that PageFactory templates differ by model and are built anew on
 * each call. Tests that use the store set ProfileEditor.Root to a new folder and restore the
 * earlier root in finally. Profiles are compared through their MAG272C command lines plus a few
 * fields compared on their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using GamingMonitor.TabPage;
using MonitorControlLibrary;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Xunit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    /// <summary>
    /// The profile store (ProfileEditor) in a folder of its own, read back by a second editor as
    /// the program does after a restart.
    /// </summary>
    public class ProfileStoreTests
    {
        /// <summary>
        /// Used only to build the command lists that profiles are compared by.
        /// </summary>
        private const int Firmware = 19;

        /// <summary>
        /// A Guid in "N" format makes each folder name unique. Setting the static Root here makes
        /// every editor created afterwards use this folder. The path is returned so tests can write
        /// files into it.
        /// </summary>
        private static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "rules-tests-" + Guid.NewGuid().ToString("N"));
            ProfileEditor.Root = root;
            return root;
        }

        private static ProfileInfo CustomProfile(string name)
        {
            // The FPS template for MAG272C is re-typed as User and given values different from the
            // template's: brightness 42, HDCR disabled, crosshair X 105, DP input and an added
            // linked app. A field lost on save or load then shows up as a mismatch.
            ProfileInfo profile = PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, name, ModelType.MAG272C);
            profile.Type = PageFactory.ModeType.User;
            profile.Image.Brightness.CmdValue = 42;
            profile.Perfessional.HDCR.Enabled = false;
            profile.Gaming.ScreenAssistancePX = 105;
            profile.Global.InputSource.CmdValue = (int)GlobalSetting.InputSourceCmd.DP;
            profile.LinkAppList.Add(new LinkAppInfo() { Path = @"C:\Games\game.exe" });
            return profile;
        }

        /// <summary>
        /// Every setting of a profile as one line each: type, value and the two flags.
        /// </summary>
        private static List<string> Settings(ProfileInfo profile)
        {
            return profile.BuildAllCMD(ModelType.MAG272C, Firmware)
                .Select(c => c.CmdType + "=" + c.CmdValue + "/" + c.Enabled + "/" + c.Visible).ToList();
        }

        /// <summary>
        /// PIP size, crosshair X and the linked app paths are compared separately from the command
        /// lines.
        /// </summary>
        private static void AssertSameProfile(ProfileInfo expected, ProfileInfo actual)
        {
            Assert.Equal(expected.FileName, actual.FileName);
            Assert.Equal(expected.Type, actual.Type);
            Assert.Equal(expected.Version, actual.Version);
            Assert.Equal(Settings(expected), Settings(actual));
            Assert.Equal(expected.PIPPBP.PIPSize.CmdValue, actual.PIPPBP.PIPSize.CmdValue);
            Assert.Equal(expected.Gaming.ScreenAssistancePX, actual.Gaming.ScreenAssistancePX);
            Assert.Equal(expected.LinkAppList.Select(a => a.Path).ToList(), actual.LinkAppList.Select(a => a.Path).ToList());
        }

        [Fact]
        public void SavedProfilesLoadBackWithTheirSettingsAndLinkedApps()
        {
            string saved = ProfileEditor.Root;
            NewRoot();
            try
            {
                var editor = new StoreReader();
                ProfileInfo custom = CustomProfile("Evening");
                ProfileInfo standard = PageFactory.GetModeTemplate(PageFactory.ModeType.User, "Standard", ModelType.MAG272C);
                standard.Image.Contrast.CmdValue = 61;
                // Custom and standard profiles go to the editor through separate calls, and one
                // Save then writes both.
                editor.UpdateProfiles(new List<ProfileInfo>() { custom });
                editor.UpdataStandardProfile(new List<ProfileInfo>() { standard });
                editor.Save();

                // A new reader on the same folder must find exactly one custom profile and the
                // standard one, each equal to what was saved.
                var later = new StoreReader();
                Assert.Single(later.LoadProfiles());
                AssertSameProfile(custom, later.LoadProfiles()[0]);
                AssertSameProfile(standard, later.LoadStandardProfile());
            }
            finally
            {
                ProfileEditor.Root = saved;
            }
        }

        [Fact]
        public void AnExportedTxtImportsAsTheSameProfile()
        {
            // The export file goes to the temp folder and is deleted in finally; this test does
            // not change Root.
            string file = Path.Combine(Path.GetTempPath(), "rules-export-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                ProfileInfo profile = CustomProfile("Shared");
                ProfileEditor.GetInstance().ExportProfile(file, profile);

                ProfileInfo imported = ProfileEditor.GetInstance().ImportProfile(file);

                AssertSameProfile(profile, imported);
                // Importing a path that does not exist returns null.
                Assert.Null(ProfileEditor.GetInstance().ImportProfile(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AMissingOrBrokenStoreYieldsTheModeTemplates()
        {
            // The templates are those of the detected monitor's model.
            Assert.True(Detection.Detect(new List<SimulatedMonitor> { new SimulatedMonitor(ModelType.G27U_DC, 19, "STORE-1") }));
            string saved = ProfileEditor.Root;
            string root = NewRoot();
            try
            {
                // With nothing in the folder, both standard lookups give null and the custom list
                // is empty, yet the templates are still returned.
                var missing = new StoreReader();
                Assert.Null(missing.GetStandardProfiles());
                Assert.Null(missing.LoadStandardProfile());
                Assert.Empty(missing.LoadProfiles());
                AssertModeTemplates(missing.GetStandardTemplates());

                Directory.CreateDirectory(Path.Combine(root, "Gaming"));
                // The JSON is cut off partway through. The Gaming folder matches the name
                // StoreReader passes to its base.
                File.WriteAllText(Path.Combine(root, "Gaming", "Profiles.json"), "{ \"Standard\": [ { broken");
                var broken = new StoreReader();
                Assert.Null(broken.GetStandardProfiles());
                AssertModeTemplates(broken.GetStandardTemplates());
            }
            finally
            {
                ProfileEditor.Root = saved;
            }
        }

        private static void AssertModeTemplates(List<ProfileInfo> templates)
        {
            // Nine templates with types 0 to 8 in order, so the list index equals the mode. For
            // modes User through Designer, CurMode's value equals the mode number.
            Assert.Equal(Enumerable.Range(0, 9).ToList(), templates.Select(t => (int)t.Type).ToList());
            Assert.Equal("FPS", templates[(int)PageFactory.ModeType.FPS].FileName);
            for (int mode = (int)PageFactory.ModeType.User; mode <= (int)PageFactory.ModeType.Designer; mode++)
            {
                Assert.Equal(mode, templates[mode].CurMode.CmdValue);
            }
        }

        [Fact]
        public void SetProfilesHandsOnlyTheCustomTabsToTheStore()
        {
            string saved = ProfileEditor.Root;
            NewRoot();
            try
            {
                ProfileInfo standard = PageFactory.GetModeTemplate(PageFactory.ModeType.User, "Standard", ModelType.MAG272C);
                ProfileInfo first = CustomProfile("First");
                ProfileInfo second = CustomProfile("Second");
                // The standard tab comes first, followed by two custom tabs.
                var tabs = new ObservableCollection<TabInfo>()
                {
                    new TabInfo(true, PageFactory.PageType.Standard, standard, "0"),
                    new TabInfo(false, PageFactory.PageType.Custom, first, "1"),
                    new TabInfo(false, PageFactory.PageType.Custom, second, "2"),
                };

                ProfileManager.GetInstance().SetProfiles(tabs);

                // Only the two custom profiles come back, in tab order and as the same instances
                // the tabs hold.
                List<ProfileInfo> stored = ProfileEditor.GetInstance().LoadProfiles();
                Assert.Equal(2, stored.Count);
                Assert.Same(first, stored[0]);
                Assert.Same(second, stored[1]);
            }
            finally
            {
                ProfileEditor.Root = saved;
            }
        }

        [Fact]
        public void TheFactoryPresetForAModeFollowsTheModelAndIsANewCopyEachTime()
        {
            ProfileInfo fps = PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, "FPS", ModelType.MAG272C);
            ProfileInfo fpsMpg27cq = PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, "FPS", ModelType.MPG27CQ);

            Assert.Equal(PageFactory.ModeType.FPS, fps.Type);
            Assert.Equal("FPS", fps.FileName);
            Assert.Equal("0.0.0.1", fps.Version);
            Assert.Equal(1, fps.CurMode.CmdValue);
            Assert.Equal(90, fps.Image.Brightness.CmdValue);
            Assert.Equal(1, fps.Gaming.AdaptiveSync.CmdValue);
            // MPG27CQ gets its own block of values over the mode's.
            Assert.Equal(75, fpsMpg27cq.Image.Brightness.CmdValue);
            Assert.Equal(0, fpsMpg27cq.Gaming.AdaptiveSync.CmdValue);

            // again is created before fps is changed. It keeps brightness 90 and still has exactly
            // one linked app, so the two templates share neither values nor the app list.
            ProfileInfo again = PageFactory.GetModeTemplate(PageFactory.ModeType.FPS, "FPS", ModelType.MAG272C);
            fps.Image.Brightness.CmdValue = 10;
            fps.LinkAppList.Add(new LinkAppInfo() { Path = @"C:\Games\game.exe" });
            Assert.Equal(90, again.Image.Brightness.CmdValue);
            Assert.Single(again.LinkAppList);
        }

        /// <summary>
        /// A second editor on the same folder, as the program has after a restart.
        /// </summary>
        private class StoreReader : ProfileEditor
        {
            /// <summary>
            /// The public constructor gives a separate editor on the Gaming store, apart from the
            /// instance that GetInstance returns.
            /// </summary>
            public StoreReader() : base("Gaming")
            {
            }
        }
    }
}
