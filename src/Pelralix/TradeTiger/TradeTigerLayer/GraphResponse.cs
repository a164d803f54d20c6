/*
 * Packs and unpacks a graph response packet. It holds a length header, TransCode, ExchangeName (2
 * bytes), ScripCode (10), DataType (10), a four-byte RecordCount and a four-byte CorporateCount,
 * then a block of corporate-action items, a block of graph data items and a reserved tail. Each
 * item block holds a count of equal-size slices, and the first four bytes of the first slice give
 * that size. ByteToStruct reads that size, checks it against the rest of the packet through
 * CheckItemBlock and copies the slices, and the list properties split a stored block back into
 * CorporateActionDataItem or GraphResponseDataItem objects. Counts and blocks are set separately,
 * so a caller building a response must keep them consistent before StructToByte.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

using System.IO;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class GraphResponse : BaseStructure
    {
        short exchangeNameLength;
        byte[] exchangeName;        

        byte[] scripCodeByte;
        short scripCodeLength;

        byte[] dataType;
        short dataTypeLength;

        byte[] recordCount;

        byte[] corporateCount;

        /// <summary>
        /// The serialized corporate-action items laid end to end, each slice the same size, with
        /// that size in the leading four bytes.
        /// </summary>
        byte[] corporateActionDataItemListByte;

        /// <summary>
        /// The serialized graph items laid end to end, using the same equal-slice layout as the
        /// corporate-action block.
        /// </summary>
        byte[] graphResponseDataItemListByte;


        /// <summary>
        /// The widths must be set before any string setter or ByteToStruct, which read them.
        /// </summary>
        public GraphResponse() : base()
        {
            ExchangeNameLength = 2;
            ScripCodeLength = 10;
            DataTypeLength = 10;
        }

        public GraphResponse(Byte[] data)
            : this()
        {
            ByteToStruct(data);
        }

        /// <summary>
        /// Both StructToByte and ByteToStruct use the current value as the exchange field width, so
        /// it must match the peer's layout.
        /// </summary>
        public short ExchangeNameLength
        {
            get { return exchangeNameLength; }
            set { exchangeNameLength = value; }
        }

        public string ExchangeName
        {
            get { return Encoding.ASCII.GetString(exchangeName).Trim('\0'); }
            set { exchangeName = APIConstants.GetPreciseArrayForString(value, ExchangeNameLength); }
        }

        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCodeByte).Trim('\0'); }
            set { scripCodeByte = APIConstants.GetPreciseArrayForString(value, ScripCodeLength); }
        }

        public short ScripCodeLength
        {
            get { return scripCodeLength; ; }
            internal set { scripCodeLength = value; }
        }

        public string DataType
        {
            get { return Encoding.ASCII.GetString(dataType).Trim('\0'); }
            set { dataType = APIConstants.GetPreciseArrayForString(value, DataTypeLength); }
        }

        public short DataTypeLength
        {
            get { return dataTypeLength; ; }
            internal set { dataTypeLength = value; }
        }

        public short RecordCountLength
        {
            get { return 4; }

        }

        /// <summary>
        /// Written and read as four bytes.
        /// </summary>
        public int RecordCount
        {
            get { return BitConverter.ToInt32(recordCount, 0); }
            set { recordCount = BitConverter.GetBytes(value); }
        }

        public short CorporateCountLength
        {
            get { return 4; }

        }

        public int CorporateCount
        {
            get { return BitConverter.ToInt32(corporateCount, 0); }
            set { corporateCount = BitConverter.GetBytes(value); }
        }


        public CorporateActionDataItem[] CorporateActionDataItemList
        {

            get
            {

                // A zero or negative count yields a one-element array holding a default item
                // instead of an empty one, so index 0 always exists.
                if (CorporateCount > 0)
                {
                    // The slice size comes from the leading four bytes of the block, which are the
                    // first item's own size field.
                    int bytePerCorporateAction = BitConverter.ToInt32(corporateActionDataItemListByte, 0);

                    CorporateActionDataItem[] corporateActionDataItems = new CorporateActionDataItem[CorporateCount];


                    int temp = 0;

                    while (temp < CorporateCount)
                    {
                        byte[] dataItem = new byte[bytePerCorporateAction];
                        
                        // Slice temp starts at temp * size; with 3 items of 20 bytes, the slices
                        // begin at offsets 0, 20 and 40 of a 60-byte block.
                        Buffer.BlockCopy(corporateActionDataItemListByte, (temp * bytePerCorporateAction), dataItem, 0, bytePerCorporateAction);
                        corporateActionDataItems[temp] = new CorporateActionDataItem(dataItem);

                        temp++;
                    }

                    return corporateActionDataItems;
                }

                CorporateActionDataItem item = new CorporateActionDataItem();
                return (new CorporateActionDataItem[] { item });
            }
            set
            {
                // Each item's StructToByte output is appended in order; CorporateCount is not
                // changed here and must be set to value.Length separately. For the getter to split
                // the block, every item must serialize to the same length.
                MemoryStream memStream = new MemoryStream();
                try
                {
                    for (int counter = 0; counter < value.Length; counter++)
                    {
                        byte[] ByteFormat = value[counter].StructToByte();
                        memStream.Write(ByteFormat, 0, ByteFormat.Length);
                    }

                    corporateActionDataItemListByte = memStream.ToArray();
                }
                finally
                {
                    //Cleaning up the memory stream   
                    if (memStream != null)
                    {
                        // Runs even when an item's StructToByte throws, so the stream is always
                        // released.
                        memStream.Dispose();
                    }
                }
            }
        }

        public short CorporateActionDataItemListLength
        {
            get
            {
                // The block length is cast to short, since it is summed into messageSize alongside
                // the other short widths.
                return (short)corporateActionDataItemListByte.Length;
            }
        }


        public GraphResponseDataItem[] GraphResponseDataItemList
        {
            get
            {
                // With no price records an empty array is returned before reading the slice size.
                // A null block fails here.
                if (RecordCount <= 0)
                {
                    return new GraphResponseDataItem[0];
                }
                // The slice size is read the same way as for corporate actions, from the first
                // item's leading four bytes.
                int bytePerDataItem = BitConverter.ToInt32(graphResponseDataItemListByte, 0);

                GraphResponseDataItem[] graphResponseDataItems = new GraphResponseDataItem[RecordCount];


                int temp = 0;

                while (temp < RecordCount)
                {
                    byte[] dataItem = new byte[bytePerDataItem];
                    Buffer.BlockCopy(graphResponseDataItemListByte, (temp * bytePerDataItem), dataItem, 0, bytePerDataItem); 
                    graphResponseDataItems[temp] = new GraphResponseDataItem(dataItem);

                    temp++;
                }

                return graphResponseDataItems;
            }
            set
            {
                // Builds the block like the corporate-action setter; RecordCount must be set to
                // value.Length separately.
                MemoryStream memStream = new MemoryStream();
                try
                {
                    for (int counter = 0; counter < value.Length; counter++)
                    {
                        byte[] ByteFormat = value[counter].StructToByte();
                        memStream.Write(ByteFormat, 0, ByteFormat.Length);
                    }

                    graphResponseDataItemListByte = memStream.ToArray();
                }
                finally
                {
                    //Cleaning up the memory stream   
                    if (memStream != null)
                    {
                        memStream.Dispose();
                    }
                }
            }
        }

        public int GraphResponseDataItemListLength
        {
            get
            {
                return graphResponseDataItemListByte.Length;
            }
        }
        

        public override byte[] StructToByte()
        {
            try
            {
                int iIndex = 0;
                // The fixed fields total 2 + 2 + 10 + 10 + 4 + 4 = 32 bytes, plus the header
                // width, both item blocks and the reserved tail. With a 60-byte corporate block
                // and an 80-byte graph block, that is 172 bytes plus DataLengthsLength and
                // ReservedLength.
                int messageSize = DataLengthsLength 
                                    + sizeof(short) 
                                    + ExchangeNameLength 
                                    + ScripCodeLength 
                                    + DataTypeLength 
                                    + RecordCountLength 
                                    + CorporateCountLength 
                                    + CorporateActionDataItemListLength
                                    + GraphResponseDataItemListLength
                                    + ReservedLength;

                dataLength = Convert.ToInt32(messageSize.ToString());
                ExchangeStruct = new Byte[messageSize];

                Buffer.BlockCopy(BitConverter.GetBytes(messageSize), 0, ExchangeStruct, iIndex, DataLengthsLength);
                iIndex += DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, iIndex, 2);
                iIndex += 2;

                // Only reserved is null-checked below, so every other field and both item blocks
                // must be set; an unset one throws, which the catch logs before the method returns
                // null.
                Buffer.BlockCopy(exchangeName, 0, ExchangeStruct, iIndex, ExchangeNameLength);
                iIndex += ExchangeNameLength;

                Buffer.BlockCopy(scripCodeByte, 0, ExchangeStruct, iIndex, ScripCodeLength);
                iIndex += ScripCodeLength;

                Buffer.BlockCopy(dataType, 0, ExchangeStruct, iIndex, DataTypeLength);
                iIndex += DataTypeLength;

                Buffer.BlockCopy(recordCount, 0, ExchangeStruct, iIndex, RecordCountLength);
                iIndex += RecordCountLength;

                Buffer.BlockCopy(corporateCount, 0, ExchangeStruct, iIndex, CorporateCountLength);
                iIndex += CorporateCountLength;

                Buffer.BlockCopy(corporateActionDataItemListByte, 0, ExchangeStruct, iIndex, CorporateActionDataItemListLength);
                iIndex += CorporateActionDataItemListLength;


                Buffer.BlockCopy(graphResponseDataItemListByte, 0, ExchangeStruct, iIndex, GraphResponseDataItemListLength);
                iIndex += GraphResponseDataItemListLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, iIndex, ReservedLength);
                }
                iIndex += ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.RaiseOnLoggerWarning(null, "BasketReport.GraphResponse StructToByte()" + exp.Message + " " + exp.StackTrace);
            }
            return null;
        }
        /// <summary>
        /// Converts Packet (byte array) to Structure
        /// </summary>
        /// <param name="ByteStructure"></param>        
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int iIndex = 0;
                dataLength = BitConverter.ToInt32(ByteStructure, iIndex);
                iIndex += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, iIndex);

                iIndex += 2;
                exchangeName = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ExchangeNameLength);

                iIndex += ExchangeNameLength;
                scripCodeByte = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ScripCodeLength);

                iIndex += ScripCodeLength;
                dataType = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, DataTypeLength);

                iIndex += DataTypeLength;
                recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, RecordCountLength);

                iIndex += RecordCountLength;
                corporateCount = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, CorporateCountLength);

                iIndex += CorporateCountLength;

                // The size is read without advancing, because these four bytes belong to the first
                // slice and are copied with it.
                int bytePerCorporateAction = BitConverter.ToInt32(ByteStructure, iIndex);
                // A negative size, or slices that would run past the packet end, throw
                // InvalidDataException into the catch below, leaving later fields unparsed.
                CheckItemBlock(CorporateCount, bytePerCorporateAction, ByteStructure.Length - iIndex);
                // With a count of zero the block is empty and iIndex does not move, so the next
                // size is read from the same four bytes.
                corporateActionDataItemListByte = new byte[CorporateCount * bytePerCorporateAction];

                for (int i = 0; i < CorporateCount; i++)
                {
                    Buffer.BlockCopy(ByteStructure, iIndex, corporateActionDataItemListByte, (i * bytePerCorporateAction), bytePerCorporateAction);
                    // The offset advances one slice at a time; with 3 slices of 20 bytes it ends
                    // 60 bytes further on.
                    iIndex += bytePerCorporateAction;
                }

                // The variable is reused to hold the graph items' slice size, read the same way
                // from the first graph slice.
                bytePerCorporateAction = BitConverter.ToInt32(ByteStructure, iIndex);
                CheckItemBlock(RecordCount, bytePerCorporateAction, ByteStructure.Length - iIndex);
                graphResponseDataItemListByte = new byte[RecordCount * bytePerCorporateAction];

                for (int i = 0; i < RecordCount; i++)
                {
                    // Slices are copied relative to a fixed iIndex, which is not advanced inside
                    // this loop.
                    Buffer.BlockCopy(ByteStructure, (i * bytePerCorporateAction) + iIndex, graphResponseDataItemListByte, (i * bytePerCorporateAction), bytePerCorporateAction);
                }

                // The offset jumps past the whole graph block at once; with 5 records of 16 bytes
                // it moves 80 bytes.
                iIndex += GraphResponseDataItemListLength;
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, iIndex, ReservedLength);                
            }
            catch (Exception expn)
            {
                GeneralEvents.Reference.RaiseOnLoggerWarning(null, "ByteToStruct : " + expn.Message + " " + expn.StackTrace);
            }
        }

        /// <summary>
        /// The product is taken in long so a huge count and size cannot wrap around int; 70000 ×
        /// 70000 is about 4.9 billion and is rejected. A zero count passes with any size.
        /// </summary>
        private static void CheckItemBlock(int count, int itemSize, int available)
        {
            if (count > 0 && (itemSize < 0 || (long)count * itemSize > available))
            {
                throw new InvalidDataException("Item block exceeds packet length");
            }
        }

        /// <summary>
        /// Reports only the header, exchange and the two counts, so it never splits the item
        /// blocks.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Struct Length : " + DataLengthsLength);

            sb.AppendLine("Struct Type : " + TransCode);

            sb.AppendLine("Exchange Name : " + this.ExchangeName);
            sb.AppendLine("Row Count : " + this.RecordCount);
            sb.AppendLine("CorporateCount : " + this.CorporateCount);

            sb.AppendLine(")");
            return sb.ToString();
        }

        /// <summary>
        /// Reads index 0 of both lists. The corporate list always has one, but the graph list is
        /// empty when RecordCount is zero or less, and indexing it then throws. Any exception is
        /// logged and an empty string returned.
        /// </summary>
        public override string ToString()
        {
            try
            {

                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Struct Length : " + DataLengthsLength);

                sb.AppendLine("Struct Type2 : " + TransCode);

                sb.AppendLine("Exchange Name : " + ExchangeName);
                sb.AppendLine("Scrip Code : " + ScripCode);
                sb.AppendLine("Data Type : " + this.DataType);
                sb.AppendLine("Record Count : " + this.RecordCount);
                sb.AppendLine("CorporateCount : " + this.CorporateCount);
                sb.AppendLine(")");
                sb.AppendLine(")");

                sb.AppendLine(this.CorporateActionDataItemList[0].ToString());
                sb.AppendLine(")");

                sb.AppendLine(this.GraphResponseDataItemList[0].ToString());
                sb.AppendLine(")");
                return sb.ToString();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLoggerWarning(null, "To sring" + e.Message + " " + e.StackTrace);
            }
            return "";
        }
    }
}
