/*
 * Converts one fixed-layout order detail record between a byte array and typed properties. Text
 * fields are kept as fixed-size byte arrays whose sizes InitializeLengths sets. Integer fields are
 * kept as four-byte arrays in the platform's byte order. StructToByte writes a length prefix and
 * then every field in a set order, and ByteToStruct reads them back in the same order with the
 * same sizes, so the two methods must change together. Both constructors call InitializeLengths
 * first because every offset and the total record size come from those lengths.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.PridaNia.BelriNo
{
	/// <summary>
	/// Record body after the length prefix, in bytes: display status 15, order ID 25, exchange
	/// acknowledgement time 15, then quantity, price and trigger price at 4 each, request status
	/// 20, then trailing, target, upper, child SL and lower price at 4 each, error message 250,
	/// then the reserved block.
	/// </summary>
	public class CashOrderDetailsReport : BaseStructure
	{
		public CashOrderDetailsReport()
		{
			// The lengths must be set before the sum below, or the text fields would count as zero
			// bytes.
			this.InitializeLengths();
			// Worked size: the text fields give 15+25+15+20+250 = 325 and the eight four-byte
			// integers give 32, so DataLength is DataLengthsLength + 357 + ReservedLength.
			// CashOrderDetailsRptParent uses this value as the size of each record it reads.
			this.DataLength = this.DataLengthsLength + this.OrderDisplayStatusLength + this.OrderIDLength + this.ExchAckDateTimeLength + this.OrderQtyLength + this.OrderPriceLength + this.OrderTriggerPriceLength + this.RequestStatusLength + this.OrderTrailingPriceLength + this.OrderTargetPriceLength + this.UpperPriceLength + this.ChildSLPriceLength + this.LowerPriceLength + this.ErrorMsgLength + this.ReservedLength;
		}

		public CashOrderDetailsReport(byte[] data)
		{
			// Runs before parsing because ByteToStruct takes every offset from these lengths.
			this.InitializeLengths();
			this.ByteToStruct(data);
		}

		/// <summary>
		/// Changing a text length changes both the byte layout and the total size. The stored text
		/// only follows the new length the next time that text is assigned, because the setter
		/// sizes its array from the current length.
		/// </summary>
		public short OrderDisplayStatusLength
		{
			get
			{
				return this.orderDisplayStatusLength;
			}
			set
			{
				this.orderDisplayStatusLength = value;
			}
		}

		public string OrderDisplayStatus
		{
			get
			{
				// TrimEnd with a one-element char array removes trailing '\0' characters, so
				// padding in the fixed-size field is dropped. Reading before the field is assigned
				// or parsed passes null to GetString, which throws.
				return Encoding.ASCII.GetString(this.orderDisplayStatus).TrimEnd(new char[1]);
			}
			set
			{
				// The stored array is built by APIConstants.GetPreciseArrayForString for the
				// current OrderDisplayStatusLength, so any length change must come before the text
				// is set.
				this.orderDisplayStatus = APIConstants.GetPreciseArrayForString(value, this.OrderDisplayStatusLength);
			}
		}

		public short OrderIDLength
		{
			get
			{
				return this.orderIDLength;
			}
			set
			{
				this.orderIDLength = value;
			}
		}

		public string OrderID
		{
			get
			{
				return Encoding.ASCII.GetString(this.orderID).TrimEnd(new char[1]);
			}
			set
			{
				this.orderID = APIConstants.GetPreciseArrayForString(value, this.OrderIDLength);
			}
		}

		public short ExchAckDateTimeLength
		{
			get
			{
				return this.exchAckDateTimeLength;
			}
			set
			{
				this.exchAckDateTimeLength = value;
			}
		}

		public string ExchAckDateTime
		{
			get
			{
				return Encoding.ASCII.GetString(this.exchAckDateTime).TrimEnd(new char[1]);
			}
			set
			{
				this.exchAckDateTime = APIConstants.GetPreciseArrayForString(value, this.ExchAckDateTimeLength);
			}
		}

		/// <summary>
		/// Integer fields always take four bytes, which matches BitConverter's Int32 encoding, and
		/// these lengths have no setter.
		/// </summary>
		public short OrderQtyLength
		{
			get
			{
				return 4;
			}
		}

		public int OrderQty
		{
			get
			{
				// Decodes in the platform's byte order, the same order GetBytes uses in the
				// setter, so a value written and read on the same platform comes back unchanged.
				return BitConverter.ToInt32(this.orderQty, 0);
			}
			set
			{
				this.orderQty = BitConverter.GetBytes(value);
			}
		}

		public short OrderPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int OrderPrice
		{
			get
			{
				return BitConverter.ToInt32(this.orderPrice, 0);
			}
			set
			{
				this.orderPrice = BitConverter.GetBytes(value);
			}
		}

		public short OrderTriggerPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int OrderTriggerPrice
		{
			get
			{
				return BitConverter.ToInt32(this.orderTriggerPrice, 0);
			}
			set
			{
				this.orderTriggerPrice = BitConverter.GetBytes(value);
			}
		}

		public short RequestStatusLength
		{
			get
			{
				return this.requestStatusLength;
			}
			set
			{
				this.requestStatusLength = value;
			}
		}

		public string RequestStatus
		{
			get
			{
				return Encoding.ASCII.GetString(this.requestStatus).TrimEnd(new char[1]);
			}
			set
			{
				this.requestStatus = APIConstants.GetPreciseArrayForString(value, this.RequestStatusLength);
			}
		}

		public short OrderTrailingPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int OrderTrailingPrice
		{
			get
			{
				return BitConverter.ToInt32(this.orderTrailingPrice, 0);
			}
			set
			{
				this.orderTrailingPrice = BitConverter.GetBytes(value);
			}
		}

		public short OrderTargetPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int OrderTargetPrice
		{
			get
			{
				return BitConverter.ToInt32(this.orderTargetPrice, 0);
			}
			set
			{
				this.orderTargetPrice = BitConverter.GetBytes(value);
			}
		}

		public short UpperPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int UpperPrice
		{
			get
			{
				return BitConverter.ToInt32(this.upperPrice, 0);
			}
			set
			{
				this.upperPrice = BitConverter.GetBytes(value);
			}
		}

		public short ChildSLPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int ChildSLPrice
		{
			get
			{
				return BitConverter.ToInt32(this.childSLPrice, 0);
			}
			set
			{
				this.childSLPrice = BitConverter.GetBytes(value);
			}
		}

		public short LowerPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int LowerPrice
		{
			get
			{
				return BitConverter.ToInt32(this.lowerPrice, 0);
			}
			set
			{
				this.lowerPrice = BitConverter.GetBytes(value);
			}
		}

		public short ErrorMsgLength
		{
			get
			{
				return this.errorMsgLength;
			}
			set
			{
				this.errorMsgLength = value;
			}
		}

		public string ErrorMsg
		{
			get
			{
				return Encoding.ASCII.GetString(this.errorMsg).TrimEnd(new char[1]);
			}
			set
			{
				this.errorMsg = APIConstants.GetPreciseArrayForString(value, this.ErrorMsgLength);
			}
		}

		/// <summary>
		/// Only the five text fields have settable lengths, and these defaults fix the body at 357
		/// bytes.
		/// </summary>
		private void InitializeLengths()
		{
			this.OrderDisplayStatusLength = 15;
			this.OrderIDLength = 25;
			this.ExchAckDateTimeLength = 15;
			this.RequestStatusLength = 20;
			this.ErrorMsgLength = 250;
		}

		public override byte[] StructToByte()
		{
			int num = 0;
			// Recomputed on every call so that the prefix matches the current text lengths.
			this.dataLength = this.DataLengthsLength + this.OrderDisplayStatusLength + this.OrderIDLength + this.ExchAckDateTimeLength + this.OrderQtyLength + this.OrderPriceLength + this.OrderTriggerPriceLength + this.RequestStatusLength + this.OrderTrailingPriceLength + this.OrderTargetPriceLength + this.UpperPriceLength + this.ChildSLPriceLength + this.LowerPriceLength + this.ErrorMsgLength + this.ReservedLength;
			this.ExchangeStruct = new byte[this.dataLength];
			// Offsets relative to the end of this prefix: display status 0, order ID 15, ack time
			// 40, quantity 55, price 59, trigger 63, request status 67, trailing 87, target 91,
			// upper 95, child SL 99, lower 103, error message 107, reserved 357.
			Array.Copy(BitConverter.GetBytes(this.dataLength), 0, this.ExchangeStruct, num, this.DataLengthsLength);
			num += this.DataLengthsLength;
			// The fields from here through lower price are copied without a null check, unlike the
			// error message and reserved block, so each must be assigned or parsed before
			// serializing.
			Array.Copy(this.orderDisplayStatus, 0, this.ExchangeStruct, num, this.OrderDisplayStatusLength);
			num += this.OrderDisplayStatusLength;
			Array.Copy(this.orderID, 0, this.ExchangeStruct, num, this.OrderIDLength);
			num += this.OrderIDLength;
			Array.Copy(this.exchAckDateTime, 0, this.ExchangeStruct, num, this.ExchAckDateTimeLength);
			num += this.ExchAckDateTimeLength;
			Array.Copy(this.orderQty, 0, this.ExchangeStruct, num, this.OrderQtyLength);
			num += this.OrderQtyLength;
			Array.Copy(this.orderPrice, 0, this.ExchangeStruct, num, this.OrderPriceLength);
			num += this.OrderPriceLength;
			Array.Copy(this.orderTriggerPrice, 0, this.ExchangeStruct, num, this.OrderTriggerPriceLength);
			num += this.OrderTriggerPriceLength;
			Array.Copy(this.requestStatus, 0, this.ExchangeStruct, num, this.RequestStatusLength);
			num += this.RequestStatusLength;
			Array.Copy(this.orderTrailingPrice, 0, this.ExchangeStruct, num, this.OrderTrailingPriceLength);
			num += this.OrderTrailingPriceLength;
			Array.Copy(this.orderTargetPrice, 0, this.ExchangeStruct, num, this.OrderTargetPriceLength);
			num += this.OrderTargetPriceLength;
			Array.Copy(this.upperPrice, 0, this.ExchangeStruct, num, this.UpperPriceLength);
			num += this.UpperPriceLength;
			Array.Copy(this.childSLPrice, 0, this.ExchangeStruct, num, this.ChildSLPriceLength);
			num += this.ChildSLPriceLength;
			Array.Copy(this.lowerPrice, 0, this.ExchangeStruct, num, this.LowerPriceLength);
			num += this.LowerPriceLength;
			// A null error message or reserved block leaves zeros in its place, because new arrays
			// start zero-filled. The offset still advances by the full length.
			if (this.errorMsg != null)
			{
				Array.Copy(this.errorMsg, 0, this.ExchangeStruct, num, this.ErrorMsgLength);
			}
			num += this.ErrorMsgLength;
			if (this.reserved != null)
			{
				Array.Copy(this.reserved, 0, this.ExchangeStruct, num, this.ReservedLength);
			}
			num += this.ReservedLength;
			return this.ExchangeStruct;
		}

		public override void ByteToStruct(byte[] ByteStructure)
		{
			int num = 0;
			// The prefix is stored but not used for offsets. Every position comes from the
			// configured lengths, so the input must use these same lengths.
			this.dataLength = BitConverter.ToInt32(ByteStructure, num);
			num += this.DataLengthsLength;
			// Each step takes a slice of the given length at the running offset and then moves the
			// offset past it, mirroring StructToByte step for step.
			this.orderDisplayStatus = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderDisplayStatusLength);
			num += this.OrderDisplayStatusLength;
			this.orderID = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderIDLength);
			num += this.OrderIDLength;
			this.exchAckDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.ExchAckDateTimeLength);
			num += this.ExchAckDateTimeLength;
			this.orderQty = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderQtyLength);
			num += this.OrderQtyLength;
			this.orderPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderPriceLength);
			num += this.OrderPriceLength;
			this.orderTriggerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderTriggerPriceLength);
			num += this.OrderTriggerPriceLength;
			this.requestStatus = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.RequestStatusLength);
			num += this.RequestStatusLength;
			this.orderTrailingPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderTrailingPriceLength);
			num += this.OrderTrailingPriceLength;
			this.orderTargetPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.OrderTargetPriceLength);
			num += this.OrderTargetPriceLength;
			this.upperPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.UpperPriceLength);
			num += this.UpperPriceLength;
			this.childSLPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.ChildSLPriceLength);
			num += this.ChildSLPriceLength;
			this.lowerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.LowerPriceLength);
			num += this.LowerPriceLength;
			this.errorMsg = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.ErrorMsgLength);
			num += this.ErrorMsgLength;
			this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.ReservedLength);
			num += this.ReservedLength;
		}

		/// <summary>
		/// Appends each field after a fixed tag string, in layout order. The error message and
		/// reserved text are appended only when their arrays exist, while all other fields are read
		/// unconditionally.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(base.ToString());
			stringBuilder.Append("Header:2" + this.DataLength.ToString());
			stringBuilder.Append("Header:3" + this.OrderDisplayStatus);
			stringBuilder.Append("Header:4" + this.OrderID);
			stringBuilder.Append("Header:37" + this.ExchAckDateTime);
			stringBuilder.Append("Header:38" + this.OrderQty.ToString());
			stringBuilder.Append("Header:39" + this.OrderPrice.ToString());
			stringBuilder.Append("Header:40" + this.OrderTriggerPrice.ToString());
			stringBuilder.Append("Header:41" + this.RequestStatus);
			stringBuilder.Append("Header:42" + this.OrderTrailingPrice.ToString());
			stringBuilder.Append("Header:43" + this.OrderTargetPrice.ToString());
			stringBuilder.Append("Header:44" + this.UpperPrice.ToString());
			stringBuilder.Append("Header:45" + this.ChildSLPrice.ToString());
			stringBuilder.Append("Header:46" + this.LowerPrice.ToString());
			stringBuilder.Append("Header:48");
			if (this.errorMsg != null)
			{
				stringBuilder.Append(this.ErrorMsg);
			}
			stringBuilder.Append("Header:49");
			if (this.reserved != null)
			{
				stringBuilder.Append(this.Reserved);
			}
			stringBuilder.Append("Header:50");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reports only DataLength and TransCode with fixed tags and includes none of the record's
		/// field values.
		/// </summary>
		public override string GetStructInfo()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append("Header:51" + this.DataLength.ToString());
			stringBuilder.Append("Header:52" + this.TransCode.ToString());
			stringBuilder.Append("Header:53");
			stringBuilder.Append("Header:54");
			stringBuilder.Append("Header:55");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The backing arrays hold raw bytes exactly as they sit in the record, and the properties
		/// convert them on each access instead of caching decoded values.
		/// </summary>
		private short orderDisplayStatusLength;

		private byte[] orderDisplayStatus;

		private short orderIDLength;

		private byte[] orderID;

		private short exchAckDateTimeLength;

		private byte[] exchAckDateTime;

		private byte[] orderQty;

		private byte[] orderPrice;

		private byte[] orderTriggerPrice;

		private short requestStatusLength;

		private byte[] requestStatus;

		private byte[] orderTrailingPrice;

		private byte[] orderTargetPrice;

		private byte[] upperPrice;

		private byte[] childSLPrice;

		private byte[] lowerPrice;

		private short errorMsgLength;

		private byte[] errorMsg;
	}
}
