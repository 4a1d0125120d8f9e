/*
 * Contract for a control that is selected, unselected, closed, raises one event and receives
 * messages.
 */
namespace GamingMonitor.Features.Interface {
    internal interface IControl {
        event System.EventHandler OnControlEvent;

        void Select();
        void Unselect();
        void Close();
        void ReceiveMessage(int msg, System.IntPtr wParam, System.IntPtr lParam);
    }
}
