/*
 * Reads and writes the fixed-layout byte record of a currency-segment scrip master entry,
 * extending the base derivative record with seven more fields. Each text field is held as a raw
 * byte array whose width comes from a Length property. Those widths are fixed either in a getter
 * or by the parameterless constructor, which must run before any parsing. ByteToStruct walks a
 * running offset through the input, slicing each field in wire order, and StructToByte rebuilds a
 * buffer of the summed widths in that same order, so the two sequences must be kept in step. Both
 * log failures through the global logger rather than throwing.
 */
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Constains Extra Fields only found in Scrip Master Updates for Currency Segment
    /// </summary>
    public class CurrScripMaster : DerScripMasterItem
    {
        private byte[] multipler;
        private byte[] priceTick;
        private short priceTickLength;
        private byte[] oFType;
        private short oFTypeLength;
        private byte[] lotType;
        private short lotTypeLength;
        /// <summary>
        /// Raw four bytes of the minimum trade quantity, as filled by ByteToStruct and written by
        /// StructToByte; the MinimumTradeQty property reads the separate int field instead.
        /// </summary>
        private byte[] minimumTradeQtyBytes;
        /// <summary>
        /// Backing value for DisplayLotSize, held apart from displayLotSizeBytes, which is the
        /// array the two byte methods move.
        /// </summary>
        private int displayLotSize;
        private byte[] displayLotType;
        private short displayLotTypeLength;
        private byte[] displayLotSizeBytes;
        private int minimumTradeQty;

        public CurrScripMaster()
        {
            // These widths drive both the offsets in ByteToStruct and the buffer size in
            // StructToByte; left at the short default of zero, the fields after them would all
            // share one offset.
            PriceTickLength = 25;
            OFTypeLength = 15;
            LotTypeLength = 25;
            DisplayLotTypeLength = 35;
        }

        /// <summary>
        /// Package Data into the class structure
        /// </summary>
        /// <param name="data">Byte Array containing Packet Data</param>
        public CurrScripMaster(Byte[] data)
            : this()
        {
            // The chained this() call runs first, so the widths are already set when parsing
            // computes offsets from them.
            this.ByteToStruct(data);
        }

        ///byte[] multipler;//4 bytes
        public short MultiplerLength
        {
            // Fixed width, unlike the text fields whose widths come from the constructor.
            get { return 4; }
        }

        public string Multipler
        {
            // Decodes as ASCII and trims NUL padding from both ends; Encoding.GetString throws on
            // a null array, so read this only after ByteToStruct or the setter has filled the
            // field.
            get { return System.Text.Encoding.ASCII.GetString(multipler).Trim('\0'); }
            // StructToByte copies exactly MultiplerLength bytes from whatever array is stored
            // here, so that array must be at least that long.
            set { multipler = APIConstants.GetPreciseArrayForString(value, MultiplerLength); }
        }

        ///byte[] priceTick;
        public short PriceTickLength
        {
            get { return priceTickLength; }
            // Private so the width can change only in the constructor; changing it shifts the
            // offset of every field after it in wire order.
            private set { priceTickLength = value; }
        }

        public string PriceTick
        {
            get { return System.Text.Encoding.ASCII.GetString(priceTick).Trim('\0'); }
            set { priceTick = APIConstants.GetPreciseArrayForString(value, PriceTickLength); }
        }

        ///byte[] OFtype;
        public short OFTypeLength
        {
            get { return oFTypeLength; }
            private set { oFTypeLength = value; }
        }

        public string OFType
        {
            get
            {
                return System.Text.Encoding.ASCII.GetString(oFType).Trim('\0');
            }
            // Same pattern as the other text fields: the stored array is what StructToByte copies
            // OFTypeLength bytes from.
            set { oFType = APIConstants.GetPreciseArrayForString(value, OFTypeLength); }
        }

        ///byte[] lotType;
        public short LotTypeLength
        {
            get { return lotTypeLength; }
            private set { lotTypeLength = value; }
        }

        public string LotType
        {
            get
            {
                return System.Text.Encoding.ASCII.GetString(lotType).Trim('\0');
            }
            set { lotType = APIConstants.GetPreciseArrayForString(value, LotTypeLength); }
        }

        ///byte[] displayLotSize;//4 bytes
        public short DisplayLotSizeLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Reads and writes only the int field; neither StructToByte nor ByteToStruct touches it,
        /// as they move displayLotSizeBytes.
        /// </summary>
        public int DisplayLotSize
        {
            get
            {
                return displayLotSize;
            }
            set
            {
                displayLotSize = value;
            }
        }

        ///byte[] displaylotType;
        public short DisplayLotTypeLength
        {
            get { return displayLotTypeLength; }
            private set { displayLotTypeLength = value; }
        }

        public string DisplayLotType
        {
            get { return System.Text.Encoding.ASCII.GetString(displayLotType).Trim('\0'); }
            set { displayLotType = APIConstants.GetPreciseArrayForString(value, DisplayLotTypeLength); }
        }

        // byte[] MinimumTradeQty;
        public short MinimumTradeQtyLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Like DisplayLotSize, this reads and writes the int field, not minimumTradeQtyBytes.
        /// </summary>
        public int MinimumTradeQty
        {
            get
            {
                return minimumTradeQty;
            }
            set
            {
                minimumTradeQty = value;
            }
        }

        /// <summary>
        /// Convert the Class Structure into a Byte Array
        /// </summary>
        /// <returns>Byte array with packet data</returns>
        public override byte[] StructToByte()
        {
            try
            {
                int by = 0;
                // Total width is the base fields plus the seven currency fields, which add
                // 4+25+35+15+4+25+4 = 112 bytes with the constructor defaults.
                int tot = base.DataLengthsLength + base.DerivativeTypeLength + base.ScripCodeLength + base.ScripNameLength + base.ExpiryDateLength + base.FutOptionLength
                    + base.StrikePriceLength + base.LotSizeLength + MinimumTradeQtyLength + LotTypeLength + DisplayLotTypeLength + OFTypeLength + DisplayLotSizeLength
                    + PriceTickLength + MultiplerLength + ReservedLength;
                // Convert.ToInt16 throws OverflowException when the total exceeds 32767, which
                // lands in the catch and yields null.
                this.DataLength = System.Convert.ToInt16(tot.ToString());

                // A new array starts zero-filled, so any field left null below goes out as zero
                // bytes; the length prefix that follows copies only the first DataLengthsLength
                // bytes of the four-byte int, in the platform's byte order.
                this.ExchangeStruct = new Byte[tot];

                // keep the structure in sequence
                Buffer.BlockCopy(BitConverter.GetBytes(tot), 0, this.ExchangeStruct, by, DataLengthsLength); by += DataLengthsLength;
                // Each null check guards only the copy; the offset increment after it is a
                // separate statement, so a missing field still reserves its width. For example,
                // lotType always starts 4 bytes past the end of lotSize, behind the quantity
                // bytes.
                if (derivativeType != null) Buffer.BlockCopy(derivativeType, 0, this.ExchangeStruct, by, DerivativeTypeLength); by += DerivativeTypeLength;
                if (scripCode != null) Buffer.BlockCopy(scripCode, 0, this.ExchangeStruct, by, ScripCodeLength); by += ScripCodeLength;
                if (scripName != null) Buffer.BlockCopy(scripName, 0, this.ExchangeStruct, by, ScripNameLength); by += ScripNameLength;
                if (expiryDate != null) Buffer.BlockCopy(expiryDate, 0, this.ExchangeStruct, by, ExpiryDateLength); by += ExpiryDateLength;
                if (futOption != null) Buffer.BlockCopy(futOption, 0, this.ExchangeStruct, by, FutOptionLength); by += FutOptionLength;
                if (strikePrice != null) Buffer.BlockCopy(strikePrice, 0, this.ExchangeStruct, by, StrikePriceLength); by += StrikePriceLength;
                if (lotSize != null) Buffer.BlockCopy(lotSize, 0, this.ExchangeStruct, by, LotSizeLength); by += LotSizeLength;
                if (minimumTradeQtyBytes != null) Buffer.BlockCopy(minimumTradeQtyBytes, 0, this.ExchangeStruct, by, MinimumTradeQtyLength); by += MinimumTradeQtyLength;
                if (lotType != null) Buffer.BlockCopy(lotType, 0, this.ExchangeStruct, by, LotTypeLength); by += LotTypeLength;
                if (displayLotType != null) Buffer.BlockCopy(displayLotType, 0, this.ExchangeStruct, by, DisplayLotTypeLength); by += DisplayLotTypeLength;
                if (oFType != null) Buffer.BlockCopy(oFType, 0, this.ExchangeStruct, by, OFTypeLength); by += OFTypeLength;
                if (displayLotSizeBytes != null) Buffer.BlockCopy(displayLotSizeBytes, 0, this.ExchangeStruct, by, DisplayLotSizeLength); by += DisplayLotSizeLength;
                if (priceTick != null) Buffer.BlockCopy(priceTick, 0, this.ExchangeStruct, by, PriceTickLength); by += PriceTickLength;
                if (multipler != null) Buffer.BlockCopy(multipler, 0, this.ExchangeStruct, by, MultiplerLength); by += MultiplerLength;
                // reserved is last, so no offset is advanced after it.
                if (reserved != null) Buffer.BlockCopy(reserved, 0, this.ExchangeStruct, by, ReservedLength);

                // The returned array is the same one held in ExchangeStruct.
                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                // Any failure, including the overflow above or a stored array shorter than its
                // width, is logged and null returned, so callers must check for null;
                // ExchangeStruct may then be only partly filled.
                Global.GeneralEvents.Reference.RaiseOnLogger(null, "StructToByte()\r\nError : " + ex.Source + " : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Split up the Byte Array into Class Structure
        /// </summary>
        /// <param name="ByteStructure">Byte array with packet data</param>
        public override void ByteToStruct(Byte[] ByteStructure)
        {
            try
            {
                int by = 0;

                // The prefix is read as a two-byte Int16 straight into the backing field while the
                // offset advances by DataLengthsLength; the slices below must mirror the copy
                // order in StructToByte exactly.
                this.dataLength = BitConverter.ToInt16(ByteStructure, by); by += DataLengthsLength;
                derivativeType = APIConstants.GetByteArrayFromStructure(ByteStructure, by, DerivativeTypeLength); by += DerivativeTypeLength;
                scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, by, ScripCodeLength); by += ScripCodeLength;
                scripName = APIConstants.GetByteArrayFromStructure(ByteStructure, by, ScripNameLength); by += ScripNameLength;
                expiryDate = APIConstants.GetByteArrayFromStructure(ByteStructure, by, ExpiryDateLength); by += ExpiryDateLength;
                futOption = APIConstants.GetByteArrayFromStructure(ByteStructure, by, FutOptionLength); by += FutOptionLength;
                strikePrice = APIConstants.GetByteArrayFromStructure(ByteStructure, by, StrikePriceLength); by += StrikePriceLength;
                lotSize = APIConstants.GetByteArrayFromStructure(ByteStructure, by, LotSizeLength); by += LotSizeLength;
                // These bytes go to minimumTradeQtyBytes only, so MinimumTradeQty keeps its
                // earlier int value after parsing.
                minimumTradeQtyBytes = APIConstants.GetByteArrayFromStructure(ByteStructure, by, MinimumTradeQtyLength); by += MinimumTradeQtyLength;
                lotType = APIConstants.GetByteArrayFromStructure(ByteStructure, by, LotTypeLength); by += LotTypeLength;
                displayLotType = APIConstants.GetByteArrayFromStructure(ByteStructure, by, DisplayLotTypeLength); by += DisplayLotTypeLength;
                oFType = APIConstants.GetByteArrayFromStructure(ByteStructure, by, OFTypeLength); by += OFTypeLength;
                displayLotSizeBytes = APIConstants.GetByteArrayFromStructure(ByteStructure, by, DisplayLotSizeLength); by += DisplayLotSizeLength;
                priceTick = APIConstants.GetByteArrayFromStructure(ByteStructure, by, PriceTickLength); by += PriceTickLength;
                multipler = APIConstants.GetByteArrayFromStructure(ByteStructure, by, MultiplerLength); by += MultiplerLength;
                // reserved is the final slice, so the offset is not advanced after it.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, by, ReservedLength);
            }
            catch (Exception ex)
            {
                // A failure partway is logged and swallowed: fields sliced before it keep their
                // new values, the rest keep whatever they held, and nothing tells the caller.
                Global.GeneralEvents.Reference.RaiseOnLogger(null, "ByteToStruct()\r\nError : " + ex.Source + " : " + ex.Message);
            }
        }

        public override String GetStructInfo()
        {
            StringBuilder strBuilder = new StringBuilder();
            // Short form for logs: only the length and scrip code, the code omitted when its array
            // was never filled, always ending in END.
            strBuilder.Append("dataLength = " + this.DataLength + "|");

            if (scripCode != null) strBuilder.Append("scripCode = " + this.ScripCode + "|");
            strBuilder.Append("END");

            return strBuilder.ToString();
        }

        public override String ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            // Lists each field whose backing array is set, pipe-separated, in an order that
            // differs from wire order, and always ends with END.
            strBuilder.Append("dataLength = " + this.DataLength + "|");

            if (scripCode != null) strBuilder.Append("scripCode = " + this.ScripCode + "|");
            if (scripName != null) strBuilder.Append("scripName = " + this.ScripName + "|");
            if (derivativeType != null) strBuilder.Append("derivativeType = " + this.DerivativeType + "|");
            if (expiryDate != null) strBuilder.Append("expiryDate = " + this.ExpiryDate + "|");
            if (futOption != null) strBuilder.Append("futOption = " + this.FutOption + "|");
            if (strikePrice != null) strBuilder.Append("strikePrice = " + this.StrikePrice + "|");
            if (lotSize != null) strBuilder.Append("lotSize = " + this.LotSize + "|");
            // Printing is gated on the byte array, but the value shown is the separate int field;
            // the same holds for displayLotSize below.
            if (minimumTradeQtyBytes != null) strBuilder.Append("minimumTradeQty = " + this.MinimumTradeQty + "|");
            if (lotType != null) strBuilder.Append("lotType = " + this.LotType + "|");
            if (displayLotType != null) strBuilder.Append("displayLotType = " + this.DisplayLotType + "|");
            if (oFType != null) strBuilder.Append("oFType = " + this.OFType + "|");
            if (displayLotSizeBytes != null) strBuilder.Append("displayLotSize = " + this.DisplayLotSize + "|");
            if (priceTick != null) strBuilder.Append("priceTick = " + this.PriceTick + "|");
            if (multipler != null) strBuilder.Append("multipler = " + this.Multipler + "|");
            if (reserved != null) strBuilder.Append("reserved = " + this.Reserved + "|");
            strBuilder.Append("END");

            return strBuilder.ToString();
        }
    }
}
