/*
 * Static helpers that the message classes use to turn pipe-separated text into the numbers stored
 * in packets and back into display text. Dates become seconds counted from 1 January 1980, prices
 * become ints scaled by 100, currency prices are scaled by 10000, and times become HHmmss ints.
 * The TryParse-based helpers return 0 for text that does not parse, while GetTimeFromString and
 * GetDateTimeFormat, which use Parse, throw. The byte helpers copy fixed-size slices used to build
 * and read packets.
 */
using System;
using System.Text;

namespace FeedStructures
{
    public static partial class Utility
    {
        /// <summary>
        /// Parses as float and truncates toward zero, so "12.9" gives 12 and unparseable text gives
        /// 0.
        /// </summary>
        public static short GetInt16(string value)
        {
            short result = 0;
            float floatValue = 0;
            float.TryParse(value, out floatValue);
            result = (short)floatValue;
            return result;
        }

        /// <summary>
        /// Returns seconds since 1 January 1980 as a double, so "1980-01-02" gives 86400; text that
        /// does not parse also gives 0, the same as the base date itself.
        /// </summary>
        public static double GetDateTimeInt64(string value)
        {
            try
            {
                double secDate = 0;
                DateTime dtValue = DateTime.Now;
                if (DateTime.TryParse(value, out dtValue))
                {
                    DateTime dtDefined = new DateTime(1980, 1, 1);
                    secDate = (dtValue - dtDefined).TotalSeconds;
                }
                return secDate;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetDateTimeInt64() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Inverse of GetDateTimeInt64: 86400 gives 2 January 1980 at midnight, and the '/' in the
        /// format is replaced by the current culture's date separator.
        /// </summary>
        public static string GetDateTime(double value)
        {
            DateTime dtDefined = new DateTime(1980, 1, 1);
            try
            {
                dtDefined = dtDefined.AddSeconds(value);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetDateTime() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
            return dtDefined.ToString("MM/dd/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Same base as GetDateTime but as an 8-digit string, so 86400 gives "19800102".
        /// </summary>
        public static string GetDate(double value)
        {
            DateTime dtDefined = new DateTime(1980, 1, 1);
            try
            {
                dtDefined = dtDefined.AddSeconds(value);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetDateTime() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
            return dtDefined.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Divides by 100 as a float, so 12345 gives "123.45" and -5 gives "-0.05".
        /// </summary>
        public static string GetPrice(int value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 100;
                return doubleValue.ToString("0.00");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Display 0 for price 0 else 0.00 format
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetPriceifPriceZero(int value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 100;
                // Only zero uses the "0" format. So -150 is printed as "-1.50".
                return doubleValue != 0 ? doubleValue.ToString("0.00") : doubleValue.ToString("0");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// The caller picks the divisor and the format, so (12345, 1000, "0.000") gives "12.345"; a
        /// divisor of 0 gives an infinite or NaN float instead of an exception.
        /// </summary>
        public static string GetPrice(int value, int pirceDigit, string stringFormat)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / pirceDigit;
                return doubleValue.ToString(stringFormat);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Converting a long to float keeps about seven significant digits, so large values are
        /// rounded before the division.
        /// </summary>
        public static string GetPrice(long value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 100;
                return doubleValue.ToString("0.00");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Returns whole seconds since 1 January 1980, cut toward zero; text that does not parse
        /// gives 0. An int holds about 68 years of seconds from that base.
        /// </summary>
        public static int GetIntFromExpiry(string value)
        {
            try
            {
                //define 1980 Jan 1 as begining time
                DateTime dtDefined = new DateTime(1980, 1, 1);

                //convert from ddMMMyyyy to DateTime format
                DateTime dtExpiry;
                if (!DateTime.TryParse(value, out dtExpiry))
                    return 0;

                TimeSpan t = dtExpiry - dtDefined;

                //Total second convert to int as 32 bit
                return (int)t.TotalSeconds;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetIntFromExpiry() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Inverse of GetIntFromExpiry: 86400 gives "02-Jan-1980" in an English culture, since the
        /// month abbreviation follows the current culture.
        /// </summary>
        public static string GetExpiryFromInt(int value)
        {
            try
            {
                //define 1980 Jan 1 as begining time
                DateTime dtDefined = new DateTime(1980, 1, 1);

                //add the seconds to same 1980 Jan 1 to get correct date
                dtDefined = dtDefined.AddSeconds(value);

                return dtDefined.ToString("dd-MMM-yyyy");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetExpiryFromInt() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Only whole-number text parses, so "12.5" gives 0 here while GetInt16 would give 12.
        /// </summary>
        public static int GetInt32(string value)
        {
            int result = 0;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Uses decimal so the text is scaled without float error; Convert.ToInt32 rounds halves to
        /// even, so "1.005" becomes 100 and "1.015" becomes 102. A result outside int range throws
        /// OverflowException, which is logged and rethrown.
        /// </summary>
        public static int GetPriceInt32(string value)
        {
            try
            {
                int result = 0; ;
                decimal Dec2 = 0.0M;
                decimal.TryParse(value, out Dec2);
                result = Convert.ToInt32(Dec2 * 100);
                return result;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPriceInt32() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Unlike GetPriceInt32, this goes through float, which keeps about seven significant
        /// digits, so long prices may be rounded before the scale by 100.
        /// </summary>
        public static long GetPriceInt64(string value)
        {
            try
            {
                long result = 0;
                float floatValue = 0;
                float.TryParse(value, out floatValue);
                result = Convert.ToInt64(floatValue * 100);
                return result;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetPriceInt32() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Currency prices carry four decimals, so 12345 gives "1.2345".
        /// </summary>
        public static string GetCurrencyPrice(int value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 10000;
                return doubleValue.ToString("0.0000");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetCurrencyPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        public static string GetCurrencyPrice(long value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 10000;
                return doubleValue.ToString("0.0000");
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetCurrencyPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Zero prints as "0", and any other value prints with four decimals.
        /// </summary>
        public static string GetCurrencyPriceifPriceZero(int value)
        {
            try
            {
                float doubleValue = 0;
                doubleValue = (float)value / 10000;
                return doubleValue != 0 ? doubleValue.ToString("0.0000") : doubleValue.ToString("0"); ;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetCurrencyPrice() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        /// <summary>
        /// Scales the parsed float by 10000 and rounds it to the nearest int; unparseable text
        /// gives 0, and results outside int range throw.
        /// </summary>
        public static int GetCurrencyPriceInt32(string value)
        {
            try
            {
                int result = 0;
                float floatValue = 0;
                float.TryParse(value, out floatValue);
                result = Convert.ToInt32(floatValue * 10000);
                return result;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetCurrencyPriceInt32() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        public static long GetCurrencyPriceInt64(string value)
        {
            try
            {
                long result = 0;
                float floatValue = 0;
                float.TryParse(value, out floatValue);
                result = Convert.ToInt64(floatValue * 10000);
                return result;
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetCurrencyPriceInt32() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
        }

        public static long GetInt64(string value)
        {
            long result = 0;
            Int64.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Returns 0 when the text does not parse, the same as a real zero.
        /// </summary>
        public static double GetDouble(string value)
        {
            double result = 0;
            double.TryParse(value, out result);
            return result;
        }

        //THIS FUNCTION TAKES UP AN ARRAY OF BYTES(DataByte),THE POSITION FROM WHERE THIS ARRAY HAS TO BE 
        //INSERTED INTO THE DESTINATION ARRAY OF BYTES(FinalByteStructure)
        //AND ALONG WITH THE LENGTH OF THIS ARRAY. THIS FUNCTION RETURNS THE FINAL STRUCTURE(FinalByteStructure)
        //WITH THE DataByte ARRAY INSERTED INTO IT.
        public static byte[] PutBytesInPosition(byte[] Databyte, int StartPositionFrom0, int ByteArrayLength, byte[] FinalByteStructure)
        {
            // Copies in place into FinalByteStructure and returns that same array; a start plus
            // length past its end throws IndexOutOfRangeException.
            for (int source = StartPositionFrom0, dest = 0; dest < ByteArrayLength; dest++, source++)
            {
                FinalByteStructure[source] = Databyte[dest];
            }
            return FinalByteStructure;
        }

        //THIS FUNCTION CONVERTS A STRING(STR) INTO 8-BIT CHARACTER ARRAY VARIABLE TO BE PLACED INTO PACKET.
        public static byte[] ConvertCharFrom16to8bit(string Str, int ArraySize)
        {
            // Null characters become spaces, then the text is padded with spaces and cut to
            // ArraySize, so ("A", 2) gives 'A' and a space while ("ABC", 2) gives 'A' and 'B'. A
            // null Str throws here.
            Str = Str.Replace('\0', ' ');
            string strPadded = new string(' ', ArraySize);
            strPadded = Str + strPadded;
            strPadded = strPadded.Substring(0, ArraySize);
            char[] cArr = strPadded.ToCharArray();
            byte[] resultHolder = new byte[cArr.Length];
            for (int i = 0; i < cArr.Length; i++)
            {
                // Convert.ToByte throws OverflowException for any character above 255, so only
                // single-byte characters get through.
                resultHolder[i] = Convert.ToByte(cArr[i]);
            }
            return resultHolder;
        }

        public static int ConvertStringIntToInt32(string str)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(str))
            {
                // Takes the text after the first colon, so "Qty:25" gives 25; text without a colon
                // throws IndexOutOfRangeException, and null or empty text gives 0.
                string Display_Name = str.Split(':')[1];
                result = Convert.ToInt32(Display_Name);
            }
            return result;
        }

        /// <summary>
        /// Returns the index of the i-th '|', or -1 if there are fewer; the search starts at index
        /// 1, so a pipe at index 0 is not counted. For "A|B|C" and i = 2 it finds 1, then 3, and
        /// returns 3; an i below 1 returns -1.
        /// </summary>
        public static int NthPosition(string data, int i)
        {
            int counter = 1;
            int result = 0;
            while (counter <= i)
            {
                result = data.IndexOf("|", result + 1, StringComparison.Ordinal);
                if (result == -1)
                    return -1;
                if (counter == i)
                    return result;
                counter++;
            }
            return -1;
        }

        public static float GetFloat(string value)
        {
            float result = 0;
            float.TryParse(value, out result);
            return result;
        }

        //This function will accept a complete strucuture in byte[] format
        //and return the byte[] packet of required structure return
        public static byte[] GetByteArrayFromStructure(byte[] CompleteStructure, int StartPosition, int length)
        {
            // Throws IndexOutOfRangeException when StartPosition plus length runs past the end of
            // the source.
            byte[] userMsg = new byte[length];
            for (int i = 0; i < length; i++)
            {
                userMsg[i] = CompleteStructure[StartPosition + i];
            }
            return userMsg;
        }

        /// <summary>
        /// DateTime.Parse throws on bad text, which is logged and rethrown; "09:15:30" becomes
        /// "091530" and then 91530, losing the leading zero that GetTimeFromInt restores.
        /// </summary>
        public static int GetTimeFromString(string value)
        {
            int result = 0;
            try
            {
                DateTime datetimeValue = DateTime.Parse(value);
                string stringValue = datetimeValue.ToString("HHmmss");
                int.TryParse(stringValue.Replace(Constants.ColonSeperator, string.Empty), out result);
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetTimeFromString() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
            return result;
        }

        /// <summary>
        /// Pads to six digits and splits them into pairs joined by Constants.ColonSeperator, so
        /// 91530 gives 09, 15 and 30; past six digits, the last part takes all remaining digits.
        /// </summary>
        public static string GetTimeFromInt(int value)
        {
            StringBuilder str = new StringBuilder();
            try
            {
                string temp = value.ToString("000000");
                str.Append(temp.Substring(0, 2)).Append(Constants.ColonSeperator)
                    .Append(temp.Substring(2, 2)).Append(Constants.ColonSeperator).Append(temp.Substring(4));
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetTimeFromInt() Msg : {0} Trace : {1} Data: {2}", exception.Message, exception.StackTrace, value));
                throw;
            }
            return str.ToString();
        }

        /// <summary>
        /// converting date from yyyyMMddHHmmss to integer
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Int64 GetDateTimeFormat(string str)
        {
            // DateTime.Parse throws on bad text and this method does not catch it; "1980-01-02
            // 03:04:05" gives 19800102030405.
            Int64 dtm = 0;
            string newdate = String.Empty;
            newdate = System.DateTime.Parse(str).ToString("yyyyMMddHHmmss");
            Int64.TryParse(newdate, out dtm);
            return dtm;
        }

        public static byte[] AppendEndDelimiter(byte[] byteData)
        {
            int length = byteData.Length;
            byte[] endDelimiter = Encoding.ASCII.GetBytes(Constants.EndDelimiter);
            // The result is 3 bytes longer, and only the first 3 bytes of the encoded delimiter
            // are copied; a delimiter shorter than 3 bytes makes BlockCopy throw
            // ArgumentException.
            byte[] result = new byte[length + 3];
            System.Buffer.BlockCopy(byteData, 0, result, 0, length);
            System.Buffer.BlockCopy(endDelimiter, 0, result, length, 3);
            return result;
        }
    }
}
