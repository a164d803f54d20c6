/*
 * Holds volatility chart points for one exchange and scrip code and flattens them into
 * FS-separated text. Each non-null entry adds four fields: the date as stored, then underlying,
 * open-future and applicable volatility, each divided by 10000. Exceptions go to
 * GeneralEvents.Reference.ExceptionHandler, and the partial text is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Text;

	public class VolatilityChartDataDFTRespStruct
	{
		private short _Exchange;
		private int _Scripcode;
		private VolatilityChartData[] _Volatility;

		public VolatilityChartDataDFTRespStruct()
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

		public VolatilityChartData[] Volatility
		{
			get
			{
				return _Volatility;
			}
			set
			{
				_Volatility = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				// A null Volatility array throws here, so control goes to the catch and an empty
				// string is returned.
				foreach (VolatilityChartData ResData in Volatility)
				{
					if (null != ResData)
					{
						// Plain ToString is used, so no date formatting is applied.
						objStr = objStr.Append(ResData.Date.ToString()).Append(LangConstants.FS);

						// Decimal division keeps four implied decimal places exact, so a stored
						// 123456 gives 12.3456.
						objStr = objStr.Append((ResData.UnderlyingVolatility.ToDecimal() / (decimal)10000.0).ToString()).Append(LangConstants.FS);

						objStr = objStr.Append((ResData.Open_FutureVolatility.ToDecimal() / (decimal)10000.0).ToString()).Append(LangConstants.FS);

						objStr = objStr.Append((ResData.ApplicableVolatility.ToDecimal() / (decimal)10000.0).ToString()).Append(LangConstants.FS);
					}
				}
			}
			catch (System.Exception e)
			{
				GeneralEvents.Reference.ExceptionHandler(this, e);
			}
			return objStr.ToString();
		}
	}
}
