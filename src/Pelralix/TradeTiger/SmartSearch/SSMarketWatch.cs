/*
 * Gathers parameters for the general market watch module, covering the market watch, local, global
 * and predefined watch words that the view model has matched. SearchParams clears _params and
 * fills it from those words and the selected items, then from the typed words NEW, BLANK and the
 * first exchange. It may set the command to LOADSCRIPLIST or, for a focused module with scrips and
 * no command yet, to AddScrip. IsCommandParamExists only reflects the last SearchParams result.
 */
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSMarketWatch : ParamHunt, System.IDisposable 
	{
		#region "Declaration"
		
		Dictionary<string, SS_Params> _keyWordParam = new Dictionary<string, SS_Params>();
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();
        #endregion
        #region ParamHunt Implementation

        public SSMarketWatch()
        {
            // Both keyword texts must be distinct for Add to succeed; they are looked up later
            // with upper-cased search words.
            _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.NEW], SS_Params.New);
            _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.BLANK], SS_Params.Blank);
        }
       
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            if (commandDetails.Command.ToUpper() == DictionaryData.Keywords[DictionaryWord.ADD])
            {
                // Accepts the ADD command when either a local or a global scrip list name was
                // stored by the last search.
                if (_params.ContainsKey(SS_Params.LoadLocalScriplist) || _params.ContainsKey(SS_Params.LoadGlobalScriplist))
                {
                    return true;
                }
            }
            return false;
        }

        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            _params.Clear();
            SmartSearchViewModel ssVM = sender as SmartSearchViewModel;

            if (ssVM != null)
            {
                List<MarketWatchItem> item = ssVM.GetMarketItemsForAction();

                if (ssVM.SearchModuleList.ContainsKey(SS_Modules.MARKETWATCH) || ssVM.SearchModuleList.ContainsKey(SS_Modules.LOCALMARKETWATCH))
                {
                    SearchWord mwWord = null;
                    // When both MARKETWATCH and LOCALMARKETWATCH words are present, MARKETWATCH
                    // wins. Whichever is chosen is stored under LoadLocalScriplist.
                    if (ssVM.SearchModuleList.ContainsKey(SS_Modules.MARKETWATCH))
                    {
                        mwWord = ssVM.SearchModuleList[SS_Modules.MARKETWATCH] as SearchWord;
                    }
                    else
                    {
                        mwWord = ssVM.SearchModuleList[SS_Modules.LOCALMARKETWATCH] as SearchWord;
                    }

                    if (mwWord != null)
                    {
                        // Only a non-scrip-name word replaces the command with LOADSCRIPLIST.
                        if (mwWord.KeyWordType != KeyWordType.SCRIPNAME)
                        {
                            SsInput.Command = new List<SS_Command> { SS_Command.LOADSCRIPLIST };
                        }
                    }
                    
                    if (mwWord != null) _params.Add(SS_Params.LoadLocalScriplist, mwWord.Word);
                }

                // Checked separately from the local branch, so one search can hold both a local
                // and a global scrip list name.
                if (ssVM.SearchModuleList.ContainsKey(SS_Modules.GLOBALMARKETWATCH) )
                {
                    var mwWord = ssVM.SearchModuleList[SS_Modules.GLOBALMARKETWATCH] as SearchWord;

                    if (mwWord != null) _params.Add(SS_Params.LoadGlobalScriplist, mwWord.Word);
                }

                // The predefined watch name is stored for the caller but does not change the
                // command here.
                if(ssVM.SearchModuleList.ContainsKey(SS_Modules.PREDEFINEDMARKETWATCH))
                {
                    var PDWWord = ssVM.SearchModuleList[SS_Modules.PREDEFINEDMARKETWATCH] as SearchWord;
                    if (PDWWord != null) _params.Add(SS_Params.PredefinedMarketWatchName, PDWWord.Word);
                }
                // item is used unchecked, so GetMarketItemsForAction must return a list.
                if (item.Count > 0)
                {
                    _params.Add(SS_Params.MarketWatchItems, item);
                }
            }

            if (SsInput.Scrips.Count > 0)
            {
                // Runs after the module words, so a LOADSCRIPLIST command set above is kept.
                // AddScrip is chosen only when no command exists and this module has focus; Scrips
                // and Command must both be non-null lists.
                if (SsInput.Command.Count == 0 && SsInput.IsFocusedModule)
                {
                    SsInput.Command = new List<SS_Command> { SS_Command.AddScrip };
                }
            }

            for (int i = 0; i < SearchWords.Count; i++)
            {
                if (_keyWordParam.ContainsKey(SearchWords[i].Word.ToUpper()))
                {
                    // Duplicates in the query are skipped so Add cannot throw; for example, "new
                    // new" stores one New entry with value "NEW".
                    if (!_params.ContainsKey(_keyWordParam[SearchWords[i].Word.ToUpper()]))
                    {
                        _params.Add(_keyWordParam[SearchWords[i].Word.ToUpper()], SearchWords[i].Word.ToUpper());
                    }
                }

            }
            // Only the first EXCHANGE word counts, translated through DictionaryData.Exchanges by
            // its upper-cased text.
            var exchWord = SearchWords.FirstOrDefault(d => d.KeyWordType == KeyWordType.EXCHANGE);
            if (exchWord != null)
            {
                if (!_params.ContainsKey(SS_Params.Exchange))
                {
                    _params.Add(SS_Params.Exchange, (object)DictionaryData.Exchanges[exchWord.Word.ToUpper()]);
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
