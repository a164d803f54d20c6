/*
 * Holds PCR data for one symbol and expiry and flattens it into FS-separated text. ToFSString
 * converts the expiry from epoch once, and then each non-null PCRData entry adds four fields:
 * ScripSymbol, the expiry date, PCRatio and that entry's trade date. Exceptions go to
 * GeneralEvents.Reference.ExceptionHandler, and the partial text is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using System;
	using System.Text;

	public class PCRDataDFTRespStruct
	{
		private short _Exchange;
		private string _ScripSymbol;
		private int _StrikePrice;
		private short _IsContinuousChart;
		private long _ExpDate;
		private PCRData[] _PCRData;

		public PCRDataDFTRespStruct()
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

		public string ScripSymbol
		{
			get
			{
				return _ScripSymbol;
			}
			set
			{
				_ScripSymbol = value;
			}
		}

		public int StrikePrice
		{
			get
			{
				return _StrikePrice;
			}
			set
			{
				_StrikePrice = value;
			}
		}

		public short IsContinuousChart
		{
			get
			{
				return _IsContinuousChart;
			}
			set
			{
				_IsContinuousChart = value;
			}
		}

		public long ExpDate
		{
			get
			{
				return _ExpDate;
			}
			set
			{
				_ExpDate = value;
			}
		}

		public PCRData[] PCRData
		{
			get
			{
				return _PCRData;
			}
			set
			{
				_PCRData = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				// The conversion runs before the loop because every record repeats the same
				// expiry. If it throws, the output is empty.
				DateTime nExpDate = ExpDate.EpochToDateTime();

				foreach (PCRData ResData in PCRData)
				{
					if (null != ResData)
					{
						DateTime nTradeDate = ResData.TradeDate.EpochToDateTime();

						// Symbol and expiry are repeated in each record. Exchange, StrikePrice and
						// IsContinuousChart never appear in the output.
						objStr = objStr.Append(ScripSymbol).Append(LangConstants.FS);

						objStr = objStr.Append(nExpDate.IntZDateToShortString()).Append(LangConstants.FS);

						// The integer is written as is, with none of the scaling applied to the IV
						// or volatility values.
						objStr = objStr.Append(ResData.PCRatio.ToString()).Append(LangConstants.FS);

						objStr = objStr.Append(nTradeDate.IntZDateToShortString()).Append(LangConstants.FS);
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
