/*
 * Builds the ordered list of tab descriptors for the profile tabs: a standard tab first, then one
 * custom tab per saved profile. TabInfo holds a tab's page type, profile, tag and selection state,
 * and raises change notifications so bound views can update. PageUnit is handed out as a lazily
 * created shared instance and pulls profiles from the profile editor. When no standard profile
 * loads, it falls back to a mode template for the current monitor model. A static counter, also
 * advanced by CreateTabInfo, supplies sequential tags and is reset to zero at the start of each
 * LoadTabList.
 */
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GamingMonitor.TabPage
{
    public class TabInfo : INotifyPropertyChanged
    {
        PageFactory.PageType type;
        /// <summary>
        /// Type is fixed at construction and raises no change notification.
        /// </summary>
        public PageFactory.PageType Type { get { return type; } }
        ProfileInfo info;
        public ProfileInfo Info
        {
            get { return info; }
            set
            {
                info = value;
                OnPropertyChanged("Info");
            }
        }
        string tag;
        public string Tag
        {
            get { return tag; }
            set
            {
                tag = value;
                OnPropertyChanged("Tag");
            }
        }

        bool tabSelected;
        public bool TabSelected
        {
            get { return tabSelected; }
            set
            {
                tabSelected = value;
                OnPropertyChanged("TabSelected");
            }
        }
        public TabInfo(bool _tabSelected, PageFactory.PageType _type, ProfileInfo _info, string _tag)
        {
            Info = _info; type = _type; TabSelected = _tabSelected; Tag = _tag;
        }
        #region ImplementINotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            // Raising is skipped when nothing has subscribed yet.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion //ImplementINotifyPropertyChanged
    }

    public class PageUnit
    {
        static PageUnit instance;
        public static PageUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new PageUnit();
            }
            return instance;
        }
        public PageUnit() { }
        private void Init()
        {
           
        }

        protected ProfileEditor editor = ProfileEditor.GetInstance();
        private DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
        /// <summary>
        /// Static, so every PageUnit and the static CreateTabInfo share it as the next tag number.
        /// </summary>
        static int count;
        private TabInfo GetDefaultInfo()
        {
            // The reset makes the standard tab's tag always "0"; with two saved profiles the tags
            // come out "0", "1", "2" and count ends at 3.
            count = 0;
            ProfileInfo proInfo = editor.LoadStandardProfile();
            TabInfo defaultInfo;
            if (proInfo!=null)
            {
                defaultInfo = new TabInfo(true, PageFactory.PageType.Standard, proInfo, count.ToString());
            }
            else
            {
                // When LoadStandardProfile returns null, the standard tab gets a User-mode
                // template named with the localized Standard string instead.
                defaultInfo = new TabInfo(true, PageFactory.PageType.Standard, GetProfileInfo(PageFactory.ModeType.User, MutilLanguage.LanguageProvider.FindString(MutilLanguage.LanguageProvider.ResourceType.Standard)), count.ToString());
            }
            count++;
            return defaultInfo;
        }
        public ObservableCollection<TabInfo> LoadTabList()
        {
            ObservableCollection<TabInfo> tabInfoList = new ObservableCollection<TabInfo> ();
            tabInfoList.Add(GetDefaultInfo());
            foreach (ProfileInfo info in editor.LoadProfiles())
            {
                // Custom tabs start unselected, so only the standard tab is selected after
                // loading.
                tabInfoList.Add(new TabInfo(false, PageFactory.PageType.Custom, info, count.ToString()));
                count++;
            }
            return tabInfoList;
        }

       

        public static TabInfo CreateTabInfo(PageFactory.PageType pageType, ProfileInfo info, int index)
        {
            // The tag comes from the index argument, not from count; count is still advanced.
            TabInfo tabInfo = new TabInfo(true, pageType, info, index.ToString());
            count++;
            return tabInfo;
        }
       
        public ProfileInfo GetProfileInfo(PageFactory.ModeType type,string name)
        {          
            // The coordinator's current model is cast to MonitorFactory.ModelType so the template
            // matches the connected monitor.
            return PageFactory.GetModeTemplate(type, name,(MonitorFactory.ModelType)devCoordinator.GetCurrentModel());
        }

       
    }
}
