using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;

namespace A
{
    // Call forwarders of the main window's saved-layout load (MainWindow.LoadLayout1_Click), each with the comment beside its call:
    // TDCB.A(window, !owh()) records on the window that the load is abandoned ("if owh() returns false,
    // the load is abandoned"); DSV.B(window, isLayoutLoading) sets the layout-loading state (Constants.IsLayoutLoading, which
    // the handler's end reads); DLX.A(action) runs the action it is handed ("every watch control takes the current state of
    // each tree button").
    internal static class TDCB { internal static void A(MainWindow window, bool abandoned) { window.IsLayoutLoadAbandoned = abandoned; } }
    internal static class DLX { internal static void A(System.Action action) { action(); } }
    internal sealed partial class DSV { internal static void B(MainWindow window, bool isLayoutLoading) { Constants.IsLayoutLoading = isLayoutLoading; } }
}
