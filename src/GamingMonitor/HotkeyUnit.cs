using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using GamingMonitor.Monitor.FunctionKey;
using GamingMonitor.SettingPage;
using MonitorControlLibrary;
using Newtonsoft.Json;

namespace GamingMonitor
{
    /// <summary>
    /// The global keyboard hotkeys of the settings page. Each hotkey switches one monitor setting,
    /// so a function is keyed by its command and its Windows hotkey id is that number. Hotkeys are
    /// registered with Windows for the main window ("Gaming OSD"), which gets WM_HOTKEY with the
    /// id; the chosen keys are kept in the settings folder.
    /// </summary>
    public class HotkeyUnit
    {
        public enum HotkeyFunction
        {
            NightVision = (int)CommandType.Nightvision,
            Crosshair = (int)CommandType.CrosshairEnable,
        }

        /// <summary>
        /// The key function of the monitor that each hotkey function stands for; a model whose
        /// keys lack it gets the hotkey disabled.
        /// </summary>
        private static readonly Dictionary<HotkeyFunction, MicroKeyUnit.FuncActive> FunctionKeys = new Dictionary<HotkeyFunction, MicroKeyUnit.FuncActive>
        {
            { HotkeyFunction.NightVision, MicroKeyUnit.FuncActive.NightVision },
            { HotkeyFunction.Crosshair, MicroKeyUnit.FuncActive.Crosshair },
        };

        public static string HotkeyFile = Path.Combine(AppSetting.SettingFolder, "Hotkey.json");

        private const string MainWindowTitle = "Gaming OSD";
        private const int MOD_ALT = 0x0001;
        private const int MOD_CONTROL = 0x0002;
        private const int MOD_SHIFT = 0x0004;
        private const string NoKey = "None";

        private List<BaseHotkeySetting> functionList = new List<BaseHotkeySetting>();

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public static HotkeyUnit newInstance()
        {
            return new HotkeyUnit();
        }

        /// <summary>
        /// Builds the function list for the model, with the keys saved for each function.
        /// </summary>
        public void InitTable(MonitorFactory.ModelType model)
        {
            List<MicroKeyUnit.FuncActive> modelKeys = ModelFactory.GetModelFunctionList(model).GetFunctionList();
            MicroKeyUnit microKeyUnit = MicroKeyUnit.GetInstance();
            List<BaseHotkeySetting> saved = LoadHotkey();

            functionList = new List<BaseHotkeySetting>();
            foreach (HotkeyFunction function in Enum.GetValues(typeof(HotkeyFunction)))
            {
                BaseHotkeySetting hotkey = new BaseHotkeySetting
                {
                    OSDFunction = (CommandType)function,
                    HotkeyID = (int)function,
                    FunctionName = microKeyUnit.ConvertActToName(FunctionKeys[function]),
                    FunctionEnabled = modelKeys.Contains(FunctionKeys[function])
                };
                BaseHotkeySetting keys = saved.FirstOrDefault(s => s.HotkeyID == hotkey.HotkeyID);
                if (keys != null)
                {
                    hotkey.VirtualKey = keys.VirtualKey;
                    hotkey.ModifierKey = keys.ModifierKey;
                    hotkey.CtrlSelected = keys.CtrlSelected;
                    hotkey.AltSelected = keys.AltSelected;
                    hotkey.ShiftSelected = keys.ShiftSelected;
                    hotkey.Combination = keys.Combination;
                }
                functionList.Add(hotkey);
            }
        }

        public List<BaseHotkeySetting> GetFunctionList()
        {
            return functionList;
        }

        public void AddHotkey(int hotkeyId, int modifier, int virtualKey)
        {
            RegisterHotKey(FindWindow(null, MainWindowTitle), hotkeyId, (uint)modifier, (uint)virtualKey);
        }

        public void RemoveHotkey(int hotkeyId)
        {
            UnregisterHotKey(FindWindow(null, MainWindowTitle), hotkeyId);
        }

        public void SaveHotkey(List<BaseHotkeySetting> list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(HotkeyFile));
            File.WriteAllText(HotkeyFile, JsonConvert.SerializeObject(list, Formatting.Indented));
        }

        /// <summary>
        /// Takes a pressed key combination into the entry at index. With Alt held Windows reports
        /// Key.System and the real key in sysKey; a modifier key alone sets no key.
        /// </summary>
        public void SetHotkey(ModifierKeys mKeys, Key key, Key sysKey, int index, List<BaseHotkeySetting> list)
        {
            Key pressed = key == Key.System ? sysKey : key;
            BaseHotkeySetting hotkey = list[index];
            hotkey.CtrlSelected = (mKeys & ModifierKeys.Control) != 0;
            hotkey.AltSelected = (mKeys & ModifierKeys.Alt) != 0;
            hotkey.ShiftSelected = (mKeys & ModifierKeys.Shift) != 0;
            if (IsModifierKey(pressed))
            {
                hotkey.VirtualKey.KeyValue = 0;
                hotkey.VirtualKey.KeyName = string.Empty;
            }
            else
            {
                hotkey.VirtualKey.KeyValue = KeyInterop.VirtualKeyFromKey(pressed);
                hotkey.VirtualKey.KeyName = pressed.ToString();
            }
            UpdateCombination(hotkey);
        }

        /// <summary>
        /// The Ctrl/Alt/Shift boxes of the entry at index changed: its modifiers follow them.
        /// </summary>
        public void ChangeSetting(int index, List<BaseHotkeySetting> list)
        {
            UpdateCombination(list[index]);
        }

        private static void UpdateCombination(BaseHotkeySetting hotkey)
        {
            List<string> modifiers = new List<string>();
            int modifier = 0;
            if (hotkey.CtrlSelected)
            {
                modifiers.Add("Ctrl");
                modifier |= MOD_CONTROL;
            }
            if (hotkey.AltSelected)
            {
                modifiers.Add("Alt");
                modifier |= MOD_ALT;
            }
            if (hotkey.ShiftSelected)
            {
                modifiers.Add("Shift");
                modifier |= MOD_SHIFT;
            }
            hotkey.ModifierKey.KeyValue = modifier;
            hotkey.ModifierKey.KeyName = string.Join(" + ", modifiers);

            List<string> parts = new List<string>(modifiers);
            if (hotkey.VirtualKey.KeyValue != 0)
            {
                parts.Add(hotkey.VirtualKey.KeyName);
            }
            hotkey.Combination = parts.Count > 0 ? string.Join(" + ", parts) : NoKey;
        }

        private static bool IsModifierKey(Key key)
        {
            return key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt ||
                key == Key.LeftShift || key == Key.RightShift || key == Key.LWin || key == Key.RWin || key == Key.System;
        }

        private static List<BaseHotkeySetting> LoadHotkey()
        {
            try
            {
                if (File.Exists(HotkeyFile))
                {
                    return JsonConvert.DeserializeObject<List<BaseHotkeySetting>>(File.ReadAllText(HotkeyFile)) ?? new List<BaseHotkeySetting>();
                }
            }
            catch (Exception)
            {
            }
            return new List<BaseHotkeySetting>();
        }
    }
}
