/*
 * Switches the monitor's profile tab when a linked application name comes in, and may switch back
 * to a saved profile when an unlinked one does. A dictionary maps lowercased application file
 * names to profile file names. AddLink and SetProfileCollection fill it, and the rename and remove
 * methods edit it. ApplyAppLinkProfile looks the name up, finds the matching tab in the current
 * profile collection, and queues a step on the page's dispatcher that selects that tab and clicks
 * its mode button. SetProfileCollection must run before ApplyAppLinkProfile, because both the
 * collection and the saved profile come from it.
 */
using GamingMonitor.TabPage;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary.Helper;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UC_Dynamic;

namespace GamingMonitor
{
    class AppLinkFilter
    {
        private static AppLinkFilter instance;

        /// <summary>
        /// Keys are lowercased application file names and values are profile file names. Only the
        /// first profile linked to a given key is kept.
        /// </summary>
        Dictionary<string, string> AppLinkDictionary = new Dictionary<string, string>();
        ObservableCollection<TabInfo> CurProfileCollection;
        ProfileInfo PreProfileInfo;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on every
        /// later call.
        /// </summary>
        public static AppLinkFilter GetInstance()
        {
            if (instance == null)
            {
                instance = new AppLinkFilter();
            }
            return instance;
        }

        public AppLinkFilter()
        {

        }

        /// <summary>
        /// Set once a linked application has switched the profile. Only while it is set does an
        /// unlinked application switch back to the saved profile.
        /// </summary>
        private bool IsApplinkSwitch = false;
        private int Dcv2Filter = 0;
        public void ApplyAppLinkProfile(string appName)
        {
            int Counter = 0;
            // The creator shell's tabs are switched on the creator page, the gaming shell's on the
            // gaming page.
            bool creator = DataCenter.UC_MainPage_OSD_Creator != null && CurProfileCollection == DataCenter.UC_MainPage_OSD_Creator.viewModel.TabCollection;
            // The cast gives both branches of the conditional a common type, so the creator page
            // and the gaming page can share one variable.
            System.Windows.Controls.UserControl osd = creator ? (System.Windows.Controls.UserControl)DataCenter.UC_MainPage_OSD_Creator : DataCenter.UC_MainPage_OSD;
            int standardNumber = creator ? DataCenter.StandardNumber_Creator : DataCenter.StandardNumber;
            // Lowercased so that it matches the keys stored by AddLink.
            string TempFileName = appName.ToLowerInvariant();
            if (AppLinkDictionary.ContainsKey(TempFileName))
            {
                foreach (var item in CurProfileCollection)
                {
                    if (item.Info.FileName.Equals(AppLinkDictionary[TempFileName]))
                    {
                        // The switch is queued on the page's UI thread, so this method returns
                        // before the tab changes. IsApplinkSwitch is likewise set only when the
                        // queued step runs.
                        osd.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                int TempCounter = 0;
                                if (creator)
                                    DataCenter.IsApplink_Status_Creator = true;
                                else
                                    DataCenter.IsApplink_Status = true;
                                // Trigger applink
                                foreach (TabInfo info in CurProfileCollection)
                                {
                                    if (info.Info.FileName == item.Info.FileName)
                                    {
                                        CurProfileCollection[TempCounter].TabSelected = true;
                                        // A tab's position maps to a button index offset by the
                                        // standard number. For example, with standardNumber 3, the
                                        // tab at position 2 clicks button 3 + 2 - 1 = 4.
                                        ClickModeButton(creator, standardNumber + TempCounter - 1);
                                    }

                                    TempCounter += 1;
                                }

                                IsApplinkSwitch = true;
                                Dcv2Filter = 0;
                            }
                            catch (Exception ex)
                            {

                            }
                        }));
                        // Stops at the first tab whose file name matches the linked profile.
                        return;
                    }

