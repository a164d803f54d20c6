/*
 * Holds delivery data for one exchange and scrip code and flattens it into FS-separated text.
 * ToFSString writes four fields for each non-null HistoricalDeliveryPerNQtyRespData: version,
 * traded quantity, deliverable quantity and percentage. Exchange and Scripcode are not written.
 * Exceptions go to GeneralEvents.Reference.ExceptionHandler, and the partial text is returned.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using System;
	using System.Text;

	public class HistoricalDeliveryPerNQtyDataDFTRespStruct
	{
		private short _Exchange;
		private int _Scripcode;
		private HistoricalDeliveryPerNQtyRespData[] _DeliveryQtyNPercentage;

		public HistoricalDeliveryPerNQtyDataDFTRespStruct()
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

		public HistoricalDeliveryPerNQtyRespData[] DeliveryQtyNPercentage
		{
			get
			{
				return _DeliveryQtyNPercentage;
			}
			set
			{
				_DeliveryQtyNPercentage = value;
			}
		}

		public string ToFSString()
		{
			StringBuilder objStr = new StringBuilder();

			try
			{
				// No record separator is used, and each entry's last field is also followed by FS,
				// so a reader must group the fields in fours. A null array throws into the catch
				// and yields an empty string.
				foreach (HistoricalDeliveryPerNQtyRespData ResData in DeliveryQtyNPercentage)
				{
					if (null != ResData)
					{
						objStr = objStr.Append(ResData.Version.ToString()).Append(LangConstants.FS);

						objStr = objStr.Append(ResData.TradedQty.ToString()).Append(LangConstants.FS);

						objStr = objStr.Append(ResData.DeliverableQty.ToString()).Append(LangConstants.FS);

						objStr = objStr.Append(ResData.Percentage.ToString()).Append(LangConstants.FS);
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
