/*
 * One point of IV chart data: TradeDate is an epoch value, and IVChartDataDFTRespStruct.ToFSString
 * divides Fut_IV by 100.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class IVChartData
	{
		private long _TradeDate;
		private int _Fut_IV;

		public IVChartData()
		{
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

		public int Fut_IV
		{
			get
			{
				return _Fut_IV;
			}
			set
			{
				_Fut_IV = value;
			}
		}
	}
}
