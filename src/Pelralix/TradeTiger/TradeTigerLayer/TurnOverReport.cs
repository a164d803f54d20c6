/*
 * Converts one turnover report message between a fixed-layout byte block and typed properties.
 * Every field is kept as raw bytes: text fields are ASCII with a per-instance width that
 * ReserveBytes sets, and integer fields are four-byte values produced by BitConverter.
 * StructToByte writes a leading length and then each field in declaration order, advancing one
 * running offset. ByteToStruct reads the fields back with the same offsets, so the two methods
 * must be changed together whenever a field is added, moved or resized. Both constructors call
 * ReserveBytes first, because the widths drive dataLength and both conversions.
 */
using System;
using System.Linq;
using System.Text;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// TurnOver Report Structure
    /// </summary>
    public class TurnOverReport : BaseStructure
    {
        /// <summary>
        /// Width in bytes of the exchange text. It starts at 0 like any short field, and
        /// ReserveBytes sets it to 2. The setter, StructToByte and ByteToStruct all read it.
        /// </summary>
        short exchangeLength;            
        //fields will be stored as short and bytes, short for length of the respective value and byte[] for storing value
        byte[] exchange;
        /// <summary>
        /// The text widths are instance fields that can be changed through their setters. The
        /// integer widths are fixed properties that return sizeof(Int32) and have no setters.
        /// </summary>
        short customerIDLength;
        byte[] customerID;
        short scripTokenLength;
        byte[] scripToken;
        short s2KIDLength;
        byte[] s2KID;
        /// <summary>
        /// Each integer field is a four-byte array from BitConverter and stays null until its
        /// property is assigned or ByteToStruct fills it. StructToByte skips a null array and
        /// leaves zeros at its offset.
        /// </summary>
        byte[] openQty;
        byte[] buyQty;
        byte[] sellQty;
        byte[] netQty;
        byte[] openingRate;
        byte[] buyRate;
        byte[] saleRate;
        byte[] netRate;
        byte[] intradayRate;
        byte[] intradayQty;
        byte[] sqOffQty;
        byte[] prevClose;
        byte[] mktPrice;
        byte[] mtm;
        byte[] bpl;
        /// <summary>
        /// Width of the statement date text, set to 25 by ReserveBytes. In the layout it sits after
        /// the fifteen integers that start at openQty and before openSettMTM.
        /// </summary>
        short statementDateLength;
        byte[] statementDate;
        byte[] openSettMTM;
        byte[] netSettledMTM;
        byte[] bookedSettledMTM;
        byte[] totalMTM;
        byte[] totalBpl;
        /// <summary>
        /// Width of the last text field, set to 15 by ReserveBytes. Only the reserved block follows
        /// it in the layout.
        /// </summary>
        short invstTypeLength;
        byte[] invstType;
        /// <summary>
        /// Builds an empty message with the fixed widths and computes dataLength. The twenty
        /// integer fields take 20 × 4 = 80 bytes and the text fields take 72, so dataLength is 152
        /// bytes plus DataLengthsLength plus ReservedLength.
        /// </summary>
        public TurnOverReport()
        {
            // This must run before the sum below. Without it the six text widths are still 0, so
            // dataLength would count only the 80 integer bytes plus DataLengthsLength and
            // ReservedLength.
            this.ReserveBytes();
            //Calculate datalength field
            dataLength = DataLengthsLength + ExchangeLength + CustomerIDLength + ScripTokenLength + S2KIDLength + OpenQtyLength
                + BuyQtyLength + SellQtyLength + NetQtyLength + OpeningRateLength + BuyRateLength + SaleRateLength + NetRateLength
                + IntradayRateLength + IntradayQtyLength + SqOffQtyLength + PrevCloseLength + MktPriceLength + MTMLength + BplLength
                + StatementDateLength + OpenSettMTMLength + NetSettledMTMLength + BookedSettledMTMLength + TotalMTMLength + TotalBplLength
                + InvstTypeLength + ReservedLength;
        }
        /// <summary>
        /// Builds the report from a received block. ReserveBytes must run first because
        /// ByteToStruct slices the block by the current widths. Here dataLength is taken from the
        /// block itself and is not recomputed.
        /// </summary>
        public TurnOverReport(byte[] data)
        {
            this.ReserveBytes();
            this.ByteToStruct(data);
        }
        #region Properties
        /// <summary>
        /// Changing this width affects later assignments to Exchange, the next StructToByte, and
        /// any later ByteToStruct. Arrays that are already stored keep their old size.
        /// </summary>
        public short ExchangeLength
        {
            get { return this.exchangeLength; }
            set { this.exchangeLength = value; }
        }
        /// <summary>
        /// The getter decodes ASCII and strips trailing zero bytes, so padding is not returned. The
        /// setter sizes the array by ExchangeLength, so the width must be set before the string is
        /// assigned. The getter needs the array to be present, either from the setter or from
        /// ByteToStruct.
        /// </summary>
        public string Exchange
        {
            get { return Encoding.ASCII.GetString(this.exchange).TrimEnd('\0'); }
            set { this.exchange = APIConstants.GetPreciseArrayForString(value, ExchangeLength); }
        }
        public short CustomerIDLength
        {
            get { return this.customerIDLength; }
            set { this.customerIDLength = value; }
        }
        /// <summary>
        /// Example: a 10-byte customerID that holds 6 characters followed by 4 zero bytes reads
        /// back as the 6-character string. The setter uses CustomerIDLength, which is 10 after
        /// ReserveBytes.
        /// </summary>
        public string CustomerID
        {
            get { return Encoding.ASCII.GetString(this.customerID).TrimEnd('\0'); }
            set { this.customerID = APIConstants.GetPreciseArrayForString(value, CustomerIDLength); }
        }
        public short ScripTokenLength
        {
            get { return this.scripTokenLength; }
            set { this.scripTokenLength = value; }
        }
        public string ScripToken
        {
            get { return Encoding.ASCII.GetString(this.scripToken).TrimEnd('\0'); }
            set { this.scripToken = APIConstants.GetPreciseArrayForString(value, ScripTokenLength); }
        }
        public short S2KIDLength
        {
            get { return this.s2KIDLength; }
            set { this.s2KIDLength = value; }
        }
        public string S2KID
        {
            get { return Encoding.ASCII.GetString(this.s2KID).TrimEnd('\0'); }
            set { this.s2KID = APIConstants.GetPreciseArrayForString(value, S2KIDLength); }
        }
        /// <summary>
        /// Always 4, because sizeof(Int32) is a compile-time constant. StructToByte and
        /// ByteToStruct add this to the offset the same way they add the settable text widths.
        /// </summary>
        public short OpenQtyLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// The value is stored as BitConverter.GetBytes output, so it uses the host's byte order.
        /// On a little-endian machine 1000 is stored as E8 03 00 00, and ToInt32 reverses the
        /// conversion.
        /// </summary>
        public int OpenQty
        {
            get { return BitConverter.ToInt32(this.openQty, 0); }
            set { this.openQty = BitConverter.GetBytes(value); }
        }
        public short BuyQtyLength
        {
            get { return sizeof(Int32); }
        }
        public int BuyQty
        {
            get { return BitConverter.ToInt32(this.buyQty, 0); }
            set { this.buyQty = BitConverter.GetBytes(value); }
        }
        public short SellQtyLength
        {
            get { return sizeof(Int32); }
        }
        public int SellQty
        {
            get { return BitConverter.ToInt32(this.sellQty, 0); }
            set { this.sellQty = BitConverter.GetBytes(value); }
        }
        public short NetQtyLength
        {
            get { return sizeof(Int32); }
        }
        public int NetQty
        {
            get { return BitConverter.ToInt32(this.netQty, 0); }
            set { this.netQty = BitConverter.GetBytes(value); }
        }
        public short OpeningRateLength
        {
            get { return sizeof(Int32); }
        }
        public int OpeningRate
        {
            get { return BitConverter.ToInt32(this.openingRate, 0); }
            set { this.openingRate = BitConverter.GetBytes(value); }
        }
        public short BuyRateLength
        {
            get { return sizeof(Int32); }
        }
        public int BuyRate
        {
            get { return BitConverter.ToInt32(this.buyRate, 0); }
            set { this.buyRate = BitConverter.GetBytes(value); }
        }
        public short SaleRateLength
        {
            get { return sizeof(Int32); }
        }
        public int SaleRate
        {
            get { return BitConverter.ToInt32(this.saleRate, 0); }
            set { this.saleRate = BitConverter.GetBytes(value); }
        }
        public short NetRateLength
        {
            get { return sizeof(Int32); }
        }
        public int NetRate
        {
            get { return BitConverter.ToInt32(this.netRate, 0); }
            set { this.netRate = BitConverter.GetBytes(value); }
        }
        public short IntradayRateLength
        {
            get { return sizeof(Int32); }
        }
        public int IntradayRate
        {
            get { return BitConverter.ToInt32(this.intradayRate, 0); }
            set { this.intradayRate = BitConverter.GetBytes(value); }
        }
        public short IntradayQtyLength
        {
            get { return sizeof(Int32); }
        }
        public int IntradayQty
        {
            get { return BitConverter.ToInt32(this.intradayQty, 0); }
            set { this.intradayQty = BitConverter.GetBytes(value); }
        }
        public short SqOffQtyLength
        {
            get { return sizeof(Int32); }
        }
        public int SqOffQty
        {
            get { return BitConverter.ToInt32(this.sqOffQty, 0); }
            set { this.sqOffQty = BitConverter.GetBytes(value); }
        }
        public short PrevCloseLength
        {
            get { return sizeof(Int32); }
        }
        public int PrevClose
        {
            get { return BitConverter.ToInt32(this.prevClose, 0); }
            set { this.prevClose = BitConverter.GetBytes(value); }
        }
        public short MktPriceLength
        {
            get { return sizeof(Int32); }
        }
        public int MktPrice
        {
            get { return BitConverter.ToInt32(this.mktPrice, 0); }
            set { this.mktPrice = BitConverter.GetBytes(value); }
        }
        public short MTMLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// Same four-byte encoding as the other integers. ToString reads this only when the array
        /// is non-null.
        /// </summary>
        public int MTM
        {
            get { return BitConverter.ToInt32(this.mtm, 0); }
            set { this.mtm = BitConverter.GetBytes(value); }
        }
        public short BplLength
        {
            get { return sizeof(Int32); }
        }
        public int Bpl
        {
            get { return BitConverter.ToInt32(this.bpl, 0); }
            set { this.bpl = BitConverter.GetBytes(value); }
        }
        /// <summary>
        /// Like the other text widths, this is set by ReserveBytes and read by the StatementDate
        /// setter and by both conversions.
        /// </summary>
        public short StatementDateLength
        {
            get { return this.statementDateLength; }
            set { this.statementDateLength = value; }
        }
        /// <summary>
        /// The date is kept as plain text and is never parsed into a DateTime. Trailing zero bytes
        /// are trimmed on read.
        /// </summary>
        public string StatementDate
        {
            get { return Encoding.ASCII.GetString(this.statementDate).TrimEnd('\0'); }
            set { this.statementDate = APIConstants.GetPreciseArrayForString(value, StatementDateLength); }
        }
        public short OpenSettMTMLength
        {
            get { return sizeof(Int32); }
        }
        /// <summary>
        /// Begins the group of five integers that follows statementDate, all stored in four bytes
        /// each.
        /// </summary>
        public int OpenSettMTM
        {
            get { return BitConverter.ToInt32(this.openSettMTM, 0); }
            set { this.openSettMTM = BitConverter.GetBytes(value); }
        }
        public short NetSettledMTMLength
        {
            get { return sizeof(Int32); }
        }
        public int NetSettledMTM
        {
            get { return BitConverter.ToInt32(this.netSettledMTM, 0); }
            set { this.netSettledMTM = BitConverter.GetBytes(value); }
        }
        public short BookedSettledMTMLength
        {
            get { return sizeof(Int32); }
        }
        public int BookedSettledMTM
        {
            get { return BitConverter.ToInt32(this.bookedSettledMTM, 0); }
            set { this.bookedSettledMTM = BitConverter.GetBytes(value); }
        }
        public short TotalMTMLength
        {
            get { return sizeof(Int32); }
        }
        public int TotalMTM
        {
            get { return BitConverter.ToInt32(this.totalMTM, 0); }
            set { this.totalMTM = BitConverter.GetBytes(value); }
        }
        public short TotalBplLength
        {
            get { return sizeof(Int32); }
        }
        public int TotalBpl
        {
            get { return BitConverter.ToInt32(this.totalBpl, 0); }
            set { this.totalBpl = BitConverter.GetBytes(value); }
        }
        public short InvstTypeLength
        {
            get { return this.invstTypeLength; }
            set { this.invstTypeLength = value; }
        }
        /// <summary>
        /// Last text field. Its setter uses InvstTypeLength, which ReserveBytes sets to 15.
        /// </summary>
        public string InvstType
        {
            get { return Encoding.ASCII.GetString(this.invstType).TrimEnd('\0'); }
            set { this.invstType = APIConstants.GetPreciseArrayForString(value, InvstTypeLength); }
        }
        #endregion  Properties
        #region StructureBytes
        /// <summary>
        /// Sets only the six text widths, which sum to 2 + 10 + 10 + 10 + 25 + 15 = 72. Calling it
        /// again resets any width that was changed through a setter. Arrays that were already
        /// assigned are not resized.
        /// </summary>
        void ReserveBytes()
        {
            this.ExchangeLength = 2;
            this.CustomerIDLength = 10;
            this.ScripTokenLength = 10;
            this.S2KIDLength = 10;
            this.StatementDateLength = 25;
            this.InvstTypeLength = 15;
        }
        /// <summary>
        /// Recomputes dataLength from the current widths, so a width changed after construction is
        /// reflected. Unlike the other fields, exchange is copied with no null check, so Exchange
        /// must be assigned before this call. Each text array must hold at least its width in
        /// bytes. This holds when the string is assigned after its width is set.
        /// </summary>
        public override byte[] StructToByte()
        {
            int ptrStart = 0;
            //Calculate datalength field
            dataLength = DataLengthsLength + ExchangeLength + CustomerIDLength + ScripTokenLength + S2KIDLength + OpenQtyLength
                + BuyQtyLength + SellQtyLength + NetQtyLength + OpeningRateLength + BuyRateLength + SaleRateLength + NetRateLength
                + IntradayRateLength + IntradayQtyLength + SqOffQtyLength + PrevCloseLength + MktPriceLength + MTMLength + BplLength
                + StatementDateLength + OpenSettMTMLength + NetSettledMTMLength + BookedSettledMTMLength + TotalMTMLength + TotalBplLength
                + InvstTypeLength + ReservedLength;
            // A new array is allocated on every call. C# zero-fills it, so any field that is
            // skipped below stays zero. Its size includes the leading length itself.
            ExchangeStruct = new byte[dataLength];
            //Data Length
            Buffer.BlockCopy(BitConverter.GetBytes(this.dataLength), 0, ExchangeStruct, ptrStart, DataLengthsLength);
            // The length prefix takes DataLengthsLength bytes, which is also where ByteToStruct
            // starts reading the fields.
            ptrStart += DataLengthsLength;
            //Exchange LENGTH
            Buffer.BlockCopy(this.exchange, 0, ExchangeStruct, ptrStart, this.ExchangeLength);
            ptrStart += this.ExchangeLength;
            //CustomerID LENGTH
            if (this.customerID != null){
                Buffer.BlockCopy(this.customerID, 0, ExchangeStruct, ptrStart, this.CustomerIDLength);
            }
            // The pointer advances whether or not the field was copied. This keeps the offset of
            // every later field fixed when an earlier one is null.
            ptrStart += this.CustomerIDLength;
            //ScripToken LENGTH
            if (this.scripToken != null){
                Buffer.BlockCopy(this.scripToken, 0, ExchangeStruct, ptrStart, this.ScripTokenLength);
            }
            ptrStart += this.ScripTokenLength;
            //S2KID LENGTH
            if (this.s2KID != null){
                Buffer.BlockCopy(this.s2KID, 0, ExchangeStruct, ptrStart, this.S2KIDLength);
            }
            ptrStart += this.S2KIDLength;
            //OpenQty
            if (this.openQty != null){
                Buffer.BlockCopy(this.openQty, 0, ExchangeStruct, ptrStart, this.OpenQtyLength);
            }
            // Integer fields begin here. Each one advances the offset by exactly 4.
            ptrStart += this.OpenQtyLength;
            //BuyQty
            if (this.buyQty != null){
                Buffer.BlockCopy(this.buyQty, 0, ExchangeStruct, ptrStart, this.BuyQtyLength);
            }
            ptrStart += this.BuyQtyLength;
            //SellQty
            if (this.sellQty != null){
                Buffer.BlockCopy(this.sellQty, 0, ExchangeStruct, ptrStart, this.SellQtyLength);
            }
            ptrStart += this.SellQtyLength;
            //NetQty
            if (this.netQty != null){
                Buffer.BlockCopy(this.netQty, 0, ExchangeStruct, ptrStart, this.NetQtyLength);
            }
            ptrStart += this.NetQtyLength;
            //OpeningRate
            if (this.openingRate != null){
                Buffer.BlockCopy(this.openingRate, 0, ExchangeStruct, ptrStart, this.OpeningRateLength);
            }
            ptrStart += this.OpeningRateLength;
            //BuyRate
            if (this.buyRate != null){
                Buffer.BlockCopy(this.buyRate, 0, ExchangeStruct, ptrStart, this.BuyRateLength);
            }
            ptrStart += this.BuyRateLength;
            //SaleRate
            if (this.saleRate != null){
                Buffer.BlockCopy(this.saleRate, 0, ExchangeStruct, ptrStart, this.SaleRateLength);
            }
            ptrStart += this.SaleRateLength;
            //NetRate
            if (this.netRate != null){
                Buffer.BlockCopy(this.netRate, 0, ExchangeStruct, ptrStart, this.NetRateLength);
            }
            ptrStart += this.NetRateLength;
            //IntradayRate
            if (this.intradayRate != null){
                Buffer.BlockCopy(this.intradayRate, 0, ExchangeStruct, ptrStart, this.IntradayRateLength);
            }
            ptrStart += this.IntradayRateLength;
            //IntradayQty
            if (this.intradayQty != null){
                Buffer.BlockCopy(this.intradayQty, 0, ExchangeStruct, ptrStart, this.IntradayQtyLength);
            }
            ptrStart += this.IntradayQtyLength;
            //SqOffQty
            if (this.sqOffQty != null){
                Buffer.BlockCopy(this.sqOffQty, 0, ExchangeStruct, ptrStart, this.SqOffQtyLength);
            }
            ptrStart += this.SqOffQtyLength;
            //PrevClose
            if (this.prevClose != null){
                Buffer.BlockCopy(this.prevClose, 0, ExchangeStruct, ptrStart, this.PrevCloseLength);
            }
            ptrStart += this.PrevCloseLength;
            //MktPrice
            if (this.mktPrice != null){
                Buffer.BlockCopy(this.mktPrice, 0, ExchangeStruct, ptrStart, this.MktPriceLength);
            }
            ptrStart += this.MktPriceLength;
            //MTM
            if (this.mtm != null){
                Buffer.BlockCopy(this.mtm, 0, ExchangeStruct, ptrStart, this.MTMLength);
            }
            ptrStart += this.MTMLength;
            //Bpl
            if (this.bpl != null){
                Buffer.BlockCopy(this.bpl, 0, ExchangeStruct, ptrStart, this.BplLength);
            }
            ptrStart += this.BplLength;
            //StatementDate LENGTH
            if (this.statementDate != null){
                // Copies StatementDateLength bytes from the stored array, 25 unless changed. The
                // array must be at least that long.
                Buffer.BlockCopy(this.statementDate, 0, ExchangeStruct, ptrStart, this.StatementDateLength);
            }
            ptrStart += this.StatementDateLength;
            //OpenSettMTM
            if (this.openSettMTM != null){
                Buffer.BlockCopy(this.openSettMTM, 0, ExchangeStruct, ptrStart, this.OpenSettMTMLength);
            }
            ptrStart += this.OpenSettMTMLength;
            //NetSettledMTM
            if (this.netSettledMTM != null){
                Buffer.BlockCopy(this.netSettledMTM, 0, ExchangeStruct, ptrStart, this.NetSettledMTMLength);
            }
            ptrStart += this.NetSettledMTMLength;
            //BookedSettledMTM
            if (this.bookedSettledMTM != null){
                Buffer.BlockCopy(this.bookedSettledMTM, 0, ExchangeStruct, ptrStart, this.BookedSettledMTMLength);
            }
            ptrStart += this.BookedSettledMTMLength;
            //TotalMTM
            if (this.totalMTM != null){
                Buffer.BlockCopy(this.totalMTM, 0, ExchangeStruct, ptrStart, this.TotalMTMLength);
            }
            ptrStart += this.TotalMTMLength;
            //TotalBpl
            if (this.totalBpl != null){
                Buffer.BlockCopy(this.totalBpl, 0, ExchangeStruct, ptrStart, this.TotalBplLength);
            }
            ptrStart += this.TotalBplLength;
            //InvstType LENGTH
            if (this.invstType != null){
                Buffer.BlockCopy(this.invstType, 0, ExchangeStruct, ptrStart, this.InvstTypeLength);
            }
            // After this field the offset is DataLengthsLength + 152, where the reserved block
            // from BaseStructure begins.
            ptrStart += this.InvstTypeLength;
            //Reserved
            if (this.reserved != null){
                Buffer.BlockCopy(this.reserved, 0, ExchangeStruct, ptrStart, this.ReservedLength);
            }
            // The running offset now equals dataLength, because it added the same widths in the
            // same order as the sum above.
            ptrStart += this.ReservedLength;
            // Returns the same array that was just stored in ExchangeStruct. The next call
            // replaces it with a new one.
            return this.ExchangeStruct;
        }
        /// <summary>
        /// Reads the fields back in the same order StructToByte writes them. Each field's offset is
        /// the sum of the widths of all the fields before it. For example, customerID starts at
        /// DataLengthsLength + 2, and openQty starts at DataLengthsLength + 32.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int ptrStart = 0;
            // The stored length is read as a 32-bit integer from the start of the block. The
            // pointer then skips DataLengthsLength, so the offsets of the remaining fields depend on
            // that constant and not on the value that was read.
            this.dataLength = BitConverter.ToInt32(ByteStructure, ptrStart);
            ptrStart += DataLengthsLength;
            // The slice widths come from the current length properties, so values set by
            // ReserveBytes or by the setters decide how the block is cut.
            this.exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.ExchangeLength);
            ptrStart += this.ExchangeLength;
            this.customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.CustomerIDLength);
            ptrStart += this.CustomerIDLength;
            this.scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.ScripTokenLength);
            ptrStart += this.ScripTokenLength;
            this.s2KID = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.S2KIDLength);
            ptrStart += this.S2KIDLength;
            // Each integer is read as a four-byte slice. The property getter converts it with
            // BitConverter.ToInt32 when it is read.
            this.openQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.OpenQtyLength);
            ptrStart += this.OpenQtyLength;
            this.buyQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.BuyQtyLength);
            ptrStart += this.BuyQtyLength;
            this.sellQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.SellQtyLength);
            ptrStart += this.SellQtyLength;
            this.netQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.NetQtyLength);
            ptrStart += this.NetQtyLength;
            this.openingRate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.OpeningRateLength);
            ptrStart += this.OpeningRateLength;
            this.buyRate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.BuyRateLength);
            ptrStart += this.BuyRateLength;
            this.saleRate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.SaleRateLength);
            ptrStart += this.SaleRateLength;
            this.netRate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.NetRateLength);
            ptrStart += this.NetRateLength;
            this.intradayRate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.IntradayRateLength);
            ptrStart += this.IntradayRateLength;
            this.intradayQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.IntradayQtyLength);
            ptrStart += this.IntradayQtyLength;
            this.sqOffQty = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.SqOffQtyLength);
            ptrStart += this.SqOffQtyLength;
            this.prevClose = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.PrevCloseLength);
            ptrStart += this.PrevCloseLength;
            this.mktPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.MktPriceLength);
            ptrStart += this.MktPriceLength;
            this.mtm = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.MTMLength);
            ptrStart += this.MTMLength;
            this.bpl = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.BplLength);
            ptrStart += this.BplLength;
            // Offset here is DataLengthsLength + 92: 32 bytes of leading text plus fifteen
            // integers of 4 bytes each.
            this.statementDate = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.StatementDateLength);
            ptrStart += this.StatementDateLength;
            this.openSettMTM = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.OpenSettMTMLength);
            ptrStart += this.OpenSettMTMLength;
            this.netSettledMTM = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.NetSettledMTMLength);
            ptrStart += this.NetSettledMTMLength;
            this.bookedSettledMTM = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.BookedSettledMTMLength);
            ptrStart += this.BookedSettledMTMLength;
            this.totalMTM = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.TotalMTMLength);
            ptrStart += this.TotalMTMLength;
            this.totalBpl = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.TotalBplLength);
            ptrStart += this.TotalBplLength;
            // Offset here is DataLengthsLength + 137: 92 + 25 date bytes + five integers of 4
            // bytes each.
            this.invstType = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.InvstTypeLength);
            ptrStart += this.InvstTypeLength;
            // The reserved block starts at DataLengthsLength + 152 and is ReservedLength bytes
            // long. It fills the base class's reserved field.
            this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, ptrStart, this.ReservedLength);
            ptrStart += this.ReservedLength;
        }
        #endregion StructureBytes
        /// <summary>
        /// Builds a single line of label and value pairs. Fields from Exchange through MktPrice are
        /// read directly, so their arrays must be set. From MTM onward each value is appended only
        /// when its array is non-null, otherwise just the label appears.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Shows the stored dataLength, which is either computed by the default constructor or
            // StructToByte, or read from the block by ByteToStruct.
            sb.Append("Data Length: " + Convert.ToString(dataLength));
            sb.Append(" Exchange: " + Exchange); sb.Append(" CustomerID: " + CustomerID); sb.Append(" ScripToken: " + ScripToken); sb.Append(" S2KID: " + S2KID);
            sb.Append(" OpenQty: " + OpenQty); sb.Append(" BuyQty: " + BuyQty); sb.Append(" SellQty: " + SellQty); sb.Append(" NetQty: " + NetQty);
            sb.Append(" OpeningRate: " + OpeningRate); sb.Append(" BuyRate: " + BuyRate); sb.Append(" SaleRate: " + SaleRate); sb.Append(" NetRate: " + NetRate);
            sb.Append(" IntradayRate: " + IntradayRate); sb.Append(" IntradayQty: " + IntradayQty); sb.Append(" SqOffQty: " + SqOffQty); sb.Append(" PrevClose: " + PrevClose);
            sb.Append(" MktPrice: " + MktPrice);
            // For a null array only the label is written, for example " MTM: " followed directly
            // by " Bpl: ".
            sb.Append(" MTM: ");
            if (this.mtm != null)
            {
                sb.Append(this.MTM);
            }
            sb.Append(" Bpl: ");
            if (this.bpl != null)
            {
                sb.Append(this.Bpl);
            }
            sb.Append(" StatementDate: ");
            if (this.statementDate != null)
            {
                sb.Append(this.StatementDate);
            }
            sb.Append(" OpenSettMTM: ");
            if (this.openSettMTM != null)
            {
                sb.Append(this.OpenSettMTM);
            }
            sb.Append(" NetSettledMTM: ");
            if (this.netSettledMTM != null)
            {
                sb.Append(this.NetSettledMTM);
            }
            sb.Append(" BookedSettledMTM: ");
            if (this.bookedSettledMTM != null)
            {
                sb.Append(this.BookedSettledMTM);
            }
            sb.Append(" TotalMTM: ");
            if (this.totalMTM != null)
            {
                sb.Append(this.TotalMTM);
            }
            sb.Append(" TotalBpl: ");
            if (this.totalBpl != null)
            {
                sb.Append(this.TotalBpl);
            }
            sb.Append(" InvstType: ");
            if (this.invstType != null)
            {
                sb.Append(this.InvstType);
            }
            // Reserved and reserved are inherited from BaseStructure.
            sb.Append(" ReservedField: ");
            // The value is read through the inherited Reserved property only when the underlying
            // array exists.
            if (this.reserved != null)
            {
                sb.Append(this.Reserved);
            }
            sb.Append(" ");
            return sb.ToString();
        }
        /// <summary>
        /// Gives the structure length and the exchange width as numbers. After that it appends only
        /// the names of three fields, with no values or widths.
        /// </summary>
        public override string GetStructInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Uses the inherited DataLength property rather than the dataLength field read in
            // ToString.
            sb.Append("Structure Length: " + Convert.ToString(this.DataLength));
            sb.Append(" Exchange Length: " + Convert.ToString(this.ExchangeLength)); 

            // These three labels are appended as bare names with no data after them.
            sb.Append(" Exchange");sb.Append(" CustomerID");sb.Append(" ScripToken");
            return sb.ToString();
        }
    }
}
