namespace Pelralix.TradeTiger.XltOption
{
    using Global;
    using System;
    using System.Collections;

    // The token lookup of the add-scrip dialog (XltOptAddScrip).
    public partial class XltOptBusinessObjects
    {
        /// <summary>
        /// The feed token and scrip code of the contract the add-scrip dialog picked, by the text its list shows for it,
        /// in the derivative, currency and commodity masters its list is built from; (0, "0") when none holds it. The text
        /// names one contract, so the exchange segment is not needed to find it.
        /// </summary>
        internal Tuple<long, string> GetScripToken(string exchangeSegment, string scripText)
        {
            foreach (IDictionary master in new IDictionary[] { MarketData.NFScripmaster, MarketData.BFScripmaster, MarketData.NRScripmaster, MarketData.RMScripmaster, MarketData.MXScripmaster, MarketData.NXScripmaster })
                foreach (ScripMaster scrip in master.Values)
                    if (scrip.ToString() == scripText)
                        return Tuple.Create(Convert.ToInt64(scrip.ScripCode), scrip.ScripCode);
            return Tuple.Create(0L, "0");
        }
    }
}
