/*
 * Maps one cash net-position row to and from a fixed-width byte layout: a length prefix, five
 * ASCII text fields read back with NULs trimmed, twelve 32-bit integers, then the reserved bytes.
 * Each value is held as its raw byte array, and the properties convert it to or from a string or
 * int on every access. StructToByte and ByteToStruct walk the same field order with the same
 * widths, so each can read what the other writes. The text widths are instance fields set by the
 * constructor, so the writing side and the reading side must use the same widths before any data
 * moves. The byte-array constructor sets the default widths first and then parses.
 */
using System;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// A row carries no count or type tag of its own, only its leading length;
    /// CashNetPositionReportParent reads that prefix from its first row to split its buffer into
    /// rows.
    /// </summary>
    public class CashNetPositionReport : BaseStructure
    {
        /// <summary>
        /// Width in bytes of each text slot. A string setter sizes its array from the width it sees
        /// at the moment it runs, so change a width before assigning its string.
        /// </summary>
        short exchangeLength;
        /// <summary>
        /// Raw bytes for each field, null until set or parsed; StructToByte skips a null field,
        /// which leaves that slot as zeros.
        /// </summary>
        byte[] exchange ;
        short scripCodeLength;
        byte[] scripCode ;
        short scripNameLength;
        byte[] scripName ;
        short segmentLength;
        byte[] segment ;
        short productTypeLength;
        byte[] productType ;
        /// <summary>
        /// The integer fields hold BitConverter bytes in the machine's byte order, four bytes each.
        /// </summary>
        byte[] netPosition ;
        byte[] netRate ;
        byte[] mktRate ;
        byte[] mtmPl ;
        byte[] bookedPl ;
        byte[] buyQty ;
        byte[] avgBuyRate;
        byte[] buyValue ;
        byte[] sellQty ;
        byte[] avgSellRate ;
        byte[] sellValue ;
        byte[] dpQty ;

        /// <summary>
        /// With these defaults the text slots take 2 + 100 + 20 + 20 + 10 = 152 bytes and the
        /// twelve integers take 48, so a row is 200 bytes plus DataLengthsLength and
        /// ReservedLength.
        /// </summary>
        public CashNetPositionReport()
        {
            // The exchange slot is two bytes wide.
            exchangeLength = sizeof(short);
            scripCodeLength = 100;
            scripNameLength = 20;
            segmentLength = 20;
            productTypeLength = 10;
        }

        /// <summary>
        /// this() runs first so the widths are in place before ByteToStruct uses them to step
        /// through the buffer.
        /// </summary>
        public CashNetPositionReport(byte[] data) : this()
        {
            ByteToStruct(data);
        }

        public short ExchangeLength
        {
            get { return exchangeLength; }
            set { exchangeLength = value; }
        }

        public string Exchange
        {
            // Trim removes NUL bytes at either end only, so spaces and inner NULs stay; while
            // exchange is still null, Encoding.ASCII.GetString throws ArgumentNullException.
            get { return Encoding.ASCII.GetString(exchange).Trim(new char[] { '\0' }); }
            // The array is built against the current ExchangeLength, and a later change to that
            // width does not resize it, while StructToByte copies the new width from this array.
            set { exchange = APIConstants.GetPreciseArrayForString(value, ExchangeLength); }
        }

        public short ScripCodeLength
        {
            get { return scripCodeLength; }
            set { scripCodeLength = value; }
        }

        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCode).Trim(new char[] { '\0' }); }
            set { scripCode = APIConstants.GetPreciseArrayForString(value, ScripCodeLength); }
        }

        public short ScripNameLength
        {
            get { return scripNameLength; }
            set { scripNameLength = value; }
        }

        public string ScripName
        {
            get { return Encoding.ASCII.GetString(scripName).Trim(new char[] { '\0' }); }
            set { scripName = APIConstants.GetPreciseArrayForString(value, ScripNameLength); }
        }

        public short SegmentLength
        {
            get { return segmentLength; }
            set { segmentLength = value; }
        }

        public string Segment
        {
            get { return Encoding.ASCII.GetString(segment).Trim(new char[] { '\0' }); }
            set { segment = APIConstants.GetPreciseArrayForString(value, SegmentLength); }
        }

        public short ProductTypeLength
        {
            get { return productTypeLength; }
            set { productTypeLength = value; }
        }

        public string ProductType
        {
            get { return Encoding.ASCII.GetString(productType).Trim(new char[] { '\0' }); }
            set { productType = APIConstants.GetPreciseArrayForString(value, ProductTypeLength); }
        }

        /// <summary>
        /// Each integer's width is fixed at sizeof(int), which is 4, and has no setter, unlike the
        /// text widths.
        /// </summary>
        public short NetPositionLength
        {
            get { return sizeof(int); }
        }

        public int NetPosition
        {
            // Reads the first four bytes; if the array is null because the row was never set or
            // parsed, BitConverter throws.
            get { return BitConverter.ToInt32(netPosition, 0); }
            set { netPosition = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// StructToByte and ByteToStruct use this width for netRate.
        /// </summary>
        public short AVGRateLength
        {
            get { return sizeof(int); }
        }

        public int NetRate
        {
            get { return BitConverter.ToInt32(netRate, 0); }
            set { netRate = BitConverter.GetBytes(value); }
        }

        public short MKTRateLength
        {
            get { return sizeof(int); }
        }

        public int MKTRate
        {
            get { return BitConverter.ToInt32(mktRate, 0); }
            set { mktRate = BitConverter.GetBytes(value); }
        }

        public short MTMPLLength
        {
            get { return sizeof(int); }
        }

        public int MTMPL
        {
            get { return BitConverter.ToInt32(mtmPl, 0); }
            set { mtmPl = BitConverter.GetBytes(value); }
        }

        public short BookedPLLength
        {
            get { return sizeof(int); }
        }

        public int BookedPL
        {
            get { return BitConverter.ToInt32(bookedPl, 0); }
            set { bookedPl = BitConverter.GetBytes(value); }
        }

        public short BuyQtyLength
        {
            get { return sizeof(int); }
        }

        public int BuyQty
        {
            get { return BitConverter.ToInt32(buyQty, 0); }
            set { buyQty = BitConverter.GetBytes(value); }
        }
        public short AvgBuyRateLength
        {
            get { return sizeof(int); }
        }

        public int AvgBuyRate
        {
            get { return BitConverter.ToInt32(avgBuyRate, 0); }
            set { avgBuyRate = BitConverter.GetBytes(value); }
        }
        public short BuyValueLength
        {
            get { return sizeof(int); }
        }

        public int BuyValue
        {
            get { return BitConverter.ToInt32(buyValue, 0); }
            set { buyValue = BitConverter.GetBytes(value); }
        }

        public short SellQtyLength
        {
            get { return sizeof(int); }
        }

        public int SellQty
        {
            get { return BitConverter.ToInt32(sellQty, 0); }
            set { sellQty = BitConverter.GetBytes(value); }
        }

        public short AVGSellRateLength
        {
            get { return sizeof(int); }
        }

        public int AVGSellRate
        {
            get { return BitConverter.ToInt32(avgSellRate, 0); }
            set { avgSellRate = BitConverter.GetBytes(value); }
        }

        public short SellValueLength
        {
            get { return sizeof(int); }
        }

        public int SellValue
        {
            get { return BitConverter.ToInt32(sellValue, 0); }
            set { sellValue = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// DPQty is the last integer; the reserved bytes follow it in both directions.
        /// </summary>
        public short DPQtyLength
        {
            get { return sizeof(int); }
        }

        public int DPQty
        {
            get { return BitConverter.ToInt32(dpQty, 0); }
            set { dpQty = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Allocates a new ExchangeStruct sized from every width, writes dataLength first, then
        /// copies each field at a running offset. The offset advances even past a null field, so
        /// later fields keep their positions.
        /// </summary>
        public override byte[] StructToByte()
        {

            int offset = 0;
            // The stored length counts the prefix itself and the reserved tail: with the default
            // widths it is 200 + DataLengthsLength + ReservedLength.
            dataLength = DataLengthsLength + ExchangeLength + ScripCodeLength + ScripNameLength + SegmentLength + ProductTypeLength + NetPositionLength + AVGRateLength + MKTRateLength + MTMPLLength + BookedPLLength + BuyQtyLength + AvgBuyRateLength + BuyValueLength + SellQtyLength + AVGSellRateLength + SellValueLength + DPQtyLength + ReservedLength;
            this.ExchangeStruct = new byte[dataLength];
            // BitConverter.GetBytes returns four bytes for the int, and only the first
            // DataLengthsLength of them are copied.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, DataLengthsLength);
            offset += DataLengthsLength;
            if (exchange != null)
            {
                // BlockCopy copies exactly ExchangeLength bytes, so the array must hold at least
                // that many or an ArgumentException is thrown; the same holds for every field
                // below.
                Buffer.BlockCopy(exchange, 0, ExchangeStruct, offset, ExchangeLength);
            }
            offset += ExchangeLength;
            // ScripName is written before ScripCode, and ByteToStruct reads them in that same
            // order, so reorder both methods together.
            if (scripName != null)
            {
                Buffer.BlockCopy(scripName, 0, ExchangeStruct, offset, ScripNameLength);
            }
            offset += ScripNameLength;
            if (scripCode != null)
            {
                Buffer.BlockCopy(scripCode, 0, ExchangeStruct, offset, ScripCodeLength);
            }
            offset += ScripCodeLength;
            if (segment != null)
            {
                Buffer.BlockCopy(segment, 0, ExchangeStruct, offset, SegmentLength);
            }
            offset += SegmentLength;
            if (productType != null)
            {
                Buffer.BlockCopy(productType, 0, ExchangeStruct, offset, ProductTypeLength);
            }
            offset += ProductTypeLength;
            if (netPosition != null)
            {
                Buffer.BlockCopy(netPosition, 0, ExchangeStruct, offset, NetPositionLength);
            }
            offset += NetPositionLength;
            if (netRate != null)
            {
                Buffer.BlockCopy(netRate, 0, ExchangeStruct, offset, AVGRateLength);
            }
            offset += AVGRateLength;
            if (mktRate != null)
            {
                Buffer.BlockCopy(mktRate, 0, ExchangeStruct, offset, MKTRateLength);
            }
            offset += MKTRateLength;
            if (mtmPl != null)
            {
                Buffer.BlockCopy(mtmPl, 0, ExchangeStruct, offset, MTMPLLength);
            }
            offset += MTMPLLength;
            if (bookedPl != null)
            {
                Buffer.BlockCopy(bookedPl, 0, ExchangeStruct, offset, BookedPLLength);
            }
            offset += BookedPLLength;
            if (buyQty != null)
            {
                Buffer.BlockCopy(buyQty, 0, ExchangeStruct, offset, BuyQtyLength);
            }
            offset += BuyQtyLength;
            if (avgBuyRate != null)
            {
                Buffer.BlockCopy(avgBuyRate, 0, ExchangeStruct, offset, AvgBuyRateLength);
            }
            offset += AvgBuyRateLength;
            if (buyValue != null)
            {
                Buffer.BlockCopy(buyValue, 0, ExchangeStruct, offset, BuyValueLength);
            }
            offset += BuyValueLength;
            if (sellQty != null)
            {
                Buffer.BlockCopy(sellQty, 0, ExchangeStruct, offset, SellQtyLength);
            }
            offset += SellQtyLength;
            if (avgSellRate != null)
            {
                Buffer.BlockCopy(avgSellRate, 0, ExchangeStruct, offset, AVGSellRateLength);
            }
            offset += AVGSellRateLength;
            if (sellValue != null)
            {
                Buffer.BlockCopy(sellValue, 0, ExchangeStruct, offset, SellValueLength);
            }
            offset += SellValueLength;
            if (dpQty != null)
            {
                Buffer.BlockCopy(dpQty, 0, ExchangeStruct, offset, DPQtyLength);
            }
            offset += DPQtyLength;
            if (reserved != null)
            {
                Buffer.BlockCopy(reserved, 0, ExchangeStruct, offset, ReservedLength);
            }

            return ExchangeStruct;
        }

        /// <summary>
        /// Reads a slice at each of the running offsets StructToByte writes. It steps by this
        /// object's widths rather than by the stored dataLength, so the buffer must have been built
        /// with the same widths.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int offset = 0;
            // The stored length is kept for ToString and GetStructInfo and is not checked against
            // the buffer's size.
            dataLength = BitConverter.ToInt32(ByteStructure, offset);
            offset += DataLengthsLength;
            exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExchangeLength);
            offset += ExchangeLength;
            scripName = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ScripNameLength);
            offset += ScripNameLength;
            scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ScripCodeLength);
            offset += ScripCodeLength;
            segment = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, SegmentLength);
            offset += SegmentLength;
            productType = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ProductTypeLength);
            offset += ProductTypeLength;
            netPosition = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, NetPositionLength);
            offset += NetPositionLength;
            netRate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AVGRateLength);
            offset += AVGRateLength;
            mktRate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, MKTRateLength);
            offset += MKTRateLength;
            mtmPl = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, MTMPLLength);
            offset += MTMPLLength;
            bookedPl = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BookedPLLength);
            offset += BookedPLLength;
            buyQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BuyQtyLength);
            offset += BuyQtyLength;
            avgBuyRate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AvgBuyRateLength);
            offset += AvgBuyRateLength;
            buyValue = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BuyValueLength);
            offset += BuyValueLength;
            sellQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, SellQtyLength);
            offset += SellQtyLength;
            avgSellRate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AVGSellRateLength);
            offset += AVGSellRateLength;
            sellValue = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, SellValueLength);
            offset += SellValueLength;
            dpQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, DPQtyLength);
            offset += DPQtyLength;
            // The reserved tail comes last, with the inherited ReservedLength as its width.
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);
            offset += ReservedLength;
        }

        /// <summary>
        /// Lists dataLength and every field on one line in wire order. Each getter throws while its
        /// array is still null, so call this only after the row is set or parsed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("   dataLength : " + dataLength)
                .Append("   exchange : " + Exchange)
                .Append("   ScripName : " + ScripName)
                .Append("   ScripCode : " + ScripCode)
                .Append("   Segment : " + Segment)
                .Append("   ProductType : " + ProductType)
                .Append("   NetPosition : " + NetPosition)
                .Append("   NetRate : " + NetRate)
                .Append("   MKTRate : " + MKTRate)
                .Append("   MTMPL : " + MTMPL)
                .Append("   BookedPL : " + BookedPL)
                .Append("   BuyQty : " + BuyQty)
                .Append("   AvgBuyRate : " + AvgBuyRate)
                .Append("   BuyValue : " + BuyValue)
                .Append("   SellQty : " + SellQty)
                .Append("   AVGSellRate : " + AVGSellRate)
                .Append("   SellValue : " + SellValue)
                .Append("   DPQty : " + DPQty);

            sb.Append("   reserved: ");
            if (reserved != null)
            {
                sb.Append(BitConverter.ToString(reserved));
            }
            // The reserved bytes are printed as hex pairs.
            sb.Append("   " + Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Gives a short summary: the prefix length, the inherited TransCode and the exchange code.
        /// This class's byte methods never read or write TransCode, so it shows whatever value the
        /// base holds.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();
            int dataLen = dataLength;
            sb.Append(", DataLength : " + dataLen);
            short recReq = TransCode;
            sb.Append(", RecordRequested : " + recReq);
            sb.Append(", Exchange : " + Exchange);
            sb.Append(", Record : ");
            sb.Append(" }");


            return sb.ToString();
        }
    }
}
