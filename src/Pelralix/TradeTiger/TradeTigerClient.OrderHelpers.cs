namespace Pelralix.TradeTiger
{
    using System;
    using System.Linq;

    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Members the client's order openers read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The time stamp a request to the trading server carries (BuildQueryForSubsRequest puts one before and one
        /// after its fields): the local time now, in the layout the program writes its record time stamps in.
        /// </summary>
        private static string GetCurrentTimeStamp()
        {
            return DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt");
        }

        /// <summary>
        /// Whether a scrip is a future, an index or an option (GraphHeadRequest hands out no stored tick for those):
        /// a scrip code of the index list (MarketData.IndexValues), or a derivative whose scrip master names a FUT or OPT
        /// instrument.
        /// </summary>
        private static bool IsFutIndOrOption(MarketWatchItem item)
        {
            if (MarketData.IndexValues.Values.Any(index => index != null && index.ScripCode == item.ScripCode))
            {
                return true;
            }
            DerScripMaster master = MarketData.FetchScrip(item.Exchange, item.ScripCode) as DerScripMaster;
            return master != null && master.InstrumentName != null && (master.InstrumentName.StartsWith("FUT") || master.InstrumentName.StartsWith("OPT"));
        }

        /// <summary>
        /// The unlock of a locked terminal that ShowBulkOrderWindow asks for before it opens the bulk order window: no
        /// unlock is made here, so the terminal stays locked and MainWindow.IsUnlockSucces is left as it is.
        /// </summary>
        private void UnLock()
        {
        }

        /// <summary>
        /// Whether the technical module is enabled for the user (EQ and TT users get the bulk order window only then):
        /// that permission is never given, so it is refused.
        /// </summary>
        private static bool IsTechnicalEnabled()
        {
            return false;
        }
    }
}
