namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// The scrip of a chart data request (TradeTigerClient.BuildAndSendGraphRequest): the key's scrip code.
        /// </summary>
        public string MarketWatchToken
        {
            get { return ScripCode; }
            set { ScripCode = value; }
        }

        /// <summary>
        /// When the chart data request of the key was built.
        /// </summary>
        public string RequestTime { get; set; }

        /// <summary>
        /// The exchange time as a request time (yyyyMMddHHmmss).
        /// </summary>
        public string GetRequestTime()
        {
            return Constants.ExchangeTime.ToString("yyyyMMddHHmmss");
        }
    }
}
