// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: what the
// split window panels reach through their DataContext.
using System;
using SecondScreenLibrary.SplitWindowAction;

namespace SecondScreenLibrary
{
    public interface ISecondScreen
    {
        /// <summary>Raised (on the UI dispatcher) when an applied action has finished moving windows.</summary>
        event SecondScreenViewModel.dlg_MoveWindowsCompleted OnMoveWindowsCompleted;

        /// <summary>Raised (on the UI dispatcher) after the monitor list was rebuilt.</summary>
        event EventHandler OnDevListRefreshed;

        ActionListViewModel GetActViewModel();

        DeviceListViewModel GetDevViewModel();

        WindowListViewModel GetWndViewModel();

        /// <summary>Window message forwarded by the host; WM_DISPLAYCHANGE rebuilds the monitor list.</summary>
        void ReceiveMessage(int msg, IntPtr wParam, IntPtr lParam);
    }
}
