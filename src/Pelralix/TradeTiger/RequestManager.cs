namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The user's module rights as the trade hunter's settings read them, and the requests named by their API that the
    /// client's Ignite call updates send.
    /// </summary>
    public class RequestManager
    {
        public static RequestManager Reference { get; } = new RequestManager();

        /// <summary>The restriction value of the module; none is set, so none (empty).</summary>
        public string GetModuleRestrictValue(string module)
        {
            return string.Empty;
        }

        /// <summary>The user's right to the module; it is never granted, so it is refused (false).</summary>
        public bool GetHasRight(string module, bool defaultValue)
        {
            return false;
        }

        /// <summary>
        /// A request named by its API (an Ignite or XltPicks call's update): the name as the transaction code and the
        /// request's data as JSON, sent to the trading server on the primary connection, as the client's other requests
        /// (TradeTigerClient.SendTradeRequest).
        /// </summary>
        public void APIRequester(string apiName, object request)
        {
            Global.OrderReportHeader header = new Global.OrderReportHeader();
            header.SessionId = Global.Constants.SessionID.ToString();
            header.TransactionCode = apiName;
            header.Message = Newtonsoft.Json.JsonConvert.SerializeObject(request);
            TradeTigerClient.Reference.TradingServer.SendToPrimary(header.ToString());
        }
    }
}
