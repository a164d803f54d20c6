using System;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace A
{
    // The obfuscated call proxies of the bulk order composer that no file holds, each handing on to
    // the method its arguments and context name.

    /// <summary>This part's name for the program's string table: MUE.A(offset) is StringTable.Get(offset).</summary>
    internal static class MUE { internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); } }

    /// <summary>The caption of the composer's message boxes: the product name (as 069's A4B.B).</summary>
    internal static class UXE { internal static string A() { return Constants.ProductName; } }

    /// <summary>The view's focused row handle.</summary>
    internal static class UAF { internal static int A(TableView view) { return view.FocusedRowHandle; } }

    /// <summary>A grid cell's value by row handle and column field name.</summary>
    internal static class GBF { internal static object A(GridControl grid, int rowHandle, string fieldName) { return grid.GetCellValue(rowHandle, fieldName); } }

    /// <summary>Sets a grid cell's value by row handle and column field name.</summary>
    internal static class VAF { internal static void A(GridControl grid, int rowHandle, string fieldName, object value) { grid.SetCellValue(rowHandle, fieldName, value); } }

    /// <summary>Refreshes the row whose cell was just set.</summary>
    internal static class TAF { internal static void A(GridControl grid, int rowHandle) { grid.RefreshRow(rowHandle); } }

    /// <summary>A cell value as text.</summary>
    internal static class SUE { internal static string A(object value) { return Convert.ToString(value); } }

    /// <summary>A value written through a format string.</summary>
    internal static class CBF { internal static string A(string format, object value) { return string.Format(format, value); } }

    /// <summary>The general message the composer reports (sender and text), as GeneralEvents.MsgGenFunc takes it.</summary>
    internal static class HBF { internal static void A(GeneralEvents reference, object sender, string message) { GeneralEvents.MsgGenFunc(reference, sender, message); } }
}
