/*
 * Sets the captions, left-to-right order and visibility of FNO report grid columns, looking each
 * column up by its data field name. Two methods work directly on the GCFNOGS grid field: one for
 * the instrument columns and one for the trade columns. The third works on whichever grid it is
 * passed and checks that each column exists before touching it. In every method the flag s, when
 * true, skips the ordering and visibility steps, except that the trade method still sets
 * visibility, so an arrangement already in place is kept. Each method catches every exception and
 * logs it, so nothing is thrown back to the caller.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.Utils;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindow.xaml
    /// </summary>
    /// 
    public partial class FNOReportWindow : UserControl
    {

        #region Put Methods in Generic way to overcome the Dev grid soft

        /// <summary>
        /// Always changes GCFNOGS, whatever grid is passed in. Captions and the lock on the
        /// instrument column are applied on every call; ordering and visibility only when s is
        /// false.
        /// </summary>
        private void Column_Visible(GridControl e, bool s = false)
        {
            try
            {
                // An empty column collection means the columns have not been generated yet, so the
                // method does nothing rather than fail on the lookups below.
                if (GCFNOGS.Columns.Count > 0)
                {
                    // None of these lookups is null-checked. If a field is missing, the statement
                    // that uses it throws, and the columns after it keep their previous settings
                    // until the catch logs the error.
                    GCFNOGS.Columns["symbol"].Header = "Symbol";
                    GCFNOGS.Columns["instrument_name"].Header = "Instrument";
                    GCFNOGS.Columns["strike_price"].Header = "Strike Price";
                    GCFNOGS.Columns["option_type"].Header = "Option Type";
                    GCFNOGS.Columns["expiry_date"].Header = "Expiry Date";
                    // Instrument is pinned as the leftmost column below, and this stops the user
                    // dragging it elsewhere.
                    GCFNOGS.Columns["instrument_name"].AllowMoving = DefaultBoolean.False;
                    if (!s)
                    {
                        // The indices are assigned in ascending order, so each column lands just
                        // right of the one before. For example, Instrument goes to 0, then Symbol
                        // to 1, and so on through Expiry Date at 4.
                        GCFNOGS.Columns["instrument_name"].VisibleIndex = 0;
                        GCFNOGS.Columns["symbol"].VisibleIndex = 1;
                        GCFNOGS.Columns["strike_price"].VisibleIndex = 2;
                        GCFNOGS.Columns["option_type"].VisibleIndex = 3;
                        GCFNOGS.Columns["expiry_date"].VisibleIndex = 4;

                        GCFNOGS.Columns["instrument_name"].Visible = true;
                        GCFNOGS.Columns["symbol"].Visible = true;
                        GCFNOGS.Columns["strike_price"].Visible = true;
                        GCFNOGS.Columns["option_type"].Visible = true;
                        GCFNOGS.Columns["expiry_date"].Visible = true;
                        // The status message column is hidden only on this path. When s is true
                        // its visibility is left as it was.
                        GCFNOGS.Columns["status_message"].Visible = false;
                    }
                }

            }
            catch (Exception ex)
            {
                // All three methods log under this same location tag, so a log entry does not say
                // which of them failed.
                ErrorLogger.W(GeneralEvents.Reference, "fnoOrderReport.Column_Visible", ex.Message + "\n\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Also always works on GCFNOGS rather than the grid passed in. Unlike Column_Visible, only
        /// the ordering depends on s; visibility and captions are applied on every call.
        /// </summary>
        private void tradeWindow_Column_Visible(GridControl e, bool s = false)
        {
            try
            {
                if (GCFNOGS.Columns.Count > 0)
                {
                    if (!s)
                    {
                        // Places the seven trade columns at positions 0 through 6, in the order
                        // Order Id, Exchange, Trade Qty, Trade Price, Buy/Sell, Trade Id and Trade
                        // Time.
                        GCFNOGS.Columns["order_id"].VisibleIndex = 0;
                        GCFNOGS.Columns["exchange"].VisibleIndex = 1;
                        GCFNOGS.Columns["trade_quantity"].VisibleIndex = 2;
                        GCFNOGS.Columns["trade_price"].VisibleIndex = 3;
                        GCFNOGS.Columns["buy_sell"].VisibleIndex = 4;
                        GCFNOGS.Columns["trade_id"].VisibleIndex = 5;
                        GCFNOGS.Columns["trade_date_time"].VisibleIndex = 6;
                    }
                    // Status message is hidden here even when s is true, which differs from
                    // Column_Visible.
                    GCFNOGS.Columns["status_message"].Visible = false;
                    GCFNOGS.Columns["order_id"].Visible = true;
                    GCFNOGS.Columns["exchange"].Visible = true;
                    GCFNOGS.Columns["trade_quantity"].Visible = true;
                    GCFNOGS.Columns["trade_price"].Visible = true;
                    GCFNOGS.Columns["buy_sell"].Visible = true;
                    GCFNOGS.Columns["trade_id"].Visible = true;
                    GCFNOGS.Columns["trade_date_time"].Visible = true;
                    // Captions are set after visibility, so a missing column found earlier stops
                    // the method before any caption is applied.
                    GCFNOGS.Columns["order_id"].Header = "Order Id";
                    GCFNOGS.Columns["exchange"].Header = "Exchange";
                    GCFNOGS.Columns["trade_quantity"].Header = "Trade Qty";
                    GCFNOGS.Columns["trade_price"].Header = "Trade Price";
                    GCFNOGS.Columns["buy_sell"].Header = "Buy/Sell";
                    GCFNOGS.Columns["trade_id"].Header = "Trade Id";
                    GCFNOGS.Columns["trade_date_time"].Header = "Trade Time";
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.W(GeneralEvents.Reference, "fnoOrderReport.Column_Visible", ex.Message + "\n\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// This is the only method that uses the grid passed in. Each column is null-checked, so a
        /// grid that lacks some of these fields is still handled without an exception. It sets
        /// captions and visibility but never changes column order.
        /// </summary>
        private void Column_Visible1(GridControl e, bool s = false)
        {
            try
            {
                if (e.Columns.Count > 0)
                {
                    if (e.Columns["segment"] != null)
                    {
                        // The segment and series captions stay in lower case, exactly as these
                        // literals give them.
                        e.Columns["segment"].Header = "segment";
                    }
                    if (e.Columns["instrument_name"] != null)
                    {
                        e.Columns["instrument_name"].Header = "Instrument";
                    }
                    if (e.Columns["symbol"] != null)
                    {
                        e.Columns["symbol"].Header = "Symbol";
                    }
                    if (e.Columns["strike_price"] != null)
                    {
                        e.Columns["strike_price"].Header = "Strike Price";
                    }
                    if (e.Columns["option_type"] != null)
                    {
                        e.Columns["option_type"].Header = "Option Type";
                    }
                    if (e.Columns["expiry_date"] != null)
                    {
                        e.Columns["expiry_date"].Header = "Expiry Date";
                    }
                    if (e.Columns["series"] != null)
                    {
                        e.Columns["series"].Header = "series";
                    }
                    if (e.Columns["lot_size"] != null)
                    {
                        e.Columns["lot_size"].Header = "Lot Size";
                    }
                    // When s is false the eight descriptive columns are shown and the scrip code
                    // column is hidden. When s is true, visibility is left entirely to the grid's
                    // current state.
                    if (!s)
                    {
                        if (e.Columns["segment"] != null)
                        {
                            e.Columns["segment"].Visible = true;
                        }
                        if (e.Columns["instrument_name"] != null)
                        {
                            e.Columns["instrument_name"].Visible = true;
                        }
                        if (e.Columns["symbol"] != null)
                        {
                            e.Columns["symbol"].Visible = true;
                        }
                        if (e.Columns["strike_price"] != null)
                        {
                            e.Columns["strike_price"].Visible = true;
                        }
                        if (e.Columns["option_type"] != null)
                        {
                            e.Columns["option_type"].Visible = true;
                        }
                        if (e.Columns["expiry_date"] != null)
                        {
                            e.Columns["expiry_date"].Visible = true;
                        }
                        if (e.Columns["series"] != null)
                        {
                            e.Columns["series"].Visible = true;
                        }
                        if (e.Columns["lot_size"] != null)
                        {
                            e.Columns["lot_size"].Visible = true;
                        }
                        if (e.Columns["scrip_code"] != null)
                        {
                            e.Columns["scrip_code"].Visible = false;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Shares the same log tag as the other two methods.
                ErrorLogger.W(GeneralEvents.Reference, "fnoOrderReport.Column_Visible", ex.Message + "\n\n" + ex.StackTrace);
            }
        }

        #endregion

    }
}
