/*
 * Fills the ParamHunt role for the global indices module without adding any search parameters:
 * SearchParams returns null, and IsCommandParamExists and IsExixtsInModule return false. Its only
 * state is _params, which Params can read or swap for another dictionary.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSGlobalIndices: ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSGlobalIndices()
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
			// Empties whichever dictionary Params currently holds, including one a caller
			// assigned.
			_params.Clear();
        }

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#endregion
	}
}
