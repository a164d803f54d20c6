/*
 * Holds a report made of a header, a block of packed DerivativeTradeDetailsReport records and a
 * reserved block, and converts it to and from bytes. The header is a length prefix, a 2-byte
 * TransCode and a 4-byte record count. The records are kept only as one concatenated byte array:
 * the item setter fills it from each record's StructToByte, and the item getter splits it back
 * into records on every read. The record count is stored separately. The item setter never fills
 * it in and nothing checks it against the block, so callers who set items must also set a matching
 * RecordCount.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    //---------------------------------------------DerivativeTradeDetailsReportResponse---------------------------------------------------

    public class DerivativeTradeDetailsRptParent : BaseStructure
    {
        /// <summary>
        /// Empty record. The trade items and the record count stay null until they are set or
        /// parsed.
        /// </summary>
        public DerivativeTradeDetailsRptParent()
        {
        }

        /// <summary>
        /// Parses the given buffer. Any parse error is reported through GeneralEvents and can leave
        /// the object partly filled.
        /// </summary>
        public DerivativeTradeDetailsRptParent(byte[] data)
        {
            this.ByteToStruct(data);
        }
        /// <summary>
        /// Packed bytes of all records, back to back. It stays null until items are set or a buffer
        /// is parsed.
        /// </summary>
        private byte[] derivativeTradeDetailsReportResponseItems;
        /// <summary>
        /// Each read builds new record objects from the packed bytes. Changes made to a returned
        /// record are not kept unless the array is assigned back.
        /// </summary>
        public DerivativeTradeDetailsReport[] DerivativeTradeDetailsReportResponseItems
        {
            get
            {
                DerivativeTradeDetailsReport objMarket = new DerivativeTradeDetailsReport();
                // The per-record size is taken as the Int32 held in the first four bytes of the
                // packed block. An empty or missing block gives no records.
                if (this.DerivativeTradeDetailsReportResponseLength == 0)
                {
                    return new DerivativeTradeDetailsReport[0];
                }
                // Example: a 600-byte block whose first Int32 is 200 gives a count of 3, with
                // records copied from offsets 0, 200 and 400. When the block size is not a
                // multiple of that value, the leftover tail is dropped. A leading value of zero
                // throws on the division.
                int length = BitConverter.ToInt32(derivativeTradeDetailsReportResponseItems, 0);
                int count = this.DerivativeTradeDetailsReportResponseLength / length;
                DerivativeTradeDetailsReport[] derivativeTradeDetailsReportResponses = new DerivativeTradeDetailsReport[count];
                for (int i = 0; i < count; i++)
                {
                    // When the block is an exact multiple, this size equals length. The copy below
                    // fills only length bytes of it.
                    byte[] objectData = new byte[DerivativeTradeDetailsReportResponseLength / count];
                    Buffer.BlockCopy(derivativeTradeDetailsReportResponseItems, i * length, objectData, 0, length);
                    derivativeTradeDetailsReportResponses[i] = new DerivativeTradeDetailsReport(objectData);
                }
                return derivativeTradeDetailsReportResponses;
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                MemoryStream mOut = new MemoryStream();
                try
                {
                    // The value must not be null. An empty array leaves an empty block, which the
                    // getter then reads as no records.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] buf = value[i].StructToByte();
                        mOut.Write(buf, 0, buf.Length);
                    }
                    // ToArray is taken before the finally block closes the stream.
                    derivativeTradeDetailsReportResponseItems = mOut.ToArray();
                }
                finally
                {
                    if (mOut != null)
                    {
                        mOut.Close();
                    }
                }
            }
        }
        public int DerivativeTradeDetailsReportResponseLength
        {
            get
            {
                // Zero when no block exists. The item getter and getRecordCount both use this to
                // return no records.
                return derivativeTradeDetailsReportResponseItems != null ? derivativeTradeDetailsReportResponseItems.Length : 0;
            }
        }
        private byte[] recordCount;
        /// <summary>
        /// The record count is a 4-byte field on the wire.
        /// </summary>
        public short RecordCountLength
        {
            get
            {
                return 4;
            }
        }
        public int RecordCount
        {
            get
            {
                // All four bytes of the field are converted.
                return recordCount != null ? BitConverter.ToInt32(recordCount, 0) : 0;
            }
            set
            {
                // Stored as four host-order bytes, matching RecordCountLength.
                recordCount = BitConverter.GetBytes(value);
            }
        }
        /// <summary>
        /// Writes the header, the count, the packed records and the reserved block into a new
        /// ExchangeStruct array. With D for DataLengthsLength, the count sits at D+2, the records
        /// start at D+6 and the reserved block follows them. Any exception is logged and null is
        /// returned, so callers must check the result.
        /// </summary>
        public override byte[] StructToByte()
        {

            try
            {
                int length = 0;
                // The total size counts its own length prefix. For example, with 600 bytes of
                // records the size is DataLengthsLength + 2 + 4 + 600 + ReservedLength.
                this.dataLength = this.DataLengthsLength + 2 + this.RecordCountLength + this.DerivativeTradeDetailsReportResponseLength + ReservedLength;
                ExchangeStruct = new byte[this.dataLength];
                Buffer.BlockCopy(BitConverter.GetBytes(this.dataLength), 0, ExchangeStruct, length, this.DataLengthsLength);
                length = length + this.DataLengthsLength;
                // Only two bytes of TransCode are written, matching the two bytes that
                // ByteToStruct reads back as an Int16.
                Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, ExchangeStruct, length, 2);
                length = length + 2;
                // If the count was never set, its four bytes stay zero.
                if (recordCount != null)
                {
                    Buffer.BlockCopy(recordCount, 0, ExchangeStruct, length, this.RecordCountLength);
                }
                length = length + this.RecordCountLength;
                // With no items set the record block is left empty.
                if (derivativeTradeDetailsReportResponseItems != null)
                {
                    Buffer.BlockCopy(derivativeTradeDetailsReportResponseItems, 0, ExchangeStruct, length, this.DerivativeTradeDetailsReportResponseLength);
                }
                length = length + this.DerivativeTradeDetailsReportResponseLength;
                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, length, this.ReservedLength);
                }
                length = length + this.ReservedLength;
                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ClassCast: Order: " + ex.Source + " -- " + ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Reads the header, then copies RecordCount records into the packed block. Each record's
        /// size comes from a freshly constructed DerivativeTradeDetailsReport's DataLength, not
        /// from the buffer. For example, a count of 3 with a record size of S fills a 3S-byte block
        /// from offset D+6 and reads the reserved block at D+6+3S. Errors go to RaiseOnException
        /// and are not rethrown.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {

            try
            {
                int length = 0;
                this.dataLength = BitConverter.ToInt32(ByteStructure, length);
                length = length + this.DataLengthsLength;
                this.TransCode = BitConverter.ToInt16(ByteStructure, length);
                length = length + 2;
                this.recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.RecordCountLength);
                length = length + this.RecordCountLength;

                DerivativeTradeDetailsReport derivativeTradeDetailsReport = new DerivativeTradeDetailsReport();
                // A count of zero leaves an empty block rather than null.
                derivativeTradeDetailsReportResponseItems = new byte[this.RecordCount * derivativeTradeDetailsReport.DataLength];
                for (int i = 0; i < this.RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, length, derivativeTradeDetailsReportResponseItems, i * derivativeTradeDetailsReport.DataLength, derivativeTradeDetailsReport.DataLength);
                    length = length + derivativeTradeDetailsReport.DataLength;
                }
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, length, this.ReservedLength);
                length += this.ReservedLength;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException("", ex);
            }
        }

        /// <summary>
        /// Lists the header values, then each record's own text, separated by newlines with none
        /// after the last. It reads the items through the getter, so a non-empty block whose
        /// leading Int32 is zero makes it throw.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append("DataLength: " + this.DataLength);
            sb.Append("StructCode: " + this.TransCode);
            sb.Append("RecordCount: " + this.RecordCount);
            sb.Append("DerivativeTradeDetailsReportResponseItems: ");
            if (this.DerivativeTradeDetailsReportResponseItems != null)
            {
                if (this.DerivativeTradeDetailsReportResponseItems.Length > 0)
                {
                    for (int i = 0; i < this.DerivativeTradeDetailsReportResponseItems.Count(); i++)
                    {
                        sb.Append(this.DerivativeTradeDetailsReportResponseItems[i].ToString());
                        if (this.DerivativeTradeDetailsReportResponseItems.Count() - 1 != i)
                        {
                            sb.Append(Environment.NewLine);
                        }
                    }
                }
            }
            sb.Append(Environment.NewLine);
            sb.Append("Reserved:");
            if (this.reserved != null)
            {
                sb.Append(this.Reserved);
            }
            return sb.ToString();
        }
        /// <summary>
        /// The record count printed here is derived from the packed block by getRecordCount, not
        /// taken from the stored RecordCount field.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DataLength: " + this.DataLength);
            sb.Append("StructCode: " + this.TransCode);
            sb.Append("Exchange: ");
            sb.Append("RecordCount: " + this.getRecordCount());
            sb.Append("Reserved:");
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same leading-Int32 division as the item getter. No items give zero; a leading
        /// value of zero throws.
        /// </summary>
        private int getRecordCount()
        {
            if (this.DerivativeTradeDetailsReportResponseLength == 0)
            {
                return 0;
            }
            int recordCount = this.DerivativeTradeDetailsReportResponseLength / BitConverter.ToInt32(derivativeTradeDetailsReportResponseItems, 0);
            return recordCount;
        }
    }
}
