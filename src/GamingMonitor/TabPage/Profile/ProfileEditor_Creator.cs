using System;

namespace GamingMonitor.TabPage.Profile
{
    /// <summary>
    /// The creator monitors' profile store, kept apart from the gaming one in its own folder.
    /// </summary>
    public class ProfileEditor_Creator : ProfileEditor
    {
        private static ProfileEditor_Creator instance;

        public event EventHandler On100HzStatusChange;

        private ProfileEditor_Creator() : base("Creator")
        {
        }

        public static new ProfileEditor_Creator GetInstance()
        {
            if (instance == null)
            {
                instance = new ProfileEditor_Creator();
            }
            return instance;
        }
    }
}
