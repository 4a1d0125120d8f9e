using System.Collections.ObjectModel;
using GamingMonitor;
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Control;
using GamingMonitor.TabPage.Profile;
using GamingMonitor.TabPage.Profile.Info;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class AppLinkFilterTests
    {
        /// <summary>
        /// Builds a user-mode profile that is linked only to the given application paths.
        /// </summary>
        private static TabInfo Tab(PageFactory.PageType type, string name, params string[] apps)
        {
            var info = new ProfileInfo(PageFactory.ModeType.User) { FileName = name };
            foreach (string app in apps)
            {
                info.LinkAppList.Add(new LinkAppInfo() { Path = app });
            }
            return new TabInfo(false, type, info, name);
        }

        [Fact]
        public void AnApplicationAProfileKeepsLinkedIsKnownToTheFilterAndAnotherIsNot()
        {
            var filter = new AppLinkFilter();
            filter.SetProfileCollection(new ObservableCollection<TabInfo>
            {
                Tab(PageFactory.PageType.Standard, "Standard"),
                Tab(PageFactory.PageType.Custom, "Racing", @"C:\Games\Race\RaceGame.exe")
            });

            // A link matches on the file name alone, ignoring case, so both spellings find the
            // full path linked in "Racing".
            Assert.True(filter.CheckAppLinkExist("racegame.exe"));
            Assert.True(filter.CheckAppLinkExist("RaceGame.EXE"));
            Assert.False(filter.CheckAppLinkExist("notepad.exe"));
        }

        [Fact]
        public void TheApplicationsOfADeletedProfileCanBeLinkedAgain()
        {
            // The page's Delete (mode bar or detail page) removes the profile's links first.
            var viewModel = new PageCtrlViewModel { CurProfile = new ProfileInfo(PageFactory.ModeType.User) { FileName = "A" } };
            viewModel.AddAppLink(@"C:\Games\Shooter\Shooter.EXE", "Shooter.EXE");
            // The same file name in another folder counts as already linked, whatever its case.
            Assert.False(viewModel.AddAppLinkPreCheck(@"D:\Other\shooter.exe"));

            // Removing the links releases their file names so another profile can link them.
            viewModel.RemoveAllAppLink();

            Assert.True(viewModel.AddAppLinkPreCheck(@"D:\Other\shooter.exe"));
        }
    }
}
