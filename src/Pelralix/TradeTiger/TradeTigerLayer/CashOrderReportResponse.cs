/*
 * Converts an order report between a flat byte array and typed properties. Text values are kept as
 * ASCII byte arrays whose widths come from structIntialize, and numbers as four-byte ints in the
 * machine's byte order. StructToByte writes a leading length field, then every field in one fixed
 * order, then the reserved block. ByteToStruct walks the same order and widths to fill the fields
 * back in. Widths must be in place before any text is set or any bytes are read, which is why both
 * constructors call structIntialize first. ToString and GetStructInfo turn the current state into
 * pipe-separated text.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// dataLength, ExchangeStruct, reserved, DataLengthsLength and ReservedLength are not declared
    /// here; they are inherited through BaseStructure. This class reads and writes them as part of
    /// the layout.
    /// </summary>
    public class CashOrderReportResponse : BaseStructure
    {
        /****************************************** Struct Attributes*******************************************/
        private short exchangeCodeLength;
        /// <summary>
        /// Each text field is a pair: a short that holds its width in bytes, and a byte array that
        /// holds its raw bytes. The array stays null until a setter or ByteToStruct assigns it.
        /// </summary>
        private byte[] exchange;
        private short orderStatusLength;
        private byte[] orderStatus;
        private short orderIDLength;
        private byte[] orderID;
        private short exchangeOrderIDLength;
        private byte[] exchangeOrderID;
        private short exchangeAckDateTimeLength;
        private byte[] exchangeAckDateTime;
        private short customerIDLength;
        private byte[] customerID;
        private short s2KIDLength;
        private byte[] s2KID;
        private short scripTokenLength;
        private byte[] scripToken;
        private short buySellLength;
        private byte[] buySell;
        /// <summary>
        /// The number fields have no width field of their own. Their width is fixed at four through
        /// the get-only ...Length properties, which matches the size of a BitConverter int.
        /// </summary>
        private byte[] orderQty;
        private byte[] disclosedQty;
        private byte[] executedQty;
        private byte[] orderPrice;
        private byte[] executedPrice;
        private byte[] triggerPrice;
        private short requestStatusLength;
        private byte[] requestStatus;
        private short dateTimeLength;
        private byte[] dateTime;
        private short afterHourLength;
        private byte[] afterHour;
        private short rmsCodeLength;
        private byte[] rmsCode;
        private short goodTillLength;
        private byte[] goodTill;
        private short goodTillDateLength;
        private byte[] goodTillDate;
        private short channelCodeLength;
        private byte[] channelCode;
        private short channelUserLength;
        private byte[] channelUser;
        private byte[] orderTrailingPrice;
        private byte[] orderTargetPrice;
        private byte[] upperPrice;
        private byte[] lowerPrice;
        private byte[] bracketSLPrice;
        private short orderTypeLength;
        private byte[] orderType;
        private short trailingStatusLength;
        private byte[] trailingStatus;
        private short coverOrderIDLength;
        private byte[] coverOrderID;
        private short upperLowerFlagLength;
        private byte[] upperLowerFlag;
        /****************************************** Property Attributes*******************************************/
        public short ExchangeCodeLength
        {
            get { return exchangeCodeLength; }
            set { exchangeCodeLength = value; }
        }
        public string Exchange
        {
            // The raw bytes are decoded as ASCII, and only trailing zero bytes are removed. For
            // example, the two bytes 'N' and 0 read back as "N". Leading or inner zero bytes and
            // spaces stay in the result. The array must have been filled by the setter or by
            // ByteToStruct before this getter is read.
            get { return Encoding.ASCII.GetString(exchange).TrimEnd('\0'); }
            // The width passed to the helper is the value of ExchangeCodeLength at the moment of
            // the call. A width must therefore be set before its text. If the width is changed
            // after the text is set, the array keeps its old size while StructToByte copies the
            // new width.
            set { exchange = APIConstants.GetPreciseArrayForString(value, ExchangeCodeLength); }
        }
       /// <summary>
       /// This and the other settable width properties only store the value. Nothing is recomputed
       /// when one changes; the new total takes effect at the next StructToByte call.
       /// </summary>
       public short OrderStatusLength
        {
            get { return orderStatusLength; }
            set { orderStatusLength = value; }
        }
        public string OrderStatus
        {
            get { return Encoding.ASCII.GetString(orderStatus).TrimEnd('\0'); }
            set { orderStatus = APIConstants.GetPreciseArrayForString(value, OrderStatusLength); }
        }
       public short OrderIDLength
        {
            get { return orderIDLength; }
            set { orderIDLength = value; }
        }
        public string OrderID
        {
            get { return Encoding.ASCII.GetString(orderID).TrimEnd('\0'); }
            set { orderID = APIConstants.GetPreciseArrayForString(value, OrderIDLength); }
        }
      public short ExchangeOrderIDLength
        {
            get { return exchangeOrderIDLength; }
            set { exchangeOrderIDLength = value; }
        }
        public string ExchangeOrderID
        {
            get { return Encoding.ASCII.GetString(exchangeOrderID).TrimEnd('\0'); }
            set { exchangeOrderID = APIConstants.GetPreciseArrayForString(value, ExchangeOrderIDLength); }
        }
       public short ExchangeAckDateTimeLength
        {
            get { return exchangeAckDateTimeLength; }
            set { exchangeAckDateTimeLength = value; }
        }
        public string ExchangeAckDateTime
        {
            get { return Encoding.ASCII.GetString(exchangeAckDateTime).TrimEnd('\0'); }
            set { exchangeAckDateTime = APIConstants.GetPreciseArrayForString(value, ExchangeAckDateTimeLength); }
        }
       public short CustomerIDLength
        {
            get { return customerIDLength; }
            set { customerIDLength = value; }
        }
        public string CustomerID
        {
            get { return Encoding.ASCII.GetString(customerID).TrimEnd('\0'); }
            set { customerID = APIConstants.GetPreciseArrayForString(value, CustomerIDLength); }
        }
        /// <summary>
        /// S2KID follows the same width-then-text pattern as the other text fields and is 10 bytes
        /// wide by default.
        /// </summary>
        public short S2KIDLength
        {
            get { return s2KIDLength; }
            set { s2KIDLength = value; }
        }
        public string S2KID
        {
            get { return Encoding.ASCII.GetString(s2KID).TrimEnd('\0'); }
            set { s2KID = APIConstants.GetPreciseArrayForString(value, S2KIDLength); }
        }
        public short ScripTokenLength
        {
            get { return scripTokenLength; }
            set { scripTokenLength = value; }
        }
        public string ScripToken
        {
            get { return Encoding.ASCII.GetString(scripToken).TrimEnd('\0'); }
            set { scripToken = APIConstants.GetPreciseArrayForString(value, ScripTokenLength); }
        }
        public short BuySellLength
        {
            get { return buySellLength; }
            set { buySellLength = value; }
        }
        public string BuySell
        {
            get { return Encoding.ASCII.GetString(buySell).TrimEnd('\0'); }
            set { buySell = APIConstants.GetPreciseArrayForString(value, BuySellLength); }
        }
        /// <summary>
        /// The value is fixed, not settable. The constructor and StructToByte add it into the
        /// total, and StructToByte and ByteToStruct both move the offset by it.
        /// </summary>
        public short OrderQtyLength
        {
            get { return 4; }
        }
        public int OrderQty
        {
            // Four bytes are read from index 0 in the machine's byte order. The array must be set
            // first; a null array makes BitConverter throw.
            get { return BitConverter.ToInt32(orderQty, 0); }
            // GetBytes always returns four bytes for an int, which matches OrderQtyLength. On a
            // little-endian machine, 100 becomes 64 00 00 00.
            set { orderQty = BitConverter.GetBytes(value); }
        }
        public short DisclosedQtyLength
        {
            get { return 4; }
        }
        public int DisclosedQty
        {
            get { return BitConverter.ToInt32(disclosedQty, 0); }
            set { disclosedQty = BitConverter.GetBytes(value); }
        }
       public short ExecutedQtyLength
        {
            get { return 4; }
        }
        public int ExecutedQty
        {
            get { return BitConverter.ToInt32(executedQty, 0); }
            set { executedQty = BitConverter.GetBytes(value); }
        }
      public short OrderPriceLength
        {
            get { return 4; }
        }
        /// <summary>
        /// Prices are stored as plain ints. No scaling or decimal places are applied anywhere in
        /// this class.
        /// </summary>
        public int OrderPrice
        {
            get { return BitConverter.ToInt32(orderPrice, 0); }
            set { orderPrice = BitConverter.GetBytes(value); }
        }
        public short ExecutedPriceLength
        {
            get { return 4; }
        }
        public int ExecutedPrice
        {
            get { return BitConverter.ToInt32(executedPrice, 0); }
            set { executedPrice = BitConverter.GetBytes(value); }
        }
       public short TriggerPriceLength
        {
            get { return 4; }
        }
        public int TriggerPrice
        {
            get { return BitConverter.ToInt32(triggerPrice, 0); }
            set { triggerPrice = BitConverter.GetBytes(value); }
        }
       public short RequestStatusLength
        {
            get { return requestStatusLength; }
            set { requestStatusLength = value; }
        }
        public string RequestStatus
        {
            get { return Encoding.ASCII.GetString(requestStatus).TrimEnd('\0'); }
            set { requestStatus = APIConstants.GetPreciseArrayForString(value, RequestStatusLength); }
        }
        public short DateTimeLength
        {
            get { return dateTimeLength; }
            set { dateTimeLength = value; }
        }
        /// <summary>
        /// Inside this class, the simple name DateTime refers to this string property. The System
        /// type would have to be written with its full name here. The value is raw text and is not
        /// parsed.
        /// </summary>
        public string DateTime
        {
            get { return Encoding.ASCII.GetString(dateTime).TrimEnd('\0'); }
            set { dateTime = APIConstants.GetPreciseArrayForString(value, DateTimeLength); }
        }
       public short AfterHourLength
        {
            get { return afterHourLength; }
            set { afterHourLength = value; }
        }
        public string AfterHour
        {
            // AfterHour is a single byte wide by default. A zero byte therefore reads back as an
            // empty string after the trim.
            get { return Encoding.ASCII.GetString(afterHour).TrimEnd('\0'); }
            set { afterHour = APIConstants.GetPreciseArrayForString(value, AfterHourLength); }
        }
        public short RMSCodeLength
        {
            get { return rmsCodeLength; }
            set { rmsCodeLength = value; }
        }
        public string RMSCode
        {
            get { return Encoding.ASCII.GetString(rmsCode).TrimEnd('\0'); }
            set { rmsCode = APIConstants.GetPreciseArrayForString(value, RMSCodeLength); }
        }
       public short GoodTillLength
        {
            get { return goodTillLength; }
            set { goodTillLength = value; }
        }
        public string GoodTill
        {
            get { return Encoding.ASCII.GetString(goodTill).TrimEnd('\0'); }
            set { goodTill = APIConstants.GetPreciseArrayForString(value, GoodTillLength); }
        }
      public short GoodTillDateLength
        {
            get { return goodTillDateLength; }
            set { goodTillDateLength = value; }
        }
        public string GoodTillDate
        {
            get { return Encoding.ASCII.GetString(goodTillDate).TrimEnd('\0'); }
            set { goodTillDate = APIConstants.GetPreciseArrayForString(value, GoodTillDateLength); }
        }
        public short ChannelCodeLength
        {
            get { return channelCodeLength; }
            set { channelCodeLength = value; }
        }
        public string ChannelCode
        {
            get { return Encoding.ASCII.GetString(channelCode).TrimEnd('\0'); }
            set { channelCode = APIConstants.GetPreciseArrayForString(value, ChannelCodeLength); }
        }
       public short ChannelUserLength
        {
            get { return channelUserLength; }
            set { channelUserLength = value; }
        }
        public string ChannelUser
        {
            get { return Encoding.ASCII.GetString(channelUser).TrimEnd('\0'); }
            set { channelUser = APIConstants.GetPreciseArrayForString(value, ChannelUserLength); }
        }
        /// <summary>
        /// The trailing, target, upper, lower and bracket prices form a block of five four-byte
        /// ints. StructToByte and ByteToStruct place this block straight after ChannelUser.
        /// </summary>
        public short OrderTrailingPriceLength
        {
            get { return 4; }
        }
        public int OrderTrailingPrice
        {
            get { return BitConverter.ToInt32(orderTrailingPrice, 0); }
            set { orderTrailingPrice = BitConverter.GetBytes(value); }
        }
        public short OrderTargetPriceLength
        {
            get { return 4; }
        }
        public int OrderTargetPrice
        {
            get { return BitConverter.ToInt32(orderTargetPrice, 0); }
            set { orderTargetPrice = BitConverter.GetBytes(value); }
        }
        public short UpperPriceLength
        {
            get { return 4; }
        }
        public int UpperPrice
        {
            get { return BitConverter.ToInt32(upperPrice, 0); }
            set { upperPrice = BitConverter.GetBytes(value); }
        }
        public short LowerPriceLength
        {
            get { return 4; }
        }
        public int LowerPrice
        {
            get { return BitConverter.ToInt32(lowerPrice, 0); }
            set { lowerPrice = BitConverter.GetBytes(value); }
        }
        public short BracketSLPriceLength
        {
            get { return 4; }
        }
        public int BracketSLPrice
        {
            get { return BitConverter.ToInt32(bracketSLPrice, 0); }
            set { bracketSLPrice = BitConverter.GetBytes(value); }
        }
        public short Order_TypeLength
        {
            get { return orderTypeLength; }
            set { orderTypeLength = value; }
        }
        public string Order_Type
        {
            get { return Encoding.ASCII.GetString(orderType).TrimEnd('\0'); }
            // The text is sized with Order_TypeLength, the value set to 25 in structIntialize.
            set { orderType = APIConstants.GetPreciseArrayForString(value, Order_TypeLength); }
        }
        public short TrailingStatusLength
        {
            get { return trailingStatusLength; }
            set { trailingStatusLength = value; }
        }
        public string TrailingStatus
        {
            get { return Encoding.ASCII.GetString(trailingStatus).TrimEnd('\0'); }
            set { trailingStatus = APIConstants.GetPreciseArrayForString(value, TrailingStatusLength); }
        }
        public short CoverOrderIDLength
        {
            get { return coverOrderIDLength; }
            set { coverOrderIDLength = value; }
        }
        public string CoverOrderID
        {
            get { return Encoding.ASCII.GetString(coverOrderID).TrimEnd('\0'); }
            set { coverOrderID = APIConstants.GetPreciseArrayForString(value, CoverOrderIDLength); }
        }
        public short UpperLowerFlagLength
        {
            get { return upperLowerFlagLength; }
            set { upperLowerFlagLength = value; }
        }
        public string UpperLowerFlag
        {
            get { return Encoding.ASCII.GetString(upperLowerFlag).TrimEnd('\0'); }
            // UpperLowerFlag is one byte wide. It is the last fixed field before the reserved
            // block.
            set { upperLowerFlag = APIConstants.GetPreciseArrayForString(value, UpperLowerFlagLength); }
        }
        /// <summary>
        /// Struct Constructors 
        /// </summary>
        /// 

        private void structIntialize()
        {
            // These widths fix each text field's byte count, and through it the offset of every
            // later field in both StructToByte and ByteToStruct. Changing one value shifts
            // everything after it. A byte array built or parsed with the old widths then no longer
            // lines up.
            ExchangeCodeLength = 2;
            OrderStatusLength = 20;
            OrderIDLength = 20;
            ExchangeOrderIDLength = 20;
            ExchangeAckDateTimeLength = 25;
            CustomerIDLength = 10;
            S2KIDLength = 10;
            ScripTokenLength = 10;
            BuySellLength = 2;
            RequestStatusLength = 15;
            DateTimeLength = 25;
            // AfterHour and UpperLowerFlag are the only one-byte fields. The other text widths
            // range from 2 to 25.
            AfterHourLength = 1;
            RMSCodeLength = 15;
            GoodTillLength = 5;
            GoodTillDateLength = 25;
            ChannelCodeLength = 10;
            ChannelUserLength = 20;
            Order_TypeLength = 25;
            TrailingStatusLength = 25;
            CoverOrderIDLength = 25;
            UpperLowerFlagLength = 1;
        }

        /// <summary>
        /// This constructor is for building a record to send. Only the total is computed here, and
        /// every field array stays null. Each property therefore has to be set before StructToByte,
        /// because Buffer.BlockCopy rejects a null source; only reserved is checked for null.
        /// </summary>
        public CashOrderReportResponse()
        {
            // This call must come before the sum. The short width fields default to zero, so
            // without it the text widths would add nothing and the total would be only 44 +
            // DataLengthsLength + ReservedLength.
            structIntialize();
            //Computing Struct Size//
            dataLength = DataLengthsLength 
                                     + ExchangeCodeLength 
                                     + OrderStatusLength 
                                     + OrderIDLength 
                                     + ExchangeOrderIDLength 
                                     + ExchangeAckDateTimeLength 
                                     + CustomerIDLength 
                                     + S2KIDLength 
                                     + ScripTokenLength 
                                     + BuySellLength 
                                     + OrderQtyLength 
                                     + DisclosedQtyLength 
                                     + ExecutedQtyLength 
                                     + OrderPriceLength 
                                     + ExecutedPriceLength 
                                     + TriggerPriceLength 
                                     + RequestStatusLength 
                                     + DateTimeLength 
                                     + AfterHourLength 
                                     + RMSCodeLength 
                                     + GoodTillLength 
                                     + GoodTillDateLength 
                                     + ChannelCodeLength 
                                     + ChannelUserLength 
                                     + OrderTrailingPriceLength 
                                     + OrderTargetPriceLength 
                                     + UpperPriceLength 
                                     + LowerPriceLength 
                                     + BracketSLPriceLength 
                                     + Order_TypeLength 
                                     + TrailingStatusLength 
                                     + CoverOrderIDLength 
                                     + UpperLowerFlagLength + ReservedLength;
        }

        /// <summary>
        /// This constructor is for a received record. Here dataLength ends up as whatever the first
        /// field of the data holds, not the computed sum.
        /// </summary>
        public CashOrderReportResponse(byte[] data)
        {
            // The widths are needed before parsing, since ByteToStruct slices the input by these
            // same values.
            structIntialize();
            // Every field array is assigned from the input here, so all property getters can be
            // used afterwards.
            ByteToStruct(data);
        }

        /// <summary>
        /// Function to convert STRUCT Data to Byte Array.
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            // The offset is a running position. Each copy below starts at it and then advances it
            // by that field's width.
            int structOffSet = 0;

            // The total is recomputed here rather than taken from the constructor's value.
            // ByteToStruct overwrites dataLength with the received value, and a width may have
            // changed since construction. With the widths in structIntialize, the text fields add
            // 311 bytes and the eleven 4-byte numbers add 44, so the total is 355 +
            // DataLengthsLength + ReservedLength.
            dataLength =  DataLengthsLength 
                                     + ExchangeCodeLength 
                                     + OrderStatusLength 
                                     + OrderIDLength 
                                     + ExchangeOrderIDLength 
                                     + ExchangeAckDateTimeLength 
                                     + CustomerIDLength 
                                     + S2KIDLength 
                                     + ScripTokenLength 
                                     + BuySellLength 
                                     + OrderQtyLength 
                                     + DisclosedQtyLength 
                                     + ExecutedQtyLength 
                                     + OrderPriceLength 
                                     + ExecutedPriceLength 
                                     + TriggerPriceLength 
                                     + RequestStatusLength 
                                     + DateTimeLength 
                                     + AfterHourLength 
                                     + RMSCodeLength 
                                     + GoodTillLength 
                                     + GoodTillDateLength 
                                     + ChannelCodeLength 
                                     + ChannelUserLength 
                                     + OrderTrailingPriceLength 
                                     + OrderTargetPriceLength 
                                     + UpperPriceLength 
                                     + LowerPriceLength 
                                     + BracketSLPriceLength 
                                     + Order_TypeLength 
                                     + TrailingStatusLength 
                                     + CoverOrderIDLength 
                                     + UpperLowerFlagLength + ReservedLength;



            // A new zero-filled buffer is made on each call and also kept in ExchangeStruct. Any
            // bytes not written below, such as the reserved block when reserved is null, stay
            // zero.
            ExchangeStruct = new byte[dataLength];

            // The leading field is filled from dataLength, the total buffer size. The field is
            // DataLengthsLength bytes wide, so only the first bytes of the int are kept, in the
            // machine's byte order.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength),0,ExchangeStruct,structOffSet,DataLengthsLength);
            structOffSet += DataLengthsLength;
            // Exactly ExchangeCodeLength bytes are copied from index 0. The source array must be
            // at least that long, or Buffer.BlockCopy throws ArgumentException.
            Buffer.BlockCopy(exchange,0,ExchangeStruct,structOffSet,ExchangeCodeLength);
            structOffSet += ExchangeCodeLength;
            Buffer.BlockCopy(orderStatus,0,ExchangeStruct,structOffSet,OrderStatusLength);
            structOffSet += OrderStatusLength;
            Buffer.BlockCopy(orderID,0,ExchangeStruct,structOffSet,OrderIDLength);
            structOffSet += OrderIDLength;
            Buffer.BlockCopy(exchangeOrderID,0,ExchangeStruct,structOffSet,ExchangeOrderIDLength);
            structOffSet += ExchangeOrderIDLength;
            Buffer.BlockCopy(exchangeAckDateTime,0,ExchangeStruct,structOffSet,ExchangeAckDateTimeLength);
            structOffSet += ExchangeAckDateTimeLength;
            Buffer.BlockCopy(customerID,0,ExchangeStruct,structOffSet,CustomerIDLength);
            structOffSet += CustomerIDLength;
            Buffer.BlockCopy(s2KID,0,ExchangeStruct,structOffSet,S2KIDLength);
            structOffSet += S2KIDLength;
            Buffer.BlockCopy(scripToken,0,ExchangeStruct,structOffSet,ScripTokenLength);
            structOffSet += ScripTokenLength;
            Buffer.BlockCopy(buySell,0,ExchangeStruct,structOffSet,BuySellLength);
            structOffSet += BuySellLength;
            // The number fields start at DataLengthsLength + 119: nine text fields of 2, 20, 20,
            // 20, 25, 10, 10, 10 and 2 bytes come before them.
            Buffer.BlockCopy(orderQty,0,ExchangeStruct,structOffSet,OrderQtyLength);
            structOffSet += OrderQtyLength;
            Buffer.BlockCopy(disclosedQty,0,ExchangeStruct,structOffSet,DisclosedQtyLength);
            structOffSet += DisclosedQtyLength;
            Buffer.BlockCopy(executedQty,0,ExchangeStruct,structOffSet,ExecutedQtyLength);
            structOffSet += ExecutedQtyLength;
            Buffer.BlockCopy(orderPrice,0,ExchangeStruct,structOffSet,OrderPriceLength);
            structOffSet += OrderPriceLength;
            Buffer.BlockCopy(executedPrice,0,ExchangeStruct,structOffSet,ExecutedPriceLength);
            structOffSet += ExecutedPriceLength;
            Buffer.BlockCopy(triggerPrice,0,ExchangeStruct,structOffSet,TriggerPriceLength);
            structOffSet += TriggerPriceLength;
            // After the six numbers, the offset is DataLengthsLength + 143 (that is, 119 + 6 × 4).
            Buffer.BlockCopy(requestStatus,0,ExchangeStruct,structOffSet,RequestStatusLength);
            structOffSet += RequestStatusLength;
            Buffer.BlockCopy(dateTime,0,ExchangeStruct,structOffSet,DateTimeLength);
            structOffSet += DateTimeLength;
            Buffer.BlockCopy(afterHour,0,ExchangeStruct,structOffSet,AfterHourLength);
            structOffSet += AfterHourLength;
            Buffer.BlockCopy(rmsCode,0,ExchangeStruct,structOffSet,RMSCodeLength);
            structOffSet += RMSCodeLength;
            Buffer.BlockCopy(goodTill,0,ExchangeStruct,structOffSet,GoodTillLength);
            structOffSet += GoodTillLength;
            Buffer.BlockCopy(goodTillDate,0,ExchangeStruct,structOffSet,GoodTillDateLength);
            structOffSet += GoodTillDateLength;
            Buffer.BlockCopy(channelCode,0,ExchangeStruct,structOffSet,ChannelCodeLength);
            structOffSet += ChannelCodeLength;
            Buffer.BlockCopy(channelUser,0,ExchangeStruct,structOffSet,ChannelUserLength);
            structOffSet += ChannelUserLength;
            // After ChannelUser, the offset has reached DataLengthsLength + 259. The five prices
            // then take it to 279, where Order_Type begins.
            Buffer.BlockCopy(orderTrailingPrice,0,ExchangeStruct,structOffSet,OrderTrailingPriceLength);
            structOffSet += OrderTrailingPriceLength;
            Buffer.BlockCopy(orderTargetPrice,0,ExchangeStruct,structOffSet,OrderTargetPriceLength);
            structOffSet += OrderTargetPriceLength;
            Buffer.BlockCopy(upperPrice,0,ExchangeStruct,structOffSet,UpperPriceLength);
            structOffSet += UpperPriceLength;
            Buffer.BlockCopy(lowerPrice,0,ExchangeStruct,structOffSet,LowerPriceLength);
            structOffSet += LowerPriceLength;
            Buffer.BlockCopy(bracketSLPrice,0,ExchangeStruct,structOffSet,BracketSLPriceLength);
            structOffSet += BracketSLPriceLength;
            // Order_Type, TrailingStatus and CoverOrderID are each 25 bytes wide. They run from
            // DataLengthsLength + 279 to DataLengthsLength + 354.
            Buffer.BlockCopy(orderType,0,ExchangeStruct,structOffSet,Order_TypeLength);
            structOffSet += Order_TypeLength;
            Buffer.BlockCopy(trailingStatus,0,ExchangeStruct,structOffSet,TrailingStatusLength);
            structOffSet += TrailingStatusLength;
            Buffer.BlockCopy(coverOrderID,0,ExchangeStruct,structOffSet,CoverOrderIDLength);
            structOffSet += CoverOrderIDLength;
            Buffer.BlockCopy(upperLowerFlag,0,ExchangeStruct,structOffSet,UpperLowerFlagLength);
            structOffSet += UpperLowerFlagLength;
            // Without a reserved array, the block is left as the zeros from the new buffer. The
            // offset still moves past it on the next step.
            if(reserved != null)
            {
                Buffer.BlockCopy(reserved,0,ExchangeStruct,structOffSet,ReservedLength);
            }
            // The final offset equals dataLength when the widths have not changed since the sum
            // above. Nothing here checks that.
            structOffSet += ReservedLength;
            // The returned array is the same object held in ExchangeStruct, so changing one
            // changes the other.
            return ExchangeStruct;

        }

        /// <summary>
        /// Function to convert Byte Array to STRUCT
        /// </summary>
        /// <param name="ByteStructure"></param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            // Each read starts where the previous one ended. The input must follow the same order
            // and widths that StructToByte uses, and it must hold at least four bytes for the
            // first int.
            int structOffSet = 0;

            // The first field holds the value that StructToByte writes from dataLength. The offset
            // moves by DataLengthsLength, not by four, so reading and writing stay in step only
            // while both use the same width.
            dataLength = BitConverter.ToInt32(ByteStructure,structOffSet);
            structOffSet += DataLengthsLength;
            // Each field array is replaced by the slice taken from the input. Any values set
            // earlier through the properties are discarded.
            exchange  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ExchangeCodeLength);
            structOffSet += ExchangeCodeLength;
            orderStatus  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderStatusLength);
            structOffSet += OrderStatusLength;
            orderID  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderIDLength);
            structOffSet += OrderIDLength;
            exchangeOrderID  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ExchangeOrderIDLength);
            structOffSet += ExchangeOrderIDLength;
            exchangeAckDateTime  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ExchangeAckDateTimeLength);
            structOffSet += ExchangeAckDateTimeLength;
            customerID  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,CustomerIDLength);
            structOffSet += CustomerIDLength;
            s2KID  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,S2KIDLength);
            structOffSet += S2KIDLength;
            scripToken  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ScripTokenLength);
            structOffSet += ScripTokenLength;
            // The offset at this point is DataLengthsLength + 117. The two-byte side field comes
            // last before the numbers.
            buySell  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,BuySellLength);
            structOffSet += BuySellLength;
            // The numbers are kept as raw four-byte slices. They are converted to int only when
            // their property is read.
            orderQty  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderQtyLength);
            structOffSet += OrderQtyLength;
            disclosedQty  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,DisclosedQtyLength);
            structOffSet += DisclosedQtyLength;
            executedQty  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ExecutedQtyLength);
            structOffSet += ExecutedQtyLength;
            orderPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderPriceLength);
            structOffSet += OrderPriceLength;
            executedPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ExecutedPriceLength);
            structOffSet += ExecutedPriceLength;
            triggerPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,TriggerPriceLength);
            structOffSet += TriggerPriceLength;
            // RequestStatus is read from DataLengthsLength + 143, the same place StructToByte
            // writes it.
            requestStatus  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,RequestStatusLength);
            structOffSet += RequestStatusLength;
            dateTime  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,DateTimeLength);
            structOffSet += DateTimeLength;
            afterHour  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,AfterHourLength);
            structOffSet += AfterHourLength;
            rmsCode  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,RMSCodeLength);
            structOffSet += RMSCodeLength;
            goodTill  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,GoodTillLength);
            structOffSet += GoodTillLength;
            goodTillDate  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,GoodTillDateLength);
            structOffSet += GoodTillDateLength;
            channelCode  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ChannelCodeLength);
            structOffSet += ChannelCodeLength;
            channelUser  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ChannelUserLength);
            structOffSet += ChannelUserLength;
            // The five-price block is read from DataLengthsLength + 259 onward, in the same order
            // StructToByte writes it.
            orderTrailingPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderTrailingPriceLength);
            structOffSet += OrderTrailingPriceLength;
            orderTargetPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,OrderTargetPriceLength);
            structOffSet += OrderTargetPriceLength;
            upperPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,UpperPriceLength);
            structOffSet += UpperPriceLength;
            lowerPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,LowerPriceLength);
            structOffSet += LowerPriceLength;
            bracketSLPrice  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,BracketSLPriceLength);
            structOffSet += BracketSLPriceLength;
            orderType  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,Order_TypeLength);
            structOffSet += Order_TypeLength;
            trailingStatus  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,TrailingStatusLength);
            structOffSet += TrailingStatusLength;
            coverOrderID  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,CoverOrderIDLength);
            structOffSet += CoverOrderIDLength;
            // A one-byte flag closes the fixed part. The reserved block begins at
            // DataLengthsLength + 355.
            upperLowerFlag  = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,UpperLowerFlagLength);
            structOffSet += UpperLowerFlagLength;
            // The reserved slice is stored as well, so a later StructToByte writes it back
            // unchanged and ToString can show it.
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure,structOffSet,ReservedLength);
            structOffSet += ReservedLength;

         }

      /// <summary>
      /// Every value is read through its property. Each field array must therefore be set, or the
      /// decoding getters throw; reserved is the only one checked first.
      /// </summary>
      public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            // The base class text comes first, and the fields of this class are appended after it.
            strBuilder.Append(base.ToString());
            strBuilder.Append("MessageCode=" + dataLength);
            strBuilder.Append("|ExchangeCode=" + Exchange);
            strBuilder.Append("|OrderStatus=" + OrderStatus);
            strBuilder.Append("|OrderID=" + OrderID);
            strBuilder.Append("|ExchangeOrderID=" + ExchangeOrderID);
            strBuilder.Append("|ExchangeAckDateTime=" + ExchangeAckDateTime);
            strBuilder.Append("|CustomerID=" + CustomerID);
            strBuilder.Append("|S2KID=" + S2KID);
            strBuilder.Append("|ScripToken=" + ScripToken);
            strBuilder.Append("|BuySell=" + BuySell);
            // Numbers are shown as the decimal ints stored in the record, without any scaling.
            strBuilder.Append("|OrderQty=" + OrderQty);
            strBuilder.Append("|DisclosedQty=" + DisclosedQty);
            strBuilder.Append("|ExecutedQty=" + ExecutedQty);
            strBuilder.Append("|OrderPrice=" + OrderPrice);
            strBuilder.Append("|ExecutedPrice=" + ExecutedPrice);
            strBuilder.Append("|TriggerPrice=" + TriggerPrice);
            strBuilder.Append("|RequestStatus=" + RequestStatus);
            strBuilder.Append("|DateTime=" + DateTime);
            strBuilder.Append("|AfterHour=" + AfterHour);
            strBuilder.Append("|RMSCode=" + RMSCode);
            strBuilder.Append("|GoodTill=" + GoodTill);
            strBuilder.Append("|GoodTillDate=" + GoodTillDate);
            strBuilder.Append("|ChannelCode=" + ChannelCode);
            strBuilder.Append("|ChannelUser=" + ChannelUser);
            strBuilder.Append("|OrderTrailingPrice=" + OrderTrailingPrice);
            strBuilder.Append("|OrderTargetPrice=" + OrderTargetPrice);
            strBuilder.Append("|UpperPrice=" + UpperPrice);
            strBuilder.Append("|LowerPrice=" + LowerPrice);
            strBuilder.Append("|BracketSLPrice=" + BracketSLPrice);
            strBuilder.Append("|Order_Type=" + Order_Type);
            strBuilder.Append("|TrailingStatus=" + TrailingStatus);
            strBuilder.Append("|CoverOrderID=" + CoverOrderID);
            strBuilder.Append("|UpperLowerFlag=" + UpperLowerFlag);
            strBuilder.Append("|Reserved=");
            // When reserved is null, the label is still written with an empty value, so the output
            // keeps the same number of pipe-separated fields.
            if (reserved != null)
            {
                strBuilder.Append(Reserved);
            }
            strBuilder.Append("|");
            return strBuilder.ToString();
        }

      /// <summary>
      /// Only the leading length, TransCode and a reserved marker are listed. The individual fields
      /// of this record are not described here.
      /// </summary>
      public override string GetStructInfo()
        {
            StringBuilder strInfo = new StringBuilder();
            strInfo.Append("Length(int)=" + dataLength);
            strInfo.Append("|MessageCode(short)=" + TransCode);
            strInfo.Append("|");
            strInfo.Append("Reserved(byte[])");
            strInfo.Append("|");
            return strInfo.ToString();

        }
    }

}
