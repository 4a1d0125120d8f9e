/*
 * Routes presses of a monitor's hardware micro key to the registered handler that serves the
 * function chosen for the current model, and keeps that choice per model in the registry. One
 * shared instance from GetInstance holds a map from model type to the chosen FuncActive and its
 * sub-value. LoadMicrokeySetting and GetMicroKeySubValue fill that map from the registry, and
 * ChangeOneKeyFunction and ChangeOneKeyFunValue write it back. IMicroKey handlers register through
 * AddKeyFunction and are matched by the FunctionType that FuncActiveConvertType gives each
 * function. Start launches a background thread that waits for ChangeStatus to signal a press on
 * the monitor being controlled, then dispatches it through ReceiveKey; Start must run before
 * ChangeStatus or Dispose, since both use the event it creates.
 */
namespace GamingMonitor
{
    using GamingMonitor.Features.OneKey;
    using GamingMonitor.Helper;
    using GamingMonitor.Interface;
    using GamingMonitor.Monitor.FunctionKey;
    using GamingMonitor.MutilLanguage;
    using MonitorControlLibrary;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class MicroKeyUnit
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned by every later one.
        /// </summary>
        private static MicroKeyUnit instance;
        private Thread TrdKey;
        private ManualResetEvent OnStartResetEvent;
        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne in Run and then closes again; it is created
        /// in Start, not in the constructor.
        /// </summary>
        private AutoResetEvent ReceiveResetEvent;
        private bool isRunning;
        private DeviceCoordinator devCoordinator;
        /// <summary>
        /// Only stored by SetRefreshRateChecking and returned by GetRefreshRateCheckingStatus;
        /// nothing else in this class reads it.
        /// </summary>
        private bool OnRefreshRateChecking;
        private List<IMicroKey> InterfaceList = new List<IMicroKey>();
        /// <summary>
        /// Only the model types listed here take part: the ContainsKey checks skip all others, and
        /// ReceiveKey(model) throws KeyNotFoundException for them. Each entry starts as Foreground
        /// with no sub-value until settings are loaded or changed.
        /// </summary>
        private Dictionary<MonitorFactory.ModelType, MicroKeyData> FunctionDictionary = new Dictionary<MonitorFactory.ModelType, MicroKeyData> { { 
        (MonitorFactory.ModelType) 14, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 12, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 16, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 27, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 32, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 17, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 28, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 23, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 31, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 22, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 21, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 19, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 20, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 34, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 36, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 37, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 41, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     }, { 
        (MonitorFactory.ModelType) 42, new MicroKeyData {
            KeyAct = FuncActive.Foreground
        }
     } };
        /// <summary>
        /// Monitor index of the pending key press, -1 when none; ChangeStatus and ClearStatus write
        /// it under keyLock.
        /// </summary>
        private int CurIndex = -1;
        private object keyLock = new object();

        public event dlg_EditKeyFunction OnEditKeyFunction;

        /// <summary>
        /// Raised when the key press comes from a monitor other than the one currently controlled;
        /// the handler receives that monitor's index.
        /// </summary>
        public event dlg_ChangeControlMonitor OnChangeControlMonitor;

        public event EventHandler onMicroKeyPressed;

        public void SetRefreshRateChecking(bool enable)
        {
            this.OnRefreshRateChecking = enable;
        }

        public bool GetRefreshRateCheckingStatus()
        {
            return this.OnRefreshRateChecking;
        }

        /// <summary>
        /// Picks the handler group for a function. For example, Crosshair maps to OSDFunction, so a
        /// Crosshair press goes to the first registered handler reporting OSDFunction. Functions
        /// with no case, such as SwitchSplitWindow and SmartProfile, fall back to ShowWindow.
        /// </summary>
        public FunctionType FuncActiveConvertType(FuncActive act)
        {
            switch (act)
            {
                case FuncActive.SplitAction:
                    return FunctionType.SplitAction;

                case FuncActive.Profile:
                case FuncActive.ProfileSwitch:
                case FuncActive.NightVision:
                case FuncActive.Crosshair:
                case FuncActive.Brightness:
                case FuncActive.PIP:
                case FuncActive.PBP:
                case FuncActive.InputSource:
                case FuncActive.AmbientLight:
                    return FunctionType.OSDFunction;

                case FuncActive.Foreground:
                case FuncActive.RefreshRate:
                    return FunctionType.ShowWindow;
            }
            return FunctionType.ShowWindow;
        }

