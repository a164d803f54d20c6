/*
 * Carries one holiday-list message and converts it between three forms: a binary packet built by
 * StructToByteArray and read back by ByteToStruct, a pipe-separated field string read by SetValue,
 * and a pipe-separated display string produced by ToString. All three keep the same field order:
 * header, Exchange, date, three int fields, then the holiday ints. CurrentRecord decides how many
 * holidays the packet and SetValue paths write or read, while ToString walks the whole Holidays
 * list. Each method logs any exception through FeedStructuresLogger and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
    public class HolidayMaster : IStruct, IStructBase
    {
        /// <summary>
        /// Total packet length including the length prefix itself; ByteToStruct stores the prefix
        /// it reads as it is.
        /// </summary>
        private int Size;

        private Header xm;
        public Header Header
        {
            get
            {
                return xm;
            }
            set
            {
                xm = value;
            }
        }

        private string xn;
        public string Exchange
        {
            get
            {
                return xn;
            }
            set
            {
                xn = value;
            }
        }

        private double xo;
        /// <summary>
        /// Seconds since 1 January 1980 when set by SetValue through Utility.GetDateTimeInt64, and
        /// 0 when that text failed to parse; ToString turns it back into a date with
        /// Utility.GetDateTime.
        /// </summary>
        public double DateTime
        {
            get
            {
                return xo;
            }
            set
            {
                xo = value;
            }
        }

        private int xp;
        public int TranCode
        {
            get
            {
                return xp;
            }
            set
            {
                xp = value;
            }
        }

        private int xq;
        public int TotalRecords
        {
            get
            {
                return xq;
            }
            set
            {
                xq = value;
            }
        }

        private int xr;
        /// <summary>
        /// Count of holiday entries that StructToByteArray writes and that ByteToStruct and
        /// SetValue read; when writing it must not exceed Holidays.Count, or the loop indexes past
        /// the list.
        /// </summary>
        public int CurrentRecord
        {
            get
            {
                return xr;
            }
            set
            {
                xr = value;
            }
        }

        private List<int> xs;
        public List<int> Holidays
        {
            get
            {
                return xs;
            }
            set
            {
                xs = value;
            }
        }
    
        /// <summary>
        /// Both the list and the header are created here because ByteToStruct and SetValue fill
        /// them in place rather than assigning new ones.
        /// </summary>
        public HolidayMaster()
        {
            Holidays = new List<int>();
            Header = new Header();
        }

        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> arrList = new List<byte[]>();
                //commom 4 message length, 16 header, 22 remaining fields + 4*no fo holidays
                byte[] byteData = new byte[Constants.IntLength + Constants.HeaderLength + 22 + (Holidays.Count) * 4];
                // The 22 fixed bytes are 2 for Exchange, 8 for the date and 4 each for the three
                // int fields, so 3 holidays add 22 + 12 = 34 bytes after the header. The buffer
                // follows Holidays.Count while the loop writes CurrentRecord entries, so the two
                // need to match.
                Size = byteData.Length;
                arrList.Add(BitConverter.GetBytes(Size));
                arrList.Add(Header.StructToByteArray());

                arrList.Add(Utility.ConvertCharFrom16to8bit(this.Exchange, 2));
                arrList.Add(BitConverter.GetBytes(this.DateTime));
                arrList.Add(BitConverter.GetBytes(this.TranCode));
                arrList.Add(BitConverter.GetBytes(this.TotalRecords));
                arrList.Add(BitConverter.GetBytes(this.CurrentRecord));
                for (int arr = 0; arr < this.CurrentRecord; arr++)
                {
                    arrList.Add(BitConverter.GetBytes(Holidays[arr]));
                }
                // Each piece is copied back to back in list order; j ends equal to Size only when
                // every piece has the length counted above.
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
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in HolidayMaster.StructToByteArray() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }

        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int pos = 0;

                //Message Msglength
                this.Size = BitConverter.ToInt32(byteData, pos);
                // Offsets advance by the Constants lengths in the same order StructToByteArray
                // wrote the fields, so the two methods must change together.
                pos += Constants.IntLength;

                //Header
                byte[] headerData = Utility.GetByteArrayFromStructure(byteData, pos, Constants.HeaderLength);
                this.Header.ByteToStruct(headerData);
                pos += Constants.HeaderLength;

                //Exchange
                this.Exchange = System.Text.Encoding.ASCII.GetString(byteData, pos, 2);
                pos += 2;

                this.DateTime = BitConverter.ToDouble(byteData, pos);
                pos += Constants.DoubleLength;

                this.TranCode = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.TotalRecords = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                this.CurrentRecord = BitConverter.ToInt32(byteData, pos);
                pos += Constants.IntLength;

                //Holidays
                for (int i = 0; i < this.CurrentRecord; i++)
                {
                    // Entries are added to the existing list, so a reused instance keeps the
                    // holidays from an earlier parse ahead of the new ones.
                    this.Holidays.Add(BitConverter.ToInt32(byteData, pos));
                    pos += Constants.IntLength;
                }
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in HolidayMaster.ByteToStruct() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
        }

        public int SetValue(string data)
        {
            // Index 0 of the split text is skipped; fields 1 to 4 fill the header, 5 to 9 the
            // message fields, and holidays start at 10. With CurrentRecord 2, for example, the
            // holidays come from indexes 10 and 11.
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
                this.DateTime = Utility.GetDateTimeInt64(arr[count++]);
                this.TranCode = Utility.GetInt32(arr[count++]);
                this.TotalRecords = Utility.GetInt32(arr[count++]);
                this.CurrentRecord = Utility.GetInt32(arr[count++]);
                for (int i = 0; i < this.CurrentRecord; i++)
                {
                    // Too few fields for CurrentRecord raises IndexOutOfRangeException, which is
                    // logged and rethrown; like ByteToStruct, this adds to any holidays already
                    // held.
                    this.Holidays.Add(Utility.GetInt32(arr[count++]));
                }
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in HolidayMaster.SetValue() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace, data));
                throw;
            }

            return arr.Length;
        }

        public override string ToString()
        {
            StringBuilder strValue = new StringBuilder();
            try
            {
                strValue.Append(Header.ToString())
                    .Append(this.Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(this.DateTime)).Append(Constants.PipeSeperator)
                    .Append(this.TranCode).Append(Constants.PipeSeperator)
                    .Append(this.TotalRecords).Append(Constants.PipeSeperator)
                    .Append(this.CurrentRecord).Append(Constants.PipeSeperator);

                // This loop uses Holidays.Count, so the output lists every held entry even when
                // CurrentRecord is smaller.
                for (int i = 0; i < this.Holidays.Count; i++)
                {
                    strValue.Append(Holidays[i]).Append(Constants.PipeSeperator);
                }
                strValue.Append(Constants.EndDelimiter);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in HolidayMaster.ToString() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }
            return strValue.ToString();
        }
    }
}
