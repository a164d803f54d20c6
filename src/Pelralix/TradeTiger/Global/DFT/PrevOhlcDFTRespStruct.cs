/*
 * Plain holder for the values of one scrip on one exchange: open, high, low and close prices, ATR,
 * previous-day quantity and tick size. Prices, ATR and tick size are ints and the quantity is a
 * long. Each value is stored exactly as set, with no scaling, check or conversion, and defaults to
 * zero.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class PrevOhlcDFTRespStruct
	{
		private short _Exchange;
		private int _Scripcode;
		private int _OpenPrice;
		private int _HighPrice;
		private int _LowPrice;
		private int _ClosePrice;
		private int _ATR;
		private long _PrevDayQuantity;
		private int _TickSize;

		public PrevOhlcDFTRespStruct()
		{
		}

		public short Exchange
		{
			get
			{
				return _Exchange;
			}
			set
			{
				_Exchange = value;
			}
		}

		public int Scripcode
		{
			get
			{
				return _Scripcode;
			}
			set
			{
				_Scripcode = value;
			}
		}

		public int OpenPrice
		{
			get
			{
				return _OpenPrice;
			}
			set
			{
				_OpenPrice = value;
			}
		}

		public int HighPrice
		{
			get
			{
				return _HighPrice;
			}
			set
			{
				_HighPrice = value;
			}
		}

		public int LowPrice
		{
			get
			{
				return _LowPrice;
			}
			set
			{
				_LowPrice = value;
			}
		}

		public int ClosePrice
		{
			get
			{
				return _ClosePrice;
			}
			set
			{
				_ClosePrice = value;
			}
		}

		public int ATR
		{
			get
			{
				return _ATR;
			}
			set
			{
				_ATR = value;
			}
		}

		public long PrevDayQuantity
		{
			get
			{
				return _PrevDayQuantity;
			}
			set
			{
				_PrevDayQuantity = value;
			}
		}

		public int TickSize
		{
			get
			{
				return _TickSize;
			}
			set
			{
				_TickSize = value;
			}
		}
	}
}
