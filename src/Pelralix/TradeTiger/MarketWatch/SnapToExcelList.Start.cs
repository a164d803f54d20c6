using System;
using Microsoft.Office.Interop.Excel;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList
    {
        /// <summary>
        /// Starts the snap that the market watch's snapshot menu chose (MainWindow.SnapToExcel, on a pool thread): the
        /// chosen workbook is opened in Excel (made under its name when it is new), shown, its first sheet gets the
        /// watch's column headers (on the watch's thread) and the watch's rows are taken. Nothing is opened when the
        /// constructor stopped at the scrip-count limit or Excel does not start.
        /// </summary>
        public void Start()
        {
            if (excelQueue == null || !OpenWorkSheet(TCfullPath))
                return;
            worksheet = (Worksheet)workbook.Worksheets[1];
            excelApp.Visible = true;
            marketWatchControl1.Dispatcher.Invoke(new Action(TryRefreshColumns));
            TakeSnap();
        }
    }
}