                    Counter += 1;
                }
            }
            else
            {
                // Back to Previous 
                foreach (var item in CurProfileCollection)
                {
                    if (item.Info.FileName.Equals(PreProfileInfo.FileName))
                    {
                        // Switches back only after an app link has switched away, and only when
                        // the current profile is not already the saved one.
                        if (IsApplinkSwitch && PreProfileInfo.FileName != (creator ? DataCenter.CurrentFileName_Creator : DataCenter.CurrentFileName))
                        {

                            osd.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                try
                                {
                                    int TempCounter = 0;
                                    if (creator)
                                        DataCenter.IsApplink_Status_Creator = true;
                                    else
                                        DataCenter.IsApplink_Status = true;

                                    foreach (TabInfo info in CurProfileCollection)
                                    {
                                        if (info.Info.FileName == PreProfileInfo.FileName)
                                        {
                                            CurProfileCollection[TempCounter].TabSelected = true;

                                            if (PreProfileInfo.FileName == "Standard")
                                            {
                                                // For the "Standard" profile, the button index comes
                                                // from the stored "Standard" or "Creator_Standard"
                                                // value rather than from the tab's position.
                                                int tempstanadard = Convert.ToInt32(CRegistry.GetKeyValue("", creator ? "Creator_Standard" : "Standard"));
                                                ClickModeButton(creator, tempstanadard);

                                            }
                                            else
                                            {
                                                ClickModeButton(creator, standardNumber + TempCounter - 1);
                                            }
                                        }
                                        TempCounter += 1;
                                    }

                                    // Cleared so that further unlinked applications do not switch
                                    // again until a linked one sets the flag.
                                    IsApplinkSwitch = false;
                                }
                                catch
                                {

                                }
                            }));
                            break;
                        }
                    }
                }

                // Blocks the calling thread for half a second each time an unlinked name is
                // handled.
                Thread.Sleep(500);
            }

        }

        /// <summary>
        /// Checks and clicks the mode bar's button at index: the creator page's for the creator's tabs,
        /// the gaming page's otherwise.
        /// </summary>
        private static void ClickModeButton(bool creator, int index)
        {
            if (creator)
            {
                // Checks the button and then calls the page's click handler directly with null
                // event arguments, so the page reacts as if the button had been clicked.
                var cbtn = DataCenter.UC_MainPage_Creator.StackButtonArray[index].stack_button;
                cbtn.IsChecked = true;
                DataCenter.UC_MainPage_Creator.stack_button_Click(cbtn, null);
                return;
            }
            var tbtn = DataCenter.UC_MainPage.StackButtonArray[index].stack_button;
            tbtn.IsChecked = true;
            DataCenter.UC_MainPage.stack_button_Click(tbtn, null);
        }

        public void AddLink(string FileName, string profileName)
        {
            // Lowercases the key so lookups ignore case. A name that is already linked keeps its
            // existing profile.
            if (!AppLinkDictionary.ContainsKey(FileName.ToLowerInvariant()))
            {
                AppLinkDictionary.Add(FileName.ToLowerInvariant(), profileName);
            }
        }

        public void ReNameAppLink(string newName, string oldName)
        {
            Dictionary<string, string> TempList = new Dictionary<string, string>();

            // Matching keys are gathered first, because changing a Dictionary while enumerating it
            // throws InvalidOperationException.
            foreach (KeyValuePair<string, string> item in AppLinkDictionary)
            {
                if (item.Value.Equals(oldName))
                {
                    TempList.Add(item.Key, item.Value);
                }
            }

            foreach (var item in TempList)
            {
                AppLinkDictionary.Remove(item.Key);
                // The key is removed and added again to repoint it from oldName to newName.
                AppLinkDictionary.Add(item.Key, newName);
            }
        }

        /// <summary>
        /// Unlike AddLink, this does not lowercase the name, so only an already-lowercased file
        /// name finds its key.
        /// </summary>
        public void RemoveLink(string FileName)
        {
            if (AppLinkDictionary.ContainsKey(FileName))
            {
                AppLinkDictionary.Remove(FileName);
            }
        }

        public bool CheckAppLinkExist(string name)
        {
            // Returns true if the lowercased name is found by BlackListManager.CheckAppNameInList,
            // before the link dictionary is checked.
            if (BlackListManager.CheckAppNameInList(name.ToLowerInvariant()))
            {
                return true;
            }

            if (AppLinkDictionary.ContainsKey(name.ToLowerInvariant()))
            {
                return true;
            }
            return false;
        }



        public void SetPreProfile(ProfileInfo Info)
        {
            PreProfileInfo = Info;
        }

        /// <summary>
        /// The first entry of the collection becomes the saved profile to return to, so the
        /// collection must not be empty. The applications the profiles keep linked (LinkAppList,
        /// from entry 1) are linked here by file name.
        /// </summary>
        public void SetProfileCollection(ObservableCollection<TabInfo> tempCollection)
        {
            CurProfileCollection = tempCollection;
            SetPreProfile(CurProfileCollection[0].Info);
            foreach (TabInfo info in CurProfileCollection)
            {
                for (int i = 1; i < info.Info.LinkAppList.Count; i++)
                {
                    // Only the file-name part of the stored path is linked. For example, a path
                    // ending in "\Game.exe" becomes the key "game.exe".
                    AddLink(System.IO.Path.GetFileName(info.Info.LinkAppList[i].Path), info.Info.FileName);
                }
            }
        }

        public void RemoveAppLink(string key)
        {
            Dictionary<string, string> TempList = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> item in AppLinkDictionary)
            {
                // Substring match that ignores case, so the key "game" removes both "game.exe" and
                // "mygame.exe". Keys are collected first because the dictionary cannot change
                // during enumeration.
                if (item.Key.ToString().ToLower().Contains(key.ToLower()))
                {
                    TempList.Add(item.Key, item.Value);

                }
            }

            foreach (var item in TempList)
            {
                AppLinkDictionary.Remove(item.Key);
            }
        }
    }
}
