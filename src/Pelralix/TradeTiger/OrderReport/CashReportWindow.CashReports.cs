using System;
using System.Data;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The window's side of the client's report openers (TradeTigerClient.Show*Report: Create, the hook-ups, ShowWindow)
    /// and of the trade link's cash reports: the order book and its trades, and the net position, asked for through
    /// OnOrderReportRequest and bound from the report service's tables (RequestUtilityNew) when they come in.
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        /// <summary>The order status the order book shows next (SetOrderStatusForPB); empty for every order.</summary>
        string mz = string.Empty;

        public event Action<string> OnShowAlertMsg, OnShowInfoMsg;

        /// <summary>A new report window, made with its constructor (the client's Show*Report openers).</summary>
        public static CashReportWindow Create()
        {
            return new CashReportWindow();
        }

        /// <summary>
        /// Shows the report in the window (the client's Show*Report, once the window's callbacks are hooked): the report
        /// becomes the window's report, what the report service holds of it is bound at once, and the trade link's
        /// report is asked for: the order book for the orders window (its trades follow it, GetReportType), the net
        /// position for the net position window, the margin (limit) report for the limit statement window.
        /// </summary>
        public void ShowWindow(ReportsName report)
        {
            ReportName = report;
            ReportType = report;
            if (IsOrderBookWindow(report))
            {
                ShowOrderWise(false);
                ShowOtherReport(TradeBook());
                RequestCashReport(Constants.TradeRequestTranCode.OrderReport);
            }
            else if (IsNetPositionWindow(report))
            {
                ShowOtherReport(NetPosition());
                RequestCashReport(Constants.TradeRequestTranCode.NetPositionReport);
            }
            else if (IsLimitWindow(report))
            {
                ShowOtherReport(Limits());
                RequestCashReport(Constants.TradeRequestTranCode.MarginResponse);
            }
        }

        /// <summary>
        /// Only stores the status. It takes effect when the order book next comes in (ShowCashReport).
        /// </summary>
        public void SetOrderStatusForPB(string ordStatus)
        {
            mz = ordStatus;
        }

        /// <summary>
        /// Asks the trade link for a cash report of the NSE cash segment (NC, whose link NCT reads the cash reports) for
        /// the session's client (ReportData.CashReportRequest), through the client's report request callback. The link
        /// reads the reply of the last cash request only and clears it once that reply is in (NCTExchange.ParseData), so
        /// the request goes out off the window's thread once no other cash request waits for its reply (at most 5
        /// seconds), one request at a time.
        /// </summary>
        private void RequestCashReport(Constants.TradeRequestTranCode report)
        {
            Action<Constants.TradeRequestTranCode, string> request = OnOrderReportRequest;
            if (request == null)
                return;
            string sessionId = Constants.SessionID.ToString(), clientCode = UserInfo.ClientCode;
            System.Threading.Tasks.Task.Run(() =>
            {
                lock (CashRequests)
                {
                    System.Threading.SpinWait.SpinUntil(() => string.IsNullOrEmpty(ReportData.LastCashRequestID), 5000);
                    request(report, ReportData.CashReportRequest(report, "NC", sessionId, clientCode));
                }
            });
        }

        /// <summary>The lock the cash report requests of every window go out under, one at a time.</summary>
        static readonly object CashRequests = new object();

        /// <summary>
        /// Binds the report service's table of a trade link report when it has come in (GetReportType): the order book
        /// to the order grids, with the status SetOrderStatusForPB stored applied once, and then the trades of the orders
        /// are asked for; the trade book, the net position and the limits to the report grid of the window that shows them.
        /// </summary>
        private void ShowCashReport(ReportsName reportType)
        {
            if (reportType == ReportsName.CashDetailReport)
            {
                if (!string.IsNullOrEmpty(mz) && chkOrderGroup.IsChecked != true)
                {
                    DataView orders = grdPending.ItemsSource as DataView;
                    if (orders != null && orders.Table.Columns.Contains("Status"))
                        orders.RowFilter = "Status = '" + mz.Replace("'", "''") + "'";
                    mz = string.Empty;
                }
                if (IsOrderBookWindow(ReportName))
                    RequestCashReport(Constants.TradeRequestTranCode.TradeReport);
            }
            else if (reportType == ReportsName.TradeReport && IsOrderBookWindow(ReportName))
            {
                ShowOtherReport(TradeBook());
            }
            else if (reportType == ReportsName.CashSummaryReport && IsNetPositionWindow(ReportName))
            {
                ShowOtherReport(NetPosition());
            }
            else if (reportType == ReportsName.LimitReport && IsLimitWindow(ReportName))
            {
                ShowOtherReport(Limits());
            }
        }

        private void ShowOtherReport(DataTable table)
        {
            gridOtherReports.ItemsSource = table == null ? null : new DataView(table);
        }

        private static DataTable TradeBook()
        {
            return RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail;
        }

        private static DataTable NetPosition()
        {
            return RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetPostionReport;
        }

        private static DataTable Limits()
        {
            return RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.dtLimitReport;
        }

        /// <summary>
        /// The limit statement window: its own (the client shows it as CashLedgerrptWindow) or the all cash window showing
        /// the cash limit statement.
        /// </summary>
        private static bool IsLimitWindow(ReportsName report)
        {
            return report == ReportsName.CashLedgerrptWindow || report == ReportsName.CashLimitStatement;
        }

        /// <summary>The orders window: its own (CashOrderRptWindow) or the all cash window showing the cash orders.</summary>
        private static bool IsOrderBookWindow(ReportsName report)
        {
            return report == ReportsName.CashOrderRptWindow || report == ReportsName.CashOrders;
        }

        /// <summary>The net position window: its own or the all cash window showing the cash net position.</summary>
        private static bool IsNetPositionWindow(ReportsName report)
        {
            return report == ReportsName.CashNetPositionReport || report == ReportsName.CashNetPositions;
        }
    }
}
