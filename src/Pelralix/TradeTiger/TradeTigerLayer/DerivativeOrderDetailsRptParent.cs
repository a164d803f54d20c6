using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    #region DerivativeOrderDetailsRptResponseStruct

    /// <summary>
    /// In response to the DerivativeOrderDetailsRptRequest message, the Risk Management System (RMS) sends multiple messages.
    /// Once message is sent all the derivative orders of a particular trader on the current date at the time of introduction of the order.
    /// The number of messages sent is equal to the total number of derivative orders present on the RMS server for a particular trader on the current date.
    ///
    /// </summary>

    /// <remarks>
    /// <DataField Name="RecordCount" TextName="OutRecordCount" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// <DataField Name="DerivativeOrderDetailsRptResponseLength" TextName="DerivativeOrderDetailsRptResponseLength" ValueSpec="" Type="long" MaxLength="4" Scale="0" Parent="" Attribute=""/>
    /// </remarks>

    public class DerivativeOrderDetailsRptParent : BaseStructure
    {

        #region Private Variables

        /// <summary>
        /// Holds the order records packed back to back, each in its own wire layout, with no
        /// separator between them.
        /// </summary>
        byte[] derivativeOrderDetailsRptResponseStruct = null;
        /// <summary>
        /// Four bytes as laid out on the wire.
        /// </summary>
        byte[] recordCount = null;

        #endregion

        #region Constructor

        public DerivativeOrderDetailsRptParent()
        {
        }

        /// <summary>
        /// Fills the fields from a received message. Decoding errors are logged inside ByteToStruct
        /// rather than thrown, so the object can come back partly filled.
        /// </summary>
        public DerivativeOrderDetailsRptParent(byte[] data)
        {
            ByteToStruct(data);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Order details held in the message
        /// </summary>

        public DerivativeOrderDetailsReport[] DerivativeOrderDetailsReportResponseItems
        {
            // Serialises each record in array order and joins the bytes. A null array or a null
            // element throws here, and the stream is still closed.
            set
            {
                StringBuilder builder = new StringBuilder();
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

                try
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        var byteArray = value[i].StructToByte();
                        memoryStream.Write(byteArray, 0, byteArray.Length);
                    }

                    derivativeOrderDetailsRptResponseStruct = memoryStream.ToArray();

                }
                finally
                {
                    if (memoryStream != null)
                    {
                        memoryStream.Close();
                    }
                }
            }

            get
            {
                var item = new DerivativeOrderDetailsReport();
                // The record size is taken from the first four bytes of the packed data, which is
                // the length prefix of the first record. An empty or null buffer gives no items.
                if (DerivativeOrderDetailsReportResponseLength == 0)
                    return new DerivativeOrderDetailsReport[0];
                var length = BitConverter.ToInt32(derivativeOrderDetailsRptResponseStruct, 0);

                // This assumes every record has the size of the first one. For example, 3 records
                // of 300 bytes give 900 / 300 = 3 items. A first prefix of zero makes the division
                // throw.
                var count = DerivativeOrderDetailsReportResponseLength / length;
                var returnitems = new DerivativeOrderDetailsReport[count];

                for (var i = 0; i < count; i++)
                {
                    // Each slice is sized from the total length divided by the count, and that
                    // equals length when the buffer holds whole records only.
                    var tbyte = new Byte[DerivativeOrderDetailsReportResponseLength / count];
                    Buffer.BlockCopy(derivativeOrderDetailsRptResponseStruct, i * length, tbyte, 0, length);
                    returnitems[i] = new DerivativeOrderDetailsReport(tbyte);
                }

                return returnitems;
            }
        }

        /// <summary>
        /// Returns zero when nothing has been decoded or assigned, so the offsets in StructToByte
        /// still add up.
        /// </summary>
        public int DerivativeOrderDetailsReportResponseLength
        {
            get
            {
                if (derivativeOrderDetailsRptResponseStruct == null)
                    return 0;

                return derivativeOrderDetailsRptResponseStruct.Length;
            }
        }

        /// <summary>
        /// This is a fixed wire width, not the number of records.
        /// </summary>
        public Int16 RecordCountLength
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        ///     Count of records in the message
        /// </summary>

        public int RecordCount
        {
            get
            {
                // All four bytes are read. A count that was never set reads as zero.
                return recordCount != null ? BitConverter.ToInt32(recordCount, 0) : 0;
            }

            set
            {
                recordCount = BitConverter.GetBytes(value);
            }
        }

        #endregion

        #region Public Functions

        #region StructToByte

        /// <summary>
        /// The layout is a length prefix, an Int16 data length, the record count, the packed
        /// records and then the reserved bytes. The order of these steps is the wire order. Any
        /// failure is logged and null is returned.
        /// </summary>
        public override byte[] StructToByte()
        {
            try
            {
                int currentPos = 0;
                dataLength = DataLengthsLength + sizeof(Int16) + DerivativeOrderDetailsReportResponseLength + RecordCountLength + ReservedLength;
                ExchangeStruct = new byte[dataLength];

                // Only DataLengthsLength bytes of the total length are written. The total is Int32
                // here, so the prefix width must not be more than four.
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, currentPos, DataLengthsLength);
                currentPos += DataLengthsLength;

                // This writes DataLength, the base property, and not the local sum. The two can
                // differ if the base class keeps its own value.
                Buffer.BlockCopy(BitConverter.GetBytes(DataLength), 0, ExchangeStruct, currentPos, sizeof(Int16));

                currentPos += sizeof(Int16);

                // A count that was never set leaves zeros in place, because the new array is
                // zero-filled.
                if (recordCount != null)
                    Buffer.BlockCopy(recordCount, 0, ExchangeStruct, currentPos, RecordCountLength);

                currentPos += RecordCountLength;

                // This is skipped when no records are set, because Buffer.BlockCopy rejects a null
                // source even for zero length.
                if (derivativeOrderDetailsRptResponseStruct != null)
                    Buffer.BlockCopy(derivativeOrderDetailsRptResponseStruct, 0, ExchangeStruct, currentPos, DerivativeOrderDetailsReportResponseLength);

                currentPos += DerivativeOrderDetailsReportResponseLength;

                if (reserved != null)
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, currentPos, ReservedLength);

                currentPos += ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseOnLogger(null, "Error occured in DerivativeOrderDetailRecordStruct.cs :: StructToByte - Error: " + exception.Message + "ErrorCode: " + exception.StackTrace);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Converts the byte array passed to the structure
        /// </summary>

        #region ByteToStruct

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int currentPos = 0;
                // The prefix is read as four bytes whatever DataLengthsLength returns, so the two
                // must agree.
                dataLength = BitConverter.ToInt32(ByteStructure, currentPos);
                currentPos += DataLengthsLength;

                // The count comes from the two bytes after the prefix, and the loop below uses it.
                // The four-byte recordCount read next overwrites the backing field, so RecordCount
                // afterwards reflects those bytes instead.
                RecordCount = BitConverter.ToInt16(ByteStructure, currentPos);
                currentPos += sizeof(Int16);

                recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, RecordCountLength);
                currentPos += RecordCountLength;

                DerivativeOrderDetailsReport item = new DerivativeOrderDetailsReport();

                // The record size comes from a freshly constructed record. That keeps this correct
                // only while DerivativeOrderDetailsReport fills ExchangeStruct in its
                // parameterless constructor.
                derivativeOrderDetailsRptResponseStruct = new byte[RecordCount * item.ExchangeStruct.Length];
                // A negative or oversized count ends in the catch below, and the parent is left
                // partly filled.
                for (int i = 0; i < RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, currentPos, derivativeOrderDetailsRptResponseStruct, i * item.ExchangeStruct.Length, item.ExchangeStruct.Length);
                    currentPos += item.ExchangeStruct.Length;
                }

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, currentPos, ReservedLength);
                currentPos += ReservedLength;
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseOnLogger(null, exception.ToString());
            }
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns the contents of the Structure
        /// </summary>
        /// <returns></returns>

        public override string ToString()
        {

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("Length            : ").Append(DataLengthsLength.ToString()).AppendLine();
            builder.Append("DataLength        : ").Append(DataLength.ToString()).AppendLine();
            builder.Append("RecordCount       : ").Append(RecordCount.ToString()).AppendLine();

            int countArr, maxCountArr;

            builder.Append("DerivativeOrderDetailsReportResponseStruct :").AppendLine();

            if (DerivativeOrderDetailsReportResponseLength > 0)
            {
                if (DerivativeOrderDetailsReportResponseItems.Length > 0)
                {
                    maxCountArr = DerivativeOrderDetailsReportResponseItems.Length;

                    for (countArr = 0; countArr < maxCountArr; countArr++)
                    {
                        builder.Append(DerivativeOrderDetailsReportResponseItems[countArr].ToString()).AppendLine();
                        // Separators go only between items and never after the last one. The
                        // closing rule is added after the loop.
                        if (DerivativeOrderDetailsReportResponseItems.Count() - 1 != countArr)
                        {
                            builder.Append("-------------------------------------------------------------------------------------------------------------------------------------").AppendLine();
                        }
                    }
                }
            }

            builder.Append("--------------------------------------------------------------------------------------------------------------------------------------------").AppendLine().AppendLine();

            builder.Append("Reserved          : ").AppendLine();
            if (reserved != null)
                builder.Append(Reserved).AppendLine();

            return builder.ToString();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// This returns the record count worked out from the packed data and the first record's
        /// length prefix. Empty data gives zero.
        /// </summary>
        private int resLength()
        {
            if (DerivativeOrderDetailsReportResponseLength == 0)
                return 0;
            return DerivativeOrderDetailsReportResponseLength / BitConverter.ToInt32(derivativeOrderDetailsRptResponseStruct, 0);
        }

        #endregion

        #region GetStructInfo

        public override string GetStructInfo()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("Struct Length     : ").Append(DataLengthsLength.ToString()).AppendLine();
            builder.Append("Struct DataLength : ").Append(DataLength.ToString()).AppendLine();

            builder.Append("Reserved          : ").AppendLine();
            builder.Append("Struct RecordCount : ").Append(resLength().ToString()).AppendLine();
            builder.Append("").AppendLine();

            return builder.ToString();
        }

        #endregion

        #endregion

    }
}
#endregion
