using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        /// <summary>
        /// Takes an admin order report reply that is not an invalid-session error
        /// (TradingServerExchanges.NCTradeExchange_OnAdminRptOrderDetailDataHandler) and writes its message and raw reply to the log.
        /// </summary>
        public void ParseAdminOrderReportErrorInformation(string message, List<AdminReportResponse> responses, OrderReportHeader header)
        {
            Logger.Logger.Write("Admin order report: " + message + " " + (header != null ? header.RawDataRcvd : string.Empty));
        }
    }
}
