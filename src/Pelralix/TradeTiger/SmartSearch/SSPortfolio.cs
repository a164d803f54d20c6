/*
 * Stands in the ParamHunt set for the portfolio module with fixed answers: SearchParams returns
 * null, and IsCommandParamExists and IsExixtsInModule return false. The only state is _params,
 * which Params reads or replaces.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSPortfolio: ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSPortfolio()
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
			// Works on the dictionary Params holds now, so a caller-assigned dictionary is emptied
			// too.
			_params.Clear();
        }
		#endregion
	}
}
