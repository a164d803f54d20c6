using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// Relative strength answer (the feed's code RelativeStrength, 3042), in the pipe-delimited text of the feed's other
    /// messages: the header (start, session, code, request id, compression flag), the exchange, the time and the code,
    /// then the rows of the whole answer, the rows of this message, the kind of request answered (1 all indices, 2 stock,
    /// 3 scrip; the rows of any other kind carry their Bollinger bands: RSIStockData) and the rows, closed by the end
    /// delimiter.
    /// </summary>
    [Serializable]
    public class RSI
    {
        public char[] exchange;
        public int totalrows;
        public int reponserows;
        public int refreshall;
        public List<IStructBase> objArrayList = new List<IStructBase>();

        public void Unmarshal(string data)
        {
            try
            {
                string[] arr = data.Split(Constants.PipeSymbol);
                exchange = arr[5].ToCharArray();
                int index = 8;
                totalrows = Utility.GetInt32(arr[index++]);
                reponserows = Utility.GetInt32(arr[index++]);
                refreshall = Utility.GetInt32(arr[index++]);
                objArrayList.Clear();
                for (int row = 0; row < reponserows; row++)
                {
                    RSIDataIndex item = refreshall >= 1 && refreshall <= 3 ? new RSIDataIndex() : new RSIStockData();
                    index = item.SetValue(arr, index);
                    objArrayList.Add(item);
                }
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in RSI.Unmarshal() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
        }
    }

    /// <summary>
    /// One row of a relative strength answer: the exchange code, the scrip's token, its close (rupees) and its relative
    /// strength. Its byte form is the ASCII of its text (the answer travels as text).
    /// </summary>
    [Serializable]
    public class RSIDataIndex : IStructBase
    {
        public string exchangecode;
        public string token;
        public decimal close;
        public decimal rsival;

        /// <summary>Reads the row from the fields at index; returns the index of the first field after it.</summary>
        public virtual int SetValue(string[] fields, int index)
        {
            exchangecode = fields[index++];
            token = fields[index++];
            close = decimal.Parse(fields[index++], CultureInfo.InvariantCulture);
            rsival = decimal.Parse(fields[index++], CultureInfo.InvariantCulture);
            return index;
        }

        public override string ToString()
        {
            return string.Join(Constants.PipeSeperator, exchangecode, token, close.ToString(CultureInfo.InvariantCulture), rsival.ToString(CultureInfo.InvariantCulture));
        }

        public byte[] StructToByteArray()
        {
            return Encoding.ASCII.GetBytes(ToString());
        }

        public void ByteToStruct(byte[] byteData)
        {
            SetValue(Encoding.ASCII.GetString(byteData).Split(Constants.PipeSymbol), 0);
        }
    }

    /// <summary>
    /// A row of a relative strength answer of a kind outside 1 to 3: the index row's fields, then the upper and lower
    /// Bollinger band (rupees).
    /// </summary>
    [Serializable]
    public class RSIStockData : RSIDataIndex
    {
        public decimal BB_Upper;
        public decimal BB_Lower;

        public override int SetValue(string[] fields, int index)
        {
            index = base.SetValue(fields, index);
            BB_Upper = decimal.Parse(fields[index++], CultureInfo.InvariantCulture);
            BB_Lower = decimal.Parse(fields[index++], CultureInfo.InvariantCulture);
            return index;
        }

        public override string ToString()
        {
            return string.Join(Constants.PipeSeperator, base.ToString(), BB_Upper.ToString(CultureInfo.InvariantCulture), BB_Lower.ToString(CultureInfo.InvariantCulture));
        }
    }
}
