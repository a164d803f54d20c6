/*
 * Builds and parses the request for a scrip master list on one exchange. The layout is a length
 * prefix, a two-byte transaction code, a 2-byte exchange field and a reserved block. Exchange is
 * set as a string, and StructToByte packs the fields into a new ExchangeStruct and records its
 * size in dataLength. The byte-array constructor runs ByteToStruct to read the same layout back.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.DataModel;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class ScripMasterReq : BaseStructure
    {
        byte[] exchange;
        short exchangeLength;

        public ScripMasterReq()
        {
            ExchangeLength = 2;
        }

        /// <summary>
        /// Sets the 2-byte width itself, without chaining, before parsing, so the exchange read has
        /// a size.
        /// </summary>
        public ScripMasterReq(byte[] data)
        {
            ExchangeLength = 2;
            ByteToStruct(data);

        }

        public string Exchange
        {
            get { return Encoding.ASCII.GetString(exchange).TrimEnd(new char[1]); }
            set { exchange = APIConstants.GetPreciseArrayForString(value, ExchangeLength); }
        }

        /// <summary>
        /// The setter is public, so set the width before Exchange. The Exchange setter sizes the
        /// stored array when it runs, while StructToByte copies the current ExchangeLength bytes
        /// from that array.
        /// </summary>
        public short ExchangeLength
        {
            get { return exchangeLength; }
            set { exchangeLength = value; }
        }

        public override byte[] StructToByte()
        {
            try
            {
                int numBytes = 0;
                // With a 2-byte prefix and no reserved bytes, this gives 2 + 2 + 2 = 6.
                int lenth = this.DataLengthsLength + 2 + this.ExchangeLength + this.ReservedLength;

                this.dataLength = lenth;

                this.ExchangeStruct = new byte[lenth];

                Buffer.BlockCopy(BitConverter.GetBytes(lenth), 0, this.ExchangeStruct, numBytes, this.DataLengthsLength);
                numBytes += this.DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, numBytes, 2);
                numBytes += 2;

                // Unlike reserved, exchange is copied without a null check, so an unset Exchange
                // makes BlockCopy throw; the catch logs it and the method returns null.
                Buffer.BlockCopy(this.exchange, 0, this.ExchangeStruct, numBytes, this.ExchangeLength);
                numBytes += this.ExchangeLength;

                if (this.reserved != null)
                    Buffer.BlockCopy(this.reserved, 0, this.ExchangeStruct, numBytes, this.ReservedLength);
                numBytes += this.ReservedLength;

                return this.ExchangeStruct;
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
            }
            return null;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int numBytes = 0;

                // The prefix is read as Int16 and the offset then advances by DataLengthsLength,
                // so the later fields line up only when that length is 2.
                this.dataLength = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += this.DataLengthsLength;

                this.TransCode = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += 2;

                this.exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ExchangeLength);
                numBytes += this.ExchangeLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }
        }

        public override string GetStructInfo()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
            Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
            Out.Append("Exchange".PadRight(Constant.PRINT_PADDING) + ": " + this.Exchange);

            Out.Append("\n");
            return Out.ToString();
        }

        /// <summary>
        /// Produces the same text as GetStructInfo. Neither method catches, so reading Exchange
        /// while it is unset throws to the caller.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
            Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
            Out.Append("Exchange".PadRight(Constant.PRINT_PADDING) + ": " + this.Exchange);

            Out.Append("\n");
            return Out.ToString();
        }
    }
}
