/*
 * Converts a market-depth message between a flat byte array and named fields. ByteToStruct slices
 * a received buffer into private byte arrays, the properties decode those arrays into strings and
 * Int32 values or encode new values into them, and StructToByte writes them back in the same order
 * behind a header. The four text widths held on the object drive every offset in both directions,
 * so they must be final before text is assigned or a buffer is parsed. A null array marks a field
 * that has been neither set nor parsed. The length, identifier and reserved members come from
 * BaseStructure, and ToString and GetStructInfo only read state for logging.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Fixed-layout market-depth reply. The wire order is header, exchange code, exchange, last
    /// trade time, scrip code, total buy and sell quantity, five bid levels, five ask levels, and
    /// the reserved tail. Each level is price, quantity and order count. Text fields are padded to
    /// fixed widths and integers take four bytes each.
    /// </summary>
    public class MarketDepthResponse : BaseStructure
    {
        /// <summary>
        /// The text field widths are set in the constructor and decide both the wire layout and the
        /// padding applied by the string setters.
        /// </summary>
        private Int16 MdExchangeCodeLength;
        /// <summary>
        /// Bytes for the exchange code, as built by the setter or sliced by ByteToStruct. Stays
        /// null until one of those runs, and both StructToByte and ToString test for that null.
        /// </summary>
        private byte[] MdExchangeCode;
        /// <summary>
        /// Width of the exchange field, 10 by default. Every field after it in the layout moves by
        /// any change to this value, in both directions.
        /// </summary>
        private Int16 MdExchangeLength;
        /// <summary>
        /// Bytes for the exchange text. They follow the exchange code directly on the wire, with no
        /// separator.
        /// </summary>
        private byte[] MdExchange;
        /// <summary>
        /// Width of the last trade time field, 25 by default and the widest text field. A wrong
        /// value here shifts the totals and all ten depth levels.
        /// </summary>
        private Int16 MdLastTrdTimeLength;
        /// <summary>
        /// Last trade time kept as raw text bytes. This class never turns it into a date or time
        /// value.
        /// </summary>
        private byte[] MdLastTrdTime;
        /// <summary>
        /// The field order here differs from the wire order. Only the copy sequences in
        /// StructToByte and ByteToStruct define the layout.
        /// </summary>
        private byte[] MdScripCode;
        /// <summary>
        /// Width for the scrip code. Unlike the other three widths, only this assembly can change
        /// it.
        /// </summary>
        private Int16 MdScripCodeLength;
        /// <summary>
        /// Four-byte image of the total bid quantity, in the byte order BitConverter produced on
        /// this machine.
        /// </summary>
        private byte[] MdTotBuyQty;
        /// <summary>
        /// Four-byte image of the total ask quantity. It comes right after the bid total on the
        /// wire.
        /// </summary>
        private byte[] MdTotSellQty;
        /// <summary>
        /// Five bid levels follow. Each level is three four-byte arrays, and level 1 comes first on
        /// the wire.
        /// </summary>
        private byte[] MdBuyPrice1;
        private byte[] MdBuyQty1;
        private byte[] MdBuyNoOfOrder1;
        private byte[] MdBuyPrice2;
        private byte[] MdBuyQty2;
        private byte[] MdBuyNoOfOrder2;
        private byte[] MdBuyPrice3;
        private byte[] MdBuyQty3;
        private byte[] MdBuyNoOfOrder3;
        private byte[] MdBuyPrice4;
        private byte[] MdBuyQty4;
        private byte[] MdBuyNoOfOrder4;
        private byte[] MdBuyPrice5;
        private byte[] MdBuyQty5;
        private byte[] MdBuyNoOfOrder5;
        /// <summary>
        /// Five ask levels follow, each shaped like a bid level. On the wire they come only after
        /// all bid bytes.
        /// </summary>
        private byte[] MdSellPrice1;
        private byte[] MdSellQty1;
        private byte[] MdSellNoOfOrder1;
        private byte[] MdSellPrice2;
        private byte[] MdSellQty2;
        private byte[] MdSellNoOfOrder2;
        private byte[] MdSellPrice3;
        private byte[] MdSellQty3;
        private byte[] MdSellNoOfOrder3;
        private byte[] MdSellPrice4;
        private byte[] MdSellQty4;
        private byte[] MdSellNoOfOrder4;
        private byte[] MdSellPrice5;
        private byte[] MdSellQty5;
        private byte[] MdSellNoOfOrder5;

        /// <summary>
        /// Default widths for the text fields. Both directions of conversion depend on these, so
        /// they must agree with the other end.
        /// </summary>
        public MarketDepthResponse()
        {
            // Five bytes for the exchange code. Each of these defaults feeds into the total that
            // StructToByte computes.
            ExchangeCodeLength = 5;
            ExchangeLength = 10;
            LastTrdTimeLength = 25;
            // Assigned through the internal setter, which this class can always reach.
            ScripCodeLength = 10;
        }

        /// <summary>
        /// The chained constructor sets the text field widths first. ByteToStruct slices the input
        /// using those widths, so parsing before they are set would read zero-length text fields
        /// and shift every later offset.
        /// </summary>
        public MarketDepthResponse(byte[] data)
            : this()
        {
            // ByteToStruct logs and swallows its own failures, so this constructor still returns
            // an object. That object may have only its leading fields filled.
            ByteToStruct(data);
        }

        /// <summary>
        /// Changing a width after its text has been set does not resize the stored bytes. Set the
        /// width before assigning the text.
        /// </summary>
        public  Int16 ExchangeCodeLength
        {
            get { return MdExchangeCodeLength; }
            // Any Int16 is accepted here. A value of zero makes the field take no bytes in the
            // computed layout.
            set {  MdExchangeCodeLength = value; }
        }

        /// <summary>
        /// Decoded with Encoding.ASCII, so any stored byte above 127 reads back as '?'. Only NUL
        /// characters are trimmed, and from both ends, so spaces inside the padded bytes survive
        /// into the returned string.
        /// </summary>
        public string ExchangeCode
        {
            // Padding NUL characters are stripped on read. The getter throws if the field has
            // neither been set nor parsed, because GetString does not accept null.
            get { return Encoding.ASCII.GetString(MdExchangeCode).Trim('\0'); }
            // The bytes are sized from the current ExchangeCodeLength, so that width must already
            // be final.
            set { MdExchangeCode = APIConstants.GetPreciseArrayForString(value, this.ExchangeCodeLength); }
        }

        /// <summary>
        /// Width of the exchange field, read by the Exchange setter and by both conversion methods.
        /// </summary>
        public Int16 ExchangeLength
        {
            get { return MdExchangeLength; }
            set {  MdExchangeLength = value; }
        }

        /// <summary>
        /// Uses the same decode and sizing rules as ExchangeCode, with ExchangeLength as the width.
        /// </summary>
        public string Exchange
        {
            get { return Encoding.ASCII.GetString(MdExchange).Trim('\0'); }
            set { MdExchange = APIConstants.GetPreciseArrayForString(value, this.ExchangeLength); }
        }

        /// <summary>
        /// Width of the last trade time text. A sender using a different width would misalign
        /// everything from the scrip code on.
        /// </summary>
        public Int16 LastTrdTimeLength
        {
            get { return MdLastTrdTimeLength; }
            set {  MdLastTrdTimeLength = value; }
        }

        /// <summary>
        /// A parsed value is whatever text the sender placed in those bytes, minus leading and
        /// trailing NULs.
        /// </summary>
        public string LastTrdTime
        {
            get { return Encoding.ASCII.GetString(MdLastTrdTime).Trim('\0'); }
            set { MdLastTrdTime = APIConstants.GetPreciseArrayForString(value, this.LastTrdTimeLength); }
        }

        /// <summary>
        /// Sized by ScripCodeLength, so its wire width can only be the constructor default or a
        /// value set inside this assembly.
        /// </summary>
        public string ScripCode
        {
            get {return Encoding.ASCII.GetString(MdScripCode).Trim('\0'); }
            set { MdScripCode = APIConstants.GetPreciseArrayForString(value, this.ScripCodeLength); }
        }

        /// <summary>
        /// Only this assembly can change the scrip code width. Outside code cannot alter this part
        /// of the layout.
        /// </summary>
        public Int16 ScripCodeLength
        {
            get { return MdScripCodeLength; }
            internal set { MdScripCodeLength = value; }
        }

        /// <summary>
        /// Every integer field is fixed at four bytes, the size of an Int32 from BitConverter.
        /// </summary>
        public Int16 TotBuyQtyLength
        {
            // Returns a constant. Changing this width means editing this getter and also both
            // conversion sequences, which copy exactly this many bytes.
            get { return 4; }
        }

        public Int32 TotBuyQty
        {
            // BitConverter uses the machine's byte order, which is little-endian on the usual .NET
            // Framework platforms. Both ends must agree on that order. The getter throws while the
            // field is still unset.
            get { return BitConverter.ToInt32(MdTotBuyQty, 0); }
            // Setting a value replaces the array rather than writing into it, so it always holds
            // exactly four bytes.
            set { MdTotBuyQty = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Fixed width, like TotBuyQtyLength. With a four-byte length prefix and the default
        /// widths, the two totals sit at offsets 56 and 60.
        /// </summary>
        public Int16 TotSellQtyLength
        {
            get { return 4; }
        }

        public Int32 TotSellQty
        {
            // Reads the first four bytes of the array. A null array makes BitConverter throw
            // ArgumentNullException.
            get { return BitConverter.ToInt32(MdTotSellQty, 0); }
            set { MdTotSellQty = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Every depth-level width is the constant 4, so the ten levels always take 120 bytes, 12
        /// per level.
        /// </summary>
        public Int16 BuyPrice1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Prices travel as raw Int32 values with no scaling applied here. Any decimal scaling
        /// happens elsewhere.
        /// </summary>
        public Int32 BuyPrice1
        {
            // On a little-endian machine, the stored bytes 16, 39, 0, 0 read as 10000, because 16
            // + 39 × 256 = 10000.
            get { return BitConverter.ToInt32(MdBuyPrice1, 0); }
            set { MdBuyPrice1 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyQty1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Quantity at the best bid level. It sits four bytes after BuyPrice1.
        /// </summary>
        public Int32 BuyQty1
        {
            get { return BitConverter.ToInt32(MdBuyQty1, 0); }
            set { MdBuyQty1 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyNoOfOrder1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Order count at bid level 1. This field closes the first 12-byte level.
        /// </summary>
        public Int32 BuyNoOfOrder1
        {
            get { return BitConverter.ToInt32(MdBuyNoOfOrder1, 0); }
            set { MdBuyNoOfOrder1 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyPrice2Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Bid level 2 begins 12 bytes after level 1.
        /// </summary>
        public Int32 BuyPrice2
        {
            get { return BitConverter.ToInt32(MdBuyPrice2, 0); }
            set { MdBuyPrice2 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyQty2Length
        {
            get { return 4; }
        }
        public Int32 BuyQty2
        {
            get { return BitConverter.ToInt32(MdBuyQty2, 0); }
            set { MdBuyQty2 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyNoOfOrder2Length
        {
            get { return 4; }
        }
        public Int32 BuyNoOfOrder2
        {
            get { return BitConverter.ToInt32(MdBuyNoOfOrder2, 0); }
            set { MdBuyNoOfOrder2 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyPrice3Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Bid level 3. Same three-field shape, 12 bytes further on.
        /// </summary>
        public Int32 BuyPrice3
        {
            get { return BitConverter.ToInt32(MdBuyPrice3, 0); }
            set { MdBuyPrice3 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyQty3Length
        {
            get { return 4; }
        }
        public Int32 BuyQty3
        {
            get { return BitConverter.ToInt32(MdBuyQty3, 0); }
            set { MdBuyQty3 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyNoOfOrder3Length
        {
            get { return 4; }
        }
        public Int32 BuyNoOfOrder3
        {
            get { return BitConverter.ToInt32(MdBuyNoOfOrder3, 0); }
            set { MdBuyNoOfOrder3 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyPrice4Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Bid level 4, 12 bytes after level 3.
        /// </summary>
        public Int32 BuyPrice4
        {
            get { return BitConverter.ToInt32(MdBuyPrice4, 0); }
            set { MdBuyPrice4 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyQty4Length
        {
            get { return 4; }
        }
        public Int32 BuyQty4
        {
            get { return BitConverter.ToInt32(MdBuyQty4, 0); }
            set { MdBuyQty4 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyNoOfOrder4Length
        {
            get { return 4; }
        }
        public Int32 BuyNoOfOrder4
        {
            get { return BitConverter.ToInt32(MdBuyNoOfOrder4, 0); }
            set { MdBuyNoOfOrder4 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyPrice5Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Bid level 5, the last bid level on the wire.
        /// </summary>
        public Int32 BuyPrice5
        {
            get { return BitConverter.ToInt32(MdBuyPrice5, 0); }
            set { MdBuyPrice5 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyQty5Length
        {
            get { return 4; }
        }
        public Int32 BuyQty5
        {
            get { return BitConverter.ToInt32(MdBuyQty5, 0); }
            set { MdBuyQty5 = BitConverter.GetBytes(value); }
        }

        public Int16 BuyNoOfOrder5Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Last bid field. The first ask price follows right after it.
        /// </summary>
        public Int32 BuyNoOfOrder5
        {
            get { return BitConverter.ToInt32(MdBuyNoOfOrder5, 0); }
            set { MdBuyNoOfOrder5 = BitConverter.GetBytes(value); }
        }


        public Int16 SellPrice1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// First ask field. Its offset is the one worked out in ByteToStruct for the start of the
        /// ask side.
        /// </summary>
        public Int32 SellPrice1
        {
            get { return BitConverter.ToInt32(MdSellPrice1, 0); }
            set { MdSellPrice1 = BitConverter.GetBytes(value); }
        }

        public Int16 SellQty1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Quantity at ask level 1, four bytes after SellPrice1.
        /// </summary>
        public Int32 SellQty1
        {
            get { return BitConverter.ToInt32(MdSellQty1, 0); }
            set { MdSellQty1 = BitConverter.GetBytes(value); }
        }

        public Int16 SellNoOfOrder1Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Order count at ask level 1, closing that 12-byte level.
        /// </summary>
        public Int32 SellNoOfOrder1
        {
            get { return BitConverter.ToInt32(MdSellNoOfOrder1, 0); }
            set { MdSellNoOfOrder1 = BitConverter.GetBytes(value); }
        }

        public Int16 SellPrice2Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Ask level 2, 12 bytes after ask level 1.
        /// </summary>
        public Int32 SellPrice2
        {
            get { return BitConverter.ToInt32(MdSellPrice2, 0); }
            set { MdSellPrice2 = BitConverter.GetBytes(value); }
        }

        public Int16 SellQty2Length
        {
            get { return 4; }
        }
        public Int32 SellQty2
        {
            get { return BitConverter.ToInt32(MdSellQty2, 0); }
            set { MdSellQty2 = BitConverter.GetBytes(value); }
        }

        public Int16 SellNoOfOrder2Length
        {
            get { return 4; }
        }
        public Int32 SellNoOfOrder2
        {
            get { return BitConverter.ToInt32(MdSellNoOfOrder2, 0); }
            set { MdSellNoOfOrder2 = BitConverter.GetBytes(value); }
        }

        public Int16 SellPrice3Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Ask level 3, with the same three-field shape.
        /// </summary>
        public Int32 SellPrice3
        {
            get { return BitConverter.ToInt32(MdSellPrice3, 0); }
            set { MdSellPrice3 = BitConverter.GetBytes(value); }
        }

        public Int16 SellQty3Length
        {
            get { return 4; }
        }
        public Int32 SellQty3
        {
            get { return BitConverter.ToInt32(MdSellQty3, 0); }
            set { MdSellQty3 = BitConverter.GetBytes(value); }
        }

        public Int16 SellNoOfOrder3Length
        {
            get { return 4; }
        }
        public Int32 SellNoOfOrder3
        {
            get { return BitConverter.ToInt32(MdSellNoOfOrder3, 0); }
            set { MdSellNoOfOrder3 = BitConverter.GetBytes(value); }
        }

        public Int16 SellPrice4Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Ask level 4, 12 bytes after ask level 3.
        /// </summary>
        public Int32 SellPrice4
        {
            get { return BitConverter.ToInt32(MdSellPrice4, 0); }
            set { MdSellPrice4 = BitConverter.GetBytes(value); }
        }

        public Int16 SellQty4Length
        {
            get { return 4; }
        }
        public Int32 SellQty4
        {
            get { return BitConverter.ToInt32(MdSellQty4, 0); }
            set { MdSellQty4 = BitConverter.GetBytes(value); }
        }

        public Int16 SellNoOfOrder4Length
        {
            get { return 4; }
        }
        public Int32 SellNoOfOrder4
        {
            get { return BitConverter.ToInt32(MdSellNoOfOrder4, 0); }
            set { MdSellNoOfOrder4 = BitConverter.GetBytes(value); }
        }

        public Int16 SellPrice5Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Ask level 5, the last ask level.
        /// </summary>
        public Int32 SellPrice5
        {
            get { return BitConverter.ToInt32(MdSellPrice5, 0); }
            set { MdSellPrice5 = BitConverter.GetBytes(value); }
        }

        public Int16 SellQty5Length
        {
            get { return 4; }
        }
        public Int32 SellQty5
        {
            get { return BitConverter.ToInt32(MdSellQty5, 0); }
            set { MdSellQty5 = BitConverter.GetBytes(value); }
        }

        public Int16 SellNoOfOrder5Length
        {
            get { return 4; }
        }
        /// <summary>
        /// Last depth field. The reserved tail follows immediately.
        /// </summary>
        public Int32 SellNoOfOrder5
        {
            get { return BitConverter.ToInt32(MdSellNoOfOrder5, 0); }
            set { MdSellNoOfOrder5 = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Builds the full wire image in ExchangeStruct. Any exception is logged and null is
        /// returned, so callers must check for null before sending.
        /// </summary>
        public override byte[] StructToByte()
        {
            // Nothing here clears fields, so repeated calls each reflect whatever values are set
            // at that moment, and fields never set come out as zero bytes.
            try
            {
                // Write position. Each field advances it by its width, whether or not that field's
                // bytes are copied.
                Int32 offset = 0;
                // The total size is the sum of every field width in wire order plus the header and
                // reserved tail. With the constructor defaults the text fields add 5 + 10 + 25 +
                // 10 = 50 bytes and the 32 four-byte integers add 128, so the total is 180 +
                // DataLengthsLength + ReservedLength. Any new field must be added here and in both copy
                // sequences, at the same position.
                Int32 exchangeLenth = 2 + DataLengthsLength + this.MdExchangeCodeLength + this.MdExchangeLength + this.MdLastTrdTimeLength + this.MdScripCodeLength + this.TotBuyQtyLength + this.TotSellQtyLength + this.BuyPrice1Length + this.BuyQty1Length + this.BuyNoOfOrder1Length + this.BuyPrice2Length + this.BuyQty2Length + this.BuyNoOfOrder2Length + this.BuyPrice3Length + this.BuyQty3Length + this.BuyNoOfOrder3Length + this.BuyPrice4Length + this.BuyQty4Length + this.BuyNoOfOrder4Length + this.BuyPrice5Length + this.BuyQty5Length + this.BuyNoOfOrder5Length + this.SellPrice1Length + this.SellQty1Length + this.SellNoOfOrder1Length + this.SellPrice2Length + this.SellQty2Length + this.SellNoOfOrder2Length + this.SellPrice3Length + this.SellQty3Length + this.SellNoOfOrder3Length + this.SellPrice4Length + this.SellQty4Length + this.SellNoOfOrder4Length + this.SellPrice5Length + this.SellQty5Length + this.SellNoOfOrder5Length + ReservedLength;
                // The round trip through a string leaves the value unchanged. It only converts the
                // sum to Int32.
                dataLength = Convert.ToInt32(exchangeLenth.ToString());
                // A fresh zero-filled array is allocated on each call. A buffer returned earlier
                // is left untouched, but ExchangeStruct now points at the new one.
                ExchangeStruct = new byte[dataLength];


                // The header carries the total message length, including the header itself,
                // followed by the two-byte identifier.
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, DataLengthsLength);
                // When DataLengthsLength is 4, the identifier goes at offset 4 and the exchange
                // code starts at 6.
                offset += DataLengthsLength;

                // Only the first two bytes of BitConverter's output are copied. On a little-endian
                // machine those are the low-order bytes of TransCode.
                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offset, sizeof(UInt16));
                offset += sizeof(UInt16);

                // A field that was never set is skipped, but the offset still advances below. Its
                // bytes stay zero in the freshly allocated buffer, so the layout of the fields
                // after it does not change.
                if (MdExchangeCode != null)
                {
                    // The copy count is the current width, not the array's length. Text set under
                    // a larger width is cut to the current width, and text set under a smaller
                    // width makes BlockCopy throw, so the method returns null.
                    Buffer.BlockCopy(MdExchangeCode, 0, ExchangeStruct, offset, this.MdExchangeCodeLength);
                }
                offset += this.MdExchangeCodeLength;

                if (MdExchange != null)
                {
                    // The same width rule applies: the stored array must be at least
                    // ExchangeLength bytes long.
                    Buffer.BlockCopy(MdExchange, 0, ExchangeStruct, offset, this.MdExchangeLength);
                }
                offset += this.MdExchangeLength;

                if (MdLastTrdTime != null)
                {
                    // With the defaults and a four-byte prefix, this field fills offsets 21 to 45.
                    Buffer.BlockCopy(MdLastTrdTime, 0, ExchangeStruct, offset, this.MdLastTrdTimeLength);
                }
                offset += this.MdLastTrdTimeLength;

                if (MdScripCode != null)
                {
                    Buffer.BlockCopy(MdScripCode, 0, ExchangeStruct, offset, this.MdScripCodeLength);
                }
                // With those same defaults the offset is now 56, where the totals begin.
                offset += this.MdScripCodeLength;


                if (MdTotBuyQty != null)
                {
                    // A numeric array always holds exactly four bytes once set, so this copy and
                    // the ones after it cannot run past their source.
                    Buffer.BlockCopy(MdTotBuyQty, 0, ExchangeStruct, offset, this.TotBuyQtyLength);
                }
                offset += this.TotBuyQtyLength;

                if (MdTotSellQty != null)
                {
                    Buffer.BlockCopy(MdTotSellQty, 0, ExchangeStruct, offset, this.TotSellQtyLength);
                }
                offset += this.TotSellQtyLength;


                // Bid level 1 starts at offset 64 under the defaults with a four-byte prefix. Each
                // later level starts 12 bytes on.
                if (MdBuyPrice1 != null)
                {
                    Buffer.BlockCopy(MdBuyPrice1, 0, ExchangeStruct, offset, this.BuyPrice1Length);
                }
                offset += this.BuyPrice1Length;
                if (MdBuyQty1 != null)
                {
                    Buffer.BlockCopy(MdBuyQty1, 0, ExchangeStruct, offset, this.BuyQty1Length);
                }
                offset += this.BuyQty1Length;
                if (MdBuyNoOfOrder1 != null)
                {
                    Buffer.BlockCopy(MdBuyNoOfOrder1, 0, ExchangeStruct, offset, this.BuyNoOfOrder1Length);
                }
                offset += this.BuyNoOfOrder1Length;

                // Bid level 2 starts at offset 76 under the same defaults.
                if (MdBuyPrice2 != null)
                {
                    Buffer.BlockCopy(MdBuyPrice2, 0, ExchangeStruct, offset, this.BuyPrice2Length);
                }
                offset += this.BuyPrice2Length;
                if (MdBuyQty2 != null)
                {
                    Buffer.BlockCopy(MdBuyQty2, 0, ExchangeStruct, offset, this.BuyQty2Length);
                }
                offset += this.BuyQty2Length;
                if (MdBuyNoOfOrder2 != null)
                {
                    Buffer.BlockCopy(MdBuyNoOfOrder2, 0, ExchangeStruct, offset, this.BuyNoOfOrder2Length);
                }
                offset += this.BuyNoOfOrder2Length;

                // Bid level 3 starts at offset 88.
                if (MdBuyPrice3 != null)
                {
                    Buffer.BlockCopy(MdBuyPrice3, 0, ExchangeStruct, offset, this.BuyPrice3Length);
                }
                offset += this.BuyPrice3Length;
                if (MdBuyQty3 != null)
                {
                    Buffer.BlockCopy(MdBuyQty3, 0, ExchangeStruct, offset, this.BuyQty3Length);
                }
                offset += this.BuyQty3Length;
                if (MdBuyNoOfOrder3 != null)
                {
                    Buffer.BlockCopy(MdBuyNoOfOrder3, 0, ExchangeStruct, offset, this.BuyNoOfOrder3Length);
                }
                offset += this.BuyNoOfOrder3Length;

                // Bid level 4 starts at offset 100.
                if (MdBuyPrice4 != null)
                {
                    Buffer.BlockCopy(MdBuyPrice4, 0, ExchangeStruct, offset, this.BuyPrice4Length);
                }
                offset += this.BuyPrice4Length;
                if (MdBuyQty4 != null)
                {
                    Buffer.BlockCopy(MdBuyQty4, 0, ExchangeStruct, offset, this.BuyQty4Length);
                }
                offset += this.BuyQty4Length;
                if (MdBuyNoOfOrder4 != null)
                {
                    Buffer.BlockCopy(MdBuyNoOfOrder4, 0, ExchangeStruct, offset, this.BuyNoOfOrder4Length);
                }
                offset += this.BuyNoOfOrder4Length;

                // Bid level 5 starts at offset 112, and its order count ends at 123.
                if (MdBuyPrice5 != null)
                {
                    Buffer.BlockCopy(MdBuyPrice5, 0, ExchangeStruct, offset, this.BuyPrice5Length);
                }
                offset += this.BuyPrice5Length;
                if (MdBuyQty5 != null)
                {
                    Buffer.BlockCopy(MdBuyQty5, 0, ExchangeStruct, offset, this.BuyQty5Length);
                }
                offset += this.BuyQty5Length;
                if (MdBuyNoOfOrder5 != null)
                {
                    Buffer.BlockCopy(MdBuyNoOfOrder5, 0, ExchangeStruct, offset, this.BuyNoOfOrder5Length);
                }
                offset += this.BuyNoOfOrder5Length;

                // Ask level 1 starts at offset 124, matching the offset ByteToStruct reads it
                // from.
                if (MdSellPrice1 != null)
                {
                    Buffer.BlockCopy(MdSellPrice1, 0, ExchangeStruct, offset, this.SellPrice1Length);
                }
                offset += this.SellPrice1Length;
                if (MdSellQty1 != null)
                {
                    Buffer.BlockCopy(MdSellQty1, 0, ExchangeStruct, offset, this.SellQty1Length);
                }
                offset += this.SellQty1Length;
                if (MdSellNoOfOrder1 != null)
                {
                    Buffer.BlockCopy(MdSellNoOfOrder1, 0, ExchangeStruct, offset, this.SellNoOfOrder1Length);
                }
                offset += this.SellNoOfOrder1Length;

                // Ask level 2 starts at offset 136.
                if (MdSellPrice2 != null)
                {
                    Buffer.BlockCopy(MdSellPrice2, 0, ExchangeStruct, offset, this.SellPrice2Length);
                }
                offset += this.SellPrice2Length;
                if (MdSellQty2 != null)
                {
                    Buffer.BlockCopy(MdSellQty2, 0, ExchangeStruct, offset, this.SellQty2Length);
                }
                offset += this.SellQty2Length;
                if (MdSellNoOfOrder2 != null)
                {
                    Buffer.BlockCopy(MdSellNoOfOrder2, 0, ExchangeStruct, offset, this.SellNoOfOrder2Length);
                }
                offset += this.SellNoOfOrder2Length;

                // Ask level 3 starts at offset 148.
                if (MdSellPrice3 != null)
                {
                    Buffer.BlockCopy(MdSellPrice3, 0, ExchangeStruct, offset, this.SellPrice3Length);
                }
                offset += this.SellPrice3Length;
                if (MdSellQty3 != null)
                {
                    Buffer.BlockCopy(MdSellQty3, 0, ExchangeStruct, offset, this.SellQty3Length);
                }
                offset += this.SellQty3Length;
                if (MdSellNoOfOrder3 != null)
                {
                    Buffer.BlockCopy(MdSellNoOfOrder3, 0, ExchangeStruct, offset, this.SellNoOfOrder3Length);
                }
                offset += this.SellNoOfOrder3Length;

                // Ask level 4 starts at offset 160.
                if (MdSellPrice4 != null)
                {
                    Buffer.BlockCopy(MdSellPrice4, 0, ExchangeStruct, offset, this.SellPrice4Length);
                }
                offset += this.SellPrice4Length;
                if (MdSellQty4 != null)
                {
                    Buffer.BlockCopy(MdSellQty4, 0, ExchangeStruct, offset, this.SellQty4Length);
                }
                offset += this.SellQty4Length;
                if (MdSellNoOfOrder4 != null)
                {
                    Buffer.BlockCopy(MdSellNoOfOrder4, 0, ExchangeStruct, offset, this.SellNoOfOrder4Length);
                }
                offset += this.SellNoOfOrder4Length;


                // Ask level 5 starts at offset 172. The reserved tail then begins at 184.
                if (MdSellPrice5 != null)
                {
                    Buffer.BlockCopy(MdSellPrice5, 0, ExchangeStruct, offset, this.SellPrice5Length);
                }
                offset += this.SellPrice5Length;
                if (MdSellQty5 != null)
                {
                    Buffer.BlockCopy(MdSellQty5, 0, ExchangeStruct, offset, this.SellQty5Length);
                }
                offset += this.SellQty5Length;
                if (MdSellNoOfOrder5 != null)
                {
                    Buffer.BlockCopy(MdSellNoOfOrder5, 0, ExchangeStruct, offset, this.SellNoOfOrder5Length);
                }
                offset += this.SellNoOfOrder5Length;

                


                // When reserved has not been set, the tail stays zero-filled.
                if (reserved != null)
                {
                    // The reserved array must hold at least ReservedLength bytes. Otherwise
                    // BlockCopy throws and null is returned.
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, offset, ReservedLength);
                }
                // The offset now equals dataLength. This is how the sum at the top and the copy
                // sequence are kept in step, and any field added to one must be added to the
                // other.
                offset += ReservedLength;
                // Returns the same array that ExchangeStruct holds, so a caller who edits the
                // result also edits the stored image.
                return ExchangeStruct;
            }
            catch (Exception Ex)
            {
                // Failures are logged with the stack trace and are not rethrown.
                GeneralEvents.Reference.RaiseOnLogger(null, "MarketDepthResponse.StructToByte : " + Ex.Message + " " + Ex.StackTrace);
            }

            // ExchangeStruct was assigned before the copies began. After a failure that member may
            // still point at a partly filled buffer, even though null is returned here.
            return null;                                                                                      
        }

        /// <summary>
        /// Parsing works on fixed offsets and does no bounds check of its own. A buffer that is too
        /// short makes SubByte or BitConverter throw partway through. The exception is logged and
        /// swallowed, so earlier fields keep their new values while later fields keep their old
        /// ones.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            // ByteStructure is not checked for null. A null buffer fails on the first BitConverter
            // read and is logged like any other parse error.
            try
            {
                // Starts at zero, so the buffer must begin exactly at the message header.
                int offset = 0;
                // The length prefix is read as four bytes here, and the identifier as two bytes,
                // matching the header that StructToByte writes.
                this.dataLength = BitConverter.ToInt32(ByteStructure, offset);
                // The value stored in dataLength is never compared with the buffer's real length.
                // The slices below depend only on the widths. Offsets line up with StructToByte's
                // only while DataLengthsLength is 4.
                offset += sizeof(Int32);

                // Two bytes are read for the identifier, in machine byte order.
                this.TransCode = BitConverter.ToInt16(ByteStructure, offset);
                offset += sizeof(UInt16);

                // Fields are read back to back with no separators, so each offset depends on every
                // earlier width. The length fields must match what the sender used, or every later
                // field is read from the wrong place.
                this.MdExchangeCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.MdExchangeCodeLength);
                // With the default widths and a four-byte prefix, the exchange code is at offset
                // 6, the exchange at 11, the last trade time at 21 and the scrip code at 46.
                offset += this.MdExchangeCodeLength;

                // A width of zero here would make the last trade time start where the exchange
                // should be, and every later field would be read from the wrong place.
                this.MdExchange = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.MdExchangeLength);
                offset += this.MdExchangeLength;

                this.MdLastTrdTime = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.MdLastTrdTimeLength);
                offset += this.MdLastTrdTimeLength;

                this.MdScripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.MdScripCodeLength);
                // Under the defaults the offset is now 56, where the two totals begin.
                offset += this.MdScripCodeLength;


                // The two totals come before the five bid levels.
                this.MdTotBuyQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.TotBuyQtyLength);
                // Each slice replaces the stored array outright. Values set on this object before
                // parsing are lost field by field as the parse reaches them.
                offset += this.TotBuyQtyLength;

                this.MdTotSellQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.TotSellQtyLength);
                offset += this.TotSellQtyLength;


                // Bid level 1 is read from offset 64 under the defaults.
                this.MdBuyPrice1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyPrice1Length);
                offset += this.BuyPrice1Length;

                this.MdBuyQty1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyQty1Length);
                offset += this.BuyQty1Length;

                this.MdBuyNoOfOrder1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyNoOfOrder1Length);
                offset += this.BuyNoOfOrder1Length;

                // Each level is 12 bytes. Under the defaults, level 2 begins at 76, level 3 at 88,
                // level 4 at 100 and level 5 at 112.
                this.MdBuyPrice2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyPrice2Length);
                offset += this.BuyPrice2Length;

                this.MdBuyQty2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyQty2Length);
                offset += this.BuyQty2Length;

                this.MdBuyNoOfOrder2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyNoOfOrder2Length);
                offset += this.BuyNoOfOrder2Length;

                this.MdBuyPrice3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyPrice3Length);
                offset += this.BuyPrice3Length;

                this.MdBuyQty3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyQty3Length);
                offset += this.BuyQty3Length;

                this.MdBuyNoOfOrder3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyNoOfOrder3Length);
                offset += this.BuyNoOfOrder3Length;

                this.MdBuyPrice4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyPrice4Length);
                offset += this.BuyPrice4Length;

                this.MdBuyQty4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyQty4Length);
                offset += this.BuyQty4Length;

                this.MdBuyNoOfOrder4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyNoOfOrder4Length);
                offset += this.BuyNoOfOrder4Length;

                this.MdBuyPrice5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyPrice5Length);
                offset += this.BuyPrice5Length;

                this.MdBuyQty5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyQty5Length);
                offset += this.BuyQty5Length;

                this.MdBuyNoOfOrder5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.BuyNoOfOrder5Length);
                offset += this.BuyNoOfOrder5Length;


                // The ask side starts only after all five bid levels, at 6 + 50 + 8 + 60 = 124
                // bytes when a four-byte length prefix and the default widths are in use.
                this.MdSellPrice1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellPrice1Length);
                // Each ask level also takes 12 bytes, so ask level 2 begins at 136 and ask level 5
                // at 172.
                offset += this.SellPrice1Length;

                this.MdSellQty1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellQty1Length);
                offset += this.SellQty1Length;

                this.MdSellNoOfOrder1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellNoOfOrder1Length);
                offset += this.SellNoOfOrder1Length;

                this.MdSellPrice2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellPrice2Length);
                offset += this.SellPrice2Length;

                this.MdSellQty2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellQty2Length);
                offset += this.SellQty2Length;

                this.MdSellNoOfOrder2 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellNoOfOrder2Length);
                offset += this.SellNoOfOrder2Length;

                this.MdSellPrice3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellPrice3Length);
                offset += this.SellPrice3Length;

                this.MdSellQty3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellQty3Length);
                offset += this.SellQty3Length;

                this.MdSellNoOfOrder3 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellNoOfOrder3Length);
                offset += this.SellNoOfOrder3Length;

                this.MdSellPrice4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellPrice4Length);
                offset += this.SellPrice4Length;

                this.MdSellQty4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellQty4Length);
                offset += this.SellQty4Length;

                this.MdSellNoOfOrder4 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellNoOfOrder4Length);
                offset += this.SellNoOfOrder4Length;

                this.MdSellPrice5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellPrice5Length);
                offset += this.SellPrice5Length;

                this.MdSellQty5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellQty5Length);
                offset += this.SellQty5Length;

                this.MdSellNoOfOrder5 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.SellNoOfOrder5Length);
                // Under the defaults the offset is 184 here, which is where the reserved bytes
                // begin.
                offset += this.SellNoOfOrder5Length;

                // The reserved tail is kept as raw bytes and is never interpreted.
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);
            }
            catch (Exception Ex)
            {
                // The object may be left partly updated at this point. Callers cannot tell this
                // from a successful parse.
                GeneralEvents.Reference.RaiseOnLogger(null, "MarketDepthResponse.ByteToStruct : " + Ex.Message + " " + Ex.StackTrace);
            }
           
        }

        /// <summary>
        /// Readable dump for logs. Unset numeric fields are left out instead of throwing, but the
        /// text properties still throw when unset. That exception is logged and null is returned.
        /// </summary>
        public override string ToString()
        {
            // The text properties run before any null check. One unset text field therefore makes
            // the whole dump come back as null.
            try
            {
                // The builder is local to each call. Nothing is cached between dumps.
                StringBuilder Str = new StringBuilder();
                // The length shown comes from the DataLength member rather than directly from the
                // dataLength field used during conversion.
                Str.Append("Data Length : " + DataLength);
                // TransCode is printed as its numeric value, not looked up or named.
                Str.Append("\r\nIdentifier : " + TransCode);
                // The property getters trim NULs, so padding never shows up in the log.
                Str.Append("\r\nMdExchangeCode : " + ExchangeCode);
                Str.Append("\r\nMdExchange : " + Exchange);
                Str.Append("\r\nMdLastTrdTime : " + LastTrdTime);
                Str.Append("\r\nMdScripCode : " + ScripCode);

                // Numeric fields are read straight from their arrays behind a null check, not
                // through the properties, which would throw when a field is unset.
                if (MdTotBuyQty != null)
                {
                    Str.Append("\r\nMdTotBuyQty : " + BitConverter.ToInt32(MdTotBuyQty, 0));
                }
                if (MdTotSellQty != null)
                {
                    Str.Append("\r\nMdTotSellQty : " + BitConverter.ToInt32(MdTotSellQty, 0));
                }
                if (MdBuyPrice1 != null)
                {
                    Str.Append("\r\nMdBuyPrice1 : " + BitConverter.ToInt32(MdBuyPrice1, 0));
                }
                if (MdBuyQty1 != null)
                {
                    Str.Append("\r\nMdBuyQty1 : " + BitConverter.ToInt32(MdBuyQty1, 0));
                }
                if (MdBuyNoOfOrder1 != null)
                {
                    Str.Append("\r\nMdBuyNoOfOrder1 : " + BitConverter.ToInt32(MdBuyNoOfOrder1, 0));
                }
                if (MdBuyPrice2 != null)
                {
                    Str.Append("\r\nMdBuyPrice2 : " + BitConverter.ToInt32(MdBuyPrice2, 0));
                }
                if (MdBuyQty2 != null)
                {
                    Str.Append("\r\nMdBuyQty2 : " + BitConverter.ToInt32(MdBuyQty2, 0));
                }
                if (MdBuyNoOfOrder2 != null)
                {
                    Str.Append("\r\nMdBuyNoOfOrder2 : " + BitConverter.ToInt32(MdBuyNoOfOrder2, 0));
                }
                if (MdBuyPrice3 != null)
                {
                    Str.Append("\r\nMdBuyPrice3 : " + BitConverter.ToInt32(MdBuyPrice3, 0));
                }
                if (MdBuyQty3 != null)
                {
                    Str.Append("\r\nMdBuyQty3 : " + BitConverter.ToInt32(MdBuyQty3, 0));
                }
                if (MdBuyNoOfOrder3 != null)
                {
                    Str.Append("\r\nMdBuyNoOfOrder3 : " + BitConverter.ToInt32(MdBuyNoOfOrder3, 0));
                }
                if (MdBuyPrice4 != null)
                {
                    Str.Append("\r\nMdBuyPrice4 : " + BitConverter.ToInt32(MdBuyPrice4, 0));
                }
                if (MdBuyQty4 != null)
                {
                    Str.Append("\r\nMdBuyQty4 : " + BitConverter.ToInt32(MdBuyQty4, 0));
                }
                if (MdBuyNoOfOrder4 != null)
                {
                    Str.Append("\r\nMdBuyNoOfOrder4 : " + BitConverter.ToInt32(MdBuyNoOfOrder4, 0));
                }
                if (MdBuyPrice5 != null)
                {
                    Str.Append("\r\nMdBuyPrice5 : " + BitConverter.ToInt32(MdBuyPrice5, 0));
                }
                if (MdBuyQty5 != null)
                {
                    Str.Append("\r\nMdBuyQty5 : " + BitConverter.ToInt32(MdBuyQty5, 0));
                }
                if (MdBuyNoOfOrder5 != null)
                {
                    Str.Append("\r\nMdBuyNoOfOrder5 : " + BitConverter.ToInt32(MdBuyNoOfOrder5, 0));
                }

                // The ask side is printed after all bid levels, in the same order as the wire
                // layout.
                if (MdSellPrice1 != null)
                {
                    Str.Append("\r\nMdSellPrice1 : " + BitConverter.ToInt32(MdSellPrice1, 0));
                }
                if (MdSellQty1 != null)
                {
                    Str.Append("\r\nMdSellQty1 : " + BitConverter.ToInt32(MdSellQty1, 0));
                }
                if (MdSellNoOfOrder1 != null)
                {
                    Str.Append("\r\nMdSellNoOfOrder1 : " + BitConverter.ToInt32(MdSellNoOfOrder1, 0));
                }
                if (MdSellPrice2 != null)
                {
                    Str.Append("\r\nMdSellPrice2 : " + BitConverter.ToInt32(MdSellPrice2, 0));
                }
                if (MdSellQty2 != null)
                {
                    Str.Append("\r\nMdSellQty2 : " + BitConverter.ToInt32(MdSellQty2, 0));
                }
                if (MdSellNoOfOrder2 != null)
                {
                    Str.Append("\r\nMdSellNoOfOrder2 : " + BitConverter.ToInt32(MdSellNoOfOrder2, 0));
                }
                if (MdSellPrice3 != null)
                {
                    Str.Append("\r\nMdSellPrice3 : " + BitConverter.ToInt32(MdSellPrice3, 0));
                }
                if (MdSellQty3 != null)
                {
                    Str.Append("\r\nMdSellQty3 : " + BitConverter.ToInt32(MdSellQty3, 0));
                }
                if (MdSellNoOfOrder3 != null)
                {
                    Str.Append("\r\nMdSellNoOfOrder3 : " + BitConverter.ToInt32(MdSellNoOfOrder3, 0));
                }
                if (MdSellPrice4 != null)
                {
                    Str.Append("\r\nMdSellPrice4 : " + BitConverter.ToInt32(MdSellPrice4, 0));
                }
                if (MdSellQty4 != null)
                {
                    Str.Append("\r\nMdSellQty4 : " + BitConverter.ToInt32(MdSellQty4, 0));
                }
                if (MdSellNoOfOrder4 != null)
                {
                    Str.Append("\r\nMdSellNoOfOrder4 : " + BitConverter.ToInt32(MdSellNoOfOrder4, 0));
                }
                if (MdSellPrice5 != null)
                {
                    Str.Append("\r\nMdSellPrice5 : " + BitConverter.ToInt32(MdSellPrice5, 0));
                }
                if (MdSellQty5 != null)
                {
                    Str.Append("\r\nMdSellQty5 : " + BitConverter.ToInt32(MdSellQty5, 0));
                }
                if (MdSellNoOfOrder5 != null)
                {
                    Str.Append("\r\nMdSellNoOfOrder5 : " + BitConverter.ToInt32(MdSellNoOfOrder5, 0));
                }
               
                // Only a label is printed for the reserved bytes; their contents are not shown.
                if (reserved != null)
                {
                    Str.Append("\r\nRESERVED : ");
                }
                // Every successful dump ends with CRLF.
                Str.Append("\r\n");
                // The text includes only fields that were set or parsed. Absent numeric lines mean
                // null arrays, not zero values.
                return Str.ToString();
            }
            catch (Exception Ex)
            {
                // The log line carries the method name, the exception message and the stack trace,
                // with null passed as the sender.
                GeneralEvents.Reference.RaiseOnLogger(null, "MarketDepthResponse.ToString : " + Ex.Message + " " + Ex.StackTrace);
            }
            // A caller logging this result gets null, not partial text, when a text field is
            // unset.
            return null;
        }

        /// <summary>
        /// Short summary holding only the header, exchange and scrip code, for places where the
        /// full depth dump is too long. Unlike ToString it has no try/catch, so an unset text field
        /// throws to the caller.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder Str = new StringBuilder();
            // Same opening lines as ToString, so the two outputs match at the top.
            Str.Append("Data Length : " + DataLength);
            Str.Append("\r\nIdentifier : " + TransCode);
            // Read through the property, so it throws when the exchange is neither set nor parsed.
            Str.Append("\r\nMdExchange : " + Exchange);
            // The scrip code property has the same requirement and throws the same way when unset.
            Str.Append("\r\nMdScripCode : " + ScripCode);
            // Ends with CRLF, like ToString, so the summaries stack cleanly in a log.
            Str.Append("\r\n");
            return Str.ToString();
        }
    }
}
