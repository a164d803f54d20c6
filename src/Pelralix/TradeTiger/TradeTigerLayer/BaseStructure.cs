/*
 * Abstract base for the request and response structures. It holds the shared length, request id
 * and reserved block, plus the ExchangeStruct buffer that derived classes fill in StructToByte and
 * read in ByteToStruct. Fixed-width text fields are stored as byte arrays built by
 * APIConstants.GetPreciseArrayForString from widths that derived classes set.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// This class defines general structure for request transfer , All other data structures to send as a request are derived from this.
    /// </summary>
    public abstract class BaseStructure
    {

        #region Data Members

        public int dataLength;
        short _transCode;
        public byte[] requestId;
        short _requestIdLength;
        public byte[] ExchangeStruct;
        public byte[] reserved;

        /// <summary>
        /// Width of the reserved block, 100 bytes unless changed; derived layouts add it at the end
        /// of the buffer.
        /// </summary>
        public short ReservedLength = 100;
        #endregion

        #region Constructor
        protected BaseStructure()
        {
        }

        #endregion
        #region Properties

        public Int16 TransCode
        {
            get
            {
                return _transCode;
            }
            set
            {
                _transCode = value;
            }
        }

        public int DataLength
        {
            get
            {
                return dataLength;
            }
            set
            {
                dataLength = value;
            }
        }

        public Int16 DataLengthsLength
        {
            get
            {
                // Width of the length prefix, always 4 bytes for the Int32 written at the start of
                // each buffer.
                return Convert.ToInt16(4);
            }
        }

        public String RequestId
        {
            get
            {
                // Trim removes NUL padding from both ends of the decoded bytes.
                return Encoding.ASCII.GetString(requestId).Trim('\0');
            }
            set
            {
                // Uses RequestIdLength as the width, which is 0 until a derived class sets it, so
                // the width must be in place before a request id is assigned.
                requestId = APIConstants.GetPreciseArrayForString(value.ToString(), this.RequestIdLength);
            }
        }

        public Int16 RequestIdLength
        {
            get
            {
                return _requestIdLength;
            }
            // Only derived classes can change the width, as their constructors do.
            protected set
            {
                _requestIdLength = value;

            }
        }


        public String Reserved
        {
            get
            {
                return Encoding.ASCII.GetString(reserved).Trim('\0');
            }
            set
            {
                reserved = APIConstants.GetPreciseArrayForString(value.ToString(), ReservedLength);

            }
        }

        #endregion

        #region methods

        public abstract byte[] StructToByte();
        public abstract void ByteToStruct(byte[] ByteStructure);
        public abstract string GetStructInfo();


        #endregion


    }

}
