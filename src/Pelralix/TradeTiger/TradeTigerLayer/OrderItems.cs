using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using System.IO;
using System.Windows;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    #region Order Request
    /// <summary>
    /// The bulk order request structure. Holds the header values of a bulk order 
    /// followed by the serialized order items.
    /// </summary>
    public class OrderRequest : BaseStructure
    {
        #region Attributes

        /// <summary>
        /// Holds the value of OrderCount.
        /// </summary>
        protected byte[] orderCount;

        /// <summary>
        /// Holds the value of Exchange.
        /// </summary>
        protected byte[] exchange;

        /// <summary>
        /// Holds the length of the Exchange.
        /// </summary>
        private Int16 _exchangeLength;

        /// <summary>
        /// Holds the value of OrderType1.
        /// </summary>
        protected byte[] orderType1;

        /// <summary>
        /// Holds the length of the OrderType1.
        /// </summary>
        private Int16 _orderType1Length;


        /// <summary>
        /// Holds the value of BulkOrderItems.
        /// </summary>
        protected byte[] bulkOrderItems;



        #endregion

        #region Constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public OrderRequest()
        {
            // The field widths set here drive both serialization and parsing. OrderCount starts as
            // 2, so a default request claims two records until it is reset.
            OrderCount = 2;
            ExchangeLength = 10;
            OrderType1Length = 10;
        }

        /// <summary>
        /// An overloaded class constructor. Initializes all class variables with byte 
        /// array data.
        /// </summary>
        /// <param name="data">Byte array data to be deserialized.</param>
        public OrderRequest(byte[] data) :
            this()
        {
            // These repeat the assignments already made by this(). They must be in place before
            // ByteToStruct, because it reads fields by these widths.
            OrderCount = 2;
            ExchangeLength = 10;
            OrderType1Length = 10;

            // deserialize the class attributes.
            ByteToStruct(data);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value of OrderCount property.
        /// </summary>
        public Int16 OrderCount
        {
            get
            {
                // OrderCount is kept as its 2-byte encoded form. The getter decodes it on every
                // read.
                return BitConverter.ToInt16(orderCount, 0);
            }
            set
            {
                orderCount = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the OrderCount.
        /// </summary>
        public Int16 OrderCountLength
        {
            // This must match the 2-byte size produced by BitConverter.GetBytes for an Int16.
            get { return 2; }
        }
        /// <summary>
        /// Gets the value of Exchange property.
        /// </summary>
        public string Exchange
        {
            get
            {
                // Trailing NUL padding from the fixed-width field is stripped, so a short value
                // reads back without the padding.
                return Encoding.ASCII.GetString(exchange).TrimEnd(new[] { '\0' });
            }
            set
            {
                // The value is written into a fixed ExchangeLength-byte field. The width must be
                // set beforehand, which the constructors do.
                exchange = APIConstants.GetPreciseArrayForString(value.ToString(), ExchangeLength);
            }
        }

        /// <summary>
        /// Gets the length of the Exchange.
        /// </summary>
        public Int16 ExchangeLength
        {
            get { return _exchangeLength; }
            protected set { _exchangeLength = value; }
        }

        /// <summary>
        /// Gets the value of OrderType1 property.
        /// </summary>
        public string OrderType1
        {
            get
            {
                return Encoding.ASCII.GetString(orderType1).TrimEnd(new[] { '\0' });
            }
            set
            {
                orderType1 = APIConstants.GetPreciseArrayForString(value.ToString(), OrderType1Length);
            }
        }

        /// <summary>
        /// Gets the length of the OrderType1.
        /// </summary>
        public Int16 OrderType1Length
        {
            get { return _orderType1Length; }
            protected set { _orderType1Length = value; }
        }


        /// <summary>
        /// Gets the value of the OrderItems property.
        /// </summary>
        public OrderItem[] OrderItems
        {
            get
            {
                // Each serialized OrderItem begins with its own total length, written first by
                // OrderItem.StructToByte. The first record's length is therefore used as the
                // stride for all of them. An empty or zero-led buffer yields no items.
                int len = BitConverter.ToInt32(bulkOrderItems, 0);
                if (len <= 0)
                    return new OrderItem[0];
                // Integer division drops any trailing partial record. For example, 700 bytes with
                // a stride of 250 gives 2 items, and the last 200 bytes are ignored.
                int nCount = this.BulkOrderItemsLength / len;
                OrderItem[] tList = new OrderItem[nCount];

                for (int i = 0; i < nCount; i++)
                {
                    byte[] tmpByteArr = new byte[len];
                    // Each slice is copied into its own array, so every OrderItem owns its bytes
                    // and is independent of bulkOrderItems.
                    Array.Copy(bulkOrderItems, (i * len), tmpByteArr, 0, tmpByteArr.Length);
                    tList[i] = new OrderItem(tmpByteArr);
                }

                return tList;
            }
            set
            {
                // Records are concatenated in array order with no separator or count. The header's
                // OrderCount is not updated here and must be set separately to match value.Length
                // for ByteToStruct to read them back.
                StringBuilder ostr = new StringBuilder();
                using (MemoryStream ms = new MemoryStream())
                {
                    for (int itr = 0; itr < value.Length; itr++)
                    {
                        OrderItem ValuesData = value[itr];
                        byte[] b = ValuesData.StructToByte();
                        ms.Write(b, 0, b.Length);
                    }
                    bulkOrderItems = ms.ToArray();

                }


            }
        }




        /// <summary>
        /// Gets the length of the OrderItems.
        /// </summary>
        public int BulkOrderItemsLength
        {
            get
            {
                // A null buffer counts as zero length, so serialization and the length sum both
                // work before any items are set.
                if (bulkOrderItems != null)
                    return bulkOrderItems.Length;
                else
                    return 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes the data from the attributes of the class to a byte array.
        /// </summary>
        /// <returns>Serialized byte array.</returns>
        public override byte[] StructToByte()
        {
            int offset = 0;

            try
            {
                // initialize the serialized byte array.
                offset = 0;
                // The total is the sum of every field in the order written below. Any field added,
                // removed or resized must change both this sum and the offset sequence. For
                // example, with 2 records of 250 bytes the body adds 2 + 10 + 10 + 500 to the
                // length prefix, reference, request id and reserved sizes.
                dataLength = DataLengthsLength // size of the data length.
                                + 2 //  size of the message header.
                                + RequestIdLength
                                + OrderCountLength
                                + ExchangeLength
                                + OrderType1Length
                                + BulkOrderItemsLength
                                + ReservedLength;
                ExchangeStruct = new byte[dataLength];



                // serialize the MessageHeader.DataLength attribute to the serialized byte array.
                Array.Copy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, DataLengthsLength);
                offset += DataLengthsLength;

                // serialize the Order Request related values in the MessageHeader..
                Array.Copy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offset, 2);
                offset += 2;

                // A null field leaves its slot as zero bytes, but the offset still advances, so
                // later fields keep fixed positions.
                if (requestId != null)
                {
                    // serialize the RequestIdLength attribute to the serialized byte array.
                    Array.Copy(requestId, 0, ExchangeStruct, offset, RequestIdLength);
                }
                offset += RequestIdLength;

                // serialize the OrderCount attribute to the serialized byte array.
                if (orderCount != null)
                {
                    Array.Copy(orderCount, 0, ExchangeStruct, offset, OrderCountLength);
                }
                offset += OrderCountLength;

                // serialize the Exchange attribute to the serialized byte array.
                if (exchange != null)
                {
                    Array.Copy(exchange, 0, ExchangeStruct, offset, ExchangeLength);
                }
                offset += ExchangeLength;

                // serialize the OrderType1 attribute to the serialized byte array.
                if (orderType1 != null)
                {
                    Array.Copy(orderType1, 0, ExchangeStruct, offset,OrderType1Length);
                }
                offset += OrderType1Length;

                // serialize the BulkOrderItems attribute to the serialized byte array.
                if (bulkOrderItems != null)
                {
                    // The item bytes are copied as one block, so their count is known only through
                    // OrderCount in the header.
                    Array.Copy(bulkOrderItems, 0, ExchangeStruct, offset, BulkOrderItemsLength);
                }
                offset += BulkOrderItemsLength;

                // serialize the Reserved attribute to the serialized byte array.
                if (reserved != null)
                {
                    Array.Copy(reserved, 0, ExchangeStruct, offset, ReservedLength);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, Strings.Get(9731) + ex.Message + " - " + ex.StackTrace);
                return null;
            }

            return ExchangeStruct;
        }


        /// <summary>
        /// Deserializes a byte array into the class attributes.
        /// </summary>
        /// <param name="ByteStructure">Byte array structure to be deserialized.</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                // de-serialize the bulk order request elements.
                int offset = 0;

                // MessageHeader.DataLength
                dataLength = BitConverter.ToInt32(ByteStructure, offset);
                offset += DataLengthsLength;

                // reference
                TransCode = BitConverter.ToInt16(ByteStructure, offset);
                offset += 2;

                // RequestId
                requestId = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, RequestIdLength);
                offset += RequestIdLength;

                // OrderCount
                orderCount = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderCountLength);
                offset += OrderCountLength;

                // Exchange
                exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExchangeLength);
                offset += ExchangeLength;

                // OrderType1
                orderType1 = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderType1Length);
                offset += OrderType1Length;

                // BulkOrderItems
                int itemSize = BitConverter.ToInt32(ByteStructure, offset);
                // OrderCount comes from the header just read, and itemSize is the leading length
                // of the first record, so every record is taken to be the same size. A negative
                // count, a non-positive size with records present, or records running past the
                // buffer end throws. The products are widened to long so a large count times size
                // cannot overflow. For example, 3 records of 250 bytes need 750 bytes left after
                // the offset.
                if (OrderCount < 0 || (OrderCount > 0 && (itemSize <= 0 || (long)OrderCount * itemSize > (long)ByteStructure.Length - offset)))
                    throw new ArgumentOutOfRangeException("ByteStructure");
                // The buffer is sized as count times record size, so a count of 0 gives an empty
                // array rather than null, and BulkOrderItemsLength then reports 0.
                bulkOrderItems = new byte[OrderCount * itemSize];
                for (int nloop = 0; nloop < OrderCount; nloop++)
                    Array.Copy(ByteStructure, (nloop * itemSize) + offset, bulkOrderItems, (nloop * itemSize), itemSize);
                // This advances past exactly the bytes copied, so the Reserved field is read
                // straight after the last record.
                offset += (BulkOrderItemsLength * 1);

                // Reserved
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, err.ToString());
                MessageBox.Show(Strings.Get(10031), err.ToString());
            }
        }

        /// <summary>
        /// Validates the serialized structure with the deserialized structure and returns a string value.
        /// </summary>
        /// <returns>Narrative string.</returns>
        public override string GetStructInfo()
        {
            StringBuilder sbInfo = new StringBuilder();
            // Only the header summary is produced here: length, reference, exchange, count and
            // request id. OrderType1 and the items are left out.
            sbInfo.Append(Strings.Get(95)).Append(dataLength).Append(Strings.Get(122)).Append(TransCode).Append(Strings.Get(149));
            if (exchange != null)
            {
                sbInfo.Append(Exchange);
            }
            sbInfo.Append(Strings.Get(174));
            if (orderCount != null)
            {
                sbInfo.Append(OrderCount);
            }
            sbInfo.Append(Strings.Get(193));
            if (requestId != null)
            {
                sbInfo.Append(RequestId);
            }

            return sbInfo.ToString();
        }

        /// <summary>
        /// Returns the values of the class attributes as a string.
        /// </summary>
        /// <returns>Narrative string.</returns>
        public override string ToString()
        {
            StringBuilder sbInfo = new StringBuilder();
            sbInfo.Append(Strings.Get(222));
            sbInfo.Append(dataLength);
            sbInfo.Append(")");
            sbInfo.Append(Strings.Get(254));
            sbInfo.Append(TransCode);
            sbInfo.Append(Strings.Get(193));
            if (requestId != null)
            {
                sbInfo.Append(RequestId);
            }
            sbInfo.Append(Strings.Get(279));
            if (orderCount != null)
            {
                sbInfo.Append(OrderCount);
            }
            sbInfo.Append(Strings.Get(149));
            if (exchange != null)
            {
                sbInfo.Append(Exchange);
            }
            sbInfo.Append(Strings.Get(310));
            if (orderType1 != null)
            {
                sbInfo.Append(OrderType1);
            }
            sbInfo.Append(Strings.Get(339));
            if (bulkOrderItems != null)
            {
                // The OrderItems getter is called on each pass, so every call re-parses all
                // records from the buffer.
                for (int itr = 0; itr < this.OrderItems.Length; itr++)
                {
                    sbInfo.Append(this.OrderItems[itr].ToString());
                    // Records are joined with newlines, with no newline after the last one.
                    if (itr != (this.OrderItems.Length - 1))
                        sbInfo.Append("\n");
                }

            }
            sbInfo.Append(Strings.Get(373));
            if (reserved != null)
            {
                sbInfo.Append(Reserved);
            }
            sbInfo.Append(")");

            return sbInfo.ToString();
        }
        #endregion
    }
    #endregion

    #region Order Request Items
    /// <summary>
    /// This class is used as part of the bulk order request structure.
    /// </summary>
    public class OrderItem: BaseStructure
    {
        #region Attributes

        /// <summary>
        /// Holds the value of OrderID.
        /// </summary>
        protected byte[] orderID;

        /// <summary>
        /// Holds the length of OrderID.
        /// </summary>
        private Int16 _orderIDLength;

        /// <summary>
        /// Holds the value of CustomerID.
        /// </summary>
        protected byte[] customerID;

        /// <summary>
        /// Holds the length of the CustomerID.
        /// </summary>
        private Int16 _customerIDLength;

        /// <summary>
        /// Holds the value of S2KID.
        /// </summary>
        protected byte[] s2KID;

        /// <summary>
        /// Holds the length of the S2KID.
        /// </summary>
        private Int16 _s2kidLength;

        /// <summary>
        /// Holds the value of ScripToken.
        /// </summary>
        protected byte[] scripToken;

        /// <summary>
        /// Holds the length of the ScripToken.
        /// </summary>
        private Int16 _scripTokenLength;

        /// <summary>
        /// Holds the value of BuySell.
        /// </summary>
        protected byte[] buySell;

        /// <summary>
        /// Holds the length of the BuySell.
        /// </summary>
        private Int16 _buySellLength;

        /// <summary>
        /// Holds the value of OrderQty.
        /// </summary>
        protected byte[] orderQty;


        /// <summary>
        /// Holds the value of OrderPrice.
        /// </summary>
        protected byte[] orderPrice;

        /// <summary>
        /// Holds the value of TriggerPrice.
        /// </summary>
        protected byte[] triggerPrice;


        /// <summary>
        /// Holds the value of DisclosedQty.
        /// </summary>
        protected byte[] disclosedQty;

        /// <summary>
        /// Holds the value of ExecutedQty.
        /// </summary>
        protected byte[] executedQty;

        /// <summary>
        /// Holds the value of RMSCode.
        /// </summary>
        protected byte[] rmsCode;

        /// <summary>
        /// Holds the length of the RMSCode.
        /// </summary>
        private Int16 _rmsCodeLength;

        /// <summary>
        /// Holds the value of ExecutedPrice.
        /// </summary>
        protected byte[] executedPrice;

        /// <summary>
        /// Holds the value of AfterHour.
        /// </summary>
        protected byte[] afterHour;

        /// <summary>
        /// Holds the length of the AfterHour.
        /// </summary>
        private Int16 _afterHourLength;

        /// <summary>
        /// Holds the value of GTDFlag.
        /// </summary>
        protected byte[] gTDFlag;

        /// <summary>
        /// Holds the length of the GTDFlag.
        /// </summary>
        private Int16 _gtdFlagLength;

        /// <summary>
        /// Holds the value of GTD.
        /// </summary>
        protected byte[] gTD;

        /// <summary>
        /// Holds the length of the GTD.
        /// </summary>
        private Int16 _gtdLength;

        /// <summary>
        /// Holds the value of SubProductID.
        /// </summary>
        protected byte[] subProductID;

        /// <summary>
        /// Holds the length of the SubProductID.
        /// </summary>
        private Int16 _subProductIDLength;
        #endregion

        #region Constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public OrderItem()
        {
            // These widths fix the record layout. A record is 223 bytes of fields plus the
            // DataLength prefix: 20+10+10+10+3 text, six 4-byte numbers, then 15+25+5+1+30 text
            // and 70 reserved.
            OrderIDLength = 20;
            CustomerIDLength = 10;
            S2KIDLength = 10;
            ScripTokenLength = 10;
            BuySellLength = 3;
            RMSCodeLength = 15;
            AfterHourLength = 25;
            GTDFlagLength = 5;
            GTDLength = 1;
            SubProductIDLength = 30;
            ReservedLength =70;

            // dataLength is precomputed here, so StructToByte can allocate the record without
            // summing. It is also the leading length that OrderRequest uses as the record stride.
            dataLength = DataLengthsLength + OrderIDLength + CustomerIDLength + S2KIDLength + ScripTokenLength + BuySellLength
                         + OrderQtyLength + OrderPriceLength + TriggerPriceLength + DisclosedQtyLength + ExecutedQtyLength + RMSCodeLength
                         + ExecutedPriceLength + AfterHourLength + GTDFlagLength + GTDLength + SubProductIDLength + ReservedLength;
        }

        /// <summary>
        /// An overloaded class constructor. Populates all of the class attributes from 
        /// byte array of data.
        /// </summary>
        /// <param name="data">Byte array of data.</param>
        public OrderItem(byte[] data):
            this()
        {
            // ByteToStruct reads using the widths set by this(), so the base constructor must run
            // first.
            ByteToStruct(data);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value of OrderID property.
        /// </summary>
        public string OrderID
        {
            get
            {
                return Encoding.ASCII.GetString(orderID).TrimEnd(new[] { '\0' });
            }
            set
            {
                orderID = APIConstants.GetPreciseArrayForString(value.ToString(), OrderIDLength);
            }
        }

        /// <summary>
        /// Gets the length of the OrderID.
        /// </summary>
        public Int16 OrderIDLength
        {
            get { return _orderIDLength; }
            protected set { _orderIDLength = value; }
        }


        /// <summary>
        /// Gets the value of CustomerID property.
        /// </summary>
        public string CustomerID
        {
            get
            {
                return Encoding.ASCII.GetString(customerID).TrimEnd(new[] { '\0' });
            }
            set
            {
                customerID = APIConstants.GetPreciseArrayForString(value.ToString(), CustomerIDLength);
            }
        }

        /// <summary>
        /// Gets the length of the CustomerID.
        /// </summary>
        public Int16 CustomerIDLength
        {
            get { return _customerIDLength; }
            protected set { _customerIDLength = value; }
        }


        /// <summary>
        /// Gets the value of S2KID property.
        /// </summary>
        public string S2KID
        {
            get
            {
                return Encoding.ASCII.GetString(s2KID).TrimEnd(new[] { '\0' });
            }
            set
            {
                s2KID = APIConstants.GetPreciseArrayForString(value.ToString(), S2KIDLength);
            }
        }

        /// <summary>
        /// Gets the length of the S2KID.
        /// </summary>
        public Int16 S2KIDLength
        {
            get { return _s2kidLength; }
            protected set { _s2kidLength = value; }
        }


        /// <summary>
        /// Gets the value of ScripToken property.
        /// </summary>
        public string ScripToken
        {
            get
            {
                return Encoding.ASCII.GetString(scripToken).TrimEnd(new[] { '\0' });
            }
            set
            {
                scripToken = APIConstants.GetPreciseArrayForString(value.ToString(), ScripTokenLength);
            }
        }

        /// <summary>
        /// Gets the length of the ScripToken.
        /// </summary>
        public Int16 ScripTokenLength
        {
            get { return _scripTokenLength;  }
            protected set { _scripTokenLength = value; }
        }


        /// <summary>
        /// Gets the value of BuySell property.
        /// </summary>
        public string BuySell
        {
            get
            {
                return Encoding.ASCII.GetString(buySell).TrimEnd(new[] { '\0' });
            }
            set
            {
                buySell = APIConstants.GetPreciseArrayForString(value.ToString(), BuySellLength);
            }
        }

        /// <summary>
        /// Gets the length of the BuySell.
        /// </summary>
        public Int16 BuySellLength
        {
            get { return _buySellLength; }
            protected set { _buySellLength = value; }
        }


        /// <summary>
        /// Gets the value of OrderQty property.
        /// </summary>
        public Int32 OrderQty
        {
            get
            {
                // Numeric fields are stored as 4-byte encodings, matching the 4 returned by the
                // Length properties below.
                return BitConverter.ToInt32(orderQty, 0);
            }
            set
            {
                orderQty = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the OrderQty.
        /// </summary>
        public Int16 OrderQtyLength
        {
            // This width must equal the size that BitConverter.GetBytes produces for an Int32, or
            // the record offsets shift.
            get { return 4; }
        }

        /// <summary>
        /// Gets the value of OrderPrice property.
        /// </summary>
        public Int32 OrderPrice
        {
            get
            {
                return BitConverter.ToInt32(orderPrice, 0);
            }
            set
            {
                orderPrice = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the OrderPrice.
        /// </summary>
        public Int16 OrderPriceLength
        {
            get { return 4; }
        }


        /// <summary>
        /// Gets the value of TriggerPrice property.
        /// </summary>
        public Int32 TriggerPrice
        {
            get
            {
                return BitConverter.ToInt32(triggerPrice, 0);
            }
            set
            {
                triggerPrice = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the TriggerPrice.
        /// </summary>
        public Int16 TriggerPriceLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Gets the value of DisclosedQty property.
        /// </summary>
        public Int32 DisclosedQty
        {
            get
            {
                return BitConverter.ToInt32(disclosedQty, 0);
            }
            set
            {
                disclosedQty = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the DisclosedQty.
        /// </summary>
        public Int16 DisclosedQtyLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Gets the value of ExecutedQty property.
        /// </summary>
        public Int32 ExecutedQty
        {
            get
            {
                return BitConverter.ToInt32(executedQty, 0);
            }
            set
            {
                executedQty = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the ExecutedQty.
        /// </summary>
        public Int16 ExecutedQtyLength
        {
            get { return 4; }
        }


        /// <summary>
        /// Gets the value of RMSCode property.
        /// </summary>
        public string RMSCode
        {
            get
            {
                return Encoding.ASCII.GetString(rmsCode).TrimEnd(new[] { '\0' });
            }
            set
            {
                rmsCode = APIConstants.GetPreciseArrayForString(value.ToString(), RMSCodeLength);
            }
        }

        /// <summary>
        /// Gets the length of the RMSCode.
        /// </summary>
        public Int16 RMSCodeLength
        {
            get { return _rmsCodeLength; }
            protected set { _rmsCodeLength = value; }
        }


        /// <summary>
        /// Gets the value of ExecutedPrice property.
        /// </summary>
        public Int32 ExecutedPrice
        {
            get
            {
                return BitConverter.ToInt32(executedPrice, 0);
            }
            set
            {
                executedPrice = BitConverter.GetBytes(value);
            }
        }

        /// <summary>
        /// Gets the length of the ExecutedPrice.
        /// </summary>
        public Int16 ExecutedPriceLength
        {
            get { return 4; }
        }


        /// <summary>
        /// Gets the value of AfterHour property.
        /// </summary>
        public string AfterHour
        {
            get
            {
                return Encoding.ASCII.GetString(afterHour).TrimEnd(new[] { '\0' });
            }
            set
            {
                afterHour = APIConstants.GetPreciseArrayForString(value.ToString(), AfterHourLength);
            }
        }

        /// <summary>
        /// Gets the length of the AfterHour.
        /// </summary>
        public Int16 AfterHourLength
        {
            get { return _afterHourLength; }
            protected set { _afterHourLength = value; }
        }


        /// <summary>
        /// Gets the value of GTDFlag property.
        /// </summary>
        public string GTDFlag
        {
            get
            {
                return Encoding.ASCII.GetString(gTDFlag).TrimEnd(new[] { '\0' });
            }
            set
            {
                gTDFlag = APIConstants.GetPreciseArrayForString(value.ToString(), GTDFlagLength);
            }
        }

        /// <summary>
        /// Gets the length of the GTDFlag.
        /// </summary>
        public Int16 GTDFlagLength
        {
            get { return _gtdFlagLength; }
            protected set { _gtdFlagLength = value; }
        }


        /// <summary>
        /// Gets the value of GTD property.
        /// </summary>
        public string GTD
        {
            get
            {
                return Encoding.ASCII.GetString(gTD).TrimEnd(new[] { '\0' });
            }
            set
            {
                gTD = APIConstants.GetPreciseArrayForString(value.ToString(), GTDLength);
            }
        }

        /// <summary>
        /// Gets the length of the GTD.
        /// </summary>
        public Int16 GTDLength
        {
            get { return _gtdLength; }
            protected set { _gtdLength = value; }
        }


        /// <summary>
        /// Gets the value of SubProductID property.
        /// </summary>
        public string SubProductID
        {
            get
            {
                return Encoding.ASCII.GetString(subProductID).TrimEnd(new[] { '\0' });
            }
            set
            {
                subProductID = APIConstants.GetPreciseArrayForString(value.ToString(), SubProductIDLength);
            }
        }

        /// <summary>
        /// Gets the length of the SubProductID.
        /// </summary>
        public Int16 SubProductIDLength
        {
            get { return _subProductIDLength; }
            protected set { _subProductIDLength = value; }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Serializes the data from the attributes of the class to a byte array.
        /// </summary>
        /// <returns>Serialized byte array.</returns>
        public override byte[] StructToByte()
        {
            int offset = 0;

            // initialize the serialized byte array.
            ExchangeStruct = new byte[dataLength];

            // serialize the MessageHeader.DataLength attribute to the serialized byte array.
            Array.Copy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, DataLengthsLength);
            offset += DataLengthsLength;

            // serialize the OrderID attribute to the serialized byte array.
            if (orderID != null)
            {
                // Each field copies its own array length into its slot. A value wider than its
                // slot would overrun into the next field, so the setters size them to the declared
                // width.
                Array.Copy(orderID, 0, ExchangeStruct, offset, orderID.Length);
            }
            // The offset always advances by the declared width, whether or not the field was
            // present.
            offset += OrderIDLength;

            // serialize the CustomerID attribute to the serialized byte array.
            Array.Copy(customerID, 0, ExchangeStruct, offset, customerID.Length);
            offset += CustomerIDLength;

            // serialize the S2KID attribute to the serialized byte array.
            if (s2KID != null)
            {
                Array.Copy(s2KID, 0, ExchangeStruct, offset, s2KID.Length);
            }
            offset += S2KIDLength;

            // serialize the ScripToken attribute to the serialized byte array.
            Array.Copy(scripToken, 0, ExchangeStruct, offset, scripToken.Length);
            offset += ScripTokenLength;

            // serialize the BuySell attribute to the serialized byte array.
            Array.Copy(buySell, 0, ExchangeStruct, offset, buySell.Length);
            offset += BuySellLength;

            // serialize the OrderQty attribute to the serialized byte array.
            Array.Copy(orderQty, 0, ExchangeStruct, offset, orderQty.Length);
            offset += OrderQtyLength;

            // serialize the OrderPrice attribute to the serialized byte array.
            Array.Copy(orderPrice, 0, ExchangeStruct, offset, orderPrice.Length);
            offset += OrderPriceLength;

            // serialize the TriggerPrice attribute to the serialized byte array.
            if (triggerPrice != null)
            {
                Array.Copy(triggerPrice, 0, ExchangeStruct, offset, triggerPrice.Length);
            }
            offset += TriggerPriceLength;

            // serialize the DisclosedQty attribute to the serialized byte array.
            if (disclosedQty != null)
            {
                Array.Copy(disclosedQty, 0, ExchangeStruct, offset, disclosedQty.Length);
            }
            offset += DisclosedQtyLength;

            // serialize the ExecutedQty attribute to the serialized byte array.
            if (executedQty != null)
            {
                Array.Copy(executedQty, 0, ExchangeStruct, offset, executedQty.Length);
            }
            offset += ExecutedQtyLength;

            // serialize the RMSCode attribute to the serialized byte array.
            if (rmsCode != null)
            {
                Array.Copy(rmsCode, 0, ExchangeStruct, offset, rmsCode.Length);
            }
            offset += RMSCodeLength;

            // serialize the ExecutedPrice attribute to the serialized byte array.
            if (executedPrice != null)
            {
                Array.Copy(executedPrice, 0, ExchangeStruct, offset, executedPrice.Length);
            }
            offset += ExecutedPriceLength;

            // serialize the AfterHour attribute to the serialized byte array.
            if (afterHour != null)
            {
                Array.Copy(afterHour, 0, ExchangeStruct, offset, afterHour.Length);
            }
            offset += AfterHourLength;

            // serialize the GTDFlag attribute to the serialized byte array.
            if (gTDFlag != null)
            {
                Array.Copy(gTDFlag, 0, ExchangeStruct, offset, gTDFlag.Length);
            }
            offset += GTDFlagLength;

            // serialize the GTD attribute to the serialized byte array.
            if (gTD != null)
            {
                Array.Copy(gTD, 0, ExchangeStruct, offset, gTD.Length);
            }
            offset += GTDLength;

            // serialize the SubProductID attribute to the serialized byte array.
            if (subProductID != null)
            {
                Array.Copy(subProductID, 0, ExchangeStruct, offset, subProductID.Length);
            }
            offset += SubProductIDLength;

            // serialize the Reserved attribute to the serialized byte array.
            if (reserved != null)
            {
                Array.Copy(reserved, 0, ExchangeStruct, offset, reserved.Length);
            }

            return ExchangeStruct;
        }


        /// <summary>
        /// Deserializes a byte array into the class attributes.
        /// </summary>
        /// <param name="ByteStructure">Byte array structure to be deserialized.</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                // de-serialize the order item elements.
                int offset = 0;

                // MessageHeader.DataLength
                dataLength = BitConverter.ToInt32(ByteStructure, offset);
                offset += DataLengthsLength;

                // OrderID
                orderID = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderIDLength);
                offset += OrderIDLength;

                // CustomerID
                customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, CustomerIDLength);
                offset += CustomerIDLength;

                // S2KID
                s2KID = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, S2KIDLength);
                offset += S2KIDLength;

                // ScripToken
                scripToken = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ScripTokenLength);
                offset += ScripTokenLength;

                // BuySell
                buySell = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BuySellLength);
                offset += BuySellLength;

                // OrderQty
                orderQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderQtyLength);
                offset += OrderQtyLength;

                // OrderPrice
                orderPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderPriceLength);
                offset += OrderPriceLength;

                // TriggerPrice
                triggerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, TriggerPriceLength);
                offset += TriggerPriceLength;

                // DisclosedQty
                disclosedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, DisclosedQtyLength);
                offset += DisclosedQtyLength;

                // ExecutedQty
                executedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExecutedQtyLength);
                offset += ExecutedQtyLength;

                // RMSCode
                rmsCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, RMSCodeLength);
                offset += RMSCodeLength;

                // ExecutedPrice
                executedPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExecutedPriceLength);
                offset += ExecutedPriceLength;
                
                // AfterHour
                afterHour = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AfterHourLength);
                offset += AfterHourLength;

                // GTDFlag
                gTDFlag = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, GTDFlagLength);
                offset += GTDFlagLength;

                // GTD
                gTD = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, GTDLength);
                offset += GTDLength;

                // SubProductID
                subProductID = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, SubProductIDLength);
                offset += SubProductIDLength;

                // Reserved
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);
                offset += ReservedLength;

            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, Strings.Get(9812) + err.Message + " - " + err.StackTrace);
            }
        }

        /// <summary>
        /// Returns the values of the class attributes as a string.
        /// </summary>
        /// <returns>Narrative string.</returns>
        public override string ToString()
        {
            StringBuilder sbInfo = new StringBuilder();
            sbInfo.Append(Strings.Get(95) + dataLength.ToString() + Strings.Get(485));

            if (orderID != null)
            {
                sbInfo.Append(OrderID);
            }
            sbInfo.Append(Strings.Get(508));
            if (customerID != null)
            {
                sbInfo.Append(CustomerID);
            }
            sbInfo.Append(Strings.Get(539));
            if (s2KID != null)
            {
                sbInfo.Append(S2KID);
            }
            sbInfo.Append(Strings.Get(558));
            if (scripToken != null)
            {
                sbInfo.Append(ScripToken);
            }
            sbInfo.Append(Strings.Get(589));
            // Two message fragments are appended back to back here with no value between them.
            sbInfo.Append(Strings.Get(622));
            if (buySell != null)
            {
                sbInfo.Append(BuySell);
            }
            sbInfo.Append(Strings.Get(645));
            if (orderQty != null)
            {
                sbInfo.Append(OrderQty);
            }
            sbInfo.Append(Strings.Get(670));
            if (orderPrice != null)
            {
                sbInfo.Append(OrderPrice);
            }
            sbInfo.Append(Strings.Get(699));
            if (triggerPrice != null)
            {
                sbInfo.Append(TriggerPrice);
            }
            sbInfo.Append(Strings.Get(823));
            if (disclosedQty != null)
            {
                sbInfo.Append(DisclosedQty);
            }
            sbInfo.Append(Strings.Get(856));
            if (executedQty != null)
            {
                sbInfo.Append(ExecutedQty);
            }
            sbInfo.Append(Strings.Get(887));
            if (rmsCode != null)
            {
                sbInfo.Append(RMSCode);
            }
            sbInfo.Append(Strings.Get(910));
            if (executedPrice != null)
            {
                sbInfo.Append(ExecutedPrice);
            }
            sbInfo.Append(Strings.Get(945));
            if (afterHour != null)
            {
                sbInfo.Append(AfterHour);
            }
            sbInfo.Append(Strings.Get(972));
            if (gTDFlag != null)
            {
                sbInfo.Append(GTDFlag);
            }
            sbInfo.Append(Strings.Get(995));
            if (gTD != null)
            {
                sbInfo.Append(GTD);
            }
            sbInfo.Append(Strings.Get(1010));
            if (subProductID != null)
            {
                sbInfo.Append(SubProductID);
            }
            sbInfo.Append(Strings.Get(373));
            if (reserved != null)
            {
                sbInfo.Append(Reserved);
            }


            return sbInfo.ToString();
        }

        /// <summary>
        /// Validates the serialized structure with the deserialized structure and returns a string value.
        /// </summary>
        /// <returns>Narrative string.</returns>
        public override string GetStructInfo()
        {
            StringBuilder sbInfo = new StringBuilder();
            // TransCode is included here even though an OrderItem does not serialize
            // a reference field.
            sbInfo.Append(Strings.Get(95)).Append(dataLength).Append(Strings.Get(122)).Append(TransCode).Append(Strings.Get(149));
            sbInfo.Append(Strings.Get(558));
            if (scripToken != null)
            {
                sbInfo.Append(ScripToken);
            }
            sbInfo.Append(Strings.Get(622));
            if (buySell != null)
            {
                sbInfo.Append(BuySell);
            }
            sbInfo.Append(Strings.Get(645));
            if (orderQty != null)
            {
                sbInfo.Append(OrderQty);
            }
            sbInfo.Append(Strings.Get(670));
            if (orderPrice != null)
            {
                sbInfo.Append(OrderPrice);
            }
            sbInfo.Append(Strings.Get(699));
            if (triggerPrice != null)
            {
                sbInfo.Append(TriggerPrice);
            }
            sbInfo.Append(Strings.Get(1043));
            // The field labelled by message 1043 is filled from OrderPrice.
            if (orderPrice != null)
            {
                sbInfo.Append(OrderPrice);
            }
            return sbInfo.ToString();
        }
        #endregion
    }
    #endregion
}
