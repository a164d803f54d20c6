/*
 * One entry of historical delivery data, written field by field by
 * HistoricalDeliveryPerNQtyDataDFTRespStruct.ToFSString in the order Version, TradedQty,
 * DeliverableQty, Percentage.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	using System;

	public class HistoricalDeliveryPerNQtyRespData
	{
		private int _Version;
		private long _TradedQty;
		private long _DeliverableQty;
		/// <summary>
		/// Percentage is written unscaled with ToString.
		/// </summary>
		private int _Percentage;

		public HistoricalDeliveryPerNQtyRespData()
		{
		}

		public int Version
		{
			get
			{
				return _Version;
			}
			set
			{
				_Version = value;
			}
		}

		public long TradedQty
		{
			get
			{
				return _TradedQty;
			}
			set
			{
				_TradedQty = value;
			}
		}

		public long DeliverableQty
		{
			get
			{
				return _DeliverableQty;
			}
			set
			{
				_DeliverableQty = value;
			}
		}

		public int Percentage
		{
			get
			{
				return _Percentage;
			}
			set
			{
				_Percentage = value;
			}
		}
	}
}
