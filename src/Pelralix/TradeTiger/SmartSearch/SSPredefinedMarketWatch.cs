/*
 * Collects the parameters for loading a predefined market watch. SearchParams clears _params,
 * stores the view model's PREDEFINEDMARKETWATCH word as the watch name, and maps the first
 * exchange word through DictionaryData.Exchanges. IsCommandParamExists then accepts a LOAD command
 * only when the last search stored a name.
 */
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSPredefinedMarketWatch : ParamHunt, System.IDisposable
    {
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        #region ParamHunt Implementation
		public SSPredefinedMarketWatch()
        {
			_params = new Dictionary<SS_Params,object>();
        }		
		

		public ParamHunt SearchParams(object sender,List<SearchWord> SearchWords,ref SmartSearchInput SsInput)
		{

			_params.Clear();
			SmartSearchViewModel ssVM = sender as SmartSearchViewModel;
			if (ssVM != null)
			{
				if (ssVM.SearchModuleList.ContainsKey(SS_Modules.PREDEFINEDMARKETWATCH))
				{
					var mwWord = ssVM.SearchModuleList[SS_Modules.PREDEFINEDMARKETWATCH] as SearchWord;
					
					if (mwWord != null) _params.Add(SS_Params.PredefinedMarketWatchName, mwWord.Word);
				}
			}

			// Typed words are scanned even when sender is not a SmartSearchViewModel. Only the
			// first EXCHANGE word is used, looked up by its upper-cased text.
			var exchWord = SearchWords.FirstOrDefault(d => d.KeyWordType == KeyWordType.EXCHANGE);
			if (exchWord != null)
			{
				if (!_params.ContainsKey(SS_Params.Exchange))
				{
					_params.Add(SS_Params.Exchange, DictionaryData.Exchanges[exchWord.Word.ToUpper()]);
				}
			}
			return this;	
		}
		

		public Dictionary<SS_Params, object> Params
		{
			set{ _params = value;}
			get{ return _params;}
		}

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#endregion

		public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            // Only the command is upper-cased, so the match depends on how the LOAD keyword is
            // cased in DictionaryData.
            if (commandDetails.Command.ToUpper() == DictionaryData.Keywords[DictionaryWord.LOAD])
            {
                if (_params.ContainsKey(SS_Params.PredefinedMarketWatchName))
                {
                    return true;
                }
            }
            return false;
        }

		#region IDisposable
        public void Dispose()
        {
            // Clears the current dictionary, which may be one assigned through Params.
            _params.Clear();
        }

		#endregion
    }
}
