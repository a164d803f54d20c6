/*
 * Answers every ParamHunt query with a fixed result, so the indices module contributes no
 * parameters: null from SearchParams and false from both existence checks. _params is its one
 * piece of state, read or replaced through Params.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSIndices: ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSIndices()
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
			// If a caller handed in its own dictionary through Params, that dictionary is the one
			// cleared here.
			_params.Clear();
        }

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#endregion
	}
}
