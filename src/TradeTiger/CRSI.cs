using System;

namespace TradeTiger
{
	/// <summary>
	/// Relative-strength settings of the old chart templates.
	/// </summary>
	[Serializable]
	public class CRSI : CBaseParam
	{
		public int iRSIPeriod;

		public float fShowOver_Bought;

		public float fShowOver_Sold;

		public bool isOverLimit;
	}
}
