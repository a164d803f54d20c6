using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Scrip master record of the derivative segment: length prefix, derivative type, scrip code,
    /// scrip name, expiry date, future/option flag, strike price, lot size and reserved, each text
    /// field NUL-padded to its fixed width. CurrScripMaster appends the currency fields to it.
    /// </summary>
    public class DerScripMasterItem : ScripMasterBase
    {
        protected byte[] derivativeType;
        protected byte[] expiryDate;
        protected byte[] futOption;
        protected byte[] strikePrice;
        protected byte[] lotSize;

        public DerScripMasterItem()
        {
            DerivativeTypeLength = 10;
            ExpiryDateLength = 15;
            FutOptionLength = 10;
            StrikePriceLength = 15;
            LotSizeLength = 10;
        }

        public DerScripMasterItem(byte[] data)
            : this()
        {
            this.ByteToStruct(data);
        }

        public short DerivativeTypeLength { get; private set; }
        public short ExpiryDateLength { get; private set; }
        public short FutOptionLength { get; private set; }
        public short StrikePriceLength { get; private set; }
        public short LotSizeLength { get; private set; }

        public string DerivativeType
        {
            get { return Encoding.ASCII.GetString(derivativeType).Trim('\0'); }
            set { derivativeType = APIConstants.GetPreciseArrayForString(value, DerivativeTypeLength); }
        }

        public string ExpiryDate
        {
            get { return Encoding.ASCII.GetString(expiryDate).Trim('\0'); }
            set { expiryDate = APIConstants.GetPreciseArrayForString(value, ExpiryDateLength); }
        }

        public string FutOption
        {
            get { return Encoding.ASCII.GetString(futOption).Trim('\0'); }
            set { futOption = APIConstants.GetPreciseArrayForString(value, FutOptionLength); }
        }

        public string StrikePrice
        {
            get { return Encoding.ASCII.GetString(strikePrice).Trim('\0'); }
            set { strikePrice = APIConstants.GetPreciseArrayForString(value, StrikePriceLength); }
        }

        public string LotSize
        {
            get { return Encoding.ASCII.GetString(lotSize).Trim('\0'); }
            set { lotSize = APIConstants.GetPreciseArrayForString(value, LotSizeLength); }
        }

        private byte[][] Fields
        {
            get { return new[] { derivativeType, scripCode, scripName, expiryDate, futOption, strikePrice, lotSize, reserved }; }
        }

        private short[] Widths
        {
            get { return new[] { DerivativeTypeLength, ScripCodeLength, ScripNameLength, ExpiryDateLength, FutOptionLength, StrikePriceLength, LotSizeLength, ReservedLength }; }
        }

        /// <summary>
        /// A field never set leaves its slot zero-filled; the offsets stay fixed.
        /// </summary>
        public override byte[] StructToByte()
        {
            short[] widths = Widths;
            byte[][] fields = Fields;
            int total = DataLengthsLength;
            foreach (short width in widths) total += width;
            DataLength = total;
            ExchangeStruct = new byte[total];
            Buffer.BlockCopy(BitConverter.GetBytes(total), 0, ExchangeStruct, 0, DataLengthsLength);
            int pos = DataLengthsLength;
            for (int i = 0; i < widths.Length; i++)
            {
                if (fields[i] != null) Buffer.BlockCopy(fields[i], 0, ExchangeStruct, pos, Math.Min(fields[i].Length, widths[i]));
                pos += widths[i];
            }
            return ExchangeStruct;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            dataLength = BitConverter.ToInt32(ByteStructure, 0);
            int pos = DataLengthsLength;
            short[] widths = Widths;
            byte[][] fields = new byte[widths.Length][];
            for (int i = 0; i < widths.Length; i++)
            {
                fields[i] = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, widths[i]);
                pos += widths[i];
            }
            derivativeType = fields[0]; scripCode = fields[1]; scripName = fields[2]; expiryDate = fields[3];
            futOption = fields[4]; strikePrice = fields[5]; lotSize = fields[6]; reserved = fields[7];
        }
    }
}
