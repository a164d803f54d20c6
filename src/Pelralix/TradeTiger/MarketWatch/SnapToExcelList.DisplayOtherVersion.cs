/*
 * Writes a snapshot of the market watch grid into an Excel workbook through COM interop. Display
 * reads the visible grid columns on the UI thread, puts their translated headers in row 8 and one
 * row per market watch item from row 9 down, tints some price headers, and fills fixed labels in
 * column A, rows 2 to 6. On a call while isnew is set it also builds linkWorksheet, whose header
 * cells are formulas and whose data cells are paste links back to the main sheet, and then clears
 * isnew. Every step runs under locker and reuses the class fields worksheet, range and rowsCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList
    {
        /// <summary>
        /// Rebuilds the main sheet from the current grid state on every call, and builds the link
        /// sheet only while isnew is true. It returns nothing and does not rethrow: any failure
        /// goes to the general exception handler, and cells already written stay as they are.
        /// </summary>
        private void Display()
        {
            try
            {
                // The lock makes concurrent calls run one at a time. They all reassign the shared
                // worksheet and range fields, so without it one call could write its values into a
                // range chosen by another.
                lock (locker)
                {
                    List<Tuple<object, string, int>> visibleColumn = null;

                    // The DevExpress grid columns belong to the dispatcher thread, so reading them
                    // from another thread must go through Invoke. Invoke is synchronous, which
                    // means visibleColumn is filled before the next step runs.
                    if (marketWatchItems_List.Dispatcher.CheckAccess() == false)
                    {
                        marketWatchItems_List.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                        {
                            // Each tuple holds the column's FieldName, its header text passed
                            // through LanguageManager, and its VisibleIndex. Later steps use the
                            // translated header (Item2) to choose the value and VisibleIndex
                            // (Item3) as the array column.
                            visibleColumn = marketWatchItems_List.grdView.Columns.Where(x => x.Visible == true).Select(x => new Tuple<object, string, int>(x.FieldName, LanguageManager.GetTranslation(x.Header.ToStringValue()), x.VisibleIndex)).ToList();
                        }));
                    }
                    else
                    {
                        visibleColumn = marketWatchItems_List.grdView.Columns.Where(x => x.Visible == true).Select(x => new Tuple<object, string, int>(x.FieldName, LanguageManager.GetTranslation(x.Header.ToStringValue()), x.VisibleIndex)).ToList();
                    }
                    // This guards the case where the list was never assigned. A grid with no
                    // visible columns gives an empty list instead and carries on, with zero-width
                    // arrays.
                    if (visibleColumn == null)
                        return;

                    int visibleCount = visibleColumn.Count;
                    // Row 8 is the header row, and data starts on row 9. Several addresses further
                    // down ("A8", "A9", i + 8) are hardcoded to this layout.
                    int currentRow = 8;

                    // The header texts are copied into a one-dimensional array, in the order the
                    // grid's Columns collection lists the visible columns. Assigning a
                    // one-dimensional array to a one-row Excel range fills it from left to right.
                    string[] colArr = new string[visibleCount];
                    for (int j = 0; j < visibleColumn.Count; j++)
                        colArr[j] = visibleColumn[j].Item2;

                    // The result of Cells for the visible column count is joined with row numbers
                    // to give the right-hand end of each header and data range, so every range
                    // spans exactly visibleCount columns.
                    object cell = this.Cells("A", visibleCount);
                    // The target sheet is whichever sheet is active at this moment, taken again on
                    // each call. Activating another sheet between calls therefore redirects the
                    // next snapshot there.
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.ActiveSheet;
                    // This is the header range from A8 to the last visible column on row 8.
                    range = worksheet.Range["A8", string.Concat(cell, currentRow)];
                    range.Value = colArr;
                    // Header wrapping is applied after the values are set, so long translated
                    // headers wrap within their cells.
                    WrapExcelText(range);
                    currentRow++;

                    // The colour checks compare against the translated header text. They only fire
                    // when the translation is exactly "Open", "High", "Low" or "Prev". IndexOf + 1
                    // turns the zero-based array position into Excel's one-based column number on
                    // row 8.
                    if (colArr.Contains("Open"))
                    {
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[8, colArr.ToList().IndexOf("Open") + 1];
                        range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.Open;
                    }
                    if (colArr.Contains("High"))
                    {
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[8, colArr.ToList().IndexOf("High") + 1];
                        range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.High;
                    }
                    if (colArr.Contains("Low"))
                    {
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[8, colArr.ToList().IndexOf("Low") + 1];
                        range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.High;
                    }
                    if (colArr.Contains("Prev"))
                    {
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[8, colArr.ToList().IndexOf("Prev") + 1];
                        range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.Prev;
                    }

                    // The items are read from the list control directly, without the dispatcher.
                    // Only the column metadata above is marshalled to the UI thread.
                    marketWatchItems = marketWatchItems_List.marketWatchItems;
                    int itemsCount = marketWatchItems.Count();
                    int i = 0;
                    // The second dimension of the value array is one less than what NoOfColumns()
                    // returns, while the first dimension is the item count. Every VisibleIndex
                    // written below has to be below this size.
                    rowsCount = NoOfColumns() - 1;
                    // The whole block is built as a two-dimensional array so that it can be sent
                    // to Excel in one Range.Value assignment. Writing cell by cell would mean one
                    // COM call per cell.
                    object[,] excelArray = new object[itemsCount, rowsCount];

                    foreach (var item in marketWatchItems)
                    {
                        // An item with an empty Script gets no values, but i still moves forward
                        // at the end of the loop body. Its row stays blank, and each later item
                        // keeps the sheet row that matches its position in the list.
                        if (item.Script.Length > 0)
                        {
                            // Each visible column writes into the array column given by its
                            // VisibleIndex, not by its position in visibleColumn. A header text
                            // that matches no case below leaves its cell null, which shows as an
                            // empty cell.
                            foreach (var column in visibleColumn)
                            {
                                // The switch maps header texts to item properties. Because it
                                // compares the translated header, a column whose translation
                                // differs from these literal strings also stays empty.
                                switch (column.Item2)
                                {
                                    case "Script":
                                        excelArray[i, column.Item3] = item.Script;
                                        break;
                                    case "Bid Price":
                                        excelArray[i, column.Item3] = item.BidPrice;
                                        break;
                                    case "Bid Qty":
                                        excelArray[i, column.Item3] = item.BidQty;
                                        break;
                                    case "Total Best Bid Qty":
                                        excelArray[i, column.Item3] = item.TotalBestBidQty;
                                        break;
                                    case "LTP":
                                        // LTP is rounded to two decimals by formatting with "F2"
                                        // and parsing back, and the rounded value is stored on the
                                        // item itself, so the grid's item also changes. For
                                        // example, 123.456 becomes "123.46" and then 123.46f. Both
                                        // the formatting and the parsing use the current culture,
                                        // so the round trip matches.
                                        item.LTP = (float)Convert.ToDouble(item.LTP.ToString("F2"));
                                        excelArray[i, column.Item3] = item.LTP;
                                        break;
                                    case "Ask Price":
                                        excelArray[i, column.Item3] = item.AskPrice;
                                        break;
                                    case "Ask Qty":
                                        excelArray[i, column.Item3] = item.AskQty;
                                        break;
                                    case "Total Best Offer Qty":
                                        excelArray[i, column.Item3] = item.TotalBestOfferQty;
                                        break;
                                    case "Last Traded Time":
                                        // The DateTime is converted to an OLE Automation date, a
                                        // double that Excel stores as a date serial. Writing the
                                        // DateTime object directly would be marshalled
                                        // differently.
                                        excelArray[i, column.Item3] = item.LastTradedTime.ToOADate();
                                        break;
                                    case "Open":
                                        excelArray[i, column.Item3] = item.Open;
                                        break;
                                    case "High":
                                        excelArray[i, column.Item3] = item.High;
                                        break;
                                    case "Low":
                                        excelArray[i, column.Item3] = item.Low;
                                        break;
                                    case "Prev":
                                        excelArray[i, column.Item3] = item.Prev;
                                        break;
                                    case "LTT":
                                        excelArray[i, column.Item3] = item.LTT;
                                        break;
                                    case "Volume":
                                        excelArray[i, column.Item3] = item.Volume;
                                        break;
                                    case "AvgPrice":
                                        excelArray[i, column.Item3] = item.AvgPrice;
                                        break;
                                    case "Tick Time":
                                        excelArray[i, column.Item3] = item.TickTime;
                                        break;
                                    case "Change":
                                        excelArray[i, column.Item3] = item.Change;
                                        break;
                                    case "Net Chg %":
                                        excelArray[i, column.Item3] = item.NetChgPer;
                                        break;
                                    case "TBQ":
                                        excelArray[i, column.Item3] = item.TBQ;
                                        break;
                                    case "TSQ":
                                        excelArray[i, column.Item3] = item.TSQ;
                                        break;
                                    case "Number.of.Trades":
                                        excelArray[i, column.Item3] = item.NumberOfTrades;
                                        break;
                                    case "YClose":
                                        excelArray[i, column.Item3] = item.YClose;
                                        break;
                                    case "UCL":
                                        excelArray[i, column.Item3] = item.UCL;
                                        break;
                                    case "LCL":
                                        excelArray[i, column.Item3] = item.LCL;
                                        break;
                                    case "52H":
                                        excelArray[i, column.Item3] = item.Hi_52W;
                                        break;
                                    case "52L":
                                        excelArray[i, column.Item3] = item.Low_52W;
                                        break;
                                    case "Life Time High":
                                        excelArray[i, column.Item3] = item.LifeTime_High;
                                        break;
                                    case "Life Time Low":
                                        excelArray[i, column.Item3] = item.LifeTime_Low;
                                        break;
                                    case "Quick TBQ":
                                        excelArray[i, column.Item3] = item.QuickTBQ;
                                        break;
                                    case "Quick TSQ":
                                        excelArray[i, column.Item3] = item.QuickTSQ;
                                        break;
                                    case "Lot Size":
                                        excelArray[i, column.Item3] = item.LotSize;
                                        break;
                                    case "Strike Price":
                                        excelArray[i, column.Item3] = item.StrikePrice;
                                        break;
                                    case "Opt Type":
                                        excelArray[i, column.Item3] = item.Opt_Type;
                                        break;
                                    case "Opt Type Str":
                                        excelArray[i, column.Item3] = item.Opt_Type_Str;
                                        break;
                                    case "Industry":
                                        excelArray[i, column.Item3] = item.Industry;
                                        break;
                                    case "Extreme Debit Point":
                                        excelArray[i, column.Item3] = item.ExtremeDebitPoint;
                                        break;
                                    case "Extreme Credit Point":
                                        excelArray[i, column.Item3] = item.ExtremeCreditPoint;
                                        break;
                                    case "FreezQty":
                                        excelArray[i, column.Item3] = item.FreezQty;
                                        break;
                                    case "No of Updates":
                                        excelArray[i, column.Item3] = item.NoOfUpdates;
                                        break;
                                    case "Active Updation":
                                        excelArray[i, column.Item3] = item.IsActiveUpdation;
                                        break;
                                    case "Satellite Throughput":
                                        excelArray[i, column.Item3] = item.SatelliteThroughput;
                                        break;
                                    case "Prev To Open":
                                        excelArray[i, column.Item3] = item.PrevToOpen;
                                        break;
                                    case "Square Off Expiry Days":
                                        excelArray[i, column.Item3] = item.SquareOfExpiryDays;
                                        break;
                                    case "NSTBQ":
                                        excelArray[i, column.Item3] = item.NSTBQ;
                                        break;
                                    case "NSTSQ":
                                        excelArray[i, column.Item3] = item.NSTSQ;
                                        break;
                                    case "Margin Required":
                                        excelArray[i, column.Item3] = item.MarginRequired;
                                        break;
                                    case "VTT":
                                        excelArray[i, column.Item3] = item.VTT;
                                        break;
                                    case "ATP":
                                        excelArray[i, column.Item3] = item.ATP;
                                        break;
                                    case "NSE Broadcast Time":
                                        excelArray[i, column.Item3] = item.NSE_BROdcast_Time;
                                        break;
                                    case "Bid Order Count":
                                        excelArray[i, column.Item3] = item.BidCount;
                                        break;
                                    case "Ask Order Count":
                                        excelArray[i, column.Item3] = item.AskCount;
                                        break;
                                    case "Call Count":
                                        excelArray[i, column.Item3] = item.CallCount;
                                        break;
                                    case "Put Count":
                                        excelArray[i, column.Item3] = item.PutCount;
                                        break;
                                    case "FetcherItemRefd":
                                        excelArray[i, column.Item3] = item.FetcherItemRefd;
                                        break;
                                    case "Call TBQ":
                                        excelArray[i, column.Item3] = item.CallTBQ;
                                        break;
                                    case "Call TSQ":
                                        excelArray[i, column.Item3] = item.CallTSQ;
                                        break;
                                    case "Put TBQ":
                                        excelArray[i, column.Item3] = item.PutTBQ;
                                        break;
                                    case "Put TSQ":
                                        excelArray[i, column.Item3] = item.PutTSQ;
                                        break;
                                    case "Call Close":
                                        excelArray[i, column.Item3] = item.CallClose;
                                        break;
                                    case "Put Close":
                                        excelArray[i, column.Item3] = item.PutClose;
                                        break;
                                    case "PC":
                                        excelArray[i, column.Item3] = item.PC;
                                        break;
                                    case "Index Instruments":
                                        excelArray[i, column.Item3] = item.Index_Instruments;
                                        break;
                                    case "Position":
                                        excelArray[i, column.Item3] = item.Net_Position;
                                        break;
                                    case "BC":
                                        excelArray[i, column.Item3] = item.BC;
                                        break;
                                    case "SC":
                                        excelArray[i, column.Item3] = item.SC;
                                        break;
                                    case "BV":
                                        excelArray[i, column.Item3] = item.BV;
                                        break;
                                    case "SV":
                                        excelArray[i, column.Item3] = item.SV;
                                        break;
                                    case "BA":
                                        excelArray[i, column.Item3] = item.BA;
                                        break;
                                    case "SA":
                                        excelArray[i, column.Item3] = item.SA;
                                        break;
                                    case "Floor":
                                        excelArray[i, column.Item3] = item.Floor;
                                        break;
                                    case "Ceiling":
                                        excelArray[i, column.Item3] = item.Ceiling;
                                        break;
                                    case "Commodity":
                                        excelArray[i, column.Item3] = item.Commodity;
                                        break;
                                    case "Avg Price Preclose":
                                        excelArray[i, column.Item3] = item.AvgPricePreclose;
                                        break;
                                    case "Postclose Net Price Change":
                                        excelArray[i, column.Item3] = item.PostcloseNetPriceChange;
                                        break;
                                    case "Postclose Net":
                                        excelArray[i, column.Item3] = item.PostcloseNet;
                                        break;
                                    case "Postclose Sell Order":
                                        excelArray[i, column.Item3] = item.PostcloseSel;
                                        break;
                                    case "Postclose Buy Order":
                                        excelArray[i, column.Item3] = item.PostcloseBuy;
                                        break;
                                    case "Gain (Open)":
                                        excelArray[i, column.Item3] = item.GainOpen;
                                        break;
                                    case "Gain (Prev)":
                                        excelArray[i, column.Item3] = item.GainPrev;
                                        break;
                                    case "Average":
                                        excelArray[i, column.Item3] = item.Average;
                                        break;
                                    case "Net Chg % Preclose":
                                        excelArray[i, column.Item3] = item.NetChgPerPreclose;
                                        break;
                                }
                            }
                        }
                        // i counts every item, including the skipped blank ones. After the loop it
                        // equals itemsCount, and it sets the last data row as i + 8.
                        i++;
                    }

                    // The data range runs from A9 to the last visible column on row i + 8. For
                    // example, three items fill rows 9 to 11. If there are no items, i is 0 and
                    // the end row is 8, so the range reaches up into the header row.
                    range = worksheet.Range["A9", string.Concat(cell, i + 8)];
                    // One assignment transfers the whole value array. Excel places array element
                    // [r, c] at row 9 + r and column 1 + c of the range.
                    range.Value = excelArray;

                    object headerColumn = this.Cells("A", 1);
                    // Passing Missing.Value as the second argument makes this a single-cell range.
                    // The label rows 2 to 6 all sit in the column returned by Cells("A", 1).
                    range = worksheet.Range[string.Concat(headerColumn, 2), System.Reflection.Missing.Value];
                    range.Font.Bold = true;
                    // Row 2 gets the "Export Data" title. Unlike rows 3 to 6, it skips
                    // FormatExcelCell and only gets bold text.
                    range.Value = "Export Data";

                    headerColumn = this.Cells("A", 1);
                    range = worksheet.Range[string.Concat(headerColumn, 3), System.Reflection.Missing.Value];
                    FormatExcelCell(range);
                    range.Font.Bold = true;
                    range.Value = "Note 1";

                    headerColumn = this.Cells("A", 1);
                    range = worksheet.Range[string.Concat(headerColumn, 4), System.Reflection.Missing.Value];
                    FormatExcelCell(range);
                    range.Font.Bold = true;
                    range.Value = "Note 2";

                    headerColumn = this.Cells("A", 1);
                    range = worksheet.Range[string.Concat(headerColumn, 5), System.Reflection.Missing.Value];
                    FormatExcelCell(range);
                    range.Font.Bold = true;
                    range.Value = "Note 3";

                    headerColumn = this.Cells("A", 1);
                    range = worksheet.Range[string.Concat(headerColumn, 6), System.Reflection.Missing.Value];
                    FormatExcelCell(range);
                    range.Font.Bold = true;
                    range.Value = "Note 4";

                    // The link sheet is built only on a call where isnew is true, and isnew is
                    // cleared at the end of this block. Later calls only refresh the main sheet,
                    // which the link sheet reads through its links. linkWorksheet must already
                    // exist before that call.
                    if (isnew)
                    {
                        bool sheetWasActive = false;
                        // The loop runs one-based to match Excel column numbers. Each header cell
                        // on row 8 of the link sheet becomes a formula pointing at the same
                        // address on the sheet named Sheet1.
                        for (int col = 1; col <= visibleColumn.Count; col++)
                        {
                            object colName = this.Cells("A", col);
                            range = linkWorksheet.Range[string.Concat(colName, 8), System.Reflection.Missing.Value];
                            // The formula joins "=Sheet1!", the column from Cells and row 8, so
                            // the link header follows whatever the main sheet's header holds. This
                            // only resolves when the main sheet's name is exactly Sheet1.
                            range.Formula = "=Sheet1!" + colName + 8;
                            WrapExcelText(range);
                        }

                        headerColumn = this.Cells("A", 1);
                        range = linkWorksheet.Range[string.Concat(headerColumn, 2), System.Reflection.Missing.Value];
                        FormatExcelCell(range);
                        range.Font.Bold = true;
                        range.Value = "Export Data";

                        headerColumn = this.Cells("A", 1);
                        range = linkWorksheet.Range[string.Concat(headerColumn, 3), System.Reflection.Missing.Value];
                        FormatExcelCell(range);
                        range.Font.Bold = true;
                        range.Value = "Note 5";

                        headerColumn = this.Cells("A", 1);
                        range = linkWorksheet.Range[string.Concat(headerColumn, 4), System.Reflection.Missing.Value];
                        FormatExcelCell(range);
                        range.Font.Bold = true;
                        range.Value = "Note 6";

                        headerColumn = this.Cells("A", 1);
                        range = linkWorksheet.Range[string.Concat(headerColumn, 5), System.Reflection.Missing.Value];
                        FormatExcelCell(range);
                        range.Font.Bold = true;
                        range.Value = "Note 3";

                        headerColumn = this.Cells("A", 1);
                        range = linkWorksheet.Range[string.Concat(headerColumn, 6), System.Reflection.Missing.Value];
                        FormatExcelCell(range);
                        range.Font.Bold = true;
                        range.Value = "Note 7";

                        // These repeat the header colour rules on row 8 of the link sheet, so both
                        // sheets tint the same columns.
                        if (colArr.Contains("Open"))
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)linkWorksheet.Cells[8, colArr.ToList().IndexOf("Open") + 1];
                            range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.Open;
                        }
                        if (colArr.Contains("High"))
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)linkWorksheet.Cells[8, colArr.ToList().IndexOf("High") + 1];
                            range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.High;
                        }
                        if (colArr.Contains("Low"))
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)linkWorksheet.Cells[8, colArr.ToList().IndexOf("Low") + 1];
                            range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.High;
                        }
                        if (colArr.Contains("Prev"))
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)linkWorksheet.Cells[8, colArr.ToList().IndexOf("Prev") + 1];
                            range.Interior.ColorIndex = (int)Enums.ExcelColumnColors.Prev;
                        }

                        // The active sheet is recorded before the paste, because the paste has to
                        // activate the link sheet. Focus is given back afterwards only if the main
                        // sheet had it.
                        if (workbook.ActiveSheet == worksheet)
                            sheetWasActive = true;

                        // The current data block goes to the clipboard. The links cover only the
                        // rows present on this call, A9 to row i + 8, and rows added to the main
                        // sheet later are not linked.
                        worksheet.Range["A9", string.Concat(cell, i + 8)].Copy();
                        // The link sheet is activated first because Excel only allows Select on a
                        // range of the active sheet. Paste then places the content at that
                        // selection.
                        linkWorksheet.Activate();
                        linkWorksheet.Range["A9", string.Concat(cell, i + 8)].Select();
                        // Link: true pastes references to the source cells instead of their
                        // values. Every later Display call that rewrites the main sheet's data
                        // therefore also shows up on the link sheet.
                        linkWorksheet.Paste(Link: true);
                        // Selecting A1 replaces the large selection left by the paste, so the link
                        // sheet opens at its top-left cell.
                        linkWorksheet.Range["A1"].Select();
                        if (sheetWasActive)
                            worksheet.Activate();
                        // The clipboard mode is set once the paste is done.
                        excelApp.CutCopyMode = XlCutCopyMode.xlCopy;
                        // Clearing isnew here, as the last step of the block, means an exception
                        // anywhere earlier in the block leaves it set, and the next call tries to
                        // build the link sheet again.
                        isnew = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from the grid, the dispatcher or Excel COM ends up here. Only
                // its message is passed on, with an "Error Excel : " prefix, and the method then
                // returns normally.
                GeneralEvents.Reference.ExceptionHandler(this, "Error Excel : " + ex.Message);
            }
        }
    }
}
