/*
 * Collects parameters for a predefined market watch into a freshly cleared dictionary. The name
 * comes from the window's PREDEFINEDMARKETWATCH module entry when present. The exchange is an
 * Exchange enum value parsed from the first search word typed as an exchange. The two checks are
 * independent, so either key, both, or neither may be set, and the instance itself is returned.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SSPredefinedMarketWatch : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            this._params.Clear();
            SmartSearchWindow window = sender as SmartSearchWindow;
            if (window.ModuleList.ContainsKey(SSConstants.SS_Modules.PREDEFINEDMARKETWATCH))
            {
                SearchWord word = window.ModuleList[SSConstants.SS_Modules.PREDEFINEDMARKETWATCH] as SearchWord;
                this._params.Add(SSConstants.SS_Params.PredefinedMarketWatchName, word.Text.ToString());
            }
            // Only the first exchange-typed word counts. With none, this yields null and no
            // Exchange key is added.
            SearchWord exchangeWord = SearchWords.FirstOrDefault<SearchWord>(e => e.SearchType == SSConstants.KeyWordType.Exchange);
            if ((exchangeWord != null) && !this._params.ContainsKey(SSConstants.SS_Params.Exchange))
            {
                // Enum.Parse throws ArgumentException when the text is not an Exchange member name
                // or number, and matching is case-sensitive because the ignoreCase overload is not
                // used.
                this._params.Add(SSConstants.SS_Params.Exchange, Enum.Parse(typeof(Exchange), exchangeWord.Text.ToString()));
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
