/*
 * Holds one fixed-layout binary record made of four fixed-width text fields and thirteen 4-byte
 * integers, and converts it to and from a byte array. Each value is kept as raw bytes. String
 * properties encode through the widths held in the four length properties, and integer properties
 * go through BitConverter. StructToByte lays the bytes out at running offsets after a length
 * prefix and before an optional reserved block. ByteToStruct reads them back in the same order
 * with the same widths. The text widths must be set before any text value is assigned or any
 * buffer is parsed, because both steps read them.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    //---------------------------------------------DPSRReport--------------------------------------------------
    public class DPSRReport : BaseStructure
    {
        #region Constructor
        /// <summary>
        /// Creates an empty record with the standard widths and a precomputed size. No field bytes
        /// are allocated, so every field except the reserved block must be assigned before
        /// StructToByte, which copies from each array without a null check.
        /// </summary>
        public DPSRReport()
        {
            // The text widths are set first because the string setters and the size sum below both
            // read them.
            this.ExchangeLength = 2;
            this.CustomerIDLength = 10;
            this.S2KIDLength = 10;
            this.ScripTokenLength = 10;

            // Fixed record size: 2 + 10 + 10 + 10 = 32 bytes of text, plus thirteen 4-byte
            // integers making 52. That gives DataLengthsLength + 84 + ReservedLength bytes in
            // total.
            this.dataLength = this.DataLengthsLength +
                             this.ExchangeLength +
                             this.CustomerIDLength +
                             this.S2KIDLength +
                             this.ScripTokenLength +
                             this.ReceivableLength +
                             this.DpMarginQtyLength +
                             this.DPLength +
                             this.PoolLength +
                             this.MFLength +
                             this.PledgeLength +
                             this.InvstQtyLength +
                             this.MarginQtyLength +
                             this.AvalLength +
                             this.HoldPriceLength +
                             this.MktPriceLength +
                             this.MktValueLength +
                             this.DpMarginValueLength +
                             ReservedLength;
        }

        /// <summary>
        /// Builds a record from a received buffer. Here dataLength comes from the buffer's first
        /// four bytes rather than from the size sum used by the other constructor.
        /// </summary>
        public DPSRReport(byte[] data)
        {
            // The widths must be in place before ByteToStruct runs. Left at their default of zero,
            // every text field would be read as empty and every later offset would move back by 32
            // bytes.
            this.ExchangeLength = 2;
            this.CustomerIDLength = 10;
            this.S2KIDLength = 10;
            this.ScripTokenLength = 10;
            this.ByteToStruct(data);
        }
        #endregion

        #region Declaration Fields
        /// <summary>
        /// These are the widths, in bytes, of the four text fields. They are passed to the string
        /// setters and they fix where each later field starts on the wire.
        /// </summary>
        private short exchangeLength;
        /// <summary>
        /// Raw bytes of the text field. It stays null until set or parsed, and until then the
        /// Exchange getter throws, because UTF-8 decoding rejects a null array.
        /// </summary>
        private byte[] exchange;
        private short customerIDLength;
        private byte[] customerID;
        private short s2KIDLength;
        private byte[] s2KID;
        private short scripTokenLength;
        private byte[] scripToken;
        /// <summary>
        /// Each numeric field holds the four bytes of one Int32 in the host's byte order, as
        /// BitConverter writes them, and is null until set or parsed.
        /// </summary>
        private byte[] receivable;
        private byte[] dpMarginQty;
        private byte[] dp;
        private byte[] pool;
        private byte[] mF;
        private byte[] pledge;
        private byte[] invstQty;
        private byte[] marginQty;
        private byte[] available;
        private byte[] holdPrice;
        private byte[] mktPrice;
        private byte[] mktValue;
        private byte[] dpMarginValue;
        #endregion

        #region Public Properites
        /// <summary>
        /// Width of the exchange field, 2 by default. Changing it after a value is assigned does
        /// not resize the stored bytes, but StructToByte copies by the new width, so set the width
        /// before the value.
        /// </summary>
        public short ExchangeLength 
        {
             get
            {
                return exchangeLength;
            }

             set
            {
                exchangeLength = value;
            }

        }

        /// <summary>
        /// Decodes the stored bytes as UTF-8 and strips trailing NUL characters, so padding that
        /// fills the width is not returned. NULs inside the text are kept.
        /// </summary>
        public string Exchange 
        {
             get
            {
                return UTF8Encoding.UTF8.GetString(exchange).TrimEnd(new char[1]);
            }

             // The byte array comes from APIConstants.GetPreciseArrayForString, using the width in
             // force at the time of the call.
             set 
            { 
             exchange = APIConstants.GetPreciseArrayForString(value, this.ExchangeLength); 
            }

        }

        /// <summary>
        /// Width of the customer ID field, 10 by default. Like the other widths, it must be set
        /// before CustomerID is assigned.
        /// </summary>
        public short CustomerIDLength 
        {
             get
            {
                return customerIDLength;
            }

             set
            {
                customerIDLength = value;
            }

        }

        /// <summary>
        /// Read and written the same way as Exchange, at a width of CustomerIDLength.
        /// </summary>
        public string CustomerID 
        {
             get
            {
                return UTF8Encoding.UTF8.GetString(customerID).TrimEnd(new char[1]);
            }

             set 
            { 
             customerID = APIConstants.GetPreciseArrayForString(value, this.CustomerIDLength); 
            }

        }

        /// <summary>
        /// Width of the S2KID field, 10 by default.
        /// </summary>
        public short S2KIDLength 
        {
             get
            {
                return s2KIDLength;
            }

             set
            {
                s2KIDLength = value;
            }

        }

        /// <summary>
        /// Decoded and trimmed like Exchange, at a width of S2KIDLength.
        /// </summary>
        public string S2KID 
        {
             get
            {
                return UTF8Encoding.UTF8.GetString(s2KID).TrimEnd(new char[1]);
            }

             set 
            { 
             s2KID = APIConstants.GetPreciseArrayForString(value, this.S2KIDLength); 
            }

        }

        /// <summary>
        /// Width of the scrip token field, 10 by default. It is the last text width, and its end at
        /// DataLengthsLength + 32 is where the integers begin.
        /// </summary>
        public short ScripTokenLength 
        {
             get
            {
                return scripTokenLength;
            }

             set
            {
                scripTokenLength = value;
            }

        }

        /// <summary>
        /// Decoded and trimmed like Exchange, at a width of ScripTokenLength.
        /// </summary>
        public string ScripToken 
        {
             get
            {
                return UTF8Encoding.UTF8.GetString(scripToken).TrimEnd(new char[1]);
            }

             set 
            { 
             scripToken = APIConstants.GetPreciseArrayForString(value, this.ScripTokenLength); 
            }

        }

        /// <summary>
        /// Every numeric field has a fixed width of 4, matching the Int32 that BitConverter writes.
        /// These width properties have no setter, so the numeric part of the record is always 52
        /// bytes.
        /// </summary>
        public short ReceivableLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Converts the four stored bytes at offset 0 in host byte order. The value reads back
        /// unchanged only by a reader that uses the same byte order.
        /// </summary>
        public int Receivable
        {
            get
            {
                return BitConverter.ToInt32(receivable, 0);
            }

            set
            {
                // GetBytes on an int yields exactly four bytes, so the stored array matches
                // ReceivableLength.
                receivable = BitConverter.GetBytes(value);
            }
        }

        public short DpMarginQtyLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Read and written like Receivable. Its bytes follow Receivable's on the wire at
        /// DataLengthsLength + 36.
        /// </summary>
        public int DpMarginQty
        {
            get
            {
                return BitConverter.ToInt32(dpMarginQty, 0);
            }

            set
            {
                dpMarginQty = BitConverter.GetBytes(value);
            }
        }

        public short DPLength
        {
            get
            {
                return 4;
            }
        }

        public int DP
        {
            get
            {
                return BitConverter.ToInt32(dp, 0);
            }

            set
            {
                dp = BitConverter.GetBytes(value);
            }
        }

        public short PoolLength
        {
            get
            {
                return 4;
            }
        }

        public int Pool
        {
            get
            {
                return BitConverter.ToInt32(pool, 0);
            }

            set
            {
                pool = BitConverter.GetBytes(value);
            }
        }

        public short MFLength
        {
            get
            {
                return 4;
            }
        }

        public int MF
        {
            get
            {
                return BitConverter.ToInt32(mF, 0);
            }

            set
            {
                mF = BitConverter.GetBytes(value);
            }
        }

        public short PledgeLength
        {
            get
            {
                return 4;
            }
        }

        public int Pledge
        {
            get
            {
                return BitConverter.ToInt32(pledge, 0);
            }

            set
            {
                pledge = BitConverter.GetBytes(value);
            }
        }

        public short InvstQtyLength
        {
            get
            {
                return 4;
            }
        }

        public int InvstQty
        {
            get
            {
                return BitConverter.ToInt32(invstQty, 0);
            }

            set
            {
                invstQty = BitConverter.GetBytes(value);
            }
        }

        public short MarginQtyLength
        {
            get
            {
                return 4;
            }
        }

        public int MarginQty
        {
            get
            {
                return BitConverter.ToInt32(marginQty, 0);
            }

            set
            {
                marginQty = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Width of the field behind AvailableQty. The names differ, but StructToByte and
        /// ByteToStruct pair this width with the available bytes.
        /// </summary>
        public short AvalLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// ToString prints this value under the label Available.
        /// </summary>
        public int AvailableQty
        {
            get
            {
                return BitConverter.ToInt32(available, 0);
            }

            set
            {
                available = BitConverter.GetBytes(value);
            }
        }

        public short HoldPriceLength
        {
            get
            {
                return 4;
            }
        }

        public int HoldPrice
        {
            get
            {
                return BitConverter.ToInt32(holdPrice, 0);
            }

            set
            {
                holdPrice = BitConverter.GetBytes(value);
            }
        }

        public short MktPriceLength
        {
            get
            {
                return 4;
            }
        }

        public int MktPrice
        {
            get
            {
                return BitConverter.ToInt32(mktPrice, 0);
            }

            set
            {
                mktPrice = BitConverter.GetBytes(value);
            }
        }

        public short MktValueLength
        {
            get
            {
                return 4;
            }
        }

        public int MktValue
        {
            get
            {
                return BitConverter.ToInt32(mktValue, 0);
            }

            set
            {
                mktValue = BitConverter.GetBytes(value);
            }
        }

        public short DpMarginValueLength
        {
            get
            {
                return 4;
            }
        }

        public int DpMarginValue
        {
            get
            {
                return BitConverter.ToInt32(dpMarginValue, 0);
            }

            set
            {
                dpMarginValue = BitConverter.GetBytes(value);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Serializes every field into a new buffer held in ExchangeStruct and returns that same
        /// array. With D for DataLengthsLength and R for ReservedLength, the length prefix sits at
        /// 0 and the exchange at D. The customer ID follows at D+2, the S2K ID at D+12 and the
        /// scrip token at D+22. The thirteen integers run from D+32 to D+80 in declaration order,
        /// and the reserved block sits at D+84, giving D+84+R bytes.
        /// </summary>
        public override byte[] StructToByte()
        {
            int length = 0;
            // The size is recomputed from the current widths, so any width changed since
            // construction is reflected in both the buffer and the prefix.
            this.dataLength = this.DataLengthsLength +
                            this.ExchangeLength +
                            this.CustomerIDLength +
                            this.S2KIDLength +
                            this.ScripTokenLength +
                            this.ReceivableLength +
                            this.DpMarginQtyLength +
                            this.DPLength +
                            this.PoolLength +
                            this.MFLength +
                            this.PledgeLength +
                            this.InvstQtyLength +
                            this.MarginQtyLength +
                            this.AvalLength +
                            this.HoldPriceLength +
                            this.MktPriceLength +
                            this.MktValueLength +
                            this.DpMarginValueLength +
                            ReservedLength;
            // A fresh array starts zero-filled, so any region not copied into stays zero.
            ExchangeStruct = new byte[this.dataLength];

            // The prefix is the first DataLengthsLength bytes of the Int32 total, in host byte
            // order.
            Buffer.BlockCopy(BitConverter.GetBytes(this.dataLength), 0, ExchangeStruct, length, this.DataLengthsLength);
            length = length + this.DataLengthsLength;
            // Each copy takes exactly the field's width from its array. If an array is null or
            // shorter than its width, the copy throws and no buffer is returned.
            Buffer.BlockCopy(exchange, 0, ExchangeStruct, length, this.ExchangeLength);
            length = length + this.ExchangeLength;
            Buffer.BlockCopy(customerID, 0, ExchangeStruct, length, this.CustomerIDLength);
            length = length + this.CustomerIDLength;
            Buffer.BlockCopy(s2KID, 0, ExchangeStruct, length, this.S2KIDLength);
            length = length + this.S2KIDLength;
            Buffer.BlockCopy(scripToken, 0, ExchangeStruct, length, this.ScripTokenLength);
            length = length + this.ScripTokenLength;
            // The integers follow directly after the 32 bytes of text, four bytes each.
            Buffer.BlockCopy(receivable, 0, ExchangeStruct, length, this.ReceivableLength);
            length = length + this.ReceivableLength;
            Buffer.BlockCopy(dpMarginQty, 0, ExchangeStruct, length, this.DpMarginQtyLength);
            length = length + this.DpMarginQtyLength;
            Buffer.BlockCopy(dp, 0, ExchangeStruct, length, this.DPLength);
            length = length + this.DPLength;
            Buffer.BlockCopy(pool, 0, ExchangeStruct, length, this.PoolLength);
            length = length + this.PoolLength;
            Buffer.BlockCopy(mF, 0, ExchangeStruct, length, this.MFLength);
            length = length + this.MFLength;
            Buffer.BlockCopy(pledge, 0, ExchangeStruct, length, this.PledgeLength);
            length = length + this.PledgeLength;
            Buffer.BlockCopy(invstQty, 0, ExchangeStruct, length, this.InvstQtyLength);
            length = length + this.InvstQtyLength;
            Buffer.BlockCopy(marginQty, 0, ExchangeStruct, length, this.MarginQtyLength);
            length = length + this.MarginQtyLength;
            Buffer.BlockCopy(available, 0, ExchangeStruct, length, this.AvalLength);
            length = length + this.AvalLength;
            Buffer.BlockCopy(holdPrice, 0, ExchangeStruct, length, this.HoldPriceLength);
            length = length + this.HoldPriceLength;
            Buffer.BlockCopy(mktPrice, 0, ExchangeStruct, length, this.MktPriceLength);
            length = length + this.MktPriceLength;
            Buffer.BlockCopy(mktValue, 0, ExchangeStruct, length, this.MktValueLength);
            length = length + this.MktValueLength;
            Buffer.BlockCopy(dpMarginValue, 0, ExchangeStruct, length, this.DpMarginValueLength);
            length = length + this.DpMarginValueLength;
            // The reserved block is optional. When nothing was set or parsed, its ReservedLength
            // bytes stay zero.
            if (reserved != null)
            {
                Buffer.BlockCopy(reserved, 0, ExchangeStruct, length, this.ReservedLength);
            }
            length += this.ReservedLength;
            return ExchangeStruct;
        }

        /// <summary>
        /// Parses at fixed offsets using the widths currently set. The buffer must be at least
        /// DataLengthsLength + 84 + ReservedLength bytes long.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int length = 0;
            // Reads the full 4-byte Int32 at offset 0 as the size and keeps it as given, without
            // comparing it to the buffer length or the computed size. The cursor then moves by
            // DataLengthsLength.
            this.dataLength = BitConverter.ToInt32(ByteStructure, length);
            length = length + this.DataLengthsLength;
            // Each field is taken from the cursor at its width, in the same order StructToByte
            // writes them. Both methods must change together if the layout changes.
            this.exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.ExchangeLength);
            length = length + this.ExchangeLength;
            this.customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.CustomerIDLength);
            length = length + this.CustomerIDLength;
            this.s2KID = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.S2KIDLength);
            length = length + this.S2KIDLength;
            this.scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.ScripTokenLength);
            length = length + this.ScripTokenLength;
            // Numeric fields are taken as four raw bytes each and are only converted when their
            // property is read.
            this.receivable = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.ReceivableLength);
            length = length + this.ReceivableLength;
            this.dpMarginQty = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.DpMarginQtyLength);
            length = length + this.DpMarginQtyLength;
            this.dp = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.DPLength);
            length = length + this.DPLength;
            this.pool = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.PoolLength);
            length = length + this.PoolLength;
            this.mF = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.MFLength);
            length = length + this.MFLength;
            this.pledge = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.PledgeLength);
            length = length + this.PledgeLength;
            this.invstQty = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.InvstQtyLength);
            length = length + this.InvstQtyLength;
            this.marginQty = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.MarginQtyLength);
            length = length + this.MarginQtyLength;
            this.available = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.AvalLength);
            length = length + this.AvalLength;
            this.holdPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.HoldPriceLength);
            length = length + this.HoldPriceLength;
            this.mktPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.MktPriceLength);
            length = length + this.MktPriceLength;
            this.mktValue = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.MktValueLength);
            length = length + this.MktValueLength;
            this.dpMarginValue = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.DpMarginValueLength);
            length = length + this.DpMarginValueLength;
            // The reserved block is read on every parse, unlike StructToByte, which skips it when
            // it is null.
            this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.ReservedLength);
            length = length + this.ReservedLength;
        }
        /// <summary>
        /// Builds a dump of the base text, then each label and value with no separator between
        /// them, ending in a newline. It calls every text and numeric getter, so it throws on a
        /// record whose fields were never set or parsed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append("DataLength: " + this.DataLength);
            sb.Append("Exchange: " + this.Exchange);
            sb.Append("CustomerID: " + this.CustomerID);
            sb.Append("S2KID: " + this.S2KID);
            sb.Append("ScripToken: " + this.ScripToken);
            sb.Append("Receivable: " + this.Receivable);
            sb.Append("DpMarginQty: " + this.DpMarginQty);
            sb.Append("DP: " + this.DP);
            sb.Append("Pool: " + this.Pool);
            sb.Append("MF: " + this.MF);
            sb.Append("Pledge: " + this.Pledge);
            sb.Append("InvstQty: " + this.InvstQty);
            sb.Append("MarginQty: " + this.MarginQty);
            sb.Append("Available: " + this.AvailableQty);
            sb.Append("HoldPrice: " + this.HoldPrice);
            sb.Append("MktPrice: " + this.MktPrice);
            sb.Append("MktValue: " + this.MktValue);
            sb.Append("DpMarginValue: " + this.DpMarginValue);
            // Reserved is appended only when present. Otherwise only the label appears.
            sb.Append("Reserved:");
            if (this.reserved != null)
            {
                sb.Append(this.Reserved);
            }
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
        /// <summary>
        /// A short summary in which only DataLength and TransCode carry values. The Exchange,
        /// RecordCount and Reserved labels are written with nothing after them.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DataLength: " + this.DataLength);
            sb.Append("StructCode: " + this.TransCode);
            sb.Append("Exchange: ");
            sb.Append("RecordCount: ");
            sb.Append("Reserved:");
            return sb.ToString();
        }
        #endregion
    }
}
