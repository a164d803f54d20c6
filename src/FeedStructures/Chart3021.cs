/*
 * Holds one chart reply made of a header, a set of scalar fields and a list of OIChart rows, and
 * converts it between a packed byte buffer, a pipe-delimited text reply and a pipe-delimited
 * display string. StructToByteArray writes a length prefix, the header, the scalars and then each
 * row's own bytes. ByteToStruct reads the same order back and takes rows at a fixed 64-byte
 * stride. SetValue fills the object from text and also sets a static Date on the OIChart type.
 * Both parsers append rows to the list made in the constructor. CurrentRecord, not the list's
 * Count, decides how many rows are parsed and shown, while StructToByteArray writes every row in
 * the list.
 */
using System;
using System.Collections.Generic;

namespace FeedStructures
{
	public class Chart3021 : IStruct, IStructBase
	{
		//Size - 4
		private int Size;
		
		//Header
		private Header _Header;
		/// <summary>
		/// The constructor creates this Header, and ByteToStruct and SetValue fill it in place, so
		/// it must not be null when they run.
		/// </summary>
		public Header Header
		{
		    get { return _Header; }
		    set { _Header = value; }
		}
		
		//Exchange - 2
		private string _Exchange;
		public string Exchange
		{
		    get { return _Exchange; }
		    set { _Exchange = value; }
		}
		
		//DateTime - 8
		private double _DateTime;
		/// <summary>
		/// Kept as a double: the binary form carries it as 8 bytes, SetValue assigns it from
		/// Utility.GetDateTimeInt64, and ToString renders it through Utility.GetDateTime.
		/// </summary>
		public double DateTime
		{
		    get { return _DateTime; }
		    set { _DateTime = value; }
		}
		
		//TranCode - 4
		private int _TranCode;
		public int TranCode
		{
		    get { return _TranCode; }
		    set { _TranCode = value; }
		}
		
		//TotalRecord - 4
		private int _TotalRecord;
		public int TotalRecord
		{
		    get { return _TotalRecord; }
		    set { _TotalRecord = value; }
		}
		
		//CurrentRecord - 4
		private int _CurrentRecord;
		/// <summary>
		/// Number of rows in this packet; ByteToStruct, SetValue and ToString all loop on this
		/// value rather than on the list's Count.
		/// </summary>
		public int CurrentRecord
		{
		    get { return _CurrentRecord; }
		    set { _CurrentRecord = value; }
		}
		
		//IsLastPacket - 2
		private Int16 _IsLastPacket;
		public Int16 IsLastPacket
		{
		    get { return _IsLastPacket; }
		    set { _IsLastPacket = value; }
		}
		
		//Scripcode - 4
		private int _Scripcode;
		public int Scripcode
		{
		    get { return _Scripcode; }
		    set { _Scripcode = value; }
		}
		
		//Data Object 
		//OIChart
		private List<OIChart> _OIChart;
        /// <summary>
        /// The property has the same name as the OIChart type, which is why SetValue spells the
        /// type out as FeedStructures.OIChart to reach its static Date.
        /// </summary>
        public List<OIChart> OIChart
        {
            get { return _OIChart; }
            set { _OIChart = value; }
        }
        
        /// <summary>
        /// Creates the empty row list and the header that both parsers write into; replacing either
        /// with null makes them throw.
        /// </summary>
        public Chart3021()
        {
            this.OIChart = new List<OIChart>();
            this.Header = new Header();
        }
        
        #region IStruct Members

