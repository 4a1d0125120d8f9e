/*
 * Holds fixed English messages as read-only properties, one for each refused display change and
 * one catch-all. Each getter returns the same literal, so nothing is loaded at run time and the
 * text does not change with culture.
 */
namespace GamingMonitor.Properties
{
    /// <summary>
    /// The program's own texts: the messages for the results of a display settings change
    /// (ChangeDisplaySettingsEx's DISP_CHANGE_* codes) and for a failure Windows gives no text for.
    /// </summary>
    internal static class Resources
    {
        internal static string InvalidOperation_Disp_Change_BadDualView
        {
            get { return "The display settings could not be changed: the system is DualView capable."; }
        }

        internal static string InvalidOperation_Disp_Change_BadParam
        {
            get { return "The display settings could not be changed: an invalid parameter was passed."; }
        }

        internal static string InvalidOperation_Disp_Change_BadFlags
        {
            get { return "The display settings could not be changed: an invalid set of flags was passed."; }
        }

        /// <summary>
        /// This text reports a failed registry write, not a rejected mode, unlike the texts around
        /// it.
        /// </summary>
        internal static string InvalidOperation_Disp_Change_NotUpdated
        {
            get { return "The display settings could not be written to the registry."; }
        }

        internal static string InvalidOperation_Disp_Change_BadMode
        {
            get { return "The display settings could not be changed: the graphics mode is not supported."; }
        }

        internal static string InvalidOperation_Disp_Change_Failed
        {
            get { return "The display driver failed the specified graphics mode."; }
        }

        internal static string InvalidOperation_Disp_Change_Restart
        {
            get { return "The computer must be restarted for the graphics mode to work."; }
        }

        /// <summary>
        /// The catch-all text, for a failure that none of the other properties covers.
        /// </summary>
        internal static string InvalidOperation_FatalError
        {
            get { return "An unknown error occurred while changing the display settings."; }
        }
    }
}
