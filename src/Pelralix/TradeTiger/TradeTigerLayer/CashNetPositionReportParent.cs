/*
 * Wraps a cash net-position report message made of a length prefix, a two-byte TransCode, a
 * four-byte record count, a run of CashNetPositionReport rows and the reserved tail. The rows are
 * held as one concatenated byte buffer. On read, the items property splits that buffer into row
 * objects, using the first row's own length prefix as the row size; on write, it rebuilds the
 * buffer from row objects. ByteToStruct checks that the declared rows fit the message before
 * copying, and both byte methods report failures through GeneralEvents instead of throwing.
 * RecordCount is stored apart from the rows, so a caller who sets rows must set it as well.
 */
using System;
using System.Text;
using System.IO;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CashNetPositionReportParent : BaseStructure
    {
        
        /// <summary>
        /// Every row's bytes back to back, each row beginning with its own length prefix.
        /// </summary>
        protected byte[] netPositionReportResponse;
        protected byte[] recordCount;

        public CashNetPositionReportParent()
        {                        
        }

        /// <summary>
        /// A parse failure is caught and reported inside ByteToStruct, so this constructor still
        /// returns an object, which may be only partly filled.
        /// </summary>
        public CashNetPositionReportParent(byte[] data)
        {
            ByteToStruct(data);
        }
        
        public CashNetPositionReport[] netPositionReportResponseItems
        {
            get
            {
                // This assumes every row has the same length as the first one. An empty buffer
                // gives no rows.
                if (NetPositionReportResponseLength == 0)
                    return new CashNetPositionReport[0];
                int headerLen = BitConverter.ToInt32(netPositionReportResponse, 0);
                // Integer division drops trailing bytes: 450 bytes with a first prefix of 200 give
                // 2 rows, and the last 50 bytes are ignored.
                int reportCount = (NetPositionReportResponseLength) / headerLen;
                CashNetPositionReport[] reports = new CashNetPositionReport[reportCount];
                
                for (int i = 0; i < reportCount; i++)
                {
                    // Each row is built from its own copy of the bytes, so editing a returned row
                    // does not change this buffer.
                    byte[] nextHeader = new byte[headerLen];
                    Buffer.BlockCopy(netPositionReportResponse, i * headerLen, nextHeader, 0, headerLen);
                    reports[i] = new CashNetPositionReport(nextHeader);
                }
                return reports;
            }
            set
            {
                // Joins each row's StructToByte output in array order and replaces the buffer;
                // RecordCount keeps its old value.
                MemoryStream ms = new MemoryStream();
                try
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] itemBoundStructure = (value[i]).StructToByte();
                        ms.Write(itemBoundStructure, 0, itemBoundStructure.Length);
                    }

                    this.netPositionReportResponse = ms.ToArray();
                }
                finally
                {
                    if (ms != null)
                    {
                        ms.Close();
                    }
                }
                
            }
        }

        public int NetPositionReportResponseLength
        {
            get
            {
                if (netPositionReportResponse != null)
                    return netPositionReportResponse.Length;
                else
                    return 0;
            }
        }

        public short RecordCountLength
        {
            get { return sizeof(int); }
        }

        public int RecordCount
        {
            // A count that was never set reads as zero.
            get { return recordCount != null ? BitConverter.ToInt32(recordCount, 0) : 0; }
            set { recordCount = BitConverter.GetBytes(value); }
        }

        public override byte[] StructToByte()
        {
            try 
	        {	        
        		// The order written here is dataLength, TransCode, recordCount, rows, reserved,
        		// which is the order ByteToStruct reads.
        		int offset = 0;
		        // The sizeof(short) term is the TransCode field that sits between the
		        // length prefix and the record count.
		        dataLength = DataLengthsLength + sizeof(short) + NetPositionReportResponseLength + RecordCountLength + ReservedLength;
		        this.ExchangeStruct = new byte[dataLength];
		        Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, DataLengthsLength);
		        offset += DataLengthsLength;
		        Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offset, sizeof(short));
		        offset += sizeof(short);
		        // If RecordCount was never set, the field is left as zero.
		        if (recordCount != null)
		        {
			        Buffer.BlockCopy(recordCount, 0, ExchangeStruct, offset, RecordCountLength);
		        }
		        offset += RecordCountLength;	        	
		        if (netPositionReportResponse != null)
		        {
			        Buffer.BlockCopy(netPositionReportResponse, 0, ExchangeStruct, offset, NetPositionReportResponseLength);
		        }
		        offset += NetPositionReportResponseLength;
		        if (reserved != null)
		        {
			        Buffer.BlockCopy(reserved, 0, ExchangeStruct, offset, ReservedLength);
		        }
		        offset += ReservedLength;
		        return ExchangeStruct;				
	        }	     	      
            catch (Exception ex)
			{
                // On any failure the error goes to the logger and the method returns null, so
                // callers must check for null.
                GeneralEvents.Reference.RaiseOnLogger(null, ", ex: " + ex.Message + ", innerEx: " + ex.InnerException);
			}
			return null;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int offset = 0;
                dataLength = BitConverter.ToInt32(ByteStructure, offset);
                offset += DataLengthsLength;
                TransCode = BitConverter.ToInt16(ByteStructure, offset);
                offset += 2;
                this.recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, RecordCountLength);
                offset += RecordCountLength;
                // Reads the row length from the first row's prefix without moving offset, so row
                // copying starts at that prefix. This read happens even when RecordCount is zero.
                int len = BitConverter.ToInt32(ByteStructure, offset);
                // Rejects a negative count; when rows are present, it also rejects a negative
                // length or a total larger than the bytes left. The long cast keeps count * len
                // from overflowing an int. For example, 3 rows of 200 bytes need 600 bytes after
                // offset.
                if (RecordCount < 0 || (RecordCount > 0 && (len < 0 || (long)RecordCount * len > ByteStructure.Length - offset)))
                {
                    // The catch below hands this to RaiseOnException. dataLength, TransCode and
                    // recordCount stay as already read, and the row buffer is left as it was.
                    throw new InvalidDataException("Record count " + RecordCount + " and record length " + len + " do not fit the message length " + ByteStructure.Length + ".");
                }
                netPositionReportResponse = new byte[RecordCount * len];
                for (int i = 0; i < RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, (i * len) + offset, netPositionReportResponse, i * len, len);
                }
                offset += netPositionReportResponse.Length;
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);
                offset = offset + ReservedLength;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append("   dataLength : " + dataLength)
                .Append("   TransCode : " + TransCode)
                .Append("   RecordCount : " + RecordCount);
            sb.Append("   Item :");
            // The getter rebuilds every row on each access, and it returns no rows when the
            // buffer is missing or empty. Only the first row is printed.
            if (netPositionReportResponseItems != null)
            {
                if (netPositionReportResponseItems.Length != 0)
                {
                    sb.Append(netPositionReportResponseItems[0].ToString());
                }
            }
            sb.Append("   " + Environment.NewLine);
            sb.Append("   reserved :");
            if (reserved != null)
            {
                sb.Append(BitConverter.ToString(reserved));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the number of rows: the buffer's length divided by the first row's length
        /// prefix, for example 600 / 200 = 3, or 0 when the buffer is empty.
        /// </summary>
        private int GetHeaderLen()
        {
            if (NetPositionReportResponseLength == 0)
                return 0;
            return (NetPositionReportResponseLength) / BitConverter.ToInt32(netPositionReportResponse, 0);
        }

        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();
            int dataLen = dataLength;
            sb.Append(", DataLength : " + dataLen);
            short recReq = TransCode;
            sb.Append(", RecordRequested : " + recReq);
            sb.Append("TradeTigerLayer.CashNetPositionReportParent : ");
            int recLen = this.GetHeaderLen();
            sb.Append(", Record : " + recLen);
            sb.Append(" }");
            return sb.ToString();
        }
    }
}
