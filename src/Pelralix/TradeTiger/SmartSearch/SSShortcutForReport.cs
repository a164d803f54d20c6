/*
 * Gives the report shortcut module a ParamHunt that finds nothing: SearchParams returns null, and
 * both IsCommandParamExists and IsExixtsInModule return false. It keeps only _params, which Params
 * exposes and can replace with a caller's dictionary.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSShortcutForReport: ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSShortcutForReport()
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
			// Because Params can swap the dictionary, this clears the caller's dictionary if one
			// was assigned.
			_params.Clear();
        }
		#endregion
	}
}
