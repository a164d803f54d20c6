/*
 * Converts a basket order request to and from bytes, writing and reading its fields in this order:
 * a 4-byte length, a 2-byte transaction code, request id, order count, exchange, order type, the
 * concatenated order items and the reserved block. The order items are kept as one flat byte
 * array. The BktTSLOrderItems property splits that array into BktTSLOrderItem objects on read and
 * rebuilds it from their serialized bytes on write. Both constructors set the request id and
 * exchange widths to 10 before any parsing, and failures in either conversion are logged through
 * GeneralEvents rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// This class is used to define Basket Order Request Data Strusture 
    /// </summary>
    public class BktTSLOrderRequest : BktOrderRequest
    {
        #region Constructor
        public BktTSLOrderRequest()
        {
            // These widths must be set before parsing or assigning RequestId, since both use them.
            this.ExchangeLength = 10;
            this.RequestIdLength = 10;
            
        }

        public BktTSLOrderRequest(byte[] data)
            : this()
        {
            this.ExchangeLength = 10;
            this.RequestIdLength = 10;
            // Parses only once the widths are in place.
            this.ByteToStruct(data);
        }

        #endregion
        #region Properties

        public BktTSLOrderItem[] BktTSLOrderItems
        {
            get
            {
                // The first 4 bytes of the flat array are read as the size of every item, so all
                // items are taken to share the first item's size; an unset or too short array
                // makes ToInt32 throw, and a size of 0 makes the division throw.
                int intItemLength = BitConverter.ToInt32(bulkOrderItems, 0);
                // E.g. 300 bytes of items with a size of 60 give 5 items, and any remainder bytes
                // are ignored.
                int intQthQuotes = this.BktTSLBulkOrderItemsLength / intItemLength;
                BktTSLOrderItem[] temp = new BktTSLOrderItem[intQthQuotes];
                for (int i = 0; i < intQthQuotes; i++)
                {
                    byte[] bytItem = new byte[intItemLength];
                    // Item i starts at i × size, so the items must lie back to back with no gaps.
                    Buffer.BlockCopy(this.bulkOrderItems, i * intItemLength, bytItem, 0, bytItem.Length);
                    temp[i] = new BktTSLOrderItem(bytItem);
                }
                return temp;
            }
            set
            {
                StringBuilder strMessage = new StringBuilder();
                MemoryStream memStrm = new MemoryStream();

                try
                {

                    // Items are concatenated in array order, the same order the getter returns
                    // them.
                    for (int i = 0; i < value.Length; i++)
                    {
                        byte[] bytTemp = value[i].StructToByte();
                        memStrm.Write(bytTemp, 0, bytTemp.Length);
                    }

                    this.bulkOrderItems = memStrm.ToArray();
                }
                finally
                {
                    // The stream is closed even if an item's StructToByte throws, in which case
                    // the exception reaches the caller and bulkOrderItems keeps its old value.
                    if (memStrm != null)
                        memStrm.Close();
                }

            }
        }



        public Int32 BktTSLBulkOrderItemsLength
        {
            get
            {
                // Returns 0 rather than throwing while no items are set.
                if (bulkOrderItems != null)
                    return this.bulkOrderItems.Length;
                else
                    return (Int32)0;
            }
        }
        #endregion

        public override byte[] StructToByte()
        {
            try
            {
                Int32 intPos = 0;
                // Adds up every field width; the inherited widths come from the base class.
                this.dataLength = this.DataLengthsLength +
                                   2 +
                                   this.RequestIdLength +
                                   this.OrderCountLength +
                                   this.ExchangeLength +
                                    this.OrderType1Length +
                                    this.BulkOrderItemsLength +
                                   this.ReservedLength;



                ExchangeStruct = new byte[dataLength];


                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, intPos, this.DataLengthsLength);
                intPos += this.DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(TransCode)), 0, ExchangeStruct, intPos, 2);
                intPos += 2;

                // Null fields are skipped but the offset still advances, leaving zero bytes in
                // their slots.
                if (requestId != null)
                {
                    Buffer.BlockCopy(requestId, 0, ExchangeStruct, intPos, this.RequestIdLength);
                }
                intPos += this.RequestIdLength;

                if (orderCount != null)
                {
                    Buffer.BlockCopy(orderCount, 0, ExchangeStruct, intPos, this.OrderCountLength);
                }
                intPos += this.OrderCountLength;

                if (exchange != null)
                {
                    Buffer.BlockCopy(exchange, 0, ExchangeStruct, intPos, this.ExchangeLength);
                }
                intPos += this.ExchangeLength;

                if (orderType1 != null)
                {
                    Buffer.BlockCopy(orderType1, 0, ExchangeStruct, intPos, this.OrderType1Length);
                }
                intPos += this.OrderType1Length;

                if (bulkOrderItems != null)
                {
                    Buffer.BlockCopy(bulkOrderItems, 0, ExchangeStruct, intPos, this.BulkOrderItemsLength);
                }
                intPos += this.BulkOrderItemsLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, intPos, this.ReservedLength);
                }

                return ExchangeStruct;
            }
            catch (Exception exception)
            {

                GeneralEvents.Reference.RaiseOnLogger(null, "BktOrderRequest.StructToByte" + exception.Message + "-" + exception.StackTrace);
            }
            // Reached only after a logged failure; a successful call returns from inside the try.
            return null;
        }


        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int intPos = 0;
                this.dataLength = BitConverter.ToInt32(ByteStructure, intPos);
                intPos += this.DataLengthsLength;

                this.TransCode = BitConverter.ToInt16(ByteStructure, intPos);
                intPos += 2;

                requestId = APIConstants.GetByteArrayFromStructure(ByteStructure, intPos, this.RequestIdLength);
                intPos += this.RequestIdLength;
                
                orderCount = APIConstants.GetByteArrayFromStructure(ByteStructure, intPos, this.OrderCountLength);
                intPos += this.OrderCountLength;

                exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, intPos, this.ExchangeLength);
                intPos += this.ExchangeLength;

                orderType1 = APIConstants.GetByteArrayFromStructure(ByteStructure, intPos, this.OrderType1Length);
                intPos += this.OrderType1Length;

                // Peeks at the first item's 4-byte size without moving intPos, because those bytes
                // also belong to the first item and are copied with it.
                int intOrderItemCount = BitConverter.ToInt32(ByteStructure, intPos);
                // The product is formed in 64 bits so a large count times a large size cannot
                // wrap; e.g. 3 items of 60 bytes give 180.
                long lngBulkLength = (long)this.OrderCount * intOrderItemCount;
                // Rejects a negative count or size, and a total that would run past the end of the
                // buffer; the thrown exception is caught below and logged.
                if (intOrderItemCount < 0 || this.OrderCount < 0 || lngBulkLength > ByteStructure.Length - intPos)
                {
                    throw new ArgumentOutOfRangeException("ByteStructure");
                }

                this.bulkOrderItems = new byte[lngBulkLength];
                for (int iLineCount = 0; iLineCount < this.OrderCount; iLineCount++)
                {
                    // Item i is copied from intPos + i × size to offset i × size, so the items are
                    // taken as one contiguous run.
                    Buffer.BlockCopy(ByteStructure, (iLineCount * intOrderItemCount) + intPos, this.bulkOrderItems, (iLineCount * intOrderItemCount), intOrderItemCount);
                }
                // Advances by the inherited BulkOrderItemsLength before reading the reserved
                // block.
                intPos += this.BulkOrderItemsLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, intPos, this.ReservedLength);

            }
            catch (Exception exception)
            {
                // Logs the full exception text and also raises it as an exception event; fields
                // read before the failure keep their new values.
                GeneralEvents.Reference.RaiseOnLogger(this, exception.ToString());
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), exception);

            }
        }

        public override string GetStructInfo()
        {
            // Builds a summary with the length, transaction code, exchange, order count and
            // request id, each appended only when its array is set.
            StringBuilder strTemp = new StringBuilder();
            strTemp.Append("Length = ");
            strTemp.Append(this.dataLength);
            strTemp.Append(" Transcode = ");
            strTemp.Append(this.TransCode);
            strTemp.Append(" Exchange = ");
            if (exchange != null)
                strTemp.Append(this.Exchange);
            strTemp.Append(" OrderCount = ");
            if (orderCount != null)
                strTemp.Append(this.OrderCount);
            strTemp.Append(" RequestId = ");
            if (requestId != null)
                strTemp.Append(this.RequestId);
            return strTemp.ToString();
        }

        public override string ToString()
        {
            StringBuilder strTemp = new StringBuilder();
            strTemp.Append("Length = ");
            strTemp.Append(this.dataLength);
            strTemp.Append(" ~ ");
            strTemp.Append(" Transcode = ");
            strTemp.Append(this.TransCode);
            strTemp.Append(" RequestId = ");
            if (requestId != null)
                strTemp.Append(this.RequestId);
            strTemp.Append(" OrderCount = ");
            if (orderCount != null)
                strTemp.Append(this.OrderCount);
            strTemp.Append(" Exchange = ");
            if (exchange != null)
                strTemp.Append(this.Exchange);
            strTemp.Append(" Order Type1 = ");
            if (orderType1 != null)
                strTemp.Append(this.OrderType1);
            strTemp.Append(" Bulk OrderItems = ");
            // Each item is printed through its own ToString, with commas between items; every
            // access of BktTSLOrderItems parses the flat array again.
            if (bulkOrderItems != null)
                for (int i = 0; i < this.BktTSLOrderItems.Length; i++)
                {
                    strTemp.Append(this.BktTSLOrderItems[i].ToString());
                    if (i != this.BktTSLOrderItems.Length - 1)
                    {
                        strTemp.Append(",");
                    }
                }
            strTemp.Append(" Reserved = ");
            if (reserved != null)
                strTemp.Append(this.Reserved);
            strTemp.Append(" ~ ");
            return strTemp.ToString();

        }
    }
    
}
