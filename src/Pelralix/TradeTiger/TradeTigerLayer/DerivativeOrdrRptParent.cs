/*
 * Wraps a response message holding a record count and a packed block of derivative order report
 * records, kept as raw bytes in _derOrdrRpt. ByteToStruct reads the length, TransCode and count,
 * then copies that many fixed-size records into the block. derivativeOrdrRptResponseItems turns
 * the block into DerivativeOrdrRptResponse objects on each read and packs objects back on
 * assignment. StructToByte emits length, TransCode, count, block and reserved bytes, the order
 * ByteToStruct expects. RecordCount and the block are independent, so assigning records leaves
 * RecordCount unchanged.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.IO;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class DerivativeOrdrRptParent : BaseStructure
    {
        public DerivativeOrdrRptParent()
        {
        }

        public DerivativeOrdrRptParent(byte[] data)
        {
            ByteToStruct(data);
        }

        /// <summary>
        /// Concatenated record bytes; null until parsed or assigned, which reads as zero length.
        /// </summary>
        private byte[] _derOrdrRpt;

        public DerivativeOrdrRptResponse[] derivativeOrdrRptResponseItems
        {
            get
            {
                DerivativeOrdrRptResponse derOrdrRpt = new DerivativeOrdrRptResponse();
                // Under four bytes there is no size prefix to read, so no items are returned.
                if (this.DerivativeOrdrRptResponseLength < 4)
                {
                    return new DerivativeOrdrRptResponse[0];
                }
                // Each record's size is taken from the first record's leading int; for example a
                // 240-byte block whose first prefix reads 80 gives 3 items starting at 0, 80 and
                // 160.
                int structLen = BitConverter.ToInt32(_derOrdrRpt, 0);
                // A zero or negative size would break the division or the array size, and an
                // oversized prefix would yield no items, so these return empty.
                if (structLen <= 0 || structLen > this.DerivativeOrdrRptResponseLength)
                {
                    return new DerivativeOrdrRptResponse[0];
                }
                // The helper repeats the prefix read; after the checks above its result is block
                // length divided by structLen.
                int itemsCount = this.derivativeOrdrRptResponseCount();
                DerivativeOrdrRptResponse[] details = new DerivativeOrdrRptResponse[itemsCount];

                for (int i = 0; i < itemsCount; i++)
                {
                    // Buffer size is block length over the count, so for a 250-byte block with
                    // 80-byte records it is 83 bytes with 80 filled, and the final 10 bytes of the
                    // block are not read.
                    byte[] itemBuffer = new byte[this.DerivativeOrdrRptResponseLength / itemsCount];
                    System.Buffer.BlockCopy(_derOrdrRpt, i * structLen, itemBuffer, 0, structLen);
                    details[i] = new DerivativeOrdrRptResponse(itemBuffer);
                }
                return details;
            }
            set
            {
                StringBuilder encodingType = new StringBuilder();
                MemoryStream stream = new MemoryStream();
                try
                {

                    // Items are serialised in array order with their own StructToByte; if any
                    // throws or returns null, the old block stays in place.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] tempBuf = value[i].StructToByte();
                        stream.Write(tempBuf, 0, tempBuf.Length);
                    }
                    _derOrdrRpt = stream.ToArray();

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

        public int DerivativeOrdrRptResponseLength
        {
            get
            {
                return (_derOrdrRpt != null ? _derOrdrRpt.Length : 0);
            }
        }

        private byte[] _recordCount;

        /// <summary>
        /// Count field width, four bytes to match the int encoding.
        /// </summary>
        public short RecordCountLength
        {
            get { return 4; }
        }

        public int RecordCount
        {
            // All four count bytes are read; a count that was never set reads as zero.
            get { return _recordCount != null ? BitConverter.ToInt32(_recordCount, 0) : 0; }
            // BitConverter gives four bytes in the machine's byte order, the order the getter and
            // ByteToStruct assume.
            set { _recordCount = BitConverter.GetBytes(value); ; }

        }

        public override byte[] StructToByte()
        {
            try
            {
                int pos = 0;
                // The same total as the layout below, summed in a different order; for three
                // 80-byte records it is DataLengthsLength + ReservedLength + 246.
                this.dataLength = this.DataLengthsLength + 2 + DerivativeOrdrRptResponseLength + RecordCountLength + ReservedLength;
                ExchangeStruct = new byte[this.dataLength];
                System.Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, pos, this.DataLengthsLength);
                pos = pos + this.DataLengthsLength;
                // TransCode takes two bytes directly after the length field.
                System.Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, ExchangeStruct, pos, 2);
                pos = pos + 2;
                // An unset count leaves four zero bytes, which the reader parses as zero records.
                if (_recordCount != null)
                {
                    System.Buffer.BlockCopy(_recordCount, 0, ExchangeStruct, pos, RecordCountLength);
                }
                pos = pos + RecordCountLength;
                // Without records assigned the record block is left empty.
                if (_derOrdrRpt != null)
                {
                    System.Buffer.BlockCopy(_derOrdrRpt, 0, ExchangeStruct, pos, DerivativeOrdrRptResponseLength);
                }
                pos = pos + DerivativeOrdrRptResponseLength;
                if (reserved != null)
                {
                    System.Buffer.BlockCopy(reserved, 0, ExchangeStruct, pos, ReservedLength);
                }
                pos = pos + ReservedLength;
                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                // Failures are reported through RaiseOnException and the method returns null.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            return null;

        }
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {

                int pos = 0;
                // Header fields are read in the order StructToByte writes them.
                this.dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos = pos + this.DataLengthsLength;
                this.TransCode = BitConverter.ToInt16(ByteStructure, pos);
                pos = pos + 2;
                this._recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, RecordCountLength);
                pos = pos + RecordCountLength;
                DerivativeOrdrRptResponse derOrdrRpt = new DerivativeOrdrRptResponse();
                // The fixed record size comes from a new item's DataLength.
                int itemLength = derOrdrRpt.DataLength;
                // Example: with 80-byte records a count of 5 needs 400 bytes after the count field
                // or the message is rejected; the long casts stop a large count from wrapping
                // around int.
                if (RecordCount < 0 || (long)RecordCount * itemLength > (long)ByteStructure.Length - pos)
                {
                    // Caught below, so the caller sees no exception; _derOrdrRpt keeps its
                    // previous bytes while the header fields read so far are already replaced.
                    throw new ArgumentOutOfRangeException("ByteStructure", "Record count exceeds the message length.");
                }
                // The record size comes from an empty item's DataLength, not from the record
                // prefixes.
                _derOrdrRpt = new byte[RecordCount * derOrdrRpt.DataLength];
                // Records are copied back to back from the input into the block at the same
                // relative offsets.
                for (int i = 0; i < RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, pos, _derOrdrRpt, i * derOrdrRpt.DataLength, derOrdrRpt.DataLength);
                    pos = pos + derOrdrRpt.DataLength;
                }
                // Reserved bytes start right after the last record.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, ReservedLength);
                pos = pos + ReservedLength;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        public override string ToString()
        {
            StringBuilder stringStruct = new StringBuilder();

            stringStruct.Append("Length=" + this.DataLengthsLength);
            stringStruct.Append("||ServiceType=" + this.TransCode);
            stringStruct.Append("||RecordCount=" + this.RecordCount);
            stringStruct.Append("||derivativeOrdrRptResponseItems=");
            // Only the first record is printed, and the items getter re-parses the block on each
            // of its calls here.
            if (this.derivativeOrdrRptResponseItems != null && this.derivativeOrdrRptResponseItems.Length > 0)
            {
                stringStruct.Append(this.derivativeOrdrRptResponseItems[0].ToString());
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
        /// Returns block length divided by the first record's size prefix, or zero when the block
        /// is too short or the prefix is not positive; a prefix larger than the block also yields
        /// zero.
        /// </summary>
        private int derivativeOrdrRptResponseCount()
        {
            if (this.DerivativeOrdrRptResponseLength < 4)
            {
                return 0;
            }
            int structLen = BitConverter.ToInt32(_derOrdrRpt, 0);
            if (structLen <= 0)
            {
                return 0;
            }
            return this.DerivativeOrdrRptResponseLength / structLen;
        }


        public override string GetStructInfo()
        {
            StringBuilder info = new StringBuilder();

            info.Append("Length=" + this.DataLengthsLength);
            info.Append("||ServiceType=" + this.TransCode);
            info.Append("|");
            // The count shown is derived from the block, not from RecordCount.
            info.Append("||From Derivative Count=" + this.derivativeOrdrRptResponseCount());
            info.Append("|");
            return info.ToString();
        }
    }


}
