/*
 * Packs and unpacks a message envelope to and from a byte array for socket use. StructToByte lays
 * out a fixed 16-byte header, then the from and to strings, each behind a 2-byte length, then the
 * payload; ByteToStruct walks the same offsets back into the fields. Text fields are kept as ASCII
 * byte arrays and exposed as strings through the properties, while the exchange code is a
 * two-character array padded with spaces. The static helpers pad or cut strings to a fixed width,
 * narrow chars to bytes and slice byte arrays, and both conversion methods report exceptions
 * through GeneralEvents instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// This class is used to define base request data structure and its methods
    /// </summary>
    public class BaseData : BaseStructure
    {
        #region Data Members

        /// <summary>
        /// Total message length in bytes; this private field and the DataLength property below hide
        /// the same-named members of BaseStructure, so this class never touches the base copies.
        /// </summary>
        private int dataLength;
        /// <summary>
        /// Stays two characters wide once built, since the constructor and the Exchange setter both
        /// go through GetPreciseArrayForString with width 2.
        /// </summary>
        private char[] exchange = new char[2];
        private short _transCode;
        private short _messageFromLength;
        private byte[] data;
        private short _messageToLength;
        private short _sequenceNumber;
        /// <summary>
        /// messageTo, messageFrom and data stay null until set, and StructToByte needs all three;
        /// otherwise their Length reads fail and it returns null.
        /// </summary>
        byte[] messageTo;
        byte[] messageFrom;
        int _loginID;
        #endregion
        #region Constructor
        public BaseData()
        {
            dataLength = 0;
            // Starts the exchange as two spaces rather than two NUL characters.
            exchange = BaseData.GetPreciseArrayForString("", 2);
            _transCode = 0;
        }


        #endregion
        #region Properties

        public Int32 LoginID
        {
            get { return _loginID; }
            set { _loginID = value; }
        }
        public string MessageTo
        {
            // Throws while MessageTo has never been set, because messageTo is still null.
            get { return Encoding.ASCII.GetString(messageTo); }
            set { messageTo = Encoding.ASCII.GetBytes(value); }

        }
        public Int16 MessageToLength
        {
            // Recomputed on each read from the decoded string length, which for ASCII equals the
            // byte count; lengths above 32767 fail TryParse and yield 0, and any value
            // ByteToStruct stored is overwritten.
            get { Int16.TryParse(MessageTo.Length.ToString(), out _messageToLength); return _messageToLength; }
        }
        public string MessageFrom
        {
            get { return Encoding.ASCII.GetString(messageFrom); }
            set { messageFrom = Encoding.ASCII.GetBytes(value); }

        }
        public Int16 MessageFromLength
        {
            // Computed the same way as MessageToLength, so the value ByteToStruct stores in
            // _messageFromLength is replaced on the next read.
            get { Int16.TryParse(MessageFrom.Length.ToString(), out _messageFromLength); return _messageFromLength; }
        }

        public Int32 DataLength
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

        /// <summary>
        /// Gets or Sets the Exchange string for request
        /// </summary>
        public string Exchange
        {
            get
            {
                return new string(exchange);
            }
            set
            {
                // Pads with spaces or cuts the value to the current width of two, e.g. "N" becomes
                // "N " and "NSE" becomes "NS".
                exchange = BaseData.GetPreciseArrayForString(value, this.exchange.Length);
            }
        }

        /// <summary>
        /// Gets or Sets the TranCode for request
        /// </summary>
        public short TranCode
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

        public string Data
        {
            get
            {
                return Encoding.ASCII.GetString(data);
            }
            set
            {
                // Encoding.ASCII turns any non-ASCII character into '?', so the stored bytes may
                // differ from the string given.
                data = Encoding.ASCII.GetBytes(value);

            }
        }

        /// <summary>
        /// DataByte and DataB both keep and return the caller's array by reference, so later
        /// changes to that array show up in the serialized payload.
        /// </summary>
        public byte[] DataByte
        {
            get
            {
                return data;
            }
            set
            {
                data = new byte[value.Length];
                data = value;
            }
        }

        public byte[] DataB
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        public short SequenceNumber
        {
            get { return _sequenceNumber; }
            set { _sequenceNumber = value; }
        }


        #endregion

        #region Methods
        /// <summary>
        /// This method convert Structure in byte[] stream for socket communication
        /// </summary>
        /// <returns>byte []</returns>
        public override byte[] StructToByte()
        {
            try
            {
                // The header is 4 length + 4 login + 2 exchange + 2 transaction code + 2 sequence
                // + 2 from-length = 16, plus 2 for the to-length; e.g. from "AB", to "XYZ" and a
                // 10-byte payload give 16 + 2 + 2 + 3 + 10 = 33.
                Int32 intTotalLength = 16 + messageFrom.Length + 2 + messageTo.Length + data.Length;
                Int32 intPos = 0;

                // Convert.ToInt16 throws OverflowException for totals over 32767, which the catch
                // turns into a null result.
                this.dataLength = Convert.ToInt16(intTotalLength.ToString());

                ExchangeStruct = new byte[intTotalLength];


                // BitConverter emits bytes in the platform's byte order, so the receiver has to
                // read them in the same order.
                byte[] bytdataLength = BitConverter.GetBytes(this.dataLength);
                byte[] bytexchange = new byte[exchange.Length];
                // Each exchange character must fit in a byte or Convert.ToByte throws.
                byte[] bytexchange1 = ConvertCharFrom16to8bit(exchange);
                byte[] bytTransCode = BitConverter.GetBytes(_transCode);
                byte[] bytuserId = BitConverter.GetBytes(this.LoginID);
                byte[] bytSequenceNumber = BitConverter.GetBytes(_sequenceNumber);
                byte[] bytMessageToLength = BitConverter.GetBytes(Convert.ToInt16(this.MessageTo.Length.ToString()));
                byte[] bytMessageFromLength = BitConverter.GetBytes(Convert.ToInt16(this.MessageFrom.Length.ToString()));

                // Each copy is followed by advancing intPos by the width written, so fields land
                // back to back in the order ByteToStruct reads them.
                Buffer.BlockCopy(bytdataLength, 0, ExchangeStruct, intPos, 4);
                intPos += 4;
                Buffer.BlockCopy(bytuserId, 0, ExchangeStruct, intPos, bytuserId.Length);
                intPos += 4;
                Buffer.BlockCopy(bytexchange1, 0, ExchangeStruct, intPos, 2);
                intPos += 2;
                Buffer.BlockCopy(bytTransCode, 0, ExchangeStruct, intPos, bytTransCode.Length);
                intPos += 2;
                Buffer.BlockCopy(bytSequenceNumber, 0, ExchangeStruct, intPos, bytSequenceNumber.Length);
                intPos += 2;

                Buffer.BlockCopy(bytMessageFromLength, 0, ExchangeStruct, intPos, bytMessageFromLength.Length);
                intPos += 2;
                Buffer.BlockCopy(messageFrom, 0, ExchangeStruct, intPos, messageFrom.Length);
                intPos += messageFrom.Length;

                Buffer.BlockCopy(bytMessageToLength, 0, ExchangeStruct, intPos, bytMessageToLength.Length);
                intPos += 2;
                Buffer.BlockCopy(messageTo, 0, ExchangeStruct, intPos, messageTo.Length);
                intPos += messageTo.Length;

                Buffer.BlockCopy(data, 0, ExchangeStruct, intPos, data.Length);
                return ExchangeStruct;
            }
            catch (Exception exception)
            {

                // Logs and returns null, so callers must check for null before sending.
                GeneralEvents.Reference.RaiseOnLogger(null, "BaseData.StructToByte" + exception.Message + "-" + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// This method convert byte[] stream in Structure as recieved from socket
        /// </summary>
        /// <param name="ByteStructure">byte []</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int intPos = 0;
                // Reads the first two bytes of the four-byte length field as a 16-bit value, then
                // steps past all four.
                this.DataLength = BitConverter.ToInt16(ByteStructure, intPos);
                intPos = intPos + 4;
                this.LoginID = BitConverter.ToInt32(ByteStructure, intPos);
                intPos = intPos + 4;
                // ASCII decoding turns bytes over 127 into '?', and the Exchange setter then turns
                // any NUL into a space.
                this.Exchange = Encoding.ASCII.GetString(ByteStructure, intPos, 2);
                intPos = intPos + 2;
                this.TranCode = BitConverter.ToInt16(ByteStructure, intPos);
                intPos = intPos + 2;
                this.SequenceNumber = BitConverter.ToInt16(ByteStructure, intPos);
                intPos = intPos + 2;
                this._messageFromLength = BitConverter.ToInt16(ByteStructure, intPos);
                intPos = intPos + 2;
                // The embedded 16-bit lengths drive the slicing; a negative or oversized value
                // makes GetByteArrayFromStructure throw, and the method logs and stops with the
                // later fields unchanged.
                messageFrom = BaseData.GetByteArrayFromStructure(ByteStructure, intPos, _messageFromLength);
                intPos = intPos + _messageFromLength;
                this._messageToLength = BitConverter.ToInt16(ByteStructure, intPos);
                intPos = intPos + 2;
                messageTo = BaseData.GetByteArrayFromStructure(ByteStructure, intPos, _messageToLength);
                intPos = intPos + _messageToLength;
                // The payload is whatever lies between the end of messageTo and the total length
                // from the header; in the 33-byte example it starts at 4+4+2+2+2+2+2+2+3 = 23 and
                // takes 10 bytes.
                this.DataB = BaseData.GetByteArrayFromStructure(ByteStructure, intPos, this.dataLength - intPos);
            }
            catch (Exception exception)
            {
                // Fields assigned before the failure keep their new values, and nothing is thrown
                // to the caller.
                GeneralEvents.Reference.RaiseOnLogger(null, "BaseData.ByteToStruct" + exception.Message + "-" + exception.StackTrace);
            }
        }

        /// <summary>
        /// This method convert Char[] stream in byte[] stream 
        /// </summary>
        /// <param name="CharArray">char []</param>
        /// <returns>byte []</returns>
        public static byte[] ConvertCharFrom16to8bit(char[] CharArray)
        {
            // One byte per character; Convert.ToByte throws OverflowException for any character
            // above 255.
            byte[] bt = new byte[CharArray.Length];
            for (int i = 0; i < CharArray.Length; i++)
            {
                bt[i] = Convert.ToByte(CharArray[i]);
            }
            return bt;
        }

        /// <summary>
        /// This method is used to create char array of structure properties with precise length
        /// </summary>
        /// <param name="Str">string</param>
        /// <param name="ArraySize">int</param>
        /// <returns>char []</returns>
        public static char[] GetPreciseArrayForString(string Str, Int32 ArraySize)
        {
            // NUL characters become spaces first so they never end up inside the fixed-width
            // field; a null Str throws here.
            Str = Str.Replace('\0', ' ');
            string SpaceString = new string(' ', ArraySize);
            // Appending ArraySize spaces makes the string long enough for the Substring cut, so
            // short inputs are padded and long ones truncated.
            string crctStr = Str + SpaceString;
            crctStr = crctStr.Substring(0, ArraySize);
            return crctStr.ToCharArray();
        }

        /// <summary>
        /// This method is used to return part of byte [] stream
        /// </summary>
        /// <param name="CompleteStructure">byte []</param>
        /// <param name="StartPosition">int </param>
        /// <param name="length">int </param>
        /// <returns>byte []</returns>
        public static byte[] GetByteArrayFromStructure(byte[] CompleteStructure, Int32 StartPosition, Int32 length)
        {
            // Copies length bytes from StartPosition; a negative length throws on allocation, and
            // a range past the end throws IndexOutOfRangeException.
            byte[] bt = new byte[length];
            for (int i = 0; i < length; i++)
            {
                bt[i] = CompleteStructure[StartPosition + i];
            }
            return bt;
        }





        #endregion

        public override string GetStructInfo()
        {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
