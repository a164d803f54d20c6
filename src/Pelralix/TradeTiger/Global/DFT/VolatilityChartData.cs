/*
 * One volatility chart point. VolatilityChartDataDFTRespStruct.ToFSString divides the three
 * volatility ints by 10000.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class VolatilityChartData
	{
		private int _UnderlyingVolatility;
		private int _Open_FutureVolatility;
		private int _ApplicableVolatility;
		/// <summary>
		/// Date is an int written as is, unlike the long epoch dates of the other chart entries,
		/// which are converted.
		/// </summary>
		private int _Date;

		public VolatilityChartData()
		{
		}

		public int UnderlyingVolatility
		{
			get
			{
				return _UnderlyingVolatility;
			}
			set
			{
				_UnderlyingVolatility = value;
			}
		}

		public int Open_FutureVolatility
		{
			get
			{
				return _Open_FutureVolatility;
			}
			set
			{
				_Open_FutureVolatility = value;
			}
		}

		public int ApplicableVolatility
		{
			get
			{
				return _ApplicableVolatility;
			}
			set
			{
				_ApplicableVolatility = value;
			}
		}

		public int Date
		{
			get
			{
				return _Date;
			}
			set
			{
				_Date = value;
			}
		}
	}
}