        public MicroKeyUnit()
        {
            this.devCoordinator = DeviceCoordinator.GetInstance();
        }

        public void LoadMicrokeySetting()
        {
            MonitorFactory.ModelType currentModel = (MonitorFactory.ModelType) this.devCoordinator.GetCurrentModel();
            if (this.FunctionDictionary.ContainsKey(currentModel))
            {
                string str = string.Empty;
                // The registry key per model holds "SelectedFunction" as the enum's integer, plus
                // one value per function named by its enum name ("SetProfile" for Profile), e.g. "Crosshair" = "2" for a
                // crosshair index of 2.
                RegistryUnit.TryGetKeyValue((RegistryUnit.MicroKeyPath + @"\" + currentModel.ToString()), "SelectedFunction", out str);
                // A missing or non-numeric SelectedFunction makes the conversion throw, and this
                // Foreground default stands. For example, "6" becomes Crosshair, and the sub-value
                // is then read from the value named "Crosshair".
                FuncActive foreground = FuncActive.Foreground;
                try
                {
                    foreground = (FuncActive) Convert.ToInt32(str);
                }
                catch
                {
                }
                RegistryUnit.TryGetKeyValue((RegistryUnit.MicroKeyPath + @"\" + currentModel.ToString()), SubValueName(foreground), out str);
                // Caches the choice for the current model only; the other models' entries keep
                // their old values.
                this.FunctionDictionary[currentModel].KeyAct = foreground;
                try
                {
                    this.FunctionDictionary[currentModel].KeyActValue = str;
                }
                catch
                {
                    this.FunctionDictionary[currentModel].KeyActValue = string.Empty;
                }
            }
        }

        /// <summary>
        /// The registry value a function's sub-value is kept under; the pages read the profile's
        /// as "SetProfile".
        /// </summary>
        private static string SubValueName(FuncActive act)
        {
            return act == FuncActive.Profile ? "SetProfile" : act.ToString();
        }

        /// <summary>
        /// Returns the cached choice without rereading the registry, or Foreground for a model not
        /// in the map.
        /// </summary>
        public FuncActive GetModelMicroKeyFun()
        {
            MonitorFactory.ModelType currentModel = (MonitorFactory.ModelType) this.devCoordinator.GetCurrentModel();
            if (this.FunctionDictionary.ContainsKey(currentModel))
            {
                return this.FunctionDictionary[currentModel].KeyAct;
            }
            return FuncActive.Foreground;
        }

        /// <summary>
        /// Rereads both registry values for any model and returns the raw sub-value. It refreshes
        /// the cached sub-value only for listed models and never changes the cached KeyAct.
        /// </summary>
        public string GetMicroKeySubValue()
        {
            MonitorFactory.ModelType currentModel = (MonitorFactory.ModelType) this.devCoordinator.GetCurrentModel();
            string str = string.Empty;
            RegistryUnit.TryGetKeyValue((RegistryUnit.MicroKeyPath + "\\" + currentModel.ToString()), "SelectedFunction", out str);
            FuncActive foreground = FuncActive.Foreground;
            try
            {
                foreground = (FuncActive) Convert.ToInt32(str);
            }
            catch
            {
            }
            RegistryUnit.TryGetKeyValue((RegistryUnit.MicroKeyPath + "\\" + currentModel.ToString()), SubValueName(foreground), out str);
            if (this.FunctionDictionary.ContainsKey(currentModel))
            {
                try
                {
                    this.FunctionDictionary[currentModel].KeyActValue = str;
                }
                catch
                {
                    this.FunctionDictionary[currentModel].KeyActValue = string.Empty;
                }
            }
            return str;
        }

        /// <summary>
        /// Models not in the map are ignored. The function is stored as its enum integer, so
        /// Crosshair is written as "6".
        /// </summary>
        public void ChangeOneKeyFunction(MonitorFactory.ModelType model, FuncActive name)
        {
            if (this.FunctionDictionary.ContainsKey(model))
            {
                this.FunctionDictionary[model].KeyAct = name;
                RegistryUnit.SetKeyValue((RegistryUnit.MicroKeyPath + "\\" + model), "SelectedFunction", ((int) this.FunctionDictionary[model].KeyAct).ToString());
            }
        }

        public void ChangeOneKeyFunValue(MonitorFactory.ModelType model, string value)
        {
            if (this.FunctionDictionary.ContainsKey(model))
            {
                this.FunctionDictionary[model].KeyActValue = value;
                // The value is stored under the current KeyAct's value name, so ChangeOneKeyFunction
                // must be called first when both the function and its value change; a null value
                // throws on ToString after the in-memory value is already set.
                RegistryUnit.SetKeyValue((RegistryUnit.MicroKeyPath + "\\" + model), SubValueName(this.FunctionDictionary[model].KeyAct), this.FunctionDictionary[model].KeyActValue.ToString());
            }
        }

        /// <summary>
        /// True only when AppSetting.OnStartIndex is at least 0 and the current model's key is set
        /// to Foreground.
        /// </summary>
        public bool CheckKeyFunctionBelowFaceRec()
        {

            if (AppSetting.OnStartIndex > -1)
            {
                if (this.GetModelMicroKeyFun() == FuncActive.Foreground)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one entry per function from the current model's function list. FuncID is the enum
        /// integer, the same form stored in SelectedFunction. Only SmartProfile sets Enabled, from
        /// the face GDPR consent check; the other entries leave it at its default.
        /// </summary>
        public List<OneKeyFuncInfo> GetFunctionKetList()
        {
            var List = new List<OneKeyFuncInfo>();

            foreach (FuncActive act in ModelFactory.GetModelFunctionList((MonitorFactory.ModelType)this.devCoordinator.GetCurrentModel()).GetFunctionList())
            {
                if (act == FuncActive.SmartProfile)
                {
                    if (!RegistryUnit.GetFaceGDPRChecked())
                        List.Add(new OneKeyFuncInfo() { FuncName = this.ConvertActToName(act), FuncID = (int)act , Enabled=false});
                    else
                        List.Add(new OneKeyFuncInfo() { FuncName = this.ConvertActToName(act), FuncID = (int)act , Enabled=true});
                }
                else
                    List.Add(new OneKeyFuncInfo() { FuncName = this.ConvertActToName(act), FuncID = (int)act });
            }

            return List;
        }

        /// <summary>
        /// Finds the first handler whose type matches the model's function. An unlisted model
        /// throws inside the try and yields null, and so does a model with no matching handler.
        /// </summary>
        public List<string> GetKeySubValueList(MonitorFactory.ModelType model)
        {
            try
            {
                foreach (IMicroKey key in this.InterfaceList)
                {
                    if (key.GetMicroKeyType() == this.FuncActiveConvertType(this.FunctionDictionary[model].KeyAct))
                    {
                        return key.GetKeySubValues(this.FunctionDictionary[model].KeyAct);
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same lookup keyed by a function instead of a model; returns null when no handler
        /// matches.
        /// </summary>
        public List<string> GetKeySubValueList(FuncActive act)
        {
            foreach (IMicroKey key in this.InterfaceList)
            {
                if (key.GetMicroKeyType() == this.FuncActiveConvertType(act))
                {
                    return key.GetKeySubValues(act);
                }
            }
            return null;
        }

        /// <summary>
        /// isRunning is set before the thread starts so Run's loop is entered. Each call creates a
        /// new event and a new thread.
        /// </summary>
        public void Start()
        {
            this.isRunning = true;
            this.ReceiveResetEvent = new AutoResetEvent(false);
            this.TrdKey = new Thread(new ThreadStart(this.Run));
            this.TrdKey.IsBackground = true;
            this.TrdKey.Start();
        }

        /// <summary>
        /// Aborting also interrupts Run while it waits in WaitOne. Exceptions from Abort are
        /// ignored, and the field is cleared in finally either way.
        /// </summary>
        public void Stop()
        {
            if ((this.TrdKey != null) && this.TrdKey.IsAlive)
            {
                try
                {
                    this.TrdKey.Abort();
                }
                catch
                {
                }
                finally
                {
                    this.TrdKey = null;
                }
            }
        }

        public static MicroKeyUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new MicroKeyUnit();
            }
            return instance;
        }

        /// <summary>
        /// Dispatches a key press for a model to the first handler whose type matches its function,
        /// along with an index into that function's sub-values. Crosshair stores the index itself,
        /// so "2" gives 2. Other functions store the item text: with sub-values ["A","B","C"] and
        /// "B" stored, the index is 1, or -1 if the text is absent. A null sub-value list leaves
        /// the index at 0.
        /// </summary>
        public void ReceiveKey(MonitorFactory.ModelType model)
        {
            foreach (IMicroKey key in this.InterfaceList)
            {
                if (key.GetMicroKeyType() == this.FuncActiveConvertType(this.FunctionDictionary[model].KeyAct))
                {
                    int curIndex = 0;
                    List<string> keySubValueList = this.GetKeySubValueList(model);
                    if (keySubValueList != null)
                    {
                        if (this.FunctionDictionary[model].KeyAct == FuncActive.Crosshair)
                        {

                            // A non-numeric stored value throws here; when called from Run, the
                            // exception is caught and written to the console.
                            curIndex = Convert.ToInt32(this.FunctionDictionary[model].KeyActValue);

                        }
                        else
                        {
                            curIndex = keySubValueList.FindIndex(n => n.Equals(this.FunctionDictionary[model].KeyActValue));
                        }
                    }
                    key.onMicroKeyPressed(this.FunctionDictionary[model].KeyAct, curIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// An empty or null name sends index 0; a name not in the function's sub-value list sends
        /// -1.
        /// </summary>
        public void ReceiveKey(FuncActive act, string name)
        {
            int item = 0;
            if (!string.IsNullOrEmpty(name))
            {
                item = this.GetKeySubValueList(act).FindIndex(n => n == name);
            }
            foreach (IMicroKey key in this.InterfaceList)
            {
                if (key.GetMicroKeyType() == this.FuncActiveConvertType(act))
                {
                    key.onMicroKeyPressed(act, item);
                    return;
                }
            }
        }

        /// <summary>
        /// Passes the caller's index through unchanged to the first matching handler.
        /// </summary>
        public void ReceiveKey(FuncActive act, int value)
        {
            foreach (IMicroKey key in this.InterfaceList)
            {
                if (key.GetMicroKeyType() == this.FuncActiveConvertType(act))
                {
                    key.onMicroKeyPressed(act, value);
                    return;
                }
            }
        }

        /// <summary>
        /// Duplicates are skipped, so a handler registered twice still receives each press once.
        /// </summary>
        public void AddKeyFunction(IMicroKey _object)
        {
            if (!this.InterfaceList.Contains(_object))
            {
                this.InterfaceList.Add(_object);
            }
        }

        /// <summary>
        /// Returns right after Remove, so the list is not enumerated again after it has been
        /// modified.
        /// </summary>
        public void RemoveKeyFunction(IMicroKey _object)
        {
            foreach (IMicroKey key in this.InterfaceList)
            {
                if (key == _object)
                {
                    this.InterfaceList.Remove(key);
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing when no page has subscribed.
        /// </summary>
        public void SwitchToFunctionPage(FuncActive func)
        {
            if (this.OnEditKeyFunction != null)
            {
                this.OnEditKeyFunction(func);
            }
        }

        public void ChangeOnStartStatus()
        {
        }

        /// <summary>
        /// A press on monitor selectedIndex. If that monitor is not the coordinator's current one,
        /// only OnChangeControlMonitor is raised and Run is not woken, so CurIndex keeps the index
        /// until the next call. If it is the current one, Run is signalled to dispatch the press.
        /// </summary>
        public void ChangeStatus(int selectedIndex)
        {
            lock (this.keyLock)
            {
                this.CurIndex = selectedIndex;
                if (selectedIndex != this.devCoordinator.GetMonitorIndex())
                {
                    if (this.OnChangeControlMonitor != null)
                    {
                        this.OnChangeControlMonitor(selectedIndex);
                    }
                }
                else
                {
                    // Set is called while keyLock is still held, so CurIndex is already written
                    // when Run wakes.
                    this.ReceiveResetEvent.Set();
                }
            }
        }

        public void ClearStatus()
        {
            lock (this.keyLock)
            {
                this.CurIndex = -1;
            }
        }

        /// <summary>
        /// isRunning is cleared before the thread is stopped, and the event is disposed last, after
        /// the thread that waits on it is gone.
        /// </summary>
        public void Dispose()
        {
            this.isRunning = false;
            this.Stop();
            this.ReceiveResetEvent.Dispose();
        }

        /// <summary>
        /// Display name for a function: some are looked up through LanguageProvider, others are
        /// fixed English text. RefreshRate and any other value without a case return an empty
        /// string.
        /// </summary>
        public string ConvertActToName(FuncActive active)
        {
            switch (active)
            {
                case FuncActive.Foreground:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.Launchapp);

                case FuncActive.SwitchSplitWindow:
                    return "Split window";

                case FuncActive.SplitAction:
                    return "Split window - Action";

                case FuncActive.Profile:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.SwitchProfile);

                case FuncActive.ProfileSwitch:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.AutoSwitchProfile);

                case FuncActive.NightVision:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.SwitchNightVision);

                case FuncActive.Crosshair:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.SwitchScreenAssistance);

                case FuncActive.Brightness:
                    return "Brightness";

                case FuncActive.PIP:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.PIPONOFF);

                case FuncActive.PBP:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.PBPONOFF);

                case FuncActive.InputSource:
                    return LanguageProvider.FindString(LanguageProvider.ResourceType.SwitchInputSource);

                case FuncActive.AmbientLight:
                    return "Smart Brightness";

                case FuncActive.SmartProfile:
                    return "Smart Profile";
            }
            return "";
        }

        /// <summary>
        /// Worker loop: blocks until ChangeStatus signals, dispatches the pending press, then
        /// resets the index. Exceptions are written to the console and the loop continues with the
        /// next wait.
        /// </summary>
        private void Run()
        {
            while (this.isRunning)
            {
                
                try
                {
                    
                    this.ReceiveResetEvent.WaitOne();
                    // Copied to a local so the support check and the model lookup both use one
                    // value, even if ChangeStatus writes again meanwhile.
                    int curIndex = this.CurIndex;
                    // Indexes the coordinator does not support are dropped without dispatch.
                    if (this.devCoordinator.CheckSelectedIndexIsSupport(curIndex))
                    {
                        MonitorFactory.ModelType selectedModel = (MonitorFactory.ModelType) this.devCoordinator.GetSelectedModel(curIndex);
                        
                        this.ReceiveKey(selectedModel);
                    }
                    // Also runs when the index was unsupported, but is skipped when an earlier
                    // step in this pass throws.
                    this.ClearStatus();
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
            }
        }

        /// <summary>
        /// The integer values are stored in the registry as SelectedFunction and used as FuncID, so
        /// reordering these members changes the meaning of saved settings.
        /// </summary>
        public enum FuncActive
        {
            Foreground,
            SwitchSplitWindow,
            SplitAction,
            Profile,
            ProfileSwitch,
            NightVision,
            Crosshair,
            Brightness,
            PIP,
            PBP,
            InputSource,
            AmbientLight,
            SmartProfile,
            RefreshRate
        }

        /// <summary>
        /// Handler groups that IMicroKey implementations report through GetMicroKeyType;
        /// FuncActiveConvertType maps each function to one of them.
        /// </summary>
        public enum FunctionType
        {
            ShowWindow,
            SplitAction,
            OSDFunction
        }

        public enum MonitorState
        {
            Different,
            Same
        }

        public delegate void dlg_ChangeControlMonitor(int index);

        public delegate void dlg_EditKeyFunction(MicroKeyUnit.FuncActive func);
    }
}
