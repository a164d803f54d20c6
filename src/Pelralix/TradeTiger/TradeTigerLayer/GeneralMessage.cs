/*
 * Builds and parses a general text message frame made of a length prefix, the transaction code,
 * the transaction code the message answers, a message code, a fixed-width ASCII text field and a
 * reserved tail. The text width comes from MessageLength, which the constructors set to 250 before
 * any parsing. StructToByte and ByteToStruct use the same field order and widths, so each can read
 * what the other writes. Both catch exceptions and log them rather than rethrowing.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class GeneralMessage : BaseStructure
    {
       
        #region PrivateData
        private byte[] _RequestedTransCode;
        private byte[] _MessageCode;
        /// <summary>
        /// Raw text bytes, filled by the Message setter or ByteToStruct and copied into the frame
        /// as they are.
        /// </summary>
        public byte[] message;
        /// <summary>
        /// Width of the text field in bytes. It fixes both the frame size and how much ByteToStruct
        /// reads as text.
        /// </summary>
        private short _MessageLength;

        #endregion

        #region Accessors

        /// <summary>The kind and addressee of a notice (TTAPIBulkOrder's cancel notice); not in StructToByte.</summary>
        public string MessageType { get; set; }
        public string MessageToType { get; set; }

        public GeneralMessage()
        {
            MessageLength = 250;
        }
        /// <summary>
        /// Chaining to this() sets the 250-byte width before ByteToStruct runs. Without it
        /// MessageLength would be zero, the text would read as empty, and the reserved bytes would
        /// be taken from where the text starts.
        /// </summary>
        public GeneralMessage(byte[] data) : this()
        {
            ByteToStruct(data);
        }
        public short RequestedTransCodeLength
        {
            get
            {
                return sizeof(short);
            }
        }
        public short RequestedTransCode
        {
            get
            {
                // Throws if the code was never set or parsed, which is why ToString checks the
                // backing array first.
                return BitConverter.ToInt16(_RequestedTransCode, 0);
            }
            set
            {
                _RequestedTransCode = BitConverter.GetBytes(value);
            }
        }
        public short MessagecodeLength
        {
            get
            {
                return sizeof(short);
            }
        }
        public short MessageCode
        {
            get
            {
                return BitConverter.ToInt16(_MessageCode, 0);
            }
            set
            {
                _MessageCode = BitConverter.GetBytes(value);
            }
        }

        public short MessageLength
        {
            get
            {
                return _MessageLength;
            }
            set
            {
                _MessageLength = value;
            }
        }
        public string Message
        {
            get
            {
                // Trailing NUL padding is removed, so text set through the setter reads back
                // without its padding.
                return System.Text.Encoding.ASCII.GetString(message, 0, message.Length).TrimEnd('\0');
            }
            set
            {
                // Pads with NUL to MessageLength, so "OK" becomes 2 letters and 248 NULs. PadRight
                // never shortens, so longer text keeps its length and StructToByte copies only the
                // first MessageLength bytes. Characters outside ASCII become '?'.
                message = ASCIIEncoding.ASCII.GetBytes(value.PadRight(MessageLength, '\0'));
            }
        }

        #endregion

        public override byte[] StructToByte()
        {

            int i;
            try
            {
                i = 0;

                // With the default width this is the prefix, three two-byte fields, 250 text bytes
                // and the reserved tail.
                dataLength = DataLengthsLength + sizeof(short) + RequestedTransCodeLength + MessagecodeLength + MessageLength + ReservedLength;
                ExchangeStruct = new byte[dataLength];

                //Copy Data Length as first field in exchangestruct
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, i, DataLengthsLength);
                i += DataLengthsLength;

                //Copy TransCode as second Field in exchangestruct

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, i, sizeof(short));
                i += sizeof(short);

                if (_RequestedTransCode == null)
                {
                    // An unset requested code is written as -1. The value is also stored on the
                    // object, so later reads of RequestedTransCode return -1.
                    RequestedTransCode = -1;
                }

                Buffer.BlockCopy(_RequestedTransCode, 0, ExchangeStruct, i, RequestedTransCodeLength);
                i += RequestedTransCodeLength;

                // An unset message code or text leaves its slot zero-filled.
                if (_MessageCode != null)
                {
                    Buffer.BlockCopy(_MessageCode, 0, ExchangeStruct, i, MessagecodeLength);
                }
                i += MessagecodeLength;

                if (message != null)
                {
                    Buffer.BlockCopy(message, 0, ExchangeStruct, i, MessageLength);
                }
                i += MessageLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, i, ReservedLength);
                }
                return ExchangeStruct;

            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and null is returned to the caller.
                GeneralEvents.Reference.RaiseOnLogger(null, ex.Message);
            }
            return null;

        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int i = 0;
                dataLength = BitConverter.ToInt32(ByteStructure, i);
                i += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, i);
                i += 2;
                _RequestedTransCode = APIConstants.GetByteArrayFromStructure(ByteStructure, i, RequestedTransCodeLength);
                i += RequestedTransCodeLength;

                _MessageCode = APIConstants.GetByteArrayFromStructure(ByteStructure, i, MessagecodeLength);
                i += MessagecodeLength;

                // Exactly MessageLength bytes are taken as text, so the frame must use the same
                // width as this object.
                message = APIConstants.GetByteArrayFromStructure(ByteStructure, i, MessageLength);
                i += MessageLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, i, ReservedLength);
            }
            catch (Exception ex)
            {
                // Parsing stops at the failing field, and the fields read before it keep their new
                // values.
                GeneralEvents.Reference.RaiseOnLogger(null, ex.Message);
            }
        }

        public override string GetStructInfo()
        {
            return this.ToString();
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("datalength:").Append(dataLength);
            sb.Append(",TransCode:").Append(TransCode);
            sb.Append(",RequestedTransCode:");
            if (_RequestedTransCode != null)
            {
                sb.Append(RequestedTransCode);
            }
            sb.Append(",MessageCode:");
            if (_MessageCode != null)
            {
                sb.Append(MessageCode);
            }
            sb.Append(",Message:");
            if (message != null)
            {
                sb.Append(Message);
            }
            sb.Append(",reserved :");
            if (reserved != null)
            {
                sb.Append(BitConverter.ToString(reserved));
            }
            sb.Append("\t");

            return sb.ToString();
        }
    }
}
