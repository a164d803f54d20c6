using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    // The listing's buttons and keys (moved unchanged from TickListing.xaml.cs, whose data members
    // stay there): print preview, export to Excel and Escape, which TickListing.xaml wires.
    public partial class TickListing
    {
        private ThreadStart _thrStart;

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        public void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The worker thread only queues the print preview back onto the UI thread, so the
            // preview itself still runs on the Dispatcher.
            _thrStart = new ThreadStart(() => Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(SendMeToPrint)));
            Thread thr = new Thread(_thrStart);
            thr.Start();
        }

        /// <summary>
        /// Exports the grid's rows to an Excel file the user picks, as the other grid windows'
        /// export buttons do.
        /// </summary>
        public void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
                saveFileDialog.Filter = "Excel File (*.xls)|*.xls";
                if (saveFileDialog.ShowDialog() == true)
                {
                    ((TableView)gridData.View).ExportToXls(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnDebugExceptionLog(MethodBase.GetCurrentMethod().DeclaringType.FullName, ex);
            }
        }

        private void SendMeToPrint()
        {
            TableView c_Print = (TableView)gridData.View;
            c_Print.ShowPrintPreview(this);
        }
    }
}
