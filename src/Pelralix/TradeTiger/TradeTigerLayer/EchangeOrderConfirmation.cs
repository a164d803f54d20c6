/*
 * Maps one fixed-layout binary order-confirmation message to and from properties. Each field is
 * kept as its raw bytes. Text fields are ASCII padded with zero bytes to a width set in the
 * constructor, and numeric fields are two- or four-byte BitConverter values; the property getters
 * and setters convert between these bytes and strings or integers. StructToByte lays the fields
 * end to end after a length prefix and TransCode, finishing with the inherited reserved block, and
 * ByteToStruct walks the same offsets in the same order to fill them back in. The widths must be
 * in place before any text setter or parse runs, which is why the byte[] constructor chains to the
 * parameterless one.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
	/// <summary>
	/// Relies on BaseStructure for dataLength, DataLength, DataLengthsLength, TransCode, reserved,
	/// Reserved, ReservedLength and ExchangeStruct, which this class reads and writes but does not
	/// declare.
	/// </summary>
	public class EchangeOrderConfirmation : BaseStructure
	{
		/// <summary>
		/// Each ...Byte array holds one field exactly as it sits on the wire and stays null until
		/// its setter or ByteToStruct assigns it; StructToByte leaves a null field's slot as zero
		/// bytes, and ToString and GetStructInfo skip it.
		/// </summary>
		private byte[] ExchangeCodeByte;

		/// <summary>
		/// Each short ...Length field holds a text field's fixed width in bytes; its property
		/// setter is private, so only the constructor assigns it.
		/// </summary>
		private short ExchangecodeLength;

		private byte[] AckcodeByte;

		private byte[] MsglengthByte;

		private byte[] PelralixOrderIDByte;

		private short pelralixOrderIDLength;

		private byte[] ExchangeOrderIDByte;

		private short exchangeOrderIDLength;

		private byte[] ExchangeDateTimeByte;

		private short exchangeDateTimeLength;

		private byte[] TradeIDByte;

		private short tradeIDLength;

		private byte[] CustomerIDByte;

		private short customerIDLength;

		private byte[] PelralixScripCodeByte;

		private short pelralixScripCodeLength;

		private byte[] BuySellByte;

		private short buySellLength;

		private byte[] OrderQtyByte;

		private byte[] RemainingQtyByte;

		private byte[] TradeQtyByte;

		private byte[] DisclosedQtyByte;

		private byte[] DisclosedRemainingQtyByte;

		private byte[] OrderPriceByte;

		private byte[] TriggerPriceByte;

		private byte[] TradePriceByte;

		private byte[] ExchangeGTDByte;

		private short exchangeGTDLength;

		private byte[] ExchangeGTDDateByte;

		private short exchangeGTDDateLength;

		private byte[] ChannelCodeByte;

		private short channelCodeLength;

		private byte[] ChannelUserByte;

		private short channelUserLength;

		private byte[] ErrorMessageByte;

		private short errorMessageLength;

		private byte[] OrderTrailingPriceByte;

		private byte[] OrderTargetPriceByte;

		private byte[] UpperpriceByte;

		private byte[] ChildSLPriceByte;

		private byte[] LowerPriceByte;

		/// <summary>
		/// The getter decodes ASCII and trims only trailing zero padding, so trailing spaces
		/// survive. The setter pads or cuts the value to ExchangeCodeLength, here 2 bytes, so a
		/// longer code keeps only its first two characters.
		/// </summary>
		public string ExchangeCode
		{
			get
			{
				return Encoding.ASCII.GetString(this.ExchangeCodeByte).TrimEnd('\0');
			}
			set
			{
				this.ExchangeCodeByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ExchangeCodeLength);
			}
		}

		public short ExchangeCodeLength
		{
			get
			{
				return this.ExchangecodeLength;
			}
			private set
			{
				this.ExchangecodeLength = value;
			}
		}

		/// <summary>
		/// BitConverter uses the machine's byte order, so an ack code of 1 is stored as bytes 01 00
		/// on a little-endian host; the getter throws if the field has not been set or parsed,
		/// since the array is then null.
		/// </summary>
		public short AckCode
		{
			get
			{
				return BitConverter.ToInt16(this.AckcodeByte, 0);
			}
			set
			{
				this.AckcodeByte = BitConverter.GetBytes(value);
			}
		}

		/// <summary>
		/// Fixed widths such as this one match the two bytes BitConverter produces for a short; the
		/// four-byte widths further down likewise match an int.
		/// </summary>
		public short AckCodeLength
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// MsgLength is an ordinary field of the message body; StructToByte does not fill it in,
		/// and writes the computed total into the length prefix instead.
		/// </summary>
		public short MsgLength
		{
			get
			{
				return BitConverter.ToInt16(this.MsglengthByte, 0);
			}
			set
			{
				this.MsglengthByte = BitConverter.GetBytes(value);
			}
		}

		public short MsgLengthLength
		{
			get
			{
				return 2;
			}
		}

		public string PelralixOrderID
		{
			get
			{
				return Encoding.ASCII.GetString(this.PelralixOrderIDByte).TrimEnd('\0');
			}
			set
			{
				this.PelralixOrderIDByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.PelralixOrderIDLength);
			}
		}

		public short PelralixOrderIDLength
		{
			get
			{
				return this.pelralixOrderIDLength;
			}
			private set
			{
				this.pelralixOrderIDLength = value;
			}
		}

		public string ExchangeOrderID
		{
			get
			{
				return Encoding.ASCII.GetString(this.ExchangeOrderIDByte).TrimEnd('\0');
			}
			set
			{
				this.ExchangeOrderIDByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ExchangeOrderIDLength);
			}
		}

		public short ExchangeOrderIDLength
		{
			get
			{
				return this.exchangeOrderIDLength;
			}
			private set
			{
				this.exchangeOrderIDLength = value;
			}
		}

		public string ExchangeDateTime
		{
			get
			{
				return Encoding.ASCII.GetString(this.ExchangeDateTimeByte).TrimEnd('\0');
			}
			set
			{
				this.ExchangeDateTimeByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ExchangeDateTimeLength);
			}
		}

		public short ExchangeDateTimeLength
		{
			get
			{
				return this.exchangeDateTimeLength;
			}
			private set
			{
				this.exchangeDateTimeLength = value;
			}
		}

		public string TradeID
		{
			get
			{
				return Encoding.ASCII.GetString(this.TradeIDByte).TrimEnd('\0');
			}
			set
			{
				this.TradeIDByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.TradeIDLength);
			}
		}

		public short TradeIDLength
		{
			get
			{
				return this.tradeIDLength;
			}
			private set
			{
				this.tradeIDLength = value;
			}
		}

		public string CustomerID
		{
			get
			{
				return Encoding.ASCII.GetString(this.CustomerIDByte).TrimEnd('\0');
			}
			set
			{
				this.CustomerIDByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.CustomerIDLength);
			}
		}

		public short CustomerIDLength
		{
			get
			{
				return this.customerIDLength;
			}
			private set
			{
				this.customerIDLength = value;
			}
		}

		public string PelralixScripCode
		{
			get
			{
				return Encoding.ASCII.GetString(this.PelralixScripCodeByte).TrimEnd('\0');
			}
			set
			{
				this.PelralixScripCodeByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.PelralixScripCodeLength);
			}
		}

		public short PelralixScripCodeLength
		{
			get
			{
				return this.pelralixScripCodeLength;
			}
			private set
			{
				this.pelralixScripCodeLength = value;
			}
		}

		/// <summary>
		/// Stored as up to 10 ASCII bytes of free text; no check limits it to particular side
		/// values.
		/// </summary>
		public string BuySell
		{
			get
			{
				return Encoding.ASCII.GetString(this.BuySellByte).TrimEnd('\0');
			}
			set
			{
				this.BuySellByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.BuySellLength);
			}
		}

		public short BuySellLength
		{
			get
			{
				return this.buySellLength;
			}
			private set
			{
				this.buySellLength = value;
			}
		}

		/// <summary>
		/// Quantities and prices are carried as plain four-byte integers; no scaling or decimal
		/// conversion is done here.
		/// </summary>
		public int OrderQty
		{
			get
			{
				return BitConverter.ToInt32(this.OrderQtyByte, 0);
			}
			set
			{
				this.OrderQtyByte = BitConverter.GetBytes(value);
			}
		}

		public short OrderQtyLength
		{
			get
			{
				return 4;
			}
		}

		public int RemainingQty
		{
			get
			{
				return BitConverter.ToInt32(this.RemainingQtyByte, 0);
			}
			set
			{
				this.RemainingQtyByte = BitConverter.GetBytes(value);
			}
		}

		public short RemainingQtyLength
		{
			get
			{
				return 4;
			}
		}

		public int TradeQty
		{
			get
			{
				return BitConverter.ToInt32(this.TradeQtyByte, 0);
			}
			set
			{
				this.TradeQtyByte = BitConverter.GetBytes(value);
			}
		}

		public short TradeQtyLength
		{
			get
			{
				return 4;
			}
		}

		public int DisclosedQty
		{
			get
			{
				return BitConverter.ToInt32(this.DisclosedQtyByte, 0);
			}
			set
			{
				this.DisclosedQtyByte = BitConverter.GetBytes(value);
			}
		}

		public short DisclosdQtyLength
		{
			get
			{
				return 4;
			}
		}

		public int DisclosedRemainingQty
		{
			get
			{
				return BitConverter.ToInt32(this.DisclosedRemainingQtyByte, 0);
			}
			set
			{
				this.DisclosedRemainingQtyByte = BitConverter.GetBytes(value);
			}
		}

		public short DisclosdRemainingQtyLength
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
				return BitConverter.ToInt32(this.OrderPriceByte, 0);
			}
			set
			{
				this.OrderPriceByte = BitConverter.GetBytes(value);
			}
		}

		public short OrderPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int TriggerPrice
		{
			get
			{
				return BitConverter.ToInt32(this.TriggerPriceByte, 0);
			}
			set
			{
				this.TriggerPriceByte = BitConverter.GetBytes(value);
			}
		}

		public short TriggerPriceLength
		{
			get
			{
				return 4;
			}
		}

		public int TradePrice
		{
			get
			{
				return BitConverter.ToInt32(this.TradePriceByte, 0);
			}
			set
			{
				this.TradePriceByte = BitConverter.GetBytes(value);
			}
		}

		public short TradePriceLength
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Only 5 bytes wide, so a longer value is cut to its first five ASCII characters when set.
		/// </summary>
		public string ExchangeGTD
		{
			get
			{
				return Encoding.ASCII.GetString(this.ExchangeGTDByte).TrimEnd('\0');
			}
			set
			{
				this.ExchangeGTDByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ExchangeGTDLength);
			}
		}

		public short ExchangeGTDLength
		{
			get
			{
				return this.exchangeGTDLength;
			}
			private set
			{
				this.exchangeGTDLength = value;
			}
		}

		public string ExchangeGTDDate
		{
			get
			{
				return Encoding.ASCII.GetString(this.ExchangeGTDDateByte).TrimEnd('\0');
			}
			set
			{
				this.ExchangeGTDDateByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ExchangeGTDDateLength);
			}
		}

		public short ExchangeGTDDateLength
		{
			get
			{
				return this.exchangeGTDDateLength;
			}
			private set
			{
				this.exchangeGTDDateLength = value;
			}
		}

		public string ChannelCode
		{
			get
			{
				return Encoding.ASCII.GetString(this.ChannelCodeByte).TrimEnd('\0');
			}
			set
			{
				this.ChannelCodeByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ChannelCodeLength);
			}
		}

		public short ChannelCodeLength
		{
			get
			{
				return this.channelCodeLength;
			}
			private set
			{
				this.channelCodeLength = value;
			}
		}

		public string ChannelUser
		{
			get
			{
				return Encoding.ASCII.GetString(this.ChannelUserByte).TrimEnd('\0');
			}
			set
			{
				this.ChannelUserByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ChannelUserLength);
			}
		}

		public short ChannelUserLength
		{
			get
			{
				return this.channelUserLength;
			}
			private set
			{
				this.channelUserLength = value;
			}
		}

		/// <summary>
		/// The widest text field at 250 bytes; a longer message is cut at 250 ASCII bytes when set,
		/// and the getter returns only what fits.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return Encoding.ASCII.GetString(this.ErrorMessageByte).TrimEnd('\0');
			}
			set
			{
				this.ErrorMessageByte = EchangeOrderConfirmation.StringToBytes(value.ToString(), this.ErrorMessageLength);
			}
		}

		public short ErrorMessageLength
		{
			get
			{
				return this.errorMessageLength;
			}
			private set
			{
				this.errorMessageLength = value;
			}
		}

		/// <summary>
		/// Convert.ToInt32 on an int returns the same value, so this pair behaves exactly like the
		/// plain BitConverter pair used by LowerPrice.
		/// </summary>
		public int OrderTrailingPrice
		{
			get
			{
				return Convert.ToInt32(BitConverter.ToInt32(this.OrderTrailingPriceByte, 0));
			}
			set
			{
				this.OrderTrailingPriceByte = BitConverter.GetBytes(Convert.ToInt32(value));
			}
		}

		public short OrderTrailingPriceLength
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
				return Convert.ToInt32(BitConverter.ToInt32(this.OrderTargetPriceByte, 0));
			}
			set
			{
				this.OrderTargetPriceByte = BitConverter.GetBytes(Convert.ToInt32(value));
			}
		}

		public short OrderTargetPriceLength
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
				return Convert.ToInt32(BitConverter.ToInt32(this.UpperpriceByte, 0));
			}
			set
			{
				this.UpperpriceByte = BitConverter.GetBytes(Convert.ToInt32(value));
			}
		}

		public short UpperPriceLength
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
				return Convert.ToInt32(BitConverter.ToInt32(this.ChildSLPriceByte, 0));
			}
			set
			{
				this.ChildSLPriceByte = BitConverter.GetBytes(Convert.ToInt32(value));
			}
		}

		public short ChildSLPriceLength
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
				return BitConverter.ToInt32(this.LowerPriceByte, 0);
			}
			set
			{
				this.LowerPriceByte = BitConverter.GetBytes(value);
			}
		}

		public short LowerPriceLength
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Sets the widths of all thirteen text fields, which StringToBytes and ByteToStruct read,
		/// so they must be assigned before either runs. These 437 text bytes plus 56 bytes of
		/// numeric fields give 493 bytes of field data, before the length prefix, TransCode and
		/// reserved block.
		/// </summary>
		public EchangeOrderConfirmation()
		{
			this.ExchangeCodeLength = 2;
			this.PelralixOrderIDLength = 20;
			this.ExchangeOrderIDLength = 20;
			this.ExchangeDateTimeLength = 25;
			this.TradeIDLength = 20;
			this.CustomerIDLength = 10;
			this.PelralixScripCodeLength = 10;
			this.BuySellLength = 10;
			this.ExchangeGTDLength = 5;
			this.ExchangeGTDDateLength = 25;
			this.ChannelCodeLength = 10;
			this.ChannelUserLength = 30;
			this.ErrorMessageLength = 250;
		}

		/// <summary>
		/// Chaining to this() sets the widths first; without it every width would be zero and
		/// ByteToStruct would copy empty arrays. A parse failure is logged inside ByteToStruct, so
		/// the constructor still returns an object whose later fields may be null.
		/// </summary>
		public EchangeOrderConfirmation(byte[] data) : this()
		{
			this.ByteToStruct(data);
		}

		/// <summary>
		/// Allocates exactly length bytes and copies at most that many ASCII bytes, so the result
		/// always has the field's width. "AB12" with width 10 gives four character bytes and six
		/// zero bytes, and a 12-character value keeps its first 10. Encoding.ASCII turns characters
		/// outside ASCII into '?', and the callers' value.ToString() throws on a null value.
		/// </summary>
		private static byte[] StringToBytes(string value, int length)
		{
			byte[] result = new byte[length];
			byte[] source = Encoding.ASCII.GetBytes(value);
			Array.Copy(source, 0, result, 0, Math.Min(source.Length, length));
			return result;
		}

		/// <summary>
		/// Copies length bytes starting at offset into a new array; Array.Copy throws if the source
		/// holds fewer than offset plus length bytes, and ByteToStruct catches that.
		/// </summary>
		private static byte[] SubBytes(byte[] source, int offset, int length)
		{
			byte[] result = new byte[length];
			Array.Copy(source, offset, result, 0, length);
			return result;
		}

		/// <summary>
		/// Builds the message into the inherited ExchangeStruct buffer and returns that same
		/// buffer, or null after logging if any step throws.
		/// </summary>
		public override byte[] StructToByte()
		{
			int num;
			int num2;
			byte[] totalLength;
			try
			{
				num = 0;
				// The total is the length prefix, two bytes of TransCode, the 493 bytes of fields
				// and the reserved block, so it equals 495 plus DataLengthsLength plus
				// ReservedLength. Adding a field means adding its width here, a copy below and a
				// read in ByteToStruct at the same position.
				num2 = this.DataLengthsLength + 2 + this.ExchangeCodeLength + this.AckCodeLength + this.MsgLengthLength + this.PelralixOrderIDLength + this.ExchangeOrderIDLength + this.ExchangeDateTimeLength + this.TradeIDLength + this.CustomerIDLength + this.PelralixScripCodeLength + this.BuySellLength + this.OrderQtyLength + this.RemainingQtyLength + this.TradeQtyLength + this.DisclosdQtyLength + this.DisclosdRemainingQtyLength + this.OrderPriceLength + this.TriggerPriceLength + this.TradePriceLength + this.ExchangeGTDLength + this.ExchangeGTDDateLength + this.ChannelCodeLength + this.ChannelUserLength + this.ErrorMessageLength + this.OrderTrailingPriceLength + this.OrderTargetPriceLength + this.UpperPriceLength + this.ChildSLPriceLength + this.LowerPriceLength + this.ReservedLength;
				// The total is stored back as dataLength through a round trip via its string form,
				// which yields the same number.
				this.dataLength = Convert.ToInt32(num2.ToString());
				this.ExchangeStruct = new byte[num2];
				// The first DataLengthsLength bytes carry the total size itself, taken from the
				// four bytes BitConverter.GetBytes returns for an int, so a width above four makes
				// Array.Copy throw.
				Array.Copy(BitConverter.GetBytes(num2), 0, this.ExchangeStruct, num, this.DataLengthsLength);
				num += this.DataLengthsLength;
				Array.Copy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, num, 2);
				num += 2;
				// Each field is copied only if set, but the offset always advances by its width,
				// so an unset field leaves zeros in its slot and every later field keeps its fixed
				// offset.
				if (this.ExchangeCodeByte != null)
				{
					Array.Copy(this.ExchangeCodeByte, 0, this.ExchangeStruct, num, this.ExchangeCodeLength);
				}
				num += this.ExchangeCodeLength;
				if (this.AckcodeByte != null)
				{
					Array.Copy(this.AckcodeByte, 0, this.ExchangeStruct, num, this.AckCodeLength);
				}
				num += this.AckCodeLength;
				if (this.MsglengthByte != null)
				{
					Array.Copy(this.MsglengthByte, 0, this.ExchangeStruct, num, this.MsgLengthLength);
				}
				num += this.MsgLengthLength;
				if (this.PelralixOrderIDByte != null)
				{
					Array.Copy(this.PelralixOrderIDByte, 0, this.ExchangeStruct, num, this.PelralixOrderIDLength);
				}
				num += this.PelralixOrderIDLength;
				if (this.ExchangeOrderIDByte != null)
				{
					Array.Copy(this.ExchangeOrderIDByte, 0, this.ExchangeStruct, num, this.ExchangeOrderIDLength);
				}
				num += this.ExchangeOrderIDLength;
				if (this.ExchangeDateTimeByte != null)
				{
					Array.Copy(this.ExchangeDateTimeByte, 0, this.ExchangeStruct, num, this.ExchangeDateTimeLength);
				}
				num += this.ExchangeDateTimeLength;
				if (this.TradeIDByte != null)
				{
					Array.Copy(this.TradeIDByte, 0, this.ExchangeStruct, num, this.TradeIDLength);
				}
				num += this.TradeIDLength;
				if (this.CustomerIDByte != null)
				{
					Array.Copy(this.CustomerIDByte, 0, this.ExchangeStruct, num, this.CustomerIDLength);
				}
				num += this.CustomerIDLength;
				if (this.PelralixScripCodeByte != null)
				{
					Array.Copy(this.PelralixScripCodeByte, 0, this.ExchangeStruct, num, this.PelralixScripCodeLength);
				}
				num += this.PelralixScripCodeLength;
				if (this.BuySellByte != null)
				{
					Array.Copy(this.BuySellByte, 0, this.ExchangeStruct, num, this.BuySellLength);
				}
				num += this.BuySellLength;
				if (this.OrderQtyByte != null)
				{
					Array.Copy(this.OrderQtyByte, 0, this.ExchangeStruct, num, this.OrderQtyLength);
				}
				num += this.OrderQtyLength;
				if (this.RemainingQtyByte != null)
				{
					Array.Copy(this.RemainingQtyByte, 0, this.ExchangeStruct, num, this.RemainingQtyLength);
				}
				num += this.RemainingQtyLength;
				if (this.TradeQtyByte != null)
				{
					Array.Copy(this.TradeQtyByte, 0, this.ExchangeStruct, num, this.TradeQtyLength);
				}
				num += this.TradeQtyLength;
				if (this.DisclosedQtyByte != null)
				{
					Array.Copy(this.DisclosedQtyByte, 0, this.ExchangeStruct, num, this.DisclosdQtyLength);
				}
				num += this.DisclosdQtyLength;
				if (this.DisclosedRemainingQtyByte != null)
				{
					Array.Copy(this.DisclosedRemainingQtyByte, 0, this.ExchangeStruct, num, this.DisclosdRemainingQtyLength);
				}
				num += this.DisclosdRemainingQtyLength;
				if (this.OrderPriceByte != null)
				{
					Array.Copy(this.OrderPriceByte, 0, this.ExchangeStruct, num, this.OrderPriceLength);
				}
				num += this.OrderPriceLength;
				if (this.TriggerPriceByte != null)
				{
					Array.Copy(this.TriggerPriceByte, 0, this.ExchangeStruct, num, this.TriggerPriceLength);
				}
				num += this.TriggerPriceLength;
				if (this.TradePriceByte != null)
				{
					Array.Copy(this.TradePriceByte, 0, this.ExchangeStruct, num, this.TradePriceLength);
				}
				num += this.TradePriceLength;
				if (this.ExchangeGTDByte != null)
				{
					Array.Copy(this.ExchangeGTDByte, 0, this.ExchangeStruct, num, this.ExchangeGTDLength);
				}
				num += this.ExchangeGTDLength;
				if (this.ExchangeGTDDateByte != null)
				{
					Array.Copy(this.ExchangeGTDDateByte, 0, this.ExchangeStruct, num, this.ExchangeGTDDateLength);
				}
				num += this.ExchangeGTDDateLength;
				if (this.ChannelCodeByte != null)
				{
					Array.Copy(this.ChannelCodeByte, 0, this.ExchangeStruct, num, this.ChannelCodeLength);
				}
				num += this.ChannelCodeLength;
				if (this.ChannelUserByte != null)
				{
					Array.Copy(this.ChannelUserByte, 0, this.ExchangeStruct, num, this.ChannelUserLength);
				}
				num += this.ChannelUserLength;
				if (this.ErrorMessageByte != null)
				{
					Array.Copy(this.ErrorMessageByte, 0, this.ExchangeStruct, num, this.ErrorMessageLength);
				}
				num += this.ErrorMessageLength;
				if (this.OrderTrailingPriceByte != null)
				{
					Array.Copy(this.OrderTrailingPriceByte, 0, this.ExchangeStruct, num, this.OrderTrailingPriceLength);
				}
				num += this.OrderTrailingPriceLength;
				if (this.OrderTargetPriceByte != null)
				{
					Array.Copy(this.OrderTargetPriceByte, 0, this.ExchangeStruct, num, this.OrderTargetPriceLength);
				}
				num += this.OrderTargetPriceLength;
				if (this.UpperpriceByte != null)
				{
					Array.Copy(this.UpperpriceByte, 0, this.ExchangeStruct, num, this.UpperPriceLength);
				}
				num += this.UpperPriceLength;
				if (this.ChildSLPriceByte != null)
				{
					Array.Copy(this.ChildSLPriceByte, 0, this.ExchangeStruct, num, this.ChildSLPriceLength);
				}
				num += this.ChildSLPriceLength;
				if (this.LowerPriceByte != null)
				{
					Array.Copy(this.LowerPriceByte, 0, this.ExchangeStruct, num, this.LowerPriceLength);
				}
				num += this.LowerPriceLength;
				// The reserved block comes last in both directions; reserved and ReservedLength
				// are inherited.
				if (this.reserved != null)
				{
					Array.Copy(this.reserved, 0, this.ExchangeStruct, num, this.ReservedLength);
				}
				num += this.ReservedLength;
				totalLength = this.ExchangeStruct;
			}
			catch (Exception ex)
			{
				// The log text joins the class name directly to the exception message and stack
				// trace; callers then receive null and must check for it.
				GeneralEvents.Reference.RaiseOnLogger(null, "EchangeOrderConfirmation" + ex.Message + ": " + ex.StackTrace);
				return null;
			}
			return totalLength;
		}

		/// <summary>
		/// Parses a message laid out as StructToByte writes it. The offset starts at zero and grows
		/// by each field's width after that field is read, so these reads must stay in exactly the
		/// order of the copies there.
		/// </summary>
		public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
				int num = 0;
				// The length prefix is read as an int and is not compared with the real array
				// length; only the fixed widths decide how much is read.
				this.dataLength = BitConverter.ToInt32(ByteStructure, num);
				num += this.DataLengthsLength;
				this.TransCode = BitConverter.ToInt16(ByteStructure, num);
				num += 2;
				// Each SubBytes call gives the field its own copy of the bytes, so later changes
				// to the input array do not affect this object.
				this.ExchangeCodeByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ExchangeCodeLength);
				num += this.ExchangeCodeLength;
				this.AckcodeByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.AckCodeLength);
				num += this.AckCodeLength;
				this.MsglengthByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.MsgLengthLength);
				num += this.MsgLengthLength;
				this.PelralixOrderIDByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.PelralixOrderIDLength);
				num += this.PelralixOrderIDLength;
				this.ExchangeOrderIDByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ExchangeOrderIDLength);
				num += this.ExchangeOrderIDLength;
				this.ExchangeDateTimeByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ExchangeDateTimeLength);
				num += this.ExchangeDateTimeLength;
				this.TradeIDByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.TradeIDLength);
				num += this.TradeIDLength;
				this.CustomerIDByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.CustomerIDLength);
				num += this.CustomerIDLength;
				this.PelralixScripCodeByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.PelralixScripCodeLength);
				num += this.PelralixScripCodeLength;
				this.BuySellByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.BuySellLength);
				num += this.BuySellLength;
				this.OrderQtyByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.OrderQtyLength);
				num += this.OrderQtyLength;
				this.RemainingQtyByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.RemainingQtyLength);
				num += this.RemainingQtyLength;
				this.TradeQtyByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.TradeQtyLength);
				num += this.TradeQtyLength;
				this.DisclosedQtyByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.DisclosdQtyLength);
				num += this.DisclosdQtyLength;
				this.DisclosedRemainingQtyByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.DisclosdRemainingQtyLength);
				num += this.DisclosdRemainingQtyLength;
				this.OrderPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.OrderPriceLength);
				num += this.OrderPriceLength;
				this.TriggerPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.TriggerPriceLength);
				num += this.TriggerPriceLength;
				this.TradePriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.TradePriceLength);
				num += this.TradePriceLength;
				this.ExchangeGTDByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ExchangeGTDLength);
				num += this.ExchangeGTDLength;
				this.ExchangeGTDDateByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ExchangeGTDDateLength);
				num += this.ExchangeGTDDateLength;
				this.ChannelCodeByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ChannelCodeLength);
				num += this.ChannelCodeLength;
				this.ChannelUserByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ChannelUserLength);
				num += this.ChannelUserLength;
				this.ErrorMessageByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ErrorMessageLength);
				num += this.ErrorMessageLength;
				this.OrderTrailingPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.OrderTrailingPriceLength);
				num += this.OrderTrailingPriceLength;
				this.OrderTargetPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.OrderTargetPriceLength);
				num += this.OrderTargetPriceLength;
				this.UpperpriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.UpperPriceLength);
				num += this.UpperPriceLength;
				this.ChildSLPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ChildSLPriceLength);
				num += this.ChildSLPriceLength;
				this.LowerPriceByte = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.LowerPriceLength);
				num += this.LowerPriceLength;
				// With the constructor's widths the input must hold at least 495 plus
				// DataLengthsLength plus ReservedLength bytes; a shorter array throws partway
				// through.
				this.reserved = EchangeOrderConfirmation.SubBytes(ByteStructure, num, this.ReservedLength);
			}
			catch (Exception ex)
			{
				// A failure is logged and swallowed. Fields read before the short point hold the
				// new bytes, and later ones keep what they held before, which is null on a fresh
				// object.
				GeneralEvents.Reference.RaiseOnLogger(null, "EchangeOrderConfirmation" + ex.Message + ": " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds a short summary: DataLength and TransCode comma-prefixed, then up to five
		/// identifying text fields, each prefixed with '@'. The order differs from the wire order,
		/// with the scrip code ahead of the order IDs. The null checks keep unset fields from
		/// making the getters throw.
		/// </summary>
		public override string GetStructInfo()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("," + this.DataLength.ToString());
			stringBuilder.Append("," + this.TransCode.ToString());
			if (this.ExchangeCodeByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeCode);
			}
			if (this.PelralixScripCodeByte != null)
			{
				stringBuilder.Append("@" + this.PelralixScripCode);
			}
			if (this.PelralixOrderIDByte != null)
			{
				stringBuilder.Append("@" + this.PelralixOrderID);
			}
			if (this.ExchangeOrderIDByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeOrderID);
			}
			if (this.CustomerIDByte != null)
			{
				stringBuilder.Append("@" + this.CustomerID);
			}
			stringBuilder.Append(",");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Writes the base class text followed by every set field in wire order, each '@'-prefixed
		/// and already decoded, closing with a trailing comma. Unset fields are left out entirely,
		/// so a field's position in the output shifts when earlier fields are null.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(base.ToString());
			stringBuilder.Append("," + this.DataLength.ToString());
			stringBuilder.Append("," + this.TransCode.ToString());
			if (this.ExchangeCodeByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeCode);
			}
			if (this.AckcodeByte != null)
			{
				stringBuilder.Append("@" + this.AckCode.ToString());
			}
			if (this.MsglengthByte != null)
			{
				stringBuilder.Append("@" + this.MsgLength.ToString());
			}
			if (this.PelralixOrderIDByte != null)
			{
				stringBuilder.Append("@" + this.PelralixOrderID);
			}
			if (this.ExchangeOrderIDByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeOrderID);
			}
			if (this.ExchangeDateTimeByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeDateTime);
			}
			if (this.TradeIDByte != null)
			{
				stringBuilder.Append("@" + this.TradeID);
			}
			if (this.CustomerIDByte != null)
			{
				stringBuilder.Append("@" + this.CustomerID);
			}
			if (this.PelralixScripCodeByte != null)
			{
				stringBuilder.Append("@" + this.PelralixScripCode);
			}
			if (this.BuySellByte != null)
			{
				stringBuilder.Append("@" + this.BuySell);
			}
			if (this.OrderQtyByte != null)
			{
				stringBuilder.Append("@" + this.OrderQty.ToString());
			}
			if (this.RemainingQtyByte != null)
			{
				stringBuilder.Append("@" + this.RemainingQty.ToString());
			}
			if (this.TradeQtyByte != null)
			{
				stringBuilder.Append("@" + this.TradeQty.ToString());
			}
			if (this.DisclosedQtyByte != null)
			{
				stringBuilder.Append("@" + this.DisclosedQty.ToString());
			}
			if (this.DisclosedRemainingQtyByte != null)
			{
				stringBuilder.Append("@" + this.DisclosedRemainingQty.ToString());
			}
			if (this.OrderPriceByte != null)
			{
				stringBuilder.Append("@" + this.OrderPrice.ToString());
			}
			if (this.TriggerPriceByte != null)
			{
				stringBuilder.Append("@" + this.TriggerPrice.ToString());
			}
			if (this.TradePriceByte != null)
			{
				stringBuilder.Append("@" + this.TradePrice.ToString());
			}
			if (this.ExchangeGTDByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeGTD);
			}
			if (this.ExchangeGTDDateByte != null)
			{
				stringBuilder.Append("@" + this.ExchangeGTDDate);
			}
			if (this.ChannelCodeByte != null)
			{
				stringBuilder.Append("@" + this.ChannelCode);
			}
			if (this.ChannelUserByte != null)
			{
				stringBuilder.Append("@" + this.ChannelUser);
			}
			if (this.ErrorMessageByte != null)
			{
				stringBuilder.Append("@" + this.ErrorMessage);
			}
			if (this.OrderTrailingPriceByte != null)
			{
				stringBuilder.Append("@" + this.OrderTrailingPrice.ToString());
			}
			if (this.OrderTargetPriceByte != null)
			{
				stringBuilder.Append("@" + this.OrderTargetPrice.ToString());
			}
			if (this.UpperpriceByte != null)
			{
				stringBuilder.Append("@" + this.UpperPrice.ToString());
			}
			if (this.ChildSLPriceByte != null)
			{
				stringBuilder.Append("@" + this.ChildSLPrice.ToString());
			}
			if (this.LowerPriceByte != null)
			{
				stringBuilder.Append("@" + this.LowerPrice.ToString());
			}
			// Reserved is the inherited property, and BaseStructure decides how its bytes are
			// rendered.
			if (this.reserved != null)
			{
				stringBuilder.Append("@" + this.Reserved);
			}
			stringBuilder.Append(",");
			return stringBuilder.ToString();
		}
	}
}
