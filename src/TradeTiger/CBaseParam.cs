/*
 * Holds the settings shared by the derived parameter classes: an input string, an averaging type
 * and period, and three integer start indices. Each property only reads or writes its own backing
 * field, with no validation.
 */
using System;
using A;

namespace TradeTiger
{
	[Serializable]
	public class CBaseParam
	{
		private string sInput;

		private int iStartIndexInData;

		private int iStartIndexSecInData;

		private int iStartIndexTriInData;

		private string sAvgType;

		private int iAvgPeriod;

		public int StartIndexInData
		{
			get
			{
				return iStartIndexInData;
			}
			set
			{
				iStartIndexInData = value;
			}
		}

		public int StartIndexSecInData
		{
			get
			{
				return iStartIndexSecInData;
			}
			set
			{
				iStartIndexSecInData = value;
			}
		}

		public int StartIndexTriInData
		{
			get
			{
				return iStartIndexTriInData;
			}
			set
			{
				iStartIndexTriInData = value;
			}
		}

		public string AvgType
		{
			get
			{
				return sAvgType;
			}
			set
			{
				sAvgType = value;
			}
		}

		public int AvgPeriod
		{
			get
			{
				return iAvgPeriod;
			}
			set
			{
				iAvgPeriod = value;
			}
		}

		public string AvgInput
		{
			get
			{
				return sInput;
			}
			set
			{
				sInput = value;
			}
		}

		/// <summary>
		/// Sets only the input, type and period, so the three start indices stay zero until
		/// assigned.
		/// </summary>
		public CBaseParam(string sAvgInput, string sAvgType, int iAvgPeriod)
		{
			sInput = sAvgInput;
			this.sAvgType = sAvgType;
			this.iAvgPeriod = iAvgPeriod;
		}

		/// <summary>
		/// Leaves every field at its default: null strings and zero integers.
		/// </summary>
		public CBaseParam()
		{
		}
	}
}
