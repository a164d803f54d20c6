namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the general trading exchange (GETExchange.ParseData) reads on Constants.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// The last position report header (FO_DynaOrderHeaderReport); its row count tells when the position rows
        /// that follow are complete.
        /// </summary>
        public static DynaOrderHeaderReport DynaOrderHeaderReport;

        /// <summary>
        /// The client and exchange of the market depth on view; order replies of that client and exchange are shown.
        /// </summary>
        public static MarketDepthData MarketDepthData;

        /// <summary>
        /// The Ignite summary held back until the next ignite call reply adds it to the summaries it sends.
        /// </summary>
        public static IgniteSummaryData IgniteSummaryData;
    }

    /// <summary>
    /// The position (dyna order) report header: the common report header with the request id and the count of
    /// position rows, both as the server sends them.
    /// </summary>
    public class DynaOrderHeaderReport : OrderReportHeader
    {
        public string MarketDataReqID { get; set; }
        public string DynaMarketDataResultCnt { get; set; }
    }

    /// <summary>
    /// The client and exchange of the market depth on view.
    /// </summary>
    public class MarketDepthData
    {
        public string ClientId { get; set; }
        public string Exchange { get; set; }
    }
}
