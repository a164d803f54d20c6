using System;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.OrdersReport;
using System.Data;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// One order-details record in a fixed-length binary layout. It is 774 bytes in all: a 4-byte
    /// length header, 36 fixed-width text fields (730 bytes including the 50 reserved bytes), and
    /// 10 four-byte integers (40 bytes). Each field sits at a fixed offset, so the order of the
    /// fields in StructToByte and ByteToStruct is the wire format. Both methods must walk the
    /// fields in the same sequence.
    /// </summary>
    public class DerivativeOrderDetailsReport : BaseStructure
    {
        /// <summary>
        /// Each text field is kept as a raw byte array plus a width in bytes. The width is set once
        /// in AssigningLengths. The serializers read the width to know how many bytes to copy and
        /// how far to advance the offset.
        /// </summary>
        private short exchangeCodeLength;
        private byte[] exchangeCode;
        
        private short orderStatusLength;
        private byte[] orderStatus;
        
        private short orderIDLength;
        private byte[] orderID;
        
        private short exchangeOrderIDLength;
        private byte[] exchangeOrderID;
        
        private short orderDateTimeLength;
        private byte[] orderDateTime;
        
        private short customerIDLength;
        private byte[] customerID;
        
        private short dpClientIdLength;
        private byte[] dpClientId;
        
        private short orsOrderIDLength;
        private byte[] orsOrderID;
        
        private short scripTokenLength;
        private byte[] scripToken;
        
        private short orderTypeLength;
        private byte[] orderType;
        
        private short buySellLength;
        private byte[] buySell;
        
        /// <summary>
        /// Integer fields have no stored width. Their length properties always return
        /// sizeof(Int32), which is 4, so they take exactly four bytes in the record.
        /// </summary>
        private byte[] orderQty;
        
        private byte[] orderExecutedQty;
        
        private byte[] orderDisclosedQty;
        
        private byte[] orderMIFQty;
        
        private byte[] orderPrice;
        
        private byte[] orderTriggerPrice;
        
        private short rmsCodeLength;
        private byte[] rmsCode;
        
        private short afterHourLength;
        private byte[] afterHour;
        
        private short branchTraderIDLength;
        private byte[] branchTraderID;
        
        private byte[] averagePrice;
        
        private short requestStatusLength;
        private byte[] requestStatus;
        
        private short goodTillLength;
        private byte[] goodTill;
        
        private short goodTillDateLength;
        private byte[] goodTillDate;
        
        private short dpIdLength;
        private byte[] dpId;
        
        private short orsExchangeMktCodeLength;
        private byte[] orsExchangeMktCode;
        
        private short channelCodeLength;
        private byte[] channelCode;
        
        private short channelUserLength;
        private byte[] channelUser;
        
        private short lastModDateTimeLength;
        private byte[] lastModDateTime;
        
        private byte[] openQty;
        
        private byte[] pvtOrderInd;
        
        private short clientAccountLength;
        private byte[] clientAccount;
        
        private short clientGroupLength;
        private byte[] clientGroup;
        
        private short ohEntryDateTimeLength;
        private byte[] ohEntryDateTime;
        
        private short webResponseTimeLength;
        private byte[] webResponseTime;
        
        private short fohExitDateTimeLength;
        private byte[] fohExitDateTime;
        
        private short exchangeAckDateTimeLength;
        private byte[] exchangeAckDateTime;
        
        private byte[] brokerage;
        
        private short participantCodeLength;
        private byte[] participantCode;
        
        private short updateDateLength;
        private byte[] updateDate;
        
        private short updateUserLength;
        private byte[] updateUser;
        
        private short cALevelLength;
        private byte[] cALevel;
        
        private short allOrNoneLength;
        private byte[] allOrNone;
        
        private short openOrCloseLength;
        private byte[] openOrClose;
        
        private short fnoOrderTypeLength;
        private byte[] fnoOrderType;
        
        private short fnoSquareOffLength;
        private byte[] fnoSquareOff;
        
        private short productCodeLength;
        private byte[] productCode;

        /// <summary>
        /// Use this constructor to build a record to send. Widths are assigned first because the
        /// DataLength sum below reads them. Every field still needs a value before StructToByte
        /// runs, because Buffer.BlockCopy throws on a null source array.
        /// </summary>
        public DerivativeOrderDetailsReport()
        {
            AssigningLengths();
            // With the widths from AssigningLengths this totals 774: 4 (header) + 730 (text and
            // reserved) + 40 (ten integers). The term "+ +FnoSquareOffLength" is a unary plus, so
            // it adds the width once.
            DataLength = sizeof(Int32) + ExchangeCodeLength + OrderStatusLength + OrderIDLength + ExchangeOrderIDLength + OrderDateTimeLength + 
                        CustomerIDLength + DpClientIdLength + OrsOrderIDLength + ScripTokenLength + OrderTypeLength + BuySellLength + OrderQtyLength + 
                        OrderExecutedQtyLength + OrderDisclosedQtyLength + OrderMIFQtyLength + OrderPriceLength + OrderTriggerPriceLength + 
                        RMSCodeLength + AfterHourLength + BranchTraderIDLength + AveragePriceLength + RequestStatusLength + GoodTillLength + 
                        GoodTillDateLength + DpIdLength + OrsExchangeMktCodeLength + ChannelCodeLength + ChannelUserLength + LastModDateTimeLength + 
                        OpenQtyLength + PvtOrderIndLength + ClientAccountLength + ClientGroupLength + OhEntryDateTimeLength + WebResponseTimeLength + 
                        FohExitDateTimeLength + ExchangeAckDateTimeLength + BrokerageLength + ParticipantCodeLength + UpdateDateLength + UpdateUserLength + 
                        CALevelLength + AllOrNoneLength + OpenOrCloseLength + FnoOrderTypeLength + + FnoSquareOffLength + ProductCodeLength + ReservedLength;
        }
        /// <summary>
        /// Use this constructor to parse a received record. Widths must be assigned before
        /// ByteToStruct, since every offset it uses comes from them. If the buffer is shorter than
        /// 774 bytes, the reads near the end run past its bounds.
        /// </summary>
        public DerivativeOrderDetailsReport(byte[] data)
        {
            AssigningLengths();
            ByteToStruct(data);
        }
        /// <summary>
        /// Width in bytes of the ExchangeCode slot. Changing it after construction moves every
        /// later offset, and the record is then out of step with the other side.
        /// </summary>
        public Int16 ExchangeCodeLength
        {
            get { return this.exchangeCodeLength; }
            set { exchangeCodeLength = value; }
        }
        /// <summary>
        /// The getter decodes the full slot as UTF-8 and trims '\0' from both ends, so padding
        /// bytes do not show in the string. It throws if the slot was never filled, because
        /// Encoding.GetString rejects a null array. The setter sizes the bytes to
        /// ExchangeCodeLength so the slot keeps its width.
        /// </summary>
        public String ExchangeCode
        {
            get { return Encoding.UTF8.GetString(exchangeCode).Trim('\0'); }
            set { exchangeCode = Functions.StringToUTF8Bytes(value, ExchangeCodeLength); }
        }
        public Int16 OrderStatusLength
        {
            get { return this.orderStatusLength; }
            set { orderStatusLength = value; }
        }
        public String OrderStatus
        {
            get { return Encoding.UTF8.GetString(orderStatus).Trim('\0'); }
            set { orderStatus = Functions.StringToUTF8Bytes(value, OrderStatusLength); }
        }
        public Int16 OrderIDLength
        {
            get { return this.orderIDLength; }
            set { orderIDLength = value; }
        }
        public String OrderID
        {
            get { return Encoding.UTF8.GetString(orderID).Trim('\0'); }
            set { orderID = Functions.StringToUTF8Bytes(value, OrderIDLength); }
        }

        public Int16 ExchangeOrderIDLength
        {
            get { return this.exchangeOrderIDLength; }
            set { exchangeOrderIDLength = value; }
        }
        public String ExchangeOrderID
        {
            get { return Encoding.UTF8.GetString(exchangeOrderID).Trim('\0'); }
            set { exchangeOrderID = Functions.StringToUTF8Bytes(value, ExchangeOrderIDLength); }
        }
        public Int16 OrderDateTimeLength
        {
            get { return this.orderDateTimeLength; }
            set { orderDateTimeLength = value; }
        }
        public String OrderDateTime
        {
            get { return Encoding.UTF8.GetString(orderDateTime).Trim('\0'); }
            set { orderDateTime = Functions.StringToUTF8Bytes(value, OrderDateTimeLength); }
        }
        public Int16 CustomerIDLength
        {
            get { return this.customerIDLength; }
            set { customerIDLength = value; }
        }
        public String CustomerID
        {
            get { return Encoding.UTF8.GetString(customerID).Trim('\0'); }
            set { customerID = Functions.StringToUTF8Bytes(value, CustomerIDLength); }
        }
        public Int16 DpClientIdLength
        {
            get { return this.dpClientIdLength; }
            set { dpClientIdLength = value; }
        }
        public String DpClientId
        {
            get { return Encoding.UTF8.GetString(dpClientId).Trim('\0'); }
            set { dpClientId = Functions.StringToUTF8Bytes(value, DpClientIdLength); }
        }
        public Int16 OrsOrderIDLength
        {
            get { return this.orsOrderIDLength; }
            set { orsOrderIDLength = value; }
        }
        public String OrsOrderID
        {
            get { return Encoding.UTF8.GetString(orsOrderID).Trim('\0'); }
            set { orsOrderID = Functions.StringToUTF8Bytes(value, OrsOrderIDLength); }
        }
        public Int16 ScripTokenLength
        {
            get { return this.scripTokenLength; }
            set { scripTokenLength = value; }
        }
        public String ScripToken
        {
            get { return Encoding.UTF8.GetString(scripToken).Trim('\0'); }
            set { scripToken = Functions.StringToUTF8Bytes(value, ScripTokenLength); }
        }
        public Int16 OrderTypeLength
        {
            get { return this.orderTypeLength; }
            set { orderTypeLength = value; }
        }
        public String OrderType
        {
            get { return Encoding.UTF8.GetString(orderType).Trim('\0'); }
            set { orderType = Functions.StringToUTF8Bytes(value, OrderTypeLength); }
        }
        public Int16 BuySellLength
        {
            get { return this.buySellLength; }
            set { buySellLength = value; }
        }
        public String BuySell
        {
            get { return Encoding.UTF8.GetString(buySell).Trim('\0'); }
            set { buySell = Functions.StringToUTF8Bytes(value, BuySellLength); }
        }
        /// <summary>
        /// The width is fixed at 4 and has no setter. The integer slots cannot be resized the way
        /// the text slots can.
        /// </summary>
        public Int16 OrderQtyLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// The four bytes are converted by Functions.ByteArrayToInt and Functions.IntToByteArray.
        /// Both ends must use the same byte order. Reading before the field is set or parsed passes
        /// a null array to the converter.
        /// </summary>
        public Int32 OrderQty
        {
            get { return Functions.ByteArrayToInt(orderQty, 0); }
            set { orderQty = Functions.IntToByteArray(value); }
        }
        public Int16 OrderExecutedQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderExecutedQty
        {
            get { return Functions.ByteArrayToInt(orderExecutedQty, 0); }
            set { orderExecutedQty = Functions.IntToByteArray(value); }
        }
        public Int16 OrderDisclosedQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderDisclosedQty
        {
            get { return Functions.ByteArrayToInt(orderDisclosedQty, 0); }
            set { orderDisclosedQty = Functions.IntToByteArray(value); }
        }
        public Int16 OrderMIFQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderMIFQty
        {
            get { return Functions.ByteArrayToInt(orderMIFQty, 0); }
            set { orderMIFQty = Functions.IntToByteArray(value); }
        }
        public Int16 OrderPriceLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderPrice
        {
            get { return Functions.ByteArrayToInt(orderPrice, 0); }
            set { orderPrice = Functions.IntToByteArray(value); }
        }
        public Int16 OrderTriggerPriceLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderTriggerPrice
        {
            get { return Functions.ByteArrayToInt(orderTriggerPrice, 0); }
            set { orderTriggerPrice = Functions.IntToByteArray(value); }
        }
        public Int16 RMSCodeLength
        {
            get { return this.rmsCodeLength; }
            set { rmsCodeLength = value; }
        }
        public String RMSCode
        {
            get { return Encoding.UTF8.GetString(rmsCode).Trim('\0'); }
            set { rmsCode = Functions.StringToUTF8Bytes(value, RMSCodeLength); }
        }
        public Int16 AfterHourLength
        {
            get { return this.afterHourLength; }
            set { afterHourLength = value; }
        }
        public String AfterHour
        {
            get { return Encoding.UTF8.GetString(afterHour).Trim('\0'); }
            set { afterHour = Functions.StringToUTF8Bytes(value, AfterHourLength); }
        }
        public Int16 BranchTraderIDLength
        {
            get { return this.branchTraderIDLength; }
            set { branchTraderIDLength = value; }
        }
        public String BranchTraderID
        {
            get { return Encoding.UTF8.GetString(branchTraderID).Trim('\0'); }
            set { branchTraderID = Functions.StringToUTF8Bytes(value, BranchTraderIDLength); }
        }
        public Int16 AveragePriceLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 AveragePrice
        {
            get { return Functions.ByteArrayToInt(averagePrice, 0); }
            set { averagePrice = Functions.IntToByteArray(value); }
        }
        public Int16 RequestStatusLength
        {
            get { return this.requestStatusLength; }
            set { requestStatusLength = value; }
        }
        public String RequestStatus
        {
            get { return Encoding.UTF8.GetString(requestStatus).Trim('\0'); }
            set { requestStatus = Functions.StringToUTF8Bytes(value, RequestStatusLength); }
        }
        public Int16 GoodTillLength
        {
            get { return this.goodTillLength; }
            set { goodTillLength = value; }
        }
        public String GoodTill
        {
            get { return Encoding.UTF8.GetString(goodTill).Trim('\0'); }
            set { goodTill = Functions.StringToUTF8Bytes(value, GoodTillLength); }
        }
        public Int16 GoodTillDateLength
        {
            get { return this.goodTillDateLength; }
            set { goodTillDateLength = value; }
        }
        public String GoodTillDate
        {
            get { return Encoding.UTF8.GetString(goodTillDate).Trim('\0'); }
            set { goodTillDate = Functions.StringToUTF8Bytes(value, GoodTillDateLength); }
        }
        public Int16 DpIdLength
        {
            get { return this.dpIdLength; }
            set { dpIdLength = value; }
        }
        public String DpId
        {
            get { return Encoding.UTF8.GetString(dpId).Trim('\0'); }
            set { dpId = Functions.StringToUTF8Bytes(value, DpIdLength); }
        }
        public Int16 OrsExchangeMktCodeLength
        {
            get { return this.orsExchangeMktCodeLength; }
            set { orsExchangeMktCodeLength = value; }
        }
        public String OrsExchangeMktCode
        {
            get { return Encoding.UTF8.GetString(orsExchangeMktCode).Trim('\0'); }
            set { orsExchangeMktCode = Functions.StringToUTF8Bytes(value, OrsExchangeMktCodeLength); }
        }
        public Int16 ChannelCodeLength
        {
            get { return this.channelCodeLength; }
            set { channelCodeLength = value; }
        }
        public String ChannelCode
        {
            get { return Encoding.UTF8.GetString(channelCode).Trim('\0'); }
            set { channelCode = Functions.StringToUTF8Bytes(value, ChannelCodeLength); }
        }
        public Int16 ChannelUserLength
        {
            get { return this.channelUserLength; }
            set { channelUserLength = value; }
        }
        public String ChannelUser
        {
            get { return Encoding.UTF8.GetString(channelUser).Trim('\0'); }
            set { channelUser = Functions.StringToUTF8Bytes(value, ChannelUserLength); }
        }
        public Int16 LastModDateTimeLength
        {
            get { return this.lastModDateTimeLength; }
            set { lastModDateTimeLength = value; }
        }
        public String LastModDateTime
        {
            get { return Encoding.UTF8.GetString(lastModDateTime).Trim('\0'); }
            set { lastModDateTime = Functions.StringToUTF8Bytes(value, LastModDateTimeLength); }
        }
        public Int16 OpenQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OpenQty
        {
            get { return Functions.ByteArrayToInt(openQty, 0); }
            set { openQty = Functions.IntToByteArray(value); }
        }
        public Int16 PvtOrderIndLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 PvtOrderInd
        {
            get { return Functions.ByteArrayToInt(pvtOrderInd, 0); }
            set { pvtOrderInd = Functions.IntToByteArray(value); }
        }
        public Int16 ClientAccountLength
        {
            get { return this.clientAccountLength; }
            set { clientAccountLength = value; }
        }
        public String ClientAccount
        {
            get { return Encoding.UTF8.GetString(clientAccount).Trim('\0'); }
            set { clientAccount = Functions.StringToUTF8Bytes(value, ClientAccountLength); }
        }
        public Int16 ClientGroupLength
        {
            get { return this.clientGroupLength; }
            set { clientGroupLength = value; }
        }
        public String ClientGroup
        {
            get { return Encoding.UTF8.GetString(clientGroup).Trim('\0'); }
            set { clientGroup = Functions.StringToUTF8Bytes(value, ClientGroupLength); }
        }
        public Int16 OhEntryDateTimeLength
        {
            get { return this.ohEntryDateTimeLength; }
            set { ohEntryDateTimeLength = value; }
        }
        public String OhEntryDateTime
        {
            get { return Encoding.UTF8.GetString(ohEntryDateTime).Trim('\0'); }
            set { ohEntryDateTime = Functions.StringToUTF8Bytes(value, OhEntryDateTimeLength); }
        }
        public Int16 WebResponseTimeLength
        {
            get { return this.webResponseTimeLength; }
            set { webResponseTimeLength = value; }
        }
        public String WebResponseTime
        {
            get { return Encoding.UTF8.GetString(webResponseTime).Trim('\0'); }
            set { webResponseTime = Functions.StringToUTF8Bytes(value, WebResponseTimeLength); }
        }
        public Int16 FohExitDateTimeLength
        {
            get { return this.fohExitDateTimeLength; }
            set { fohExitDateTimeLength = value; }
        }
        public String FohExitDateTime
        {
            get { return Encoding.UTF8.GetString(fohExitDateTime).Trim('\0'); }
            set { fohExitDateTime = Functions.StringToUTF8Bytes(value, FohExitDateTimeLength); }
        }
        public Int16 ExchangeAckDateTimeLength
        {
            get { return this.exchangeAckDateTimeLength; }
            set { exchangeAckDateTimeLength = value; }
        }
        public String ExchangeAckDateTime
        {
            get { return Encoding.UTF8.GetString(exchangeAckDateTime).Trim('\0'); }
            set { exchangeAckDateTime = Functions.StringToUTF8Bytes(value, ExchangeAckDateTimeLength); }
        }
        public Int16 BrokerageLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 Brokerage
        {
            get { return Functions.ByteArrayToInt(brokerage, 0); }
            set { brokerage = Functions.IntToByteArray(value); }
        }
        public Int16 ParticipantCodeLength
        {
            get { return this.participantCodeLength; }
            set { participantCodeLength = value; }
        }
        public String ParticipantCode
        {
            get { return Encoding.UTF8.GetString(participantCode).Trim('\0'); }
            set { participantCode = Functions.StringToUTF8Bytes(value, ParticipantCodeLength); }
        }
        public Int16 UpdateDateLength
        {
            get { return this.updateDateLength; }
            set { updateDateLength = value; }
        }
        public String UpdateDate
        {
            get { return Encoding.UTF8.GetString(updateDate).Trim('\0'); }
            set { updateDate = Functions.StringToUTF8Bytes(value, UpdateDateLength); }
        }
        public Int16 UpdateUserLength
        {
            get { return this.updateUserLength; }
            set { updateUserLength = value; }
        }
        public String UpdateUser
        {
            get { return Encoding.UTF8.GetString(updateUser).Trim('\0'); }
            set { updateUser = Functions.StringToUTF8Bytes(value, UpdateUserLength); }
        }
        public Int16 CALevelLength
        {
            get { return this.cALevelLength; }
            set { cALevelLength = value; }
        }
        public String CALevel
        {
            get { return Encoding.UTF8.GetString(cALevel).Trim('\0'); }
            set { cALevel = Functions.StringToUTF8Bytes(value, CALevelLength); }
        }
        public Int16 AllOrNoneLength
        {
            get { return this.allOrNoneLength; }
            set { allOrNoneLength = value; }
        }
        public String AllOrNone
        {
            get { return Encoding.UTF8.GetString(allOrNone).Trim('\0'); }
            set { allOrNone = Functions.StringToUTF8Bytes(value, AllOrNoneLength); }
        }
        public Int16 OpenOrCloseLength
        {
            get { return this.openOrCloseLength; }
            set { openOrCloseLength = value; }
        }
        public String OpenOrClose
        {
            get { return Encoding.UTF8.GetString(openOrClose).Trim('\0'); }
            set { openOrClose = Functions.StringToUTF8Bytes(value, OpenOrCloseLength); }
        }
        public Int16 FnoOrderTypeLength
        {
            get { return this.fnoOrderTypeLength; }
            set { fnoOrderTypeLength = value; }
        }
        public String FnoOrderType
        {
            get { return Encoding.UTF8.GetString(fnoOrderType).Trim('\0'); }
            set { fnoOrderType = Functions.StringToUTF8Bytes(value, FnoOrderTypeLength); }
        }
        public Int16 FnoSquareOffLength
        {
            get { return this.fnoSquareOffLength; }
            set { fnoSquareOffLength = value; }
        }
        public String FnoSquareOff
        {
            get { return Encoding.UTF8.GetString(fnoSquareOff).Trim('\0'); }
            set { fnoSquareOff = Functions.StringToUTF8Bytes(value, FnoSquareOffLength); }
        }
        public Int16 ProductCodeLength
        {
            get { return this.productCodeLength; }
            set { productCodeLength = value; }
        }
        public String ProductCode
        {
            get { return Encoding.UTF8.GetString(productCode).Trim('\0'); }
            set { productCode = Functions.StringToUTF8Bytes(value, ProductCodeLength); }
        }
        /// <summary>
        /// Sets the width of every text slot and of the reserved tail. Both constructors call this
        /// before anything that computes offsets or the total length. Any change here changes the
        /// wire format, and the peer must agree on it.
        /// </summary>
        private void AssigningLengths()
        {
            // Widths in bytes, in record order. Worked offsets: ExchangeCode starts at 4 (after
            // the header), OrderStatus at 6, OrderID at 26. OrderQty, the first integer, starts at
            // 4 + 164 = 168.
            ExchangeCodeLength = 2;
            OrderStatusLength = 20;
            OrderIDLength = 20;
            ExchangeOrderIDLength = 20;
            OrderDateTimeLength = 25;
            CustomerIDLength = 10;
            DpClientIdLength = 25;
            OrsOrderIDLength = 10;
            ScripTokenLength =  10;
            OrderTypeLength = 10;
            BuySellLength = 2;
            RMSCodeLength = 15;
            AfterHourLength = 1;
            BranchTraderIDLength = 15;
            RequestStatusLength = 15;
            GoodTillLength = 5;
            GoodTillDateLength = 25;
            DpIdLength = 10;
            OrsExchangeMktCodeLength = 10;
            ChannelCodeLength = 10;
            ChannelUserLength = 20;
            LastModDateTimeLength = 25;
            ClientAccountLength = 20;
            ClientGroupLength = 20;
            OhEntryDateTimeLength = 25;
            WebResponseTimeLength = 25;
            FohExitDateTimeLength = 25;
            ExchangeAckDateTimeLength = 25;
            ParticipantCodeLength = 10;
            UpdateDateLength = 25;
            UpdateUserLength = 25;
            CALevelLength = 15;
            AllOrNoneLength = 25;
            OpenOrCloseLength = 25;
            FnoOrderTypeLength = 25;
            FnoSquareOffLength = 25;
            ProductCodeLength = 50;
            // ReservedLength belongs to the base type. These 50 bytes are counted in the total
            // length even when no reserved data is held.
            ReservedLength = 50;
        }
        /// <summary>
        /// Writes the record into a newly allocated ExchangeStruct of dataLength bytes. Every field
        /// array except reserved must be non-null and at least as long as its width, or
        /// Buffer.BlockCopy throws. Each copy is followed by advancing index by the same width, so
        /// the next field lands right after it.
        /// </summary>
        public override byte[] StructToByte()
        {
            Int32 index = 0;
            // The total is recomputed from the current widths rather than taken from DataLength.
            // Resized slots are therefore reflected in the header, 774 with the default widths.
            dataLength = sizeof(Int32) + ExchangeCodeLength + OrderStatusLength + OrderIDLength + ExchangeOrderIDLength + OrderDateTimeLength +
                        CustomerIDLength + DpClientIdLength + OrsOrderIDLength + ScripTokenLength + OrderTypeLength + BuySellLength + OrderQtyLength +
                        OrderExecutedQtyLength + OrderDisclosedQtyLength + OrderMIFQtyLength + OrderPriceLength + OrderTriggerPriceLength +
                        RMSCodeLength + AfterHourLength + BranchTraderIDLength + AveragePriceLength + RequestStatusLength + GoodTillLength +
                        GoodTillDateLength + DpIdLength + OrsExchangeMktCodeLength + ChannelCodeLength + ChannelUserLength + LastModDateTimeLength +
                        OpenQtyLength + PvtOrderIndLength + ClientAccountLength + ClientGroupLength + OhEntryDateTimeLength + WebResponseTimeLength +
                        FohExitDateTimeLength + ExchangeAckDateTimeLength + BrokerageLength + ParticipantCodeLength + UpdateDateLength + UpdateUserLength +
                        CALevelLength + AllOrNoneLength + OpenOrCloseLength + FnoOrderTypeLength + +FnoSquareOffLength + ProductCodeLength + ReservedLength;
            // A new array is allocated on each call, so it starts zeroed. Any byte not copied over
            // stays 0.
            ExchangeStruct = new byte[dataLength];
            // The first four bytes carry the total record length, including these four bytes
            // themselves.
            Buffer.BlockCopy(Functions.IntToByteArray(dataLength), 0, ExchangeStruct, index, sizeof(Int32));   

            index += sizeof(Int32);
            // The copy length is the declared width, not the array's own length. A shorter array
            // throws, and a longer one is cut to the width.
            Buffer.BlockCopy(exchangeCode, 0, ExchangeStruct, index, ExchangeCodeLength);
            index += ExchangeCodeLength;

            Buffer.BlockCopy(orderStatus, 0, ExchangeStruct, index, OrderStatusLength);
            index += OrderStatusLength;

            Buffer.BlockCopy(orderID, 0, ExchangeStruct, index, OrderIDLength);
            index += OrderIDLength;

            Buffer.BlockCopy(exchangeOrderID, 0, ExchangeStruct, index, ExchangeOrderIDLength);
            index += ExchangeOrderIDLength;

            Buffer.BlockCopy(orderDateTime, 0, ExchangeStruct, index, OrderDateTimeLength);
            index += OrderDateTimeLength;

            Buffer.BlockCopy(customerID, 0, ExchangeStruct, index, CustomerIDLength);
            index += CustomerIDLength;

            Buffer.BlockCopy(dpClientId, 0, ExchangeStruct, index, DpClientIdLength);
            index += DpClientIdLength;

            Buffer.BlockCopy(orsOrderID, 0, ExchangeStruct, index, OrsOrderIDLength);
            index += OrsOrderIDLength;

            Buffer.BlockCopy(scripToken, 0, ExchangeStruct, index, ScripTokenLength);
            index += ScripTokenLength;

            Buffer.BlockCopy(orderType, 0, ExchangeStruct, index, OrderTypeLength);
            index += OrderTypeLength;

            Buffer.BlockCopy(buySell, 0, ExchangeStruct, index, BuySellLength);
            index += BuySellLength;

            // The integer fields begin here, at offset 168 with the default widths, after the
            // eleven leading text fields.
            Buffer.BlockCopy(orderQty, 0, ExchangeStruct, index, OrderQtyLength);
            index += OrderQtyLength;

            Buffer.BlockCopy(orderExecutedQty, 0, ExchangeStruct, index, OrderExecutedQtyLength);
            index += OrderExecutedQtyLength;

            Buffer.BlockCopy(orderDisclosedQty, 0, ExchangeStruct, index, OrderDisclosedQtyLength);
            index += OrderDisclosedQtyLength;

            Buffer.BlockCopy(orderMIFQty, 0, ExchangeStruct, index, OrderMIFQtyLength);
            index += OrderMIFQtyLength;

            Buffer.BlockCopy(orderPrice, 0, ExchangeStruct, index, OrderPriceLength);
            index += OrderPriceLength;

            Buffer.BlockCopy(orderTriggerPrice, 0, ExchangeStruct, index, OrderTriggerPriceLength);
            index += OrderTriggerPriceLength;

            Buffer.BlockCopy(rmsCode, 0, ExchangeStruct, index, RMSCodeLength);
            index += RMSCodeLength;

            Buffer.BlockCopy(afterHour, 0, ExchangeStruct, index, AfterHourLength);
            index += AfterHourLength;

            Buffer.BlockCopy(branchTraderID, 0, ExchangeStruct, index, BranchTraderIDLength);
            index += BranchTraderIDLength;

            Buffer.BlockCopy(averagePrice, 0, ExchangeStruct, index, AveragePriceLength);
            index += AveragePriceLength;

            Buffer.BlockCopy(requestStatus, 0, ExchangeStruct, index, RequestStatusLength);
            index += RequestStatusLength;

            Buffer.BlockCopy(goodTill, 0, ExchangeStruct, index, GoodTillLength);
            index += GoodTillLength;

            Buffer.BlockCopy(goodTillDate, 0, ExchangeStruct, index, GoodTillDateLength);
            index += GoodTillDateLength;

            Buffer.BlockCopy(dpId, 0, ExchangeStruct, index, DpIdLength);
            index += DpIdLength;

            Buffer.BlockCopy(orsExchangeMktCode, 0, ExchangeStruct, index, OrsExchangeMktCodeLength);
            index += OrsExchangeMktCodeLength;

            Buffer.BlockCopy(channelCode, 0, ExchangeStruct, index, ChannelCodeLength);
            index += ChannelCodeLength;

            Buffer.BlockCopy(channelUser, 0, ExchangeStruct, index, ChannelUserLength);
            index += ChannelUserLength;

            Buffer.BlockCopy(lastModDateTime, 0, ExchangeStruct, index, LastModDateTimeLength);
            index += LastModDateTimeLength;

            Buffer.BlockCopy(openQty, 0, ExchangeStruct, index, OpenQtyLength);
            index += OpenQtyLength;

            Buffer.BlockCopy(pvtOrderInd, 0, ExchangeStruct, index, PvtOrderIndLength);
            index += PvtOrderIndLength;

            Buffer.BlockCopy(clientAccount, 0, ExchangeStruct, index, ClientAccountLength);
            index += ClientAccountLength;

            Buffer.BlockCopy(clientGroup, 0, ExchangeStruct, index, ClientGroupLength);
            index += ClientGroupLength;

            Buffer.BlockCopy(ohEntryDateTime, 0, ExchangeStruct, index, OhEntryDateTimeLength);
            index += OhEntryDateTimeLength;

            Buffer.BlockCopy(webResponseTime, 0, ExchangeStruct, index, WebResponseTimeLength);
            index += WebResponseTimeLength;

            Buffer.BlockCopy(fohExitDateTime, 0, ExchangeStruct, index, FohExitDateTimeLength);
            index += FohExitDateTimeLength;

            Buffer.BlockCopy(exchangeAckDateTime, 0, ExchangeStruct, index, ExchangeAckDateTimeLength);
            index += ExchangeAckDateTimeLength;

            Buffer.BlockCopy(brokerage, 0, ExchangeStruct, index, BrokerageLength);
            index += BrokerageLength;

            Buffer.BlockCopy(participantCode, 0, ExchangeStruct, index, ParticipantCodeLength);
            index += ParticipantCodeLength;

            Buffer.BlockCopy(updateDate, 0, ExchangeStruct, index, UpdateDateLength);
            index += UpdateDateLength;

            Buffer.BlockCopy(updateUser, 0, ExchangeStruct, index, UpdateUserLength);
            index += UpdateUserLength;

            Buffer.BlockCopy(cALevel, 0, ExchangeStruct, index, CALevelLength);
            index += CALevelLength;

            Buffer.BlockCopy(allOrNone, 0, ExchangeStruct, index, AllOrNoneLength);
            index += AllOrNoneLength;

            Buffer.BlockCopy(openOrClose, 0, ExchangeStruct, index, OpenOrCloseLength);
            index += OpenOrCloseLength;

            Buffer.BlockCopy(fnoOrderType, 0, ExchangeStruct, index, FnoOrderTypeLength);
            index += FnoOrderTypeLength;


            Buffer.BlockCopy(fnoSquareOff, 0, ExchangeStruct, index, FnoSquareOffLength);
            index += FnoSquareOffLength;

            Buffer.BlockCopy(productCode, 0, ExchangeStruct, index, ProductCodeLength);
            index += ProductCodeLength;
    
            // When reserved is null, the copy is skipped and the 50-byte tail stays zero-filled
            // from the allocation. The index still advances, so the total length is unchanged.
            if (reserved != null)
            Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength); 
            index += ReservedLength;
            return ExchangeStruct;
        }
        /// <summary>
        /// Reads the record back in exactly the order StructToByte writes it. The widths must
        /// already be assigned. Every slot is copied out of the buffer by Functions.Get_Bytes, so
        /// each field owns its own array.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            Int32 index = 0;
            // The header value is stored as-is and is not checked against the buffer size or the
            // 774 the widths imply. Parsing always uses the fixed widths, whatever the header
            // says.
            dataLength = Functions.ByteArrayToInt(ByteStructure, index);
            index += sizeof(Int32);

            // The offset starts at 4 to skip the length header.
            exchangeCode = Functions.Get_Bytes(ByteStructure, index, ExchangeCodeLength);
            index += ExchangeCodeLength;

            orderStatus = Functions.Get_Bytes(ByteStructure, index, OrderStatusLength);
            index += OrderStatusLength;

            orderID = Functions.Get_Bytes(ByteStructure, index, OrderIDLength);
            index += OrderIDLength;

            exchangeOrderID = Functions.Get_Bytes(ByteStructure, index, ExchangeOrderIDLength);
            index += ExchangeOrderIDLength;

            orderDateTime = Functions.Get_Bytes(ByteStructure, index, OrderDateTimeLength);
            index += OrderDateTimeLength;

            customerID = Functions.Get_Bytes(ByteStructure, index, CustomerIDLength);
            index += CustomerIDLength;

            dpClientId = Functions.Get_Bytes(ByteStructure, index, DpClientIdLength);
            index += DpClientIdLength;

            orsOrderID = Functions.Get_Bytes(ByteStructure, index, OrsOrderIDLength);
            index += OrsOrderIDLength;

            scripToken = Functions.Get_Bytes(ByteStructure, index, ScripTokenLength);
            index += ScripTokenLength;

            orderType = Functions.Get_Bytes(ByteStructure, index, OrderTypeLength);
            index += OrderTypeLength;

            buySell = Functions.Get_Bytes(ByteStructure, index, BuySellLength);
            index += BuySellLength;

            // Four raw bytes for the integer field. They are converted to Int32 only when the
            // property is read.
            orderQty = Functions.Get_Bytes(ByteStructure, index, OrderQtyLength);
            index += OrderQtyLength;

            orderExecutedQty = Functions.Get_Bytes(ByteStructure, index, OrderExecutedQtyLength);
            index += OrderExecutedQtyLength;

            orderDisclosedQty = Functions.Get_Bytes(ByteStructure, index, OrderDisclosedQtyLength);
            index += OrderDisclosedQtyLength;

            orderMIFQty = Functions.Get_Bytes(ByteStructure, index, OrderMIFQtyLength);
            index += OrderMIFQtyLength;

            orderPrice = Functions.Get_Bytes(ByteStructure, index, OrderPriceLength);
            index += OrderPriceLength;

            orderTriggerPrice = Functions.Get_Bytes(ByteStructure, index, OrderTriggerPriceLength);
            index += OrderTriggerPriceLength;

            rmsCode = Functions.Get_Bytes(ByteStructure, index, RMSCodeLength);
            index += RMSCodeLength;

            afterHour = Functions.Get_Bytes(ByteStructure, index, AfterHourLength);
            index += AfterHourLength;

            branchTraderID = Functions.Get_Bytes(ByteStructure, index, BranchTraderIDLength);
            index += BranchTraderIDLength;

            averagePrice = Functions.Get_Bytes(ByteStructure, index, AveragePriceLength);
            index += AveragePriceLength;

            requestStatus = Functions.Get_Bytes(ByteStructure, index, RequestStatusLength);
            index += RequestStatusLength;

            goodTill = Functions.Get_Bytes(ByteStructure, index, GoodTillLength);
            index += GoodTillLength;

            goodTillDate = Functions.Get_Bytes(ByteStructure, index, GoodTillDateLength);
            index += GoodTillDateLength;

            dpId = Functions.Get_Bytes(ByteStructure, index, DpIdLength);
            index += DpIdLength;

            orsExchangeMktCode = Functions.Get_Bytes(ByteStructure, index, OrsExchangeMktCodeLength);
            index += OrsExchangeMktCodeLength;

            channelCode = Functions.Get_Bytes(ByteStructure, index, ChannelCodeLength);
            index += ChannelCodeLength;

            channelUser = Functions.Get_Bytes(ByteStructure, index, ChannelUserLength);
            index += ChannelUserLength;

            lastModDateTime = Functions.Get_Bytes(ByteStructure, index, LastModDateTimeLength);
            index += LastModDateTimeLength;

            openQty = Functions.Get_Bytes(ByteStructure, index, OpenQtyLength);
            index += OpenQtyLength;

            pvtOrderInd = Functions.Get_Bytes(ByteStructure, index, PvtOrderIndLength);
            index += PvtOrderIndLength;

            clientAccount = Functions.Get_Bytes(ByteStructure, index, ClientAccountLength);
            index += ClientAccountLength;

            clientGroup = Functions.Get_Bytes(ByteStructure, index, ClientGroupLength);
            index += ClientGroupLength;

            ohEntryDateTime = Functions.Get_Bytes(ByteStructure, index, OhEntryDateTimeLength);
            index += OhEntryDateTimeLength;

            webResponseTime = Functions.Get_Bytes(ByteStructure, index, WebResponseTimeLength);
            index += WebResponseTimeLength;

            fohExitDateTime = Functions.Get_Bytes(ByteStructure, index, FohExitDateTimeLength);
            index += FohExitDateTimeLength;

            exchangeAckDateTime = Functions.Get_Bytes(ByteStructure, index, ExchangeAckDateTimeLength);
            index += ExchangeAckDateTimeLength;

            brokerage = Functions.Get_Bytes(ByteStructure, index, BrokerageLength);
            index += BrokerageLength;

            participantCode = Functions.Get_Bytes(ByteStructure, index, ParticipantCodeLength);
            index += ParticipantCodeLength;

            updateDate = Functions.Get_Bytes(ByteStructure, index, UpdateDateLength);
            index += UpdateDateLength;

            updateUser = Functions.Get_Bytes(ByteStructure, index, UpdateUserLength);
            index += UpdateUserLength;

            cALevel = Functions.Get_Bytes(ByteStructure, index, CALevelLength);
            index += CALevelLength;

            allOrNone = Functions.Get_Bytes(ByteStructure, index, AllOrNoneLength);
            index += AllOrNoneLength;

            openOrClose = Functions.Get_Bytes(ByteStructure, index, OpenOrCloseLength);
            index += OpenOrCloseLength;

            // The lowercase field and the property hold the same width, so either gives the same
            // offset.
            fnoOrderType = Functions.Get_Bytes(ByteStructure, index, fnoOrderTypeLength);
            index += FnoOrderTypeLength;

            fnoSquareOff = Functions.Get_Bytes(ByteStructure, index, fnoSquareOffLength);
            index += FnoSquareOffLength;

            productCode = Functions.Get_Bytes(ByteStructure, index, productCodeLength);
            index += ProductCodeLength;

            // The tail is always read into reserved here. After parsing, StructToByte therefore
            // writes it back rather than leaving it zero.
            reserved = Functions.Get_Bytes(ByteStructure, index, ReservedLength);
            index += ReservedLength;
  
        }
        /// <summary>
        /// A single-line dump for logs. It starts with GetStructInfo's header, then each label and
        /// value with no separator between entries, and ends with Constants.CARET. Every getter is
        /// called, so each field must have been set or parsed first, or the decode throws.
        /// </summary>
        public override string ToString()
        {
            StringBuilder value = new StringBuilder();
            // The header comes first so the dump carries the length and type details before the
            // values.
            value.Append(GetStructInfo());
            value.Append("DataLength:" + DataLength);
            value.Append("ExchangeCode:" + ExchangeCode);
            value.Append("OrderStatus:" + OrderStatus);
            value.Append("OrderID:" + OrderID);
            value.Append("ExchangeOrderID:" + ExchangeOrderID);
            value.Append("OrderDateTime:" + OrderDateTime);
            value.Append("CustomerID:" + CustomerID);
            value.Append("DpClientId:" + DpClientId);
            value.Append("OrsOrderID:" + OrsOrderID);
            value.Append("ScripToken:" + ScripToken);
            value.Append("OrderType:" + OrderType);
            value.Append("BuySell:" + BuySell);
            value.Append("OrderQty:" + OrderQty);
            value.Append("OrderExecutedQty:" + OrderExecutedQty);
            value.Append("OrderDisclosedQty:" + OrderDisclosedQty);
            value.Append("OrderMIFQty:" + OrderMIFQty);
            value.Append("OrderPrice:" + OrderPrice);
            value.Append("OrderTriggerPrice:" + OrderTriggerPrice);
            value.Append("RMSCode:" + RMSCode);
            value.Append("AfterHour:" + AfterHour);
            value.Append("BranchTraderID:" + BranchTraderID);
            value.Append("AveragePrice:" + AveragePrice);
            value.Append("RequestStatus:" + RequestStatus);
            value.Append("GoodTill:" + GoodTill);
            value.Append("GoodTillDate:" + GoodTillDate);
            value.Append("DpId:" + DpId);
            value.Append("OrsExchangeMktCode:" + OrsExchangeMktCode);
            value.Append("ChannelCode:" + ChannelCode);
            value.Append("ChannelUser:" + ChannelUser);
            value.Append("LastModDateTime:" + LastModDateTime);
            value.Append("OpenQty:" + OpenQty);
            value.Append("PvtOrderInd:" + PvtOrderInd);
            value.Append("ClientAccount:" + ClientAccount);
            value.Append("ClientGroup:" + ClientGroup);
            value.Append("OhEntryDateTime:" + OhEntryDateTime);
            value.Append("WebResponseTime:" + WebResponseTime);
            value.Append("FohExitDateTime:" + FohExitDateTime);
            value.Append("ExchangeAckDateTime:" + ExchangeAckDateTime);
            value.Append("Brokerage:" + Brokerage);
            value.Append("ParticipantCode:" + ParticipantCode);
            value.Append("UpdateDate:" + UpdateDate);
            value.Append("UpdateUser:" + UpdateUser);
            value.Append("CALevel:" + CALevel);
            value.Append("AllOrNone:" + AllOrNone);
            value.Append("OpenOrClose:" + OpenOrClose);
            value.Append("FnoOrderType:" + FnoOrderType);
            value.Append("FnoSquareOff" + FnoSquareOff);
            value.Append("ProductCode:" + ProductCode);
            // A null reserved array prints as empty instead of throwing. These bytes are decoded
            // with Encoding.Default, so the text depends on the machine's code page.
            value.Append("Reserved:" + ((reserved == null) ? String.Empty : System.Text.Encoding.Default.GetString(reserved)));
            // Constants.CARET ends one record's dump, so several dumps can be joined and later
            // split.
            value.Append(Constants.CARET);
            return value.ToString();
        }
        /// <summary>
        /// A header of "name,type,value" entries for DataLength and TypeId, followed by the type
        /// name between the Constants.US and Constants.RS separators.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder value = new StringBuilder();
            value.Append("DataLength,Int32," + DataLength.ToString());
            value.Append("TypeId,Int32," + TypeId.ToString());
            // Constants.US separates the descriptor entries from the type name, and Constants.RS
            // closes the header before the field values.
            value.Append(Constants.US);
            value.Append("DerivativeOrderDetailsReport");
            value.Append(Constants.RS);
            return value.ToString();
        }
    }

}
