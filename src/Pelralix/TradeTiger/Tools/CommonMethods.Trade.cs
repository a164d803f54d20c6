using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The trading-time reads of the client's scrip master check (TradeTigerClient.IsScripMasterDownloaded):
    /// a segment the user did not select is excused only while the market is Off.
    /// </summary>
    internal static partial class CommonMethods
    {
        /// <summary>
        /// Open while any segment's market status, as the exchanges last sent it (Constants.NCMktStatus ... RMMktStatus), is
        /// "Open"; Off otherwise.
        /// </summary>
        public static Constants.TradeStatus CurrentTimeInTrade()
        {
            bool open = new[] { Constants.NCMktStatus, Constants.NFMktStatus, Constants.BCMktStatus, Constants.BFMktStatus,
                Constants.MXMktStatus, Constants.NXMktStatus, Constants.RNMktStatus, Constants.RMMktStatus }.Contains("Open");
            return open ? Constants.TradeStatus.Open : Constants.TradeStatus.Off;
        }

        /// <summary>Open while the NSE cash market's status (Constants.NCMktStatus) is "Open"; Off otherwise.</summary>
        public static Constants.TradeStatus NSECurrentTimeInTrade()
        {
            return Constants.NCMktStatus == "Open" ? Constants.TradeStatus.Open : Constants.TradeStatus.Off;
        }
    }
}
