using System;

namespace TradeTiger
{
	/// <summary>
	/// Moving-average settings of the old chart templates; only the base averaging settings.
	/// </summary>
	[Serializable]
	public class CMAverage : CBaseParam
	{
	}
}
