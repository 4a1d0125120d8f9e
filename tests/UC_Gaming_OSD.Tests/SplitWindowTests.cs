/*
 * Tests the split-window feature against SimulatedDesktop. Inside a using block it stands in as
 * the engine's desktop, supplying outputs, windows and a fixed 1920×1040 work area and recording
 * every window move. One test checks that the list of offered layouts grows when a supported model
 * shares a second output. The other builds an action in the panel, saves it to a temporary profile
 * folder, loads it into a new panel and applies it, then checks the moves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using GamingMonitor.Features.SplitWindow;
using GamingMonitor.TabPage.Profile;
using SecondScreenLibrary;
using SecondScreenLibrary.SplitWindowAction;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class SplitWindowTests
    {
        /// <summary>
        /// Every output reports this area, so a side-by-side two-pane layout gives panes 960 wide
        /// and 1040 high.
        /// </summary>
        private static readonly Rectangle WorkArea = new Rectangle(0, 0, 1920, 1040);

        [Fact]
        public void TheLayoutsOfferedFollowTheConnectedMonitorModel()
        {
            var desktop = new SimulatedDesktop();
            desktop.Devices.Add(new DeviceInfo { DeviceName = @"\\.\DISPLAY1", FriendlyName = "Generic PnP Monitor" });
            // Disposing the returned object restores the previous desktop, even when an assertion
            // fails.
            using (desktop.Install())
            {
                // With one generic monitor, the ten base layouts are offered in this order.
                Assert.Equal(new List<string>
                {
                    "singleWindow", "dualWindowHorizontal", "dualWindowHorizontalLeft", "dualWindowVertical", "tripleWindow",
                    "tripleWindowRight", "tripleWindowTop", "tripleWindowBottom", "tripleWindowBalance", "quad",
                }, OfferedLayouts());

                // A MAG321CQR sharing the second output adds the two five-pane layouts.
                desktop.Devices.Add(new DeviceInfo { DeviceName = @"\\.\DISPLAY2", FriendlyName = "Generic PnP Monitor | Pelravel MAG321CQR" });
                // Adding an output whose friendly name includes the model's name raises the count
                // from ten to twelve.
                List<string> wide = OfferedLayouts();
                Assert.Equal(12, wide.Count);
                Assert.Contains("quintupleCenter", wide);
                Assert.Contains("quintupleCenter24", wide);
            }
        }

        [Fact]
        public void ASavedActionIsLoadedBackAndApplyingItMovesEachOfItsWindows()
        {
            var desktop = new SimulatedDesktop();
            desktop.Devices.Add(new DeviceInfo { DeviceName = @"\\.\DISPLAY1", FriendlyName = "Generic PnP Monitor" });
            desktop.Windows.Add(new WindowInfo { Title = "Chat", ProcessPath = @"C:\Apps\chat.exe" });
            desktop.Windows.Add(new WindowInfo { Title = "Game", ProcessPath = @"C:\Apps\game.exe" });
            desktop.Windows.Add(new WindowInfo { Title = "Music", ProcessPath = @"C:\Apps\music.exe" });
            string savedRoot = ProfileEditor.Root;
            // The profile store is pointed at a fresh temporary folder so the save does not touch
            // the real store, and it is put back in finally.
            ProfileEditor.Root = Path.Combine(Path.GetTempPath(), "features-tests-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (desktop.Install())
                {
                    // Made in the panel: a named action, its monitor, a two-pane layout and one application per
                    // slot (the third slot has no pane in this layout), saved through the profile manager.
                    var panel = new SecondScreenViewModel();
                    var action = new ActionInfo { ActionName = "Work" };
                    panel.GetActViewModel().ActionList.Add(action);
                    panel.ChangeActionCommand.Execute(action);
                    action.Device = panel.GetDevViewModel().DisplayDevList[0];
                    action.BoundsTypeName = "dualWindowHorizontal";
                    action.ProcessPath[0].ProcessPath = @"C:\Apps\game.exe";
                    action.ProcessPath[1].ProcessPath = @"C:\Apps\chat.exe";
                    // The third slot is filled, but this layout has two panes, so music.exe is
                    // never moved.
                    action.ProcessPath[2].ProcessPath = @"C:\Apps\music.exe";
                    // The panel's actions go to the profile manager, and the editor's Save then
                    // writes them out.
                    ProfileManager.GetInstance().SetActionFiles(panel.GetActViewModel().ActionList);
                    ProfileEditor.GetInstance().Save();

                    // Loaded back from the file, as the panel does at start, and applied.
                    ObservableCollection<ActionInfo> stored = new StoreReader().LoadActionFile();
                    var later = new SecondScreenViewModel();
                    later.GetActViewModel().LoadActionList(stored);
                    Assert.Equal("Work", later.GetActViewModel().ActionList[0].ActionName);
                    later.ChangeActionCommand.Execute(later.GetActViewModel().ActionList[0]);
                    later.ActionApplyCommand.Execute(null);

                    // Applying can move windows on another thread, hence the wait for two moves.
                    Assert.True(desktop.WaitForMoves(2, 5000));
                    // game.exe takes the left pane at X 0 and chat.exe the right at X 960, each
                    // 960×1040, in slot order.
                    Assert.Equal(new List<string>
                    {
                        @"C:\Apps\game.exe -> {X=0,Y=0,Width=960,Height=1040}",
                        @"C:\Apps\chat.exe -> {X=960,Y=0,Width=960,Height=1040}",
                    }, desktop.Moves);
                }
            }
            finally
            {
                ProfileEditor.Root = savedRoot;
            }
        }

        /// <summary>
        /// Wires a coordinator to one panel's device and window lists; RefreshBoundList then fills
        /// the layouts from the devices the desktop reports.
        /// </summary>
        private static List<string> OfferedLayouts()
        {
            var screen = new SecondScreenViewModel();
            var coordinator = new BoundTypeCoordinator();
            coordinator.InitDevListInstance(screen.GetDevViewModel());
            coordinator.InitWndListInstance(screen.GetWndViewModel());
            coordinator.RefreshBoundList();
            return new List<string>(screen.GetWndViewModel().BoundsTypeList);
        }

        /// <summary>
        /// Reads the profile store from its file, as the program does after a restart.
        /// </summary>
        private class StoreReader : ProfileEditor
        {
            public StoreReader() : base("Gaming")
            {
            }
        }

        /// <summary>
        /// The desktop the split-window engine works on, in place of Windows' own: outputs and windows from its
        /// lists, each move kept in order.
        /// </summary>
        private class SimulatedDesktop : IDesktop
        {
            public readonly List<DeviceInfo> Devices = new List<DeviceInfo>();
            public readonly List<WindowInfo> Windows = new List<WindowInfo>();
            /// <summary>
            /// Each move is recorded as "path -&gt; bounds" using Rectangle's text form, for
            /// example "{X=960,Y=0,Width=960,Height=1040}". The list also serves as the lock and
            /// signal object shared by both sides.
            /// </summary>
            public readonly List<string> Moves = new List<string>();

            public IDisposable Install()
            {
                IDesktop previous = Desktop.Current;
                Desktop.Current = this;
                return new Restore(() => Desktop.Current = previous);
            }

            public bool WaitForMoves(int count, int milliseconds)
            {
                // Monitor.Wait releases this lock while waiting, so MoveWindow on another thread
                // can add a move and pulse.
                lock (Moves)
                {
                    DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
                    while (Moves.Count < count)
                    {
                        // The remaining time is recomputed each round, so a pulse that brings too
                        // few moves does not restart the full timeout.
                        TimeSpan left = end - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            return false;
                        System.Threading.Monitor.Wait(Moves, left);
                    }
                    return true;
                }
            }

            public List<DeviceInfo> GetDevices()
            {
                // Returns copies, so the engine never works on the lists the test adds to.
                return new List<DeviceInfo>(Devices);
            }

            public Rectangle GetWorkingArea(string deviceName)
            {
                return WorkArea;
            }

            public List<WindowInfo> GetWindows()
            {
                return new List<WindowInfo>(Windows);
            }

            public bool Start(string path)
            {
                // Launches nothing; only windows already in the list can be moved.
                return false;
            }

            public void MoveWindow(WindowInfo window, Rectangle bounds)
            {
                lock (Moves)
                {
                    Moves.Add(window.ProcessPath + " -> " + bounds);
                    // Wakes any WaitForMoves caller so it can count the moves again.
                    System.Threading.Monitor.PulseAll(Moves);
                }
            }
        }

        /// <summary>
        /// Runs the given action once on Dispose, which lets Install be undone by a using block.
        /// </summary>
        private class Restore : IDisposable
        {
            private readonly Action undo;

            public Restore(Action undo)
            {
                this.undo = undo;
            }

            public void Dispose()
            {
                undo();
            }
        }
    }
}
