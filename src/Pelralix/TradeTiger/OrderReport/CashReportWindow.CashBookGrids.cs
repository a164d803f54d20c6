/*
 * Configures the columns of DevExpress GridControl instances that show cash book, security ledger,
 * ledger and summary report data: headers, order, visibility, widths, edit flags and cell
 * templates taken from resources. Each method reaches columns by field name through the grid's
 * Columns indexer, so the columns must already exist on the grid before it is called. On a
 * refresh, the clearGridOnRefresh flag lets the cash book and summary methods skip resetting
 * order, visibility and widths while still reapplying headers. The ledger method always calls
 * UpdateTotalCurrentBalanceLable, and the security method calls it when one of ps, pt or pu is
 * checked. Every method wraps its whole body in a try block and hands any exception's message and
 * stack trace to General.Error instead of throwing.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Sets the cash book grid's column headers on every call. Only on a first bind
        /// (clearGridOnRefresh false) does it also impose a fixed sort, a fixed column order and
        /// full visibility. On a refresh the user's current sort and layout are left untouched and
        /// only headers and edit flags are reapplied.
        /// </summary>
        private void BindCashBookDataGrid(GridControl _cashBookDataGrid, bool clearGridOnRefresh = false)
        {
            try
            {
                // Each of these lookups must find its column; if one is missing, the property
                // access throws, the catch logs it, and every later step in the method is skipped.
                _cashBookDataGrid.Columns["SrNo"].Header = "Sr No";
                _cashBookDataGrid.Columns["SegmentId"].Header = "Segment";
                _cashBookDataGrid.Columns["TransactionDate"].Header = "XN Date";
                _cashBookDataGrid.Columns["DocumentNumber"].Header = "Doc No.";
                _cashBookDataGrid.Columns["NarrationText"].Header = "Narration";
                _cashBookDataGrid.Columns["DebitAmount"].Header = "Debit";
                _cashBookDataGrid.Columns["CreditAmount"].Header = "Credit";
                _cashBookDataGrid.Columns["Balance"].Header = "Balance";
                _cashBookDataGrid.Columns["DrCr"].Header = "Dr/Cr";
                _cashBookDataGrid.Columns["ScripName"].Header = "Description";
                _cashBookDataGrid.Columns["Quantity"].Header = "Qty";

                // A refresh passes true and skips this block, so a column the user hid or moved
                // keeps its state across reloads.
                if (!clearGridOnRefresh)
                {
                    // These SortIndex values build one multi-column sort with SrNo as the primary
                    // key. For example, two rows with equal SrNo are then ordered by SegmentId,
                    // and ties there fall to TransactionDate, and so on down to Quantity.
                    _cashBookDataGrid.Columns["SrNo"].SortIndex = 0;
                    _cashBookDataGrid.Columns["SegmentId"].SortIndex = 1;
                    _cashBookDataGrid.Columns["TransactionDate"].SortIndex = 2;
                    _cashBookDataGrid.Columns["DocumentNumber"].SortIndex = 3;
                    _cashBookDataGrid.Columns["NarrationText"].SortIndex = 4;
                    _cashBookDataGrid.Columns["DebitAmount"].SortIndex = 5;
                    _cashBookDataGrid.Columns["CreditAmount"].SortIndex = 6;
                    _cashBookDataGrid.Columns["Balance"].SortIndex = 7;
                    _cashBookDataGrid.Columns["DrCr"].SortIndex = 8;
                    _cashBookDataGrid.Columns["ScripName"].SortIndex = 9;
                    _cashBookDataGrid.Columns["Quantity"].SortIndex = 10;

                    // The display order matches the sort order, index 0 through 10, so the
                    // leftmost column is also the primary sort key.
                    _cashBookDataGrid.Columns["SrNo"].VisibleIndex = 0;
                    _cashBookDataGrid.Columns["SegmentId"].VisibleIndex = 1;
                    _cashBookDataGrid.Columns["TransactionDate"].VisibleIndex = 2;
                    _cashBookDataGrid.Columns["DocumentNumber"].VisibleIndex = 3;
                    _cashBookDataGrid.Columns["NarrationText"].VisibleIndex = 4;
                    _cashBookDataGrid.Columns["DebitAmount"].VisibleIndex = 5;
                    _cashBookDataGrid.Columns["CreditAmount"].VisibleIndex = 6;
                    _cashBookDataGrid.Columns["Balance"].VisibleIndex = 7;
                    _cashBookDataGrid.Columns["DrCr"].VisibleIndex = 8;
                    _cashBookDataGrid.Columns["ScripName"].VisibleIndex = 9;
                    _cashBookDataGrid.Columns["Quantity"].VisibleIndex = 10;

                    // All eleven data columns are made visible here; SrNo is hidden again further
                    // down, so it ends up hidden but still the primary sort key.
                    _cashBookDataGrid.Columns["SrNo"].Visible = true;
                    _cashBookDataGrid.Columns["SegmentId"].Visible = true;
                    _cashBookDataGrid.Columns["TransactionDate"].Visible = true;
                    _cashBookDataGrid.Columns["DocumentNumber"].Visible = true;
                    _cashBookDataGrid.Columns["NarrationText"].Visible = true;
                    _cashBookDataGrid.Columns["DebitAmount"].Visible = true;
                    _cashBookDataGrid.Columns["CreditAmount"].Visible = true;
                    _cashBookDataGrid.Columns["Balance"].Visible = true;
                    _cashBookDataGrid.Columns["DrCr"].Visible = true;
                    _cashBookDataGrid.Columns["ScripName"].Visible = true;
                    _cashBookDataGrid.Columns["Quantity"].Visible = true;

                    // IsSelected is read without a null check, so a grid lacking that column
                    // throws here and the later ReadOnly and SrNo steps never run.
                    if (_cashBookDataGrid.Columns["IsSelected"].Visible)
                    {
                        _cashBookDataGrid.Columns["IsSelected"].Visible = false;
                    }
                }

                // These two lines run on both first bind and refresh.
                _cashBookDataGrid.Columns["SrNo"].ReadOnly = false;
                _cashBookDataGrid.Columns["SegmentId"].ReadOnly = false;

                // Hiding SrNo comes after the Visible = true assignment above, so on a first bind
                // the column is shown and then hidden within the same call, and the hidden state
                // is what remains.
                if (_cashBookDataGrid.Columns["SrNo"] != null)
                {
                    _cashBookDataGrid.Columns["SrNo"].Visible = false;
                }
            }
            catch (Exception generalException)
            {
                // The exception is logged, not rethrown, so the caller cannot tell that the grid
                // was only partly configured.
                General.Error(GeneralEvents.Reference, "BindCashBookDataGrid", string.Concat(generalException.Message, " : ", generalException.StackTrace));
            }
        }

        /// <summary>
        /// Sets up the security ledger grid. Most columns get a header and AllowEditing False, then
        /// are hidden. SegmentName, TransactionDate and Notation are left as they were, and
        /// Exchange, SummaryDetails, IsSelected and SrNo are handled only when present. After that
        /// it shows rj, picks the balance label option from ps, pt and pu, and passes the grid to
        /// DataGridHelper.FreezeColumns. The clearGridOnRefresh flag does not change any step here.
        /// </summary>
        private void BindSecurityDataGrid(GridControl _securityLeadgerDataGrid, bool clearGridOnRefresh = false)
        {
            try
            {
                // An empty column collection ends the method before any lookup, so rj, the balance
                // label and FreezeColumns are also left untouched in that case.
                if (_securityLeadgerDataGrid.Columns.Count == 0)
                {
                    return;
                }

                // Hiding SrNo here and again further down gives the same end state; the first pass
                // happens before any unchecked lookup that might throw.
                if (_securityLeadgerDataGrid.Columns["SrNo"] != null)
                {
                    _securityLeadgerDataGrid.Columns["SrNo"].Visible = false;
                }

                // From here each named column is looked up without a null check, so the grid's
                // data must supply every one of these fields, or the catch stops configuration at
                // the first missing one.
                _securityLeadgerDataGrid.Columns["SegmentName"].Header = "Segment";
                // AllowEditing False blocks in-place cell editing while ReadOnly stays false, so
                // the column cannot be edited from the grid.
                _securityLeadgerDataGrid.Columns["SegmentName"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["SegmentName"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["TransactionDate"].Header = "Date";
                _securityLeadgerDataGrid.Columns["TransactionDate"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["TransactionDate"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["DocumentNumber"].Header = "Doc No.";
                _securityLeadgerDataGrid.Columns["DocumentNumber"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                // Unlike SegmentName and TransactionDate above, this and the following columns are
                // hidden by default.
                _securityLeadgerDataGrid.Columns["DocumentNumber"].Visible = false;

                _securityLeadgerDataGrid.Columns["NarrationText"].Header = "Narration";
                _securityLeadgerDataGrid.Columns["NarrationText"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["NarrationText"].Visible = false;

                _securityLeadgerDataGrid.Columns["DebitAmount"].Header = "Debit";
                _securityLeadgerDataGrid.Columns["DebitAmount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["DebitAmount"].Visible = false;

                _securityLeadgerDataGrid.Columns["CreditAmount"].Header = "Credit";
                _securityLeadgerDataGrid.Columns["CreditAmount"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["CreditAmount"].Visible = false;

                _securityLeadgerDataGrid.Columns["Balance"].Header = "Balance";
                _securityLeadgerDataGrid.Columns["Balance"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["Balance"].Visible = false;
                _securityLeadgerDataGrid.Columns["Balance"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["DrCr"].Header = "Dr/Cr";
                _securityLeadgerDataGrid.Columns["DrCr"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["DrCr"].Visible = false;

                _securityLeadgerDataGrid.Columns["TradeRate"].Header = "Rate";
                _securityLeadgerDataGrid.Columns["TradeRate"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["TradeRate"].Visible = false;
                _securityLeadgerDataGrid.Columns["TradeRate"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["Details"].Header = "Details";
                _securityLeadgerDataGrid.Columns["Details"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["Details"].Visible = false;
                // FindResource searches up the element tree from the grid and throws if the key is
                // not found. The as cast yields a null template if the resource is not a
                // DataTemplate.
                _securityLeadgerDataGrid.Columns["Details"].CellTemplate = _securityLeadgerDataGrid.FindResource("CashBookDetail") as DataTemplate;
                _securityLeadgerDataGrid.Columns["Details"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["ISINCode"].Header = "ISIN Code";
                _securityLeadgerDataGrid.Columns["ISINCode"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["ISINCode"].Visible = false;
                _securityLeadgerDataGrid.Columns["ISINCode"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["ISINCode"].Width = Convert.ToDouble(180);

                _securityLeadgerDataGrid.Columns["ScripName"].Header = "Scrip Name";
                _securityLeadgerDataGrid.Columns["ScripName"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["ScripName"].Visible = false;
                _securityLeadgerDataGrid.Columns["ScripName"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["ScripName"].Width = Convert.ToDouble(200);

                _securityLeadgerDataGrid.Columns["Quantity"].Header = "Quantity";
                _securityLeadgerDataGrid.Columns["Quantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["Quantity"].Visible = false;
                _securityLeadgerDataGrid.Columns["Quantity"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["Quantity"].Width = Convert.ToDouble(200);

                _securityLeadgerDataGrid.Columns["BookNo"].Header = "B No";
                _securityLeadgerDataGrid.Columns["BookNo"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["BookNo"].Visible = false;
                _securityLeadgerDataGrid.Columns["BookNo"].ReadOnly = false;

                _securityLeadgerDataGrid.Columns["ClosingQuantity"].Header = "Closing Qty";
                _securityLeadgerDataGrid.Columns["ClosingQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["ClosingQuantity"].Visible = false;
                _securityLeadgerDataGrid.Columns["ClosingQuantity"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["ClosingQuantity"].Width = Convert.ToDouble(180);

                // DebitQuantity and CreditQuantity both get the header "Qty", so the two are told
                // apart only by position when shown.
                _securityLeadgerDataGrid.Columns["DebitQuantity"].Header = "Qty";
                _securityLeadgerDataGrid.Columns["DebitQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["DebitQuantity"].Visible = false;
                _securityLeadgerDataGrid.Columns["DebitQuantity"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["DebitQuantity"].Width = Convert.ToDouble(200);

                _securityLeadgerDataGrid.Columns["CreditQuantity"].Header = "Qty";
                _securityLeadgerDataGrid.Columns["CreditQuantity"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["CreditQuantity"].Visible = false;
                _securityLeadgerDataGrid.Columns["CreditQuantity"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["CreditQuantity"].Width = Convert.ToDouble(200);

                _securityLeadgerDataGrid.Columns["TotalValue"].Header = "Value";
                _securityLeadgerDataGrid.Columns["TotalValue"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["TotalValue"].Visible = false;
                _securityLeadgerDataGrid.Columns["TotalValue"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["TotalValue"].Width = Convert.ToDouble(200);

                // Exchange and SummaryDetails are optional on this grid, so a data source without
                // them still completes setup.
                if (_securityLeadgerDataGrid.Columns["Exchange"] != null)
                {
                    _securityLeadgerDataGrid.Columns["Exchange"].Header = "Exchange";
                    _securityLeadgerDataGrid.Columns["Exchange"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _securityLeadgerDataGrid.Columns["Exchange"].Visible = false;
                    _securityLeadgerDataGrid.Columns["Exchange"].ReadOnly = false;
                }

                // SummaryDetails uses the same SecurityLedgerSummaryDetail template as the ledger
                // grid's column of that name.
                if (_securityLeadgerDataGrid.Columns["SummaryDetails"] != null)
                {
                    _securityLeadgerDataGrid.Columns["SummaryDetails"].Header = "Details";
                    _securityLeadgerDataGrid.Columns["SummaryDetails"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _securityLeadgerDataGrid.Columns["SummaryDetails"].Visible = false;
                    _securityLeadgerDataGrid.Columns["SummaryDetails"].CellTemplate = _securityLeadgerDataGrid.FindResource("SecurityLedgerSummaryDetail") as DataTemplate;
                    _securityLeadgerDataGrid.Columns["SummaryDetails"].ReadOnly = false;
                }

                // Notation has no null check here, unlike the ledger grid, and it keeps its
                // current visibility while its header and cells are drawn from two resource
                // templates, 40 units wide.
                _securityLeadgerDataGrid.Columns["Notation"].HeaderTemplate = _securityLeadgerDataGrid.FindResource("NotationTrailingSpaceDetail") as DataTemplate;
                _securityLeadgerDataGrid.Columns["Notation"].CellTemplate = _securityLeadgerDataGrid.FindResource("SecurityLeadgerStockCashOtherCashDetail") as DataTemplate;
                _securityLeadgerDataGrid.Columns["Notation"].ReadOnly = false;
                _securityLeadgerDataGrid.Columns["Notation"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                _securityLeadgerDataGrid.Columns["Notation"].Width = Convert.ToDouble(40);

                // IsSelected stays hidden and is checked for null, so grids without a selection
                // column are accepted.
                if (_securityLeadgerDataGrid.Columns["IsSelected"] != null)
                {
                    _securityLeadgerDataGrid.Columns["IsSelected"].Visible = false;
                    _securityLeadgerDataGrid.Columns["IsSelected"].Visible = false;
                    _securityLeadgerDataGrid.Columns["IsSelected"].ReadOnly = false;
                }

                if (_securityLeadgerDataGrid.Columns["SrNo"] != null)
                {
                    _securityLeadgerDataGrid.Columns["SrNo"].Visible = false;
                    _securityLeadgerDataGrid.Columns["SrNo"].ReadOnly = false;
                }

                // Reached only when every unchecked column lookup and resource lookup above has
                // succeeded.
                rj.Visibility = Visibility.Visible;

                // Only the first of ps, pt, pu that reads true chooses a ReportOptions value; if
                // none is true, UpdateTotalCurrentBalanceLable is not called.
                if (ps.IsChecked == true)
                {
                    UpdateTotalCurrentBalanceLable(ReportOptions.CashBook);
                }
                else if (pt.IsChecked == true)
                {
                    UpdateTotalCurrentBalanceLable(ReportOptions.SecurityLedger);
                }
                else if (pu.IsChecked == true)
                {
                    UpdateTotalCurrentBalanceLable(ReportOptions.ContractTradingLedger);
                }

                // FreezeColumns runs after all widths and visibility flags are set, on the fully
                // configured grid.
                DataGridHelper.FreezeColumns(_securityLeadgerDataGrid);
            }
            catch (Exception generalException)
            {
                // The logged method tag here ends with ": ", unlike the tags in the other three
                // methods.
                General.Error(GeneralEvents.Reference, "BindSecurityDataGrid: ", string.Concat(generalException.Message, " : ", generalException.StackTrace));
            }
        }

        /// <summary>
        /// Configures the ledger grid. Every column is null-checked, so a data source lacking any
        /// of these fields is still set up without an exception. Headers, visibility and order of
        /// columns not listed here are left as the grid produced them. The clearGridOnRefresh flag
        /// does not change any step.
        /// </summary>
        private void BindLedgerDataGrid(GridControl _ledgerDataGrid, bool clearGridOnRefresh = false)
        {
            try
            {
                // SegmentName, Exchange, SummaryDetails and Notation get headers and templates but
                // no Visible setting, so they keep whatever visibility they already have.
                if (_ledgerDataGrid.Columns["SegmentName"] != null)
                {
                    _ledgerDataGrid.Columns["SegmentName"].Header = "Segment";
                    _ledgerDataGrid.Columns["SegmentName"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _ledgerDataGrid.Columns["SegmentName"].ReadOnly = false;
                }

                if (_ledgerDataGrid.Columns["Exchange"] != null)
                {
                    _ledgerDataGrid.Columns["Exchange"].Header = "Exchange";
                    _ledgerDataGrid.Columns["Exchange"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _ledgerDataGrid.Columns["Exchange"].ReadOnly = false;
                }

                if (_ledgerDataGrid.Columns["SummaryDetails"] != null)
                {
                    _ledgerDataGrid.Columns["SummaryDetails"].Header = "Details";
                    _ledgerDataGrid.Columns["SummaryDetails"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _ledgerDataGrid.Columns["SummaryDetails"].CellTemplate = _ledgerDataGrid.FindResource("SecurityLedgerSummaryDetail") as DataTemplate;
                    _ledgerDataGrid.Columns["SummaryDetails"].ReadOnly = false;
                }

                if (_ledgerDataGrid.Columns["Notation"] != null)
                {
                    _ledgerDataGrid.Columns["Notation"].HeaderTemplate = _ledgerDataGrid.FindResource("NotationTrailingSpaceDetail") as DataTemplate;
                    _ledgerDataGrid.Columns["Notation"].AllowEditing = DevExpress.Utils.DefaultBoolean.False;
                    _ledgerDataGrid.Columns["Notation"].Width = Convert.ToDouble(40);
                    _ledgerDataGrid.Columns["Notation"].CellTemplate = _ledgerDataGrid.FindResource("SecurityLeadgerStockCashOtherCashDetail") as DataTemplate;
                    _ledgerDataGrid.Columns["Notation"].ReadOnly = false;
                }

                if (_ledgerDataGrid.Columns["IsSelected"] != null)
                {
                    _ledgerDataGrid.Columns["IsSelected"].Visible = false;
                    _ledgerDataGrid.Columns["IsSelected"].ReadOnly = false;
                }

                if (_ledgerDataGrid.Columns["SrNo"] != null)
                {
                    _ledgerDataGrid.Columns["SrNo"].Visible = false;
                    _ledgerDataGrid.Columns["SrNo"].ReadOnly = false;
                }

                // Unlike the security grid, the balance label is always updated with
                // ReportOptions.Ledger, whatever the radio states.
                UpdateTotalCurrentBalanceLable(ReportOptions.Ledger);
            }
            catch (Exception generalException)
            {
                General.Error(GeneralEvents.Reference, "BindLedgerDataGrid", string.Concat(generalException.Message, " : ", generalException.StackTrace));
            }
        }

        /// <summary>
        /// Works on the gridOtherReports field's Particulars, Amount and BalanceType columns. On a
        /// first bind it sets their order, visibility and widths; on every call it reapplies their
        /// headers. Particulars serves as the marker that the expected columns are present.
        /// </summary>
        private void BindSummaryDataGrid(GridControl _summaryDataGrid, bool clearGridOnRefresh)
        {
            try
            {
                // An empty column collection skips the layout block; the Particulars check below
                // then returns early, so nothing is changed.
                if (gridOtherReports.Columns.Count > 0)
                {
                    if (!clearGridOnRefresh)
                    {
                        // On a first bind, a grid whose columns lack Particulars is left alone.
                        // Amount and BalanceType are then read without checks and must exist too.
                        if (gridOtherReports.Columns["Particulars"] == null)
                        {
                            return;
                        }

                        // Fixes the order as Particulars, Amount, BalanceType, left to right.
                        gridOtherReports.Columns["Particulars"].VisibleIndex = 0;
                        gridOtherReports.Columns["Amount"].VisibleIndex = 1;
                        gridOtherReports.Columns["BalanceType"].VisibleIndex = 2;

                        gridOtherReports.Columns["Particulars"].Visible = true;
                        gridOtherReports.Columns["Amount"].Visible = true;
                        gridOtherReports.Columns["BalanceType"].Visible = true;

                        // Particulars gets 250 units and the two value columns 120 each, 490 in
                        // total.
                        gridOtherReports.Columns["Particulars"].Width = Convert.ToDouble(250);
                        gridOtherReports.Columns["Amount"].Width = Convert.ToDouble(120);
                        gridOtherReports.Columns["BalanceType"].Width = Convert.ToDouble(120);
                    }
                }

                // This second check covers the refresh path and the empty-grid path, which bypass
                // the one above, before headers are set.
                if (gridOtherReports.Columns["Particulars"] == null)
                {
                    return;
                }

                // Headers are reapplied on every call, including refreshes that leave order,
                // visibility and widths unchanged.
                gridOtherReports.Columns["Particulars"].Header = "Particulars";
                gridOtherReports.Columns["Amount"].Header = "Amount";
                gridOtherReports.Columns["BalanceType"].Header = "Balance Type";
            }
            catch (Exception generalException)
            {
                // A missing Amount or BalanceType column ends up here, after some earlier settings
                // on this grid may already have been applied.
                General.Error(GeneralEvents.Reference, "BindSummaryDataGrid", string.Concat(generalException.Message, " : ", generalException.StackTrace));
            }
        }
    }
}
