/*
 * Writes a snapshot of the market watch grid into an Excel worksheet through Office interop, and
 * can then show the sheet. The visible grid columns set the layout: their captions, ordered by
 * VisibleIndex, form the header in row 8, and each tick from source becomes one row from row 9 on,
 * filled by mapping each column's FieldName to a Tick property. Column A rows 1 to 6 get fixed
 * bold labels, and a few columns get colored number formats chosen by header caption. The data is
 * built in a two-dimensional array and written in one call, and the fields m_HeaderArr,
 * m_FieldNames, m_SymbolList and m_RowCount are left filled after the call. Any exception is
 * reported through the error event instead of propagating.
 */
using System;
using System.Windows;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Documents;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        /// <summary>
        /// Builds the sheet in a fixed order: headers and column formats first, then the static
        /// labels, then the data block, then optionally the window. workSheet, excelApp,
        /// marketWatch and source are used without any check, so they must be set before the call.
        /// The header array must exist before the data loop because the FillDataInRow calls look up
        /// positions in it. isShowExcel only decides whether ShowWindow runs at the end.
        /// </summary>
        private void ExcelViewSnapshot(bool isShowExcel)
        {
            try
            {
                // The sheet width is the number of visible grid columns, because hidden ones have
                // a negative VisibleIndex. The code relies on visible indexes running from 0 to
                // colCount - 1, since they are used directly as positions in both the header and
                // data arrays; for example, 12 visible columns give arrays 12 wide.
                var colCount = marketWatch.grdView.Columns.Cast<GridColumn>().Count(c => c.VisibleIndex >= 0);
                // rowNos is the worksheet row of the header line, so the labels take rows 1 to 6,
                // row 7 stays empty and data starts at row 9; i later counts ticks and serves as
                // the data row offset.
                const int rowNos = 8; int i;
                // m_HeaderArr is recreated on every call, with one slot per visible column.
                m_HeaderArr = new string[colCount];
                foreach (GridColumn col in marketWatch.grdView.Columns)
                {
                    // Every column, visible or hidden, is logged by its FieldName.
                    GeneralEvents.Reference.FireLogEvent(this, "Column : " + col.FieldName);
                    // Headers are placed by VisibleIndex, not by the order of Columns, so column A
                    // of the sheet is the leftmost visible grid column. Hidden columns have a
                    // VisibleIndex of -1 and get no header.
                    if (col.VisibleIndex >= 0)
                        m_HeaderArr.SetValue(col.Header, col.VisibleIndex);
                    // m_FieldNames receives the FieldName of every column, hidden ones included,
                    // in Columns order rather than visible order, so its positions do not line up
                    // with m_HeaderArr or with the sheet columns.
                    m_FieldNames.Add(col.FieldName);
                }

                // The end column for the header range comes from AlphabetPosition with the count
                // of visible columns; the result is joined with a row number to form the end cell
                // address of a range that starts in column A.
                var lastCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", colCount);
                Range headerRange = workSheet.Range["A8", lastCellName?.ToString() + rowNos];
                // A one-dimensional array fills the range across a single row, so the caption at
                // array position k lands in the k-th cell counting from column A.
                headerRange.set_Value(Type.Missing, m_HeaderArr);
                // FormatCells is applied to the header row only; data rows get only the column
                // number formats below.
                FormatCells(headerRange);

                // These checks match header captions, not FieldNames, so a column whose caption
                // differs from these exact strings gets no color format. The column is the
                // caption's first index plus one, because Excel Cells indexes are 1-based; for
                // example, BuyPrice at array position 3 maps to sheet column 4, which is D.
                if (m_HeaderArr.Contains("BuyPrice"))
                {
                    headerRange = (Range)workSheet.Cells[rowNos, m_HeaderArr.ToList().IndexOf("BuyPrice") + 1];
                    // Formatting EntireColumn also covers the data rows written later. [Blue]0.00
                    // shows the value in blue with two decimals, while the quantity formats use 0
                    // for whole numbers.
                    headerRange.EntireColumn.NumberFormat = "[Blue]0.00";
                }
                if (m_HeaderArr.Contains("BuyQty"))
                {
                    headerRange = (Range)workSheet.Cells[rowNos, m_HeaderArr.ToList().IndexOf("BuyQty") + 1];
                    headerRange.EntireColumn.NumberFormat = "[Blue]0";
                }
                if (m_HeaderArr.Contains("TotalBuyQty"))
                {
                    headerRange = (Range)workSheet.Cells[rowNos, m_HeaderArr.ToList().IndexOf("TotalBuyQty") + 1];
                    headerRange.EntireColumn.NumberFormat = "[Blue]0";
                }
                if (m_HeaderArr.Contains("SellPrice"))
                {
                    headerRange = (Range)workSheet.Cells[rowNos, m_HeaderArr.ToList().IndexOf("SellPrice") + 1];
                    // SellPrice is shown in red with two decimals; every other sell column keeps
                    // the default format.
                    headerRange.EntireColumn.NumberFormat = "[Red]0.00";
                }

                //MarketWatch
                var staticCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1);
                // Labels go down column A, one per row from 1 to 6. Each is a single cell because
                // the second Range argument is Missing.Value.
                Range staticSheetRange = workSheet.Range[staticCellName?.ToString() + 1, Missing.Value];
                // The title in row 1 is made bold but does not go through FormatStaticCells,
                // unlike the labels below it.
                staticSheetRange.Font.Bold = true;
                staticSheetRange.set_Value(Type.Missing, "MarketWatch");

                //Exchange
                staticCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1);
                staticSheetRange = workSheet.Range[staticCellName?.ToString() + 2, Missing.Value];
                FormatStaticCells(staticSheetRange);
                staticSheetRange.Font.Bold = true;
                // Only the Exchange label also gets a 14-point font.
                staticSheetRange.Font.Size = 14;
                staticSheetRange.set_Value(Type.Missing, "Exchange");

                //Date
                staticCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1);
                staticSheetRange = workSheet.Range[staticCellName?.ToString() + 3, Missing.Value];
                FormatStaticCells(staticSheetRange);
                staticSheetRange.Font.Bold = true;
                staticSheetRange.set_Value(Type.Missing, "Date");

                //Time
                staticCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1);
                staticSheetRange = workSheet.Range[staticCellName?.ToString() + 4, Missing.Value];
                FormatStaticCells(staticSheetRange);
                staticSheetRange.Font.Bold = true;
                staticSheetRange.set_Value(Type.Missing, "Time");

                //Row Count
                staticCellName = AlphabetPosition("ABCDEFGHIJKLMNOPQRSTUVWXYZ", 1);
                staticSheetRange = workSheet.Range[staticCellName?.ToString() + 5, Missing.Value];
                FormatStaticCells(staticSheetRange);
                staticSheetRange.Font.Bold = true;
                staticSheetRange.set_Value(Type.Missing, "Row Count");

                //Open At
                staticSheetRange = workSheet.Range[staticCellName?.ToString() + 6, Missing.Value];
                FormatStaticCells(staticSheetRange);
                staticSheetRange.Font.Bold = true;
                staticSheetRange.set_Value(Type.Missing, "OpenAt");

                // Count() walks source once to size the array, and the foreach walks it again.
                // Because each tick takes one array row, source must yield the same number of
                // ticks both times.
                var rowCount = source.Count();
                i = 0;
                // Cells left unassigned stay null and come out empty in Excel. Empty-symbol rows
                // and unmapped fields appear this way.
                object[,] optArr = new object[rowCount, colCount];
                foreach (Tick tick in source)
                {
                    // A tick with an empty Symbol still takes a row and still advances i, but its
                    // row stays blank, so sheet rows stay in step with the order of source.
                    if (tick.Symbol.Length > 0)
                    {
                        // All columns are walked again for each tick, so the work grows as ticks
                        // times columns.
                        foreach (GridColumn col in marketWatch.grdView.Columns)
                        {
                            // Hidden columns have no place in the array and are skipped.
                            if (col.VisibleIndex < 0)
                                continue;
                            // The switch maps a grid FieldName to a Tick property. Most names
                            // match, but some differ: BuyPrice reads BuyPrice1, SellPrice reads
                            // SellPrice1, LowPriceRange reads DPRLow and YearlyHigh reads
                            // High52Wk. A FieldName with no case leaves its cell empty. Each value
                            // goes to the column's own VisibleIndex, so data columns sit under
                            // their headers.
                            switch (col.FieldName)
                            {
                                case "Exchange":
                                    optArr[i, col.VisibleIndex] = tick.Exchange;
                                    break;
                                case "Symbol":
                                    optArr[i, col.VisibleIndex] = tick.Symbol;
                                    break;
                                case "Series":
                                    optArr[i, col.VisibleIndex] = tick.Series;
                                    break;
                                case "CompanyName":
                                    optArr[i, col.VisibleIndex] = tick.CompanyName;
                                    break;
                                case "Product":
                                    optArr[i, col.VisibleIndex] = tick.Product;
                                    break;
                                case "Expiry":
                                    optArr[i, col.VisibleIndex] = tick.Expiry;
                                    break;
                                case "StrikePrice":
                                    // Several cases first call FillDataInRow, passing the row, the
                                    // array and the position of the matching caption in
                                    // m_HeaderArr. IndexOf gives -1 when no caption equals the
                                    // FieldName string. After that call returns, the next
                                    // assignment writes the cell at the column's VisibleIndex.
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("StrikePrice"));
                                    optArr[i, col.VisibleIndex] = tick.StrikePrice;
                                    break;
                                case "OptionType":
                                    optArr[i, col.VisibleIndex] = tick.OptionType;
                                    break;
                                case "BuyPrice":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("BuyPrice"));
                                    // The BuyPrice and BuyQty columns hold the first depth level,
                                    // BuyPrice1 and BuyQty1, while the numbered fields map to
                                    // levels 2 to 5.
                                    optArr[i, col.VisibleIndex] = tick.BuyPrice1;
                                    break;
                                case "BuyQty":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("BuyQty"));
                                    optArr[i, col.VisibleIndex] = tick.BuyQty1;
                                    break;
                                case "BuyPrice2":
                                    optArr[i, col.VisibleIndex] = tick.BuyPrice2;
                                    break;
                                case "Open":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Open"));
                                    optArr[i, col.VisibleIndex] = tick.Open;
                                    break;
                                case "High":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("High"));
                                    optArr[i, col.VisibleIndex] = tick.High;
                                    break;
                                case "Low":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Low"));
                                    optArr[i, col.VisibleIndex] = tick.Low;
                                    break;
                                case "Close":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Close"));
                                    optArr[i, col.VisibleIndex] = tick.Close;
                                    break;
                                case "Time":
                                    // ToOADate turns the time into the OLE Automation date number
                                    // that Excel uses: whole days from the OLE base date plus a
                                    // fraction for the time of day, so noon adds 0.5. A date or
                                    // time format can then display it.
                                    optArr[i, col.VisibleIndex] = tick.Time.ToOADate();
                                    break;
                                case "BuyQty2":
                                    optArr[i, col.VisibleIndex] = tick.BuyQty2;
                                    break;
                                case "BuyPrice3":
                                    optArr[i, col.VisibleIndex] = tick.BuyPrice3;
                                    break;
                                case "LastTradePrice":
                                    // The price is rounded to two decimals by formatting with F2
                                    // and parsing back; for example, 101.456 becomes "101.46" and
                                    // then 101.46. The rounded value is stored back on the tick
                                    // itself, so the object in source changes as well as the cell.
                                    // Both steps use the current culture, so the decimal separator
                                    // matches.
                                    tick.LastTradePrice = (float)Convert.ToDouble(tick.LastTradePrice.ToString("F2"));
                                    optArr[i, col.VisibleIndex] = tick.LastTradePrice;
                                    break;
                                case "BuyQty3":
                                    optArr[i, col.VisibleIndex] = tick.BuyQty3;
                                    break;
                                case "BuyPrice4":
                                    optArr[i, col.VisibleIndex] = tick.BuyPrice4;
                                    break;
                                case "BuyQty4":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("BuyQty4"));
                                    optArr[i, col.VisibleIndex] = tick.BuyQty4;
                                    break;
                                case "BuyPrice5":
                                    optArr[i, col.VisibleIndex] = tick.BuyPrice5;
                                    break;
                                case "BuyQty5":
                                    optArr[i, col.VisibleIndex] = tick.BuyQty5;
                                    break;
                                case "SellPrice":
                                    optArr[i, col.VisibleIndex] = tick.SellPrice1;
                                    break;
                                case "SellQty":
                                    optArr[i, col.VisibleIndex] = tick.SellQty1;
                                    break;
                                case "SellPrice2":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("SellPrice2"));
                                    optArr[i, col.VisibleIndex] = tick.SellPrice2;
                                    break;
                                case "SellQty2":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("SellQty2"));
                                    optArr[i, col.VisibleIndex] = tick.SellQty2;
                                    break;
                                case "SellPrice3":
                                    optArr[i, col.VisibleIndex] = tick.SellPrice3;
                                    break;
                                case "SellQty3":
                                    optArr[i, col.VisibleIndex] = tick.SellQty3;
                                    break;
                                case "SellPrice4":
                                    optArr[i, col.VisibleIndex] = tick.SellPrice4;
                                    break;
                                case "SellQty4":
                                    optArr[i, col.VisibleIndex] = tick.SellQty4;
                                    break;
                                case "SellPrice5":
                                    optArr[i, col.VisibleIndex] = tick.SellPrice5;
                                    break;
                                case "SellQty5":
                                    optArr[i, col.VisibleIndex] = tick.SellQty5;
                                    break;
                                case "LastTradeQty":
                                    optArr[i, col.VisibleIndex] = tick.LastTradeQty;
                                    break;
                                case "LastTradeTime":
                                    // LastTradeTime is written as the property value, without the
                                    // ToOADate conversion that Time gets.
                                    optArr[i, col.VisibleIndex] = tick.LastTradeTime;
                                    break;
                                case "AverageTradePrice":
                                    optArr[i, col.VisibleIndex] = tick.AverageTradePrice;
                                    break;
                                case "LowPriceRange":
                                    // LowPriceRange and HighPriceRange read DPRLow and DPRHigh,
                                    // and YearlyHigh and YearlyLow below read the 52-week fields.
                                    optArr[i, col.VisibleIndex] = tick.DPRLow;
                                    break;
                                case "HighPriceRange":
                                    optArr[i, col.VisibleIndex] = tick.DPRHigh;
                                    break;
                                case "YearlyHigh":
                                    optArr[i, col.VisibleIndex] = tick.High52Wk;
                                    break;
                                case "YearlyLow":
                                    optArr[i, col.VisibleIndex] = tick.Low52Wk;
                                    break;
                                case "Volume":
                                    optArr[i, col.VisibleIndex] = tick.Volume;
                                    break;
                                case "Turnover":
                                    optArr[i, col.VisibleIndex] = tick.Turnover;
                                    break;
                                case "IbPrice":
                                    optArr[i, col.VisibleIndex] = tick.IbPrice;
                                    break;
                                case "Imply":
                                    optArr[i, col.VisibleIndex] = tick.Imply;
                                    break;
                                case "Premium":
                                    optArr[i, col.VisibleIndex] = tick.Premium;
                                    break;
                                case "OpenInterest":
                                    optArr[i, col.VisibleIndex] = tick.OpenInterest;
                                    break;
                                case "ChangePer":
                                    optArr[i, col.VisibleIndex] = tick.ChangePer;
                                    break;
                                case "ChangeAbs":
                                    optArr[i, col.VisibleIndex] = tick.ChangeAbs;
                                    break;
                                case "MinQty":
                                    optArr[i, col.VisibleIndex] = tick.MinQty;
                                    break;
                                case "MaxQty":
                                    optArr[i, col.VisibleIndex] = tick.MaxQty;
                                    break;
                                case "StockCode":
                                    optArr[i, col.VisibleIndex] = tick.StockCode;
                                    break;
                                case "Indicator":
                                    optArr[i, col.VisibleIndex] = tick.Indicator;
                                    break;
                                case "Beta":
                                    optArr[i, col.VisibleIndex] = tick.Beta;
                                    break;
                                case "NoOfSellers":
                                    optArr[i, col.VisibleIndex] = tick.NoOfSellers;
                                    break;
                                case "NoOfBuyers":
                                    optArr[i, col.VisibleIndex] = tick.NoOfBuyers;
                                    break;
                                case "PreviousClosePrice":
                                    optArr[i, col.VisibleIndex] = tick.PreviousClosePrice;
                                    break;
                                case "Permissible":
                                    optArr[i, col.VisibleIndex] = tick.Permissible;
                                    break;
                                case "TotalBuyQty":
                                    optArr[i, col.VisibleIndex] = tick.TotalBuyQty;
                                    break;
                                case "TotalSellQty":
                                    optArr[i, col.VisibleIndex] = tick.TotalSellQty;
                                    break;
                                case "AverageBuyPrice":
                                    optArr[i, col.VisibleIndex] = tick.AverageBuyPrice;
                                    break;
                                case "AverageSellPrice":
                                    optArr[i, col.VisibleIndex] = tick.AverageSellPrice;
                                    break;
                                case "BuyImlpy":
                                    optArr[i, col.VisibleIndex] = tick.BuyImlpy;
                                    break;
                                case "BuyPremium":
                                    optArr[i, col.VisibleIndex] = tick.BuyPremium;
                                    break;
                                case "SellImlpy":
                                    optArr[i, col.VisibleIndex] = tick.SellImlpy;
                                    break;
                                case "SellPremium":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("SellPremium"));
                                    optArr[i, col.VisibleIndex] = tick.SellPremium;
                                    break;
                                case "LastDayClosePrice":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("LastDayClosePrice"));
                                    optArr[i, col.VisibleIndex] = tick.LastDayClosePrice;
                                    break;
                                case "LastDayOpenInterest":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("LastDayOpenInterest"));
                                    optArr[i, col.VisibleIndex] = tick.LastDayOpenInterest;
                                    break;
                                case "ChangePercentage":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("ChangePercentage"));
                                    optArr[i, col.VisibleIndex] = tick.ChangePercentage;
                                    break;
                                case "OpenInterestChangePercentage":
                                    optArr[i, col.VisibleIndex] = tick.OpenInterestChangePercentage;
                                    break;
                                case "Delta":
                                    optArr[i, col.VisibleIndex] = tick.Delta;
                                    break;
                                case "Theta":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Theta"));
                                    optArr[i, col.VisibleIndex] = tick.Theta;
                                    break;
                                case "Vega":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Vega"));
                                    optArr[i, col.VisibleIndex] = tick.Vega;
                                    break;
                                case "Gamma":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("Gamma"));
                                    optArr[i, col.VisibleIndex] = tick.Gamma;
                                    break;
                                case "ThetaRs":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("ThetaRs"));
                                    optArr[i, col.VisibleIndex] = tick.ThetaRs;
                                    break;
                                case "VegaRs":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("VegaRs"));
                                    optArr[i, col.VisibleIndex] = tick.VegaRs;
                                    break;
                                case "GammaRs":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("GammaRs"));
                                    optArr[i, col.VisibleIndex] = tick.GammaRs;
                                    break;
                                case "GammaPercentage":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("GammaPercentage"));
                                    optArr[i, col.VisibleIndex] = tick.GammaPercentage;
                                    break;
                                case "BestBuyQty":
                                    this.FillDataInRow(i, optArr, m_HeaderArr.ToList().IndexOf("BestBuyQty"));
                                    optArr[i, col.VisibleIndex] = tick.BestBuyQty;
                                    break;
                                case "BestSellQty":
                                    optArr[i, col.VisibleIndex] = tick.BestSellQty;
                                    break;
                            }
                        }
                    }
                    // Every tick adds an entry to m_SymbolList, empty-symbol ones included. The
                    // entries added by this call are therefore in data row order: the k-th added
                    // entry belongs to sheet row 9 + k.
                    m_SymbolList.Add(tick != null ? tick.Symbol.ToString() : "Symbol tick is null");
                    i++;
                }
                // m_RowCount keeps the number of ticks walked, blank rows included.
                m_RowCount = i;
                // The data range runs from A9 down to row i + 8, the last used row, and ends in
                // the same column as the header. For example, 3 ticks give an end row of 11, so
                // the range spans rows 9 to 11.
                headerRange = workSheet.Range["A9", lastCellName?.ToString() + (i + 8)];
                // The whole array goes to Excel in a single set_Value call rather than one interop
                // call per cell.
                headerRange.set_Value(Type.Missing, optArr);

                if (isShowExcel)
                {
                    // ShowWindow receives the worksheet, the last column name and 9, the first
                    // data row.
                    excelApp.ShowWindow(workSheet, lastCellName, 9);
                }
            }
            catch (Exception ex)
            {
                // Only the message is reported. The method then returns normally, and whatever was
                // already written to the sheet stays there.
                GeneralEvents.Reference.FireErrorEvent(this, ex.Message);
            }
        }
    }
}
