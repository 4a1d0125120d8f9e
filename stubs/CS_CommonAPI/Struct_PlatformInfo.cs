// Stand-in for the host program's plug-in API (CS_CommonAPI), which is not to be had: the platform information a
// host hands a plug-in (IPlugin_UI.Transfer_StructData); src reads only IsPrestige.
namespace CS_CommonAPI
{
    /// <summary>
    /// What the host tells the plug-in about the platform it runs on.
    /// </summary>
    public struct Struct_PlatformInfo
    {
        /// <summary>True on a Prestige-line machine (the split-window pages then use that line's images).</summary>
        public bool IsPrestige;
    }
}
