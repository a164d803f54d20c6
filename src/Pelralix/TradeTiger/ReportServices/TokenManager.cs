using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The price multiplier NFNetPostion scales a previous close by: the
    /// Multiplier of the scrip in the segment's master (commodity and currency masters hold one);
    /// zero when the master or the scrip has none, and the close is then left unscaled.
    /// </summary>
    public static class TokenManager
    {
        public static decimal GetPriceMultiplier(string segment, string scripCode)
        {
            object scrip = MarketData.FetchScrip(segment, scripCode);
            if (scrip is CommScripMaster commScrip)
                return (decimal)commScrip.Multiplier;
            if (scrip is CurrencyScripMaster currencyScrip)
                return (decimal)currencyScrip.Multiplier;
            return decimal.Zero;
        }
    }
}
