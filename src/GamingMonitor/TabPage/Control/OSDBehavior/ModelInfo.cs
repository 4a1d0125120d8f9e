using static MonitorControlLibrary.MonitorFactory;

namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    /// <summary>
    /// The models whose ScreenSize rules differ from the others.
    /// </summary>
    internal static class ModelInfo
    {
        internal static class D
        {
            public const ModelType PDGL271 = ModelType.PDGL271;
            public const ModelType MPG271CR = ModelType.MPG271CR;
        }
    }
}
