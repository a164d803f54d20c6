/*
 * Window that shows the per-name statistics held in DataLog.dicSize in a DevExpress grid with a
 * summed total row. The user can export the grid to an Excel file or reload it from the
 * dictionary. The grid is bound to the dictionary's Values, so it shows whatever entries the
 * dictionary holds when it is bound.
 */
using System.Windows;
using System.IO;
using DevExpress.XtraPrinting;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Interaction logic for DataLOG.xaml
    /// </summary>
    public partial class DataLOG : Window
    {
        public DataLOG()
        {
            InitializeComponent();
            this.DataContext = DataLog.dicSize;
            MWItemsInfo.ItemsSource = DataLog.dicSize.Values;

            // Adds a Sum footer that uses thousands separators. For example, 1234567 shows as
            // "Total: 1,234,567" in an English culture.
            this.MWItemsInfo.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "<unreadable>").DisplayFormat = "Total: {0:N0}";
        }
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = "가 Save Memory Used File";
            // The dialog opens in the TTpLog folder under the program path. The suggested name
            // adds the exchange time, for example MWUsedBitsSummary05032024101500.xls.
            saveFileDialog1.InitialDirectory = Constants.ProgramPath + @"TTpLog\";
            string directoryPath = Constants.ProgramPath + @"TTpLog\";
            // The file name includes the exchange time in a fixed digits-only format, so no culture
            // puts '/' or ':' into it.
            saveFileDialog1.FileName = directoryPath + "MWUsedBitsSummary" + Constants.ExchangeTime.ToString("ddMMyyyyHHmmss") + ".xls";
            saveFileDialog1.Filter = "Excel Files (SpreadSheet)|*.xls";

            if (!string.IsNullOrEmpty(directoryPath))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
            }

            // The export runs only when the user confirms. Cancelling writes nothing.
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, true);
                options.SheetName = "MWUsedBitsSummary";
                this.tableView.ExportToXls(saveFileDialog1.FileName, options);
            }
        }
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Setting the source to null and clearing the summaries makes the grid rebind to the
            // current values. It also leaves exactly one total row after the summary is added
            // again below.
            MWItemsInfo.ItemsSource = null;
            MWItemsInfo.TotalSummary.Clear();
            MWItemsInfo.ItemsSource = DataLog.dicSize.Values;

            this.MWItemsInfo.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, "<unreadable>").DisplayFormat = "Total: {0:N0}";
        }
    }
}
