/*
 * Fills the search parameters for a global market watch from the SmartSearchWindow passed as
 * sender. A GLOBALMARKETWATCH entry in the window's module list takes priority, and its text is
 * stored as a scrip-list name. Without that entry, the window's screen items are stored, but only
 * when there is at least one. The instance returns itself so the caller reads the result through
 * Params.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;

    public class SSGlobalMarketWatch : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Clearing first removes keys left by an earlier search and stops the Add calls below
            // from hitting a duplicate key.
            this._params.Clear();
            SmartSearchWindow Window = sender as SmartSearchWindow;
            List<MarketWatchItem> screenItems = SmartSearchHelper.GetScreenSmartList(Window);
            if (Window.ModuleList.ContainsKey(SSConstants.SS_Modules.GLOBALMARKETWATCH))
            {
                SearchWord word = Window.ModuleList[SSConstants.SS_Modules.GLOBALMARKETWATCH] as SearchWord;
                this._params.Add(SSConstants.SS_Params.LoadGlobalScriplist, word.Text.ToString());
            }
            else if (screenItems.Count > 0)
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
