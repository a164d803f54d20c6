/*
 * One PCR point: PCRDataDFTRespStruct.ToFSString writes PCRatio as a raw integer and converts
 * TradeDate from epoch.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class PCRData
	{
		private int _PCRatio;
		private long _TradeDate;

		public PCRData()
		{
		}

		public int PCRatio
		{
			get
			{
				return _PCRatio;
			}
			set
			{
				_PCRatio = value;
			}
		}

		public long TradeDate
		{
			get
			{
				return _TradeDate;
			}
			set
			{
				_TradeDate = value;
			}
		}
	}
}
