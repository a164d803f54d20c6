/*
 * Stores the screen items of the SmartSearchWindow passed as sender as this search's parameters.
 * Unlike the market-watch searches, it checks no module entry. The list is stored only when it
 * holds at least one item, so an empty screen leaves Params empty, and the instance itself is
 * returned.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;

    public class SSMarketDepth : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Clearing first keeps an earlier search's list from surviving and avoids a
            // duplicate-key Add.
            this._params.Clear();
            SmartSearchWindow Window = sender as SmartSearchWindow;
            List<MarketWatchItem> screenItems = SmartSearchHelper.GetScreenSmartList(Window);
            if (screenItems.Count > 0)
            {
                this._params.Add(SSConstants.SS_Params.MarketWatchItems, screenItems);
            }
            return this;
        }

        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return this._params;
            }
            set
            {
                this._params = value;
            }
        }

        public void Dispose()
        {
            this.Params.Clear();
        }
    }
}
