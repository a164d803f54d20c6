/*
 * Wraps a list of cash trade records as one message. The layout is a two-byte length, a second
 * two-byte slot, a four-byte record count, the records back to back, and then reserved bytes. The
 * records are held only as one concatenated byte array. The array property's setter fills it by
 * calling StructToByte on each report, and its getter splits it again using the first record's own
 * length prefix, building one CashTradeDetailsReport per slice. Errors while building or parsing
 * are logged through GeneralEvents rather than thrown.
 */
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class CashTradeDetailsRptParent : BaseStructure
    {
        /// <summary>
        /// This holds the serialized reports concatenated in order. Each report begins with its own
        /// two-byte length, which the getter and NoOfRecords use to find record boundaries.
        /// </summary>
        private byte[] cashTradeDetailsReportResponseItems;
        /// <summary>
        /// These are four bytes from BitConverter, null until RecordCount is set or parsed.
        /// </summary>
        private byte[] recordCount;

        public CashTradeDetailsRptParent()
        {
        }

        public CashTradeDetailsRptParent(byte[] data)
        {
            ByteToStruct(data);
        }

        public CashTradeDetailsReport[] CashTradeDetailsReportResponseItems
        {
            get
            {
                // The first record's prefix is taken as the size of every record, so all records
                // must share one length. For example, a 600-byte blob whose first prefix is 200
                // yields 600 / 200 = 3 reports.
                int length = BitConverter.ToInt16(this.cashTradeDetailsReportResponseItems, 0);
                int num2 = this.CashTradeDetailsReportResponseLength / length;
                CashTradeDetailsReport[] reportArray = new CashTradeDetailsReport[num2];
                for (int i = 0; i < num2; i++)
                {
                    // This size equals length whenever the blob divides evenly into records.
                    byte[] byteStructure = new byte[this.CashTradeDetailsReportResponseLength / num2];
                    Buffer.BlockCopy(this.cashTradeDetailsReportResponseItems, i * length, byteStructure, 0, length);
                    reportArray[i] = new CashTradeDetailsReport(byteStructure);
                }
                return reportArray;
            }
            set
            {
                // Each report's bytes are written in array order. An empty array stores an empty
                // blob, and the getter then throws because ToInt16 needs two bytes.
                MemoryStream stream = new MemoryStream();
                try
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] buffer = value[i].StructToByte();
                        stream.Write(buffer, 0, buffer.Length);
                    }
                    this.cashTradeDetailsReportResponseItems = stream.ToArray();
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

        /// <summary>
        /// The value is zero when no items have been set or parsed. This keeps the size sum in
        /// StructToByte usable without item data.
        /// </summary>
        public int CashTradeDetailsReportResponseLength
        {
            get
            {
                if (this.cashTradeDetailsReportResponseItems != null)
                {
                    return this.cashTradeDetailsReportResponseItems.Length;
                }
                return 0;
            }
        }

        public short RecordCountLength
        {
            get
            {
                return ((short)sizeof(int));
            }
        }

        public int RecordCount
        {
            get
            {
                return BitConverter.ToInt32(this.recordCount, 0);
            }
            set
            {
                this.recordCount = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// The layout is the length at 0, the second short at 2, the record count at 4, the records
        /// from 8, and reserved after them. For example, two 200-byte records with R reserved bytes
        /// give 2 + 2 + 4 + 400 + R = 408 + R.
        /// </summary>
        public override byte[] StructToByte()
        {
            byte[] exchangeStruct;
            try
            {
                int startIndex = 0;
                dataLength = sizeof(short) + sizeof(short) + this.CashTradeDetailsReportResponseLength + this.RecordCountLength + ReservedLength;
                ExchangeStruct = new byte[dataLength];
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, startIndex, sizeof(short));
                startIndex += sizeof(short);
                Buffer.BlockCopy(BitConverter.GetBytes(DataLength), 0, ExchangeStruct, startIndex, sizeof(short));
                startIndex += sizeof(short);
                // A null record count or item blob leaves zero bytes in its place. The offset
                // still advances, so later parts stay where the size sum expects them.
                if (this.recordCount != null)
                {
                    Buffer.BlockCopy(this.recordCount, 0, ExchangeStruct, startIndex, this.RecordCountLength);
                }
                startIndex += this.RecordCountLength;
                if (this.cashTradeDetailsReportResponseItems != null)
                {
                    Buffer.BlockCopy(this.cashTradeDetailsReportResponseItems, 0, ExchangeStruct, startIndex, this.CashTradeDetailsReportResponseLength);
                }
                startIndex += this.CashTradeDetailsReportResponseLength;
                if (this.reserved != null)
                {
                    Buffer.BlockCopy(this.reserved, 0, ExchangeStruct, startIndex, ReservedLength);
                }
                startIndex += ReservedLength;
                exchangeStruct = ExchangeStruct;
            }
            catch (Exception exception)
            {
                // Any failure is logged and null is returned instead of a partial array, so
                // callers must check for null.
                GeneralEvents.Reference.RaiseOnLogger(null, "Exception Message ::" + exception.Message + ":: Inner Exception :: " + exception.InnerException);
                return null;
            }
            return exchangeStruct;
        }

        /// <summary>
        /// Parsing reads the length, skips the second short and reads the record count at offset 4.
        /// It then copies the records starting at offset 8 and reads reserved after them.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int startIndex = 0;
                dataLength = BitConverter.ToInt16(ByteStructure, startIndex);
                startIndex += sizeof(short);
                startIndex += sizeof(short);
                this.recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, this.RecordCountLength);
                startIndex += this.RecordCountLength;
                // The default report only supplies the per-record size, which is 192 plus
                // ReservedLength with the default widths.
                CashTradeDetailsReport report = new CashTradeDetailsReport();
                this.cashTradeDetailsReportResponseItems = new byte[this.NoOfRecords * report.DataLength];
                for (int i = 0; i < this.NoOfRecords; i++)
                {
                    Buffer.BlockCopy(ByteStructure, (i * report.DataLength) + startIndex, this.cashTradeDetailsReportResponseItems, 0, this.cashTradeDetailsReportResponseItems.Length);
                    // The cursor moves past one record per pass, so reserved is read right after
                    // the last record.
                    startIndex += report.DataLength;
                }
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex, ReservedLength);
                startIndex += ReservedLength;
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so the object may be left partly filled.
                GeneralEvents.Reference.RaiseOnLogger(this, exception.ToString());
            }
        }

        /// <summary>
        /// Each decoded report is listed with ", " between entries, and nothing is listed when
        /// there are none. Every access to the items property re-parses the whole blob.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(base.ToString());
            builder.Append(Environment.NewLine + ":: iDataLen                        : " + DataLength);
            builder.Append(Environment.NewLine + ":: iCashTurnOverRespTmsDetailsLen  : " + DataLength);
            builder.Append(Environment.NewLine + ":: iRecordCn                       : " + this.NoOfRecords);
            builder.Append(Environment.NewLine + ":: Cash Turn Over Resp Tms Details : ");
            if (this.CashTradeDetailsReportResponseItems != null && this.CashTradeDetailsReportResponseItems.Length != 0)
            {
                for (int index = 0; index < this.CashTradeDetailsReportResponseItems.Length; index++)
                {
                    builder.Append(this.CashTradeDetailsReportResponseItems[index].ToString());
                    if ((Enumerable.Count<CashTradeDetailsReport>(this.CashTradeDetailsReportResponseItems) - 1) != index)
                    {
                        builder.Append(", ");
                    }
                }
            }
            builder.Append(Environment.NewLine);
            builder.Append(Environment.NewLine);
            if (this.reserved != null)
            {
                builder.Append("Reserved                : " + ReservedLength);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The count is the item blob's length divided by the first record's length prefix. It
        /// needs at least two bytes in the blob.
        /// </summary>
        private int NoOfRecords
        {
            get
            {
                return (this.CashTradeDetailsReportResponseLength / BitConverter.ToInt16(this.cashTradeDetailsReportResponseItems, 0));
            }
        }

        /// <summary>
        /// DataLength appears on both length lines, followed by the record count derived from
        /// NoOfRecords.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Environment.NewLine + "Structure Length         : " + DataLength);
            builder.Append(Environment.NewLine + "Computed Data Length     : " + DataLength);
            builder.Append(Environment.NewLine);
            builder.Append(Environment.NewLine + "No of Records              : " + this.NoOfRecords);
            builder.Append(Environment.NewLine);
            return builder.ToString();
        }
    }
}
