/*
 * Adds no fields; the constructor passes the new instance and zero to fi.we.
 */
using System;
using A;

namespace TradeTiger
{
	[Serializable]
	public class cPrice : CBaseParam
	{
		public cPrice()
		{
			fi.we(this, 0);
		}
	}
}
