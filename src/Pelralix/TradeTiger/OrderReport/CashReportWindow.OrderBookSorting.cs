using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// Scroll Event for All the Detail grids in Dashboard in Order Book Report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvOthers_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                // A repaint raises further ScrollChanged events. After a repaint the counter is
                // set to 2, so the next two calls only count down and return, which stops repaints
                // from triggering each other. Example: repaint sets 2, then call one gives 1, call
                // two gives 0, and call three is handled again.
                if (nl > 0)
                {
                    --nl;
                    return;
                }

                var scrollview = sender as TableView; if (scrollview == null) return;
                var grdContrl = scrollview.DataControl as GridControl; if (grdContrl == null) return;

                // Enum.Parse throws when the grid's name is not a member of OrderReportGrids. The
                // catch block logs it and resets the skip counter, so a bad name never leaves
                // later scroll events swallowed.
                switch (((OrderReportGrids)Enum.Parse(typeof(OrderReportGrids), grdContrl.Name)))
                {
                    case OrderReportGrids.Executed:
                        GridRePaint(grdPending); //DashbBoard Grid
                        nl = 2;
                        break;
                    case OrderReportGrids.ChildOrderExecuted:
                        GridRePaint(grdExecuted); // Child Order Grid
                        nl = 2;
                        break;
                    case OrderReportGrids.ChildOrderPending:
                        GridRePaint(grdOthers); // Child Order Pending Grid
                        nl = 2;
                        break;

                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
                // Reset so that a failed repaint does not leave a pending skip count that would
                // swallow the next real scroll.
                nl = 0;
            }
        }
        private void gvPending_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType == GridMenuType.GroupPanel)
                {
                    // A right-click on the group panel is passed on to the shared column-header
                    // menu handling for the main grid.
                    Global.EventHandlerInReportsWindow.InvokeHandlingForColumnHeaderMenuEvent(this, this.grdPending, null);
                }
                else if (e.MenuType == GridMenuType.Column)
                {
                    for (int i = 0; i < e.Items.Count; ++i)
                    {
                        // Grouping entries are hidden from the column menu, so these grids are
                        // never grouped from the header.
                        if (e.Items[i].Name == "Group By This Column")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        if (e.Items[i].Name == "Show Group By Box")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        if (e.Items[i].Name == "Clear Grouping")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        if (e.Items[i].Name == "")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        if (e.Items[i].Name == "")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        if (e.Items[i].Name == "")
                        {
                            e.Items[i].IsVisible = false;
                        }
                        // Clear Sorting is hooked only when it is visible. It resets the report's
                        // default sort instead of leaving the grid unsorted.
                        if (e.Items[i].Name == "Clear Sorting")
                        {
                            if (e.Items[i].IsVisible)
                            {
                                e.Items[i].ItemClick += new ItemClickEventHandler(ClearSorting_ItemClick);
                            }
                        }
                        // The fund and bank account logs also hide the auto-filter row entry.
                        if (ReportName == ReportsName.FundOrderLog || ReportName == ReportsName.BankAccountLog)
                        {
                            if (e.Items[i].Name == "AutoFilter Row")
                            {
                                e.Items[i].IsVisible = false;
                            }
                        }
                    }
                }
                else if (ReportName == ReportsName.AllOrdersLog)
                {
                    if (e.MenuType == GridMenuType.TotalSummary)
                    {
                        // The total-summary menu for the order date column of the All Orders Log
                        // is suppressed by marking the event handled.
                        if (e.MenuInfo.Column.FieldName == "OrderDateTime")
                        {
                            e.Handled = true;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }
        private void ClearSorting_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The default sort is applied first, then SingleExecutionDoOnce is called.
                SetReportOrderBookColumnSorting();
                SingleExecutionDoOnce();
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }
        private void SetReportOrderBookColumnSorting()
        {
            try
            {
                // mv is cleared before the default sort is applied. The sort-change handler then
                // takes its default path, where a Time sort on the main grid turns into a
                // Status-descending sort on the child-executed grid.
                mv = false;
                switch (ReportName)
                {
                    case ReportsName.OrderBook:
                        this.grdPending.ClearSorting();
                        // The Order Book defaults to newest first. The other reports default to
                        // oldest first on their date or time column.
                        if (this.grdPending.Columns["Time"] != null) this.grdPending.Columns["Time"].SortOrder = ColumnSortOrder.Descending;
                        break;
                    case ReportsName.AllOrdersLog:
                        this.gridOtherReports.ClearSorting();
                        if (this.gridOtherReports.Columns["OrderDateTime"] != null) this.gridOtherReports.Columns["OrderDateTime"].SortOrder = ColumnSortOrder.Ascending;
                        break;
                    case ReportsName.PendingOrders:
                        this.gridOtherReports.ClearSorting();
                        if (this.gridOtherReports.Columns["Time"] != null) this.gridOtherReports.Columns["Time"].SortOrder = ColumnSortOrder.Ascending;
                        break;
                    case ReportsName.FundOrderLog:
                    case ReportsName.BankAccountLog:
                        this.gridEMFDetails.ClearSorting();
                        if (this.gridEMFDetails.Columns["OrderDateTime"] != null) this.gridEMFDetails.Columns["OrderDateTime"].SortOrder = ColumnSortOrder.Ascending;
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }
    }
}
