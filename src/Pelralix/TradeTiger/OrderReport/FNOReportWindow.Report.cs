using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report an F&amp;O report window shows: ShowReport(report, exchange), which the window's openers call, and
    /// DownloadCompletedDoEvents, the request timer's step.
    /// The report's rows are the report services' table of it (RequestUtilityNew), as the window's set-up reads them.
    /// </summary>
    public partial class FNOReportWindow : UserControl
    {
        // The table the grid was last bound to and its row count then.
        private DataTable boundTable;
        private int boundRows;

        /// <summary>
        /// Shows the report an opener asks for (MainWindow.OpenDeriReport) of the exchange: the orders as the NFOrder
        /// report, the turnover detail as TurnOver, the margin utilisation as ULWiseMargin, each with its view model
        /// holding the exchange; the report is requested from the trading server, the grid bound to its rows, and the
        /// request timer started, whose step shows the rows as they come.
        /// </summary>
        public void ShowReport(ReportsName report, string exchange)
        {
            switch (report)
            {
                case ReportsName.AllOrders:
                    ReportType = ReportsName.NFOrder;
                    xHostObject = new NFOrderVM();
                    break;
                case ReportsName.TurnOverDetail:
                    ReportType = ReportsName.TurnOver;
                    xHostObject = new TurnOverVM();
                    break;
                case ReportsName.UtilizeDetail:
                    ReportType = ReportsName.ULWiseMargin;
                    xHostObject = new UlMarginVM();
                    break;
                default:
                    ReportType = report;
                    xHostObject = new GeneralVM();
                    break;
            }
            xHostObject.Exchange = exchange;
            ReportsName request = RequestedReport(ReportType);
            if (request != ReportsName.None)
                RequestUtilityNew.ObjRequestUtilityNew.RequestReport(request);
            BindReport();
            mReqTimer.Start();
        }

        /// <summary>
        /// The report services' report a window report is requested and kept as: the F&amp;O orders, net position
        /// (turnover), underlying-wise margin and limit statement reports.
        /// </summary>
        private static ReportsName RequestedReport(ReportsName reportType)
        {
            switch (reportType)
            {
                case ReportsName.NFOrder: return ReportsName.NCFOOrderReport;
                case ReportsName.TurnOver: return ReportsName.NCFONetPositionRpt;
                case ReportsName.ULWiseMargin: return ReportsName.FOULWiseMarginRpt;
                case ReportsName.LimitStatement: return ReportsName.FOMarginCalcRpt;
                default: return ReportsName.None;
            }
        }

        /// <summary>The report services' table of the window's report; null until its header has come.</summary>
        private DataTable ReportTable()
        {
            RequestUtilityNew reports = RequestUtilityNew.ObjRequestUtilityNew;
            switch (ReportType)
            {
                case ReportsName.NFOrder: return reports.oNFOrders.dtNFOrderReport;
                case ReportsName.TurnOver: return reports.oNFNetPostion.dtNFNetPostionReport;
                case ReportsName.ULWiseMargin: return reports.oNFULWiseMargin.dtNFULWiseMarginReport;
                case ReportsName.LimitStatement: return reports.oMXLimitstatement.dtMXLimitStatement;
                default: return null;
            }
        }

        /// <summary>
        /// Binds the report's grid (the orders' gvNFOrder, the other reports' gvDetailsReport, as ApplyDisColSet picks
        /// them) to a copy of the report's rows of the window's exchange, taken under the table's lock so the report
        /// thread adds no row meanwhile; the other grids are hidden.
        /// </summary>
        private void BindReport()
        {
            GridControl grid = ReportType == ReportsName.NFOrder ? gvNFOrder : gvDetailsReport;
            foreach (GridControl each in new[] { GCFNOOrderGS, GCFNOGS, gvNFOrder, gvDetailsReport })
                each.Visibility = each == grid ? Visibility.Visible : Visibility.Collapsed;
            DataTable table = ReportTable();
            boundTable = table;
            if (table == null)
            {
                boundRows = 0;
                grid.ItemsSource = null;
                return;
            }
            lock (table)
            {
                boundRows = table.Rows.Count;
                grid.ItemsSource = xHostObject.ExchangeRows(table.Copy());
            }
        }

        /// <summary>
        /// The request timer's step, once a second on the window's thread (RequestTimer_Tick): the time the report has
        /// waited goes on by a second, and the grid is bound again when the report's table has changed.
        /// </summary>
        private void DownloadCompletedDoEvents()
        {
            if (xHostObject == null)
                return;
            xHostObject.TimeSpan = xHostObject.TimeSpan.Add(TimeSpan.FromSeconds(1));
            DataTable table = ReportTable();
            if (table != boundTable || (table != null && table.Rows.Count != boundRows))
                BindReport();
        }
    }
}
