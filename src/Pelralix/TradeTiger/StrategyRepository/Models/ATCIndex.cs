/*
 * Serializable holder of four public string fields, with no behavior of its own.
 */
using System;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.StrategyRepository.Models
{
	[Serializable()]
	public class ATCIndex
	{
		public string Type;

		public string ProductCode;

		public string ScripCode;

		public string IndexName;
	}
}
