using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using DevExpress.Data;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace A
{
    // The obfuscated call proxies of DpTransfer: each hands on to the framework or program member its
    // arguments and use name.
    internal sealed class FFIB { internal static void A(DpTransfer window) { window.InitializeComponent(); } }
    internal sealed class GFIB { internal static void A(TextBox box, string text) { box.Text = text; } }
    internal sealed class ZRHB { internal static void B(FrameworkElement element, object source) { element.DataContext = source; } }
    internal sealed class VPHB { internal static void A(Window window, bool result) { window.DialogResult = result; } }
    internal sealed class HFIB { internal static void A(Window window) { window.Close(); } }
    internal sealed class ZXGB { internal static Dispatcher B(DispatcherObject element) { return element.Dispatcher; } }
    internal sealed class CYHB { internal static Thread A(Dispatcher dispatcher) { return dispatcher.Thread; } }
    internal sealed class BYHB { internal static Thread A() { return Thread.CurrentThread; } }
    internal sealed class JFIB { internal static void A(Dispatcher dispatcher, DispatcherPriority priority, ThreadStart action) { dispatcher.BeginInvoke(priority, action); } }
    internal sealed class IFIB { internal static void A(TextBox box) { box.SelectAll(); } }
    internal sealed class WPHB { internal static bool A(UIElement element) { return element.Focus(); } }
    internal sealed class TEGB { internal static void A(GeneralEvents events, object sender, string message) { events.OnException(sender, message); } }
    internal sealed class UEGB { internal static string A(Exception ex) { return ex.ToString(); } }
    internal sealed class GQHB { internal static string A(TextBox box) { return box.Text; } }
    internal sealed class HRGB { internal static long A(string text) { return Convert.ToInt64(text); } }
    internal sealed class IQHB { internal static int A(TextBox box) { return box.CaretIndex; } }
    internal sealed class HQHB { internal static void A(string text, int caretIndex, KeyEventArgs e) { Utility.IntegerCheck(text, caretIndex, e); } }
    internal sealed class JQHB { internal static Key A(KeyEventArgs e) { return e.Key; } }
    internal sealed class XIHB
    {
        internal static CustomMessageBox.MessageBoxResult A(string text, string title, CustomMessageBox.MessageBoxButton button, CustomMessageBox.MessageBoxIcon icon, CustomMessageBox.SetButtonFocus focus)
        {
            return CustomMessageBox.Show(text, title, button, icon, focus);
        }
    }

    // The obfuscated call proxies of CashReportWindow.ApplyCashColumnLayout and FNOReportWindow.C (the column layouts of the
    // report grids): each hands on to the grid member its arguments and use name. CashReportWindow.SetCashSummaryColumns
    // lays out its summary grid with the same steps in readable form (VisibleIndex, Visible forced on and
    // switched off where shown, Width, Header, AllowEditing/AllowMoving on the first columns, a new
    // TextEditSettings per column, MinWidth), which names the member behind each proxy.
    internal sealed class PYGB { internal static GridColumnCollection A(GridControl grid) { return grid.Columns; } }
    internal sealed class WUHB { internal static int A(GridColumnCollection columns) { return columns.Count; } }
    internal sealed class OYGB { internal static GridColumn A(GridColumnCollection columns, string fieldName) { return columns[fieldName]; } }
    // RUHB (cash and order layouts) and VGIB (detail layout) both number the columns in display order.
    internal sealed class RUHB { internal static void A(GridColumn column, int index) { column.VisibleIndex = index; } }
    internal sealed class VGIB { internal static void A(GridColumn column, int index) { RUHB.A(column, index); } }
    internal sealed class KSHB { internal static void A(GridColumn column, bool visible) { column.Visible = visible; } }
    internal sealed class UYHB { internal static bool A(GridColumn column) { return column.Visible; } }
    internal sealed class PUHB { internal static void A(GridColumn column, string header) { column.Header = header; } }
    // The column width: VUHB makes the width value from a number, UUHB sets it.
    internal sealed class VUHB { internal static double A(double width) { return width; } }
    internal sealed class UUHB { internal static void A(GridColumn column, double width) { column.Width = width; } }
    internal sealed class YUHB { internal static void A(GridColumn column, double width) { column.MinWidth = width; } }
    internal sealed class XUHB { internal static void A(GridColumn column, DefaultBoolean allow) { column.AllowEditing = allow; } }
    internal sealed class OUHB { internal static void A(GridColumn column, bool allow) { column.AllowMoving = allow ? DefaultBoolean.True : DefaultBoolean.False; } }
    internal sealed class UGIB { internal static TextEditSettings A() { return new TextEditSettings(); } }
    internal sealed class WGIB { internal static void A(TextEditSettings settings, string format) { settings.DisplayFormat = format; } }
    internal sealed class SGIB { internal static void A(GridColumn column, BaseEditSettings settings) { column.EditSettings = settings; } }
    internal sealed class QUHB { internal static void A(GridColumn column, Style style) { column.CellStyle = style; } }
    internal sealed class JSHB { internal static object B(FrameworkElement element, object key) { return element.TryFindResource(key); } }
    internal sealed class JZGB { internal static string A(FrameworkElement element) { return element.Name; } }
    internal sealed class UFGB { internal static bool A(string first, string second) { return first == second; } }
    internal sealed class TUHB { internal static IEnumerator<GridColumn> A(GridColumnCollection columns) { return columns.GetEnumerator(); } }
    internal sealed class SUHB { internal static GridColumn A(IEnumerator<GridColumn> columns) { return columns.Current; } }
    internal sealed class HKGB { internal static bool A(IEnumerator<GridColumn> columns) { return columns.MoveNext(); } }
    internal sealed class GKGB { internal static void A(IEnumerator<GridColumn> columns) { columns.Dispose(); } }
    internal sealed class IFGB { internal static string A(string first, string second, string third) { return string.Concat(first, second, third); } }
    internal sealed class KFGB { internal static string A(Exception ex) { return ex.Message; } }
    internal sealed class JFGB { internal static string A(Exception ex) { return ex.StackTrace; } }

    // The obfuscated call proxies of FNOReportWindow's timer step (LinkTimer), pop-up and bulk order events (OnPopUp_ExistingOrder,
    // On_ProcessAllOrder), client box (SetCustomerComboBox) and total summaries; CashReportWindow.InitUI is the readable form of its client box.
    internal sealed class YEIB { internal static TimeSpan A(double seconds) { return TimeSpan.FromSeconds(seconds); } }
    internal sealed class XEIB { internal static TimeSpan A(ref TimeSpan interval, TimeSpan step) { return interval.Add(step); } }
    internal sealed class AFIB { internal static string A(PropertyChangedEventArgs e) { return e.PropertyName; } }
    internal sealed class ZFGB { internal static bool A(string first, string second) { return UFGB.A(first, second); } }
    internal sealed class RWHB { internal static void A(Action<IOrder, OrderInvoke> handler, IOrder order, OrderInvoke invoke) { handler(order, invoke); } }
    internal sealed class EHHB { internal static void A(Action<List<IOrder>, OrderType, OrderInvoke> handler, List<IOrder> orders, OrderType type, OrderInvoke invoke) { handler(orders, type, invoke); } }
    internal sealed class AYHB { internal static void A(ItemsControl box, System.Collections.IEnumerable items) { box.ItemsSource = items; } }
    internal sealed class ZXHB { internal static void A(XComboBox box, string title) { box.Title = title; } }
    internal sealed class YXHB { internal static void A(XComboBox box, string title) { box.TextBoxTitle = title; } }
    internal sealed class VXHB { internal static AdminUserInfo A() { return XCoreReportWindow.SelectedRow; } }
    internal sealed class WXHB { internal static void A(AdminUserInfo row) { XCoreReportWindow.SelectedRow = row; } }
    internal sealed class XXHB { internal static AdminUserInfo A(IList<AdminUserInfo> clients, int index) { return clients[index]; } }
    internal sealed class UXHB { internal static AdminUserInfo A(AdminUserInfo row) { return Utils.GetAdminUserInfo(row); } }
    internal sealed class TXHB { internal static void A(Selector box, object item) { box.SelectedItem = item; } }
    internal sealed class EZGB { internal static DataViewBase A(GridControl grid) { return grid.View; } }
    internal sealed class RTHB { internal static void A(DataViewBase view, bool show) { view.ShowTotalSummary = show; } }
    internal sealed class FYHB { internal static GridSummaryItemCollection A(GridControl grid) { return grid.TotalSummary; } }
    internal sealed class EYHB { internal static void A(GridSummaryItemCollection summary) { summary.Clear(); } }
    internal sealed class DFIB { internal static GridSummaryItem A(GridSummaryItemCollection summary, SummaryItemType type, string fieldName) { return summary.Add(type, fieldName); } }
    internal sealed class CFIB { internal static void A(GridSummaryItem item, string format) { item.DisplayFormat = format; } }
    // "clear previous total summary in case of group-setting changes": the group summaries.
    internal sealed class EFIB { internal static void A(GridControl grid) { grid.GroupSummary.Clear(); } }
    // "Refresh and display Grand Total".
    internal sealed class BFIB { internal static void A(GridControl grid) { grid.RefreshData(); } }
    internal sealed class MTHB { internal static void A(GridControl grid, object items) { grid.ItemsSource = items; } }
    internal sealed class VVHB { internal static int A(GridControl grid) { return grid.VisibleRowCount; } }
    internal sealed class GXHB { internal static object A(GridControl grid, int rowHandle, string fieldName) { return grid.GetCellValue(rowHandle, fieldName); } }

    // CashReportWindowRep's proxy for the order report utility whose report tables it reads (oNCOrder.dtOrderReport):
    // the built RequestUtilityNew's one instance.
    internal sealed class YRX { internal static Pelralix.TradeTiger.ReportServices.RequestUtilityNew A() { return Pelralix.TradeTiger.ReportServices.RequestUtilityNew.ObjRequestUtilityNew; } }
}