        /// <summary>
        /// Conversion of Structure data to Byte Array
        /// </summary>
		public byte[] StructToByteArray()
		{		
		    try
		    {
			    List<byte[]> list = new List<byte[]>();
			    // The total is the length prefix, the header's length, a fixed 30 bytes and 64
			    // bytes per row; for example, three rows add 3 * 64 = 192 bytes. Size is also
			    // written as the first field, so it counts its own bytes.
			    Size = Constants.IntLength + Constants.GBHeaderLength + 30 + ( (this.OIChart.Count) * 64 );
			    byte[] bytes = new byte[Size];
			    
			    list.Add(System.BitConverter.GetBytes(Size));
			    list.Add(Header.StructToByteArray());
			    list.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
			    list.Add(System.BitConverter.GetBytes(DateTime));
			    list.Add(System.BitConverter.GetBytes(TranCode));
			    list.Add(System.BitConverter.GetBytes(TotalRecord));
			    list.Add(System.BitConverter.GetBytes(CurrentRecord));
			    list.Add(System.BitConverter.GetBytes(IsLastPacket));
			    list.Add(System.BitConverter.GetBytes(Scripcode));
			    
			    // Every row in the list is written; keep CurrentRecord equal to OIChart.Count,
			    // because ByteToStruct loops on CurrentRecord when reading this buffer back.
			    for(int i = 0; i < this.OIChart.Count; i++)
				    list.Add(this.OIChart[i].StructToByteArray());
			    
			    // Copies the pieces back to back in the order they were added; a piece that would
			    // run past the end of bytes makes BlockCopy throw, and the catch logs and rethrows
			    // it.
			    int index = 0;
			    foreach (byte[] arr in list)
			    {
				    System.Buffer.BlockCopy(arr, 0, bytes, index, arr.Length);
				    index = index+arr.Length;
			    }
			    return bytes;
		    }
            catch(Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3021.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
		}

        #endregion
		
		#region  IStruct Members

        /// <summary>
        /// Conversion of Byte Array to Structure data
        /// </summary>
		public void ByteToStruct(byte[] byteData)
		{
		    try
		    {
			    int length = 0;
			    // Offsets advance by fixed widths from the start of byteData; the buffer must hold
			    // the whole record, or BitConverter throws and the catch logs and rethrows.
			    Size = System.BitConverter.ToInt32(byteData, length);
			    length = length + Constants.IntLength;
			    
			    // The header takes Constants.HeaderLength bytes right after the length prefix, and
			    // those bytes are handed to the existing Header object, which fills itself in
			    // place.
			    Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, length, Constants.HeaderLength));
			    length = length + Constants.HeaderLength;
			    
			    Exchange = System.Text.Encoding.ASCII.GetString(byteData, length, 2);
			    length = length + 2;
			    
			    DateTime = System.BitConverter.ToDouble(byteData, length);
			    length = length + Constants.DoubleLength;
			    
			    TranCode = System.BitConverter.ToInt32(byteData, length);
			    length = length + Constants.IntLength;
			    
			    TotalRecord = System.BitConverter.ToInt32(byteData, length);
			    length = length + Constants.IntLength;
			    
			    CurrentRecord = System.BitConverter.ToInt32(byteData, length);
			    length = length + Constants.IntLength;
			    
			    IsLastPacket = System.BitConverter.ToInt16(byteData, length);
			    length = length + Constants.ShortLength;
			    
			    Scripcode = System.BitConverter.ToInt32(byteData, length);
			    length = length + Constants.IntLength;
			    
			    // This local has the same name as the backing field, so the list is reached
			    // through this.OIChart.
			    OIChart _OIChart = null;
			    // The loop count comes from the buffer's own CurrentRecord, so row i starts i * 64
			    // bytes after the end of Scripcode.
			    for(int i = 0; i < CurrentRecord; i++)
			    {
				    int rowStart = length;
				    _OIChart = new OIChart();
				    _OIChart.Time = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    _OIChart.CurrentOI = System.BitConverter.ToInt64(byteData, length);
				    length = length + Constants.LongLength;
				    _OIChart.DayHighOI = System.BitConverter.ToInt64(byteData, length);
				    length = length + Constants.LongLength;
				    _OIChart.DayLowOI = System.BitConverter.ToInt64(byteData, length);
				    length = length + Constants.LongLength;
				    _OIChart.PreviousOI = System.BitConverter.ToInt64(byteData, length);
				    length = length + Constants.LongLength;
				    _OIChart.IntCurrentOI = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    _OIChart.IntDayHighOI = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    _OIChart.IntDayLowOI = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    _OIChart.IntPreviousOI = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    _OIChart.OIDiff = System.BitConverter.ToInt32(byteData, length);
				    length = length + Constants.IntLength;
				    // Each row reads an int, four longs and six ints (60 bytes), as OIChart writes
				    // them, then the offset moves to the start of
				    // the next 64-byte row; rows are
				    // appended to any already held.
				    _OIChart.OIDiffPer = System.BitConverter.ToInt32(byteData, length);
				    length = rowStart + 64;
				    
				    this.OIChart.Add(_OIChart);
			    }		    
		    }
            catch(Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3021.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
		}

