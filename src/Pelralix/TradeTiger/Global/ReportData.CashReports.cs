using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The cash report requests of the trading link and the check the report openers run before a report opens.
    /// </summary>
    public partial class ReportData
    {
        /// <summary>
        /// The risk (RMS) check of the report openers (MainWindow.RmsChecking): a report opens only in a session that
        /// the log-in set (a granted log-in reply sets Constants.IsLoggedIn and a session id above zero; the log-off
        /// clears both).
        /// </summary>
        public static bool HasSession(bool isLoggedIn, int sessionId)
        {
            return isLoggedIn && sessionId > 0;
        }

        /// <summary>
        /// The request of a cash report that the segment's trade link answers (TradeRequestTranCode OrderReport,
        /// TradeReport or NetPositionReport) as the trading link's requests are written: OrderReportHeader's Name=Value
        /// pairs with the session, the report's transaction code, the client and the exchange, and a new request
        /// number. The number is kept as the last cash request (LastCashRequestID), the one reply the trade link reads
        /// (NCTExchange.ParseData).
        /// </summary>
        public static string CashReportRequest(Constants.TradeRequestTranCode report, string exchange, string sessionId, string clientCode)
        {
            OrderReportHeader request = new OrderReportHeader
            {
                SessionId = sessionId,
                TranCode = ((int)report).ToString(),
                ClientCode = clientCode,
                ExchangeCode = exchange,
                RequestNumber = ((int)report) + "-" + DateTime.Now.Ticks,
            };
            LastCashRequestID = request.RequestNumber;
            return request.ToString();
        }
    }
}
