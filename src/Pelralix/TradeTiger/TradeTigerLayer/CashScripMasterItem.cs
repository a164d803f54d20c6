/*
 * Holds one cash scrip master record as fixed-width byte fields and converts it to and from a byte
 * buffer. Both constructors set the segment, code and name widths to 10, 10 and 60, because
 * StructToByte and ByteToStruct lay out fields by those widths: length prefix, segment, scrip
 * code, scrip name, then reserved bytes. The text properties convert between strings and the
 * stored ASCII bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{

    ///<Summary>
    ///This Class contains Scrip Master Information of Cash
    ///</Summary>    
    public class CashScripMasterItem : ScripMasterBase
    {
        /// <summary>
        /// Raw ASCII bytes of the segment, SegmentLength wide once set or parsed; null until then.
        /// </summary>
        protected byte[] segment;
        private short segmentLengthShort;

        /// <summary>
        /// Initialise SegmentLength to 10, ScripCodeLength to 10 and ScripNameLength to 60.
        /// </summary>
        public CashScripMasterItem()
        {
            this.SegmentLength = 10;
            this.ScripCodeLength = 10;
            this.ScripNameLength = 60;

        }

        /// <summary>
        /// Constructor Which Converts byte array to structure member
        /// </summary>
        /// <param name="data"></param>
        public CashScripMasterItem(byte[] data)
        {
            this.SegmentLength = 10;
            this.ScripCodeLength = 10;
            this.ScripNameLength = 60;
            // Parsing comes after the widths are set; in the other order SegmentLength would still
            // be zero when the buffer is sliced.
            this.ByteToStruct(data);
        }

        #region structMemebers

        public string Segment
        {
            // NUL padding is trimmed from both ends; reading before Segment is set or parsed
            // passes null to GetString, which throws ArgumentNullException.
            get { return Encoding.ASCII.GetString(segment).Trim('\0'); }
            // The string is fitted to SegmentLength bytes by GetPreciseArrayForString; a null
            // value throws NullReferenceException from ToString.
            set { segment = APIConstants.GetPreciseArrayForString(value.ToString(), this.SegmentLength); }
        }

        /// <summary>
        /// Changing this after construction moves every later field, both when writing and when
        /// reading.
        /// </summary>
        public short SegmentLength
        {
            get { return segmentLengthShort; }
            set { segmentLengthShort = value; }
        }
        #endregion

        /// <summary>
        /// Marshal class to Structure and returns Byte Array
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            try
            {
                int pos = 0;
                // Example: widths 10, 10 and 60 give DataLengthsLength + ReservedLength + 80
                // bytes.
                int tempLength = this.DataLengthsLength + this.SegmentLength + this.ScripCodeLength + this.ScripNameLength + this.ReservedLength;
                // Convert.ToInt16 throws OverflowException for totals above 32767, which the catch
                // below turns into a null result.
                this.DataLength = Convert.ToInt16(tempLength);

                ExchangeStruct = new byte[tempLength];
                System.Buffer.BlockCopy(BitConverter.GetBytes(tempLength), 0, ExchangeStruct, pos, this.DataLengthsLength);
                pos = pos + this.DataLengthsLength;

                // Segment, code and name are copied without null checks, so each must be set or
                // parsed first; a missing or short array makes BlockCopy throw and the method
                // return null.
                Buffer.BlockCopy(segment, 0, ExchangeStruct, pos, this.SegmentLength);
                pos = pos + this.SegmentLength;

                System.Buffer.BlockCopy(scripCode, 0, ExchangeStruct, pos, ScripCodeLength);
                pos = pos + this.ScripCodeLength;

                System.Buffer.BlockCopy(scripName, 0, ExchangeStruct, pos, ScripNameLength);
                pos = pos + this.ScripNameLength;

                // Reserved bytes are optional; when absent the tail of the array stays zero.
                if (reserved != null)
                {
                    System.Buffer.BlockCopy(reserved, 0, ExchangeStruct, pos, ReservedLength);
                }
                pos = pos + this.ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, " | Exception occurred while marshalling of class member | " + ex.StackTrace + " | " + ex.Message);
            }

            return null;

        }

        /// <summary>
        /// UnMarshal Structure to class and populate Structure member variable
        /// </summary>
        /// <param name="ByteStructure"></param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int pos = 0;
                // The prefix is stored in dataLength and not checked against the buffer; each
                // field is then sliced at the running offset.
                this.dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos = pos + this.DataLengthsLength;
                this.segment = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.SegmentLength);
                pos = pos + this.SegmentLength;
                this.scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ScripCodeLength);
                pos = pos + this.ScripCodeLength;
                this.scripName = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ScripNameLength);
                pos = pos + this.ScripNameLength;
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ReservedLength);
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, leaving fields read before it with their new
                // values.
                GeneralEvents.Reference.RaiseOnLogger(null, " | Exception occurred while UnMarshalling of class member | " + ex.StackTrace + " | " + ex.Message);
            }
        }

        /// <summary>
        /// GetStructInfo to get Member Value
        /// </summary>
        /// <returns></returns>
        public override string GetStructInfo()
        {
            StringBuilder info = new StringBuilder();
            info.Append("Length=" + this.DataLengthsLength);
            info.Append("||Data Length=" + this.ScripCode);
            info.Append("|");
            return info.ToString();
        }

        /// <summary>
        /// Convert To Structure Member Value to String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Segment is not part of this text.
            StringBuilder strrr = new StringBuilder();
            strrr.Append("Length=" + this.DataLengthsLength);
            strrr.Append("||DataLengthMember=" + this.DataLength);
            strrr.Append("||ScripCode=" + this.ScripCode);
            strrr.Append("||ScripName=" + this.ScripName);
            strrr.Append("||Reserved=");
            if (this.reserved != null)
            {
                strrr.Append(this.Reserved);

            }
            strrr.Append("|");
            return strrr.ToString();

        }
    }
}
