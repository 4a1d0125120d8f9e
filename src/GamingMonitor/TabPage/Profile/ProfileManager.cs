/*
 * Sits between the profile tabs and ProfileEditor, passing custom profiles and action data to the
 * editor and batching saves. StartSaveTimer marks a save as pending and starts a 500 ms
 * DispatcherTimer. The tick stops the timer, calls editor.Save and clears the flag, so a burst of
 * edits becomes one write. The action-file methods pass straight through to the editor.
 */
using GamingMonitor.TabPage.Profile.Info;
using SecondScreenLibrary.SplitWindowAction;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace GamingMonitor.TabPage.Profile
{
    public class ProfileManager
    {
        /// <summary>
        /// True from when a save is scheduled until its tick finishes or StopSaveTimer runs, and it
        /// blocks further scheduling.
        /// </summary>
        private bool FileSaving = false;

        private DispatcherTimer editorTimer = new DispatcherTimer();
        private ProfileEditor editor;
        private static ProfileManager instance;
        private object lockObj = new object();

        public ProfileManager()
        {
            editor = ProfileEditor.GetInstance();

            editorTimer.Interval = System.TimeSpan.FromMilliseconds(500);
            editorTimer.Tick += editorTimer_Tick;
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards.
        /// </summary>
        public static ProfileManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ProfileManager();
            }

            return instance;
        }

        private void editorTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                //停止计时器
                editorTimer.Stop();

                editor.Save();
            }
            catch { }
            finally
            {
                // Runs even when Save throws, since the catch discards the error, so later edits
                // can still schedule a save.
                ChangeSavingStatus(false);
            }
        }

        /// <summary>
        /// 提交更改到文件
        /// </summary>
        /// <param name="profiles"></param>
        public void SetProfiles(ObservableCollection<TabInfo> profiles)
        {
            List<ProfileInfo> list = new List<ProfileInfo>();
            foreach (TabInfo tab in profiles)
            {
                if ((tab.Type == PageFactory.PageType.Custom))
                {
                    // Only Custom tabs are kept, and each must carry a ProfileInfo in Info or the
                    // cast throws. An empty collection sends an empty list.
                    list.Add((ProfileInfo)tab.Info);
                }
            }

            editor.UpdateProfiles(list);
        }

        /// <summary>
        /// 更改文件激活再保存
        /// </summary>
        public void StartSaveTimer()
        {
            // Calls made while a save is pending are ignored, so edits at 0, 200 and 400 ms
            // produce one save about 500 ms after the first.
            if (!editorTimer.IsEnabled && !FileSaving)
            {
                ChangeSavingStatus(true);
                editorTimer.Start();
            }
        }

        public void StopSaveTimer()
        {
            // Cancels any pending save and clears the flag, so the next StartSaveTimer schedules
            // afresh.
            ChangeSavingStatus(false);
            editorTimer.Stop();
        }

        private void ChangeSavingStatus(bool isSaving)
        {
            lock (lockObj)
            {
                FileSaving = isSaving;
            }
        }


        public void SetActionFiles(ObservableCollection<ActionInfo> acts)
        {
            editor.UpdateActionFile(acts);
        }

        public ObservableCollection<ActionInfo> LoadActionFile()
        {
            return editor.LoadActionFile();
        }


        public void SetActionListFiles(List<int> actList)
        {
            editor.UpdateActionFileList(actList);
        }

        public List<int> LoadActionList()
        {
            return editor.LoadActionListFile();
        }

    }
}
