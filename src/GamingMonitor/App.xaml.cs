/*
 * Starts the WPF application. It warns on Windows 7 or 8, flags the machine by its reported
 * manufacturer, and allows only one running instance by claiming a global named mutex. A second
 * instance signals the running window and shuts down before languages, settings or arguments are
 * loaded, and its IsShutdown flag stops OnExit from saving. A first instance copies its
 * command-line options into AppSetting, and the shared profile editor is saved on exit and when
 * the Windows session ends.
 */
using GamingMonitor.Helper;
using GamingMonitor.TabPage.Profile;
using GamingOSDLiteLibrary.Helper;
using System;
using System.Management;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace GamingMonitor
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Kept in a static field so the mutex object, and with it this process's ownership of the
        /// name, stays reachable for the whole run.
        /// </summary>
        public static Mutex mutex;
        /// <summary>
        /// Set only on the duplicate-instance path in OnStartup; OnExit reads it to skip saving.
        /// </summary>
        public static bool IsShutdown = false;

        /// <summary>
        /// Created with the App object, so it exists before OnStartup runs and is the same editor
        /// that OnExit and OnSessionEnding save.
        /// </summary>
        ProfileEditor editor = ProfileEditor.GetInstance();

        protected override void OnStartup(StartupEventArgs e)
        {
            // Only a warning: startup goes on once the box is dismissed.
            if (GamingOSDLiteLibrary.Helper.OSVersionHelper.GetOSVersion() == GamingOSDLiteLibrary.Helper.OSVersionHelper.KnownOS.Windows7 ||
                GamingOSDLiteLibrary.Helper.OSVersionHelper.GetOSVersion() == GamingOSDLiteLibrary.Helper.OSVersionHelper.KnownOS.Windows8)
            {
                System.Windows.MessageBox.Show(MutilLanguage.LanguageProvider.FindString(MutilLanguage.LanguageProvider.ResourceType.GamingOSDForWin7),
                     MutilLanguage.LanguageProvider.FindString(MutilLanguage.LanguageProvider.ResourceType.Warning));
            }

            string applicationName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            if (CheckBiosInfo())
            {
                AppSetting.IsPELRAVELProduct = true;
            }

            bool newInstance = true;
            // The Global\ prefix puts the name in the machine-wide namespace, so instances in
            // other user sessions see it too; initiallyOwned true makes a creating process the
            // owner at once.
            mutex = new Mutex(true, @"Global\" + applicationName, out newInstance);
            if (!newInstance)
            {
                // Finds the running copy by its window title; PostMessage queues the message and
                // does not wait for it to be handled.
                IntPtr mainWindowPtr = Win32Api.FindWindow(null, "Gaming OSD");
                Win32Api.PostMessage(mainWindowPtr, 4752,
                    0, 0);
                // Set before Shutdown so OnExit, which Shutdown leads to, sees it and does not
                // save over the other instance's profiles.
                App.IsShutdown = true;
                this.Shutdown();
                return;
            }

            MutilLanguage.LanguageProvider.Init();
            MutilLanguage.SettingProvider.Init();

            // Written on every start that passes the single-instance check, as eight digits in
            // year, month, day order; the en-US culture keeps the digits and calendar apart from
            // the user's regional settings.
            AppSetting.SetFirstBootTime(DateTime.Now.ToString("yyyyMMdd", new System.Globalization.CultureInfo("en-US")));

           // Add OnStart for applied last setting
            if (e.Args != null)
            {
                // Only exact counts are read: two arguments for "-key" plus an index, one for
                // "-autostart"; Equals compares case-sensitively, so "-Key" is ignored.
                if (e.Args.Length == 2)
                {
                    if (e.Args[0].Equals("-key"))
                    {
                        AppSetting.OnStart = true;
                        // Convert.ToInt32 throws on a non-numeric value, e.g. "-key abc", which
                        // ends startup here.
                        AppSetting.OnStartIndex = Convert.ToInt32(e.Args[1]);
                    }
                }
                else if (e.Args.Length == 1)
                {
                    if (e.Args[0].Equals("-autostart"))
                    {
                        AppSetting.OnAutoStart = true;
                    }
                }
            }
            base.OnStartup(e);
        }

        public static bool IsAdmin()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Check if current product is PELRAVEL make.
        /// </summary>
        /// <returns></returns>
        private bool CheckBiosInfo()
        {
            // A null result, meaning no manufacturer could be read, counts as no match.
            string vendor = GetBiosInfo();
            if (vendor == null)
            {
                return false;
            }

            string v = vendor.ToUpperInvariant();
            // The text is upper-cased and the prefix tests also ignore case; any manufacturer
            // string starting with one of the listed names matches.
            return v.StartsWith("SYVANO", true, null) ||
                v.StartsWith("SYVANO", true, null) ||
                v.StartsWith("PELRAVEL", true, null);
        }

        /// <summary>
        /// Fetch BIOS info.
        /// </summary>
        /// <returns></returns>
        private string GetBiosInfo()
        {
            // Forward-only, immediately returning enumeration: the result can be walked once,
            // which the single foreach below does.
            var options = new EnumerationOptions()
            {
                ReturnImmediately = true,
                Rewindable = false
            };
            // The value comes from the Manufacturer property of CIM_ComputerSystem, not from a
            // BIOS class.
            var managementObjectSearch = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM CIM_ComputerSystem", options);
            var managementObjectCollection = managementObjectSearch.Get();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                try
                {
                    // Returns the first instance whose Manufacturer can be read; a null property
                    // makes ToString throw, and the empty catch moves on to the next instance.
                    return managementObject.GetPropertyValue("Manufacturer").ToString();
                }
                catch { }
            }

            // Reached when the query yields no instance or every read failed.
            return null;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (!App.IsShutdown)
            {
                editor.Save();
            }
            base.OnExit(e);
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            // Cancel is true only while Save runs and is set back to false before the base call,
            // so the session end itself is not blocked.
            e.Cancel = true;
            editor.Save();
            e.Cancel = false;
            base.OnSessionEnding(e);
        }
    }
}
