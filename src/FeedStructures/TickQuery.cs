/*
 * Carries one tick record and converts it between a fixed-length binary packet, a pipe-separated
 * input string and a pipe-separated display string. StructToByteArray and ByteToStruct keep the
 * same field order: length prefix, header, 2-byte Exchange, 8-byte Time, then five ints. SetValue
 * stores the two prices in hundredths through Utility.GetPriceInt32, and ToString divides them
 * back with Utility.GetPrice. Each method logs an exception through FeedStructuresLogger and
 * rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    public class TickQuery : IStructBase
    {

        /// <summary>
        /// Total packet length including the prefix; it is fixed, because no field varies in
        /// length.
        /// </summary>
        private int Size;
        private Header xe;
        public Header Header
        {
            get { return xe; }
            set { xe = value; }
        }

        private string xf;
        public string Exchange
        {
            get 
            { 
                return xf; 
            }
            set 
            { 
                xf = value; 
            }
        }


        private string xg;
        /// <summary>
        /// Held as text; the packet carries exactly 8 bytes of it, padded with spaces or cut.
        /// </summary>
        public string Time
        {
            get 
            { 
                return xg; 
            }
            set 
            { 
                xg = value; 
            }
        }


        private int xh;
        public int TranCode
        {
            get 
            { 
                return xh; 
            }
            set 
            { 
                xh = value; 
            }
        }


        private int xi;
        public int ScripCode
        {
            get 
            { 
                return xi; 
            }
            set 
            { 
                xi = value; 
            }
        }


        private int xj;
        /// <summary>
        /// Price in hundredths: SetValue turns "12.34" into 1234, and ToString prints it back as
        /// "12.34".
        /// </summary>
        public int CurrentPrice
        {
            get 
            { 
                return xj; 
            }
            set 
            { 
                xj = value; 
            }
        }

        private int xk;
        public int PriceDifference
        {
            get 
            { 
                return xk; 
            }
            set 
            { 
                xk = value; 
            }
        }

        private int xl;
        public int Quantity
        {
            get 
            { 
                return xl; 
            }
            set 
            { 
                xl = value; 
            }
        }

        /// <summary>
        /// Only Header is created here; Exchange and Time stay null until set, and
        /// StructToByteArray needs both.
        /// </summary>
        public TickQuery()
        {
            Header = new Header();
        }

        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> arrList = new List<byte[]>();
                //commom 4 message length, 16 header, 30 remaining fields
                Size = Constants.IntLength + Constants.HeaderLength + 30;
                byte[] byteData = new byte[Size];
                // The length prefix is the first piece, and each following piece is copied in list
                // order, so this order is the wire layout that ByteToStruct reads.
                arrList.Add(BitConverter.GetBytes(Size));
                arrList.Add(this.Header.StructToByteArray());

                arrList.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                // A null Time or Exchange fails inside ConvertCharFrom16to8bit; the exception is
                // logged and rethrown here.
                arrList.Add(Utility.ConvertCharFrom16to8bit(Time, 8));

                arrList.Add(BitConverter.GetBytes(this.TranCode));
                arrList.Add(BitConverter.GetBytes(this.ScripCode));
                arrList.Add(BitConverter.GetBytes(this.CurrentPrice));
                arrList.Add(BitConverter.GetBytes(this.PriceDifference));
                arrList.Add(BitConverter.GetBytes(this.Quantity));
                int j = 0;
                foreach (byte[] byteArr in arrList)
                {
                    System.Buffer.BlockCopy(byteArr, 0, byteData, j, byteArr.Length);
                    j += byteArr.Length;
                }
                return byteData;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in TickQuery.StructToByteArray() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }

        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int pos = 0;

                //Message MsgLength
                this.Size = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                //Header
                byte[] headerData = Utility.GetByteArrayFromStructure(byteData, pos, Constants.HeaderLength);
                // The header bytes are copied into their own array so Header.ByteToStruct can
                // parse from offset 0.
                this.Header.ByteToStruct(headerData);
                pos += Constants.HeaderLength;

                //Exchange
                this.Exchange = System.Text.Encoding.ASCII.GetString(byteData, pos, 2);
                pos += 2;

                // Time keeps any space padding from the writer because the 8 bytes are decoded as
                // they are.
                this.Time = System.Text.Encoding.ASCII.GetString(byteData, pos, 8);
                pos += 8;

                this.TranCode = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.ScripCode = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.CurrentPrice = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.PriceDifference = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.Quantity = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in TickQuery.ByteToStruct() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }

        public int SetValue(string data)
        {
            // Index 0 is skipped; 1 to 4 fill the header, and 5 to 11 fill Exchange, Time,
            // TranCode, ScripCode, CurrentPrice, PriceDifference and Quantity. Fewer than 12
            // fields raises IndexOutOfRangeException, which is logged and rethrown.
            int count = 1;
            string[] arr = new string[0];

            try
            {
                arr = data.Split(Constants.PipeSymbol);

                this.Header.SessionID = arr[count++];
                this.Header.TranCode = Utility.GetInt32(arr[count++]);
                this.Header.RequestId = arr[count++];
                this.Header.CompressionIndicator = arr[count++];

                this.Exchange = arr[count++];
                this.Time = arr[count++];

                this.TranCode = Utility.GetInt32(arr[count++]);
                this.ScripCode = Utility.GetInt32(arr[count++]);
                // Prices are scaled by 100 and rounded half to even, so "12.345" becomes 1234
                // while "12.355" becomes 1236; unparseable text gives 0.
                this.CurrentPrice = Utility.GetPriceInt32(arr[count++]);
                this.PriceDifference = Utility.GetPriceInt32(arr[count++]);
                this.Quantity = Utility.GetInt32(arr[count++]);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in TickQuery.SetValue() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, data));
                throw;
            }

            // Returns the count of split fields, which can exceed the 12 read.
            return arr.Length;
        }

        public override string ToString()
        {
            StringBuilder strValue = new StringBuilder();
            try
            {
                // The two price fields go through GetPrice, so 1234 prints as 12.34; a separator
                // follows Quantity before the end delimiter.
                strValue.Append(Header.ToString()).Append(this.Exchange).Append(Constants.PipeSeperator)
                            .Append(this.Time).Append(Constants.PipeSeperator)
                            .Append(this.TranCode).Append(Constants.PipeSeperator)
                            .Append(this.ScripCode).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(this.CurrentPrice)).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(this.PriceDifference)).Append(Constants.PipeSeperator)
                            .Append(this.Quantity).Append(Constants.PipeSeperator)
                            .Append(Constants.EndDelimiter);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in TickQuery.ToString() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
            return strValue.ToString();
        }
    }
}
