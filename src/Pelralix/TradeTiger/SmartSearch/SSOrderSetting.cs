/*
 * Implements ParamHunt as a handler whose SearchParams always hands back this same instance
 * without reading the search words or changing SsInput, while both match checks return false.
 */
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSOrderSetting : IDisposable, ParamHunt
	{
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

		public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
		{
			return this;
		}

		public bool IsCommandParamExists(CommandDetails commandDetails)
		{
			return false;
		}

		public bool IsExixtsInModule(List<SearchWord> searchWord)
		{
			return false;
		}

		/// <summary>
		/// Leaves Params untouched, so a dictionary shared through the setter keeps its entries
		/// after disposal.
		/// </summary>
		public void Dispose()
		{
		}

		private Dictionary<SS_Params, object> Parameters = new Dictionary<SS_Params, object>();
	}
}
