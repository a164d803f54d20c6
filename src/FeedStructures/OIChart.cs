/*
 * Holds one chart record of a time, four 64-bit values, four 32-bit counterparts of them and two
 * difference values, and converts it between three forms. StructToByteArray and ByteToStruct write
 * and read a fixed binary layout in the same field order, so a record survives a round trip
 * through bytes. SetValue and SetValueInt parse pipe-split text into the long or the int group
 * respectively, and the ToString overloads render the long group back to pipe-joined text. The
 * static Date is shared by every instance and appears only in text output. Every method logs any
 * exception through FeedStructuresLogger and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FeedStructures
{
    [Serializable]
    public class OIChart : IStructBase
    {
        /// <summary>
        /// Static, so one value serves all instances: setting Date on any record changes what every
        /// record's ToString writes. It is not part of the byte layout, and binary serialization
        /// does not store static fields either.
        /// </summary>
        private static int date;
        private int time;
        /// <summary>
        /// The four long fields are filled by SetValue and printed by ToString. The four int fields
        /// further down are filled only by SetValueInt and are never printed.
        /// </summary>
        private long currentOI;
        private long dayHighOI;
        private long dayLowOI;
        private long previousOI;
        private int intCurrentOI;
        private int intDayHighOI;
        private int intDayLowOI;
        private int intPreviousOI;
        private int oIDiff;
        private int oIDiffPer;
        public static int Date
        {
            get { return date; }
            set { date = value; }
        }
        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        public long CurrentOI
        {
            get { return currentOI; }
            set { currentOI = value; }
        }

        public long DayHighOI
        {
            get { return dayHighOI; }
            set { dayHighOI = value; }
        }
        public long DayLowOI
        {
            get { return dayLowOI; }
            set { dayLowOI = value; }
        }
        public long PreviousOI
        {
            get { return previousOI; }
            set { previousOI = value; }
        }
        public int IntCurrentOI
        {
            get { return intCurrentOI; }
            set { intCurrentOI = value; }
        }

        public int IntDayHighOI
        {
            get { return intDayHighOI; }
            set { intDayHighOI = value; }
        }
        public int IntDayLowOI
        {
            get { return intDayLowOI; }
            set { intDayLowOI = value; }
        }
        public int IntPreviousOI
        {
            get { return intPreviousOI; }
            set { intPreviousOI = value; }
        }
        public int OIDiff
        {
            get { return oIDiff; }
            set { oIDiff = value; }
        }
        public int OIDiffPer
        {
            get { return oIDiffPer; }
            set { oIDiffPer = value; }
        }
        /// <summary>
        /// Layout is Time (4 bytes), CurrentOI, DayHighOI, DayLowOI, PreviousOI (8 each), then the
        /// four int values, OIDiff and OIDiffPer (4 each), in the machine's byte order. That is 4 +
        /// 32 + 24 = 60 bytes.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> byteArrayList = new List<byte[]>();
                // The buffer is 64 bytes, so with the 60 bytes copied below, the last 4 bytes
                // always stay zero.
                byte[] resultByteArray = new byte[64];

                byteArrayList.Add(BitConverter.GetBytes(Time));
                byteArrayList.Add(BitConverter.GetBytes(CurrentOI));
                byteArrayList.Add(BitConverter.GetBytes(DayHighOI));
                byteArrayList.Add(BitConverter.GetBytes(DayLowOI));
                byteArrayList.Add(BitConverter.GetBytes(PreviousOI));
                byteArrayList.Add(BitConverter.GetBytes(IntCurrentOI));
                byteArrayList.Add(BitConverter.GetBytes(IntDayHighOI));
                byteArrayList.Add(BitConverter.GetBytes(IntDayLowOI));
                byteArrayList.Add(BitConverter.GetBytes(IntPreviousOI));
                byteArrayList.Add(BitConverter.GetBytes(OIDiff));
                byteArrayList.Add(BitConverter.GetBytes(OIDiffPer));

                int arrayByteOffset = 0;
                // Each value's bytes are placed directly after the previous one. The running
                // offset ends at 60, which keeps every copy inside the 64-byte buffer.
                foreach (byte[] byteArrayValue in byteArrayList)
                {
                    System.Buffer.BlockCopy(byteArrayValue, 0, resultByteArray, arrayByteOffset, byteArrayValue.Length);
                    arrayByteOffset = arrayByteOffset + byteArrayValue.Length;
                }
                return resultByteArray;


            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        /// <summary>
        /// Reads the fields in exactly the order StructToByteArray writes them. The offset steps by
        /// Constants.IntLength and Constants.LongLength, which must equal the 4 and 8 bytes written
        /// for the layouts to line up. An array shorter than the last read makes BitConverter
        /// throw, and Date is left untouched.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;
                Time = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                CurrentOI = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                DayHighOI = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                DayLowOI = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                PreviousOI = BitConverter.ToInt64(byteData, offset);
                offset += Constants.LongLength;
                IntCurrentOI = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                IntDayHighOI = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                IntDayLowOI = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                IntPreviousOI = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                OIDiff = BitConverter.ToInt32(byteData, offset);
                offset += Constants.IntLength;
                OIDiffPer = BitConverter.ToInt32(byteData, offset);

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }


        /// <summary>
        /// Expects at least five pipe-separated parts, read as time, current, day high, day low and
        /// previous values. Fewer than five causes an IndexOutOfRangeException, and null data
        /// causes a NullReferenceException. Both are logged and rethrown, and fields assigned
        /// before the failure keep their new values.
        /// </summary>
        public int SetValue(string data)
        {
            int index = 0;
            string[] arrdata = new string[0];
            try
            {
                arrdata = data.Split(Constants.PipeSymbol);
                Time = Utility.GetTimeFromString(arrdata[index++]);
                CurrentOI = Utility.GetPriceInt64(arrdata[index++]);
                DayHighOI = Utility.GetPriceInt64(arrdata[index++]);
                DayLowOI = Utility.GetPriceInt64(arrdata[index++]);
                PreviousOI = Utility.GetPriceInt64(arrdata[index++]);
                // The two difference values are read only when there are exactly seven parts. With
                // five, six or eight or more parts, OIDiff and OIDiffPer keep whatever they held
                // before, and any extra parts are ignored.
                if (arrdata.Count() == 7)
                {
                    OIDiff = Utility.GetInt32(arrdata[index++]);
                    OIDiffPer = Utility.GetPriceInt32(arrdata[index++]);

                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the number of parts after splitting, not the number of fields set. For
            // example, "t|1|2|3|4" returns 5 and leaves both difference fields unchanged.
            return arrdata.Length;
        }

        /// <summary>
        /// Mirrors SetValue but fills the int fields and leaves the long fields as they were. The
        /// same rules apply: at least five parts are needed, the difference fields are read only at
        /// exactly seven parts, and the part count is returned.
        /// </summary>
        public int SetValueInt(string data)
        {
            int index = 0;
            string[] arrdata = new string[0];
            try
            {
                arrdata = data.Split(Constants.PipeSymbol);
                Time = Utility.GetTimeFromString(arrdata[index++]);
                IntCurrentOI = Utility.GetInt32(arrdata[index++]);
                IntDayHighOI = Utility.GetInt32(arrdata[index++]);
                IntDayLowOI = Utility.GetInt32(arrdata[index++]);
                IntPreviousOI = Utility.GetInt32(arrdata[index++]);
                if (arrdata.Count() == 7)
                {
                    OIDiff = Utility.GetInt32(arrdata[index++]);
                    OIDiffPer = Utility.GetPriceInt32(arrdata[index++]);

                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.SetValueInt() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            return arrdata.Length;
        }

        /// <summary>
        /// Writes Date, the formatted time and the four long values, each followed by the
        /// separator, so the string ends with a trailing separator. The int fields and the
        /// difference values are not included. Output uses Constants.PipeSeperator, while parsing
        /// splits on Constants.PipeSymbol.
        /// </summary>
        public override string ToString()
        {
            StringBuilder bufferBuilder = new StringBuilder();
            try
            {
                bufferBuilder.Append(Date).Append(Constants.PipeSeperator)
                             .Append(Utility.GetTimeFromInt(Time)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(CurrentOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(DayHighOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(DayLowOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(PreviousOI)).Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return bufferBuilder.ToString();
        }

        /// <summary>
        /// Only the exact, case-sensitive code "RN" formats the four values with
        /// Utility.GetCurrencyPrice. Any other code, including null, which a C# string switch sends
        /// to default, produces the same text as the parameterless ToString.
        /// </summary>
        public string ToString(string exchange)
        {
            StringBuilder bufferBuilder = new StringBuilder();
            try
            {
                switch(exchange)
                {
                    case "RN":

                bufferBuilder.Append(Date).Append(Constants.PipeSeperator)
                             .Append(Utility.GetTimeFromInt(Time)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetCurrencyPrice(CurrentOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetCurrencyPrice(DayHighOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetCurrencyPrice(DayLowOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetCurrencyPrice(PreviousOI)).Append(Constants.PipeSeperator);

                break;
                        default:
                 bufferBuilder.Append(Date).Append(Constants.PipeSeperator)
                             .Append(Utility.GetTimeFromInt(Time)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(CurrentOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(DayHighOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(DayLowOI)).Append(Constants.PipeSeperator)
                             .Append(Utility.GetPrice(PreviousOI)).Append(Constants.PipeSeperator);
                break;
                }

                
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in OIChart.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return bufferBuilder.ToString();
        }
    }
}
