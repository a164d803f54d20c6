/*
 * Holds one security's IV value and its time, together with exchange, date and scrip code, and
 * converts it between a binary message, a pipe-delimited string and display text. The binary
 * layout is the total size, a header of exactly Constants.HeaderLength bytes, and a fixed 32-byte
 * body; StructToByteArray and ByteToStruct use the same field order. SetValue and ToString place
 * IVTime before IV, the reverse of the binary order. The byte and string parsers log and rethrow
 * their exceptions, while ToString discards them.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace FeedStructures
{
    /// <summary>
    /// To broadcast security wise information available on IV
    /// </summary>
    [Serializable]
    public class NC7212 : I7212, IStruct, IStructBase
    {
        #region Members

        /// <summary>
        /// Holds the total length from the last write or parse; the message carries no separate
        /// header-length field, so the header is always taken as exactly HeaderLength bytes.
        /// </summary>
        int Size;

        #endregion

        #region Properties

        public Header Header { get; set; }

        public string Exchange { get; set; }

        public double DateTime { get; set; }

        public int TranCode { get; set; }

        public int ScripCode { get; set; }

        public float IV { get; set; }

        public int IVTime { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public NC7212()
        {
            Header = new Header();
        }
        #endregion

        #region IStruct members

        /// <summary>
        /// To populate bytearray
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> lstByteArr = new List<byte[]>();

                // If the parts copied below add up to more than this fixed Size, for example
                // because the header is longer than HeaderLength, BlockCopy throws and the
                // exception is logged and rethrown to the caller.
                Size = Constants.IntLength + Constants.HeaderLength + 32;
                byte[] bNC7212 = new byte[Size];

                lstByteArr.Add(BitConverter.GetBytes(Size));
                lstByteArr.Add(Header.StructToByteArray());
                lstByteArr.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                lstByteArr.Add(BitConverter.GetBytes(DateTime));
                lstByteArr.Add(BitConverter.GetBytes(TranCode));
                lstByteArr.Add(BitConverter.GetBytes(ScripCode));
                // IV is a 4-byte float, written and read with BitConverter's single-precision
                // methods in the machine's byte order.
                lstByteArr.Add(BitConverter.GetBytes(IV));
                lstByteArr.Add(BitConverter.GetBytes(IVTime));                

                int iPos = 0;
                //Concatinate all bytes to one
                foreach (byte[] b in lstByteArr)
                {
                    System.Buffer.BlockCopy(b, 0, bNC7212, iPos, b.Length);
                    iPos += b.Length;
                }
                return bNC7212;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7212.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// To populate Struct from bytearray
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int iPos = 0;

                Size = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                // The header is always cut at HeaderLength bytes, so its length must match what
                // StructToByteArray wrote.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, iPos, Constants.HeaderLength));
                iPos += Constants.HeaderLength;
                Exchange = Encoding.ASCII.GetString(byteData, iPos, 2);
                iPos += 2;
                DateTime = BitConverter.ToDouble(byteData, iPos);
                iPos += Constants.DoubleLength;
                this.TranCode = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                ScripCode = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
                IV = BitConverter.ToSingle(byteData, iPos);
                iPos += sizeof(float);
                IVTime = BitConverter.ToInt32(byteData, iPos);
                iPos += Constants.IntLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7212.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// To populate Struct from string
        /// </summary>
        public int SetValue(string data)
        {
            int iCtr = 1;
            string[] arrData = new string[0];
            try
            {                
                arrData = data.Split(Constants.PipeSymbol);
                this.Header.SessionID = arrData[iCtr++];
                this.Header.TranCode = Utility.GetInt32(arrData[iCtr++]);
                this.Header.RequestId = arrData[iCtr++];
                this.Header.CompressionIndicator = arrData[iCtr++];
                Exchange = arrData[iCtr++];
                DateTime = Utility.GetDateTimeInt64(arrData[iCtr++]);
                this.TranCode = Utility.GetInt32(arrData[iCtr++]);
                // Once parsing reaches this line, the body TranCode overwrites the header TranCode
                // read three fields earlier, so the two always match afterwards.
                this.Header.TranCode = this.TranCode;
                ScripCode = Utility.GetInt32(arrData[iCtr++]);
                // The string carries IVTime before IV; GetTimeFromString here and GetTimeFromInt
                // in ToString convert between its text and int forms.
                IVTime = Utility.GetTimeFromString(arrData[iCtr++]);
                IV = Utility.GetFloat(arrData[iCtr++]);               
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(
                    string.Format("Exception in NC7212.SetValue() Msg : {0} Trace : {1}, Data: {2}", ex.Message, ex.StackTrace, data));
                // Unlike BC7208, the exception is rethrown, so the caller sees the failure instead
                // of a count; indices 1 to 10 are read, so at least 11 parts are needed.
                throw;
            }
            return arrData.Length;
        }

        /// <summary>
        /// To display values
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbMWMF = new StringBuilder();
            try
            {
                sbMWMF.Length = 0;
                sbMWMF.Append(Header.ToString())
                    .Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator)
                    .Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetTimeFromInt(IVTime)).Append(Constants.PipeSeperator)
                    .Append(IV).Append(Constants.PipeSeperator)                    
                    .Append(Constants.EndDelimiter);
            }
            catch (Exception)
            { }
            // Any exception during formatting is discarded without logging, and the partial text
            // is returned.
            return sbMWMF.ToString();
        }

        #endregion
        
    }
}
