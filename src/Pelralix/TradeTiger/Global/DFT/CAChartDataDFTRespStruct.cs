/*
 * Holds one exchange's corporate-action response and flattens it into delimited text. ToFSString
 * walks CorporateActionData, skips null entries and writes one record per action: exchange name,
 * symbol, action type, date converted from epoch, new and old quantities, premium and factor. Any
 * exception goes to GeneralEvents.Reference.ExceptionHandler, and the text built up to that point
 * is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Text;

	public class CAChartDataDFTRespStruct
	{
		private short _Exchange;
		private int _ServerVersion;
		private CADFTRespStruct[] _CorporateActionData;

		public CAChartDataDFTRespStruct()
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

		public int ServerVersion
		{
			get
			{
				return _ServerVersion;
			}
			set
			{
				_ServerVersion = value;
			}
		}

		public CADFTRespStruct[] CorporateActionData
		{
			get
			{
				return _CorporateActionData;
			}
			set
			{
				_CorporateActionData = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				// The cast happens once, before the loop, so every record carries the ExchangeCode
				// name instead of the raw short.
				ExchangeCode eExchange = (ExchangeCode)Exchange;

				// If CorporateActionData is null, the foreach throws, the handler is called and an
				// empty string is returned.
				foreach (CADFTRespStruct CAData in CorporateActionData)
				{
					if (null != CAData)
					{
						objStr = objStr.Append(eExchange.ToString()).Append(LangConstants.FS);

						objStr = objStr.Append(CAData.Symbol).Append(LangConstants.FS);

						objStr = objStr.Append(CAData.CAType).Append(LangConstants.FS);

						DateTime nCADate = CAData.CADate.EpochToDateTime();

						objStr = objStr.Append(nCADate.IntZDateToShortString()).Append(LangConstants.FS);

						objStr = objStr.Append(CAData.NewQty.ToLong()).Append(LangConstants.FS);

						objStr = objStr.Append(CAData.OldQty.ToLong()).Append(LangConstants.FS);

						objStr = objStr.Append(CAData.Premium).Append(LangConstants.FS);

						// RS, not FS, closes each record, so a reader splits records on RS and
						// fields on FS.
						objStr = objStr.Append(CAData.Factor).Append(LangConstants.RS);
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
