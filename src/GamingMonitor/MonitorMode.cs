namespace GamingMonitor
{
    /// <summary>
    /// The monitor's picture modes, numbered as the remote client and the mode buttons send them.
    /// </summary>
    public enum MonitorMode
    {
        Standard,
        FPS,
        Racing,
        RTS,
        RPG,
        Reader,
        Cinema,
        Designer,
        HDR
    }
}
