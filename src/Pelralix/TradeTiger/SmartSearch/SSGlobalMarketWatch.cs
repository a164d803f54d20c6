/*
 * Collects smart-search parameters for the global market watch module. The constructor maps the
 * NEW and BLANK keywords to parameters. Each SearchParams call rebuilds _params from the view
 * model's selected items, its GLOBALMARKETWATCH search word, and any NEW or BLANK words typed, and
 * it may switch the input's command to LOADSCRIPLIST. IsCommandParamExists reads what the last
 * SearchParams call stored, so it gives a meaningful answer only after SearchParams has run.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSGlobalMarketWatch : ParamHunt, System.IDisposable
	{
		public SSGlobalMarketWatch()
		{
			     // Dictionary.Add throws if the two keyword strings are equal. Search words are
			     // upper-cased before lookup, so a key with lower-case letters would never match.
			     _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.NEW], SS_Params.New);
            _keyWordParam.Add(DictionaryData.Keywords[DictionaryWord.BLANK], SS_Params.Blank);
		}
		
		#region "Declaration"
		
		Dictionary<string, SS_Params> _keyWordParam = new Dictionary<string, SS_Params>();
		private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();
		#endregion

		#region ParamHunt Implementation
		public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            // The command is upper-cased but the ADD keyword is compared as it is. The result is
            // true only for ADD, and only once a global scrip list name was stored.
            if (commandDetails.Command.ToUpper() == DictionaryData.Keywords[DictionaryWord.ADD])
            {
				if (_params.ContainsKey(SS_Params.LoadGlobalScriplist))
                {
                    return true;
                }
            }
            return false;
        }
		


		public ParamHunt SearchParams(object sender,List<SearchWord> SearchWords,ref SmartSearchInput SsInput)
		{
            // Starts from an empty dictionary so nothing from the previous search survives.
            _params.Clear();
            SmartSearchViewModel ssVM = sender as SmartSearchViewModel;

            if (ssVM != null)
            {
                List<MarketWatchItem> item = ssVM.GetMarketItemsForAction();
                if (ssVM.SearchModuleList.ContainsKey(SS_Modules.GLOBALMARKETWATCH))
                {
                    SearchWord mwWord = null;
                    mwWord = ssVM.SearchModuleList[SS_Modules.GLOBALMARKETWATCH] as SearchWord;
                    if (mwWord != null)
                    {
                        // A scrip-name word keeps the existing command, and any other keyword type
                        // replaces it with LOADSCRIPLIST alone. The word is stored as
                        // LoadGlobalScriplist either way.
                        if (mwWord.KeyWordType != KeyWordType.SCRIPNAME)
                        {
                            SsInput.Command = new List<SS_Command> { SS_Command.LOADSCRIPLIST };
                        }
                        _params.Add(SS_Params.LoadGlobalScriplist, mwWord.Word);
                    }
                }

                // The list is used without a null check, so GetMarketItemsForAction must return a
                // list, possibly empty.
                if (item.Count > 0)
                {
                    _params.Add(SS_Params.MarketWatchItems, item);
                }
            }

            for (int i = 0; i < SearchWords.Count; i++)
            {
                if (_keyWordParam.ContainsKey(SearchWords[i].Word.ToUpper()))
                {
                    // A repeated keyword is stored once, with its upper-cased text as the value;
                    // for example, the words "new" and "NEW" give a single New entry holding
                    // "NEW".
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
			set{ _params = value;}
			get{ return _params;}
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
