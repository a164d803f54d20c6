/*
 * Carries one summary row with a scrip name and expiry, and converts it between a fixed 39-byte
 * binary record, a pipe-delimited text line and a display string. StructToByteArray and
 * ByteToStruct share one field order and one set of widths, so a change to one must be matched in
 * the other. SetValue reads pipe fields from the first one on and splits the fifth on a space into
 * name and expiry. ToString writes the fields back in that order. Each of the four conversion
 * methods logs any exception through FeedStructuresLogger with its own method name and then
 * rethrows it.
 */
using System;

namespace FeedStructures
{
    [Serializable]
    public class SummaryDataCOM : IStructBase
    {
        private int _ScripCode;
        private int _Price;
        private double _Volume;
        private float _PerChange;
        private string _ScripName;
        private int _ExpiryDate;
        public int ScripCode { get { return _ScripCode; } set { _ScripCode = value; } }
        public int Price { get { return _Price; } set { _Price = value; } }
        public double Volume { get { return _Volume; } set { _Volume = value; } }
        public float PerChange { get { return _PerChange; } set { _PerChange = value; } }
        public string ScripName { get { return _ScripName; } set { _ScripName = value; } }
        public int ExpiryDate { get { return _ExpiryDate; } set { _ExpiryDate = value; } }

        #region IStruct Members

        public byte[] StructToByteArray()
        {
            try
            {
                // Pieces are added in declaration order: four numbers, then ScripName through
                // Utility.ConvertCharFrom16to8bit with width 15, then ExpiryDate.
                System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
                //Data Object = (ScripCode 4 + Price 4 + Volume 8 + PerChange 4) + (ScripName 15 + ExpiryDate 4) = 39
                byte[] bytes = new byte[39];

                list.Add(System.BitConverter.GetBytes(this.ScripCode));
                list.Add(System.BitConverter.GetBytes(this.Price));
                list.Add(System.BitConverter.GetBytes(this.Volume));
                list.Add(System.BitConverter.GetBytes(this.PerChange));

                list.Add(Utility.ConvertCharFrom16to8bit(this.ScripName, 15));
                list.Add(System.BitConverter.GetBytes(this.ExpiryDate));

                // The pieces must total the 39 bytes allocated. A longer piece makes BlockCopy
                // throw, which is logged and rethrown, and a shorter one leaves the tail of the
                // buffer zero.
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
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataCOM.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the layout StructToByteArray writes, starting at offset 0, so byteData needs at
        /// least 39 bytes or BitConverter throws.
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

                // The name is taken as 15 ASCII bytes from offset 20, after 4 + 4 + 8 + 4, and its
                // trailing white space is trimmed, so ExpiryDate starts at byte 35.
                ScripName = System.Text.Encoding.ASCII.GetString(byteData, prevLength, 15);
                prevLength = prevLength + 15;
                ScripName = this.ScripName.TrimEnd();
                ExpiryDate = System.BitConverter.ToInt32(byteData, prevLength);
                prevLength = prevLength + Constants.IntLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataCOM.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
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

                // The fifth field has the form "<name> <expiry>". A name with a space in it puts
                // part of the name where the expiry is read, and a field with no space throws
                // IndexOutOfRangeException.
                string[] commodityData = dataArray[index++].Split(Constants.SpaceSymbol);
                this.ScripName = commodityData[0];
                ScripName = this.ScripName.TrimEnd();
                this.ExpiryDate = Utility.GetIntFromExpiry(commodityData[1]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataCOM.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the number of pipe fields, which includes any fields after the fifth and any
            // trailing empty one.
            return dataArray.Length;
        }

        /// <summary>
        /// Writes the fields in the order SetValue reads them. Price is shown through
        /// Utility.GetPrice, ExpiryDate through Utility.GetExpiryFromInt, and the name and expiry
        /// are joined by the space separator.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                //Commodities : ScripCode - Price - Volume - PerChange - ScripName - ExpiryDate
                sb.Append(this.ScripCode).Append(Constants.PipeSeperator)
                            .Append(Utility.GetPrice(this.Price)).Append(Constants.PipeSeperator)
                            .Append(this.Volume).Append(Constants.PipeSeperator)
                            .Append(this.PerChange).Append(Constants.PipeSeperator)
                            .Append(this.ScripName).Append(Constants.SpaceSeperator)
                            .Append(Utility.GetExpiryFromInt(this.ExpiryDate)).Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryDataCOM.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return sb.ToString();
        }

        #endregion
    }
}
