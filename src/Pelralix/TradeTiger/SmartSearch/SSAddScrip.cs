/*
 * Implements ParamHunt as a search handler that never matches: both checks return false, and
 * SearchParams returns null without reading or changing its arguments. Params exposes a dictionary
 * that callers can replace.
 */
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSAddScrip : IDisposable, ParamHunt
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
			// Empties whichever dictionary Params holds at that moment, including one assigned
			// through the setter, not just the initial field.
			this.Params.Clear();
		}

		private Dictionary<SS_Params, object> Parameters = new Dictionary<SS_Params, object>();
	}
}
