/*
 * Builds the column definitions for two cash reports, the cash limit statement and the unsettled
 * position report, from a caller-supplied list of column names. Both methods rebuild the same
 * shared `_cashReportColumns` array, one `ReportColumnStructure` per name in list order, so
 * whichever method runs last decides the columns in use. The limit statement sets only the name
 * and header text. The unsettled position report also sets width, alignment, a left flag, a fixed
 * arrangement order for known names and the `IsDDColumn` flag. Any exception raised inside a
 * method's `try` block is written to the error log and not rethrown.
 */
using System;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        /// <summary>
        /// Replaces `_cashReportColumns` with one entry per name in `CashOrderReportColumnsNew`,
        /// setting `ColumnName` and `HeaderName` and nothing else. Every named case assigns a
        /// header equal to the name it matched, and the default does the same, so the header always
        /// equals the input name.
        /// </summary>
        public void CreateCashLimitStatementReportColumns(List<string> CashOrderReportColumnsNew)
        {
            try
            {
                // The array is sized from the list and every slot is filled before the loop, so
                // the indexed writes below never meet a null element. A null list makes `Count`
                // throw here, and the catch block logs that exception.
                _cashReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
                for (int i = 0; i < _cashReportColumns.Length; i++)
                {
                    _cashReportColumns[i] = new ReportColumnStructure();
                }
                // `index` advances once per name, so slot i always describes the i-th name in the
                // list, including duplicates.
                Int32 index = 0;
                foreach (string columnName in CashOrderReportColumnsNew)
                {
                    _cashReportColumns[index].ColumnName = columnName;
                    switch (columnName)
                    {

                        case "Date":

                            _cashReportColumns[index].HeaderName = "Date";

                            break;


                        case "SAM":

                            _cashReportColumns[index].HeaderName = "SAM";

                            break;

                        case "Opening Balance":

                            _cashReportColumns[index].HeaderName = "Opening Balance";

                            break;

                        case "Payin":

                            _cashReportColumns[index].HeaderName = "Payin";

                            break;

                        case "Totals(Utilized Amt)":

                            _cashReportColumns[index].HeaderName = "Totals(Utilized Amt)";

                            break;

                        case "Payout(Pay)":

                            _cashReportColumns[index].HeaderName = "Payout(Pay)";

                            break;

                        case "L M Released(Rel)":

                            _cashReportColumns[index].HeaderName = "L M Released(Rel)";
                            break;

                        case "M M Released(Rel)":

                            _cashReportColumns[index].HeaderName = "M M Released(Rel)";

                            break;

                        case "On Table Released(Rel)":

                            _cashReportColumns[index].HeaderName = "On Table Released(Rel)";

                            break;

                        case "Adjustment":

                            _cashReportColumns[index].HeaderName = "Adjustment";

                            break;

                        case "Available Margin":

                            _cashReportColumns[index].HeaderName = "Available Margin";

                            break;

                        case "Total Avail Margin":

                            _cashReportColumns[index].HeaderName = "Total Avail Margin";

                            break;

                        case "Closing Balance":

                            _cashReportColumns[index].HeaderName = "Closing Balance";

                            break;

                        // Names with no case of their own, such as "Remarks", also get their own
                        // name as header text.
                        default:

                            _cashReportColumns[index].HeaderName = columnName;

                            break;




                    }

                    index += 1;
                }
            }
            catch (Exception ex)
            {
                // On failure only the message is logged, and `_cashReportColumns` keeps whatever
                // was built before the exception.
                this.WriteErrorLog("Error while Creating Cash Limit Statement Report Columns :" + ex.Message);
            }

        }

        /// <summary>
        /// Replaces `_cashReportColumns` with one entry per name and sets width, alignment, header
        /// text and arrangement order for each. For example, ["Trade Date", "ISIN", "Price"] yields
        /// Trade Date as right aligned, long width, order 0; ISIN as left aligned, string width,
        /// IsLeft true, order 7; and Price as left aligned, long width, header "Price" from the
        /// default case.
        /// </summary>
        public void CreateCashUnSettlePositionReportColumns(List<string> CashOrderReportColumnsNew)
        {
            
                // These steps sit outside the `try`, so a null list throws to the caller here
                // instead of being logged.
                _cashReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
                for (int i = 0; i < _cashReportColumns.Length; i++)
                {
                    _cashReportColumns[i] = new ReportColumnStructure();
                }

                Int32 index = 0;
            try
            {
                foreach (string columnName in CashOrderReportColumnsNew)
                {
                    _cashReportColumns[index].ColumnName = columnName;
                    // The check covers both "Security Name" and "SecurityName". The switch below
                    // has a case only for "SecurityName", so "Security Name" gets string width and
                    // left alignment but takes its header from the default case.
                    if (columnName == "Symbol" || columnName == "Security Name" || columnName == "SecurityName" || columnName == "ISIN" || columnName == "Series" || columnName == "ValueDate")
                    {
                        // `IsLeft` is set only in this branch. The other branches leave it at its
                        // existing value.
                        _cashReportColumns[index].Width = (int)ReportColumnType.StringColumnWidth;
                        _cashReportColumns[index].Alignment = "Left";
                        _cashReportColumns[index].IsLeft = true;
                    }
                    else if (columnName == "Price")
                    {
                        // "Price" gets left alignment with the long width but does not get the
                        // `IsLeft` flag.
                        _cashReportColumns[index].Alignment = "Left";
                        _cashReportColumns[index].Width = (int)ReportColumnType.LongColumnWidth;
                    }
                    else
                    {
                        // Every other name, including all dates, quantities and values, is right
                        // aligned at the long width.
                        _cashReportColumns[index].Alignment = "Right";
                        _cashReportColumns[index].Width = (int)ReportColumnType.LongColumnWidth;
                    }
                    // The switch supplies header text, arrangement order and the `IsDDColumn`
                    // flag. Every branch, default included, sets `IsDDColumn` to true, so all
                    // columns of this report carry it.
                    switch (columnName)
                    {
                        case "Trade Date":

                            _cashReportColumns[index].HeaderName = "Trade Date";
                            // Known names map to fixed orders 0 through 13, from "Trade Date" to
                            // "SellValue". This order is independent of the name's position in the
                            // input list.
                            _cashReportColumns[index].ArrangeOrgOrder = 0;
                            _cashReportColumns[index].IsDDColumn = true;

                            break;


                        case "Pay In Date":

                            _cashReportColumns[index].HeaderName = "Pay In Date";
                            _cashReportColumns[index].ArrangeOrgOrder = 1;
                            _cashReportColumns[index].IsDDColumn = true;

                            break;

                        case "Pay Out Date":

                            _cashReportColumns[index].HeaderName = "Pay Out Date";
                            _cashReportColumns[index].ArrangeOrgOrder = 2;
                            _cashReportColumns[index].IsDDColumn = true;

                            break;

                        case "SettlementID":

                            // Some headers differ from the input name. "SettlementID" becomes
                            // "Settlement ID", and the quantity and value names gain spaces, so
                            // "BuyQty" becomes "Buy Qty".
                            _cashReportColumns[index].HeaderName = "Settlement ID";
                            _cashReportColumns[index].ArrangeOrgOrder = 3;
                            _cashReportColumns[index].IsDDColumn = true;

                            break;

                        case "Symbol":

                            _cashReportColumns[index].HeaderName = "Symbol";
                            _cashReportColumns[index].ArrangeOrgOrder = 4;
                            _cashReportColumns[index].IsDDColumn = true;

                            break;

                        case "SecurityName":

                            _cashReportColumns[index].HeaderName = "Security Name";
                            _cashReportColumns[index].ArrangeOrgOrder = 5;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "ValueDate":

                            _cashReportColumns[index].HeaderName = "Value Date";
                            _cashReportColumns[index].ArrangeOrgOrder = 6;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "ISIN":

                            _cashReportColumns[index].HeaderName = "ISIN";
                            _cashReportColumns[index].ArrangeOrgOrder = 7;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "Group":

                            _cashReportColumns[index].HeaderName = "Group";
                            _cashReportColumns[index].ArrangeOrgOrder = 8;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "Series":

                            _cashReportColumns[index].HeaderName = "Series";
                            _cashReportColumns[index].ArrangeOrgOrder = 9;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "BuyQty":

                            _cashReportColumns[index].HeaderName = "Buy Qty";
                            _cashReportColumns[index].ArrangeOrgOrder = 10;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "BuyValue":

                            _cashReportColumns[index].HeaderName = "Buy Value";
                            _cashReportColumns[index].ArrangeOrgOrder = 11;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "SellQty":

                            _cashReportColumns[index].HeaderName = "Sell Qty";
                            _cashReportColumns[index].ArrangeOrgOrder = 12;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        case "SellValue":

                            _cashReportColumns[index].HeaderName = "Sell Value";
                            _cashReportColumns[index].ArrangeOrgOrder = 13;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;

                        // Unknown names keep their own text as header and get no `ArrangeOrgOrder`
                        // assignment, so the value stays whatever a new `ReportColumnStructure`
                        // holds.
                        default:

                            _cashReportColumns[index].HeaderName = columnName;
                            _cashReportColumns[index].IsDDColumn = true;
                            break;


                    }

                    index += 1;

                }
            }

            catch (Exception ex)
            {
                // Only exceptions raised while filling the already allocated entries reach this
                // log call.
                this.WriteErrorLog("Error while Creating Unsettle Position Report Columns :" + ex.Message);
            }

        }

    }
}
