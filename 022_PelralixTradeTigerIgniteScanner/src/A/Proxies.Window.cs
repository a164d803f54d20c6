// The scanner window's own members read through proxies (kept apart from Proxies.cs: they build with the window's pieces).
using System.Collections.Generic;
using Pelralix.TradeTiger.IgniteScanner;

namespace A
{
    // The window's list of picked indices (SelectedIndices), which QPS clears and OPS adds to.
    internal static class PPS { internal static List<object> A(ScannerConditionDetWnd window) { return window.SelectedIndices; } }
}
namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd
    {
        // HNS hands a selection to the tree's handler (RaiseTreeItemEvent passes the window, the tree eh and the routed
        // selection args, the signature of BasicScan's TreeViewMain_SelectedItemChanged). Nested in the window because that
        // handler is private.
        private static class HNS
        {
            internal static void A(ScannerConditionDetWnd window, object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
            {
                window.TreeViewMain_SelectedItemChanged(sender, e);
            }
        }
    }
}
