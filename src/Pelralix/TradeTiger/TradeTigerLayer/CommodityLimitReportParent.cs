/*
 * Packs and unpacks a batch of CommodityLimitReport records as one message: a length prefix, a
 * 2-byte transaction code, a 4-byte record count, the records' bytes back to back, then a reserved
 * tail. The records are held as one concatenated byte array. CommodityLimitReportResponseItems
 * splits that array into objects, using the first record's leading Int32 as the size of every
 * record, and its setter rebuilds the array from objects. ByteToStruct instead copies records
 * using the DataLength of a freshly built CommodityLimitReport. Failures while serialising or
 * parsing are logged or reported through GeneralEvents and are not rethrown.
 */
using System;
using System.Text;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CommodityLimitReportParent : BaseStructure
    {
        /// <summary>
        /// Each record in this array begins with its own length prefix, which the item getter and
        /// the count helper both rely on.
        /// </summary>
        private byte[] commodityLimitReportResponse;
        /// <summary>
        /// While this is null, RecordCount reports 0 and StructToByte leaves the count bytes zero.
        /// </summary>
        private byte[] recordCount;

        public CommodityLimitReportParent()
        {
        }

        public CommodityLimitReportParent(byte[] data)
        {
            this.ByteToStruct(data);
        }

        public CommodityLimitReport[] CommodityLimitReportResponseItems
        {
            get
            {
                CommodityLimitReport commodityLimitReportPref = new CommodityLimitReport();
                if (CommodityLimitReportResponseLength == 0)
                    return new CommodityLimitReport[0];
                // The first record's 4-byte prefix is taken as the size of every record. For
                // example, 300 bytes whose first prefix is 100 give 3 items at offsets 0, 100 and
                // 200; integer division drops any trailing partial record.
                int itemsize = BitConverter.ToInt32(this.commodityLimitReportResponse, 0);
                int itemscount = CommodityLimitReportResponseLength / itemsize;
                CommodityLimitReport[] commodityLimitReportResponse = new CommodityLimitReport[itemscount];
                for (int i = 0; i < itemscount; i++)
                {
                    // A record that fails to parse is logged and its slot stays null, so callers
                    // can get null entries in the returned array.
                    try
                    {
                        byte[] temp = new byte[CommodityLimitReportResponseLength / itemscount];
                        Buffer.BlockCopy(this.commodityLimitReportResponse, (i * itemsize), temp, 0, itemsize);
                        commodityLimitReportResponse[i] = new CommodityLimitReport(temp);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(null, "Exception:" + ex.Message + " - " + ex.StackTrace);
                    }
                }

                return commodityLimitReportResponse;
            }
            set
            {
                StringBuilder temp = new StringBuilder();
                MemoryStream aabStream = new MemoryStream();
                try
                {
                    // Items are serialised with their own StructToByte and appended in order.
                    // RecordCount is not touched here, so it must be set separately before
                    // StructToByte.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] temp_struct = value[i].StructToByte();
                        aabStream.Write(temp_struct, 0, temp_struct.Length);
                    }//End of for (int i = 0; i < value.Length; i++).
                    commodityLimitReportResponse = aabStream.ToArray();
                }//End of try.
                finally
                {
                    // ToArray has already copied the bytes, so closing the stream in finally loses
                    // nothing.
                    if (aabStream != null)
                        aabStream.Close();
                }//End of finally.
            }
        }//End of property CommodityLimitReportResponseItems.

        public int CommodityLimitReportResponseLength
        {
            get
            {
                if (commodityLimitReportResponse != null)
                    return commodityLimitReportResponse.Length;
                return 0;
            }
        }//***End of property CommodityLimitReportResponseLength.

        public short RecordCountLength
        {
            get
            {
                return 4;
            }
        }//***End of property RecordCountLength.

        public int RecordCount
        {
            get
            {
                return recordCount != null ? BitConverter.ToInt32(recordCount, 0) : 0;
            }
            set
            {
                recordCount = BitConverter.GetBytes(value);
            }
        }//***End of property RecordCount.

        public override byte[] StructToByte()//***Method to convert Structure to Byte.
        {
            int index;
            byte[] tempByteStructure;
            try
            {
                index = 0;
                // The 2 is the width of the transaction code. For example, 3 records of 100 bytes
                // give DataLengthsLength + 2 + 300 + 4 + ReservedLength.
                dataLength = DataLengthsLength + 2 + CommodityLimitReportResponseLength + RecordCountLength + ReservedLength;
                ExchangeStruct = new byte[dataLength];
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, index, DataLengthsLength);
                index += DataLengthsLength;
                // Only the first 2 bytes of TransCode's BitConverter form are written.
                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, index, 2);
                index += 2;
                // The count goes before the record bytes, matching the order ByteToStruct reads.
                if (recordCount != null)
                    Buffer.BlockCopy(recordCount, 0, ExchangeStruct, index, RecordCountLength);
                index += RecordCountLength;
                if (commodityLimitReportResponse != null)
                    Buffer.BlockCopy(commodityLimitReportResponse, 0, ExchangeStruct, index, CommodityLimitReportResponseLength);
                index += CommodityLimitReportResponseLength;
                if (reserved != null)
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
                index += ReservedLength;
                tempByteStructure = ExchangeStruct;
            }//***End of try.
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "Exception:" + ex.Message + " - " + ex.StackTrace);
                // On failure the method returns null instead of a partial buffer, so callers must
                // check the result.
                return null;
            }//***End of catch.
            return tempByteStructure;
        }//***End of method StructToByte.

        public override void ByteToStruct(byte[] ByteStructure)//***Method to convert Byte to Structure.
        {
            try
            {
                int index = 0;
                dataLength = BitConverter.ToInt32(ByteStructure, index);
                index += DataLengthsLength;
                RecordCount = BitConverter.ToInt32(ByteStructure, index);
                index += 2;
                // The record count is taken from the 4 bytes after the 2-byte transaction code.
                // This is the value the bounds check and the copy loop below use.
                recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, index, RecordCountLength);
                index += RecordCountLength;
                CommodityLimitReport responseCommodityLimitReportResponse = new CommodityLimitReport();
                // The long cast keeps count times size from overflowing int. A negative count, or
                // records that would run past the end of the buffer, throws InvalidDataException,
                // which the catch below reports. For example, a count of 5 with records of 100
                // bytes and 450 bytes left gives 500 > 450 and is rejected.
                if (RecordCount < 0 || (long)RecordCount * responseCommodityLimitReportResponse.DataLength > ByteStructure.Length - index)
                    throw new InvalidDataException("Record count " + RecordCount + " does not fit the received data.");
                // The record size comes from a new CommodityLimitReport's DataLength, not from
                // each record's own prefix.
                this.commodityLimitReportResponse = new byte[RecordCount * responseCommodityLimitReportResponse.DataLength];
                for (int i = 0; i < RecordCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, index, this.commodityLimitReportResponse, (i) * responseCommodityLimitReportResponse.DataLength, responseCommodityLimitReportResponse.DataLength);
                    index += responseCommodityLimitReportResponse.DataLength;

                }//End of for int i.
                // The reserved tail is read after the last record.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);
                index += ReservedLength;
            }//***End of try.
            catch (Exception ex)
            {
                // The exception is reported and swallowed, so any fields assigned before the
                // failure keep their new values.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }//***End of catch.
        }//***End of method ByteToStruct.

        public override string ToString()//***Method ToString Overrides the ToString method of Base Class.
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append(base.ToString());//message with Name of thsi Class.
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);//message displaying the value of property dataLength.
            fileContent.Append("\t\t" + "Value Of " + "commodityLimitReportResponse_Length" + " : " + TransCode);
            fileContent.Append("\t\t" + "Value Of " + "recordCount" + " : " + RecordCount);
            fileContent.Append("\t\t" + "Value Of " + "commodityLimitReportResponse" + " : " + "");
            // Each access to the property rebuilds the whole array, and only the first record is
            // printed.
            if (CommodityLimitReportResponseItems != null && CommodityLimitReportResponseItems.Length > 0)
                fileContent.Append(CommodityLimitReportResponseItems[0].ToString());
            fileContent.Append("\n");
            fileContent.Append("\t\t" + "Value Of " + "reserved" + " : " + "\n");
            if (reserved != null)
                fileContent.Append(Encoding.ASCII.GetString(reserved));
            return fileContent.ToString();
        }

        private int GetCommodityLimitReportResponseRecordCount()
        {
            if (CommodityLimitReportResponseLength == 0)
                return 0;
            // This uses the same formula as the item getter: total length divided by the first
            // record's prefix, e.g. 300 / 100 = 3.
            return CommodityLimitReportResponseLength / BitConverter.ToInt32(commodityLimitReportResponse, 0);
        }

        public override string GetStructInfo()
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);//message displaying the value of property dataLength.
            fileContent.Append("\t\t" + "Value Of " + "mode" + " : " + TransCode);//message displaying the value of property Mode.
            fileContent.Append("\n");
            // The count shown comes from the stored bytes, not from RecordCount.
            fileContent.Append("\t\t" + "CommodityLimitReportResponse Count : " + GetCommodityLimitReportResponseRecordCount());
            fileContent.Append("\n");
            return fileContent.ToString();
        }
    }//***End of Class CommodityLimitReportParent.
}//***End of Namespace TradeTigerLayer.
