/*
 * Holds open-interest history for one exchange and scrip code and flattens it into FS-separated
 * text. Each non-null entry whose converted date passes the LZDateToInt check adds three fields:
 * the same date string twice, then OI. Exceptions go to GeneralEvents.Reference.ExceptionHandler,
 * and the partial text is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using System;
	using System.Text;

	public class OIHistoryChartDataDFTRespStruct
	{
		private short _Exchange;
		private int _Scripcode;
		private OIHistoryChartData[] _OIData;

		public OIHistoryChartDataDFTRespStruct()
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

		public OIHistoryChartData[] OIData
		{
			get
			{
				return _OIData;
			}
			set
			{
				_OIData = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				foreach (OIHistoryChartData ResData in OIData)
				{
					if (null != ResData)
					{
						DateTime nTradeDate = ResData.epoch.EpochToDateTime();

						// Entries whose date gives an LZDateToInt value of 1 or less are dropped
						// entirely, so the output can hold fewer records than OIData has entries.
						if (nTradeDate.LZDateToInt() > 1)
						{
							objStr = objStr.Append(nTradeDate.IntZDateToShortString()).Append(LangConstants.FS);

							objStr = objStr.Append(nTradeDate.IntZDateToShortString()).Append(LangConstants.FS);

							objStr = objStr.Append(ResData.OI.ToString()).Append(LangConstants.FS);
						}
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
