/*
 * Collects smart-search parameters for the local market watch module. The constructor maps the NEW
 * and BLANK keywords to their parameters. SearchParams clears _params and refills it from the view
 * model's selected items and its LOCALMARKETWATCH search word, then from NEW or BLANK words in the
 * query; it may also set the command to LOADSCRIPLIST. IsCommandParamExists depends on the
 * dictionary left by the most recent SearchParams call.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSLocalMarketWatch : ParamHunt, System.IDisposable
    {
        #region "Declaration"

        Dictionary<string, SS_Params> _keyWordParam = new Dictionary<string, SS_Params>();
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        #endregion

        #region ParamHunt Implementation

        public SSLocalMarketWatch()
        {
            // The keys must differ or Add throws. Lookups use upper-cased search words, so only
            // upper-case keys can match.
            _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.NEW], SS_Params.New);
            _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.BLANK], SS_Params.Blank);
        }
       
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            // True only when the upper-cased command equals the ADD keyword and the last search
            // stored a local scrip list name.
            if (commandDetails.Command.ToUpper() == DictionaryData.Keywords[DictionaryWord.ADD])
            {
                if (_params.ContainsKey(SS_Params.LoadLocalScriplist))
                {
                    return true;
                }
            }
            return false;
        }

        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Clearing first means each search reports only what it found itself.
            _params.Clear();
            SmartSearchViewModel ssVM = sender as SmartSearchViewModel;

            if (ssVM != null)
            {
                List<MarketWatchItem> item = ssVM.GetMarketItemsForAction();
                if (ssVM.SearchModuleList.ContainsKey(SS_Modules.LOCALMARKETWATCH))
                {
                    SearchWord mwWord = null;
                    mwWord = ssVM.SearchModuleList[SS_Modules.LOCALMARKETWATCH] as SearchWord;
                    if (mwWord != null)
                    {
                        // Any keyword type other than SCRIPNAME turns the request into loading a
                        // scrip list. The word is recorded under LoadLocalScriplist in both cases.
                        if (mwWord.KeyWordType != KeyWordType.SCRIPNAME)
                        {
                            SsInput.Command = new List<SS_Command> { SS_Command.LOADSCRIPLIST };
                        }
                        _params.Add(SS_Params.LoadLocalScriplist, mwWord.Word);
                    }
                }

                // item is dereferenced without a null check, so the view model is expected to
                // return a list; an empty one adds nothing.
                if (item.Count > 0)
                {
                    _params.Add(SS_Params.MarketWatchItems, item);
                }
            }

            for (int i = 0; i < SearchWords.Count; i++)
            {
                // Each word is upper-cased before lookup, so "blank" and "BLANK" both map to
                // Blank, and the stored value is "BLANK".
                if (_keyWordParam.ContainsKey(SearchWords[i].Word.ToUpper()))
                {
                    // Skipping keys already present keeps Add from throwing when the same keyword
                    // appears twice in a query.
                    if (!_params.ContainsKey(_keyWordParam[SearchWords[i].Word.ToUpper()]))
                    {
                        _params.Add(_keyWordParam[SearchWords[i].Word.ToUpper()], SearchWords[i].Word.ToUpper());
                    }
                }

            }
            return this;
        }


        public Dictionary<SS_Params, object> Params
        {
            set { _params = value; }
            get { return _params; }
        }
        #endregion
        #region IDisposable
        public void Dispose()
        {
            _params.Clear();
        }

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
        #endregion
    }

}
