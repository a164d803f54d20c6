using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The user's profile as the client reads it: its trading data gives each segment's trade
    /// status, which the chart openers check for view mode.
    /// </summary>
    public static class ProfileInformation
    {
        /// <summary>The trade status of each segment.</summary>
        public static ProfileTradingData TradingData = new ProfileTradingData();
    }

    /// <summary>
    /// The trade status of each segment of the profile. A segment stands in view mode until the
    /// profile sets its status.
    /// </summary>
    public class ProfileTradingData
    {
        /// <summary>Equities (EQ).</summary>
        public Constants.TradeStatus TS = Constants.TradeStatus.ViewMode;
        /// <summary>BSE index (BSEIDX).</summary>
        public Constants.TradeStatus TP_BSE = Constants.TradeStatus.ViewMode;
        /// <summary>Index futures (FUTIDX).</summary>
        public Constants.TradeStatus TSD = Constants.TradeStatus.ViewMode;
        /// <summary>Index options (OPTIDX).</summary>
        public Constants.TradeStatus TP_ED = Constants.TradeStatus.ViewMode;
        /// <summary>Currency futures and options (FUTCUR, OPTCUR).</summary>
        public Constants.TradeStatus TCD = Constants.TradeStatus.ViewMode;
        /// <summary>Stock futures and options (FUTSTK, OPTSTK).</summary>
        public Constants.TradeStatus TP_SD = Constants.TradeStatus.ViewMode;
        /// <summary>Indices (IDX).</summary>
        public Constants.TradeStatus TP_IDX = Constants.TradeStatus.ViewMode;
        /// <summary>NSE currency derivatives (NSECDS).</summary>
        public Constants.TradeStatus TP_CD = Constants.TradeStatus.ViewMode;
    }
}
