/*
 * Sets up the columns of a DevExpress order grid for the cash order report, using the grid's
 * entity schema name and a filter flag. Without the flag, the method fixes the column order for
 * known schemas, chooses which columns show, and sets their widths. In both modes it then applies
 * header captions, makes changes specific to the filled-order schema, and hides helper columns
 * from both the grid and its column chooser. Later assignments deliberately override earlier ones,
 * so the order of the blocks decides the final state. Any failure along the way is logged, not
 * thrown.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows.Controls;


namespace Pelralix.TradeTiger.OrderReport
{

    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// With IsFilter false, the whole layout is applied: order, visibility, widths, headers and
        /// hidden columns. With IsFilter true, order, visibility and widths are left as they are,
        /// and only headers, the filled-order adjustments and the hidden helper columns are
        /// applied. The method returns nothing, and the caller cannot tell whether it finished or
        /// stopped partway.
        /// </summary>
        private void HideUnwantedColumn(GridControl gridControl, bool IsFilter = false)
        {
            try
            {

                // A grid with no columns yet has nothing to configure, so the method does nothing.
                if (gridControl.Columns.Count > 0)
                {
                    // The terminal column acts as a marker for whether this grid carries the
                    // expected order columns. If it is absent, the method leaves the grid
                    // untouched instead of failing on the first unchecked lookup further down.
                    if (gridControl.Columns[Constants.TERMINAL_ID] == null)
                    {
                        return;
                    }

                    // Column order, visibility and widths are applied only on a full layout pass.
                    // When IsFilter is true, these steps are skipped, so the user's current
                    // arrangement survives.
                    if (!IsFilter)
                    {
                        // The intraday, NIT and NIT dealer schemas share one order, with 29
                        // columns in slots 0 to 28. A grid whose schema matches none of the listed
                        // schemas skips reordering but still gets the visibility and width
                        // settings below.
                        if (gridControl.EntitySchemaName == Constants.INTRADAY_CASH_ORDER_ENTITY || gridControl.EntitySchemaName == Constants.NIT_CASH_ORDER_ENTITY
                            || gridControl.EntitySchemaName == Constants.NIT_DEALER_CASH_ORDER_ENTITY)
                        {

                            gridControl.Columns[Constants.TERMINAL_ID].VisibleIndex = 0;
                            gridControl.Columns[Constants.AUCTION_ID].VisibleIndex = 1;
                            gridControl.Columns[Constants.ORDER_DATE].VisibleIndex = 2;
                            gridControl.Columns[Constants.ORDER_TIME].VisibleIndex = 3;
                            gridControl.Columns[Constants.CONTRACT_DATE_TIME].VisibleIndex = 4;
                            gridControl.Columns[Constants.BUY_OR_SELL].VisibleIndex = 5;
                            gridControl.Columns[Constants.ORDER_NO].VisibleIndex = 6;
                            gridControl.Columns[Constants.STOCK_CODE].VisibleIndex = 7;
                            gridControl.Columns[Constants.TRADE_QUANTITY].VisibleIndex = 8;
                            gridControl.Columns[Constants.PENDING_QUANTITY].VisibleIndex = 9;
                            gridControl.Columns[Constants.TRADED_VALUE].VisibleIndex = 10;
                            gridControl.Columns[Constants.ORDER_STATUS].VisibleIndex = 11;
                            gridControl.Columns[Constants.ORDER_TYPE].VisibleIndex = 12;
                            gridControl.Columns[Constants.LIMIT_PRICE].VisibleIndex = 13;
                            gridControl.Columns[Constants.TRIGGER_PRICE].VisibleIndex = 14;
                            gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].VisibleIndex = 15;
                            gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].VisibleIndex = 16;
                            gridControl.Columns[Constants.ORIGINAL_PRICE].VisibleIndex = 17;
                            gridControl.Columns[Constants.PRODUCT].VisibleIndex = 18;
                            gridControl.Columns[Constants.SETTLEMENT_NUMBER].VisibleIndex = 19;
                            gridControl.Columns[Constants.CANCELLED_QUANTITY].VisibleIndex = 20;
                            gridControl.Columns[Constants.REQUEST_NUMBER].VisibleIndex = 21;
                            gridControl.Columns[Constants.REJECT_REASON].VisibleIndex = 22;
                            gridControl.Columns[Constants.TRAILING_TYPE].VisibleIndex = 23;
                            gridControl.Columns[Constants.TRAILING_VALUE].VisibleIndex = 24;
                            gridControl.Columns[Constants.ORDER_EXPIRY_DATE].VisibleIndex = 25;
                            gridControl.Columns[Constants.ORDER_EXPIRY_TIME].VisibleIndex = 26;
                            gridControl.Columns[Constants.ORDER_SEGMENT].VisibleIndex = 27;
                            gridControl.Columns[Constants.DIRECT_SOURCE].VisibleIndex = 28;


                        }
                        else if (gridControl.EntitySchemaName == Constants.CASH_FILLED_ORDER_ENTITY)
                        {

                            // The filled-order schema uses the same slots except that order status
                            // moves up from slot 11 to slot 7. As a result, stock code, trade
                            // quantity, pending quantity and traded value each shift one place
                            // right (7→8, 8→9, 9→10, 10→11), and slots 12 to 28 match the other
                            // layout.
                            gridControl.Columns[Constants.TERMINAL_ID].VisibleIndex = 0;
                            gridControl.Columns[Constants.AUCTION_ID].VisibleIndex = 1;
                            gridControl.Columns[Constants.ORDER_DATE].VisibleIndex = 2;
                            gridControl.Columns[Constants.ORDER_TIME].VisibleIndex = 3;
                            gridControl.Columns[Constants.CONTRACT_DATE_TIME].VisibleIndex = 4;
                            gridControl.Columns[Constants.BUY_OR_SELL].VisibleIndex = 5;
                            gridControl.Columns[Constants.ORDER_NO].VisibleIndex = 6;
                            gridControl.Columns[Constants.ORDER_STATUS].VisibleIndex = 7;
                            gridControl.Columns[Constants.STOCK_CODE].VisibleIndex = 8;
                            gridControl.Columns[Constants.TRADE_QUANTITY].VisibleIndex = 9;
                            gridControl.Columns[Constants.PENDING_QUANTITY].VisibleIndex = 10;
                            gridControl.Columns[Constants.TRADED_VALUE].VisibleIndex = 11;
                            gridControl.Columns[Constants.ORDER_TYPE].VisibleIndex = 12;
                            gridControl.Columns[Constants.LIMIT_PRICE].VisibleIndex = 13;
                            gridControl.Columns[Constants.TRIGGER_PRICE].VisibleIndex = 14;
                            gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].VisibleIndex = 15;
                            gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].VisibleIndex = 16;
                            gridControl.Columns[Constants.ORIGINAL_PRICE].VisibleIndex = 17;
                            gridControl.Columns[Constants.PRODUCT].VisibleIndex = 18;
                            gridControl.Columns[Constants.SETTLEMENT_NUMBER].VisibleIndex = 19;
                            gridControl.Columns[Constants.CANCELLED_QUANTITY].VisibleIndex = 20;
                            gridControl.Columns[Constants.REQUEST_NUMBER].VisibleIndex = 21;
                            gridControl.Columns[Constants.REJECT_REASON].VisibleIndex = 22;
                            gridControl.Columns[Constants.TRAILING_TYPE].VisibleIndex = 23;
                            gridControl.Columns[Constants.TRAILING_VALUE].VisibleIndex = 24;
                            gridControl.Columns[Constants.ORDER_EXPIRY_DATE].VisibleIndex = 25;
                            gridControl.Columns[Constants.ORDER_EXPIRY_TIME].VisibleIndex = 26;
                            gridControl.Columns[Constants.ORDER_SEGMENT].VisibleIndex = 27;
                            gridControl.Columns[Constants.DIRECT_SOURCE].VisibleIndex = 28;
                        }

                        // The same 29 columns are made visible for every schema on a full pass.
                        // For the filled-order schema, two of them are hidden again further down,
                        // because that later block runs after this one.
                        gridControl.Columns[Constants.TERMINAL_ID].Visible = true;
                        gridControl.Columns[Constants.AUCTION_ID].Visible = true;
                        gridControl.Columns[Constants.ORDER_DATE].Visible = true;
                        gridControl.Columns[Constants.ORDER_TIME].Visible = true;
                        gridControl.Columns[Constants.CONTRACT_DATE_TIME].Visible = true;
                        gridControl.Columns[Constants.BUY_OR_SELL].Visible = true;
                        gridControl.Columns[Constants.ORDER_NO].Visible = true;
                        gridControl.Columns[Constants.ORDER_STATUS].Visible = true;
                        gridControl.Columns[Constants.STOCK_CODE].Visible = true;
                        gridControl.Columns[Constants.TRADE_QUANTITY].Visible = true;
                        gridControl.Columns[Constants.PENDING_QUANTITY].Visible = true;
                        gridControl.Columns[Constants.TRADED_VALUE].Visible = true;
                        gridControl.Columns[Constants.ORDER_TYPE].Visible = true;
                        gridControl.Columns[Constants.LIMIT_PRICE].Visible = true;
                        gridControl.Columns[Constants.TRIGGER_PRICE].Visible = true;
                        gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].Visible = true;
                        gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].Visible = true;
                        gridControl.Columns[Constants.ORIGINAL_PRICE].Visible = true;
                        gridControl.Columns[Constants.PRODUCT].Visible = true;
                        gridControl.Columns[Constants.SETTLEMENT_NUMBER].Visible = true;
                        gridControl.Columns[Constants.CANCELLED_QUANTITY].Visible = true;
                        gridControl.Columns[Constants.REQUEST_NUMBER].Visible = true;
                        gridControl.Columns[Constants.REJECT_REASON].Visible = true;
                        gridControl.Columns[Constants.TRAILING_TYPE].Visible = true;
                        gridControl.Columns[Constants.TRAILING_VALUE].Visible = true;
                        gridControl.Columns[Constants.ORDER_EXPIRY_DATE].Visible = true;
                        gridControl.Columns[Constants.ORDER_EXPIRY_TIME].Visible = true;
                        gridControl.Columns[Constants.ORDER_SEGMENT].Visible = true;
                        gridControl.Columns[Constants.DIRECT_SOURCE].Visible = true;
                        // Purpose and disclosed volume are hidden here. This method does not
                        // remove them from the column chooser, unlike the helper columns below, so
                        // the user can still bring them back.
                        gridControl.Columns[Constants.PURPOSE].Visible = false;
                        gridControl.Columns[Constants.DISCLOSED_VOLUME].Visible = false;

                        // These widths are applied only on a full pass. Purpose, disclosed volume
                        // and LTP get widths even though they are hidden, so they already have a
                        // size if shown later. The terminal width of 90 is replaced with 68 for
                        // the filled-order schema further down.
                        gridControl.Columns[Constants.TERMINAL_ID].Width = 90;
                        gridControl.Columns[Constants.PURPOSE].Width = 120;
                        gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].Width = 110;
                        gridControl.Columns[Constants.DISCLOSED_VOLUME].Width = 90;
                        gridControl.Columns[Constants.AUCTION_ID].Width = 140;
                        gridControl.Columns[Constants.ORDER_DATE].Width = 90;
                        gridControl.Columns[Constants.CONTRACT_DATE_TIME].Width = 90;
                        gridControl.Columns[Constants.BUY_OR_SELL].Width = 90;
                        gridControl.Columns[Constants.ORDER_NO].Width = 100;
                        gridControl.Columns[Constants.TRADE_QUANTITY].Width = 90;
                        gridControl.Columns[Constants.PENDING_QUANTITY].Width = 90;
                        gridControl.Columns[Constants.ORDER_TYPE].Width = 120;
                        gridControl.Columns[Constants.ORDER_STATUS].Width = 90;
                        gridControl.Columns[Constants.STOCK_CODE].Width = 120;
                        gridControl.Columns[Constants.TRADED_VALUE].Width = 120;
                        gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].Width = 140;
                        gridControl.Columns[Constants.LIMIT_PRICE].Width = 120;
                        gridControl.Columns[Constants.TRIGGER_PRICE].Width = 140;
                        gridControl.Columns[Constants.ORIGINAL_PRICE].Width = 90;
                        gridControl.Columns[Constants.ORDER_EXPIRY_TIME].Width = 90;
                        gridControl.Columns[Constants.ORDER_EXPIRY_DATE].Width = 90;
                        gridControl.Columns[Constants.ORDER_SEGMENT].Width = 120;
                        gridControl.Columns[Constants.REJECT_REASON].Width = 120;
                        gridControl.Columns[Constants.SETTLEMENT_NUMBER].Width = 150;
                        gridControl.Columns[Constants.CANCELLED_QUANTITY].Width = 140;
                        gridControl.Columns[Constants.LTP].Width = 90;
                        gridControl.Columns[Constants.PRODUCT].Width = 120;
                        gridControl.Columns[Constants.REQUEST_NUMBER].Width = 140;
                        gridControl.Columns[Constants.TRAILING_TYPE].Width = 100;
                        gridControl.Columns[Constants.TRAILING_VALUE].Width = 140;
                        gridControl.Columns[Constants.ORDER_TIME].Width = 100;
                        gridControl.Columns[Constants.DIRECT_SOURCE].Width = 160;
                    }

                    // Headers are set on every pass, including filter passes, so captions stay
                    // consistent however the grid was reached. The stop-loss trigger price and
                    // trade average price captions set here are overwritten by their header
                    // constants at the end of the method, so those later values are what the user
                    // sees.
                    gridControl.Columns[Constants.TERMINAL_ID].Header = Constants.TERMINAL_ID;
                    gridControl.Columns[Constants.PURPOSE].Header = Constants.PURPOSE_CAPTION;
                    gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].Header = Constants.STOP_LOSS_TRIGGER_PRICE_CAPTION;
                    gridControl.Columns[Constants.DISCLOSED_VOLUME].Header = Constants.DISCLOSED_VOLUME_CAPTION;
                    gridControl.Columns[Constants.AUCTION_ID].Header = Constants.AUCTION_ID_CAPTION;
                    gridControl.Columns[Constants.ORDER_DATE].Header = Constants.ORDER_DATE_CAPTION;
                    gridControl.Columns[Constants.CONTRACT_DATE_TIME].Header = Constants.CONTRACT_DATE_TIME_CAPTION;
                    gridControl.Columns[Constants.BUY_OR_SELL].Header = Constants.BUY_OR_SELL_CAPTION;
                    gridControl.Columns[Constants.ORDER_NO].Header = Constants.ORDER_NO_CAPTION;
                    gridControl.Columns[Constants.TRADE_QUANTITY].Header = Constants.TRADE_QUANTITY_CAPTION;
                    gridControl.Columns[Constants.PENDING_QUANTITY].Header = Constants.PENDING_QUANTITY_CAPTION;
                    gridControl.Columns[Constants.ORDER_TYPE].Header = Constants.ORDER_TYPE_CAPTION;
                    gridControl.Columns[Constants.ORDER_STATUS].Header = Constants.ORDER_STATUS_CAPTION;
                    gridControl.Columns[Constants.STOCK_CODE].Header = Constants.STOCK_CODE_CAPTION;
                    gridControl.Columns[Constants.TRADED_VALUE].Header = Constants.TRADED_VALUE_CAPTION;
                    gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].Header = Constants.TRADE_AVERAGE_PRICE_CAPTION;
                    gridControl.Columns[Constants.LIMIT_PRICE].Header = Constants.LIMIT_PRICE_CAPTION;
                    gridControl.Columns[Constants.TRIGGER_PRICE].Header = Constants.TRIGGER_PRICE_CAPTION;
                    gridControl.Columns[Constants.ORIGINAL_PRICE].Header = Constants.ORIGINAL_PRICE_CAPTION;
                    gridControl.Columns[Constants.ORDER_EXPIRY_TIME].Header = Constants.ORDER_EXPIRY_TIME;
                    gridControl.Columns[Constants.ORDER_EXPIRY_DATE].Header = Constants.ORDER_EXPIRY_DATE_CAPTION;
                    gridControl.Columns[Constants.ORDER_SEGMENT].Header = Constants.ORDER_SEGMENT_CAPTION;
                    gridControl.Columns[Constants.REJECT_REASON].Header = Constants.REJECT_REASON_CAPTION;
                    gridControl.Columns[Constants.SETTLEMENT_NUMBER].Header = Constants.SETTLEMENT_NUMBER_CAPTION;
                    gridControl.Columns[Constants.CANCELLED_QUANTITY].Header = Constants.CANCELLED_QUANTITY_CAPTION;
                    gridControl.Columns[Constants.LTP].Header = Constants.LTP_CAPTION;
                    gridControl.Columns[Constants.PRODUCT].Header = Constants.PRODUCT_CAPTION;
                    gridControl.Columns[Constants.REQUEST_NUMBER].Header = Constants.REQUEST_NUMBER_CAPTION;
                    gridControl.Columns[Constants.TRAILING_TYPE].Header = Constants.TRAILING_TYPE_CAPTION;
                    gridControl.Columns[Constants.TRAILING_VALUE].Header = Constants.TRAILING_VALUE_CAPTION;
                    gridControl.Columns[Constants.ORDER_TIME].Header = Constants.ORDER_TIME_CAPTION;

                    // This block runs after the visibility and width blocks, so its settings win
                    // for the filled-order schema. It also runs when IsFilter is true, which means
                    // the terminal width of 68 and the hidden columns are reapplied on filter
                    // passes too.
                    if (gridControl.EntitySchemaName == Constants.CASH_FILLED_ORDER_ENTITY)
                    {
                        // The value 68 replaces the 90 set in the full-pass width block. On a
                        // filter pass it is the only terminal width this method applies.
                        gridControl.Columns[Constants.TERMINAL_ID].Width = 68;
                        // Direct source and cancelled quantity were made visible above on a full
                        // pass. Hiding them here and removing them from the chooser means the
                        // filled-order grid never offers these two columns.
                        gridControl.Columns[Constants.DIRECT_SOURCE].Visible = false;
                        gridControl.Columns[Constants.DIRECT_SOURCE].ShowInColumnChooser = false;
                        gridControl.Columns[Constants.CANCELLED_QUANTITY].Visible = false;
                        gridControl.Columns[Constants.CANCELLED_QUANTITY].ShowInColumnChooser = false;
                    }

                    // Terminal, auction ID and order date stay visible but leave the column
                    // chooser, so the user cannot hide them through the chooser.
                    gridControl.Columns[Constants.TERMINAL_ID].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.AUCTION_ID].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.ORDER_DATE].ShowInColumnChooser = false;
                    // The helper columns from here on are hidden and also removed from the column
                    // chooser. Each lookup except the one checked below is unguarded. If any of
                    // these names is missing from the grid, the failed lookup ends the method at
                    // that point: the remaining columns stay unconfigured, and the catch block
                    // records the failure.
                    gridControl.Columns[Constants.STOCK_QTY_TL_USED].Visible = false;
                    gridControl.Columns[Constants.STOCK_QTY_TL_USED].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.LONG_DATE_FORMAT].Visible = false;
                    gridControl.Columns[Constants.LONG_DATE_FORMAT].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.IS_SYSTEM_GENERATED].Visible = false;
                    gridControl.Columns[Constants.IS_SYSTEM_GENERATED].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.LTP].Visible = false;
                    gridControl.Columns[Constants.LTP].ShowInColumnChooser = false;
                    // Only this column's presence is checked before use, so grids without it skip
                    // this step and still reach the remaining helper columns.
                    if (gridControl.Columns[Constants.FTI_ORDER_NO] != null)
                    {
                        gridControl.Columns[Constants.FTI_ORDER_NO].Visible = false;
                        gridControl.Columns[Constants.FTI_ORDER_NO].ShowInColumnChooser = false;
                    }
                    gridControl.Columns[Constants.IS_ORDER_VALIDITY_SUPPORTED].Visible = false;
                    gridControl.Columns[Constants.IS_ORDER_VALIDITY_SUPPORTED].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.CHANNEL_USER_ID].Visible = false;
                    gridControl.Columns[Constants.CHANNEL_USER_ID].ShowInColumnChooser = false;
                    gridControl.Columns[Constants.IS_ORPHAN_ORDER].Visible = false;
                    gridControl.Columns[Constants.IS_ORPHAN_ORDER].ShowInColumnChooser = false;
                    // These two assignments run last and replace the captions set in the header
                    // block, so any change to these column titles has to be made here.
                    gridControl.Columns[Constants.STOP_LOSS_TRIGGER_PRICE].Header = Constants.STOP_LOSS_TRIGGER_PRICE_HEADER;
                    gridControl.Columns[Constants.TRADE_AVERAGE_PRICE].Header = Constants.TRADE_AVERAGE_PRICE_HEADER;
                }
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are joined with a separator constant and
                // sent to the shared exception log under the report's own exception key. The
                // exception is not rethrown, so the window keeps running with whatever settings
                // were applied before the failure.
                GeneralEvents.Reference.ExceptionLogEvent(Constants.OA_REPO_EXCEPTION, ex.Message + Constants.STACKTRACE + ex.StackTrace);
            }
        }
    }
}
