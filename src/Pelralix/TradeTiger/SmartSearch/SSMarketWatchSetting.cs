/*
 * Serves as the ParamHunt for market watch settings but gathers nothing: SearchParams gives null,
 * and IsCommandParamExists and IsExixtsInModule give false. The _params dictionary is exposed
 * through Params, which lets a caller replace it.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSMarketWatchSetting : ParamHunt, System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();

		#region ParamHunt Implementation
		public SSMarketWatchSetting()
		{
		}		

		public bool IsCommandParamExists(CommandDetails commandDetails)
		{
			return false;
		}
		

		public ParamHunt SearchParams(object sender,List<SearchWord> SearchWords,ref SmartSearchInput SsInput)
		{
			return null;	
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
			// Clears the dictionary currently behind Params, which may be one a caller supplied
			// rather than the original.
			_params.Clear();
        }

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#endregion
	}
}
