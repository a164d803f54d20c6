/*
 * Holds one price record for a scrip: code, name and exchange strings, a trade date, a time string
 * and a seconds count, open, high, low and close prices, and a quantity.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
	public struct DataTick
	{
		private string scripCode;

		private string scripName;

		private string exchName;

		private long tradeDate;

		private string time;

		private long inSec;

		private float openPrice;

		private float highPrice;

		private float lowPrice;

		private float closePrice;

		private float qty;

		public string ScripCode
		{
			get
			{
				return scripCode;
			}
			set
			{
				scripCode = value;
			}
		}

		public string ScripName
		{
			get
			{
				return scripName;
			}
			set
			{
				scripName = value;
			}
		}

		public string ExchName
		{
			get
			{
				return exchName;
			}
			set
			{
				exchName = value;
			}
		}

		public long TradeDate
		{
			get
			{
				return tradeDate;
			}
			set
			{
				tradeDate = value;
			}
		}

		public string Time
		{
			get
			{
				return time;
			}
			set
			{
				time = value;
			}
		}

		public long InSec
		{
			get
			{
				return inSec;
			}
			set
			{
				inSec = value;
			}
		}

		public float OpenPrice
		{
			get
			{
				return openPrice;
			}
			set
			{
				openPrice = value;
			}
		}

		public float HighPrice
		{
			get
			{
				return highPrice;
			}
			set
			{
				highPrice = value;
			}
		}

		public float LowPrice
		{
			get
			{
				return lowPrice;
			}
			set
			{
				lowPrice = value;
			}
		}

		public float ClosePrice
		{
			get
			{
				return closePrice;
			}
			set
			{
				closePrice = value;
			}
		}

		public float Qty
		{
			get
			{
				return qty;
			}
			set
			{
				qty = value;
			}
		}

		/// <summary>
		/// ValueType's hash, so it agrees with the field-wise Equals below.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is DataTick))
			{
				return false;
			}
			// ValueType.Equals compares every field, so two ticks with equal strings and numbers
			// are equal even if the strings are distinct instances.
			return base.Equals((DataTick)obj);
		}

		public static bool operator ==(DataTick DataTick1, DataTick DataTick2)
		{
			return DataTick1.Equals(DataTick2);
		}

		public static bool operator !=(DataTick DataTick1, DataTick DataTick2)
		{
			return !DataTick1.Equals(DataTick2);
		}
	}
}
