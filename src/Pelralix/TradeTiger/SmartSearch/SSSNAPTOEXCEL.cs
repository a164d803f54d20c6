/*
 * Implements ParamHunt as a handler that matches nothing: both checks return false, and
 * SearchParams returns null, leaving SsInput unchanged. Callers can swap the parameter dictionary
 * through Params.
 */
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSSNAPTOEXCEL : IDisposable, ParamHunt
	{
		public bool IsCommandParamExists(CommandDetails commandDetails)
		{
			return false;
		}

		public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
		{
			return null;
		}

		public Dictionary<SS_Params, object> Params
		{
			get
			{
				return this.Parameters;
			}
			set
			{
				this.Parameters = value;
			}
		}

		public bool IsExixtsInModule(List<SearchWord> searchWord)
		{
			return false;
		}

		public void Dispose()
		{
			// Clears the current Params dictionary in place, so any other holder of that same
			// dictionary also sees it emptied.
			this.Params.Clear();
		}

		private Dictionary<SS_Params, object> Parameters = new Dictionary<SS_Params, object>();
	}
}
