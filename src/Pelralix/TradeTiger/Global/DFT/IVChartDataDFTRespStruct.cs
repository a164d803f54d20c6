/*
 * Holds IV chart points for one exchange and scrip code and flattens them into FS-separated text.
 * Each non-null IVChartData adds two fields: the trade date converted from epoch, and Fut_IV
 * scaled down by 100. Exceptions go to GeneralEvents.Reference.ExceptionHandler, and the partial
 * text is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Text;

	public class IVChartDataDFTRespStruct
	{
		private short _Exchange;
		private int _Scripcode;
		private IVChartData[] _IVData;

		public IVChartDataDFTRespStruct()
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

		public IVChartData[] IVData
		{
			get
			{
				return _IVData;
			}
			set
			{
				_IVData = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				foreach (IVChartData ResData in IVData)
				{
					if (null != ResData)
					{
						DateTime nTradeDate = ResData.TradeDate.EpochToDateTime();

						objStr = objStr.Append(nTradeDate.IntZDateToShortString()).Append(LangConstants.FS);

						// Decimal division keeps two implied decimal places exact, so 2345 gives
						// 23.45. Decimal ToString follows the current culture, so the decimal
						// separator can vary.
						objStr = objStr.Append((ResData.Fut_IV.ToDecimal() / (decimal)100.0).ToString()).Append(LangConstants.FS);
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
