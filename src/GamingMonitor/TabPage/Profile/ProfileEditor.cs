using GamingMonitor.Monitor.IconOnScreen;
using MonitorControlLibrary;
using Newtonsoft.Json;
using SecondScreenLibrary.SplitWindowAction;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace GamingMonitor.TabPage.Profile
{
    /// <summary>
    /// The gaming monitors' profile store on disk, as JSON in a folder under Root: the standard
    /// tab's mode profiles, the custom profiles, the overlay positions per model, and the
    /// split-window actions with their slots. A missing or broken file reads as empty, and the
    /// standard profiles then come from PageFactory's mode templates.
    /// </summary>
    public class ProfileEditor
    {
        public static string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "PELRAVEL", "One Dragon Center", "Gaming_OSD", "Profile");

        private const string StoreFileName = "Profiles.json";

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings()
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented,
        };

        private static ProfileEditor instance;
        private readonly object lockObj = new object();
        private readonly string kind;
        private Store store;

        private class IconPos
        {
            public CommandType CmdType;
            public int PosX;
            public int PosY;
        }

        private class Store
        {
            public List<ProfileInfo> Standard;
            public List<ProfileInfo> Custom = new List<ProfileInfo>();
            public Dictionary<MonitorFactory.ModelType, Dictionary<string, List<IconPos>>> IconPos = new Dictionary<MonitorFactory.ModelType, Dictionary<string, List<IconPos>>>();
            public ObservableCollection<ActionInfo> Actions = new ObservableCollection<ActionInfo>();
            public List<int> ActionSlots = new List<int>();
        }

        protected ProfileEditor(string kind)
        {
            this.kind = kind;
        }

        public static ProfileEditor GetInstance()
        {
            if (instance == null)
            {
                instance = new ProfileEditor("Gaming");
            }
            return instance;
        }

        private string Folder
        {
            get { return Path.Combine(Root, kind); }
        }

        private Store Data
        {
            get
            {
                lock (lockObj)
                {
                    if (store == null)
                    {
                        store = Read<Store>(Path.Combine(Folder, StoreFileName)) ?? new Store();
                    }
                    return store;
                }
            }
        }

        public void Save()
        {
            lock (lockObj)
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, StoreFileName), JsonConvert.SerializeObject(Data, JsonSettings));
            }
        }

        /// <summary>
        /// The standard tab's profile, or null when none is stored.
        /// </summary>
        public ProfileInfo LoadStandardProfile()
        {
            List<ProfileInfo> standard = Data.Standard;
            return standard != null && standard.Count > 0 ? standard[0] : null;
        }

        public List<ProfileInfo> LoadProfiles()
        {
            return Data.Custom;
        }

        public void UpdateProfiles(List<ProfileInfo> profiles)
        {
            Data.Custom = profiles;
        }

        /// <summary>
        /// The stored mode profiles, indexed by ModeType, or null when none is stored.
        /// </summary>
        public List<ProfileInfo> GetStandardProfiles()
        {
            return Data.Standard;
        }

        /// <summary>
        /// The stored mode profiles, or else a new template for each mode (User to HDR) for the
        /// current monitor.
        /// </summary>
        public List<ProfileInfo> GetStandardTemplates()
        {
            if (Data.Standard != null)
            {
                return Data.Standard;
            }
            DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
            MonitorFactory.ModelType model = devCoordinator.GetModeList().Count > 0 ? (MonitorFactory.ModelType)devCoordinator.GetCurrentModel() : MonitorFactory.ModelType.UNKNOW;
            return Enumerable.Range((int)PageFactory.ModeType.User, (int)PageFactory.ModeType.HDR + 1)
                .Select(type => PageFactory.GetModeTemplate((PageFactory.ModeType)type, ((PageFactory.ModeType)type).ToString(), model))
                .ToList();
        }

        public void UpdataStandardProfile(List<ProfileInfo> profiles)
        {
            Data.Standard = profiles;
        }

        /// <summary>
        /// Reads a profile exported to a .txt file; null when the file is missing or is no profile.
        /// </summary>
        public ProfileInfo ImportProfile(string path)
        {
            return Read<ProfileInfo>(path);
        }

        public void ExportProfile(string path, ProfileInfo profile)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(profile, JsonSettings));
        }

        /// <summary>
        /// The overlay positions kept for a model, by profile; empty when none is kept.
        /// </summary>
        public Dictionary<string, List<IconPosition>> GetModelPosData(MonitorFactory.ModelType model)
        {
            Dictionary<string, List<IconPos>> data;
            if (!Data.IconPos.TryGetValue(model, out data))
            {
                return new Dictionary<string, List<IconPosition>>();
            }
            return data.ToDictionary(kv => kv.Key, kv => kv.Value.Select(p => new IconPosition(p.CmdType) { PosX = p.PosX, PosY = p.PosY }).ToList());
        }

        public void UpdateIconPosData(MonitorFactory.ModelType model, Dictionary<string, List<IconPosition>> datas)
        {
            Data.IconPos[model] = datas.ToDictionary(kv => kv.Key, kv => kv.Value.Select(p => new IconPos() { CmdType = p.CmdType, PosX = p.PosX, PosY = p.PosY }).ToList());
        }

        public void UpdateActionFile(ObservableCollection<ActionInfo> actions)
        {
            Data.Actions = actions;
        }

        public ObservableCollection<ActionInfo> LoadActionFile()
        {
            return Data.Actions;
        }

        public void UpdateActionFileList(List<int> slots)
        {
            Data.ActionSlots = slots;
        }

        public List<int> LoadActionListFile()
        {
            return Data.ActionSlots;
        }

        private static T Read<T>(string path) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), JsonSettings);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
