/*
 * Converts one derivative order report message between a flat byte buffer and typed properties.
 * Each text field pairs a short width with a byte buffer, and LengthSetting fills every width with
 * its default before anything else runs. Each numeric field is a four-byte int buffer.
 * StructToByte recomputes the total size from the current widths, writes it as a length header,
 * then copies every field in a fixed order, followed by the reserved block. ByteToStruct walks the
 * same order with the same widths to slice an incoming buffer back into the fields, so both sides
 * must agree on every width, since only the total size travels in the message.
 */
using Pelralix.TradeTiger.Global.Common;
using System;
using System.Text;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Reads and writes dataLength, ExchangeStruct, reserved, DataLengthsLength and ReservedLength
    /// without declaring them, so they come from BaseStructure, and the header and reserved block
    /// take whatever widths it defines.
    /// </summary>
    public class DerivativeOrdrRptResponse : BaseStructure
    {

        /// <summary>
        /// Default widths in bytes. At these values the text fields total 481 bytes. Adding the
        /// seven four-byte numeric fields (28) gives 509 bytes, before DataLengthsLength and
        /// ReservedLength are added.
        /// </summary>
        private const short DefaultExchangeCodeLength = 2;
        private const short DefaultOrderStatusLength = 20;
        private const short DefaultOrderIDLength = 20;
        private const short DefaultExchangeOrderIDLength = 25;
        private const short DefaultCustomerIDLength = 10;
        private const short DefaultS2KIDLength = 25;
        private const short DefaultScripTokenLength = 10;
        private const short DefaultOrderTypeLength = 10;
        private const short DefaultBuySellLength = 2;
        private const short DefaultDateTimeLength = 25;
        private const short DefaultRequestStatusLength = 15;
        private const short DefaultChannelCodeLength = 10;
        private const short DefaultChannelUserLength = 20;
        private const short DefaultLastModTimeLength = 25;
        private const short DefaultPOILength = 25;
        private const short DefaultMIFLength = 50;
        private const short DefaultRMSCodeLength = 15;
        private const short DefaultAfterHourLength = 1;
        private const short DefaultGoodTillLength = 5;
        private const short DefaultGoodTillDateLength = 25;
        private const short DefaultUpdateDateLength = 25;
        private const short DefaultUpdateUserLength = 25;
        private const short DefaultCALevelLength = 15;
        private const short DefaultAONLength = 25;
        private const short DefaultOPOCLength = 25;
        private const short DefaultFnoOrderTypeLength = 25;
        /// <summary>
        /// BuySellFlag is a one-byte field at the end of the text block and is separate from the
        /// two-byte BuySell field near the start; every message carries both.
        /// </summary>
        private const short DefaultBuySellFlagLength = 1;


        /// <summary>
        /// The short width is set by LengthSetting. The byte buffer stays null until its property
        /// is set or ByteToStruct parses a message, and StructToByte needs every buffer set because
        /// Buffer.BlockCopy throws ArgumentNullException on a null source even when the width is
        /// zero.
        /// </summary>
        private short mExchangeCodeLength;
        private byte[] mExchangecode;
        private short mOrderStausLength;
        private byte[] mOrderstaus;
        private short mOrderIDLength;
        private byte[] mOrderid;
        private short mExchangeOrderIDLength;
        private byte[] mExchorderid;
        private short mCustomerIDLength;
        private byte[] mCustomerid;
        private short mS2KIDLength;
        private byte[] mS2kid;
        private short mScripTokenLength;
        private byte[] mScriptoken;
        private short mOrderTypeLength;
        private byte[] mOrdertype;
        private short mBuySellLength; private byte[] mBuysell;

        /// <summary>
        /// The seven numeric fields keep no width field of their own. Their widths come from
        /// read-only properties that return 4, and each buffer holds the bytes of one int.
        /// </summary>
        private byte[] mOrderqty;

        private byte[] mExecQty;


        private byte[] mOrderprice;


        private byte[] mAvgPrice;


        private short mDateTimeLength; private byte[] mDatetime;
        private short mRequestStatusLength;
        private byte[] mRequeststaus;
        private short mChannelCodeLength;
        private byte[] mChannelCode;
        private short mChannelUserLength;
        private byte[] mChannelUser;
        private short mLastModTimeLength;
        private byte[] mLastModTime;

        private byte[] mOpenQty;
        private short mPOILength;
        private byte[] mPOI;

        private byte[] mDisclosedQty;
        private short mMIFLength;
        private byte[] mMIFInfo;
        /// <summary>
        /// Declaration order here matches the wire order, but only StructToByte and ByteToStruct
        /// fix the layout, so reordering these declarations changes nothing on the wire.
        /// </summary>
        private byte[] mTriggerPrice;
        private short mRMSCodeLength;
        private byte[] mRmscode;
        private short mAfterHourLength;
        private byte[] mAfterHour;
        private short mGoodTillLength;
        private byte[] mGoodTill;
        private short mGoodTillDateLength;
        private byte[] mGoodTillDate;
        private short mUpdateDateLength;
        private byte[] mUpdateDate;
        private short mUpdateUserLength;
        private byte[] mUpdateUser;
        private short mCALevelLength;
        private byte[] mCALevel;
        private short mAONLength;
        private byte[] mAON;
        private short mOPOCLength;
        private byte[] mOPOC;
        private short mFnoOrderTypeLength;
        private byte[] mFnoOrderType;
        private short mBuySellFlagLength;
        private byte[] mBuySellFlag;

        /// <summary>
        /// Runs before any field value is set or parsed. Both GetPreciseArrayForString in the setters and
        /// the offsets in ByteToStruct use these lengths, so they must be in place first.
        /// </summary>
        private void LengthSetting()
        {
            // Each assignment goes through a public setter that only stores the value, so this has
            // the same effect as writing the width fields directly. A width changed later through
            // a setter is kept, because LengthSetting runs only from the constructors.
            ExchangeCodeLength = DefaultExchangeCodeLength;
            OrderStatusLength = DefaultOrderStatusLength;
            OrderIDLength = DefaultOrderIDLength;
            ExchangeOrderIDLength = DefaultExchangeOrderIDLength;
            CustomerIDLength = DefaultCustomerIDLength;
            S2KIDLength = DefaultS2KIDLength;
            ScripTokenLength = DefaultScripTokenLength;
            OrderTypeLength = DefaultOrderTypeLength;
            BuySellLength = DefaultBuySellLength;
            DateTimeLength = DefaultDateTimeLength;
            RequestStatusLength = DefaultRequestStatusLength;
            ChannelCodeLength = DefaultChannelCodeLength;
            ChannelUserLength = DefaultChannelUserLength;
            LastModTimeLength = DefaultLastModTimeLength;
            POILength = DefaultPOILength;
            MIFLength = DefaultMIFLength;
            RMSCodeLength = DefaultRMSCodeLength;
            AfterHourLength = DefaultAfterHourLength;
            GoodTillLength = DefaultGoodTillLength;
            GoodTillDateLength = DefaultGoodTillDateLength;
            UpdateDateLength = DefaultUpdateDateLength;
            UpdateUserLength = DefaultUpdateUserLength;
            CALevelLength = DefaultCALevelLength;
            AONLength = DefaultAONLength;
            OPOCLength = DefaultOPOCLength;
            FnoOrderTypeLength = DefaultFnoOrderTypeLength;
            BuySellFlagLength = DefaultBuySellFlagLength;

        }
        /// <summary>
        ///  DerivativeOrdrRptResponse Default Constructor
        /// </summary>
        public DerivativeOrdrRptResponse()
        {
            // Widths must be set before the sum below. Short fields start at 0, so without this
            // call every text field would add nothing to the size.
            LengthSetting();
            // Stores the expected total so dataLength has a value before any serialization. If a
            // caller changes a width afterwards, this stored value is stale until the next
            // StructToByte call recomputes it.
            dataLength = (int)(
                            DataLengthsLength
                          + mExchangeCodeLength
                          + mOrderStausLength
                          + mOrderIDLength
                          + mExchangeOrderIDLength
                          + mCustomerIDLength
                          + mS2KIDLength
                          + mScripTokenLength
                          + mOrderTypeLength
                          + mBuySellLength
                          + (int)OrderQtyLength
                          + (int)OrderExecutedQtyLength
                          + (int)OrderPriceLength
                          + (int)AveragePriceLength
                          + mDateTimeLength
                          + mRequestStatusLength
                          + mChannelCodeLength
                          + mChannelUserLength
                          + mLastModTimeLength
                          + (int)OpenQtyLength
                          + mPOILength
                          + (int)DisclosedQtyLength
                          + mMIFLength
                          + (int)OrderTriggerPriceLength
                          + mRMSCodeLength
                          + mAfterHourLength
                          + mGoodTillLength
                          + mGoodTillDateLength
                          + mUpdateDateLength
                          + mUpdateUserLength
                          + mCALevelLength
                          + mAONLength
                          + mOPOCLength
                          + mFnoOrderTypeLength
                          + mBuySellFlagLength
                          + ReservedLength);
        }
        /// <summary>
        /// DerivativeOrdrRptResponse Constructor
        /// </summary>
        /// <param name="data">Byte array to be used to parse the structure</param>
        public DerivativeOrdrRptResponse(byte[] data)
        {
            // Parsing here always uses the default widths, because LengthSetting runs just before.
            // To parse a message laid out with other widths, use the parameterless constructor,
            // set the widths, then call ByteToStruct.
            LengthSetting();
            // After this call dataLength holds the value taken from the message header rather than
            // a sum of widths.
            ByteToStruct(data);
        }

        #region PropertiesExchangeCode


        /// <summary>
        /// Only stores the width. An Exchange buffer that was already set keeps its old size, so
        /// set the width before the value; StructToByte and ByteToStruct pick up the new width on
        /// their next call.
        /// </summary>
        public short ExchangeCodeLength
        {
            get { return mExchangeCodeLength; }
            set
            {
                mExchangeCodeLength = value;
            }
        }
        public string Exchange
        {
            // Decodes the whole buffer as ASCII and strips NUL characters from both ends only. For
            // example, a two-byte buffer holding 'A' then a zero byte returns "A", while spaces
            // are kept and bytes above 127 decode as '?'. Throws ArgumentNullException while the
            // buffer is still null.
            get { return Encoding.ASCII.GetString(mExchangecode).Trim('\0'); }
            set
            {
                // The buffer is sized from the width at the moment of this call, not from any
                // later width.
                mExchangecode = APIConstants.GetPreciseArrayForString(value, ExchangeCodeLength);
            }
        }



        public short OrderStatusLength
        {
            get { return mOrderStausLength; }
            set
            {
                mOrderStausLength = value;
            }
        }
        public string OrderStatus
        {
            // Decodes the same way as Exchange. A 20-byte buffer holding "ABC" followed by 17 zero
            // bytes reads back as "ABC".
            get { return Encoding.ASCII.GetString(mOrderstaus).Trim('\0'); }
            set
            {
                mOrderstaus = APIConstants.GetPreciseArrayForString(value, OrderStatusLength);
            }
        }




        public short OrderIDLength
        {
            get { return mOrderIDLength; }
            set
            {
                mOrderIDLength = value;
            }
        }
        /// <summary>
        /// OrderID and ExchangeOrderID are separate fields with separate widths, 20 and 25 by
        /// default, and no code here ties one to the other.
        /// </summary>
        public string OrderID
        {
            get { return Encoding.ASCII.GetString(mOrderid).Trim('\0'); }
            set
            {
                mOrderid = APIConstants.GetPreciseArrayForString(value, OrderIDLength);
            }
        }


        /// <summary>
        /// Changing this width moves the start of CustomerID and of every field after it, on both
        /// the write and the read side.
        /// </summary>
        public short ExchangeOrderIDLength
        {
            get { return mExchangeOrderIDLength; }
            set
            {
                mExchangeOrderIDLength = value;
            }
        }
        public string ExchangeOrderID
        {
            get { return Encoding.ASCII.GetString(mExchorderid).Trim('\0'); }
            set
            {
                mExchorderid = APIConstants.GetPreciseArrayForString(value, ExchangeOrderIDLength);
            }
        }




        public short CustomerIDLength
        {
            get { return mCustomerIDLength; }
            set
            {
                mCustomerIDLength = value;
            }
        }
        /// <summary>
        /// Follows OrderID and ExchangeOrderID. With default widths it starts at DataLengthsLength
        /// + 67, from 2 + 20 + 20 + 25.
        /// </summary>
        public string CustomerID
        {
            get { return Encoding.ASCII.GetString(mCustomerid).Trim('\0'); }
            set
            {
                mCustomerid = APIConstants.GetPreciseArrayForString(value, CustomerIDLength);
            }
        }




        public short S2KIDLength
        {
            get { return mS2KIDLength; }
            set
            {
                mS2KIDLength = value;
            }
        }
        /// <summary>
        /// With default widths this field starts at DataLengthsLength + 77, which is CustomerID's
        /// start plus its 10 bytes.
        /// </summary>
        public string S2KID
        {
            get { return Encoding.ASCII.GetString(mS2kid).Trim('\0'); }
            set
            {
                mS2kid = APIConstants.GetPreciseArrayForString(value, S2KIDLength);
            }
        }




        public short ScripTokenLength
        {
            get { return mScripTokenLength; }
            set
            {
                mScripTokenLength = value;
            }
        }
        /// <summary>
        /// Carried as text, not as a number. With default widths it starts at DataLengthsLength +
        /// 102.
        /// </summary>
        public string ScripToken
        {
            get { return Encoding.ASCII.GetString(mScriptoken).Trim('\0'); }
            set
            {
                mScriptoken = APIConstants.GetPreciseArrayForString(value, ScripTokenLength);
            }
        }




        public short OrderTypeLength
        {
            get { return mOrderTypeLength; }
            set
            {
                mOrderTypeLength = value;
            }
        }
        /// <summary>
        /// This is the general order type text. FnoOrderType near the end of the message is a
        /// separate field with its own width. With default widths this field starts at
        /// DataLengthsLength + 112.
        /// </summary>
        public string OrderType
        {
            get { return Encoding.ASCII.GetString(mOrdertype).Trim('\0'); }
            set
            {
                mOrdertype = APIConstants.GetPreciseArrayForString(value, OrderTypeLength);
            }
        }




        public short BuySellLength
        {
            get { return mBuySellLength; }
            set
            {
                mBuySellLength = value;
            }
        }
        /// <summary>
        /// Two bytes by default, starting at DataLengthsLength + 122. It is the last text field
        /// before the first numeric slot.
        /// </summary>
        public string BuySell
        {
            get { return Encoding.ASCII.GetString(mBuysell).Trim('\0'); }
            set
            {
                mBuysell = APIConstants.GetPreciseArrayForString(value, BuySellLength);
            }
        }


        /// <summary>
        /// Read-only and fixed at 4, the size of an int. ByteToStruct uses the literal 4 instead of
        /// this property, so the two must stay equal.
        /// </summary>
        public short OrderQtyLength
        {
            get { return 4; }
        }
        public int OrderQty
        {
            // Reads the four bytes in the machine's byte order, so bytes written on a machine with
            // the other endianness decode to a different value. Throws while the buffer is null.
            // With default widths the slot starts at DataLengthsLength + 124.
            get { return BitConverter.ToInt32(mOrderqty, 0); }
            // Replaces the buffer with a new four-byte array. On a little-endian machine, 100
            // becomes the bytes 64 00 00 00.
            set { mOrderqty = BitConverter.GetBytes(value); }
        }




        public short OrderExecutedQtyLength
        {
            get { return 4; }
        }
        /// <summary>
        /// Its width comes from OrderExecutedQtyLength, despite the different name. The slot
        /// directly follows OrderQty, at DataLengthsLength + 128 with default widths.
        /// </summary>
        public int ExecQty
        {
            get { return BitConverter.ToInt32(mExecQty, 0); }
            set { mExecQty = BitConverter.GetBytes(value); }
        }



        public short OrderPriceLength
        {
            get { return 4; }
        }
        /// <summary>
        /// Held as a whole int. This class applies no scaling or rounding, so the number read is
        /// exactly the number written.
        /// </summary>
        public int OrderPrice
        {
            get { return BitConverter.ToInt32(mOrderprice, 0); }
            set { mOrderprice = BitConverter.GetBytes(value); }
        }

        public short AveragePriceLength
        {
            get { return 4; }
        }

        /// <summary>
        /// The last of the four consecutive numeric slots, at DataLengthsLength + 136 with default
        /// widths. Text fields resume at + 140.
        /// </summary>
        public int AveragePrice
        {
            get { return BitConverter.ToInt32(mAvgPrice, 0); }
            set { mAvgPrice = BitConverter.GetBytes(value); }
        }



        public short DateTimeLength
        {
            get { return mDateTimeLength; }
            set
            {
                mDateTimeLength = value;
            }
        }
        /// <summary>
        /// Inside this class, the simple name DateTime in an expression binds to this string
        /// property, not to System.DateTime, so the system type needs its full name here.
        /// </summary>
        public string DateTime
        {
            // Returns the raw text as received. Nothing in this class parses it into a date value.
            get { return Encoding.ASCII.GetString(mDatetime).Trim('\0'); }
            set
            {
                mDatetime = APIConstants.GetPreciseArrayForString(value, DateTimeLength);
            }
        }




        public short RequestStatusLength
        {
            get { return mRequestStatusLength; }
            set
            {
                mRequestStatusLength = value;
            }
        }
        /// <summary>
        /// Separate from OrderStatus and narrower, 15 bytes by default against 20. It starts at
        /// DataLengthsLength + 165 with default widths.
        /// </summary>
        public string RequestStatus
        {
            get { return Encoding.ASCII.GetString(mRequeststaus).Trim('\0'); }
            set
            {
                mRequeststaus = APIConstants.GetPreciseArrayForString(value, RequestStatusLength);
            }
        }




        public short ChannelCodeLength
        {
            get { return mChannelCodeLength; }
            set
            {
                mChannelCodeLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 180, after DateTime's 25 bytes and
        /// RequestStatus's 15.
        /// </summary>
        public string ChannelCode
        {
            get { return Encoding.ASCII.GetString(mChannelCode).Trim('\0'); }
            set
            {
                mChannelCode = APIConstants.GetPreciseArrayForString(value, ChannelCodeLength);
            }
        }




        public short ChannelUserLength
        {
            get { return mChannelUserLength; }
            set
            {
                mChannelUserLength = value;
            }
        }

        /// <summary>
        /// With default widths it starts at DataLengthsLength + 190. Twenty bytes are reserved for
        /// it.
        /// </summary>
        public string ChannelUser
        {
            get { return Encoding.ASCII.GetString(mChannelUser).Trim('\0'); }
            set
            {
                mChannelUser = APIConstants.GetPreciseArrayForString(value, ChannelUserLength);
            }
        }

        public short LastModTimeLength
        {
            get { return mLastModTimeLength; }
            set
            {
                mLastModTimeLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 210. It is the last text field
        /// before the OpenQty slot.
        /// </summary>
        public string LastModTime
        {
            get { return Encoding.ASCII.GetString(mLastModTime).Trim('\0'); }
            set
            {
                mLastModTime = APIConstants.GetPreciseArrayForString(value, LastModTimeLength);
            }
        }



        public short OpenQtyLength
        {
            get { return 4; }
        }
        /// <summary>
        /// A numeric slot placed between two text blocks, at DataLengthsLength + 235 with default
        /// widths. A change to any earlier width moves it.
        /// </summary>
        public int OpenQty
        {
            get { return BitConverter.ToInt32(mOpenQty, 0); }
            set { mOpenQty = BitConverter.GetBytes(value); }
        }



        public short POILength
        {
            get { return mPOILength; }
            set
            {
                mPOILength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 239. It is 25 bytes wide.
        /// </summary>
        public string POI
        {
            get { return Encoding.ASCII.GetString(mPOI).Trim('\0'); }
            set
            {
                mPOI = APIConstants.GetPreciseArrayForString(value, POILength);
            }
        }


        public short DisclosedQtyLength
        {
            get { return 4; }
        }
        /// <summary>
        /// Stored and decoded like the other numeric slots. With default widths it sits at
        /// DataLengthsLength + 264.
        /// </summary>
        public int DisclosedQty
        {
            get { return BitConverter.ToInt32(mDisclosedQty, 0); }
            set { mDisclosedQty = BitConverter.GetBytes(value); }
        }



        public short MIFLength
        {
            get { return mMIFLength; }
            set
            {
                mMIFLength = value;
            }
        }
        /// <summary>
        /// At 50 bytes this is the widest field. With default widths it starts at DataLengthsLength
        /// + 268.
        /// </summary>
        public string MIF
        {
            get { return Encoding.ASCII.GetString(mMIFInfo).Trim('\0'); }
            set
            {
                mMIFInfo = APIConstants.GetPreciseArrayForString(value, MIFLength);
            }
        }


        public short OrderTriggerPriceLength
        {
            get { return 4; }
        }
        /// <summary>
        /// Its width comes from OrderTriggerPriceLength, despite the different name. The slot sits
        /// at DataLengthsLength + 318 with default widths.
        /// </summary>
        public int TriggerPrice
        {
            get { return BitConverter.ToInt32(mTriggerPrice, 0); }
            set { mTriggerPrice = BitConverter.GetBytes(value); }
        }



        public short RMSCodeLength
        {
            get { return mRMSCodeLength; }
            set
            {
                mRMSCodeLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 322. It is 15 bytes wide.
        /// </summary>
        public string RMSCODE
        {
            get { return Encoding.ASCII.GetString(mRmscode).Trim('\0'); }
            set
            {
                mRmscode = APIConstants.GetPreciseArrayForString(value, RMSCodeLength);
            }
        }



        /// <summary>
        /// A width of zero removes the field from the layout, but StructToByte still needs a
        /// non-null buffer for it.
        /// </summary>
        public short AfterHourLength
        {
            get { return mAfterHourLength; }
            set
            {
                mAfterHourLength = value;
            }
        }
        /// <summary>
        /// A single byte wide by default. A longer string is cut down or padded to this width by
        /// APIConstants.GetPreciseArrayForString.
        /// </summary>
        public string AfterHour
        {
            get { return Encoding.ASCII.GetString(mAfterHour).Trim('\0'); }
            set
            {
                mAfterHour = APIConstants.GetPreciseArrayForString(value, AfterHourLength);
            }
        }




        public short GoodTillLength
        {
            get { return mGoodTillLength; }
            set
            {
                mGoodTillLength = value;
            }
        }
        /// <summary>
        /// Five bytes by default, starting at DataLengthsLength + 338, right after the one-byte
        /// AfterHour field at + 337.
        /// </summary>
        public string GoodTill
        {
            get { return Encoding.ASCII.GetString(mGoodTill).Trim('\0'); }
            set
            {
                mGoodTill = APIConstants.GetPreciseArrayForString(value, GoodTillLength);
            }
        }




        public short GoodTillDateLength
        {
            get { return mGoodTillDateLength; }
            set
            {
                mGoodTillDateLength = value;
            }
        }
        /// <summary>
        /// Carried as raw text, like DateTime. With default widths it starts at DataLengthsLength +
        /// 343.
        /// </summary>
        public string GoodTillDate
        {
            get { return Encoding.ASCII.GetString(mGoodTillDate).Trim('\0'); }
            set
            {
                mGoodTillDate = APIConstants.GetPreciseArrayForString(value, GoodTillDateLength);
            }
        }



        public short UpdateDateLength
        {
            get { return mUpdateDateLength; }
            set
            {
                mUpdateDateLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 368. It is 25 bytes wide.
        /// </summary>
        public string UpdateDate
        {
            get { return Encoding.ASCII.GetString(mUpdateDate).Trim('\0'); }
            set
            {
                mUpdateDate = APIConstants.GetPreciseArrayForString(value, UpdateDateLength);
            }
        }




        public short UpdateUserLength
        {
            get { return mUpdateUserLength; }
            set
            {
                mUpdateUserLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 393. It is 25 bytes wide.
        /// </summary>
        public string UpdateUser
        {
            get { return Encoding.ASCII.GetString(mUpdateUser).Trim('\0'); }
            set
            {
                mUpdateUser = APIConstants.GetPreciseArrayForString(value, UpdateUserLength);
            }
        }




        public short CALevelLength
        {
            get { return mCALevelLength; }
            set
            {
                mCALevelLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 418. It is 15 bytes wide.
        /// </summary>
        public string CALevel
        {
            get { return Encoding.ASCII.GetString(mCALevel).Trim('\0'); }
            set
            {
                mCALevel = APIConstants.GetPreciseArrayForString(value, CALevelLength);
            }
        }




        public short AONLength
        {
            get { return mAONLength; }
            set
            {
                mAONLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 433. It is 25 bytes wide.
        /// </summary>
        public string AON
        {
            get { return Encoding.ASCII.GetString(mAON).Trim('\0'); }
            set
            {
                mAON = APIConstants.GetPreciseArrayForString(value, AONLength);
            }
        }




        public short OPOCLength
        {
            get { return mOPOCLength; }
            set
            {
                mOPOCLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 458. It is 25 bytes wide.
        /// </summary>
        public string OPOC
        {
            get { return Encoding.ASCII.GetString(mOPOC).Trim('\0'); }
            set
            {
                mOPOC = APIConstants.GetPreciseArrayForString(value, OPOCLength);
            }
        }




        public short FnoOrderTypeLength
        {
            get { return mFnoOrderTypeLength; }
            set
            {
                mFnoOrderTypeLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 483. It is independent of
        /// OrderType.
        /// </summary>
        public string FnoOrderType
        {
            get { return Encoding.ASCII.GetString(mFnoOrderType).Trim('\0'); }
            set
            {
                mFnoOrderType = APIConstants.GetPreciseArrayForString(value, FnoOrderTypeLength);
            }
        }




        public short BuySellFlagLength
        {
            get { return mBuySellFlagLength; }
            set
            {
                mBuySellFlagLength = value;
            }
        }
        /// <summary>
        /// With default widths it starts at DataLengthsLength + 508. It is the final field before
        /// the reserved block, so the fields end at + 509.
        /// </summary>
        public string BuySellFlag
        {
            get { return Encoding.ASCII.GetString(mBuySellFlag).Trim('\0'); }
            set
            {
                mBuySellFlag = APIConstants.GetPreciseArrayForString(value, BuySellFlagLength);
            }
        }

        #endregion Properties

        /// <summary>
        /// Converts the struct to a byte array.
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            // Any exception, such as a BlockCopy from a field that was never set, is written to
            // the error console and then rethrown, so a partly filled buffer is never returned.
            try
            {
                // Tracks where the next field is written. Each copy advances it by exactly that
                // field's width, with no padding between fields.
                int offset = 0;
                // Recomputed from the current widths rather than reusing the constructor's value,
                // so a width changed since construction is reflected in both the header and the
                // buffer size.
                dataLength = (int)(
                                DataLengthsLength
                              + mExchangeCodeLength
                              + mOrderStausLength
                              + mOrderIDLength
                              + mExchangeOrderIDLength
                              + mCustomerIDLength
                              + mS2KIDLength
                              + mScripTokenLength
                              + mOrderTypeLength
                              + mBuySellLength
                              + (int)OrderQtyLength
                              + (int)OrderExecutedQtyLength
                              + (int)OrderPriceLength
                              + (int)AveragePriceLength
                              + mDateTimeLength
                              + mRequestStatusLength
                              + mChannelCodeLength
                              + mChannelUserLength
                              + mLastModTimeLength
                              + (int)OpenQtyLength
                              + mPOILength
                              + (int)DisclosedQtyLength
                              + mMIFLength
                              + (int)OrderTriggerPriceLength
                              + mRMSCodeLength
                              + mAfterHourLength
                              + mGoodTillLength
                              + mGoodTillDateLength
                              + mUpdateDateLength
                              + mUpdateUserLength
                              + mCALevelLength
                              + mAONLength
                              + mOPOCLength
                              + mFnoOrderTypeLength
                              + mBuySellFlagLength
                              + ReservedLength);
                // A new zero-filled array is made on every call, so bytes from an earlier call
                // never carry over.
                ExchangeStruct = new byte[dataLength];



                // The leading length header holds the whole message size, including the header
                // itself. For example, with default widths that is 509 + DataLengthsLength +
                // ReservedLength.
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, offset, (int)DataLengthsLength); offset += (int)DataLengthsLength;
                // Each copy takes exactly the configured width from its buffer. The buffer must be
                // at least that long, or BlockCopy throws and the catch below passes the exception
                // on to the caller.
                Buffer.BlockCopy(mExchangecode, 0, ExchangeStruct, offset, (int)ExchangeCodeLength); offset += ExchangeCodeLength;
                // With default widths this lands at DataLengthsLength + 2, directly after the
                // two-byte Exchange field.
                Buffer.BlockCopy(mOrderstaus, 0, ExchangeStruct, offset, (int)OrderStatusLength); offset += OrderStatusLength;


                Buffer.BlockCopy(mOrderid, 0, ExchangeStruct, offset, (int)OrderIDLength); offset += OrderIDLength;
                Buffer.BlockCopy(mExchorderid, 0, ExchangeStruct, offset, (int)ExchangeOrderIDLength); offset += ExchangeOrderIDLength;
                Buffer.BlockCopy(mCustomerid, 0, ExchangeStruct, offset, (int)CustomerIDLength); offset += CustomerIDLength;
                Buffer.BlockCopy(mS2kid, 0, ExchangeStruct, offset, (int)S2KIDLength); offset += S2KIDLength;
                Buffer.BlockCopy(mScriptoken, 0, ExchangeStruct, offset, (int)ScripTokenLength); offset += ScripTokenLength;
                Buffer.BlockCopy(mOrdertype, 0, ExchangeStruct, offset, (int)OrderTypeLength); offset += OrderTypeLength;
                Buffer.BlockCopy(mBuysell, 0, ExchangeStruct, offset, (int)BuySellLength); offset += BuySellLength;
                // The numeric slots copy the four bytes that BitConverter.GetBytes produced in
                // each setter, so they go out in the machine's byte order.
                Buffer.BlockCopy(mOrderqty, 0, ExchangeStruct, offset, (int)OrderQtyLength); offset += OrderQtyLength;
                Buffer.BlockCopy(mExecQty, 0, ExchangeStruct, offset, (int)OrderExecutedQtyLength); offset += OrderExecutedQtyLength;
                Buffer.BlockCopy(mOrderprice, 0, ExchangeStruct, offset, (int)OrderPriceLength); offset += OrderPriceLength;
                Buffer.BlockCopy(mAvgPrice, 0, ExchangeStruct, offset, (int)AveragePriceLength); offset += AveragePriceLength;
                // Text fields resume here after the four numeric slots, at DataLengthsLength + 140
                // with default widths.
                Buffer.BlockCopy(mDatetime, 0, ExchangeStruct, offset, (int)DateTimeLength); offset += DateTimeLength;
                Buffer.BlockCopy(mRequeststaus, 0, ExchangeStruct, offset, (int)RequestStatusLength); offset += RequestStatusLength;
                Buffer.BlockCopy(mChannelCode, 0, ExchangeStruct, offset, (int)ChannelCodeLength); offset += ChannelCodeLength;
                Buffer.BlockCopy(mChannelUser, 0, ExchangeStruct, offset, (int)ChannelUserLength); offset += ChannelUserLength;
                Buffer.BlockCopy(mLastModTime, 0, ExchangeStruct, offset, (int)LastModTimeLength); offset += LastModTimeLength;
                // This numeric slot is the only one between LastModTime and POI. Its position
                // depends on every width before it.
                Buffer.BlockCopy(mOpenQty, 0, ExchangeStruct, offset, (int)OpenQtyLength); offset += OpenQtyLength;
                Buffer.BlockCopy(mPOI, 0, ExchangeStruct, offset, (int)POILength); offset += POILength;
                Buffer.BlockCopy(mDisclosedQty, 0, ExchangeStruct, offset, (int)DisclosedQtyLength); offset += DisclosedQtyLength;
                Buffer.BlockCopy(mMIFInfo, 0, ExchangeStruct, offset, (int)MIFLength); offset += MIFLength;
                Buffer.BlockCopy(mTriggerPrice, 0, ExchangeStruct, offset, (int)OrderTriggerPriceLength); offset += OrderTriggerPriceLength;
                Buffer.BlockCopy(mRmscode, 0, ExchangeStruct, offset, (int)RMSCodeLength); offset += RMSCodeLength;
                Buffer.BlockCopy(mAfterHour, 0, ExchangeStruct, offset, (int)AfterHourLength); offset += AfterHourLength;
                Buffer.BlockCopy(mGoodTill, 0, ExchangeStruct, offset, (int)GoodTillLength); offset += GoodTillLength;
                Buffer.BlockCopy(mGoodTillDate, 0, ExchangeStruct, offset, (int)GoodTillDateLength); offset += GoodTillDateLength;
                Buffer.BlockCopy(mUpdateDate, 0, ExchangeStruct, offset, (int)UpdateDateLength); offset += UpdateDateLength;
                Buffer.BlockCopy(mUpdateUser, 0, ExchangeStruct, offset, (int)UpdateUserLength); offset += UpdateUserLength;
                Buffer.BlockCopy(mCALevel, 0, ExchangeStruct, offset, (int)CALevelLength); offset += CALevelLength;
                Buffer.BlockCopy(mAON, 0, ExchangeStruct, offset, (int)AONLength); offset += AONLength;
                Buffer.BlockCopy(mOPOC, 0, ExchangeStruct, offset, (int)OPOCLength); offset += OPOCLength;
                Buffer.BlockCopy(mFnoOrderType, 0, ExchangeStruct, offset, (int)FnoOrderTypeLength); offset += FnoOrderTypeLength;
                // After this copy, offset equals DataLengthsLength + 509 with default widths,
                // which is where the reserved block begins.
                Buffer.BlockCopy(mBuySellFlag, 0, ExchangeStruct, offset, (int)BuySellFlagLength); offset += BuySellFlagLength;
                // When reserved is null, the block stays as the zeros of the new array. When it is
                // set, it must hold at least ReservedLength bytes for the copy to succeed.
                if (reserved != null)
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, offset, (int)ReservedLength);

                offset += ReservedLength;


            }
            catch (Exception genExp)
            {
                // Writes the full exception text, including the stack trace, to standard error
                // before passing the exception on.
                Console.Error.WriteLine(genExp.ToString());
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            // The returned array is also kept in ExchangeStruct until the next call replaces it.
            return ExchangeStruct;
        }
        /// <summary>
        /// Convers the byte array to a struct. You need to pass a byte array to use this method.
        /// </summary>
        /// <param name="ByteStructure">Byte array to be used to parse the structure.</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            int offset = 0;
            // BitConverter.ToInt32 needs at least four bytes at the start and reads them in
            // machine byte order. This value replaces dataLength, but the fields below are sliced
            // by the configured widths, not by this number.
            dataLength = (BitConverter.ToInt32(ByteStructure, offset));
            // Skips the full header width, whatever DataLengthsLength is, even though only four
            // bytes were decoded.
            offset += DataLengthsLength;



            // Each call takes the next width-sized slice and moves offset past it, in exactly the
            // order StructToByte writes. A width that differs from the sender's shifts every later
            // field.
            mExchangecode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExchangeCodeLength); offset += ExchangeCodeLength;
            mOrderstaus = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderStatusLength); offset += OrderStatusLength;
            mOrderid = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderIDLength); offset += OrderIDLength;
            mExchorderid = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ExchangeOrderIDLength); offset += ExchangeOrderIDLength;
            mCustomerid = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, CustomerIDLength); offset += CustomerIDLength;
            mS2kid = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, S2KIDLength); offset += S2KIDLength;
            mScriptoken = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ScripTokenLength); offset += ScripTokenLength;
            mOrdertype = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OrderTypeLength); offset += OrderTypeLength;
            mBuysell = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BuySellLength); offset += BuySellLength;

            // The literal 4 matches OrderQtyLength and the other numeric widths. Changing one
            // without the other misaligns everything after this slot.
            mOrderqty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            mExecQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            mOrderprice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            mAvgPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;

            // Text slicing resumes with DateTime at DataLengthsLength + 140 under default widths.
            mDatetime = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, DateTimeLength); offset += DateTimeLength;
            mRequeststaus = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, RequestStatusLength); offset += RequestStatusLength;
            mChannelCode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ChannelCodeLength); offset += ChannelCodeLength;
            mChannelUser = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ChannelUserLength); offset += ChannelUserLength;
            mLastModTime = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, LastModTimeLength); offset += LastModTimeLength;

            // The OpenQty slot sits between LastModTime and POI, the same position StructToByte
            // writes it to.
            mOpenQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            mPOI = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, POILength); offset += POILength;
            mDisclosedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            // The 50-byte MIF slice is read here, before the TriggerPrice slot.
            mMIFInfo = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, MIFLength); offset += MIFLength;
            mTriggerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, 4); offset += 4;
            mRmscode = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, RMSCodeLength); offset += RMSCodeLength;
            // A one-byte slice with default widths. A width of zero would give it no bytes from
            // the message.
            mAfterHour = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AfterHourLength); offset += AfterHourLength;
            mGoodTill = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, GoodTillLength); offset += GoodTillLength;
            mGoodTillDate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, GoodTillDateLength); offset += GoodTillDateLength;
            mUpdateDate = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, UpdateDateLength); offset += UpdateDateLength;
            mUpdateUser = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, UpdateUserLength); offset += UpdateUserLength;
            mCALevel = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, CALevelLength); offset += CALevelLength;
            mAON = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, AONLength); offset += AONLength;
            mOPOC = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, OPOCLength); offset += OPOCLength;
            mFnoOrderType = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, FnoOrderTypeLength); offset += FnoOrderTypeLength;
            // The last field slice. With default widths offset then reaches DataLengthsLength +
            // 509.
            mBuySellFlag = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, BuySellFlagLength); offset += BuySellFlagLength;
            // Keeping the reserved slice means a later StructToByte on this instance writes the
            // same reserved bytes back out.
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, offset, ReservedLength);

            offset += ReservedLength;
        }
        /// <summary>
        /// To be used for debugging only
        /// </summary>
        /// <returns>Returns the data in the struct in string format.</returns>
        public override string ToString()
        {
            // Every getter below decodes its buffer, so this throws unless all fields have been
            // set or parsed first.
            StringBuilder strData = new StringBuilder();
            strData.AppendLine(base.ToString());
            // The value is appended straight after the label with no separator or arrow, unlike
            // the lines below.
            strData.AppendLine("TotalLength" + DataLength);
            strData.AppendLine("Exchange =>" + this.Exchange);
            strData.AppendLine("OrderStaus =>" + this.OrderStatus);
            strData.AppendLine("OrderID =>" + this.OrderID);
            strData.AppendLine("ExchangeOrderID =>" + this.ExchangeOrderID);
            strData.AppendLine("CustomerID =>" + this.CustomerID);
            strData.AppendLine("S2KID =>" + this.S2KID);
            strData.AppendLine("ScripToken =>" + this.ScripToken);
            strData.AppendLine("OrderType =>" + this.OrderType);
            strData.AppendLine("BuySell =>" + this.BuySell);
            strData.AppendLine("OrderQty =>" + this.OrderQty);
            strData.AppendLine("ExecQty =>" + this.ExecQty);
            strData.AppendLine("OrderPrice =>" + this.OrderPrice);
            strData.AppendLine("AveragePrice =>" + this.AveragePrice);
            strData.AppendLine("DateTime =>" + this.DateTime);
            strData.AppendLine("RequestStatus =>" + this.RequestStatus);
            strData.AppendLine("ChannelCode =>" + this.ChannelCode);
            strData.AppendLine("ChannelUser =>" + this.ChannelUser);
            strData.AppendLine("LastModTime =>" + this.LastModTime);
            strData.AppendLine("OpenQty =>" + this.OpenQty);
            strData.AppendLine("POI =>" + this.POI);
            strData.AppendLine("DisclosedQty =>" + this.DisclosedQty);
            strData.AppendLine("MIF =>" + this.MIF);
            strData.AppendLine("TriggerPrice =>" + this.TriggerPrice);
            strData.AppendLine("RMSCODE =>" + this.RMSCODE);
            strData.AppendLine("AfterHour =>" + this.AfterHour);
            strData.AppendLine("GoodTill =>" + this.GoodTill);
            strData.AppendLine("GoodTillDate =>" + this.GoodTillDate);
            strData.AppendLine("UpdateDate =>" + this.UpdateDate);
            strData.AppendLine("UpdateUser =>" + this.UpdateUser);
            strData.AppendLine("CALevel =>" + this.CALevel);
            strData.AppendLine("AON =>" + this.AON);
            strData.AppendLine("OPOC =>" + this.OPOC);
            strData.AppendLine("FnoOrderType =>" + this.FnoOrderType);
            strData.AppendLine("BuySellFlag =>" + this.BuySellFlag);
            // The label line is always written. The reserved text follows on its own line only
            // when reserved bytes exist.
            strData.AppendLine("Reserved =>");
            if (reserved != null)
                strData.AppendLine(this.Reserved);
            // The dashed line marks the end of this record when several dumps are printed in a
            // row.
            strData.AppendLine("-------------------------");

            return strData.ToString();
        }
        /// <summary>
        /// To be used for debugging only
        /// </summary>
        /// <returns>Returns the struct info only</returns>
        public override string GetStructInfo()
        {
            // Describes the layout rather than the values. Only the total length and the Exchange
            // width are printed as numbers.
            StringBuilder strInfo = new StringBuilder();
            strInfo.AppendLine("DataLength int " + DataLength);
            strInfo.AppendLine("ExchangeCodeLength short " + ExchangeCodeLength);
            // These lines name each text field by its width property instead of printing the
            // width, and they stop after OrderID.
            strInfo.AppendLine("Exchange  char[ExchangeCodeLength]");
            strInfo.AppendLine("OrderStaus  char[OrderStatusLength]");
            strInfo.AppendLine("OrderID  char[OrderIDLength]");

            // Returns the text built above. The second semicolon is an empty statement and has no
            // effect.
            return strInfo.ToString(); ;
        }
    }
}
