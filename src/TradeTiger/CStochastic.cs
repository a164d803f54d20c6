using System;

namespace TradeTiger
{
	/// <summary>
	/// Stochastic settings of the old chart templates: the %K and slowing periods and the
	/// overbought and oversold levels.
	/// </summary>
	[Serializable]
	public class CStochastic : CBaseParam
	{
		public int KPeriod;

		public int KSPeriod;

		public float ShowOver_Bought;

		public float ShowOver_Sold;

		public bool isOverLimit;
	}
}
