using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    #region DerivativeTradeDetailsReport

    /// <summary>
    /// This message from RMS holds the details on the derivative trades that took place on the RMS server for a particular trader on the current date.
    ///
    /// </summary>

    /// <remarks>
    /// <DataField Name="ExchangeCodeLength" TextName="ExchangeCodeLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ExchangeCode" TextName="ExchangeCode" ValueSpec="" Type="string" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="InternalTradeIdLength" TextName="InternalTradeIdLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="InternalTradeId" TextName="InternalTradeId" ValueSpec="" Type="string" MaxLength="15" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeIdLength" TextName="TradeIdLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeId" TextName="TradeId" ValueSpec="" Type="string" MaxLength="20" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ChannelCodeLength" TextName="ChannelCodeLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ChannelCode" TextName="ChannelCode" ValueSpec="" Type="string" MaxLength="10" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ChannelUserLength" TextName="ChannelUserLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ChannelUser" TextName="ChannelUser" ValueSpec="" Type="string" MaxLength="20" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="OrderIdLength" TextName="OrderIdLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="OrderId" TextName="OrderId" ValueSpec="" Type="string" MaxLength="20" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="CustomerIdLength" TextName="CustomerIdLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="CustomerId" TextName="CustomerId" ValueSpec="" Type="string" MaxLength="10" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="BuySellLength" TextName="BuySellLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="BuySell" TextName="BuySell" ValueSpec="" Type="string" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="OrsExchMktCodeLength" TextName="OrsExchMktCodeLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="OrsExchMktCode" TextName="OrsExchMktCode" ValueSpec="" Type="string" MaxLength="10" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ScripTokenLength" TextName="ScripTokenLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ScripToken" TextName="ScripToken" ValueSpec="" Type="string" MaxLength="10" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeQty" TextName="TradeQty" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradePrice" TextName="TradePrice" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeAmount" TextName="TradeAmount" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeDateTimeLength" TextName="TradeDateTimeLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TradeDateTime" TextName="TradeDateTime" ValueSpec="" Type="string" MaxLength="25" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ExchAckDateTimeLength" TextName="ExchAckDateTimeLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="ExchAckDateTime" TextName="ExchAckDateTime" ValueSpec="" Type="string" MaxLength="25" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="BrokerageLength" TextName="BrokerageLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="Brokerage" TextName="Brokerage" ValueSpec="" Type="string" MaxLength="10" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="TotalTradeAmount" TextName="TotalTradeAmount" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="UpdateDateLength" TextName="UpdateDateLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="UpdateDate" TextName="UpdateDate" ValueSpec="" Type="string" MaxLength="25" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="UpdateUserLength" TextName="UpdateUserLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="UpdateUser" TextName="UpdateUser" ValueSpec="" Type="string" MaxLength="25" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="CALevelLength" TextName="CALevelLength" ValueSpec="" Type="long" MaxLength="2" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="CALevel" TextName="CALevel" ValueSpec="" Type="string" MaxLength="15" Scale="0" Parent="" Attribute=""/>
    /// </remarks>

    public class DerivativeTradeDetailsReport : BaseStructure
    {

        #region Private Variables

        private Int16 exchangeCodeLength;
        private byte[] exchangeCode = null;
        private Int16 internalTradeIdLength;
        private byte[] internalTradeId = null;
        private Int16 tradeIdLength;
        private byte[] tradeId = null;
        private Int16 channelCodeLength;
        private byte[] channelCode = null;
        private Int16 channelUserLength;
        private byte[] channelUser = null;
        private Int16 orderIdLength;
        private byte[] orderId = null;
        private Int16 customerIdLength;
        private byte[] customerId = null;
        private Int16 buySellLength;
        private byte[] buySell = null;
        private Int16 orsExchMktCodeLength;
        private byte[] orsExchMktCode = null;
        private Int16 scripTokenLength;
        private byte[] scripToken = null;
        private byte[] tradeQty = null;
        private byte[] tradePrice = null;
        private byte[] tradeAmount = null;
        private Int16 tradeDateTimeLength;
        private byte[] tradeDateTime = null;
        private Int16 exchAckDateTimeLength;
        private byte[] exchAckDateTime = null;
        private Int16 brokerageLength;
        private byte[] brokerage = null;
        private byte[] totalTradeAmount = null;
        private Int16 updateDateLength;
        private byte[] updateDate = null;
        private Int16 updateUserLength;
        private byte[] updateUser = null;
        private Int16 cALevelLength;
        private byte[] cALevel = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The widths must be set before dataLength is summed, because they start at zero.
        /// </summary>
        public DerivativeTradeDetailsReport()
        {
            SetFieldLength();
            // The fixed widths add up to 256 payload bytes: 16 four-byte values of 2, 15, 20, 10,
            // 20, 20, 10, 2, 10, 10, 25, 25, 10, 25, 25 and 15, plus four four-byte numbers. The
            // prefix and reserved lengths come on top of that. The cast to Int16 wraps silently if
            // the sum goes past 32767.
            dataLength = (Int16)(DataLengthsLength + ExchangeCodeLength + InternalTradeIdLength + TradeIdLength + ChannelCodeLength + ChannelUserLength + OrderIdLength + CustomerIdLength + BuySellLength + OrsExchMktCodeLength + ScripTokenLength + TradeQtyLength + TradePriceLength + TradeAmountLength + TradeDateTimeLength + ExchAckDateTimeLength + BrokerageLength + TotalTradeAmountLength + UpdateDateLength + UpdateUserLength + CALevelLength + ReservedLength);
        }

        public DerivativeTradeDetailsReport(byte[] data)
        {
            // The widths must be set before decoding, because ByteToStruct steps through the
            // buffer by them.
            SetFieldLength();
            ByteToStruct(data);
        }

        #endregion

        #region Public Properties

        public Int16 ExchangeCodeLength
        {
            get
            {
                return exchangeCodeLength;
            }

            set
            {
                exchangeCodeLength = value;
            }
        }

        public string ExchangeCode
        {
            get
            {
                // This throws until a value has been assigned or decoded. Trailing NUL padding is
                // dropped, so an all-padding field reads as an empty string. The same rule holds
                // for every string field below.
                return Encoding.Default.GetString(exchangeCode).TrimEnd('\0');
            }

            set
            {
                // The value is stored at the width that is current now. Change ExchangeCodeLength
                // before assigning, not after, or StructToByte will copy a length that differs
                // from the array. The same holds for the other string setters.
                exchangeCode = APIConstants.GetPreciseArrayForString(value, this.ExchangeCodeLength);
            }
        }

        public Int16 InternalTradeIdLength
        {
            get
            {
                return internalTradeIdLength;
            }

            set
            {
                internalTradeIdLength = value;
            }
        }

        public string InternalTradeId
        {
            get
            {
                return Encoding.Default.GetString(internalTradeId).TrimEnd('\0');
            }

            set
            {
                internalTradeId = APIConstants.GetPreciseArrayForString(value, this.InternalTradeIdLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to identify the trade.
        /// </summary>

        public Int16 TradeIdLength
        {
            get
            {
                return tradeIdLength;
            }

            set
            {
                tradeIdLength = value;
            }
        }

        public string TradeId
        {
            get
            {
                return Encoding.Default.GetString(tradeId).TrimEnd('\0');
            }

            set
            {
                tradeId = APIConstants.GetPreciseArrayForString(value, this.TradeIdLength);
            }
        }

        /// <summary>
        /// This is channel type using which the trade was placed.
        /// </summary>

        public Int16 ChannelCodeLength
        {
            get
            {
                return channelCodeLength;
            }

            set
            {
                channelCodeLength = value;
            }
        }

        public string ChannelCode
        {
            get
            {
                return Encoding.Default.GetString(channelCode).TrimEnd('\0');
            }

            set
            {
                channelCode = APIConstants.GetPreciseArrayForString(value, this.ChannelCodeLength);
            }
        }

        /// <summary>
        /// This is user on whose behalf the trade was placed.
        /// </summary>

        public Int16 ChannelUserLength
        {
            get
            {
                return channelUserLength;
            }

            set
            {
                channelUserLength = value;
            }
        }

        public string ChannelUser
        {
            get
            {
                return Encoding.Default.GetString(channelUser).TrimEnd('\0');
            }

            set
            {
                channelUser = APIConstants.GetPreciseArrayForString(value, this.ChannelUserLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to identify the order.
        /// </summary>

        public Int16 OrderIdLength
        {
            get
            {
                return orderIdLength;
            }

            set
            {
                orderIdLength = value;
            }
        }

        public string OrderId
        {
            get
            {
                return Encoding.Default.GetString(orderId).TrimEnd('\0');
            }

            set
            {
                orderId = APIConstants.GetPreciseArrayForString(value, this.OrderIdLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to identify the customer.
        /// </summary>

        public Int16 CustomerIdLength
        {
            get
            {
                return customerIdLength;
            }

            set
            {
                customerIdLength = value;
            }
        }

        public string CustomerId
        {
            get
            {
                return Encoding.Default.GetString(customerId).TrimEnd('\0');
            }

            set
            {
                customerId = APIConstants.GetPreciseArrayForString(value, this.CustomerIdLength);
            }
        }

        /// <summary>
        /// This gives the value 'B' for buy order and 'S' for sell order.
        /// </summary>

        public Int16 BuySellLength
        {
            get
            {
                return buySellLength;
            }

            set
            {
                buySellLength = value;
            }
        }

        public string BuySell
        {
            get
            {
                return Encoding.Default.GetString(buySell).TrimEnd('\0');
            }

            set
            {
                buySell = APIConstants.GetPreciseArrayForString(value, this.BuySellLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to represent exchange, market, segment and instrument type in the message.
        /// </summary>

        public Int16 OrsExchMktCodeLength
        {
            get
            {
                return orsExchMktCodeLength;
            }

            set
            {
                orsExchMktCodeLength = value;
            }
        }

        public string OrsExchMktCode
        {
            get
            {
                return Encoding.Default.GetString(orsExchMktCode).TrimEnd('\0');
            }

            set
            {
                orsExchMktCode = APIConstants.GetPreciseArrayForString(value, this.OrsExchMktCodeLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to identify the scrip.
        /// </summary>

        public Int16 ScripTokenLength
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

        public string ScripToken
        {
            get
            {
                return Encoding.Default.GetString(scripToken).TrimEnd('\0');
            }

            set
            {
                scripToken = APIConstants.GetPreciseArrayForString(value, this.ScripTokenLength);
            }
        }

        /// <summary>
        /// Quantity of the trade
        /// </summary>

        public Int16 TradeQtyLength
        {
            get
            {
                // This is a fixed width that matches the four bytes BitConverter uses for an int.
                return 4;
            }
        }

        /// <summary>
        /// Quantity of the trade
        /// </summary>

        public int TradeQty
        {
            get
            {
                // This uses the machine's byte order, as BitConverter does for all four numeric
                // fields. It throws if the field was never set.
                return BitConverter.ToInt32(tradeQty, 0);
            }

            set
            {
                tradeQty = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// This is the market price at which trade took place.
        /// </summary>

        public Int16 TradePriceLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// This is the market price at which trade took place.
        /// </summary>

        public int TradePrice
        {
            get
            {
                return BitConverter.ToInt32(tradePrice, 0);
            }

            set
            {
                tradePrice = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// This is the amount of the trade.
        /// </summary>

        public Int16 TradeAmountLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// This is the amount of the trade.
        /// </summary>

        public int TradeAmount
        {
            get
            {
                return BitConverter.ToInt32(tradeAmount, 0);
            }

            set
            {
                tradeAmount = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// This is the date time of the trade at the exchange.
        /// </summary>

        public Int16 TradeDateTimeLength
        {
            get
            {
                return tradeDateTimeLength;
            }

            set
            {
                tradeDateTimeLength = value;
            }
        }

        public string TradeDateTime
        {
            get
            {
                return Encoding.Default.GetString(tradeDateTime).TrimEnd('\0');
            }

            set
            {
                tradeDateTime = APIConstants.GetPreciseArrayForString(value, this.TradeDateTimeLength);
            }
        }

        /// <summary>
        /// This is the date and time of the acknowledgement received from the exchange for the trade .
        /// </summary>

        public Int16 ExchAckDateTimeLength
        {
            get
            {
                return exchAckDateTimeLength;
            }

            set
            {
                exchAckDateTimeLength = value;
            }
        }

        public string ExchAckDateTime
        {
            get
            {
                return Encoding.Default.GetString(exchAckDateTime).TrimEnd('\0');
            }

            set
            {
                exchAckDateTime = APIConstants.GetPreciseArrayForString(value, this.ExchAckDateTimeLength);
            }
        }

        /// <summary>
        /// This is the brokerage for the trade.
        /// </summary>

        public Int16 BrokerageLength
        {
            get
            {
                return brokerageLength;
            }

            set
            {
                brokerageLength = value;
            }
        }

        public string Brokerage
        {
            get
            {
                return Encoding.Default.GetString(brokerage).TrimEnd('\0');
            }

            set
            {
                brokerage = APIConstants.GetPreciseArrayForString(value, this.BrokerageLength);
            }
        }

        /// <summary>
        /// The total amount obtained by subtracting the brokerage from the amount of the trade.
        /// </summary>

        public Int16 TotalTradeAmountLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// The total amount obtained by subtracting the brokerage from the amount of the trade.
        /// </summary>

        public int TotalTradeAmount
        {
            get
            {
                return BitConverter.ToInt32(totalTradeAmount, 0);
            }

            set
            {
                totalTradeAmount = BitConverter.GetBytes(value);
            }
        }

        public Int16 UpdateDateLength
        {
            get
            {
                return updateDateLength;
            }

            set
            {
                updateDateLength = value;
            }
        }

        public string UpdateDate
        {
            get
            {
                return Encoding.Default.GetString(updateDate).TrimEnd('\0');
            }

            set
            {
                updateDate = APIConstants.GetPreciseArrayForString(value, this.UpdateDateLength);
            }
        }

        /// <summary>
        /// This is the user which last updated the trade.
        /// </summary>

        public Int16 UpdateUserLength
        {
            get
            {
                return updateUserLength;
            }

            set
            {
                updateUserLength = value;
            }
        }

        public string UpdateUser
        {
            get
            {
                return Encoding.Default.GetString(updateUser).TrimEnd('\0');
            }

            set
            {
                updateUser = APIConstants.GetPreciseArrayForString(value, this.UpdateUserLength);
            }
        }

        /// <summary>
        /// This is the unique identifier to identify the care of level for the corporate account broker.
        /// </summary>

        public Int16 CALevelLength
        {
            get
            {
                return cALevelLength;
            }

            set
            {
                cALevelLength = value;
            }
        }

        public string CALevel
        {
            get
            {
                return Encoding.Default.GetString(cALevel).TrimEnd('\0');
            }

            set
            {
                cALevel = APIConstants.GetPreciseArrayForString(value, this.CALevelLength);
            }
        }

        #endregion

        /// <summary>
        /// The widths here fix every field offset. Any change has to match the server layout
        /// exactly, and it also changes dataLength.
        /// </summary>
        private void SetFieldLength()
        {
            ExchangeCodeLength = 2;
            InternalTradeIdLength = 15;
            TradeIdLength = 20;
            ChannelCodeLength = 10;
            ChannelUserLength = 20;
            OrderIdLength = 20;
            CustomerIdLength = 10;
            BuySellLength = 2;
            OrsExchMktCodeLength = 10;
            ScripTokenLength = 10;
            TradeDateTimeLength = 25;
            ExchAckDateTimeLength = 25;
            BrokerageLength = 10;
            UpdateDateLength = 25;
            UpdateUserLength = 25;
            CALevelLength = 15;
        }

        #region StructToByte

        /// <summary>
        /// The fields are written in wire order, each at its fixed width. Every string and numeric
        /// field must be set first, or BlockCopy throws on null. A value shorter than its width
        /// also throws, unless StringToBytes pads it.
        /// </summary>
        public override byte[] StructToByte()
        {
            int currentPos = 0;
            dataLength = (Int16)(DataLengthsLength + ExchangeCodeLength + InternalTradeIdLength + TradeIdLength + ChannelCodeLength + ChannelUserLength + OrderIdLength + CustomerIdLength + BuySellLength + OrsExchMktCodeLength + ScripTokenLength + TradeQtyLength + TradePriceLength + TradeAmountLength + TradeDateTimeLength + ExchAckDateTimeLength + BrokerageLength + TotalTradeAmountLength + UpdateDateLength + UpdateUserLength + CALevelLength + ReservedLength);
            ExchangeStruct = new byte[dataLength];

            // The total length is an Int16, which gives only two bytes. A DataLengthsLength above
            // two would make this copy run past the source.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, currentPos, DataLengthsLength);
            currentPos += DataLengthsLength;

            Buffer.BlockCopy(exchangeCode, 0, ExchangeStruct, currentPos, ExchangeCodeLength);
            currentPos += ExchangeCodeLength;

            Buffer.BlockCopy(internalTradeId, 0, ExchangeStruct, currentPos, InternalTradeIdLength);
            currentPos += InternalTradeIdLength;

            Buffer.BlockCopy(tradeId, 0, ExchangeStruct, currentPos, TradeIdLength);
            currentPos += TradeIdLength;

            Buffer.BlockCopy(channelCode, 0, ExchangeStruct, currentPos, ChannelCodeLength);
            currentPos += ChannelCodeLength;

            Buffer.BlockCopy(channelUser, 0, ExchangeStruct, currentPos, ChannelUserLength);
            currentPos += ChannelUserLength;

            Buffer.BlockCopy(orderId, 0, ExchangeStruct, currentPos, OrderIdLength);
            currentPos += OrderIdLength;

            Buffer.BlockCopy(customerId, 0, ExchangeStruct, currentPos, CustomerIdLength);
            currentPos += CustomerIdLength;

            Buffer.BlockCopy(buySell, 0, ExchangeStruct, currentPos, BuySellLength);
            currentPos += BuySellLength;

            Buffer.BlockCopy(orsExchMktCode, 0, ExchangeStruct, currentPos, OrsExchMktCodeLength);
            currentPos += OrsExchMktCodeLength;

            Buffer.BlockCopy(scripToken, 0, ExchangeStruct, currentPos, ScripTokenLength);
            currentPos += ScripTokenLength;

            Buffer.BlockCopy(tradeQty, 0, ExchangeStruct, currentPos, TradeQtyLength);
            currentPos += TradeQtyLength;

            Buffer.BlockCopy(tradePrice, 0, ExchangeStruct, currentPos, TradePriceLength);
            currentPos += TradePriceLength;

            Buffer.BlockCopy(tradeAmount, 0, ExchangeStruct, currentPos, TradeAmountLength);
            currentPos += TradeAmountLength;

            Buffer.BlockCopy(tradeDateTime, 0, ExchangeStruct, currentPos, TradeDateTimeLength);
            currentPos += TradeDateTimeLength;

            Buffer.BlockCopy(exchAckDateTime, 0, ExchangeStruct, currentPos, ExchAckDateTimeLength);
            currentPos += ExchAckDateTimeLength;

            Buffer.BlockCopy(brokerage, 0, ExchangeStruct, currentPos, BrokerageLength);
            currentPos += BrokerageLength;

            Buffer.BlockCopy(totalTradeAmount, 0, ExchangeStruct, currentPos, TotalTradeAmountLength);
            currentPos += TotalTradeAmountLength;

            Buffer.BlockCopy(updateDate, 0, ExchangeStruct, currentPos, UpdateDateLength);
            currentPos += UpdateDateLength;

            Buffer.BlockCopy(updateUser, 0, ExchangeStruct, currentPos, UpdateUserLength);
            currentPos += UpdateUserLength;

            Buffer.BlockCopy(cALevel, 0, ExchangeStruct, currentPos, CALevelLength);
            currentPos += CALevelLength;

            // Reserved bytes that were never set stay zero.
            if (reserved != null)
                Buffer.BlockCopy(reserved, 0, ExchangeStruct, currentPos, ReservedLength);

            currentPos += ReservedLength;

            return ExchangeStruct;
        }

        #endregion

        /// <summary>
        /// Converts the byte array passed to the structure
        /// </summary>

        #region ByteToStruct

        public override void ByteToStruct(byte[] ByteStructure)
        {
            int currentPos = 0;
            // The prefix is read as Int32 here but written as Int16 in StructToByte. Reading the
            // full four bytes only round-trips when the next two bytes are zero.
            dataLength = BitConverter.ToInt32(ByteStructure, currentPos);
            currentPos += DataLengthsLength;

            // Fields are sliced at the fixed widths, in the same order StructToByte writes them. A
            // buffer shorter than the full layout fails partway through, and here there is no
            // catch.
            exchangeCode = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ExchangeCodeLength);
            currentPos += ExchangeCodeLength;

            internalTradeId = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, InternalTradeIdLength);
            currentPos += InternalTradeIdLength;

            tradeId = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TradeIdLength);
            currentPos += TradeIdLength;

            channelCode = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ChannelCodeLength);
            currentPos += ChannelCodeLength;

            channelUser = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ChannelUserLength);
            currentPos += ChannelUserLength;

            orderId = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, OrderIdLength);
            currentPos += OrderIdLength;

            customerId = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, CustomerIdLength);
            currentPos += CustomerIdLength;

            buySell = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, BuySellLength);
            currentPos += BuySellLength;

            orsExchMktCode = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, OrsExchMktCodeLength);
            currentPos += OrsExchMktCodeLength;

            scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ScripTokenLength);
            currentPos += ScripTokenLength;

            tradeQty = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TradeQtyLength);
            currentPos += TradeQtyLength;

            tradePrice = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TradePriceLength);
            currentPos += TradePriceLength;

            tradeAmount = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TradeAmountLength);
            currentPos += TradeAmountLength;

            tradeDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TradeDateTimeLength);
            currentPos += TradeDateTimeLength;

            exchAckDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ExchAckDateTimeLength);
            currentPos += ExchAckDateTimeLength;

            brokerage = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, BrokerageLength);
            currentPos += BrokerageLength;

            totalTradeAmount = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, TotalTradeAmountLength);
            currentPos += TotalTradeAmountLength;

            updateDate = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, UpdateDateLength);
            currentPos += UpdateDateLength;

            updateUser = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, UpdateUserLength);
            currentPos += UpdateUserLength;

            cALevel = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, CALevelLength);
            currentPos += CALevelLength;

            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ReservedLength);
            currentPos += ReservedLength;
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns the contents of the Structure
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // This logs the width of the prefix, not the message size. DataLength holds the
            // message size.
            builder.Append("Length                  : ").Append(DataLengthsLength.ToString()).AppendLine();
            builder.Append("ExchangeCode            : ").Append(ExchangeCode).AppendLine();
            builder.Append("InternalTradeId         : ").Append(InternalTradeId).AppendLine();
            builder.Append("TradeId                 : ").Append(TradeId).AppendLine();
            builder.Append("ChannelCode             : ").Append(ChannelCode).AppendLine();
            builder.Append("ChannelUser             : ").Append(ChannelUser).AppendLine();
            builder.Append("OrderId                 : ").Append(OrderId).AppendLine();
            builder.Append("CustomerId              : ").Append(CustomerId).AppendLine();
            builder.Append("BuySell                 : ").Append(BuySell).AppendLine();
            builder.Append("OrsExchMktCode          : ").Append(OrsExchMktCode).AppendLine();
            builder.Append("ScripToken              : ").Append(ScripToken).AppendLine();
            builder.Append("TradeQty                : ").Append(TradeQty.ToString()).AppendLine();
            builder.Append("TradePrice              : ").Append(TradePrice.ToString()).AppendLine();
            builder.Append("TradeAmount             : ").Append(TradeAmount.ToString()).AppendLine();
            builder.Append("TradeDateTime           : ").Append(TradeDateTime).AppendLine();
            builder.Append("ExchAckDateTime         : ").Append(ExchAckDateTime).AppendLine();
            builder.Append("Brokerage               : ").Append(Brokerage).AppendLine();
            builder.Append("TotalTradeAmount        : ").Append(TotalTradeAmount.ToString()).AppendLine();
            builder.Append("UpdateDate              : ").Append(UpdateDate).AppendLine();
            builder.Append("UpdateUser              : ").Append(UpdateUser).AppendLine();
            builder.Append("CALevel                 : ").Append(CALevel).AppendLine();

            builder.Append("--------------------------------------------------------------------------------------------------------------------------------------------").AppendLine().AppendLine();

            return builder.ToString();
        }

        #endregion

        #region GetStructInfo

        public override string GetStructInfo()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("Struct Length           : ").Append(DataLengthsLength.ToString()).AppendLine();
            builder.Append("Struct DataLength       : ").Append(DataLength.ToString()).AppendLine();

            builder.Append("Reserved                : ").AppendLine();
            // This is fixed placeholder text and does not reflect the bytes actually held in
            // reserved.
            builder.Append("; Sample Reserved").AppendLine();
            builder.Append("").AppendLine();

            return builder.ToString();
        }

        #endregion
    }
}
#endregion
