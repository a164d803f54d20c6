/*
 * Packs and unpacks a DPSR report reply frame made of a length prefix, the transaction code, a
 * four-byte record count, a block of fixed-width DPSRReport records and a reserved tail.
 * ByteToStruct checks the count against the frame size and copies the raw record bytes into one
 * buffer. DPSRReportResponseItems splits that buffer into DPSRReport objects on read and rebuilds
 * it from them on write. StructToByte writes the fields back in the same order. StructToByte and
 * ByteToStruct report exceptions through GeneralEvents instead of throwing them.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class DpsrReportParent : BaseStructure
    {
        #region PrivateData

        /// <summary>
        /// Concatenated raw bytes of all records. It stays null until ByteToStruct or the
        /// DPSRReportResponseItems setter fills it, and DpsrReportResponseLength reports it as zero
        /// until then.
        /// </summary>
        private byte[] _DPSRReportResponse;
        /// <summary>
        /// Record count kept as the four bytes BitConverter gives for an int, so it can be copied
        /// straight into the frame.
        /// </summary>
        private byte[] _RecordCount;

        #endregion


        #region Accessors

        /// <summary>
        /// Leaves both buffers null, so RecordCount and DpsrReportResponseLength read as zero and
        /// StructToByte leaves their slots zero-filled.
        /// </summary>
        public DpsrReportParent()
        {

        }
        public DpsrReportParent(byte[] data)
        {
            // Parsing errors are logged inside ByteToStruct, so this constructor returns a partly
            // filled object rather than throwing.
            ByteToStruct(data);
        }
        public DPSRReport[] DPSRReportResponseItems
        {
            get
            {
                // The first four bytes of the packed records are read as the size of one record,
                // so every record must begin with its own length. Empty data gives no records.
                if (DpsrReportResponseLength == 0)
                {
                    return new DPSRReport[0];
                }
                int itemLength = BitConverter.ToInt32(_DPSRReportResponse, 0);
                // Integer division drops any tail shorter than one record: 100 bytes with a first
                // length of 30 gives 3 records, and the last 10 bytes are not read.
                int totalRecords = DpsrReportResponseLength / itemLength;
                DPSRReport[] DPSRReportItems = new DPSRReport[totalRecords];
                for (int recordCount = 0; recordCount < totalRecords; recordCount++)
                {
                    // The buffer is the total length divided by the record count, which can be
                    // wider than itemLength. With 100 bytes and 3 records it is 33 bytes, of which
                    // only the first 30 are copied and the rest stay zero.
                    byte[] recordInbytes = new byte[DpsrReportResponseLength / totalRecords];
                    Buffer.BlockCopy(_DPSRReportResponse, (recordCount * itemLength), recordInbytes, 0, itemLength);
                    DPSRReportItems[recordCount] = new DPSRReport(recordInbytes);
                }
                return DPSRReportItems;
            }

            set
            {
                MemoryStream ms = new MemoryStream();
                try
                {
                    // Each record serializes itself with StructToByte, and the results are joined
                    // in array order. RecordCount is not updated here, so it must be set to
                    // value.Length separately for ByteToStruct to read the records back.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] temp = value[i].StructToByte();
                        ms.Write(temp, 0, temp.Length);
                    }
                    _DPSRReportResponse = ms.ToArray();
                }
                finally
                {
                    if (ms != null)
                    {
                        ms.Dispose();
                    }
                }

            }
        }
        /// <summary>
        /// Byte length of the record block, or zero when no records are held. It is used both for
        /// frame sizing and as the guard against reading an empty buffer.
        /// </summary>
        public int DpsrReportResponseLength
        {
            get
            {
                if (_DPSRReportResponse != null)
                {
                    return _DPSRReportResponse.Length;
                }
                return 0;
            }
        }
        /// <summary>
        /// Fixed at four to match the Int32 record count.
        /// </summary>
        public short RecordCountLength
        {
            get
            {
                return (short)4;
            }
        }
        public int RecordCount
        {
            get
            {
                // Reads as zero when no count has been set or parsed.
                return _RecordCount != null ? BitConverter.ToInt32(_RecordCount, 0) : 0;
            }
            set
            {
                _RecordCount = BitConverter.GetBytes(value);
            }
        }
        #endregion

        /// <summary>
        /// Writes the fields at consecutive offsets into a new array, and each null field leaves
        /// its slot zero-filled. On any exception it logs and returns null, so callers must check
        /// the result.
        /// </summary>
        public override byte[] StructToByte()
        {
            int offSet;
            try
            {
                offSet = 0;

                // The total includes the length prefix itself, so dataLength is the size of the
                // whole frame and not just the payload after it.
                dataLength = DataLengthsLength + sizeof(short) + RecordCountLength + DpsrReportResponseLength + ReservedLength;
                ExchangeStruct = new byte[dataLength];

                //Copy Data Length as first field in exchangestruct
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offSet, DataLengthsLength);
                offSet += DataLengthsLength;

                //Copy TransCode as second Field in exchangestruct

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offSet, sizeof(short));
                offSet += sizeof(short);

                if (_RecordCount != null)
                {
                    Buffer.BlockCopy(_RecordCount, 0, ExchangeStruct, offSet, RecordCountLength);
                }
                // The offset still advances over an unset count so that later fields stay at fixed
                // positions.
                offSet += RecordCountLength;

                // With no records set the record block is left empty.
                if (_DPSRReportResponse != null)
                {
                    Buffer.BlockCopy(_DPSRReportResponse, 0, ExchangeStruct, offSet, DpsrReportResponseLength);
                }
                offSet += DpsrReportResponseLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, offSet, ReservedLength);
                }
                offSet += ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "DpsrReportResponse -> StructToByte() " + ex.Message + " " + ex.StackTrace);
            }


            return null;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int pos = 0;

                // dataLength is taken from the frame as sent and is not compared with
                // ByteStructure.Length.
                dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, pos);
                pos += 2;

                _RecordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, 4);
                pos += 4;

                DPSRReport dpsrReportType = new DPSRReport();

                // The marshalled size of an empty DPSRReport is used as the fixed width of every
                // record in the frame.
                int recordSize = System.Runtime.InteropServices.Marshal.SizeOf(dpsrReportType);
                // The count must fit in the bytes left after the header: with 100 bytes remaining
                // and a 48-byte record, counts 0 to 2 pass and 3 throws. The exception is caught
                // below, leaving the header fields set and the record buffer unchanged.
                if (RecordCount < 0 || RecordCount > (ByteStructure.Length - pos) / recordSize)
                {
                    throw new InvalidDataException("Record count " + RecordCount + " exceeds the message length " + ByteStructure.Length);
                }

                _DPSRReportResponse = new byte[(RecordCount * recordSize)];

                // Records are contiguous in the frame, so pos and the destination offset both
                // advance by one record width per step.
                for (int isCount = 0; isCount < RecordCount; isCount++)
                {
                    Buffer.BlockCopy(ByteStructure, pos, _DPSRReportResponse, (isCount * (System.Runtime.InteropServices.Marshal.SizeOf(dpsrReportType))), System.Runtime.InteropServices.Marshal.SizeOf(dpsrReportType));
                    pos += (System.Runtime.InteropServices.Marshal.SizeOf(dpsrReportType));
                }
          
                // The reserved tail is read from wherever the records end, so its position depends
                // on RecordCount.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, ReservedLength);
                pos += ReservedLength;
             

            }
            catch (Exception ex)
            {
                // This handler passes the exception object itself to RaiseOnException, and nothing
                // is rethrown.
                GeneralEvents.Reference.RaiseOnException("DpsrResponse -> ByteToStruct()", ex);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append("dataLength :").Append(dataLength);
            sb.Append(",TransCode : ").Append(TransCode);
            sb.Append(",RecordCount : ").Append(RecordCount);
            sb.Append("DPSRResponseItems :");
            // Each read of DPSRReportResponseItems rebuilds the array from the raw bytes, and only
            // the first record is printed.
            if (DPSRReportResponseItems != null && DPSRReportResponseItems.Length != 0)
            {
                sb.Append(DPSRReportResponseItems[0].ToString());
            }
            sb.Append("\t");
            sb.Append("reserved :");
            if (reserved != null)
            {
                sb.Append(BitConverter.ToString(reserved));
            }

            return sb.ToString();
        }

        private int EachDPSRReport()
        {
            // Returns total bytes divided by the size of the first record, which is a record count
            // and not a length. It is zero if there are no records.
            if (DpsrReportResponseLength == 0)
            {
                return 0;
            }
            return DpsrReportResponseLength / BitConverter.ToInt32(_DPSRReportResponse, 0);
        }
        public override string GetStructInfo()
        {
            StringBuilder sbnew = new StringBuilder();
            sbnew.Append("Size:").Append(dataLength);
            sbnew.Append(",TransCode:").Append(TransCode);
            sbnew.Append(" ");
            // The count shown here comes from EachDPSRReport, not from the RecordCount parsed from
            // the frame.
            sbnew.Append(",RecordCount:").Append(EachDPSRReport());
            sbnew.Append(",");
            return sbnew.ToString();
        }
    }
}
