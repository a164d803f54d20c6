/*
 * Serializable container pairing a strategy version string with a list of ATCIndex entries and a
 * timestamp; the parameterless constructor starts with an empty list.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategyRepository.Models
{
	[Serializable()]
	public class ATCMaster
	{
		public ATCMaster()
		{
			ListATCIndex = new List<ATCIndex>();
		}

		public ATCMaster(string strategyVersion, List<ATCIndex> atcIndex)
		{
			StrategyVersion = strategyVersion;
			// Stores the caller's list reference as given, so a null argument leaves ListATCIndex
			// null.
			ListATCIndex = atcIndex;
		}
		public string StrategyVersion { get; set; }

		public List<ATCIndex> ListATCIndex { get; set; }

		public DateTime AtcDateTime { get; set; }
	}
}
