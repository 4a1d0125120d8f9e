// Stand-in for the display-projection mode constants of GamingOSDLiteLibrary, which is not to be had: the four
// projection modes that src/GamingMonitor/Features/Setting/Control/CtrlSetting.xaml.cs hands on as an int.
namespace GamingOSDLiteLibrary.Helper
{
    /// <summary>
    /// The projection modes (as Win+P offers them). The callers pass them where an int is expected, so they are
    /// int constants, not an enum. The values are Windows' own display topology flags (SDC_TOPOLOGY_INTERNAL,
    /// _CLONE, _EXTEND, _EXTERNAL of SetDisplayConfig).
    /// </summary>
    public static class DisplayModeType
    {
        /// <summary>Only the PC's own screen.</summary>
        public const int Internal_Only = 0x1;
        /// <summary>The same picture on every screen.</summary>
        public const int Duplicate = 0x2;
        /// <summary>The desktop stretched over every screen.</summary>
        public const int Extend = 0x4;
        /// <summary>Only the external screen(s).</summary>
        public const int External_Only = 0x8;
    }
}
