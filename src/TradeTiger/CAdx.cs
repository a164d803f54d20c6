using System;

namespace TradeTiger
{
	/// <summary>
	/// Directional-index settings of the old chart templates, with the overbought and oversold
	/// levels.
	/// </summary>
	[Serializable]
	public class CAdx : CBaseParam
	{
		public float ShowOver_Bought;

		public float ShowOver_Sold;

		public bool isOverLimit;
	}
}
