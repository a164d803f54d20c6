/*
 * Prepares the order-report grid and its row data for display. Filter_Latest and Fillter_History
 * find the rows of the shared oNCOrder.dtOrderReport table whose Key matches a given value. On
 * each such row they show the two selection checkboxes and normalise three pending-quantity flags.
 * GetGrid_DataSource lays out a GridControl's columns for the entry chosen by hk.SelectedIndex: it
 * restores a stored layout when TGlobals reports the layout key exists, and otherwise applies a
 * default order. All three methods work on the dtReportTrail field or shared factory and request
 * objects, and each logs its exceptions rather than passing them on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using System.Data;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.ReportServices;
using System.Windows.Interop;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : System.Windows.Controls.UserControl
    {
        #region Get Order Report/Trial

        /// <summary>
        /// Rebuilds dtReportTrail, then updates the order-report rows whose Key equals
        /// GetOrderKey(p). Any exception, including a cast failure on a pending flag, is logged
        /// with the "Datagrid Latest Error" prefix. That exception also stops the loop, so rows
        /// after the failing one are left unchanged.
        /// </summary>
        internal void Filter_Latest(string p)
        {
            try
            {
                // Both calls pass the same channel value, and dtReportTrail keeps the table from
                // oVMarginPositions, the later call. That is the table whose EndLoadData runs
                // inside the loop below.
                dtReportTrail = OrdersFactory.GetOrders().oNCMarginPositions.Create_DataTable_Trail(TradingHelper.GetChannel(12));
                dtReportTrail = OrdersFactory.GetOrders().oVMarginPositions.Create_DataTable_Trail(TradingHelper.GetChannel(12));

                // The filter expression takes the form Key='value', built from GetOrderKey(p).
                // Select returns an array of the matching rows rather than a live view, so the
                // rows can be written to while the loop runs over them.
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select(Convert.ToString("Key='") + GetOrderKey(p) + "'"))
                {
                    // Every matched row gets both checkbox flags, chkSelectSquareOff here and
                    // chkSelect at the end of the loop, set to Visible.
                    dr["chkSelectSquareOff"] = Visibility.Visible;
                    // The net rule is that a cell already holding Visible stays Visible and
                    // anything else ends as Collapsed. Convert.ToString turns DBNull into an empty
                    // string, so a null cell takes the Collapsed branch. For example, Hidden
                    // becomes Collapsed. A non-empty cell that is not a Visibility value makes the
                    // cast throw.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["NormalAMOPendingQty"])) == false)
                        if ((Visibility)dr["NormalAMOPendingQty"] == Visibility.Visible)
                        {
                            dr["NormalAMOPendingQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["NormalAMOPendingQty"] = Visibility.Visible;

                            dr["NormalAMOPendingQty"] = Visibility.Collapsed;
                        }
                    else
                    {
                        dr["NormalAMOPendingQty"] = Visibility.Visible;
                        dr["NormalAMOPendingQty"] = Visibility.Collapsed;
                    }

                    // Same rule as the flag above. Visible stays Visible, while an empty or DBNull
                    // cell or any other Visibility value becomes Collapsed.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["TradeBookPendingQty"])) == false)
                        if ((Visibility)dr["TradeBookPendingQty"] == Visibility.Visible)
                        {
                            dr["TradeBookPendingQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["TradeBookPendingQty"] = Visibility.Collapsed;
                        }
                    else
                        dr["TradeBookPendingQty"] = Visibility.Collapsed;

                    // Same rule again, for the PendingOrdersQty flag.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["PendingOrdersQty"])) == false)
                        if ((Visibility)dr["PendingOrdersQty"] == Visibility.Visible)
                        {
                            dr["PendingOrdersQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["PendingOrdersQty"] = Visibility.Collapsed;
                        }
                    else
                        dr["PendingOrdersQty"] = Visibility.Collapsed;

                    dr["chkSelect"] = Visibility.Visible;

                    // Both EndLoadData calls run once for each matched row. When no row matches,
                    // neither table's EndLoadData is called.
                    RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.EndLoadData();
                    dtReportTrail.EndLoadData();
                }
            }
            catch (Exception ex)
            { TGlobals.WriteErrorLog(this, String.Concat("Datagrid Latest Error : ", ex.ToString())); }
        }

        #endregion

        #region Get Order Report/Trial

        /// <summary>
        /// Does the same row work as Filter_Latest with two differences: p is placed into the Key
        /// filter as it is, without going through GetOrderKey, and chkSelect is set before the
        /// pending flags instead of after them. Errors are logged with the "Datagrid History Error"
        /// prefix.
        /// </summary>
        internal void Fillter_History(string p)
        {
            try
            {
                dtReportTrail = OrdersFactory.GetOrders().oNCMarginPositions.Create_DataTable_Trail(TradingHelper.GetChannel(12));
                dtReportTrail = OrdersFactory.GetOrders().oVMarginPositions.Create_DataTable_Trail(TradingHelper.GetChannel(12));

                // Example: p = "A1" gives the filter Key='A1', so only rows whose Key column is
                // exactly A1 are touched.
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select(Convert.ToString("Key='") + p + "'"))
                {
                    // Both checkbox flags are set to Visible on each matched row before any
                    // pending flag is read. A later cast failure therefore still leaves these two
                    // set on the failing row.
                    dr["chkSelectSquareOff"] = Visibility.Visible;
                    dr["chkSelect"] = Visibility.Visible;

                    // Visible stays Visible, while an empty or DBNull cell or any other Visibility
                    // value ends as Collapsed. The first assignment in each Collapsed branch is
                    // replaced at once by the second.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["NormalAMOPendingQty"])) == false)
                        if ((Visibility)dr["NormalAMOPendingQty"] == Visibility.Visible)
                        {
                            dr["NormalAMOPendingQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["NormalAMOPendingQty"] = Visibility.Visible;
                            dr["NormalAMOPendingQty"] = Visibility.Collapsed;
                        }
                    else
                    {
                        dr["NormalAMOPendingQty"] = Visibility.Visible;
                        dr["NormalAMOPendingQty"] = Visibility.Collapsed;
                    }

                    // Same rule for TradeBookPendingQty: only a cell already holding Visible keeps
                    // Visible.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["TradeBookPendingQty"])) == false)
                        if ((Visibility)dr["TradeBookPendingQty"] == Visibility.Visible)
                        {
                            dr["TradeBookPendingQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["TradeBookPendingQty"] = Visibility.Collapsed;
                        }
                    else
                        dr["TradeBookPendingQty"] = Visibility.Collapsed;

                    // Same rule for PendingOrdersQty.
                    if (string.IsNullOrEmpty(Convert.ToString(dr["PendingOrdersQty"])) == false)
                        if ((Visibility)dr["PendingOrdersQty"] == Visibility.Visible)
                        {
                            dr["PendingOrdersQty"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["PendingOrdersQty"] = Visibility.Collapsed;
                        }
                    else
                        dr["PendingOrdersQty"] = Visibility.Collapsed;

                    // Called once for each matched row. When nothing matches, neither table's
                    // EndLoadData runs.
                    RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.EndLoadData();
                    dtReportTrail.EndLoadData();
                }
            }
            catch (Exception ex)
            { TGlobals.WriteErrorLog(this, String.Concat("Datagrid History Error : ", ex.ToString())); }
        }

        #endregion

        /// <summary>
        /// Chooses the column layout of p_DataGrid from hk.SelectedIndex. Each handled case first
        /// builds a key from the two DatagridVisibility_Reg values and the text of hk.SelectedItem.
        /// When TGlobals.IsKeyExists finds that key, DataGridExtension.SetStore_Reg applies the
        /// stored layout. Otherwise a default order is set, either by hand or from the factory's
        /// fetched column arrays. Any exception not caught inside a case is logged with the
        /// "Datagrid DataSource Error" prefix, and the remaining column changes are skipped.
        /// </summary>
        [Modifications("2014-01-10", "Null Exception handel", "2.4.0.7")]
        private void GetGrid_DataSource(GridControl p_DataGrid)
        {
            try
            {
                
                // Only indexes 0, 1, 3, 4, 5, 6, 7, 8 and 9 have cases. Any other value, such as
                // 2, leaves the grid as it is.
                switch (hk.SelectedIndex)
                {
                    #region Future

                    case 0:
                        {
                            // This case has its own try block, so a failure here is logged with
                            // its own message instead of reaching the method-level catch.
                            try
                            {
                                // Column Visibility
                                string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                            + DatagridVisibility_Reg.RegExchangeSegment
                                                                            + @"\" + Convert.ToString(hk.SelectedItem);

                                // A stored layout replaces the whole default set-up below. None of
                                // the fixed indexes or hidden columns are applied in that branch.
                                if(TGlobals.IsKeyExists(str_datagrid))
                                    DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                                else
                                {
                                    // This return leaves the whole method, not just the case, so a
                                    // null future array leaves the grid untouched.
                                    if (OrdersFactory.GetOrders().dtFetch_OrderReport_Future == null) return;

                                    try
                                    {
                                        #region Visibility
                                        #region Visibility
                                        // The presence of chkSelectSquareOff is the only column
                                        // checked before the fixed order. A missing later column
                                        // throws, and the catch below logs it and moves on to the
                                        // hiding step.
                                        if (p_DataGrid.Columns["chkSelectSquareOff"] == null)
                                            return;
                                        // Fixed left-to-right order, starting with the checkbox,
                                        // status and instrument columns and ending with the
                                        // limit-range columns at 27 and 28.
                                        p_DataGrid.Columns["chkSelectSquareOff"].VisibleIndex = 0;
                                        p_DataGrid.Columns["chkSelect"].VisibleIndex = 1;
                                        p_DataGrid.Columns["StatusImage"].VisibleIndex = 2;
                                        p_DataGrid.Columns["InstrumentCode"].VisibleIndex = 3;
                                        p_DataGrid.Columns["ExpiryDate"].VisibleIndex = 4;
                                        p_DataGrid.Columns["ExpDate"].VisibleIndex = 5;
                                        p_DataGrid.Columns["Scripname"].VisibleIndex = 7;
                                        p_DataGrid.Columns["Instrument"].VisibleIndex = 8;
                                        p_DataGrid.Columns["OptionType"].VisibleIndex = 9;
                                        p_DataGrid.Columns["BuySell"].VisibleIndex = 10;
                                        p_DataGrid.Columns["InitStatus"].VisibleIndex = 11;
                                        p_DataGrid.Columns["OpenQuantity"].VisibleIndex = 12;
                                        p_DataGrid.Columns["BreakevenPrice"].VisibleIndex = 13;
                                        p_DataGrid.Columns["OpenAveragePrice"].VisibleIndex = 14;

                                        p_DataGrid.Columns["DayBuyValue"].VisibleIndex = 15;
                                        p_DataGrid.Columns["DaySellValue"].VisibleIndex = 16;
                                        p_DataGrid.Columns["TotBuyValue"].VisibleIndex = 17;
                                        p_DataGrid.Columns["TotSellValue"].VisibleIndex = 18;
                                        p_DataGrid.Columns["InitBuyValue"].VisibleIndex = 19;
                                        p_DataGrid.Columns["InitSellValue"].VisibleIndex = 20;

                                        p_DataGrid.Columns["DayBuyQuantity"].VisibleIndex = 21;
                                        p_DataGrid.Columns["DaySellQuantity"].VisibleIndex = 22;
                                        p_DataGrid.Columns["TotBuyQuantity"].VisibleIndex = 23;
                                        p_DataGrid.Columns["TotSellQuantity"].VisibleIndex = 24;
                                        p_DataGrid.Columns["InitBuyQuantity"].VisibleIndex = 25;
                                        p_DataGrid.Columns["InitSellQuantity"].VisibleIndex = 26;

                                        p_DataGrid.Columns["MinLimitRange"].VisibleIndex = 27;
                                        p_DataGrid.Columns["MaxLimitRange"].VisibleIndex = 28;
                                        #endregion Visibility
                                    }
                                    catch (Exception ex)
                                    {
                                        // Logs only the message and stack trace. The hidden-column
                                        // step below still runs after a failure here.
                                        GeneralEvents.Reference.WriteErrorLog(null, "Buton_Fillter_Click - Column Visibility  Error" + ex.Message + ex.StackTrace);
                                    }

                                    // Hidden columns
                                    if (p_DataGrid.Columns["CMPValue"] != null)
                                    {
                                        // The presence of CMPValue guards all three value columns.
                                        // MTMValue is also taken out of the column chooser, so the
                                        // user cannot bring it back.
                                        p_DataGrid.Columns["CMPValue"].Visible = false;
                                        p_DataGrid.Columns["PLValue"].Visible = false;
                                        p_DataGrid.Columns["MTMValue"].Visible = false;
                                        p_DataGrid.Columns["MTMValue"].ShowInColumnChooser = false;
                                    }
                                    if (p_DataGrid.Columns["chkSelectSquareOff"] != null)
                                    {
                                        // The checkbox and pending-quantity columns are hidden and
                                        // removed from the chooser as a group. Only
                                        // chkSelectSquareOff is checked for presence first.
                                        p_DataGrid.Columns["chkSelectSquareOff"].Visible = false;
                                        p_DataGrid.Columns["chkSelectSquareOff"].ShowInColumnChooser = false;
                                        p_DataGrid.Columns["NormalAMOPendingQty"].Visible = false;
                                        p_DataGrid.Columns["NormalAMOPendingQty"].ShowInColumnChooser = false;
                                        p_DataGrid.Columns["TradeBookPendingQty"].Visible = false;
                                        p_DataGrid.Columns["TradeBookPendingQty"].ShowInColumnChooser = false;
                                        p_DataGrid.Columns["PendingOrdersQty"].Visible = false;
                                        p_DataGrid.Columns["PendingOrdersQty"].ShowInColumnChooser = false;
                                        p_DataGrid.Columns["chkSelect"].Visible = false;
                                        p_DataGrid.Columns["chkSelect"].ShowInColumnChooser = false;
                                    }
                                    // These four columns are hidden without a presence check. If
                                    // one is absent, the exception goes to this case's catch and
                                    // the following lines are skipped.
                                    p_DataGrid.Columns["Key"].Visible = false;
                                    p_DataGrid.Columns["Key"].ShowInColumnChooser = false;
                                    p_DataGrid.Columns["PLPercent"].Visible = false;
                                    p_DataGrid.Columns["PLPercent"].ShowInColumnChooser = false;
                                    p_DataGrid.Columns["OLQuantity"].Visible = false;
                                    p_DataGrid.Columns["OLQuantity"].ShowInColumnChooser = false;
                                    p_DataGrid.Columns["RePrice"].Visible = false;
                                    p_DataGrid.Columns["RePrice"].ShowInColumnChooser = false;
                                    // Strikeprice is optional, so it is hidden only when the grid
                                    // has it.
                                    if (p_DataGrid.Columns["Strikeprice"] != null)
                                    {
                                        p_DataGrid.Columns["Strikeprice"].Visible = false;
                                        p_DataGrid.Columns["Strikeprice"].ShowInColumnChooser = false;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logs only ex.Message, not the stack trace, for any failure in
                                // the future case.
                                TGlobals.WriteErrorLog(this, String.Concat("Logh - Equity", ex.Message));
                            }
                        }
                        break;

                    #endregion Future

                    #region Equity

                    case 1:
                        {
                            // Column Visibility
                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                    + DatagridVisibility_Reg.RegExchangeSegment
                                                                    + @"\" + Convert.ToString(hk.SelectedItem);

                            if(TGlobals.IsKeyExists(str_datagrid))
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                            else
                            {
                                // As in the future case, a null equity array ends the whole method
                                // before any column is moved.
                                if (OrdersFactory.GetOrders().dtFetch_OrderReport_Equity == null) return;

                                // Applies each fetched entry's ColumnIndex to the column named by
                                // ColumnNames and skips names the grid lacks. A ColumnIndex that
                                // is not numeric makes Convert.ToInt32 throw, which ends at the
                                // method-level catch.
                                for (Int32 i = 0; i <= OrdersFactory.GetOrders().dtFetch_OrderReport_Equity.Length - 1; i++)
                                {
                                    if (p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_Equity[i].ColumnNames] != null)
                                    {
                                        p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_Equity[i].ColumnNames].VisibleIndex = Convert.ToInt32(OrdersFactory.GetOrders().dtFetch_OrderReport_Equity[i].ColumnIndex);
                                    }
                                }

                                // These fixed positions run after the loop, so they override the
                                // fetched indexes. Example: if an entry puts BuySell at 9, this
                                // block still moves it to 5.
                                p_DataGrid.Columns["chkSelectSquareOff"].VisibleIndex = 0;
                                p_DataGrid.Columns["StatusImage"].VisibleIndex = 1;
                                p_DataGrid.Columns["MinLimitRange"].VisibleIndex = 2;
                                p_DataGrid.Columns["InstrumentCode"].VisibleIndex = 3;
                                p_DataGrid.Columns["ScripName"].VisibleIndex = 4;
                                p_DataGrid.Columns["BuySell"].VisibleIndex = 5;
                                p_DataGrid.Columns["OpenQuantity"].VisibleIndex = 6;
                                p_DataGrid.Columns["CMPValue"].VisibleIndex = 7;
                                p_DataGrid.Columns["DayBuyQuantity"].VisibleIndex = 8;
                                p_DataGrid.Columns["DaySellQuantity"].VisibleIndex = 9;
                                p_DataGrid.Columns["DayBuyValue"].VisibleIndex = 10;
                                p_DataGrid.Columns["DaySellValue"].VisibleIndex = 11;

                                p_DataGrid.Columns["TotBuyQuantity"].VisibleIndex = 12;
                                // Only TotSellQuantity and TotBuyValue are checked for presence.
                                // Any other column listed here that the grid lacks throws and
                                // stops the remaining assignments.
                                if (p_DataGrid.Columns["TotSellQuantity"] != null)
                                    p_DataGrid.Columns["TotSellQuantity"].VisibleIndex = 13;
                                if (p_DataGrid.Columns["TotBuyValue"] != null)
                                    p_DataGrid.Columns["TotBuyValue"].VisibleIndex = 14;
                                p_DataGrid.Columns["TotSellValue"].VisibleIndex = 15;
                                p_DataGrid.Columns["BreakevenPrice"].VisibleIndex = 16;
                                p_DataGrid.Columns["chkSelect"].VisibleIndex = 17;
                            }
                        }
                        break;

                    #endregion Equity

                    #region DerivativeLogin

                    case 3:
                        {
                            // Column Visibility
                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                    + DatagridVisibility_Reg.RegExchangeSegment
                                                                    + @"\" + Convert.ToString(hk.SelectedItem);

                            // After a stored layout is applied, AdvancedPendingVisibility is added
                            // as a hidden column when the grid has none. This makes sure that
                            // field is present in the grid.
                            if (TGlobals.IsKeyExists(str_datagrid))
                            {
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);

                                if (p_DataGrid.Columns["AdvancedPendingVisibility"] == null)
                                {
                                    p_DataGrid.Columns.Add(new GridColumn() { FieldName = "AdvancedPendingVisibility" });
                                    p_DataGrid.Columns["AdvancedPendingVisibility"].Visible = false;
                                }
                            }
                            else
                            {
                                // A null derivative array returns from the method before the
                                // default layout is applied.
                                if (OrdersFactory.GetOrders().dtFetch_OrderReport_DerivativeLogin == null) return;

                                // Moves the columns named in the fetched array to their fetched
                                // indexes and ignores names the grid does not have.
                                for (Int32 i = 0; i <= OrdersFactory.GetOrders().dtFetch_OrderReport_DerivativeLogin.Length - 1; i++)
                                {
                                    if (p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_DerivativeLogin[i].ColumnNames] != null)
                                    {
                                        p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_DerivativeLogin[i].ColumnNames].VisibleIndex = Convert.ToInt32(OrdersFactory.GetOrders().dtFetch_OrderReport_DerivativeLogin[i].ColumnIndex);
                                    }
                                }

                                // CMPValue and PLValue are hidden before the fixed order is set.
                                // These calls do not check first that the columns exist.
                                p_DataGrid.Columns["CMPValue"].Visible = false;
                                p_DataGrid.Columns["PLValue"].Visible = false;

                                // These fixed indexes come after the loop, so they take precedence
                                // over the fetched positions for the columns listed.
                                p_DataGrid.Columns["chkSelectSquareOff"].VisibleIndex = 0;
                                p_DataGrid.Columns["chkSelect"].VisibleIndex = 1;
                                p_DataGrid.Columns["AdvancedPendingVisibility"].VisibleIndex = 2;
                                p_DataGrid.Columns["Scrips"].VisibleIndex = 3;
                                p_DataGrid.Columns["Exchange1"].VisibleIndex = 4;
                                p_DataGrid.Columns["InstrumentCode1"].VisibleIndex = 5;
                                p_DataGrid.Columns["ProductCode"].VisibleIndex = 6;
                                p_DataGrid.Columns["Action"].VisibleIndex = 7;
                                p_DataGrid.Columns["OrderCondition"].VisibleIndex = 8;
                                p_DataGrid.Columns["ExpireinDays"].VisibleIndex = 9;
                                p_DataGrid.Columns["MarketQty"].VisibleIndex = 10;
                                p_DataGrid.Columns["SentOrderPrice"].VisibleIndex = 11;

                                p_DataGrid.Columns["OrderReceivedTime"].VisibleIndex = 12;
                                p_DataGrid.Columns["Description"].VisibleIndex = 13;
                                p_DataGrid.Columns["Status"].VisibleIndex = 14;
                                p_DataGrid.Columns["DateTime"].VisibleIndex = 15;
                                p_DataGrid.Columns["UsedOpenQty"].VisibleIndex = 16;
                                p_DataGrid.Columns["CFilled"].VisibleIndex = 17;
                                p_DataGrid.Columns["CFillPrice"].VisibleIndex = 18;
                            }
                        }
                        break;

                    #endregion DerivativeLogin

                    #region BackOffice

                    case 4:
                        {
                            // Column Visibility

                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                   + DatagridVisibility_Reg.RegExchangeSegment
                                                                   + @"\" + Convert.ToString(hk.SelectedItem);

                            // The back-office default sets only six columns. It does not depend on
                            // any fetched array, so there is no null return here.
                            if (TGlobals.IsKeyExists(str_datagrid))
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                            else
                            {
                                p_DataGrid.Columns["ExchangeTime"].VisibleIndex = 0;
                                p_DataGrid.Columns["OrderID"].VisibleIndex = 1;
                                p_DataGrid.Columns["Exgorderno"].VisibleIndex = 2;
                                p_DataGrid.Columns["Filled"].VisibleIndex = 3;
                                p_DataGrid.Columns["FilledPrice"].VisibleIndex = 4;
                                p_DataGrid.Columns["OrderNo"].VisibleIndex = 5;
                            }
                        }
                        break;

                    #endregion BackOffice

                    #region Settlement

                    case 5:
                        {
                            // Column Visibility
                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                   + DatagridVisibility_Reg.RegExchangeSegment
                                                                   + @"\" + Convert.ToString(hk.SelectedItem);

                            if (TGlobals.IsKeyExists(str_datagrid))
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                            else
                            {
                                // The settlement default starts at index 1 and assigns nothing to
                                // index 0.
                                p_DataGrid.Columns["ScripName"].VisibleIndex = 1;
                                p_DataGrid.Columns["TerminalID"].VisibleIndex = 2;
                                p_DataGrid.Columns["UserName"].VisibleIndex = 3;
                                p_DataGrid.Columns["OrderDate"].VisibleIndex = 4;
                                p_DataGrid.Columns["OrderID"].VisibleIndex = 5;
                                p_DataGrid.Columns["Filled"].VisibleIndex = 6;
                                p_DataGrid.Columns["FilledPrice"].VisibleIndex = 7;
                                p_DataGrid.Columns["OrderNo"].VisibleIndex = 8;
                            }
                        }
                        break;

                    #endregion Settlement

                    #region InterMediary1

                    // Indexes 6, 7 and 8 share one block. It only restores a stored layout, so
                    // without a saved key the grid keeps its current columns.
                    case 6:
                    case 7:
                    case 8:
                        {
                            // Column Visibility
                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                   + DatagridVisibility_Reg.RegExchangeSegment
                                                                   + @"\" + Convert.ToString(hk.SelectedItem);

                            if (TGlobals.IsKeyExists(str_datagrid))
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                        }
                        break;

                    #endregion InterMediary1

                    #region Currency

                    case 9:
                        {
                            // Column Visibility
                            string str_datagrid = DatagridVisibility_Reg.RegTradeTigerSubContainer
                                                                   + DatagridVisibility_Reg.RegExchangeSegment
                                                                   + @"\" + Convert.ToString(hk.SelectedItem);

                            if (TGlobals.IsKeyExists(str_datagrid))
                                DataGridExtension.SetStore_Reg(p_DataGrid, str_datagrid);
                            else
                            {
                                // A null currency array returns from the method before any column
                                // changes.
                                if (OrdersFactory.GetOrders().dtFetch_OrderReport_Currency == null) return;

                                // As in the equity and derivative cases, names the grid lacks
                                // are skipped. Convert.ToBoolean on the visible flag throws on
                                // text other than true or false.
                                for (Int32 i = 0; i <= OrdersFactory.GetOrders().dtFetch_OrderReport_Currency.Length - 1; i++)
                                {
                                    if (p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_Currency[i].ColumnNames] == null)
                                        continue;
                                    // Unlike the other cases, the currency layout comes wholly
                                    // from the fetched entries, each setting both position and
                                    // visibility. No fixed positions override it afterward.
                                    p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_Currency[i].ColumnNames].VisibleIndex = Convert.ToInt32(OrdersFactory.GetOrders().dtFetch_OrderReport_Currency[i].ColumnIndex);
                                    p_DataGrid.Columns[OrdersFactory.GetOrders().dtFetch_OrderReport_Currency[i].ColumnNames].Visible = Convert.ToBoolean(OrdersFactory.GetOrders().dtFetch_OrderReport_Currency[i].ColumnVisible);
                                }
                            }
                        }
                        break;

                    #endregion Currency
                }
            }
            catch (Exception ex)
            {
                // Catches failures from cases without their own try, such as a missing column in
                // the equity, derivative, back-office or settlement defaults. Columns already
                // changed before the failure keep their new settings.
                TGlobals.WriteErrorLog(this, String.Concat("Datagrid DataSource Error : ", ex.ToString()));
            }
        }
      
        #endregion Get Order Report/Trial
    }
}
