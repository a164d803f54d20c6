/*
 * Abstract base for scrip master records holding two fixed-width ASCII fields, a scrip code and a
 * scrip name, followed by a reserved block, with no length prefix or transaction code. The
 * constructors pick the field widths. ByteToStruct reads the fields from offset 0 in that order,
 * and StructToByte writes them back into ExchangeStruct at the same offsets. ToString puts the
 * base class text first, and GetStructInfo returns that same string.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Runtime.InteropServices;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public abstract class ScripMasterBase : BaseStructure
    {
        protected byte[] scripCode;
        private short scripCodeLength;

        protected byte[] scripName;
        private short scripNameLength;

        /// <summary>
        /// The default constructor uses a 10-byte code field and the byte-array constructor a
        /// 6-byte one; the name stays 60 bytes in both.
        /// </summary>
        public ScripMasterBase()
        {
            this.ScripCodeLength = 10;
            this.ScripNameLength = 60;
        }

        /// <summary>
        /// This constructor does not chain to the default one, so it sets both widths itself before
        /// parsing. With the 6-byte code, the name starts at offset 6 and the reserved block at 66.
        /// </summary>
        public ScripMasterBase(byte[] data)
        {
            this.ScripCodeLength = 6;
            this.ScripNameLength = 60;
            this.ByteToStruct(data);
        }

        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCode).TrimEnd(new char[1]); }
            set { scripCode = APIConstants.GetPreciseArrayForString(value, this.ScripCodeLength); }
        }

        public short ScripCodeLength
        {
            get { return scripCodeLength; }
            internal set { scripCodeLength = value; }
        }

        public string ScripName
        {
            get { return Encoding.ASCII.GetString(scripName).TrimEnd(new char[1]); }
            set { scripName = APIConstants.GetPreciseArrayForString(value, this.ScripNameLength); }
        }

        public short ScripNameLength
        {
            get { return scripNameLength; }
            internal set { scripNameLength = value; }
        }


        /// <summary>
        /// No buffer is allocated here; the bytes go into the existing ExchangeStruct, which must
        /// already hold at least ScripCodeLength + ScripNameLength + ReservedLength bytes. If that
        /// buffer is null or too small, or either field is unset, BlockCopy throws, and the catch
        /// reports it and returns null.
        /// </summary>
        public override byte[] StructToByte()
        {
            try
            {
                int offset = 0;

                short tmpScripCodeLength = this.ScripCodeLength;
                short tmpScripNameLength = this.ScripNameLength;
                int reservedLength = this.ReservedLength;

                Buffer.BlockCopy(scripCode, 0, this.ExchangeStruct, offset, this.ScripCodeLength);
                offset += this.ScripCodeLength;

                Buffer.BlockCopy(scripName, 0, this.ExchangeStruct, offset, this.ScripNameLength);
                offset += this.ScripNameLength;

                if (this.reserved != null)
                    Buffer.BlockCopy(this.reserved, 0, this.ExchangeStruct, offset, this.ReservedLength);
                offset += this.ReservedLength;

                return this.ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// If a read fails, the catch logs it, and the fields read before the failure keep their
        /// new values.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int offset = 0;

                this.scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.ScripCodeLength);
                offset += this.ScripCodeLength;

                this.scripName = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.ScripNameLength);
                offset += this.ScripNameLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }
        }

        public override string GetStructInfo()
        {
            return this.ToString();
        }

        public override string ToString()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append(base.ToString());
            Out.Append("SecurityInfo".PadRight(Constant.PRINT_PADDING) + ": " + this.ScripCode);
            Out.Append("ContractName".PadRight(Constant.PRINT_PADDING) + ": " + this.ScripName);

            Out.Append("\n");
            return Out.ToString();
        }

    }

}
