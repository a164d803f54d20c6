/*
 * Converts an order response message between a byte array and typed fields, in both directions.
 * StructToByte writes the layout and ByteToStruct reads it back in the same order: the length
 * field, a two-byte TransCode, a 2-byte request id, a 10-byte exchange name, a 2-byte item count,
 * the packed order confirmation items, then reserved bytes. The item block is held as one raw byte
 * buffer. The OrderConfirmaionItems property slices that buffer into OrderConfirmationItem objects
 * on read and packs their StructToByte output on write. The field lengths must be set before any
 * string field is assigned or a buffer is parsed, and both constructors do this first.
 */
using Pelralix.TradeTiger.Data;
using System;
using System.IO;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class OrderResponse : BaseStructure
    {
        byte[] m_RequestId;
        short m_iRequestIdLength;
        short m_iExchangeNameLength;
        byte[] m_ExchangeName;
        /// <summary>
        /// Raw two-byte count as read from a message; null until ByteToStruct runs or StructToByte
        /// derives it from the item buffer.
        /// </summary>
        public byte[] count; //Hold Order Count.
        /// <summary>
        /// Packed bytes of every confirmation item back to back; BulkOrderConfirmLength reports its
        /// length, or 0 when null.
        /// </summary>
        byte[] m_OrderConfirmaionItems;

        public OrderResponse()
        {
            RequestIdLength = 2;
            ExchangeNameLength = 10;
        }
        /// <summary>
        /// Parses data straight away, so a malformed message throws out of the constructor, because
        /// ByteToStruct in this class does not catch.
        /// </summary>
        public OrderResponse(byte[] data)
            :this()
        {
            RequestIdLength = 2;
            ExchangeNameLength = 10;
            ByteToStruct(data);
        }
        public string RequestId
        {
            get
            {
                // Trailing nulls are trimmed here, while ExchangeName trims trailing spaces
                // instead; the getter needs m_RequestId set, which ToString checks before calling
                // it.
                return Encoding.ASCII.GetString(m_RequestId).TrimEnd(new[] { '\0' });
            }
            set
            {
                m_RequestId = APIConstants.GetPreciseArrayForString(value.ToString(), RequestIdLength);
            }
        }
        public short RequestIdLength
        {
            get { return m_iRequestIdLength; }
           private set { m_iRequestIdLength = value; }
        }
        public short ExchangeNameLength
        {
            get { return m_iExchangeNameLength; }
            set { m_iExchangeNameLength = value; }
        }
        public string ExchangeName
        {
            get
            {
                return Encoding.ASCII.GetString(m_ExchangeName).TrimEnd(new[] { ' ' });
            }
            set
            {
                m_ExchangeName = APIConstants.GetPreciseArrayForString(value, ExchangeNameLength);
            }
        }
        public short CountLength
        {
            get { return 2; }
        }
        public short Count
        {
            // Reads the two count bytes as unsigned and casts to short, so values above 32767 come
            // back negative, which ByteToStruct rejects.
            get { return (short)BitConverter.ToUInt16(count, 0); }
        }
        public OrderConfirmationItem[] OrderConfirmaionItems
        {
            // The item size is taken from the first four bytes of the buffer, and the item count
            // is the buffer length divided by that size; for example, a 120-byte buffer starting
            // with the int 40 yields three items of 40 bytes, each copied out and parsed by the
            // OrderConfirmationItem byte constructor.
            get
            {
                // Seprate the Data on the basis of Sizeof (Class)
                int NumOfByteForSingleOrderConfirm = BitConverter.ToInt32(m_OrderConfirmaionItems, 0);
                // Take a structure
                OrderConfirmationItem oItem = new OrderConfirmationItem();
                // Take a count of occuracy 

                int count = BulkOrderConfirmLength / NumOfByteForSingleOrderConfirm;

                OrderConfirmationItem[] oItemArr;
                oItemArr = new OrderConfirmationItem[count];

                for (int i = 0; i < count; i++)
                {
                    byte[] DataArr = new byte[NumOfByteForSingleOrderConfirm];
                    Buffer.BlockCopy(m_OrderConfirmaionItems, i * NumOfByteForSingleOrderConfirm, DataArr, 0, DataArr.Length);
                    oItemArr[i] = new OrderConfirmationItem(DataArr);
                }
                return oItemArr;
            }
            set
            {
                // Convert UpCast To Byte 
                StringBuilder aStrOrder = new StringBuilder();
                using (MemoryStream memMessage = new MemoryStream())
                {
                    for (int iIndex = 0; iIndex < value.Length; iIndex++)
                    {
                        // Each item serialises itself and the outputs are concatenated with no
                        // separator or prefix, so the getter's size comes from the first item's
                        // leading four bytes.
                        byte[] item = value[iIndex].StructToByte();
                        memMessage.Write(item, 0, item.Length);
                    }
                    // Replacing the buffer leaves the count field untouched; StructToByte derives
                    // the count only while it is still null.
                    m_OrderConfirmaionItems = memMessage.ToArray();
                }
            }
        }
        public int BulkOrderConfirmLength
        {
            get
            {
                if (m_OrderConfirmaionItems != null)
                {
                    return m_OrderConfirmaionItems.Length;
                }
                else
                    return 0;
            }
        }
        // data conversion 
        // structure to byte 
        public override byte[] StructToByte()
        {
            try
            {
                int i = 0;
                // The total covers every field in write order, with TransCode as sizeof(short),
                // that is 2 bytes; it is computed before allocation so it can be written into the
                // array's own first bytes.
                dataLength = (short)(DataLengthsLength + sizeof(short) + RequestIdLength + ExchangeNameLength + CountLength +
                    BulkOrderConfirmLength + ReservedLength);
                ExchangeStruct = new byte[dataLength];
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, i, DataLengthsLength);
                i = i + DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, i, sizeof(short));
                i = i + sizeof(short);
                // A null request id or exchange name leaves those bytes zero, since the new array
                // starts zeroed, but the offset still advances by the fixed length so later fields
                // stay in place.
                if (m_RequestId != null)
                {
                    Buffer.BlockCopy(m_RequestId, 0, ExchangeStruct, i, RequestIdLength);
                }
                i = i + RequestIdLength;
                if (m_ExchangeName != null)
                {
                    Buffer.BlockCopy(m_ExchangeName, 0, ExchangeStruct, i, ExchangeNameLength);
                }
                i = i + ExchangeNameLength;
                if (count == null && BulkOrderConfirmLength > 0)
                {//Initialize Order Count before ordering confirm
                    // GetBytes of an int yields four bytes, and the copy below takes only the
                    // first CountLength (two), which on a little-endian machine is the low half;
                    // for example, 120 bytes with item size 40 gives 3, written as 03 00.
                    count = BitConverter.GetBytes(m_OrderConfirmaionItems.Length / BitConverter.ToInt32(m_OrderConfirmaionItems, 0));
                }
                //What is length of order Count it is 2 byte
                Buffer.BlockCopy(count ?? new byte[CountLength], 0, ExchangeStruct, i, CountLength);
                i = i + CountLength;

                if (m_OrderConfirmaionItems != null)
                {
                    Buffer.BlockCopy(m_OrderConfirmaionItems, 0, ExchangeStruct, i, BulkOrderConfirmLength);
                }
                i = i + BulkOrderConfirmLength;

                // Reserved bytes are copied only if present; otherwise the tail stays zero.
                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, i, ReservedLength);
                }

                return ExchangeStruct;

            }
            catch (Exception objException)
            {
                // Failures are logged through the general logger event and null is returned, so
                // callers must check the result rather than catch.
                Global.GeneralEvents.Reference.RaiseOnLogger(null, objException.ToString());
                return null;
            }
        }
        // Byte To Structure
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int iStructTraceValue = 0;
            // The length is read here as a four-byte int, but only DataLengthsLength bytes are then
            // skipped.
            dataLength = BitConverter.ToInt32(ByteStructure, iStructTraceValue);//Length of Block
            iStructTraceValue += DataLengthsLength;
            TransCode = BitConverter.ToInt16(ByteStructure, iStructTraceValue);//TransCode ResponseCode of Block
            iStructTraceValue += sizeof(short);
            // Fields are read at the same offsets StructToByte writes them, using the lengths set
            // in the constructor.
            m_RequestId = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, RequestIdLength);//Request Id
            iStructTraceValue += RequestIdLength;
            m_ExchangeName = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, ExchangeNameLength);//Exchange Name
            iStructTraceValue += ExchangeNameLength;
            count = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, CountLength);//Count
            iStructTraceValue += CountLength;

            // i is the per-item size, read as a four-byte int at the start of the item block, so
            // at least four bytes must follow the count even when the count is zero.
            int i = BitConverter.ToInt32(ByteStructure, iStructTraceValue);
            // The product is taken as long so a large count times size cannot overflow before it
            // is compared with the bytes left; for example, count 3 and size 40 need 120 bytes
            // after the count field.
            if (Count < 0 || i < 0 || (long)Count * i > ByteStructure.Length - iStructTraceValue)
            {
                throw new InvalidDataException("Order confirmation count or item size does not match the message length.");
            }
            byte[] oByteStructure = new byte[Count * i];

            //Count limit = Count * Length of Class Format
            int iIndex = 0;
            while (iIndex < Count)
            {
                // Items sit contiguously, so these per-item copies rebuild the block byte for
                // byte.
                Buffer.BlockCopy(ByteStructure, iIndex * i + iStructTraceValue, oByteStructure, iIndex * i, i);
                iIndex++;
            }
            m_OrderConfirmaionItems = oByteStructure;
            // The offset advances by the new buffer's length, Count * i, to reach the reserved
            // bytes.
            iStructTraceValue += BulkOrderConfirmLength;

            // Add Reserved Length at the end
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, ReservedLength);//Extra reserved Bytes  at end of Message
        }
        //Member function to display structure
        public override string ToString()
        {
            // Null fields are left blank between their brackets; the loop rebuilds the item array
            // from the buffer on each OrderConfirmaionItems access.
            StringBuilder aStrOrder = new StringBuilder();
            aStrOrder.Append("{iDataLength=[" + dataLength).Append("],TransCode=[").Append(TransCode).Append("],RequestId=[");
            if (m_RequestId != null)
            {
                aStrOrder.Append(RequestId);
            }
            aStrOrder.Append("],ExchangeName=[");
            if (m_ExchangeName != null)
            {
                aStrOrder.Append(ExchangeName);
            }
            aStrOrder.Append("],Count=[");
            if (count != null)
            {
                aStrOrder.Append(Count);
            }
            // Add OrderConfirm Item
            aStrOrder.Append("],OrderConfirmaionItems=[");
            if (m_OrderConfirmaionItems != null && m_OrderConfirmaionItems.Length > 0)
            {
                for (int iIndex = 0; iIndex < OrderConfirmaionItems.Length; iIndex++)
                {
                    aStrOrder.Append(OrderConfirmaionItems[iIndex].ToString());
                    if (iIndex != OrderConfirmaionItems.Length - 1)
                        aStrOrder.Append(",");
                }
            }
            aStrOrder.Append("],Reserved=[");
            if (reserved != null)
            {
                aStrOrder.Append(BitConverter.ToString(reserved));
            }
            aStrOrder.Append("]}");
            return aStrOrder.ToString();
        }
        public override string GetStructInfo()
        {
            StringBuilder aStrOrder = new StringBuilder();
            // A shorter summary that leaves out the items and reserved bytes and puts RequestId
            // last.
            aStrOrder.Append("{iDataLength=[").Append(dataLength).Append("],TransCode=[").Append(TransCode).Append("],ExchangeName=[");
            if (m_ExchangeName != null)
            {
                aStrOrder.Append(ExchangeName);
            }
            aStrOrder.Append("],Count=[");
            if (count != null)
            {
                aStrOrder.Append(Count);
            }
            aStrOrder.Append("],RequestId=[");
            if (m_RequestId != null)
            {
                aStrOrder.Append(RequestId);
            }
            return aStrOrder.ToString();
        }
    }
}
