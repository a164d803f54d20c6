/*
 * Packs and unpacks a fixed-layout request packet: a length header, a two-byte TransCode, then
 * Exchange (2 bytes), ScripCode (10), DataType (10), CorpActionAdjusted (2), NoofDays (2) and a
 * reserved tail. Each field is kept as raw bytes. The string properties convert through ASCII and
 * trim NUL characters from both ends on read, and the short properties convert through
 * BitConverter in the machine's byte order. StructToByte and ByteToStruct walk the same offsets in
 * the same order, so moving or resizing a field means changing both methods and the lengths the
 * constructor sets.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class GraphRequest : BaseStructure
    {
        byte[] exchangeByte;
        short exchangeLength;

        byte[] scripCodeByte;
        short scripCodeLength;

        byte[] dataType;
        short dataTypeLength;

        byte[] corpActionAdjusted;

        byte[] noofDays;


        /// <summary>
        /// The three string widths must exist before any string setter or ByteToStruct runs,
        /// because both size their work by them; this constructor is the only place that sets them.
        /// </summary>
        public GraphRequest() : base()
        {
            ExchangeLength = 2;
            ScripCodeLength = 10;
            DataTypeLength = 10;
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets the widths before parsing; a malformed
        /// packet is logged inside ByteToStruct instead of being thrown from here.
        /// </summary>
        public GraphRequest(Byte[] data)
            : this()
        {
            ByteToStruct(data);
        }

        public string Exchange
        {
            // Reading before the field was set or parsed throws, because exchangeByte is still
            // null.
            get { return Encoding.ASCII.GetString(exchangeByte).Trim('\0'); }
            // The byte array is sized by ExchangeLength, so the width must already be set when
            // this runs.
            set { exchangeByte = APIConstants.GetPreciseArrayForString(value.ToString(), ExchangeLength); }
        }

        public short ExchangeLength
        {
            get { return exchangeLength; }
            private set { exchangeLength = value; }
        }

        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCodeByte).Trim('\0'); }
            set { scripCodeByte = APIConstants.GetPreciseArrayForString(value, ScripCodeLength); }
        }

        public short ScripCodeLength
        {
            get { return scripCodeLength; ; }
            internal set { scripCodeLength = value; }
        }

        public string DataType
        {
            get { return Encoding.ASCII.GetString(dataType).Trim('\0'); }
            set { dataType = APIConstants.GetPreciseArrayForString(value, DataTypeLength); }
        }

        public short DataTypeLength
        {
            get { return dataTypeLength; ; }
            internal set { dataTypeLength = value; }
        }

        public short CorpActionAdjusted
        {
            // Reading before set or parse throws on the null array; GetBytes(short) always yields
            // two bytes, which matches CorpActionAdjustedLength.
            get { return BitConverter.ToInt16(corpActionAdjusted, 0); }
            set { corpActionAdjusted = BitConverter.GetBytes(value); }
        }

        public short CorpActionAdjustedLength
        {
            get { return 2; }

        }

        public short NoofDays
        {
            get { return BitConverter.ToInt16(noofDays, 0); }
            set { noofDays = BitConverter.GetBytes(value); }
        }

        public short NoofDaysLength
        {
            get { return 2; }

        }

        public override byte[] StructToByte()
        {
            try
            {
                int iIndex = 0;
                // The fixed fields add 2 + 2 + 10 + 10 + 2 + 2 = 28 bytes on top of the header
                // width DataLengthsLength and ReservedLength; no part of the request varies in
                // size.
                int messageSize = DataLengthsLength + sizeof(short) + ExchangeLength + ScripCodeLength + DataTypeLength + CorpActionAdjustedLength + NoofDaysLength + ReservedLength;

                // The round trip through a string leaves dataLength equal to messageSize.
                dataLength = Convert.ToInt32(messageSize.ToString());
                ExchangeStruct = new Byte[messageSize];

                // Only the first DataLengthsLength bytes of the four-byte size are copied into the
                // header.
                Buffer.BlockCopy(BitConverter.GetBytes(messageSize), 0, ExchangeStruct, iIndex, DataLengthsLength);
                iIndex += DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, iIndex, 2);
                iIndex += 2;

                // An unset field leaves its bytes zero, because a new array starts zeroed; the
                // offset still advances, so every later field keeps its fixed position.
                if (this.exchangeByte != null)
                {
                    Buffer.BlockCopy(exchangeByte, 0, ExchangeStruct, iIndex, ExchangeLength);
                }
                iIndex += ExchangeLength;

                if (scripCodeByte != null)
                {
                    Buffer.BlockCopy(scripCodeByte, 0, ExchangeStruct, iIndex, ScripCodeLength);
                }
                iIndex += ScripCodeLength;

                if (dataType != null)
                {
                    Buffer.BlockCopy(dataType, 0, ExchangeStruct, iIndex, DataTypeLength);
                }
                iIndex += DataTypeLength;

                if (corpActionAdjusted != null)
                {
                    Buffer.BlockCopy(corpActionAdjusted, 0, ExchangeStruct, iIndex, CorpActionAdjustedLength);
                }
                iIndex += CorpActionAdjustedLength;

                if (noofDays != null)
                {
                    Buffer.BlockCopy(noofDays, 0, ExchangeStruct, iIndex, NoofDaysLength);
                }
                iIndex += NoofDaysLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, iIndex, ReservedLength);
                }
                iIndex += ReservedLength;

                // When any copy throws, the catch below logs a warning and the method returns null
                // instead of a partial buffer.
                return ExchangeStruct;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.RaiseOnLoggerWarning(null, "BasketReport.GraphRequest  StructToByte()" + exp.Message + " " + exp.StackTrace);
            }
            return null;
        }
        /// <summary>
        /// Converts Packet (byte array) to Structure
        /// </summary>
        /// <param name="ByteStructure"></param>        
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int iIndex = 0;
                // Four bytes are read for the length, but the offset advances by
                // DataLengthsLength, matching how StructToByte wrote the header.
                dataLength = BitConverter.ToInt32(ByteStructure, iIndex);
                iIndex += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, iIndex);

                iIndex += 2;
                // Each field is taken through GetByteArrayFromStructure with its current offset
                // and width, and the offset then moves by that same width.
                this.exchangeByte = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ExchangeLength);

                iIndex += ExchangeLength;
                scripCodeByte = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ScripCodeLength);

                iIndex += ScripCodeLength;
                dataType = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, DataTypeLength);

                iIndex += DataTypeLength;
                corpActionAdjusted = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, CorpActionAdjustedLength);

                iIndex += CorpActionAdjustedLength;
                noofDays = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, NoofDaysLength);

                iIndex += NoofDaysLength;
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ReservedLength);
            }
            catch (Exception expn)
            {
                // After a failure, fields parsed before the error keep their new bytes and the
                // rest keep their old ones; nothing is rethrown.
                GeneralEvents.Reference.RaiseOnLoggerWarning(null, "ByteToStruct : " + expn.Message + " " + expn.StackTrace);
            }
        }

        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Struct Length : " + DataLengthsLength);

            sb.AppendLine("Struct Type : " + TransCode);

            sb.AppendLine("Exchange : " + this.Exchange);
            sb.AppendLine("Scrip Code : " + this.ScripCode);
            sb.AppendLine(")");
            return sb.ToString();
        }

        /// <summary>
        /// Unlike GetStructInfo, this reads every field property, so each of those fields must have
        /// been set or parsed first.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Struct Length : " + DataLengthsLength);

            sb.AppendLine("Struct Type : " + TransCode);

            sb.AppendLine("Exchange : " + Exchange);
            sb.AppendLine("Scrip Code : " + ScripCode);
            sb.AppendLine("Data Type : " + this.DataType);
            sb.AppendLine("Corp Action Adjusted : " + this.CorpActionAdjusted);
            sb.AppendLine("No Of Days : " + this.NoofDays);
            sb.AppendLine(")");
            return sb.ToString();
        }
    }
}
