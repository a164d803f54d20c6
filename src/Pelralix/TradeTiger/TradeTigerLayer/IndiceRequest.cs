/*
 * Builds and parses a short request frame that carries one subscribe flag: a length prefix, the
 * transaction code, a one-byte boolean and a reserved tail. StructToByte sizes and fills a new
 * array in that order, and ByteToStruct reads it back at the same offsets. Both log exceptions
 * instead of throwing them.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class IndiceRequest :BaseStructure
    {
        #region PrivateData
        /// <summary>
        /// Flag stored as the single byte BitConverter gives for a bool, and null until set or
        /// parsed.
        /// </summary>
        private byte[] _IsSubscribe;
        #endregion

        #region Accessors

        public IndiceRequest()
        {

        }
        public IndiceRequest(byte[] data)
            : this()
        {
            ByteToStruct(data);
        }

        public short IsSubscribeLength
        {
            get
            {
                // sizeof(bool) is one byte in C#, matching what BitConverter.GetBytes(bool)
                // returns.
                return sizeof(bool);
            }
        }
        public bool IsSubscribe
        {
            get
            {
                // Any nonzero byte reads as true. Reading throws if the flag was never set or
                // parsed.
                return BitConverter.ToBoolean(_IsSubscribe, 0);
            }
            set
            {
                _IsSubscribe = BitConverter.GetBytes(value);
            }
        }
        #endregion

        public override byte[] StructToByte()
        {
            int offSet, length;
          
            try
            {
                offSet = 0;

                length = DataLengthsLength + sizeof(short) + IsSubscribeLength + ReservedLength;
                // The string round trip gives back the same value as length.
                dataLength = Convert.ToInt32(length.ToString());
                ExchangeStruct = new byte[dataLength];

                //Copy Data Length as first field in exchangestruct
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offSet, sizeof(int));
                offSet += DataLengthsLength;

                //Copy TransCode as second Field in exchangestruct

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offSet, sizeof(short));
                offSet += sizeof(short);

                // An unset flag leaves its byte zero, which reads back as false.
                if (_IsSubscribe != null)
                {
                    Buffer.BlockCopy(_IsSubscribe, 0, ExchangeStruct, offSet, IsSubscribeLength);
                }
                offSet += IsSubscribeLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, offSet, ReservedLength);
                }
                offSet += ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "IndicesRequest -> StructToByte() " + ex.Message + " " + ex.StackTrace);
            }

            // A null result tells the caller the frame could not be built.
            return null;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int pos = 0;
                dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, pos);
                pos += 2;

                _IsSubscribe = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, IsSubscribeLength);
                pos += IsSubscribeLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "IndicesRequest -> ByteToStruct() " + ex.Message + " " + ex.StackTrace);
            }
        }

        public override string GetStructInfo()
        {
            StringBuilder sbnew = new StringBuilder();
            sbnew.Append("Size:").Append(dataLength);
            sbnew.Append(",TransCode:").Append(TransCode);
            // IsSubscribe is read without a null check here, so the flag must be set or parsed
            // before this is called.
            sbnew.Append(",IsSubscribe:").Append(IsSubscribe);
            sbnew.Append("\t");
            return sbnew.ToString();
        }

        public override string ToString()
        {
            // Any exception, such as one from reading an unset flag, is logged and null is
            // returned instead of text.
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("datalength:").Append(dataLength);
                sb.Append(",TransCode:").Append(TransCode);
                sb.Append(",IsSubscribe:").Append(IsSubscribe);
                // The reserved bytes are labelled but not printed.
                sb.Append(",RESERVED:");

                sb.Append("\t");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "IndicesRequest -> ToString() " + ex.Message + " " + ex.StackTrace);
            }
            return null;
        }
    }
}