        /// <summary>
        /// Conversion of reply data to Structure
        /// </summary>
		public int SetValue(string data)
		{
			// Element 0 of the split is skipped. Fields 1 to 4 fill the header, 5 to 11 the
			// scalars and 12 the shared date, and rows start at field 13.
			int index = 1;
			string[] _Array = new string[0];
			try
			{
				_Array = data.Split(Constants.PipeSymbol);
				
				this.Header.SessionID = _Array[index++];
				this.Header.TranCode = Utility.GetInt32(_Array[index++]);
				this.Header.RequestId = _Array[index++];
				this.Header.CompressionIndicator = _Array[index++];
				
				this.Exchange = _Array[index++];
				
				this.DateTime = Utility.GetDateTimeInt64(_Array[index++]);
				
				this.TranCode = Utility.GetInt32(_Array[index++]);
				
				this.TotalRecord = Utility.GetInt32(_Array[index++]);
				this.CurrentRecord = Utility.GetInt32(_Array[index++]);
				
				this.IsLastPacket = Utility.GetInt16(_Array[index++]);
				
				this.Scripcode = Utility.GetInt32(_Array[index++]);
				
				// Date is static on the OIChart type, so this one value applies to every OIChart
				// instance, including rows kept from earlier calls.
				FeedStructures.OIChart.Date = Utility.GetInt32(_Array[index++]);
				OIChart _OIChart = null;
				
				// Each row uses six fields: the time, four OI values, and one more that the
				// index++ at the end skips. With CurrentRecord 2, rows read fields 13 to 17 and 19
				// to 23 and skip 18 and 24.
				for(int i = 0; i < this.CurrentRecord; i++)
				{
				    // Only Time and the four Int64 values are set from text, so the Int32 fields
				    // of these rows keep their default values.
				    _OIChart = new OIChart();
				    
				    _OIChart.Time = Utility.GetTimeFromString(_Array[index++]);
				    
				    _OIChart.CurrentOI = Utility.GetPriceInt64(_Array[index++]);
				    _OIChart.DayHighOI = Utility.GetPriceInt64(_Array[index++]);
				    _OIChart.DayLowOI = Utility.GetPriceInt64(_Array[index++]);
				    _OIChart.PreviousOI = Utility.GetPriceInt64(_Array[index++]);
                    
                    this.OIChart.Add(_OIChart);
                    
                    index++;
				}
			}
            catch(Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3021.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
			// Returns the number of pipe fields, counting any left unread. A reply that is too
			// short throws IndexOutOfRangeException instead, which is logged with the raw data and
			// rethrown.
			return _Array.Length;
		}

        /// <summary>
        /// Display Data
        /// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			try
			{
				//Header + Exchange|DateTime|TranCode|TotalRecord|CurrentRecord|IsLastPacket|Scripcode| + ( OIChart rows ) + EndDelimiter
				sb.Append(Header.ToString())
                    .Append(Exchange).Append(Constants.PipeSeperator)
                    .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                    .Append(TranCode).Append(Constants.PipeSeperator)
                    .Append(TotalRecord).Append(Constants.PipeSeperator)
                    .Append(CurrentRecord).Append(Constants.PipeSeperator)
                    .Append(IsLastPacket).Append(Constants.PipeSeperator)
                    .Append(Scripcode).Append(Constants.PipeSeperator);
                    
				// With no rows, a placeholder field stands in for the row list.
				if(CurrentRecord == 0)
				    sb.Append("No Data Found").Append(Constants.PipeSeperator);
				else
				{
					// Indexes the list up to CurrentRecord, so the list must hold at least that
					// many rows or ArgumentOutOfRangeException is thrown; extra rows added by
					// repeated parsing are not shown.
					for(int i = 0; i < CurrentRecord; i++)
			    		sb.Append(OIChart[i].ToString());
				}

				sb.Append(Constants.EndDelimiter);
			}
            catch(Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Chart3021.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
			return sb.ToString();
		}

		#endregion
	}
}
