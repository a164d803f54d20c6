/*
 * Adds no fields; the constructor passes the new instance and zero to fi.we.
 */
using System;
using A;

namespace TradeTiger
{
	[Serializable]
	public class cVol : CBaseParam
	{
		public cVol()
		{
			fi.we(this, 0);
		}
	}
}
