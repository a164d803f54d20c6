using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The cash exchange a scrip code of the net position report belongs to: Netposition looks the
    /// code up in that exchange's master (as a CashScripMaster) for its series:
    /// NC when the NSE cash master holds the code, else BC when the BSE cash master holds it,
    /// else null (FetchScrip then finds nothing and the series stays "-").
    /// </summary>
    public static class ExchangeMap
    {
        public static string GetExchangeSegment(string scripCode)
        {
            if (MarketData.FetchScrip("NC", scripCode) != null)
                return "NC";
            if (MarketData.FetchScrip("BC", scripCode) != null)
                return "BC";
            return null;
        }
    }
}
