using System;

namespace TradeTiger
{
	/// <summary>
	/// Rate-of-change settings of the old chart templates.
	/// </summary>
	[Serializable]
	public class CROC : CBaseParam
	{
		public int ROCPeriod;
	}
}
