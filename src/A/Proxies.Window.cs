// The scanner window's own members read through proxies.
using System.Collections.Generic;
using Pelralix.TradeTiger.IgniteScanner;

namespace A
{
    // The window's list of picked indices (SelectedIndices), which QPS clears and OPS adds to.
    internal static class PPS { internal static List<object> A(ScannerConditionDetWnd window) { return window.SelectedIndices; } }
    // The source of the index pickers' binding to that list (SelectIndexes binds them to the window's picked indices).
    internal static class LPS { internal static object A(ScannerConditionDetWnd window) { return window; } }
    // An index picker back at its default, every index (SelectIndexes with no indices, BuildNew): its binding to the picked
    // list dropped (QNS), all its items picked (PNS).
    internal static class QNS { internal static void A(DevExpress.Xpf.Editors.ComboBoxEdit edit) { System.Windows.Data.BindingOperations.ClearAllBindings(edit); } }
    internal static class PNS { internal static void A(DevExpress.Xpf.Editors.ComboBoxEdit edit) { edit.SelectAllItems(); } }
    // The operand lists of the left operand's dropdown cleared (TreeViewMain_SelectedItemChanged and BuildNew start a
    // scan's editing from no picked operand).
    internal static class YOS { internal static void A() { ConditionEngine.OperatorList.Clear(); ConditionManager.FilteredOperands.Clear(); } }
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

        // UOS resets the screen as the new-scan button does (RaiseTreeItemEvent, when no kept scan matches).
        private static class UOS
        {
            internal static void A(ScannerConditionDetWnd window, object sender, System.Windows.RoutedEventArgs e)
            {
                window.btnBuildNew_Click(sender, e);
            }
        }

        /// <summary>A condition of the picked scan gets the operators its grid row offers (Condition.FillGridConditionOperators).</summary>
        private static void D(Condition condition)
        {
            Condition.FillGridConditionOperators(condition);
        }

        /// <summary>The text the third operand list (fg) starts from in a new scan (BuildNew) and the user's screen.</summary>
        private string cy = string.Empty;
    }
}
