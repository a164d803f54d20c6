/*
 * Extends the base parameters with a short pair and a long pair, each holding a type string and an
 * integer period. The properties only store and return values, so any combination of periods is
 * accepted.
 */
using System;

namespace TradeTiger
{
	[Serializable]
	public class CMACD : CBaseParam
	{
		private string sShortType;

		private int iShortPeriod;

		private string sLongType;

		private int iLongPeriod;

		public string LongType
		{
			get
			{
				return sLongType;
			}
			set
			{
				sLongType = value;
			}
		}

		public int ShortPeriod
		{
			get
			{
				return iShortPeriod;
			}
			set
			{
				iShortPeriod = value;
			}
		}

		public int LongPeriod
		{
			get
			{
				return iLongPeriod;
			}
			set
			{
				iLongPeriod = value;
			}
		}

		public string ShortType
		{
			get
			{
				return sShortType;
			}
			set
			{
				sShortType = value;
			}
		}

		public CMACD()
		{
		}
	}
}
