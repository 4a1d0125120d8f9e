/*
 * Exercises two settings-page paths against a simulated monitor. In the first, hotkeys saved by
 * one HotkeyUnit are loaded by a fresh one, and a hotkey fired through the hub toggles its
 * setting. In the second, an input source is chosen through the settings view model and read back
 * from the monitor's status once the command reports done. Each test runs detection first because
 * both paths go through the hub's current monitor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GamingMonitor;
using GamingMonitor.SettingPage;
using GamingMonitor.SettingPage.Control;
using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using Xunit;

namespace UC_Gaming_OSD.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ASavedHotkeyIsLoadedBackAndSwitchesItsSetting()
        {
            Assert.True(Detection.Detect(new List<SimulatedMonitor> { new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "SETTING-1") }));
            HotkeyUnit unit = HotkeyUnit.newInstance();
            // The table is built for the detected model, which decides which hotkeys are enabled.
            unit.InitTable(MonitorFactory.ModelType.G27U_DC);
            List<BaseHotkeySetting> list = unit.GetFunctionList();
            int index = list.FindIndex(h => h.HotkeyID == (int)HotkeyUnit.HotkeyFunction.Crosshair);
            Assert.True(list[index].FunctionEnabled);
            // G27U_DC's keys have no night vision, so its hotkey is off.
            Assert.False(list.Single(h => h.HotkeyID == (int)HotkeyUnit.HotkeyFunction.NightVision).FunctionEnabled);

            // The key pressed on the row (as SetHotkey keeps it), then its Ctrl and Alt boxes ticked.
            list[index].VirtualKey.KeyValue = 0x43;
            list[index].VirtualKey.KeyName = "C";
            list[index].CtrlSelected = true;
            list[index].AltSelected = true;
            // ChangeSetting applies the edited row to the unit before SaveHotkey writes the list
            // out.
            unit.ChangeSetting(index, list);
            unit.SaveHotkey(list);

            // A new instance reads the hotkeys back, so the asserts check what was stored rather
            // than the edited objects.
            HotkeyUnit loaded = HotkeyUnit.newInstance();
            loaded.InitTable(MonitorFactory.ModelType.G27U_DC);
            BaseHotkeySetting hotkey = loaded.GetFunctionList().Single(h => h.HotkeyID == list[index].HotkeyID);
            Assert.Equal("Ctrl + Alt + C", hotkey.Combination);
            // The modifiers combine as Windows hotkey flags: Alt is 0x0001 and Ctrl is 0x0002,
            // giving 3.
            Assert.Equal(0x0002 | 0x0001, hotkey.ModifierKey.KeyValue);
            Assert.Equal(0x43, hotkey.VirtualKey.KeyValue);

            // Windows reports the press by the hotkey's id; its function turns the setting over.
            MonitorCtrlUnit hub = MonitorCtrlUnit.GetInstance();
            // The crosshair is first recorded as off, so the toggle starts from a known state and
            // has to send 1.
            MonitorUnit.GetInstance().SettingChanged(CommandType.CrosshairEnable, 0, hub.GetMonitorIndex());
            var sent = new BlockingCollection<Tuple<CommandType, int>>();
            // The command is queued and awaited with a timeout rather than assumed to arrive
            // synchronously.
            MonitorCtrlUnit.dlg_OnHotkeySendCMD onSend = (type, value) => sent.Add(Tuple.Create(type, value));
            hub.OnHotkeySendCMD += onSend;
            try
            {
                hub.SendHotkeyFunction((HotkeyUnit.HotkeyFunction)hotkey.HotkeyID);
                Tuple<CommandType, int> command;
                Assert.True(sent.TryTake(out command, 5000));
                Assert.Equal(Tuple.Create(CommandType.CrosshairEnable, 1), command);
            }
            finally
            {
                hub.OnHotkeySendCMD -= onSend;
            }
        }

        [Fact]
        public void AnInputSourceChosenOnTheSettingsPageReachesTheMonitor()
        {
            Assert.True(Detection.Detect(new List<SimulatedMonitor> { new SimulatedMonitor(MonitorFactory.ModelType.G27U_DC, 19, "SETTING-2") }));
            // SettingControl builds its view model and forwards its end-of-command event to the page.
            var viewModel = new SettingViewModel();
            var done = new ManualResetEventSlim();
            EventHandler onDone = (s, e) => done.Set();
            viewModel.OnOneSettingDone += onDone;
            try
            {
                // The DisplayPort radio button (Tag "2"): InputSource_Checked.
                viewModel.SelectInputSource(CommandType.InputSource, 2);
                // The test waits for OnOneSettingDone before reading the status, so it does not
                // read the value from before the command.
                Assert.True(done.Wait(5000));
                int value;
                MonitorUnit.GetInstance().GetMonitorStatus(CommandType.InputSource, MonitorCtrlUnit.GetInstance().GetMonitorIndex(), out value);
                Assert.Equal(2, value);
            }
            finally
            {
                viewModel.OnOneSettingDone -= onDone;
            }
        }
    }
}
