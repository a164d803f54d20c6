/*
 * Two plain field-only types: a request naming a scrip and an exchange, and a record of integer
 * open, high, low and close values with quantity, traded value and last traded price.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
	public class PivotDFTRequest
	{
		public short ChartType = 1;
		public short Exchange;
		public int ScripCode;
		public short comType;
		public long req;
		public int digits;

		/// <summary>
		/// Fixes comType at 0, req at 255 and digits at 8 for every request built this way.
		/// ChartType keeps its initializer value of 1.
		/// </summary>
		public PivotDFTRequest(int scripCode, short exchange)
		{
			this.ScripCode = scripCode;
			this.comType = 0;
			this.req = 255;
			this.digits = 8;
			this.Exchange = exchange;
		}
	}


	public class PivotLevelDFT
	{
		public Int32 ChartType;
		public Int64 TradeDateTime;
		public Int32 open;
		public Int32 high;
		public Int32 low;
		public Int32 close;
		public Int64 qty;
		public Int32 tradedValue;
		public Int32 LTP;
		public PivotLevelDFT()
		{
		}
	}
}
