using GamingMonitor.TabPage.Profile.Info;
using MonitorControlLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GamingMonitor.TabPage.Profile
{
    /// <summary>
    /// Writes the values read back from the monitor into a profile.
    /// </summary>
    public class ProfileConverter
    {
        private static ProfileConverter instance;
        private ProfileInfo source;

        public event EventHandler OnConvertDone;

        public static ProfileConverter GetInstance()
        {
            if (instance == null)
            {
                instance = new ProfileConverter();
            }
            return instance;
        }

        /// <summary>
        /// Each command read back sets the value of the profile's command of the same type; the
        /// profile is then the source of GetSourceProfile, and OnConvertDone is raised.
        /// </summary>
        public void Convert(List<BaseCmd> readBack, ProfileInfo profile)
        {
            DeviceCoordinator devCoordinator = DeviceCoordinator.GetInstance();
            List<BaseCmd> targets = profile.BuildGetCommand((MonitorFactory.ModelType)devCoordinator.GetCurrentModel(), devCoordinator.GetUARTVersion()).ToList();
            foreach (BaseCmd cmd in readBack)
            {
                foreach (BaseCmd target in targets.Where(t => t.CmdType == cmd.CmdType))
                {
                    target.CmdValue = cmd.CmdValue;
                }
            }
            source = profile;
            if (OnConvertDone != null)
            {
                OnConvertDone(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The profile the monitor's values were last written into.
        /// </summary>
        public ProfileInfo GetSourceProfile()
        {
            return source;
        }
    }
}
