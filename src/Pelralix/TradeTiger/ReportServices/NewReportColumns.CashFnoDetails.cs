/*
 * Builds the column definitions for several report grids: intraday limits, cash orders and trades,
 * and derivatives orders and trades. Each method allocates a ReportColumnStructure array, puts a
 * fresh instance in every slot, then sets each column's header, alignment and style name, and for
 * some columns boldness and mapping. Five methods use a fixed layout. The two methods that take a
 * List<string> build one column per name and pick its style from substrings of that name. Each
 * method writes only its own field and replaces the array held there, so a repeat call discards
 * the earlier columns and the methods can run in any order.
 */
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class NewReportColumns
    {
        #region CreateIntradayLimitColumnsHead

        /// <summary>
        /// Defines seven intraday limit columns with headers only and no MappingName. The three
        /// descriptive columns are left-aligned in the white style. The four limit amounts are
        /// right-aligned and bold, the first two green and the last two yellow. There is no
        /// try/catch, so an exception here reaches the caller after the field already points at the
        /// new array.
        /// </summary>
        public void CreateIntradayLimitColumnsAdmin()
        {
            // The length must cover the highest index written below (0 to 6). Adding a column
            // without raising it makes that assignment throw IndexOutOfRangeException.
            _intradayLimitColumn = new ReportColumnStructure[7];
            // If ReportColumnStructure is a reference type, a new array holds only nulls, and this
            // loop is what lets the property writes below succeed instead of throwing
            // NullReferenceException.
            for (var i = 0; i < _intradayLimitColumn.Length; i++)
            {
                _intradayLimitColumn[i] = new ReportColumnStructure();
            }
            _intradayLimitColumn[0].Header = @"Account";
            _intradayLimitColumn[0].TextAlignmentValue = TextAlignment.Left;
            _intradayLimitColumn[0].TextColor = "WhiteTextLabel";
            _intradayLimitColumn[1].Header = @"TransactionTime";
            _intradayLimitColumn[1].TextAlignmentValue = TextAlignment.Left;
            _intradayLimitColumn[1].TextColor = "WhiteTextLabel";
            _intradayLimitColumn[2].Header = @"Sell Value";
            _intradayLimitColumn[2].TextAlignmentValue = TextAlignment.Left;
            _intradayLimitColumn[2].TextColor = "WhiteTextLabel";
            _intradayLimitColumn[3].Header = @"Intraday Limit";
            _intradayLimitColumn[3].TextAlignmentValue = TextAlignment.Right;
            _intradayLimitColumn[3].TextColor = "GreenTextLabel";
            // IsBold is set only on the four limit columns; the first three keep whatever default
            // ReportColumnStructure gives it.
            _intradayLimitColumn[3].IsBold = true;
            _intradayLimitColumn[4].Header = @"Consumed Limit";
            _intradayLimitColumn[4].TextAlignmentValue = TextAlignment.Right;
            _intradayLimitColumn[4].TextColor = "GreenTextLabel";
            _intradayLimitColumn[4].IsBold = true;
            _intradayLimitColumn[5].Header = @"Balance Limit";
            _intradayLimitColumn[5].TextAlignmentValue = TextAlignment.Right;
            _intradayLimitColumn[5].TextColor = "YellowTextLabel";
            _intradayLimitColumn[5].IsBold = true;
            _intradayLimitColumn[6].Header = @"Settlement";
            _intradayLimitColumn[6].TextAlignmentValue = TextAlignment.Right;
            _intradayLimitColumn[6].TextColor = "YellowTextLabel";
            _intradayLimitColumn[6].IsBold = true;
        }

        #endregion

        #region CreateCashOrderDetailsColumns

        /// <summary>
        /// Defines eleven cash order columns. This is the only fixed layout here that sets
        /// MappingName and SetValue. MappingName often differs from the header: column 0 is headed
        /// Order ID but maps O_Id, and column 9 is headed Order Type but maps OrderType_MKT.
        /// </summary>
        public void CreateCashOrderDetailsColumns()
        {
            // Indices 0 to 10 are written below, so this length of 11 must change together with
            // any added or removed column.
            _cashOrderDetailsColumn = new ReportColumnStructure[11];
            for (var i = 0; i < _cashOrderDetailsColumn.Length; i++)
            {
                _cashOrderDetailsColumn[i] = new ReportColumnStructure();
            }
            _cashOrderDetailsColumn[0].Header = @"Order ID";
            _cashOrderDetailsColumn[0].MappingName = @"O_Id";
            _cashOrderDetailsColumn[0].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[0].TextColor = "WhiteTextLabel";
            // SetValue equals the array index for every column except the first and third, which
            // hold 2 and 0. Across the whole array the values 0 to 10 each still occur exactly
            // once, so a new column should take an unused value.
            _cashOrderDetailsColumn[0].SetValue = 2;
            _cashOrderDetailsColumn[1].Header = @"Exchange Order ID";
            _cashOrderDetailsColumn[1].MappingName = @"OrderNumber";
            _cashOrderDetailsColumn[1].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[1].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[1].SetValue = 1;
            _cashOrderDetailsColumn[2].Header = @"Order Time";
            _cashOrderDetailsColumn[2].MappingName = @"TransactionTime";
            _cashOrderDetailsColumn[2].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[2].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[2].SetValue = 0;
            _cashOrderDetailsColumn[3].Header = @"L.U.T.";
            _cashOrderDetailsColumn[3].MappingName = @"LastUpdatedTime";
            _cashOrderDetailsColumn[3].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[3].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[3].SetValue = 3;
            _cashOrderDetailsColumn[4].Header = @"Exchange";
            _cashOrderDetailsColumn[4].MappingName = @"Exchange";
            _cashOrderDetailsColumn[4].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[4].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[4].SetValue = 4;
            _cashOrderDetailsColumn[5].Header = @"Symbol";
            _cashOrderDetailsColumn[5].MappingName = @"TradeSymbol";
            // Symbol, B.S and Qty are right-aligned with the green or yellow style. Price and the
            // columns after it go back to left-aligned white.
            _cashOrderDetailsColumn[5].TextAlignmentValue = TextAlignment.Right;
            _cashOrderDetailsColumn[5].TextColor = "GreenTextLabel";
            _cashOrderDetailsColumn[5].SetValue = 5;
            _cashOrderDetailsColumn[6].Header = @"B.S";
            _cashOrderDetailsColumn[6].MappingName = @"BuySell";
            _cashOrderDetailsColumn[6].TextAlignmentValue = TextAlignment.Right;
            _cashOrderDetailsColumn[6].TextColor = "YellowTextLabel";
            _cashOrderDetailsColumn[6].SetValue = 6;
            _cashOrderDetailsColumn[7].Header = @"Qty";
            _cashOrderDetailsColumn[7].MappingName = @"OrderQty";
            _cashOrderDetailsColumn[7].TextAlignmentValue = TextAlignment.Right;
            _cashOrderDetailsColumn[7].TextColor = "YellowTextLabel";
            _cashOrderDetailsColumn[7].SetValue = 7;
            _cashOrderDetailsColumn[8].Header = @"Price";
            _cashOrderDetailsColumn[8].MappingName = @"Price";
            _cashOrderDetailsColumn[8].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[8].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[8].SetValue = 8;
            _cashOrderDetailsColumn[9].Header = @"Order Type";
            _cashOrderDetailsColumn[9].MappingName = @"OrderType_MKT";
            _cashOrderDetailsColumn[9].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[9].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[9].SetValue = 9;
            _cashOrderDetailsColumn[10].Header = @"Order Status";
            _cashOrderDetailsColumn[10].MappingName = @"Status";
            _cashOrderDetailsColumn[10].TextAlignmentValue = TextAlignment.Left;
            _cashOrderDetailsColumn[10].TextColor = "WhiteTextLabel";
            _cashOrderDetailsColumn[10].SetValue = 10;
        }
        #endregion

        #region CreateCashTradeDetailsColumns

        /// <summary>
        /// Defines thirteen cash trade columns with header, alignment and style name only. No
        /// MappingName, SetValue or IsBold is set here.
        /// </summary>
        public void CreateCashTradeDetailsColumns()
        {
            // The catch passes the message and stack trace to Globals.LogError and swallows the
            // exception, so the caller gets no signal of failure. A failure after the allocation
            // leaves the field holding a partly configured array.
            try
            {
                _cashTradeDetailsColumn = new ReportColumnStructure[13];
                for (var i = 0; i < _cashTradeDetailsColumn.Length; i++)
                {
                    _cashTradeDetailsColumn[i] = new ReportColumnStructure();
                }
                _cashTradeDetailsColumn[0].Header = @"Exchange Trade ID";
                _cashTradeDetailsColumn[0].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[0].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[1].Header = @"Order Status";
                _cashTradeDetailsColumn[1].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[1].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[2].Header = @"Trade Time";
                _cashTradeDetailsColumn[2].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[2].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[3].Header = @"Order Time";
                _cashTradeDetailsColumn[3].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[3].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[4].Header = @"Order Src.";
                _cashTradeDetailsColumn[4].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[4].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[5].Header = @"Symbol";
                _cashTradeDetailsColumn[5].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[5].TextColor = "WhiteTextLabel";
                // Only Option, B.S and Qty are right-aligned with a coloured style; every other
                // trade column is left-aligned white.
                _cashTradeDetailsColumn[6].Header = @"Option";
                _cashTradeDetailsColumn[6].TextAlignmentValue = TextAlignment.Right;
                _cashTradeDetailsColumn[6].TextColor = "GreenTextLabel";
                _cashTradeDetailsColumn[7].Header = @"B.S";
                _cashTradeDetailsColumn[7].TextAlignmentValue = TextAlignment.Right;
                _cashTradeDetailsColumn[7].TextColor = "YellowTextLabel";
                _cashTradeDetailsColumn[8].Header = @"Qty";
                _cashTradeDetailsColumn[8].TextAlignmentValue = TextAlignment.Right;
                _cashTradeDetailsColumn[8].TextColor = "YellowTextLabel";
                _cashTradeDetailsColumn[9].Header = @"Trade Price";
                _cashTradeDetailsColumn[9].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[9].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[10].Header = @"LMT-MKT";
                _cashTradeDetailsColumn[10].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[10].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[11].Header = @"Order Type";
                _cashTradeDetailsColumn[11].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[11].TextColor = "WhiteTextLabel";
                _cashTradeDetailsColumn[12].Header = @"Exchange";
                _cashTradeDetailsColumn[12].TextAlignmentValue = TextAlignment.Left;
                _cashTradeDetailsColumn[12].TextColor = "WhiteTextLabel";
            }
            catch (System.Exception ex)
            {
                Globals.LogError(@"Classname: NewReportColumns, CreateFNOTradeDetailsColumns() - ERROR" + @", " + ex.Message + @", " + ex.StackTrace);
            }
        }

        #endregion

        #region CreateDerivativesOrderDetailsColumns

        /// <summary>
        /// Defines eight derivatives order columns in the same style as the cash trade layout. It
        /// uses headers without mappings, right-aligned green or yellow for Symbol, B.S and Qty,
        /// and left-aligned white for the rest.
        /// </summary>
        public void CreateFNOOrderDetailsColumns()
        {
            try
            {
                // The eight slots match indices 0 to 7 written below.
                _fnoOrderDetailsColumn = new ReportColumnStructure[8];
                for (var i = 0; i < _fnoOrderDetailsColumn.Length; i++)
                {
                    _fnoOrderDetailsColumn[i] = new ReportColumnStructure();
                }
                _fnoOrderDetailsColumn[0].Header = @"Order ID";
                _fnoOrderDetailsColumn[0].TextAlignmentValue = TextAlignment.Left;
                _fnoOrderDetailsColumn[0].TextColor = "WhiteTextLabel";
                _fnoOrderDetailsColumn[1].Header = @"Exchange Order ID";
                _fnoOrderDetailsColumn[1].TextAlignmentValue = TextAlignment.Left;
                _fnoOrderDetailsColumn[1].TextColor = "WhiteTextLabel";
                _fnoOrderDetailsColumn[2].Header = @"Symbol";
                _fnoOrderDetailsColumn[2].TextAlignmentValue = TextAlignment.Right;
                _fnoOrderDetailsColumn[2].TextColor = "GreenTextLabel";
                _fnoOrderDetailsColumn[3].Header = @"B.S";
                _fnoOrderDetailsColumn[3].TextAlignmentValue = TextAlignment.Right;
                _fnoOrderDetailsColumn[3].TextColor = "YellowTextLabel";
                _fnoOrderDetailsColumn[4].Header = @"Qty";
                _fnoOrderDetailsColumn[4].TextAlignmentValue = TextAlignment.Right;
                _fnoOrderDetailsColumn[4].TextColor = "YellowTextLabel";
                _fnoOrderDetailsColumn[5].Header = @"Order Time";
                _fnoOrderDetailsColumn[5].TextAlignmentValue = TextAlignment.Left;
                _fnoOrderDetailsColumn[5].TextColor = "WhiteTextLabel";
                _fnoOrderDetailsColumn[6].Header = @"Last Updated Time";
                _fnoOrderDetailsColumn[6].TextAlignmentValue = TextAlignment.Left;
                _fnoOrderDetailsColumn[6].TextColor = "WhiteTextLabel";
                _fnoOrderDetailsColumn[7].Header = @"Exchange";
                _fnoOrderDetailsColumn[7].TextAlignmentValue = TextAlignment.Left;
                _fnoOrderDetailsColumn[7].TextColor = "WhiteTextLabel";
            }
            catch (System.Exception ex)
            {
                // The exception is logged and swallowed, so the method returns normally even when
                // the columns were not fully built.
                Globals.LogError(@"Classname: NewReportColumns, CreateFNOOrderDetailsColumns() - ERROR" + @", " + ex.Message + @", " + ex.StackTrace);
            }
        }
        #endregion

        #region CreateDerivativesOrderDetailsColumnsNew
        /// <summary>
        /// Builds one derivatives order column per name in deravihOrderDetailsNew, in list order.
        /// The name becomes both Header and MappingName, and its substrings choose the alignment
        /// and style. Per-name errors are logged and skipped by the inner catch. Errors before the
        /// loop, such as a null list, are logged by the outer catch.
        /// </summary>
        public void CreateFNOOrderDetailsColumnsNew(List<string> deravihOrderDetailsNew)
        {
            try
            {
                // The array length comes from the list. A null list throws here, before the field
                // is assigned, so the field keeps its previous array. An empty list yields a
                // zero-length array and both loops do nothing.
                _fnoOrderDetailsModifiedColumn = new ReportColumnStructure[deravihOrderDetailsNew.Count];

                for (var i = 0; i < _fnoOrderDetailsModifiedColumn.Length; i++)
                {
                    _fnoOrderDetailsModifiedColumn[i] = new ReportColumnStructure();
                }
                // count is the next slot to fill. It moves forward only after a name has been
                // fully applied, which is why it is kept apart from the foreach variable.
                var count = 0;
                foreach (var column in deravihOrderDetailsNew)
                {
                    try
                    {
                        // Header and MappingName are both the raw name, so whatever consumes
                        // MappingName must use the same strings as the list.
                        _fnoOrderDetailsModifiedColumn[count].Header = column;
                        _fnoOrderDetailsModifiedColumn[count].MappingName = column;
                        // String.Contains is ordinal and case-sensitive, and the Buy/Sell/Net test
                        // runs first. "Buy Qty" or "Net Value" becomes right-aligned, bold and
                        // yellow. "Exchange-Order-ID" becomes right-aligned green. A name holding
                        // both, such as "Net Exchange-Order-ID", takes the yellow bold branch.
                        // "buy qty" in lower case matches neither test.
                        if (column.Contains(@"Buy") || column.Contains(@"Sell") || column.Contains(@"Net"))
                        {
                            _fnoOrderDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Right;
                            _fnoOrderDetailsModifiedColumn[count].TextColor = "YellowTextLabel";
                            _fnoOrderDetailsModifiedColumn[count].IsBold = true;
                        }
                        else if (column.Contains(@"Exchange-Order-ID"))
                        {
                            // This branch is reached only when the name has none of Buy, Sell or
                            // Net, and it leaves IsBold at its default.
                            _fnoOrderDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Right;
                            _fnoOrderDetailsModifiedColumn[count].TextColor = "GreenTextLabel";
                        }
                        else
                        {
                            // Any other name, for example "Symbol", falls through to left-aligned
                            // white.
                            _fnoOrderDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Left;
                            _fnoOrderDetailsModifiedColumn[count].TextColor = "WhiteTextLabel";
                        }
                        // A null name sets Header and MappingName to null, then throws on Contains
                        // before this increment. The next name is then written into the same slot
                        // and overwrites it, and the last slot of the array keeps default values.
                        count++;
                    }
                    catch (System.Exception ex)
                    {
                        // The log entry includes the failing column name, and the loop goes on
                        // with the next name.
                        Globals.LogError(@"Classname: NewReportColumns, CreateFNOOrderDetailsColumnsNew() - ERROR " + column + @"" + @", " + ex.Message + @", " + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reached when the list itself is null or the allocation fails; the exception is
                // logged and swallowed.
                Globals.LogError(@"Classname: NewReportColumns, CreateFNOOrderDetailsColumns() - ERROR" + @", " + ex.Message + @", " + ex.StackTrace);
            }
        }
        #endregion

        #region CreateFNOTradeDetailsColumnsNew

        /// <summary>
        /// Applies the same per-name rules as the derivatives order version to
        /// deravihTradeDetailsNew and stores the result in its own field. Null, empty and failing
        /// names behave the same way.
        /// </summary>
        public void CreateFNOTradeDetailsColumnsNew(List<string> deravihTradeDetailsNew)
        {
            try
            {
                // As in the order version, a null list throws here before the field is replaced,
                // and an empty list gives a zero-length array.
                _fnoTradeDetailsModifiedColumn = new ReportColumnStructure[deravihTradeDetailsNew.Count];

                for (var i = 0; i < _fnoTradeDetailsModifiedColumn.Length; i++)
                {
                    _fnoTradeDetailsModifiedColumn[i] = new ReportColumnStructure();
                }
                var count = 0;
                foreach (var column in deravihTradeDetailsNew)
                {
                    try
                    {
                        _fnoTradeDetailsModifiedColumn[count].Header = column;
                        _fnoTradeDetailsModifiedColumn[count].MappingName = column;
                        // With the same ordered tests, "Sell Qty" becomes right-aligned bold
                        // yellow, "Exchange-Order-ID" becomes right-aligned green, and "Trade
                        // Time" becomes left-aligned white.
                        if (column.Contains(@"Buy") || column.Contains(@"Sell") || column.Contains(@"Net"))
                        {
                            _fnoTradeDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Right;
                            _fnoTradeDetailsModifiedColumn[count].TextColor = "YellowTextLabel";
                            _fnoTradeDetailsModifiedColumn[count].IsBold = true;
                        }
                        else if(column.Contains(@"Exchange-Order-ID"))
                        {
                            _fnoTradeDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Right;
                            _fnoTradeDetailsModifiedColumn[count].TextColor = "GreenTextLabel";
                        }
                        else
                        {
                            _fnoTradeDetailsModifiedColumn[count].TextAlignmentValue = TextAlignment.Left;
                            _fnoTradeDetailsModifiedColumn[count].TextColor = "WhiteTextLabel";
                        }
                        // Incremented only on success, so a failing name leaves its slot to be
                        // overwritten by the next name.
                        count++;
                    }
                    catch (System.Exception ex)
                    {
                        // The log entry includes the column name, and processing continues with
                        // the next one.
                        Globals.LogError(@"Classname: NewReportColumns, CreateFNOOrderDetailsColumns() - ERROR" + @", " + column + ex.Message + @", " + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Covers failures outside the per-name loop, such as a null list; the exception is
                // logged and the method returns normally.
                Globals.LogError(@"Classname: NewReportColumns, CreateFNOTradeDetailsColumnsNew() - ERROR" + @", " + ex.Message + @", " + ex.StackTrace);
            }
        }
        #endregion

        #region CreateDerivativesTradeDetailsColumns

        /// <summary>
        /// Defines sixteen derivatives trade columns with header, alignment and style name only. No
        /// mapping or boldness is set here.
        /// </summary>
        public void CreateFNOTradeDetailsColumns()
        {
            try
            {
                // Indices 0 to 15 are written below, so this length must change together with the
                // column list.
                _fnoTradeDetailsColumn = new ReportColumnStructure[16];
                for (var i = 0; i < _fnoTradeDetailsColumn.Length; i++)
                {
                    _fnoTradeDetailsColumn[i] = new ReportColumnStructure();
                }

                _fnoTradeDetailsColumn[0].Header = @"Exchange Trade ID";
                _fnoTradeDetailsColumn[0].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[0].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[1].Header = @"Symbol";
                _fnoTradeDetailsColumn[1].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[1].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[2].Header = @"Order Time";
                _fnoTradeDetailsColumn[2].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[2].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[3].Header = @"Trade Time";
                _fnoTradeDetailsColumn[3].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[3].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[4].Header = @"Order Src.";
                _fnoTradeDetailsColumn[4].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[4].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[5].Header = @"Expiry";
                _fnoTradeDetailsColumn[5].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[5].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[6].Header = @"Symbol";
                // Slots 6 to 8 are the only right-aligned, coloured ones in this layout, green for
                // this one and yellow for LEG and Strike. The two columns with the header Symbol
                // are told apart only by index.
                _fnoTradeDetailsColumn[6].TextAlignmentValue = TextAlignment.Right;
                _fnoTradeDetailsColumn[6].TextColor = "GreenTextLabel";
                _fnoTradeDetailsColumn[7].Header = @"LEG";
                _fnoTradeDetailsColumn[7].TextAlignmentValue = TextAlignment.Right;
                _fnoTradeDetailsColumn[7].TextColor = "YellowTextLabel";
                _fnoTradeDetailsColumn[8].Header = @"Strike";
                _fnoTradeDetailsColumn[8].TextAlignmentValue = TextAlignment.Right;
                _fnoTradeDetailsColumn[8].TextColor = "YellowTextLabel";
                _fnoTradeDetailsColumn[9].Header = @"Exchange";
                _fnoTradeDetailsColumn[9].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[9].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[10].Header = @"Complex Trd.";
                _fnoTradeDetailsColumn[10].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[10].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[11].Header = @"Ratio";
                _fnoTradeDetailsColumn[11].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[11].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[12].Header = @"Start";
                _fnoTradeDetailsColumn[12].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[12].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[13].Header = @"End";
                _fnoTradeDetailsColumn[13].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[13].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[14].Header = @"Diff.";
                _fnoTradeDetailsColumn[14].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[14].TextColor = "WhiteTextLabel";
                _fnoTradeDetailsColumn[15].Header = @"Pro/CLI";
                _fnoTradeDetailsColumn[15].TextAlignmentValue = TextAlignment.Left;
                _fnoTradeDetailsColumn[15].TextColor = "WhiteTextLabel";
            }
            catch (System.Exception ex)
            {
                // Logs and swallows the exception. A failure after the allocation leaves the field
                // with a partly configured array.
                Globals.LogError(@"Classname: NewReportColumns, CreateFNOTradeDetailsColumns() - ERROR" + @", " + ex.Message + @", " + ex.StackTrace);
            }
        }
        #endregion
    }
}
