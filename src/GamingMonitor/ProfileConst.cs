namespace GamingMonitor
{
    /// <summary>
    /// Fixed values used when profile commands are built.
    /// </summary>
    public static class ProfileConst
    {
        /// <summary>
        /// Milliseconds the monitor is given after a command that takes a while to apply.
        /// </summary>
        public const int DelayTime_2000ms = 2000;
    }
}
