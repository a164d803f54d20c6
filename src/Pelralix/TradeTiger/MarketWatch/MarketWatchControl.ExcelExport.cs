using Microsoft.Win32;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl
    {
        /// <summary>
        /// Exports the watch's rows to an Excel file the user names (the ribbon's Export item): asks the file name,
        /// then writes it as the watch's own export does (DataExportFirstTime). Nothing when the dialog is cancelled.
        /// </summary>
        public void ExportToExcel()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls";
            saveFileDialog.FileName = Caption;
            if (saveFileDialog.ShowDialog() == true)
            {
                exportToExcelfilename = saveFileDialog.FileName;
                DataExportFirstTime();
            }
        }
    }
}
