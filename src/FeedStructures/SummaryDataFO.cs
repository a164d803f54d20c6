/*
 * Carries one summary row with a scrip name, expiry, option type and strike, and converts it
 * between a fixed 46-byte binary record, a pipe-delimited text line and a display string.
 * StructToByteArray and ByteToStruct share one field order and one set of widths, so a change to
 * one must be matched in the other. SetValue splits the fifth pipe field on spaces into four
 * parts. ToString rebuilds that group and leaves out the strike when the option type is FUT. Each
 * of the four conversion methods logs any exception through FeedStructuresLogger and then rethrows
 * it.
 */
using System;

namespace FeedStructures
{
    [Serializable]
    public class SummaryDataFO : IStructBase
    {
        private int _ScripCode;
        private int _Price;
        private double _Volume;
        private float _PerChange;
        private string _ScripName;
        private int _ExpiryDate;
        private string _OptionType;
        private int _StrikePrice;
        public int ScripCode { get { return _ScripCode; } set { _ScripCode = value; } }
        public int Price { get { return _Price; } set { _Price = value; } }
        public double Volume { get { return _Volume; } set { _Volume = value; } }
        public float PerChange { get { return _PerChange; } set { _PerChange = value; } }
        public string ScripName { get { return _ScripName; } set { _ScripName = value; } }
        public int ExpiryDate { get { return _ExpiryDate; } set { _ExpiryDate = value; } }
        public string OptionType { get { return _OptionType; } set { _OptionType = value; } }
        public int StrikePrice { get { return _StrikePrice; } set { _StrikePrice = value; } }
        #region IStruct Members

        public byte[] StructToByteArray()
        {
            try
            {
                // Pieces are added in declaration order, with ScripName at width 15 and OptionType
                // at width 3 through Utility.ConvertCharFrom16to8bit.
                System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
                //Data Object = ((ScripCode 4 + Price 4 + Volume 8 + PerChange 4) + (ScripName 15 + ExpiryDate 4 + OptionType 3 + StrikePrice 4)) = 46
                byte[] bytes = new byte[46];

                list.Add(System.BitConverter.GetBytes(this.ScripCode));
                list.Add(System.BitConverter.GetBytes(this.Price));
                list.Add(System.BitConverter.GetBytes(this.Volume));
                list.Add(System.BitConverter.GetBytes(this.PerChange));

                list.Add(Utility.ConvertCharFrom16to8bit(this.ScripName, 15));
                list.Add(System.BitConverter.GetBytes(this.ExpiryDate));
                list.Add(Utility.ConvertCharFrom16to8bit(this.OptionType, 3));
                list.Add(System.BitConverter.GetBytes(this.StrikePrice));

                // The pieces must total the 46 bytes allocated; a longer piece makes BlockCopy
                // throw, which is logged and rethrown.
                int index = 0;
                foreach (byte[] arr in list)
                {
                    System.Buffer.BlockCopy(arr, 0, bytes, index, arr.Length);
                    index = index + arr.Length;
                }
                return bytes;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the layout StructToByteArray writes, so byteData needs at least 46 bytes. The name
        /// sits at offset 20, the expiry at 35, the option type at 39 and the strike at 42.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int prevLength = 0;
                ScripCode = System.BitConverter.ToInt32(byteData, prevLength);
                prevLength = prevLength + Constants.IntLength;
                Price = System.BitConverter.ToInt32(byteData, prevLength);
                prevLength = prevLength + Constants.IntLength;
                Volume = System.BitConverter.ToDouble(byteData, prevLength);
                prevLength = prevLength + Constants.DoubleLength;
                PerChange = System.BitConverter.ToSingle(byteData, prevLength);
                prevLength = prevLength + Constants.FloatLength;

                ScripName = System.Text.Encoding.ASCII.GetString(byteData, prevLength, 15);
                prevLength = prevLength + 15;
                ScripName = this.ScripName.TrimEnd();

                ExpiryDate = System.BitConverter.ToInt32(byteData, prevLength);
                prevLength = prevLength + Constants.IntLength;
                // The 3 ASCII bytes are trimmed of trailing white space, so a shorter code such as
                // FUT compares equal in ToString.
                OptionType = System.Text.Encoding.ASCII.GetString(byteData, prevLength, 3);
                OptionType = this.OptionType.TrimEnd();
                prevLength = prevLength + 3;
                StrikePrice = System.BitConverter.ToInt32(byteData, prevLength);
                prevLength = prevLength + Constants.IntLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        public int SetValue(string data)
        {
            int index = 0;
            // The split runs before the try, so a null data throws without being logged.
            string[] dataArray = data.Split(Constants.PipeSymbol);
            try
            {
                this.ScripCode = Utility.GetInt32(dataArray[index++]);
                this.Price = Utility.GetPriceInt32(dataArray[index++]);
                this.Volume = Utility.GetDouble(dataArray[index++]);
                this.PerChange = Utility.GetFloat(dataArray[index++]);

                // The fifth field has the form "<name> <expiry> <type> <strike>"; all four
                // space-separated parts must be present, or IndexOutOfRangeException is thrown,
                // logged and rethrown.
                string[] futureData = dataArray[index++].Split(Constants.SpaceSymbol);
                this.ScripName = futureData[0];
                ScripName = this.ScripName.TrimEnd();
                this.ExpiryDate = Utility.GetIntFromExpiry(futureData[1]);
                this.OptionType = futureData[2];
                // The strike goes through Utility.GetPriceInt32 like Price, and ToString shows
                // both through Utility.GetPrice.
                this.StrikePrice = Utility.GetPriceInt32(futureData[3]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }

            return dataArray.Length;
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                //Options : ScripCode - Price - Volume - PerChange - ScripName - ExpiryDate - OptionType - StrikePrice
                sb.Append(this.ScripCode).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(this.Price)).Append(Constants.PipeSeperator)
                            .Append(this.Volume).Append(Constants.PipeSeperator)
                            .Append(this.PerChange).Append(Constants.PipeSeperator)
                            .Append(this.ScripName).Append(Constants.SpaceSeperator)
                            .Append(Utility.GetExpiryFromInt(this.ExpiryDate)).Append(Constants.SpaceSeperator)
                            .Append(this.OptionType).Append(Constants.SpaceSeperator);
                // FUT rows show no strike, so the group ends with the option type and its
                // separator. A null OptionType throws here and is logged and rethrown, so set
                // OptionType before calling ToString.
                if(!this.OptionType.Equals("FUT"))
                    sb.Append(Utility.GetPrice(this.StrikePrice));
                sb.Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataFO.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return sb.ToString();
        }
        #endregion
    }
}
