/*
 * Builds and parses a fixed-layout binary request that names one scrip on one exchange. The layout
 * is, in order, a length prefix, a two-byte transaction code, a 5-byte exchange field, a 10-byte
 * scrip code field and a reserved block. Callers set Exchange and ScripCode as strings, and
 * StructToByte packs them into ExchangeStruct; the byte-array constructor runs ByteToStruct to
 * fill the same fields from received bytes. Both directions walk the layout with one running
 * offset, so the widths set in the constructor must match on both ends.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class MarketDepthRequest : BaseStructure
    {
        byte[] exchange;
        short exchangeLength;
        byte[] scripCode;
        short scripCodeLength;

        /// <summary>
        /// The field widths must be fixed before any setter or parse runs, because the Exchange and
        /// ScripCode setters and both serializers size their copies from them.
        /// </summary>
        public MarketDepthRequest()
        {
            this.ExchangeLength = 5;
            this.ScripCodeLength = 10;
        }

        /// <summary>
        /// Chaining to the default constructor sets the 5- and 10-byte widths first, so
        /// ByteToStruct reads each field at the right offset.
        /// </summary>
        public MarketDepthRequest(byte[] data)
            : this()
        {
            this.ByteToStruct(data);
        }

        public string Exchange
        {
            // TrimEnd with a one-element char array strips trailing NUL characters, so zero
            // padding in the fixed-width field does not appear in the string. Reading before the
            // field is set or parsed passes null to GetString, which throws ArgumentNullException.
            get { return Encoding.ASCII.GetString(exchange).TrimEnd(new char[1]); }
            set { exchange = APIConstants.GetPreciseArrayForString(value.ToString(), ExchangeLength); }
        }

        public short ExchangeLength
        {
            get { return exchangeLength; }
            private set { exchangeLength = value; }
        }

        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCode).TrimEnd(new char[1]); }
            set { scripCode = APIConstants.GetPreciseArrayForString(value, ScripCodeLength); }
        }

        public short ScripCodeLength
        {
            get { return scripCodeLength; }
            internal set { scripCodeLength = value; }
        }



        public override byte[] StructToByte()
        {
            try
            {
                int numBytes = 0;
                // The total size is the sum of all field widths. For example, with a 2-byte prefix
                // and no reserved bytes it is 2 + 2 + 5 + 10 = 19.
                int lenth = 2 + this.DataLengthsLength + this.ExchangeLength + this.ScripCodeLength + this.ReservedLength;

                this.dataLength = lenth;

                // A fresh zero-filled buffer is made on every call. Any field left null below
                // stays as zero bytes while the offset still advances, which keeps later fields in
                // place.
                this.ExchangeStruct = new byte[this.dataLength];

                // The prefix carries dataLength, the value GetSize returned, and is copied at
                // DataLengthsLength bytes.
                Buffer.BlockCopy(BitConverter.GetBytes(this.dataLength), 0, this.ExchangeStruct, numBytes, this.DataLengthsLength);
                numBytes += this.DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, numBytes, 2);
                numBytes += 2;

                // Buffer.BlockCopy throws if the stored array is shorter than ExchangeLength; the
                // catch logs it, and the method returns null instead of a partial buffer.
                if (this.exchange != null)
                    Buffer.BlockCopy(this.exchange, 0, this.ExchangeStruct, numBytes, this.ExchangeLength);
                numBytes += this.ExchangeLength;

                if (this.scripCode != null)
                    Buffer.BlockCopy(this.scripCode, 0, this.ExchangeStruct, numBytes, this.ScripCodeLength);
                numBytes += this.ScripCodeLength;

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

        /// <summary>
        /// Fields are assigned in layout order, so a null buffer, or one that ends early, makes a
        /// read throw partway through. The catch logs it; fields read before the failure keep their
        /// new values and later ones keep their old ones.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int numBytes = 0;

                // The prefix is read as Int16 at offset 0. This assumes DataLengthsLength is 2; any
                // other size would shift every later field.
                this.dataLength = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += this.DataLengthsLength;

                this.TransCode = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += 2;

                this.exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ExchangeLength);
                numBytes += this.ExchangeLength;

                this.scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ScripCodeLength);
                numBytes += this.ScripCodeLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
            }

        }

        public override string ToString()
        {
            try
            {
                StringBuilder Out = new StringBuilder();

                Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
                Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
                // Reading Exchange or ScripCode while unset throws; here the catch logs it and
                // ToString returns null.
                Out.Append("Exchange".PadRight(Constant.PRINT_PADDING) + ": " + this.Exchange);
                Out.Append("ScripCode".PadRight(Constant.PRINT_PADDING) + ": " + this.ScripCode);
                Out.Append(" ");

                Out.Append("\n");
                return Out.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Gives the same text as ToString without the trailing space, but it has no catch, so an
        /// exception from an unset field reaches the caller.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
            Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
            Out.Append("Exchange".PadRight(Constant.PRINT_PADDING) + ": " + this.Exchange);
            Out.Append("ScripCode".PadRight(Constant.PRINT_PADDING) + ": " + this.ScripCode);

            Out.Append("\n");
            return Out.ToString();
        }
    }
}
