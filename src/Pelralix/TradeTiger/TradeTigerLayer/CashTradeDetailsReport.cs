/*
 * Serializes and parses one fixed-layout cash trade record. The layout is a two-byte length
 * prefix, twelve fixed-width ASCII text fields, four 32-bit integers and then the reserved block,
 * 192 bytes plus ReservedLength in all. Each text field pairs a byte array with a width property,
 * and InitializeLength sets those widths. Both constructors call InitializeLength first, because
 * every offset in StructToByte and ByteToStruct is the running sum of the widths in one fixed
 * order. Text properties become byte arrays through APIConstants using the field's width, and
 * trailing NUL characters are stripped when read; integers pass through BitConverter in machine
 * byte order. Incoming records are parsed by the byte-array constructor, while outgoing records
 * need every field assigned before StructToByte is called.
 */
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Linq;
    using System.Text;

    public class CashTradeDetailsReport : BaseStructure
    {
        /// <summary>
        /// Each width field holds the byte count of the text field that follows it. The widths are
        /// set only by InitializeLength or by the public setters and are never read from incoming
        /// data, so both sides of the wire must use the same widths.
        /// </summary>
        private short exchCodeLength;
        private byte[] exchCode;
        private short orderIDLength;
        private byte[] orderID;
        private short exchOrdChangeIDLength;
        private byte[] exchOrderID;
        private short exchAckLength;
        private byte[] exchAckDateTime;
        private short tradeDateTimeLength;
        private byte[] tradeDateTime;
        private short internalIDLength;
        private byte[] internalTradeID;
        private short tradeIDLength;
        private byte[] tradeID;
        private short customerIDLength;
        private byte[] customerID;
        private short scripTokenLength;
        private byte[] scripToken;
        private short buySellLength;
        private byte[] buySell;
        /// <summary>
        /// The four numeric fields hold the four bytes produced by BitConverter.GetBytes. Their
        /// widths come from constant getter-only properties rather than fields, so they cannot be
        /// resized.
        /// </summary>
        private byte[] tradeQty;
        private byte[] tradePrice;
        private byte[] tradeAmount;
        private byte[] totalTradeAmount;
        private short shClientIDLength;
        private byte[] shClientID;
        private short orsExchangeMarketCodeLength;
        private byte[] orsExchangeMarketCode;

        /// <summary>
        /// Only the size is prepared here. No field arrays are allocated, so every text and numeric
        /// property must be set before StructToByte or any getter is used.
        /// </summary>
        public CashTradeDetailsReport()
        {
            this.InitializeLength();
            // With the widths from InitializeLength this sums to 2 for the prefix, 174 for text
            // and 16 for the integers, giving 192 plus ReservedLength.
            dataLength = sizeof(short) + this.exchCodeLength + this.orderIDLength + this.exchOrdChangeIDLength + this.exchAckLength + this.tradeDateTimeLength + this.internalIDLength + this.tradeIDLength + this.customerIDLength + this.scripTokenLength + this.buySellLength + this.TradeQtyLength + this.TradePriceLength + this.TradeAmountLength + this.TotalTradeAmountLength + this.shClientIDLength + this.orsExchangeMarketCodeLength + ReservedLength;
        }

        /// <summary>
        /// Widths must exist before parsing, because ByteToStruct advances through the buffer by
        /// those widths and not by anything stored in the data.
        /// </summary>
        public CashTradeDetailsReport(byte[] data)
        {
            this.InitializeLength();
            ByteToStruct(data);
        }

        /// <summary>
        /// Changing a width after InitializeLength shifts every later offset in both StructToByte
        /// and ByteToStruct. The bytes then only line up with a peer that uses the same widths.
        /// </summary>
        public short ExchangeCodeLength
        {
            get
            {
                return this.exchCodeLength;
            }
            set
            {
                this.exchCodeLength = value;
            }
        }

        public string ExchangeCode
        {
            get
            {
                // new char[1] is a single NUL, so TrimEnd removes the trailing zero padding. If
                // exchCode was never set or parsed it is null, and Encoding.GetString throws on a
                // null array.
                return Encoding.ASCII.GetString(this.exchCode).TrimEnd(new char[1]);
            }
            set
            {
                // The width is read at assignment time, so ExchangeCodeLength must be set before
                // ExchangeCode. Changing the width later does not resize the stored bytes.
                this.exchCode = APIConstants.GetPreciseArrayForString(value, this.ExchangeCodeLength);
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

        /// <summary>
        /// This width backs exchOrdChangeIDLength and sizes the exchOrderID bytes at offset 24.
        /// </summary>
        public short ExchOrderIDLength
        {
            get
            {
                return this.exchOrdChangeIDLength;
            }
            set
            {
                this.exchOrdChangeIDLength = value;
            }
        }

        public string ExchOrderID
        {
            get
            {
                return Encoding.ASCII.GetString(this.exchOrderID).TrimEnd(new char[1]);
            }
            set
            {
                this.exchOrderID = APIConstants.GetPreciseArrayForString(value, this.ExchOrderIDLength);
            }
        }

        /// <summary>
        /// This width backs exchAckLength and sizes the acknowledgement time bytes at offset 49.
        /// </summary>
        public short ExchAckDateTimeLength
        {
            get
            {
                return this.exchAckLength;
            }
            set
            {
                this.exchAckLength = value;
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

        public short TradeDateTimeLength
        {
            get
            {
                return this.tradeDateTimeLength;
            }
            set
            {
                this.tradeDateTimeLength = value;
            }
        }

        public string TradeDateTime
        {
            get
            {
                return Encoding.ASCII.GetString(this.tradeDateTime).TrimEnd(new char[1]);
            }
            set
            {
                this.tradeDateTime = APIConstants.GetPreciseArrayForString(value, this.TradeDateTimeLength);
            }
        }

        /// <summary>
        /// This width backs internalIDLength and sizes the internalTradeID bytes at offset 99.
        /// </summary>
        public short InternalTradeIDLength
        {
            get
            {
                return this.internalIDLength;
            }
            set
            {
                this.internalIDLength = value;
            }
        }

        public string InternalTradeID
        {
            get
            {
                return Encoding.ASCII.GetString(this.internalTradeID).TrimEnd(new char[1]);
            }
            set
            {
                this.internalTradeID = APIConstants.GetPreciseArrayForString(value, this.InternalTradeIDLength);
            }
        }

        public short TradeIDLength
        {
            get
            {
                return this.tradeIDLength;
            }
            set
            {
                this.tradeIDLength = value;
            }
        }

        public string TradeID
        {
            get
            {
                return Encoding.ASCII.GetString(this.tradeID).TrimEnd(new char[1]);
            }
            set
            {
                this.tradeID = APIConstants.GetPreciseArrayForString(value, this.TradeIDLength);
            }
        }

        public short CustomerIDLength
        {
            get
            {
                return this.customerIDLength;
            }
            set
            {
                this.customerIDLength = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return Encoding.ASCII.GetString(this.customerID).TrimEnd(new char[1]);
            }
            set
            {
                this.customerID = APIConstants.GetPreciseArrayForString(value, this.CustomerIDLength);
            }
        }

        public short ScripTokenLength
        {
            get
            {
                return this.scripTokenLength;
            }
            set
            {
                this.scripTokenLength = value;
            }
        }

        public string ScripToken
        {
            get
            {
                return Encoding.ASCII.GetString(this.scripToken).TrimEnd(new char[1]);
            }
            set
            {
                this.scripToken = APIConstants.GetPreciseArrayForString(value, this.ScripTokenLength);
            }
        }

        public short BuySellLength
        {
            get
            {
                return this.buySellLength;
            }
            set
            {
                this.buySellLength = value;
            }
        }

        public string BuySell
        {
            get
            {
                return Encoding.ASCII.GetString(this.buySell).TrimEnd(new char[1]);
            }
            set
            {
                this.buySell = APIConstants.GetPreciseArrayForString(value, this.BuySellLength);
            }
        }

        /// <summary>
        /// This width is always four bytes, the size of an int. Having no setter, it keeps the
        /// integer block fixed at 16 bytes starting at offset 156.
        /// </summary>
        public short TradeQtyLength
        {
            get
            {
                return ((short)sizeof(int));
            }
        }

        public int TradeQty
        {
            get
            {
                // This reads the first four bytes in machine byte order. It throws on a
                // default-built record until TradeQty is set or parsed, because tradeQty is null
                // until then.
                return BitConverter.ToInt32(this.tradeQty, 0);
            }
            set
            {
                // GetBytes on an int always yields four bytes, which matches TradeQtyLength
                // exactly, so StructToByte copies the whole array.
                this.tradeQty = BitConverter.GetBytes(value);
            }
        }

        public short TradePriceLength
        {
            get
            {
                return ((short)sizeof(int));
            }
        }

        public int TradePrice
        {
            get
            {
                return BitConverter.ToInt32(this.tradePrice, 0);
            }
            set
            {
                this.tradePrice = BitConverter.GetBytes(value);
            }
        }

        public short TradeAmountLength
        {
            get
            {
                return ((short)sizeof(int));
            }
        }

        public int TradeAmount
        {
            get
            {
                return BitConverter.ToInt32(this.tradeAmount, 0);
            }
            set
            {
                this.tradeAmount = BitConverter.GetBytes(value);
            }
        }

        public short TotalTradeAmountLength
        {
            get
            {
                return ((short)sizeof(int));
            }
        }

        public int TotalTradeAmount
        {
            get
            {
                return BitConverter.ToInt32(this.totalTradeAmount, 0);
            }
            set
            {
                this.totalTradeAmount = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// ChannelCodeLength and ChannelCode read and write shClientIDLength and shClientID. They
        /// are one wire field at offset 172, ten bytes wide by default.
        /// </summary>
        public short ChannelCodeLength
        {
            get
            {
                return this.shClientIDLength;
            }
            set
            {
                this.shClientIDLength = value;
            }
        }

        public string ChannelCode
        {
            get
            {
                return Encoding.ASCII.GetString(this.shClientID).TrimEnd(new char[1]);
            }
            set
            {
                this.shClientID = APIConstants.GetPreciseArrayForString(value, this.ChannelCodeLength);
            }
        }

        public short OrsExchangeMarketCodeLength
        {
            get
            {
                return this.orsExchangeMarketCodeLength;
            }
            set
            {
                this.orsExchangeMarketCodeLength = value;
            }
        }

        /// <summary>
        /// The market code is the last text field, at offset 182. Its ten default bytes end the
        /// fixed part at 192.
        /// </summary>
        public string OrsExchangeMarketCode
        {
            get
            {
                return Encoding.ASCII.GetString(this.orsExchangeMarketCode).TrimEnd(new char[1]);
            }
            set
            {
                this.orsExchangeMarketCode = APIConstants.GetPreciseArrayForString(value, this.OrsExchangeMarketCodeLength);
            }
        }

        /// <summary>
        /// These are the wire widths in bytes, where 0x19 is 25. With them the text fields start at
        /// 2, 4, 24, 49, 74, 99, 114, 134, 144, 154, 172 and 182. Any change here moves all later
        /// offsets in both directions.
        /// </summary>
        private void InitializeLength()
        {
            this.ExchangeCodeLength = 2;
            this.OrderIDLength = 20;
            this.ExchOrderIDLength = 0x19;
            this.ExchAckDateTimeLength = 0x19;
            this.TradeDateTimeLength = 0x19;
            this.InternalTradeIDLength = 15;
            this.TradeIDLength = 20;
            this.CustomerIDLength = 10;
            this.ScripTokenLength = 10;
            this.BuySellLength = 2;
            this.ChannelCodeLength = 10;
            this.OrsExchangeMarketCodeLength = 10;
        }

        /// <summary>
        /// This writes the fields into a fresh ExchangeStruct in the same order that ByteToStruct
        /// reads them and returns that array.
        /// </summary>
        public override byte[] StructToByte()
        {
            int startIndex = 0;
            // The size is recomputed from the current widths, so a width changed after
            // construction is reflected here. With the defaults it is 192 plus ReservedLength.
            dataLength = sizeof(short) + this.ExchangeCodeLength + this.OrderIDLength + this.ExchOrderIDLength + this.ExchAckDateTimeLength + this.TradeDateTimeLength + this.InternalTradeIDLength + this.TradeIDLength + this.CustomerIDLength + this.ScripTokenLength + this.BuySellLength + this.TradeQtyLength + this.TradePriceLength + this.TradeAmountLength + this.TotalTradeAmountLength + this.ChannelCodeLength + this.OrsExchangeMarketCodeLength + ReservedLength;
            ExchangeStruct = new byte[dataLength];
            // Only the first two bytes of dataLength's BitConverter form go into the prefix. On a
            // little-endian machine these are its low 16 bits, so a total above 32767 does not
            // read back as the same value through ToInt16.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, startIndex, sizeof(short));
            startIndex += sizeof(short);
            // Each BlockCopy copies exactly the width in bytes. Every field array must therefore
            // be non-null and at least that long, or BlockCopy throws.
            Buffer.BlockCopy(this.exchCode, 0, ExchangeStruct, startIndex, this.ExchangeCodeLength);
            startIndex += this.ExchangeCodeLength;
            Buffer.BlockCopy(this.orderID, 0, ExchangeStruct, startIndex, this.OrderIDLength);
            startIndex += this.OrderIDLength;
            Buffer.BlockCopy(this.exchOrderID, 0, ExchangeStruct, startIndex, this.ExchOrderIDLength);
            startIndex += this.ExchOrderIDLength;
            Buffer.BlockCopy(this.exchAckDateTime, 0, ExchangeStruct, startIndex, this.ExchAckDateTimeLength);
            startIndex += this.ExchAckDateTimeLength;
            Buffer.BlockCopy(this.tradeDateTime, 0, ExchangeStruct, startIndex, this.TradeDateTimeLength);
            startIndex += this.TradeDateTimeLength;
            Buffer.BlockCopy(this.internalTradeID, 0, ExchangeStruct, startIndex, this.InternalTradeIDLength);
            startIndex += this.InternalTradeIDLength;
            Buffer.BlockCopy(this.tradeID, 0, ExchangeStruct, startIndex, this.TradeIDLength);
            startIndex += this.TradeIDLength;
            Buffer.BlockCopy(this.customerID, 0, ExchangeStruct, startIndex, this.CustomerIDLength);
            startIndex += this.CustomerIDLength;
            Buffer.BlockCopy(this.scripToken, 0, ExchangeStruct, startIndex, this.ScripTokenLength);
            startIndex += this.ScripTokenLength;
            Buffer.BlockCopy(this.buySell, 0, ExchangeStruct, startIndex, this.BuySellLength);
            startIndex += this.BuySellLength;
            // The integers go to offsets 156, 160, 164 and 168, four bytes each.
            Buffer.BlockCopy(this.tradeQty, 0, ExchangeStruct, startIndex, this.TradeQtyLength);
            startIndex += this.TradeQtyLength;
            Buffer.BlockCopy(this.tradePrice, 0, ExchangeStruct, startIndex, this.TradePriceLength);
            startIndex += this.TradePriceLength;
            Buffer.BlockCopy(this.tradeAmount, 0, ExchangeStruct, startIndex, this.TradeAmountLength);
            startIndex += this.TradeAmountLength;
            Buffer.BlockCopy(this.totalTradeAmount, 0, ExchangeStruct, startIndex, this.TotalTradeAmountLength);
            startIndex += this.TotalTradeAmountLength;
            // The channel code goes to 172 and the market code to 182, which leaves the cursor at
            // 192 with the default widths.
            Buffer.BlockCopy(this.shClientID, 0, ExchangeStruct, startIndex, this.ChannelCodeLength);
            startIndex += this.ChannelCodeLength;
            Buffer.BlockCopy(this.orsExchangeMarketCode, 0, ExchangeStruct, startIndex, this.OrsExchangeMarketCodeLength);
            startIndex += this.OrsExchangeMarketCodeLength;
            // A null reserved array leaves those trailing bytes at zero, since new byte arrays
            // start zeroed. The offset still advances, so the array keeps its full dataLength
            // size.
            if (this.reserved != null)
            {
                Buffer.BlockCopy(this.reserved, 0, ExchangeStruct, startIndex, ReservedLength);
            }
            startIndex += ReservedLength;
            return ExchangeStruct;
        }

        /// <summary>
        /// Parsing mirrors StructToByte offset for offset. The prefix is stored but never bounds
        /// the reads, because each field is sliced using the widths set by InitializeLength.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int startIndex = 0;
            // The prefix is read as a signed 16-bit value in machine byte order, the same order
            // StructToByte used to write it.
            dataLength = BitConverter.ToInt16(ByteStructure, startIndex);
            startIndex += sizeof(short);
            // The order of these slices must match StructToByte exactly. Swapping any two would
            // misread every field that follows.
            this.exchCode = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.ExchangeCodeLength);
            startIndex += this.ExchangeCodeLength;
            this.orderID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.OrderIDLength);
            startIndex += this.OrderIDLength;
            this.exchOrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.ExchOrderIDLength);
            startIndex += this.ExchOrderIDLength;
            this.exchAckDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.ExchAckDateTimeLength);
            startIndex += this.ExchAckDateTimeLength;
            this.tradeDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TradeDateTimeLength);
            startIndex += this.TradeDateTimeLength;
            this.internalTradeID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.InternalTradeIDLength);
            startIndex += this.InternalTradeIDLength;
            this.tradeID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TradeIDLength);
            startIndex += this.TradeIDLength;
            this.customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.CustomerIDLength);
            startIndex += this.CustomerIDLength;
            this.scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.ScripTokenLength);
            startIndex += this.ScripTokenLength;
            this.buySell = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.BuySellLength);
            startIndex += this.BuySellLength;
            // The integer slices are four bytes each. The numeric getters decode them later with
            // BitConverter.ToInt32 at index 0.
            this.tradeQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TradeQtyLength);
            startIndex += this.TradeQtyLength;
            this.tradePrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TradePriceLength);
            startIndex += this.TradePriceLength;
            this.tradeAmount = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TradeAmountLength);
            startIndex += this.TradeAmountLength;
            this.totalTradeAmount = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.TotalTradeAmountLength);
            startIndex += this.TotalTradeAmountLength;
            this.shClientID = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.ChannelCodeLength);
            startIndex += this.ChannelCodeLength;
            this.orsExchangeMarketCode = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.OrsExchangeMarketCodeLength);
            startIndex += this.OrsExchangeMarketCodeLength;
            // Reserved is read last, at offset 192 with the default widths, and is ReservedLength
            // bytes long.
            this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, ReservedLength);
            startIndex += ReservedLength;
        }

        /// <summary>
        /// This appends the base text and the length, then each decoded field value in wire order.
        /// The labels end in Ln, but the values shown are field contents, not widths. Reading an
        /// unset field throws through its getter.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(base.ToString());
            builder.Append(string.Concat(new object[] { Environment.NewLine, Environment.NewLine, " iDataLen              : ", DataLength }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iExchCodeLn            : ", this.ExchangeCode }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iOrdIdLen              : ", this.OrderID }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iExchOrdIdLn           : ", this.ExchOrderID }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iExchAckDateLn          : ", this.ExchAckDateTime }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTradeDateTimeLn        : ", this.TradeDateTime }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iIntTradeIDLn           : ", this.InternalTradeID }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTradeIdLn              : ", this.TradeID }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iCustIdLn               : ", this.CustomerID }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iScripIdLn              : ", this.ScripToken }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iBuySellLn              : ", this.BuySell }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTrdQtyLn               : ", this.TradeQty }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTradePriceLn           : ", this.TradePrice }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTradeAmountLn          : ", this.TradeAmount }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iTotalTrdAmountLn       : ", this.TotalTradeAmount }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: ichannelCodeLn           : ", this.ChannelCode }));
            builder.Append(string.Concat(new object[] { Environment.NewLine, ":: iOrsExchangeMarketCode  : ", this.OrsExchangeMarketCode }));
            builder.Append(Environment.NewLine);
            // Only ReservedLength is printed, never the reserved bytes, and only when reserved is
            // non-null.
            if (this.reserved != null)
            {
                builder.Append("Reserved                : " + ReservedLength);
            }
            builder.Append(Environment.NewLine);
            return builder.ToString();
        }

        /// <summary>
        /// DataLength appears on both length lines. The record-count line carries no value, because
        /// a single record holds no count.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Environment.NewLine + "Structure Length         : " + DataLength);
            builder.Append(Environment.NewLine + "Computed Data Length     : " + DataLength);
            builder.Append(Environment.NewLine);
            builder.Append(Environment.NewLine + "No of Records              : ");
            builder.Append(Environment.NewLine);
            return builder.ToString();
        }
    }
}
