/*
 * Wraps a response message that carries a record count and a run of cash order report records,
 * keeping the records as one packed byte block in _cashOrder. ByteToStruct fills the header
 * fields, the count bytes and that block from a received buffer. The cashOrderReportResponseItems
 * getter later cuts the block into CashOrderReportResponse objects, and its setter packs objects
 * back into it. StructToByte writes header, count, block and reserved bytes in that same order.
 * The count and the block are stored apart, so a caller that assigns records must also set
 * RecordCount to match.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.IO;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CashOrderRptResponseParent : BaseStructure
    {
        public CashOrderRptResponseParent()
        {
        }

        public CashOrderRptResponseParent(byte[] data)
        {
            this.ByteToStruct(data);
        }

        /// <summary>
        /// Packed record bytes laid end to end; null until ByteToStruct or the items setter fills
        /// it, and a null block counts as zero length.
        /// </summary>
        private byte[] _cashOrder;

        public CashOrderReportResponse[] cashOrderReportResponseItems
        {
            get
            {
                CashOrderReportResponse cashOrderReport = new CashOrderReportResponse();
                // Fewer than four bytes cannot hold even the first record's size prefix, so an
                // empty array is returned.
                if (this.CashOrderReportResponseLength < 4)
                {
                    return new CashOrderReportResponse[0];
                }
                // The first record's leading four bytes are taken as the size of every record in
                // the block.
                int structLen = BitConverter.ToInt32(_cashOrder, 0);
                // A size of zero would divide by zero and a negative size would give a negative
                // count, while a size larger than the block would give no items, so all three
                // return empty.
                if (structLen <= 0 || structLen > this.CashOrderReportResponseLength)
                {
                    return new CashOrderReportResponse[0];
                }
                // Example: a 300-byte block whose first prefix reads 100 yields 3 items; bytes
                // left over when the block is not an exact multiple, such as the last 50 of a
                // 250-byte block, are not read.
                int itemsCount = this.CashOrderReportResponseLength / structLen;
                CashOrderReportResponse[] details = new CashOrderReportResponse[itemsCount];

                for (int i = 0; i < itemsCount; i++)
                {
                    // The buffer is block length divided by count, which equals structLen for an
                    // exact multiple; for 250 bytes and size 100 it is 125 bytes, of which only
                    // the first 100 are filled and the rest stay zero.
                    byte[] itemBuffer = new byte[this.CashOrderReportResponseLength / itemsCount];
                    System.Buffer.BlockCopy(_cashOrder, i * structLen, itemBuffer, 0, structLen);
                    // Each record is built from its byte slice.
                    details[i] = new CashOrderReportResponse(itemBuffer);
                }
                return details;
            }
            set
            {
                StringBuilder encodingType = new StringBuilder();
                MemoryStream stream = new MemoryStream();
                try
                {

                    // Each item is serialised with its own StructToByte and appended, so the
                    // block's layout is whatever those methods emit; a null array, or an item
                    // whose StructToByte returns null, throws before _cashOrder is replaced.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] tempBuf = value[i].StructToByte();
                        stream.Write(tempBuf, 0, tempBuf.Length);
                    }
                    _cashOrder = stream.ToArray();

                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }

        }

        public int CashOrderReportResponseLength
        {
            get
            {
                return (_cashOrder != null ? _cashOrder.Length : 0);
            }
        }

        private byte[] _recordCount;

        /// <summary>
        /// Width of the count field, fixed at four bytes to match BitConverter's int encoding.
        /// </summary>
        public short RecordCountLength
        {
            get { return 4; }
        }

        public int RecordCount
        {
            // All four bytes of the field are read as the count; a count never set reads as zero.
            get { return _recordCount != null ? BitConverter.ToInt32(_recordCount, 0) : 0; }
            // Stored as BitConverter's four bytes in the machine's byte order, the same order the
            // getter reads back.
            set { _recordCount = BitConverter.GetBytes(value); ; }

        }

        public override byte[] StructToByte()
        {
            try
            {
                int pos = 0;
                // Total size is the length field, two TransCode bytes, four count bytes, the
                // record block and the reserved bytes; for example two 100-byte records give
                // DataLengthsLength + ReservedLength + 206.
                this.dataLength = this.DataLengthsLength + 2 + RecordCountLength + CashOrderReportResponseLength + ReservedLength;
                ExchangeStruct = new byte[this.dataLength];
                // The total is written as the message's own first field, taking the first
                // DataLengthsLength bytes of its BitConverter encoding.
                System.Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, pos, this.DataLengthsLength);
                pos = pos + this.DataLengthsLength;
                System.Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, ExchangeStruct, pos, 2);
                pos = pos + 2;
                // Fields never set are skipped, leaving zeros in the fresh array while pos still
                // advances, so later fields keep their offsets.
                if (_recordCount != null)
                {
                    System.Buffer.BlockCopy(_recordCount, 0, ExchangeStruct, pos, RecordCountLength);
                }
                pos = pos + RecordCountLength;
                // A message with no records assigned writes an empty record block.
                if (_cashOrder != null)
                {
                    System.Buffer.BlockCopy(_cashOrder, 0, ExchangeStruct, pos, CashOrderReportResponseLength);
                }
                pos = pos + CashOrderReportResponseLength;
                if (reserved != null)
                {
                    System.Buffer.BlockCopy(reserved, 0, ExchangeStruct, pos, ReservedLength);
                }
                pos = pos + ReservedLength;
                // The result is also kept in ExchangeStruct.
                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                // Any failure is logged and the method returns null, so callers must check for
                // null rather than catch.
                GeneralEvents.Reference.RaiseOnLogger(null, " | Exception occurred while marshalling of class member | " + ex.StackTrace + " | " + ex.Message);
            }

            return null;

        }
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {

                int pos = 0;
                // Fields are read in the order StructToByte writes them, with pos advancing by
                // each field's width.
                this.dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos = pos + this.DataLengthsLength;
                this.TransCode = BitConverter.ToInt16(ByteStructure, pos);
                pos = pos + 2;
                this._recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, RecordCountLength);
                pos = pos + RecordCountLength;
                CashOrderReportResponse cashOrderReport = new CashOrderReportResponse();
                // itemLength is the fixed size every incoming record is assumed to have.
                int itemLength = cashOrderReport.DataLength;
                // Example: a count of 3 with 120-byte records needs 360 bytes after the count; the
                // long casts keep the product from overflowing int, and once the check passes the
                // int multiplication below cannot overflow either, since it is bounded by the
                // buffer length.
                if (RecordCount < 0 || (long)RecordCount * itemLength > (long)ByteStructure.Length - pos)
                {
                    // This exception is caught just below and reported, so it does not reach the
                    // caller; the length, TransCode and count already read keep their new values
                    // while _cashOrder keeps its old one.
                    throw new ArgumentOutOfRangeException("ByteStructure", "Record count exceeds the message length.");
                }
                // The record size comes from the DataLength of an empty item, not from the prefix
                // inside each record.
                _cashOrder = new byte[RecordCount * cashOrderReport.DataLength];
                for (int i = 0; i < RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, pos, _cashOrder, i * cashOrderReport.DataLength, cashOrderReport.DataLength);
                    pos = pos + cashOrderReport.DataLength;
                }
                // Reserved bytes follow immediately after the last record.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, ReservedLength);
                pos = pos + ReservedLength;
            }
            catch (Exception ex)
            {
                // Errors, including a buffer too short for the header, are reported here and not
                // rethrown.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        public override string ToString()
        {
            StringBuilder stringStruct = new StringBuilder();

            stringStruct.Append(base.ToString());
            // The Length entry shows DataLengthsLength, the width of the length field, rather than
            // dataLength.
            stringStruct.Append("Length=" + this.DataLengthsLength);
            stringStruct.Append("||ServiceType=" + this.TransCode);
            stringStruct.Append("||RecordCount=" + this.RecordCount);
            stringStruct.Append("||cashOrderReportResponseItems=");
            // Only the first record is rendered, and each read of cashOrderReportResponseItems
            // re-parses the whole block.
            if (this.cashOrderReportResponseItems != null && this.cashOrderReportResponseItems.Length > 0)
            {
                stringStruct.Append(this.cashOrderReportResponseItems[0].ToString());
            }
            stringStruct.Append("|");
            stringStruct.Append("|");
            if (reserved != null)
            {
                stringStruct.Append(this.Reserved);
            }
            return stringStruct.ToString();
        }

        /// <summary>
        /// Counts records from the first record's size prefix, as the items getter does; a prefix
        /// larger than the block gives zero through the integer division, so the result matches the
        /// getter's item count.
        /// </summary>
        private int cashOrderReportResponseCount()
        {
            if (this.CashOrderReportResponseLength < 4)
            {
                return 0;
            }
            int structLen = BitConverter.ToInt32(_cashOrder, 0);
            if (structLen <= 0)
            {
                return 0;
            }
            return this.CashOrderReportResponseLength / structLen;
        }


        public override string GetStructInfo()
        {
            StringBuilder info = new StringBuilder();

            info.Append("Length=" + this.DataLengthsLength);
            info.Append("||ServiceType=" + this.TransCode);
            info.Append("|");
            // The count shown comes from the block, not from RecordCount, so the two can differ
            // when they were set apart.
            info.Append("||From Cash Order Count=" + this.cashOrderReportResponseCount());
            info.Append("|");
            return info.ToString();
        }
    }


}
