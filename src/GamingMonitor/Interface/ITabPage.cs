/*
 * Contract for a tab page that exposes eight events and methods to initialise, select, unselect or
 * delete it, load monitor status passed as an untyped object, and add or remove events.
 */
using System;

namespace GamingMonitor.Interface {
    public interface ITabPage {
        event EventHandler OnDelect;
        event EventHandler OnChangeProfile;
        event EventHandler OnLoadProfileDone;
        event EventHandler OnApplySetting;
        event EventHandler OnSettingDone;
        event EventHandler OnFreeSyncChange;
        event EventHandler OnCheckMonitor;
        event EventHandler OnAfterCheckCommandDone;
        void Init();
        void Select();
        void Unselect();
        void Delete();
        void LoadMonitorStatus(object monitorData);
        void RemoveEvent();
        void AddEvent();
    }
}
