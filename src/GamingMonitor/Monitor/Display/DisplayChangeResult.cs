namespace GamingMonitor.Monitor.Display
{
    /// <summary>
    /// The results of ChangeDisplaySettingsEx (the Windows DISP_CHANGE_* values).
    /// </summary>
    internal enum DisplayChangeResult
    {
        BadDualView = -6,
        BadParam = -5,
        BadFlags = -4,
        NotUpdated = -3,
        BadMode = -2,
        Failed = -1,
        Successful = 0,
        Restart = 1
    }
}
