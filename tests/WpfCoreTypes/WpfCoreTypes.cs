// Test-only stand-in for the name of a WPF type in PresentationCore, as tests/WpfTypes is for PresentationFramework:
// GamingMonitor.SettingPage.Control.SettingViewModel keeps a Visibility field and the main pages a BitmapImage, and
// Mono, which has no WPF, will not load those classes without the types. No test uses them. On Windows the real WPF
// is used instead.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage { }
}
