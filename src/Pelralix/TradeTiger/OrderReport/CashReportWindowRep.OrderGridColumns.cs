/*
 * Arranges the column order and header captions of DevExpress order grids, and hides order-report
 * rows when a bar-menu item is clicked. Two static helpers each take a GridControl and write fixed
 * VisibleIndex values and upper-case headers by field name. The ColumnsPopulated handler passes
 * its sender to the shorter, fourteen-column layout. The menu handler works on the order report
 * DataTable reached through RequestUtilityNew, flipping the Visibility value stored in each
 * matching row. The layout helpers send failures to the global error event, while the menu handler
 * writes them to the log.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using System.Windows.Forms.Integration;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep
    {
        #region function -gridcash_ColumnsPopulated
        /// <summary>
        /// Places fourteen columns in positions 0 to 13 and gives thirteen of them captions;
        /// PriceFilled keeps whatever header the grid already had. All lookups share one try block,
        /// so the first column that cannot be found or set stops every later assignment. That
        /// leaves the grid partly arranged, and the exception is reported with a null sender.
        /// </summary>
        private static void EstTDColums(GridControl a_grducashcontrol)
        {
            try
            {
                a_grducashcontrol.Columns["Segment"].VisibleIndex = 0;
                a_grducashcontrol.Columns["GreekSymbol"].VisibleIndex = 1;
                a_grducashcontrol.Columns["OrderID"].VisibleIndex = 2;
                a_grducashcontrol.Columns["StatusID"].VisibleIndex = 3;
                a_grducashcontrol.Columns["BuySell"].VisibleIndex = 4;
                a_grducashcontrol.Columns["OrderType"].VisibleIndex = 5;
                a_grducashcontrol.Columns["BuySellType"].VisibleIndex = 6;
                a_grducashcontrol.Columns["Price"].VisibleIndex = 7;
                a_grducashcontrol.Columns["Qty"].VisibleIndex = 8;
                a_grducashcontrol.Columns["TradeQty"].VisibleIndex = 9;
                a_grducashcontrol.Columns["PendingQty"].VisibleIndex = 10;
                a_grducashcontrol.Columns["ExchangeID"].VisibleIndex = 11;
                a_grducashcontrol.Columns["PriceFilled"].VisibleIndex = 12;
                a_grducashcontrol.Columns["IsWatchOrStrategy"].VisibleIndex = 13;

                a_grducashcontrol.Columns["GreekSymbol"].Header = "SYMBOL";
                a_grducashcontrol.Columns["Segment"].Header = "SEGMENT";
                a_grducashcontrol.Columns["OrderID"].Header = "ORDER ID";
                a_grducashcontrol.Columns["StatusID"].Header = "STATUS";
                a_grducashcontrol.Columns["BuySell"].Header = "BUY/SELL";
                a_grducashcontrol.Columns["OrderType"].Header = "ORDER TYPE";
                a_grducashcontrol.Columns["BuySellType"].Header = "BUY/SELL TYPE";
                a_grducashcontrol.Columns["Price"].Header = "PRICE";
                a_grducashcontrol.Columns["Qty"].Header = "QTY";
                a_grducashcontrol.Columns["TradeQty"].Header = "TRADE QTY";
                a_grducashcontrol.Columns["PendingQty"].Header = "PENDING QTY";
                a_grducashcontrol.Columns["ExchangeID"].Header = "EXCHANGE ID";
                a_grducashcontrol.Columns["IsWatchOrStrategy"].Header = "WATCH/STRATEGY";
            }
            catch(Exception exc)
            {
                GeneralEvents.Reference.Fire_Error_Event(null, exc);
            }
        }
        #endregion

        #region function -grdOrderHistory_ColumnsPopulated
        /// <summary>
        /// Follows the same pattern as EstTDColums but uses nineteen columns in positions 0 to 18,
        /// with a header for each. Positions 0 to 11 match the shorter layout. AvgPrice then takes
        /// position 12, where that layout puts PriceFilled, followed by the date and time fields,
        /// IsWatchOrStrategy at 17 and UserID at 18.
        /// </summary>
        private static void EstTDColumsHistory(GridControl a_grducashcontrol)
        {
            try
            {
                a_grducashcontrol.Columns["Segment"].VisibleIndex = 0;
                a_grducashcontrol.Columns["GreekSymbol"].VisibleIndex = 1;
                a_grducashcontrol.Columns["OrderID"].VisibleIndex = 2;
                a_grducashcontrol.Columns["StatusID"].VisibleIndex = 3;
                a_grducashcontrol.Columns["BuySell"].VisibleIndex = 4;
                a_grducashcontrol.Columns["OrderType"].VisibleIndex = 5;
                a_grducashcontrol.Columns["BuySellType"].VisibleIndex = 6;
                a_grducashcontrol.Columns["Price"].VisibleIndex = 7;
                a_grducashcontrol.Columns["Qty"].VisibleIndex = 8;
                a_grducashcontrol.Columns["TradeQty"].VisibleIndex = 9;
                a_grducashcontrol.Columns["PendingQty"].VisibleIndex = 10;
                a_grducashcontrol.Columns["ExchangeID"].VisibleIndex = 11;
                a_grducashcontrol.Columns["AvgPrice"].VisibleIndex = 12;
                a_grducashcontrol.Columns["OrderDateDispaly"].VisibleIndex = 13;
                a_grducashcontrol.Columns["OrderTime"].VisibleIndex = 14;
                a_grducashcontrol.Columns["TimeStamp"].VisibleIndex = 15;
                a_grducashcontrol.Columns["ModifiedDate"].VisibleIndex = 16;
                a_grducashcontrol.Columns["IsWatchOrStrategy"].VisibleIndex = 17;
                a_grducashcontrol.Columns["UserID"].VisibleIndex = 18;

                a_grducashcontrol.Columns["OrderTime"].Header = "ORDER TIME";
                a_grducashcontrol.Columns["Segment"].Header = "SEGMENT";
                a_grducashcontrol.Columns["AvgPrice"].Header = "AVG PRICE";
                a_grducashcontrol.Columns["GreekSymbol"].Header = "SYMBOL";
                a_grducashcontrol.Columns["OrderDateDispaly"].Header = "ORDER DATE";
                a_grducashcontrol.Columns["ExchangeID"].Header = "EXCHANGE ID";
                a_grducashcontrol.Columns["ModifiedDate"].Header = "MODIFIED DATE";
                a_grducashcontrol.Columns["OrderID"].Header = "ORDER ID";
                a_grducashcontrol.Columns["TimeStamp"].Header = "TIME STAMP";
                a_grducashcontrol.Columns["StatusID"].Header = "STATUS";
                a_grducashcontrol.Columns["BuySell"].Header = "BUY/SELL";
                a_grducashcontrol.Columns["OrderType"].Header = "ORDER TYPE";
                a_grducashcontrol.Columns["Qty"].Header = "QTY";
                a_grducashcontrol.Columns["BuySellType"].Header = "BUY/SELL TYPE";
                a_grducashcontrol.Columns["TradeQty"].Header = "TRADE QTY";
                a_grducashcontrol.Columns["Price"].Header = "PRICE";
                a_grducashcontrol.Columns["IsWatchOrStrategy"].Header = "WATCH/STRATEGY";
                a_grducashcontrol.Columns["UserID"].Header = "USER ID";
                a_grducashcontrol.Columns["PendingQty"].Header = "PENDING QTY";
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fire_Error_Event(null, exc);
            }
        }
        #endregion

        #region function - grdOrderHistory_ColumnsPopulated
        private void grdOrderHistory_ColumnsPopulated(object sender, RoutedEventArgs e)
        {

            // The as cast gives null when the sender is not a GridControl. The helper's first
            // column lookup then throws inside its try block, so the failure is reported rather
            // than escaping the event.
            EstTDColums(sender as GridControl);
        }
        #endregion

        #region function -mnuDeselectBkt_ItemClick

        private void mnuDeselectBkt_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Select returns an array of rows whose Visibility matches Visible, so changing a
                // row's value inside the loop does not disturb the iteration.
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("Visibility='Visible'"))
                {
                    // Each row has its own try block, so a row whose value cannot be cast to
                    // Visibility is logged and skipped while the remaining rows are still
                    // processed.
                    try
                    {
                        // Because the filter already picked visible rows, this branch is the one
                        // normally taken, so a click collapses every matched row. The else branch
                        // runs only if the stored value is not Visible despite matching the
                        // filter.
                        if ((Visibility)dr["Visibility"] == System.Windows.Visibility.Visible)
                        {
                            dr["Visibility"] = System.Windows.Visibility.Collapsed;
                        }
                        else
                        {
                            dr["Visibility"] = System.Windows.Visibility.Visible;
                        }
                    }
                    catch (Exception exc)
                    {
                        LogWriter.WriteLog(this, "CashReportWindowRep - mnuDeselectBkt_ItemClick - " + Convert.ToString(exc));
                    }
                }
            }
            catch (Exception exc)
            {
                // Catches failures outside the per-row handling, such as the Select call throwing
                // on the filter or the column.
                LogWriter.WriteLog(this, "Operation - CashReportWindowRep : mnuDeselectBkt_ItemClick - " + Convert.ToString(exc));
            }
        }
        #endregion
    }
}
