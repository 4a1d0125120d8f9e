namespace GamingMonitor.SettingPage.Model
{
    public class ModelInfo
    {
        /// <summary>
        /// The pages of the settings panel; the page radio buttons carry these numbers as Tags.
        /// </summary>
        public enum SettingDisplayIndex
        {
            AUTO_DETECT = 0,
            HOT_KEY = 1,
            FIVE_WAYS_HOT_KEY = 2,
        }
    }
}
