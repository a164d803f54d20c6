/*
 * One open-interest point: OI is the value, and OIHistoryChartDataDFTRespStruct.ToFSString
 * converts epoch to a date.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class OIHistoryChartData
	{
		private long _OI;
		private long _epoch;

		public OIHistoryChartData()
		{
		}

		public long OI
		{
			get
			{
				return _OI;
			}
			set
			{
				_OI = value;
			}
		}

		public long epoch
		{
			get
			{
				return _epoch;
			}
			set
			{
				_epoch = value;
			}
		}
	}
}
