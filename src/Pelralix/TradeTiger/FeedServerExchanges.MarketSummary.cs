using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The replies to the market summary request (TradeTigerClient.RequestAdvanceMarketSummary) that come on the feed link.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// A message of the feed link whose code (field 7) is the market summary's: its exchange (field 5; NSE cash for
        /// one it does not know) raises it as its market summary (OnAdvMarketSummaryCompleted), which the summary view
        /// reads (UpdateMktSummaryData: records from field 9). False for any other message.
        /// </summary>
        internal bool IntegrateMarketSummary(string[] fields)
        {
            if (fields.Length <= 8 || fields[7] != ((int)Constants.RequestTranCode.MarketSummary).ToString())
            {
                return false;
            }
            FeedExchange exchange = GetExchangeOfCode(fields[5]) ?? NCExchange;
            if (exchange != null)
            {
                exchange.RaiseOnAdvMarketSummaryCompleted(fields);
            }
            return true;
        }
    }
}
