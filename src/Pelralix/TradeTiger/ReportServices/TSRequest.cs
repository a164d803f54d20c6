using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The trading server requests of the report services that FOTurnOverDataStorage sends (members as their
    /// callers use them).
    /// </summary>
    public static class TSRequest
    {
        /// <summary>The request for the day's F&amp;O turnover and ranking figures.</summary>
        public static class GetData
        {
            /// <summary>
            /// Asks the trading server for the day's F&amp;O turnover figures (tran code FoTurnOver, the day as
            /// yyyyMMdd, the date the storage keeps its file under) through the report services' request route
            /// (RequestUtilityNew.OnPreReqsend, the client's trading link).
            /// </summary>
            public static void SendDataRequest()
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionId = Constants.SessionID.ToString();
                header.TranCode = ((int)Constants.TradeRequestTranCode.FoTurnOver).ToString();
                header.FromDate = Constants.ExchangeTime.ToString("yyyyMMdd");
                RequestUtilityNew.ObjRequestUtilityNew.OnPreReqsend?.Invoke(header.ToString());
            }
        }
    }
}
