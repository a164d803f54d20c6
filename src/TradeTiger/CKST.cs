/*
 * Extends the base parameters with four independent integer periods, each kept in its own field.
 * The parameterless constructor leaves these and the inherited fields at zero or null until set.
 */
using System;
using A;

namespace TradeTiger
{
	[Serializable]
	public class CKST : CBaseParam
	{
		private int iROCPeriod1;

		private int iROCPeriod2;

		private int iROCPeriod3;

		private int iROCPeriod4;

		public CKST()
		{
		}

		public int ROCPeriod1
		{
			get
			{
				return iROCPeriod1;
			}
			set
			{
				iROCPeriod1 = value;
			}
		}

		public int ROCPeriod2
		{
			get
			{
				return iROCPeriod2;
			}
			set
			{
				iROCPeriod2 = value;
			}
		}

		public int ROCPeriod3
		{
			get
			{
				return iROCPeriod3;
			}
			set
			{
				iROCPeriod3 = value;
			}
		}

		public int ROCPeriod4
		{
			get
			{
				return iROCPeriod4;
			}
			set
			{
				iROCPeriod4 = value;
			}
		}
	}
}
