/*
 * Acts as the price alert ParamHunt without gathering anything: SearchParams hands back null, and
 * IsCommandParamExists and IsExixtsInModule report false. _params is its sole state and can be
 * read or swapped through Params.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSPriceAlert : ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSPriceAlert()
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
		
		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#region IDisposable
		public void Dispose()
        {
			// The dictionary emptied is whatever Params last held, including one passed in from
			// outside.
			_params.Clear();
        }
		#endregion
	}
}
