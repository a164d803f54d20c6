using System;
using System.Runtime.InteropServices;
using DevExpress.Xpf.Grid;
using Microsoft.Office.Interop.Excel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The members of the snap to Excel that the market watch and the snap's other members call;
    /// GetEndRange logs its errors through GeneralEvents.
    /// </summary>
    public partial class SnapToExcelList
    {
        /// <summary>Set by the watch while it rebuilds its rows after a sort.</summary>
        public bool isSortInAction;

        /// <summary>
        /// The order sheet the order threads read orders from and write their states to (row 3
        /// holds the new orders, columns A to Q the order table); nothing opens it.
        /// </summary>
        private Worksheet ew;

        /// <summary>
        /// Empties the snapped rows before the watch rebuilds its list: the sheet is cleared and
        /// its header written again, and no scrip is held until the rows are pumped back.
        /// </summary>
        public void EmptyMarketWatch()
        {
            if (excelApp == null || worksheet == null) return;
            lock (sync)
            {
                snappedScripCodes.Clear();
                worksheet.Cells.ClearContents();
            }
            TryRefreshColumns();
        }

        /// <summary>
        /// Sends every row of the watch to the sheet in one step, in the watch's order; a scrip
        /// already on the sheet keeps its one row.
        /// </summary>
        public void PumpMultipleSymbolIntoWatch()
        {
            if (excelApp == null || marketWatchControl1 == null) return;
            foreach (Tick tick in marketWatchControl1.marketWatchItems)
            {
                if (snappedScripCodes.Contains(tick.ScripCode)) continue;
                snappedScripCodes.Add(tick.ScripCode);
                excelQueue.Enqueue(tick);
            }
        }

        /// <summary>Takes a snapshot of the watch: its rows go to the sheet again.</summary>
        private void TakeSnap()
        {
            isSnapWatchRemoved = false;
            PumpMultipleSymbolIntoWatch();
        }

        /// <summary>Stops snapping: the watch's later changes no longer reach the sheets.</summary>
        private void StopSnap()
        {
            isSnapWatchRemoved = true;
        }

        /// <summary>Releases the Excel objects the snap holds, so the Excel process can end.</summary>
        private void ReleaseExcelObjects()
        {
            object[] excelObjects = { range, rg, worksheet, MACworksheet, workbook, workbooks, excelApp };
            foreach (object excelObject in excelObjects)
                if (excelObject != null && Marshal.IsComObject(excelObject))
                    Marshal.ReleaseComObject(excelObject);
            range = rg = null;
            worksheet = MACworksheet = null;
            workbook = null;
            workbooks = null;
            excelApp = null;
        }

        /// <summary>The column update, run again on the watch's dispatcher thread.</summary>
        private void UpdateColumnsOnDispatcher()
        {
            CheckForColumnUpdates();
        }

        /// <summary>Writes the watch's column headers on the sheet's header row (row 8).</summary>
        private void RefreshColumns()
        {
            foreach (GridColumn column in marketWatchControl1.grdView.Columns)
                if (column.FieldName != "Last.Symbol")
                    ((Range)worksheet.Cells[8, column.VisibleIndex]).Value2 = column.HeaderCaption;
        }

        /// <summary>
        /// Writes one column of the watch (its index among the headers) under the header row, below
        /// the order rows.
        /// </summary>
        private void ExportSnapDataToExcel(int orderCount, int columnIndex)
        {
            GridColumn column = marketWatchControl1.grdView.Columns[columnIndex];
            for (int row = 0; row < myWatchItems.Count; row++)
                ((Range)worksheet.Cells[9 + orderCount + row, columnIndex + 1]).Value2 = marketWatchControl1.gridControl.GetCellValue(row, column);
        }

        /// <summary>
        /// The result is the column that lies colIndex - 1 places to the right of startColumn. For
        /// example, "B" with colIndex 17 gives 2 + 16 = 18, which is "R". The startColumn text must
        /// be upper case with one or two letters.
        /// </summary>
        public string GetEndRange(string startColumn, int colIndex)
        {
            string result;
            try
            {
                char[] array = startColumn.ToCharArray();
                int num = 0;
                num = (int)(array[0] - '@');
                if (array.Length > 1)
                {
                    num = num * 26 + (int)(array[1] - '@');
                }
                num += colIndex - 1;
                // The result is empty when it falls outside columns 1 to 256, and null when the
                // input cannot be read.
                if (num > 256 || num < 1)
                {
                    result = string.Empty;
                }
                else
                {
                    string text = string.Empty;
                    int num2 = num % 26;
                    if (num2 == 0)
                    {
                        num2 = 26;
                    }
                    char c = (char)(num2 + 64);
                    text = c.ToString();
                    if (num - num2 > 0)
                    {
                        c = (char)((num - num2) / 26 + 64);
                        text = c.ToString() + text;
                    }
                    result = text;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Function name : GetEndRange() Error Message : " + ex.ToString());
                result = null;
            }
            return result;
        }
    }

    /// <summary>A cell's address from its column number and row ("A" for 1, "Q" for 17, "AA" for 27).</summary>
    internal static class Letter
    {
        internal static string getAddress(int column, int row)
        {
            string letters = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters + row;
        }
    }
}
