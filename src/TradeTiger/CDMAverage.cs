using System;

namespace TradeTiger
{
	/// <summary>
	/// Double moving-average settings of the old chart templates: the base average is the short
	/// one, the long one has its own type and period.
	/// </summary>
	[Serializable]
	public class CDMAverage : CBaseParam
	{
		public string LongType;

		public int LongPeriod;
	}
}
