/*
 * One corporate-action entry read by CAChartDataDFTRespStruct.ToFSString. CADate is an epoch value
 * that ToFSString converts with EpochToDateTime, NewQty and OldQty pass through ToLong there, and
 * Premium and Factor are written as stored.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
	public class CADFTRespStruct
	{
		private string _Symbol;
		private string _CAType;
		private long _CADate;
		private long _NewQty;
		private long _OldQty;
		private int _Premium;
		private int _Factor;

		public CADFTRespStruct()
		{
		}

		public string Symbol
		{
			get
			{
				return _Symbol;
			}
			set
			{
				_Symbol = value;
			}
		}

		public string CAType
		{
			get
			{
				return _CAType;
			}
			set
			{
				_CAType = value;
			}
		}

		public long CADate
		{
			get
			{
				return _CADate;
			}
			set
			{
				_CADate = value;
			}
		}

		public long NewQty
		{
			get
			{
				return _NewQty;
			}
			set
			{
				_NewQty = value;
			}
		}

		public long OldQty
		{
			get
			{
				return _OldQty;
			}
			set
			{
				_OldQty = value;
			}
		}

		public int Premium
		{
			get
			{
				return _Premium;
			}
			set
			{
				_Premium = value;
			}
		}

		public int Factor
		{
			get
			{
				return _Factor;
			}
			set
			{
				_Factor = value;
			}
		}
	}
}
