/*
 * Represents one plain market-summary row: a scrip code, an integer price, a volume, a percentage
 * change and a name. StructToByteArray packs it into a fixed 35-byte block and ByteToStruct reads
 * that block back, while SetValue and ToString handle the pipe-separated text form. ToString ends
 * the row with a separator so MarketSummary can concatenate rows directly.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace FeedStructures
{
    [Serializable]
    public class SummaryData : IStructBase
    {

        private int _scripcode;
        private int _price;
        private double _volume;
        private float _perChange;
        private string _scripName;

        public int ScripCode
        {
            set { _scripcode = value; }
            get { return _scripcode; }
        }

        public int Price
        {
            set { _price = value; }
            get { return _price; }
        }

        public double Volume
        {
            set { _volume = value; }
            get { return _volume; }
        }

        public float PerChange
        {
            set { _perChange = value; }
            get { return _perChange; }
        }

        public string ScripName
        {
            set { _scripName = value; }
            get { return _scripName; }
        }
        /// <summary>
        /// Layout: ScripCode 4 bytes, Price 4, Volume 8, PerChange 4 and the name as 15 single-byte
        /// characters, 35 bytes in all, the per-row size MarketSummary counts for NC and BC.
        /// </summary>
        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> retVal = new List<byte[]>();

                // The buffer size is fixed, so pieces longer than 35 bytes in total make
                // Buffer.BlockCopy throw, and shorter ones leave zero bytes at the end.
                byte[] data = new byte[35];

                retVal.Add(BitConverter.GetBytes(ScripCode));
                retVal.Add(BitConverter.GetBytes(Price));
                retVal.Add(BitConverter.GetBytes(Volume));
                retVal.Add(BitConverter.GetBytes(PerChange));

                retVal.Add(Utility.ConvertCharFrom16to8bit(ScripName, 15));

                int _StartIndex = 0;
                foreach (byte[] _InstanceData in retVal)
                {
                    Buffer.BlockCopy(_InstanceData, 0, data, _StartIndex, _InstanceData.Length);
                    _StartIndex += _InstanceData.Length;
                }

                return data;
            }
            catch (Exception _Exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.StructToByteArray() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the same 35-byte layout from the start of byteData; the name keeps its padding,
        /// unlike MarketSummary.ByteToStruct, which trims it.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int i = 0;
                ScripCode = BitConverter.ToInt32(byteData, i);
                i += Constants.IntLength;
                Price = BitConverter.ToInt32(byteData, i);
                i += Constants.IntLength;
                Volume = BitConverter.ToDouble(byteData, i);
                i += Constants.DoubleLength;
                PerChange = BitConverter.ToSingle(byteData, i);
                i += Constants.FloatLength;
                ScripName = Encoding.ASCII.GetString(byteData, i, 15);
                i += 15;
            }
            catch (Exception _Exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.ByteToStruct() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Reads the first five fields in the order ToString writes them; extra fields are ignored,
        /// and fewer than five throw IndexOutOfRangeException, which is logged with the input and
        /// rethrown.
        /// </summary>
        public int SetValue(string data)
        {
            int i = 0;
            // The split runs before the try, so a failure here is not logged by this method.
            string[] _Args = data.Split(Constants.PipeSymbol);

            try
            {
                ScripCode = Utility.GetInt32(_Args[i++]);
                Price = Utility.GetPriceInt32(_Args[i++]);
                Volume = Utility.GetDouble(_Args[i++]);
                PerChange = Utility.GetFloat(_Args[i++]);
                ScripName = _Args[i++];
            }            
            catch (Exception _Exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.SetValue() Msg : {0} Trace : {1} Data: {2}",
                    _Exception.Message, _Exception.StackTrace, data));
                throw;
            }

            // Returns the number of split fields, not the number read; a trailing separator adds
            // one empty field to the count.
            return _Args.Length;
        }

        /// <summary>
        /// Volume and PerChange use StringBuilder's default formatting, which follows the current
        /// culture, while Price is formatted by Utility.GetPrice.
        /// </summary>
        public override string ToString()
        {
            StringBuilder _Data = new StringBuilder();

            try
            {
                _Data.Append(ScripCode).Append(Constants.PipeSeperator)
                    .Append(Utility.GetPrice(Price)).Append(Constants.PipeSeperator)
                    .Append(Volume).Append(Constants.PipeSeperator)
                    .Append(PerChange).Append(Constants.PipeSeperator)
                    .Append(ScripName).Append(Constants.PipeSeperator);
            }
            catch (Exception _Exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in SummaryData.ToString() Msg : {0} Trace : {1}",
                    _Exception.Message, _Exception.StackTrace));
                throw;
            }
            return _Data.ToString();
        }
    }   
}
