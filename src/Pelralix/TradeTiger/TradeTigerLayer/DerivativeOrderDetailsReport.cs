/*
 * Converts one derivative order-details record between typed properties and a fixed-width byte
 * layout: a four-byte Int32 total length, then string and Int32 slots in a fixed order, then a
 * reserved tail. Both constructors call AssigningLengths first, because the string setters,
 * StructToByte and ByteToStruct all size or locate each slot by its assigned width. A string
 * property setter encodes its value at the slot's current width through
 * APIConstants.GetPreciseArrayForString, and its getter decodes the stored bytes as UTF-8 and
 * trims NUL characters. Int32 slots are always four bytes and go through BitConverter.
 * StructToByte writes every slot, in order, into a new inherited ExchangeStruct buffer,
 * ByteToStruct walks the same order to fill the slots from a received buffer, and ToString and
 * GetStructInfo turn the current values into log text.
 */
using System;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.Data;
using System.Data;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Slot values are held only as their raw record bytes; each property converts on every get and
    /// set, so no decoded copy is kept. DataLength, dataLength, ExchangeStruct, reserved,
    /// ReservedLength and TransCode are inherited, because this class does not declare them.
    /// </summary>
    public class DerivativeOrderDetailsReport : BaseStructure
    {
        /// <summary>
        /// Each string slot pairs an Int16 width with a byte array. The width counts bytes in the
        /// record, not characters, so a UTF-8 value made of multi-byte characters fits fewer
        /// characters than the width. With the widths AssigningLengths sets, exchangeCode is the
        /// first slot, at offset 4 right after the length prefix, and takes 2 bytes.
        /// </summary>
        private short exchangeCodeLength;
        private byte[] exchangeCode;
        
        /// <summary>
        /// With the default widths, orderStatus covers offsets 6 to 25 and orderID covers 26 to 45.
        /// Changing any earlier width moves every later offset.
        /// </summary>
        private short orderStatusLength;
        private byte[] orderStatus;
        
        private short orderIDLength;
        private byte[] orderID;
        
        /// <summary>
        /// With the default widths, exchangeOrderID starts at 46 and orderDateTime starts at 66.
        /// orderDateTime is 25 bytes, so it ends at 90.
        /// </summary>
        private short exchangeOrderIDLength;
        private byte[] exchangeOrderID;
        
        private short orderDateTimeLength;
        private byte[] orderDateTime;
        
        /// <summary>
        /// With the default widths, customerID is at 91, dpClientId at 101 (25 bytes) and
        /// orsOrderID at 126.
        /// </summary>
        private short customerIDLength;
        private byte[] customerID;
        
        private short dpClientIdLength;
        private byte[] dpClientId;
        
        private short orsOrderIDLength;
        private byte[] orsOrderID;
        
        /// <summary>
        /// With the default widths, scripToken is at 136, orderType at 146, and the two-byte
        /// buySell slot covers 156 to 157.
        /// </summary>
        private short scripTokenLength;
        private byte[] scripToken;
        
        private short orderTypeLength;
        private byte[] orderType;
        
        private short buySellLength;
        private byte[] buySell;
        
        /// <summary>
        /// Int32 slots have no width field. Their width properties return sizeof(Int32), which is 4
        /// and has no setter. orderQty is at 158, and the next five Int32 slots follow back to
        /// back, so orderTriggerPrice ends at 181.
        /// </summary>
        private byte[] orderQty;
        
        private byte[] orderExecutedQty;
        
        private byte[] orderDisclosedQty;
        
        private byte[] orderMIFQty;
        
        private byte[] orderPrice;
        
        private byte[] orderTriggerPrice;
        
        /// <summary>
        /// With the default widths, rmsCode is at 182, the one-byte afterHour slot is at 197 and
        /// branchTraderID is at 198.
        /// </summary>
        private short rmsCodeLength;
        private byte[] rmsCode;
        
        private short afterHourLength;
        private byte[] afterHour;
        
        private short branchTraderIDLength;
        private byte[] branchTraderID;
        
        /// <summary>
        /// averagePrice sits at 213, between two string slots. The Int32 slots are not grouped
        /// together, so the write and read order must be kept slot for slot.
        /// </summary>
        private byte[] averagePrice;
        
        /// <summary>
        /// With the default widths, requestStatus is at 217, goodTill (5 bytes) at 232,
        /// goodTillDate at 237 and dpId at 262.
        /// </summary>
        private short requestStatusLength;
        private byte[] requestStatus;
        
        private short goodTillLength;
        private byte[] goodTill;
        
        private short goodTillDateLength;
        private byte[] goodTillDate;
        
        private short dpIdLength;
        private byte[] dpId;
        
        /// <summary>
        /// With the default widths, orsExchangeMktCode is at 272, channelCode at 282, channelUser
        /// (20 bytes) at 292 and lastModDateTime at 312.
        /// </summary>
        private short orsExchangeMktCodeLength;
        private byte[] orsExchangeMktCode;
        
        private short channelCodeLength;
        private byte[] channelCode;
        
        private short channelUserLength;
        private byte[] channelUser;
        
        private short lastModDateTimeLength;
        private byte[] lastModDateTime;
        
        /// <summary>
        /// openQty is at 337 and pvtOrderInd at 341, both as four-byte Int32 slots.
        /// </summary>
        private byte[] openQty;
        
        private byte[] pvtOrderInd;
        
        /// <summary>
        /// With the default widths, clientAccount is at 345 and clientGroup at 365, each 20 bytes.
        /// </summary>
        private short clientAccountLength;
        private byte[] clientAccount;
        
        private short clientGroupLength;
        private byte[] clientGroup;
        
        /// <summary>
        /// Four 25-byte time slots run in a row at 385, 410, 435 and 460, ending at 484.
        /// </summary>
        private short ohEntryDateTimeLength;
        private byte[] ohEntryDateTime;
        
        private short webResponseTimeLength;
        private byte[] webResponseTime;
        
        private short fohExitDateTimeLength;
        private byte[] fohExitDateTime;
        
        private short exchangeAckDateTimeLength;
        private byte[] exchangeAckDateTime;
        
        /// <summary>
        /// brokerage is a four-byte Int32 slot at 485 with the default widths.
        /// </summary>
        private byte[] brokerage;
        
        /// <summary>
        /// With the default widths, participantCode is at 489, updateDate at 499, updateUser at 524
        /// and cALevel (15 bytes) at 549.
        /// </summary>
        private short participantCodeLength;
        private byte[] participantCode;
        
        private short updateDateLength;
        private byte[] updateDate;
        
        private short updateUserLength;
        private byte[] updateUser;
        
        private short cALevelLength;
        private byte[] cALevel;
        
        /// <summary>
        /// With the default widths, allOrNone, openOrClose, fnoOrderType and fnoSquareOff each take
        /// 25 bytes, at 564, 589, 614 and 639.
        /// </summary>
        private short allOrNoneLength;
        private byte[] allOrNone;
        
        private short openOrCloseLength;
        private byte[] openOrClose;
        
        private short fnoOrderTypeLength;
        private byte[] fnoOrderType;
        
        private short fnoSquareOffLength;
        private byte[] fnoSquareOff;
        
        /// <summary>
        /// productCode is the widest named slot: 50 bytes at 664. The inherited reserved slot takes
        /// the last 50 bytes, from 714, so a record with the default widths is 764 bytes.
        /// </summary>
        private short productCodeLength;
        private byte[] productCode;

        /// <summary>
        /// Builds an empty record for sending. It assigns the widths and the length but creates no
        /// slot arrays. Every slot except reserved must be set before StructToByte, because
        /// Buffer.BlockCopy throws ArgumentNullException on a null source. A string getter on an
        /// unset slot also throws, because Encoding.GetString rejects null.
        /// </summary>
        public DerivativeOrderDetailsReport()
        {
            AssigningLengths();
            // Worked sum with the default widths: 4 for the prefix plus 154 for the first eleven
            // string slots, 24 for six Int32 slots, and so on through 50 for reserved, giving 764.
            // The second + before FnoSquareOffLength is unary and leaves the sum unchanged. This
            // is a snapshot: a width changed later is reflected only when StructToByte recomputes
            // the length.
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
        /// Builds a record from received bytes. The widths are assigned before ByteToStruct because
        /// it finds every slot by them, and DataLength then comes from the buffer's first four
        /// bytes rather than from the sum.
        /// </summary>
        public DerivativeOrderDetailsReport(byte[] data)
        {
            AssigningLengths();
            ByteToStruct(data);
        }
        /// <summary>
        /// Each string width has a public setter, so a caller can resize a slot. Set the width
        /// before the value, because the value setter sizes its array from the width at that
        /// moment. A new width shifts every later offset in both StructToByte and ByteToStruct, so
        /// the peer must use the same widths.
        /// </summary>
        public Int16 ExchangeCodeLength
        {
            get { return this.exchangeCodeLength; }
            set { exchangeCodeLength = value; }
        }
        /// <summary>
        /// The getter decodes all ExchangeCodeLength bytes as UTF-8 and strips NUL characters from
        /// both ends, so a NUL-padded slot reads back as its text and an all-NUL slot reads as an
        /// empty string. Spaces are not trimmed.
        /// </summary>
        public String ExchangeCode
        {
            get { return Encoding.UTF8.GetString(exchangeCode).Trim('\0'); }
            // The setter passes the current width to APIConstants.GetPreciseArrayForString.
            // StructToByte later copies exactly ExchangeCodeLength bytes from the result, so that
            // array must be at least that long or the copy throws.
            set { exchangeCode = APIConstants.GetPreciseArrayForString(value, ExchangeCodeLength); }
        }
        public Int16 OrderStatusLength
        {
            get { return this.orderStatusLength; }
            set { orderStatusLength = value; }
        }
        public String OrderStatus
        {
            get { return Encoding.UTF8.GetString(orderStatus).Trim('\0'); }
            set { orderStatus = APIConstants.GetPreciseArrayForString(value, OrderStatusLength); }
        }
        public Int16 OrderIDLength
        {
            get { return this.orderIDLength; }
            set { orderIDLength = value; }
        }
        public String OrderID
        {
            get { return Encoding.UTF8.GetString(orderID).Trim('\0'); }
            set { orderID = APIConstants.GetPreciseArrayForString(value, OrderIDLength); }
        }

        public Int16 ExchangeOrderIDLength
        {
            get { return this.exchangeOrderIDLength; }
            set { exchangeOrderIDLength = value; }
        }
        public String ExchangeOrderID
        {
            get { return Encoding.UTF8.GetString(exchangeOrderID).Trim('\0'); }
            set { exchangeOrderID = APIConstants.GetPreciseArrayForString(value, ExchangeOrderIDLength); }
        }
        public Int16 OrderDateTimeLength
        {
            get { return this.orderDateTimeLength; }
            set { orderDateTimeLength = value; }
        }
        /// <summary>
        /// The date and time are kept as text. Nothing here parses or checks the format, so it
        /// holds whatever the peer writes, up to 25 bytes.
        /// </summary>
        public String OrderDateTime
        {
            get { return Encoding.UTF8.GetString(orderDateTime).Trim('\0'); }
            set { orderDateTime = APIConstants.GetPreciseArrayForString(value, OrderDateTimeLength); }
        }
        public Int16 CustomerIDLength
        {
            get { return this.customerIDLength; }
            set { customerIDLength = value; }
        }
        public String CustomerID
        {
            get { return Encoding.UTF8.GetString(customerID).Trim('\0'); }
            set { customerID = APIConstants.GetPreciseArrayForString(value, CustomerIDLength); }
        }
        public Int16 DpClientIdLength
        {
            get { return this.dpClientIdLength; }
            set { dpClientIdLength = value; }
        }
        public String DpClientId
        {
            get { return Encoding.UTF8.GetString(dpClientId).Trim('\0'); }
            set { dpClientId = APIConstants.GetPreciseArrayForString(value, DpClientIdLength); }
        }
        public Int16 OrsOrderIDLength
        {
            get { return this.orsOrderIDLength; }
            set { orsOrderIDLength = value; }
        }
        public String OrsOrderID
        {
            get { return Encoding.UTF8.GetString(orsOrderID).Trim('\0'); }
            set { orsOrderID = APIConstants.GetPreciseArrayForString(value, OrsOrderIDLength); }
        }
        public Int16 ScripTokenLength
        {
            get { return this.scripTokenLength; }
            set { scripTokenLength = value; }
        }
        /// <summary>
        /// ScripToken is stored as 10 bytes of text, not as an Int32 slot. Numeric tokens travel as
        /// their digits.
        /// </summary>
        public String ScripToken
        {
            get { return Encoding.UTF8.GetString(scripToken).Trim('\0'); }
            set { scripToken = APIConstants.GetPreciseArrayForString(value, ScripTokenLength); }
        }
        public Int16 OrderTypeLength
        {
            get { return this.orderTypeLength; }
            set { orderTypeLength = value; }
        }
        public String OrderType
        {
            get { return Encoding.UTF8.GetString(orderType).Trim('\0'); }
            set { orderType = APIConstants.GetPreciseArrayForString(value, OrderTypeLength); }
        }
        public Int16 BuySellLength
        {
            get { return this.buySellLength; }
            set { buySellLength = value; }
        }
        /// <summary>
        /// BuySell is only two bytes wide, so any longer value cannot be carried in full in the
        /// record.
        /// </summary>
        public String BuySell
        {
            get { return Encoding.UTF8.GetString(buySell).Trim('\0'); }
            set { buySell = APIConstants.GetPreciseArrayForString(value, BuySellLength); }
        }
        /// <summary>
        /// The Int32 width properties have only a getter. Their four bytes are fixed, and unlike
        /// the string widths they cannot be changed through this class.
        /// </summary>
        public Int16 OrderQtyLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// The four bytes are converted by BitConverter.ToInt32 and BitConverter.GetBytes.
        /// Both ends must use the same byte order. Reading before the field is set or parsed passes
        /// a null array to the converter.
        /// </summary>
        public Int32 OrderQty
        {
            get { return BitConverter.ToInt32(orderQty, 0); }
            set { orderQty = BitConverter.GetBytes(value); }
        }
        public Int16 OrderExecutedQtyLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// Same four-byte BitConverter conversion as OrderQty, so the same byte-order and
        /// unset-slot rules apply.
        /// </summary>
        public Int32 OrderExecutedQty
        {
            get { return BitConverter.ToInt32(orderExecutedQty, 0); }
            set { orderExecutedQty = BitConverter.GetBytes(value); }
        }
        public Int16 OrderDisclosedQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderDisclosedQty
        {
            get { return BitConverter.ToInt32(orderDisclosedQty, 0); }
            set { orderDisclosedQty = BitConverter.GetBytes(value); }
        }
        public Int16 OrderMIFQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderMIFQty
        {
            get { return BitConverter.ToInt32(orderMIFQty, 0); }
            set { orderMIFQty = BitConverter.GetBytes(value); }
        }
        public Int16 OrderPriceLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// The price is stored as a raw Int32 with no scaling here. Any implied decimal places
        /// follow a convention shared with the peer and are not applied by this property.
        /// </summary>
        public Int32 OrderPrice
        {
            get { return BitConverter.ToInt32(orderPrice, 0); }
            set { orderPrice = BitConverter.GetBytes(value); }
        }
        public Int16 OrderTriggerPriceLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OrderTriggerPrice
        {
            get { return BitConverter.ToInt32(orderTriggerPrice, 0); }
            set { orderTriggerPrice = BitConverter.GetBytes(value); }
        }
        public Int16 RMSCodeLength
        {
            get { return this.rmsCodeLength; }
            set { rmsCodeLength = value; }
        }
        public String RMSCode
        {
            get { return Encoding.UTF8.GetString(rmsCode).Trim('\0'); }
            set { rmsCode = APIConstants.GetPreciseArrayForString(value, RMSCodeLength); }
        }
        public Int16 AfterHourLength
        {
            get { return this.afterHourLength; }
            set { afterHourLength = value; }
        }
        /// <summary>
        /// AfterHour is a one-byte slot, so it can hold at most a single one-byte UTF-8 character.
        /// </summary>
        public String AfterHour
        {
            get { return Encoding.UTF8.GetString(afterHour).Trim('\0'); }
            set { afterHour = APIConstants.GetPreciseArrayForString(value, AfterHourLength); }
        }
        public Int16 BranchTraderIDLength
        {
            get { return this.branchTraderIDLength; }
            set { branchTraderIDLength = value; }
        }
        public String BranchTraderID
        {
            get { return Encoding.UTF8.GetString(branchTraderID).Trim('\0'); }
            set { branchTraderID = APIConstants.GetPreciseArrayForString(value, BranchTraderIDLength); }
        }
        public Int16 AveragePriceLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// The average price is a raw Int32 like OrderPrice. No rounding or scaling happens in this
        /// class.
        /// </summary>
        public Int32 AveragePrice
        {
            get { return BitConverter.ToInt32(averagePrice, 0); }
            set { averagePrice = BitConverter.GetBytes(value); }
        }
        public Int16 RequestStatusLength
        {
            get { return this.requestStatusLength; }
            set { requestStatusLength = value; }
        }
        public String RequestStatus
        {
            get { return Encoding.UTF8.GetString(requestStatus).Trim('\0'); }
            set { requestStatus = APIConstants.GetPreciseArrayForString(value, RequestStatusLength); }
        }
        public Int16 GoodTillLength
        {
            get { return this.goodTillLength; }
            set { goodTillLength = value; }
        }
        public String GoodTill
        {
            get { return Encoding.UTF8.GetString(goodTill).Trim('\0'); }
            set { goodTill = APIConstants.GetPreciseArrayForString(value, GoodTillLength); }
        }
        public Int16 GoodTillDateLength
        {
            get { return this.goodTillDateLength; }
            set { goodTillDateLength = value; }
        }
        public String GoodTillDate
        {
            get { return Encoding.UTF8.GetString(goodTillDate).Trim('\0'); }
            set { goodTillDate = APIConstants.GetPreciseArrayForString(value, GoodTillDateLength); }
        }
        public Int16 DpIdLength
        {
            get { return this.dpIdLength; }
            set { dpIdLength = value; }
        }
        public String DpId
        {
            get { return Encoding.UTF8.GetString(dpId).Trim('\0'); }
            set { dpId = APIConstants.GetPreciseArrayForString(value, DpIdLength); }
        }
        public Int16 OrsExchangeMktCodeLength
        {
            get { return this.orsExchangeMktCodeLength; }
            set { orsExchangeMktCodeLength = value; }
        }
        public String OrsExchangeMktCode
        {
            get { return Encoding.UTF8.GetString(orsExchangeMktCode).Trim('\0'); }
            set { orsExchangeMktCode = APIConstants.GetPreciseArrayForString(value, OrsExchangeMktCodeLength); }
        }
        public Int16 ChannelCodeLength
        {
            get { return this.channelCodeLength; }
            set { channelCodeLength = value; }
        }
        public String ChannelCode
        {
            get { return Encoding.UTF8.GetString(channelCode).Trim('\0'); }
            set { channelCode = APIConstants.GetPreciseArrayForString(value, ChannelCodeLength); }
        }
        public Int16 ChannelUserLength
        {
            get { return this.channelUserLength; }
            set { channelUserLength = value; }
        }
        public String ChannelUser
        {
            get { return Encoding.UTF8.GetString(channelUser).Trim('\0'); }
            set { channelUser = APIConstants.GetPreciseArrayForString(value, ChannelUserLength); }
        }
        public Int16 LastModDateTimeLength
        {
            get { return this.lastModDateTimeLength; }
            set { lastModDateTimeLength = value; }
        }
        public String LastModDateTime
        {
            get { return Encoding.UTF8.GetString(lastModDateTime).Trim('\0'); }
            set { lastModDateTime = APIConstants.GetPreciseArrayForString(value, LastModDateTimeLength); }
        }
        public Int16 OpenQtyLength
        {
            get { return sizeof(Int32); }
        }
        public Int32 OpenQty
        {
            get { return BitConverter.ToInt32(openQty, 0); }
            set { openQty = BitConverter.GetBytes(value); }
        }
        public Int16 PvtOrderIndLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// PvtOrderInd travels as a full four-byte Int32, not as a one-byte text flag like
        /// AfterHour.
        /// </summary>
        public Int32 PvtOrderInd
        {
            get { return BitConverter.ToInt32(pvtOrderInd, 0); }
            set { pvtOrderInd = BitConverter.GetBytes(value); }
        }
        public Int16 ClientAccountLength
        {
            get { return this.clientAccountLength; }
            set { clientAccountLength = value; }
        }
        public String ClientAccount
        {
            get { return Encoding.UTF8.GetString(clientAccount).Trim('\0'); }
            set { clientAccount = APIConstants.GetPreciseArrayForString(value, ClientAccountLength); }
        }
        public Int16 ClientGroupLength
        {
            get { return this.clientGroupLength; }
            set { clientGroupLength = value; }
        }
        public String ClientGroup
        {
            get { return Encoding.UTF8.GetString(clientGroup).Trim('\0'); }
            set { clientGroup = APIConstants.GetPreciseArrayForString(value, ClientGroupLength); }
        }
        public Int16 OhEntryDateTimeLength
        {
            get { return this.ohEntryDateTimeLength; }
            set { ohEntryDateTimeLength = value; }
        }
        public String OhEntryDateTime
        {
            get { return Encoding.UTF8.GetString(ohEntryDateTime).Trim('\0'); }
            set { ohEntryDateTime = APIConstants.GetPreciseArrayForString(value, OhEntryDateTimeLength); }
        }
        public Int16 WebResponseTimeLength
        {
            get { return this.webResponseTimeLength; }
            set { webResponseTimeLength = value; }
        }
        public String WebResponseTime
        {
            get { return Encoding.UTF8.GetString(webResponseTime).Trim('\0'); }
            set { webResponseTime = APIConstants.GetPreciseArrayForString(value, WebResponseTimeLength); }
        }
        public Int16 FohExitDateTimeLength
        {
            get { return this.fohExitDateTimeLength; }
            set { fohExitDateTimeLength = value; }
        }
        public String FohExitDateTime
        {
            get { return Encoding.UTF8.GetString(fohExitDateTime).Trim('\0'); }
            set { fohExitDateTime = APIConstants.GetPreciseArrayForString(value, FohExitDateTimeLength); }
        }
        public Int16 ExchangeAckDateTimeLength
        {
            get { return this.exchangeAckDateTimeLength; }
            set { exchangeAckDateTimeLength = value; }
        }
        public String ExchangeAckDateTime
        {
            get { return Encoding.UTF8.GetString(exchangeAckDateTime).Trim('\0'); }
            set { exchangeAckDateTime = APIConstants.GetPreciseArrayForString(value, ExchangeAckDateTimeLength); }
        }
        public Int16 BrokerageLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// Brokerage is another raw Int32 slot with no scaling here.
        /// </summary>
        public Int32 Brokerage
        {
            get { return BitConverter.ToInt32(brokerage, 0); }
            set { brokerage = BitConverter.GetBytes(value); }
        }
        public Int16 ParticipantCodeLength
        {
            get { return this.participantCodeLength; }
            set { participantCodeLength = value; }
        }
        public String ParticipantCode
        {
            get { return Encoding.UTF8.GetString(participantCode).Trim('\0'); }
            set { participantCode = APIConstants.GetPreciseArrayForString(value, ParticipantCodeLength); }
        }
        public Int16 UpdateDateLength
        {
            get { return this.updateDateLength; }
            set { updateDateLength = value; }
        }
        public String UpdateDate
        {
            get { return Encoding.UTF8.GetString(updateDate).Trim('\0'); }
            set { updateDate = APIConstants.GetPreciseArrayForString(value, UpdateDateLength); }
        }
        public Int16 UpdateUserLength
        {
            get { return this.updateUserLength; }
            set { updateUserLength = value; }
        }
        public String UpdateUser
        {
            get { return Encoding.UTF8.GetString(updateUser).Trim('\0'); }
            set { updateUser = APIConstants.GetPreciseArrayForString(value, UpdateUserLength); }
        }
        public Int16 CALevelLength
        {
            get { return this.cALevelLength; }
            set { cALevelLength = value; }
        }
        public String CALevel
        {
            get { return Encoding.UTF8.GetString(cALevel).Trim('\0'); }
            set { cALevel = APIConstants.GetPreciseArrayForString(value, CALevelLength); }
        }
        public Int16 AllOrNoneLength
        {
            get { return this.allOrNoneLength; }
            set { allOrNoneLength = value; }
        }
        public String AllOrNone
        {
            get { return Encoding.UTF8.GetString(allOrNone).Trim('\0'); }
            set { allOrNone = APIConstants.GetPreciseArrayForString(value, AllOrNoneLength); }
        }
        public Int16 OpenOrCloseLength
        {
            get { return this.openOrCloseLength; }
            set { openOrCloseLength = value; }
        }
        public String OpenOrClose
        {
            get { return Encoding.UTF8.GetString(openOrClose).Trim('\0'); }
            set { openOrClose = APIConstants.GetPreciseArrayForString(value, OpenOrCloseLength); }
        }
        public Int16 FnoOrderTypeLength
        {
            get { return this.fnoOrderTypeLength; }
            set { fnoOrderTypeLength = value; }
        }
        public String FnoOrderType
        {
            get { return Encoding.UTF8.GetString(fnoOrderType).Trim('\0'); }
            set { fnoOrderType = APIConstants.GetPreciseArrayForString(value, FnoOrderTypeLength); }
        }
        public Int16 FnoSquareOffLength
        {
            get { return this.fnoSquareOffLength; }
            set { fnoSquareOffLength = value; }
        }
        public String FnoSquareOff
        {
            get { return Encoding.UTF8.GetString(fnoSquareOff).Trim('\0'); }
            set { fnoSquareOff = APIConstants.GetPreciseArrayForString(value, FnoSquareOffLength); }
        }
        public Int16 ProductCodeLength
        {
            get { return this.productCodeLength; }
            set { productCodeLength = value; }
        }
        /// <summary>
        /// ProductCode has the largest named width, 50 bytes, and it is the last named slot before
        /// reserved.
        /// </summary>
        public String ProductCode
        {
            get { return Encoding.UTF8.GetString(productCode).Trim('\0'); }
            set { productCode = APIConstants.GetPreciseArrayForString(value, ProductCodeLength); }
        }
        /// <summary>
        /// Sets every string width and ReservedLength. The Int32 widths need no assignment because
        /// their getters return 4. Both constructors call it first. The values must match the
        /// peer's layout byte for byte. Calling it again resets any widths a caller changed, but it
        /// does not resize slot arrays that are already set.
        /// </summary>
        private void AssigningLengths()
        {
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
            // ReservedLength is inherited. It gives the reserved tail 50 bytes, which ByteToStruct
            // reads and StructToByte writes after productCode.
            ReservedLength = 50;
        }
        /// <summary>
        /// Recomputes the total length from the current widths, allocates a fresh ExchangeStruct,
        /// writes the length prefix, and then copies each slot in the fixed order. The returned
        /// array is the one held in ExchangeStruct, so changes to it are seen through
        /// ExchangeStruct until the next call replaces it.
        /// </summary>
        public override byte[] StructToByte()
        {
            // index is the running write offset. Each copy is followed by an advance of the same
            // width, so index always points at the start of the next slot.
            Int32 index = 0;
            // The length is recomputed here so that width changes made after construction are
            // honored. With the default widths it is again 764.
            dataLength = sizeof(Int32) + ExchangeCodeLength + OrderStatusLength + OrderIDLength + ExchangeOrderIDLength + OrderDateTimeLength +
                        CustomerIDLength + DpClientIdLength + OrsOrderIDLength + ScripTokenLength + OrderTypeLength + BuySellLength + OrderQtyLength +
                        OrderExecutedQtyLength + OrderDisclosedQtyLength + OrderMIFQtyLength + OrderPriceLength + OrderTriggerPriceLength +
                        RMSCodeLength + AfterHourLength + BranchTraderIDLength + AveragePriceLength + RequestStatusLength + GoodTillLength +
                        GoodTillDateLength + DpIdLength + OrsExchangeMktCodeLength + ChannelCodeLength + ChannelUserLength + LastModDateTimeLength +
                        OpenQtyLength + PvtOrderIndLength + ClientAccountLength + ClientGroupLength + OhEntryDateTimeLength + WebResponseTimeLength +
                        FohExitDateTimeLength + ExchangeAckDateTimeLength + BrokerageLength + ParticipantCodeLength + UpdateDateLength + UpdateUserLength +
                        CALevelLength + AllOrNoneLength + OpenOrCloseLength + FnoOrderTypeLength + +FnoSquareOffLength + ProductCodeLength + ReservedLength;
            // A new byte array starts zero-filled, so any bytes not copied below stay 0.
            ExchangeStruct = new byte[dataLength];
            // The prefix holds the total length including its own four bytes, 764 rather than 760.
            // BitConverter.GetBytes writes it in the machine's byte order.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, index, sizeof(Int32));   

            index += sizeof(Int32);
            // Buffer.BlockCopy copies exactly the width. Extra bytes in a longer source array are
            // dropped, and a shorter source throws ArgumentException.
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

            // The Int32 slots copy the four-byte arrays made by BitConverter.GetBytes in the
            // setters or taken from a received buffer by ByteToStruct.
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

            // averagePrice is written between branchTraderID and requestStatus, matching the order
            // ByteToStruct reads. Moving it in only one of the two methods would shift every later
            // slot.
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

            // openQty and pvtOrderInd are adjacent Int32 slots, written at 337 and 341 with the
            // default widths.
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

            // brokerage is the last Int32 slot. Everything after it is text apart from the
            // reserved tail.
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


            // fnoSquareOff starts at 639 with the default widths and ends at 663.
            Buffer.BlockCopy(fnoSquareOff, 0, ExchangeStruct, index, FnoSquareOffLength);
            index += FnoSquareOffLength;

            // After productCode, index is 714 with the default widths, which is exactly where the
            // reserved tail begins.
            Buffer.BlockCopy(productCode, 0, ExchangeStruct, index, ProductCodeLength);
            index += ProductCodeLength;
    
            // reserved is the only slot allowed to be null. The if guards only the copy, so when
            // reserved is null the index still advances and the last 50 bytes stay zero.
            if (reserved != null)
            Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength); 
            index += ReservedLength;
            // When every copy matched its width, index now equals dataLength, 764 by default.
            return ExchangeStruct;
        }
        /// <summary>
        /// Reads the record back in exactly the order StructToByte writes it. The widths must
        /// already be assigned. Every slot is copied out of the buffer by APIConstants.GetByteArrayFromStructure, so
        /// each field owns its own array.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            // The prefix is stored into dataLength, but the walk below does not use it. Slot
            // positions come only from the assigned widths, so a record laid out with other widths
            // is read at those fixed offsets without any check here. BitConverter.ToInt32 throws
            // if the buffer holds fewer than four bytes.
            Int32 index = 0;
            dataLength = BitConverter.ToInt32(ByteStructure, index);
            index += sizeof(Int32);

            // Each slot is taken at the current index with that slot's width, starting at offset 4
            // right after the prefix.
            exchangeCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ExchangeCodeLength);
            index += ExchangeCodeLength;

            orderStatus = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderStatusLength);
            index += OrderStatusLength;

            orderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderIDLength);
            index += OrderIDLength;

            exchangeOrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ExchangeOrderIDLength);
            index += ExchangeOrderIDLength;

            orderDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderDateTimeLength);
            index += OrderDateTimeLength;

            customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, CustomerIDLength);
            index += CustomerIDLength;

            dpClientId = APIConstants.GetByteArrayFromStructure(ByteStructure, index, DpClientIdLength);
            index += DpClientIdLength;

            orsOrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrsOrderIDLength);
            index += OrsOrderIDLength;

            scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ScripTokenLength);
            index += ScripTokenLength;

            orderType = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderTypeLength);
            index += OrderTypeLength;

            buySell = APIConstants.GetByteArrayFromStructure(ByteStructure, index, BuySellLength);
            index += BuySellLength;

            // Int32 slots are taken as four raw bytes. Decoding waits until the getter calls
            // BitConverter.ToInt32.
            orderQty = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderQtyLength);
            index += OrderQtyLength;

            orderExecutedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderExecutedQtyLength);
            index += OrderExecutedQtyLength;

            orderDisclosedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderDisclosedQtyLength);
            index += OrderDisclosedQtyLength;

            orderMIFQty = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderMIFQtyLength);
            index += OrderMIFQtyLength;

            orderPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderPriceLength);
            index += OrderPriceLength;

            orderTriggerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrderTriggerPriceLength);
            index += OrderTriggerPriceLength;

            rmsCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, RMSCodeLength);
            index += RMSCodeLength;

            afterHour = APIConstants.GetByteArrayFromStructure(ByteStructure, index, AfterHourLength);
            index += AfterHourLength;

            branchTraderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, BranchTraderIDLength);
            index += BranchTraderIDLength;

            averagePrice = APIConstants.GetByteArrayFromStructure(ByteStructure, index, AveragePriceLength);
            index += AveragePriceLength;

            requestStatus = APIConstants.GetByteArrayFromStructure(ByteStructure, index, RequestStatusLength);
            index += RequestStatusLength;

            goodTill = APIConstants.GetByteArrayFromStructure(ByteStructure, index, GoodTillLength);
            index += GoodTillLength;

            goodTillDate = APIConstants.GetByteArrayFromStructure(ByteStructure, index, GoodTillDateLength);
            index += GoodTillDateLength;

            dpId = APIConstants.GetByteArrayFromStructure(ByteStructure, index, DpIdLength);
            index += DpIdLength;

            orsExchangeMktCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OrsExchangeMktCodeLength);
            index += OrsExchangeMktCodeLength;

            channelCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ChannelCodeLength);
            index += ChannelCodeLength;

            channelUser = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ChannelUserLength);
            index += ChannelUserLength;

            lastModDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, LastModDateTimeLength);
            index += LastModDateTimeLength;

            openQty = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OpenQtyLength);
            index += OpenQtyLength;

            pvtOrderInd = APIConstants.GetByteArrayFromStructure(ByteStructure, index, PvtOrderIndLength);
            index += PvtOrderIndLength;

            clientAccount = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ClientAccountLength);
            index += ClientAccountLength;

            clientGroup = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ClientGroupLength);
            index += ClientGroupLength;

            ohEntryDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OhEntryDateTimeLength);
            index += OhEntryDateTimeLength;

            webResponseTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, WebResponseTimeLength);
            index += WebResponseTimeLength;

            fohExitDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, FohExitDateTimeLength);
            index += FohExitDateTimeLength;

            exchangeAckDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ExchangeAckDateTimeLength);
            index += ExchangeAckDateTimeLength;

            brokerage = APIConstants.GetByteArrayFromStructure(ByteStructure, index, BrokerageLength);
            index += BrokerageLength;

            participantCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ParticipantCodeLength);
            index += ParticipantCodeLength;

            updateDate = APIConstants.GetByteArrayFromStructure(ByteStructure, index, UpdateDateLength);
            index += UpdateDateLength;

            updateUser = APIConstants.GetByteArrayFromStructure(ByteStructure, index, UpdateUserLength);
            index += UpdateUserLength;

            cALevel = APIConstants.GetByteArrayFromStructure(ByteStructure, index, CALevelLength);
            index += CALevelLength;

            allOrNone = APIConstants.GetByteArrayFromStructure(ByteStructure, index, AllOrNoneLength);
            index += AllOrNoneLength;

            openOrClose = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OpenOrCloseLength);
            index += OpenOrCloseLength;

            // This line and the next two pass the backing width fields rather than the properties.
            // Those property getters return the same fields, so the offsets are identical.
            fnoOrderType = APIConstants.GetByteArrayFromStructure(ByteStructure, index, fnoOrderTypeLength);
            index += FnoOrderTypeLength;

            fnoSquareOff = APIConstants.GetByteArrayFromStructure(ByteStructure, index, fnoSquareOffLength);
            index += FnoSquareOffLength;

            productCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, productCodeLength);
            index += ProductCodeLength;

            // reserved is read as well, so a parsed record keeps its 50-byte tail and StructToByte
            // writes it back unchanged.
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);
            index += ReservedLength;
  
        }
        /// <summary>
        /// A single-line dump for logs. It starts with GetStructInfo's header, then each label and
        /// value with no separator between entries, and ends with Pelralix.TradeTiger.Global.Constants.CaratSeperator[0]. Every getter is
        /// called, so each field must have been set or parsed first, or the decode throws.
        /// </summary>
        public override string ToString()
        {
            // Every getter called below decodes the raw slot bytes, so the dump shows the trimmed
            // text and decimal Int32 values, not the stored bytes.
            StringBuilder value = new StringBuilder();
            value.Append(GetStructInfo());
            // DataLength is printed as the inherited value currently holds it, whether it was set
            // by the first constructor's sum or by a later method.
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
            // The Int32 slots are appended through string concatenation, which formats each value
            // in decimal.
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
            value.Append("FnoSquareOff:" + FnoSquareOff);
            value.Append("ProductCode:" + ProductCode);
            // reserved is decoded with Encoding.Default rather than UTF-8 and is not trimmed, so
            // an all-zero tail appears as NUL characters. A null reserved prints as empty.
            value.Append("Reserved:" + ((reserved == null) ? String.Empty : System.Text.Encoding.Default.GetString(reserved)));
            // Pelralix.TradeTiger.Global.Constants.CaratSeperator[0] ends one record's dump, so several dumps can be joined and later
            // split.
            value.Append(Pelralix.TradeTiger.Global.Constants.CaratSeperator[0]);
            return value.ToString();
        }
        /// <summary>
        /// Builds a header of name, type and value triples, followed by the class name. 0x1F (ASCII
        /// unit separator) goes before the name and 0x1E (ASCII record separator) after it.
        /// TransCode is inherited and is printed as the type id.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder value = new StringBuilder();
            // No delimiter follows the DataLength value, so with the default widths the text reads
            // "DataLength,Int32,764" directly followed by "TypeId,Int32,".
            value.Append("DataLength,Int32," + DataLength.ToString());
            value.Append("TypeId,Int32," + TransCode.ToString());
            // The unit separator sets the class name apart from the preceding triples.
            value.Append('\u001F');
            value.Append("DerivativeOrderDetailsReport");
            // The record separator ends the header, so ToString's field list follows it directly.
            value.Append('\u001E');
            return value.ToString();
        }
    }

}
