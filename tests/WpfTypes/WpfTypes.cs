// Test-only stand-in for the names of a few WPF types. Mono has no WPF, and it will not load a class whose static
// fields or bases name a type it cannot find (UC_Dynamic.DataCenter holds pages and windows, the main pages hold
// controls), so the tests could not reach DeviceCoordinator's detection or the plug-in protocol. This assembly, copied next to the tests, only lets
// those classes load: it has no behaviour, and no test calls a WPF member. On Windows the real WPF is used instead.
namespace System.Windows
{
    public class Application { }
    public class FrameworkElement { }
    public class ResourceDictionary { }
    public class Window { }
}

namespace System.Windows.Controls
{
    public class Button { }
    public class Canvas { }
    public class Grid { }
    public class Image { }
    public class RadioButton { }
    public class ScrollViewer { }
    public class Slider { }
    public class TextBlock { }
    public class UserControl { }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton { }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
