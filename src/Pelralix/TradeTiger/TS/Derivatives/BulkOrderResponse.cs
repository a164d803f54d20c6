/*
 * Holds one bulk order response as a flat map from key text to value text, and every typed
 * property reads or writes one entry of that map. The parameterless constructor seeds every known
 * key with an empty value. The string constructor instead fills the map only from the pairs it
 * parses out of a delimited key=value message, and records the outcome in IsParsed. Numeric
 * properties convert between the stored text and long or float on every access, so nothing is
 * cached. ToString writes the map back out in the same key=value form that the parsing constructor
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Every key comes from BulkOrderResponseSpecs, so a property finds a parsed value only when
    /// the incoming key text, after trimming, equals that constant exactly.
    /// </summary>
    public class BulkOrderResponse
    {
        /// <summary>
        /// Backing field for IsParsed; it stays false on a parameterless instance and until the
        /// string constructor stores at least one pair.
        /// </summary>
        private bool isParsed;
        /// <summary>
        /// The single store behind every property and behind ToString; each value is kept as text,
        /// including the fields exposed as long or float.
        /// </summary>
        private Dictionary<string, string> OrderResponseParam;
        /// <summary>
        /// Seeds every key with an empty value so that each property's getter finds its key.
        /// Dictionary.Add throws ArgumentException if two spec constants have the same text, so
        /// every constant listed here must be distinct.
        /// </summary>
        public BulkOrderResponse()
        {
            this.OrderResponseParam = new Dictionary<string, string>();
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderID, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQuantity, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderDateTime, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTill, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTillDate, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderType, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderTriggerPrice, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_SegmentID, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeID, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_AfterHour, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_BlockedAmount, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_SuccessFlag, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorString, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeStatus, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorNo, string.Empty);

            // The unsuffixed keys from here to SpreadPriceDifference are added after ErrorNo; the
            // groups below ending in 2 and 3 repeat much of this set under their own keys.
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_FutOptOrderType, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_SpreadPriceDifference, string.Empty);

            // Keys ending in 2 form their own group; four of them (OrderQty2, OrderPrice2,
            // OrderExecQty2, OrderAvgPrice2) are exposed as numbers and the rest as text.
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty2, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice2, string.Empty);

            // Keys ending in 3 mirror the group ending in 2, except that StrikePrice3 is also
            // exposed as a float, so five properties of this group go through numeric conversion.
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty3, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice3, string.Empty);
            // These last two keys belong to no numbered group and are read and written as plain
            // text.
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_fno_sq_off, string.Empty);
            this.OrderResponseParam.Add(BulkOrderResponseSpecs.ORDER_RESPONSE_RMSCode, string.Empty);
        }

        /// <summary>
        /// Builds the map only from the message text and seeds no keys. A property whose key did
        /// not appear in the message throws KeyNotFoundException when read, while its setter adds
        /// the key through the indexer.
        /// </summary>
        public BulkOrderResponse(string param)
        {
            // A null message throws here, before the try block, so the exception leaves the
            // constructor instead of being published. An empty message splits into one empty
            // segment with no equals sign, so the map stays empty and IsParsed stays false.
            string[] pairs = param.Split(Common.DELIMITER_CHAR);

            this.OrderResponseParam = new Dictionary<string, string>();

            // IsParsed starts false, so a message with no key=value segment at all reports
            // failure.
            this.IsParsed = false;

            // Segments are handled in order and each stored pair is kept, so after a failure the
            // map holds every pair before the failing segment and none after it.
            foreach (string s in pairs)
            {
                try
                {
                    // Segments without an equals sign, such as the empty one after a trailing
                    // delimiter, are skipped silently rather than treated as errors; this lets the
                    // output of ToString, which ends with a delimiter, parse without the trailing
                    // segment failing.
                    if (s.Contains(Common.EQUALS))
                    {
                        // The key is the text before the first equals sign and the value is
                        // everything after it. In "k=a=b" the key is "k" and the value is "a=b".
                        string[] values = s.Split(Common.EQUALS_CHAR);
                        // Because the segment contains an equals sign the split yields at least
                        // two parts, so index 1 exists. For "k=" the join covers a single empty
                        // part and the stored value is empty.
                        values[1] = string.Join(Common.EQUALS, values, 1, values.Length - 1);
                        // Both key and value are trimmed, so " OrderID = 5 " stores key "OrderID"
                        // with value "5". Add throws ArgumentException when a trimmed key repeats,
                        // as with "OrderID=1" followed by " OrderID=2", which sends control to the
                        // catch below.
                        this.OrderResponseParam.Add(values[0].Trim(), values[1].Trim());

                        // Set on every stored pair, so one good pair is enough to report success
                        // unless a later segment throws.
                        this.IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception marks the whole message as failed even though earlier pairs
                    // stay stored. The error goes out through
                    // GeneralEvents.Reference.PublishErrorMsg with its message and stack trace,
                    // and the break means later segments are never read.
                    this.IsParsed = false;
                    GeneralEvents.Reference.PublishErrorMsg(this, "error:" + ex.Message + " stack:" + ex.StackTrace);
                    break;
                }
            }
        }
        /// <summary>
        /// Plain flag with a public setter, so callers can overwrite the parse outcome; nothing
        /// else in this class reads it.
        /// </summary>
        public bool IsParsed
        {
            set
            {
                this.isParsed = value;
            }
            get
            {
                return this.isParsed;
            }
        }
        /// <summary>
        /// Text properties like this one pass the value straight through the indexer. The setter
        /// overwrites the entry, or adds it if absent, and the getter returns the stored text
        /// unchanged, including an empty value.
        /// </summary>
        public string OrderID
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderID] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderID];
            }
        }
        /// <summary>
        /// The setter formats the number with Common.LONG_DEFAULT as the format string, and the
        /// getter parses the text with Convert.ToInt64 on every read. Stored "25" reads as 25, but
        /// the empty seed value or text such as "2.5" throws FormatException, so on a seeded
        /// instance the quantity must be set before it is read.
        /// </summary>
        public long OrderQuantity
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQuantity] = value.ToString(Common.LONG_DEFAULT);
            }
            get
            {
                return Convert.ToInt64(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQuantity]);
            }
        }
        /// <summary>
        /// Same pattern as OrderQuantity but with float. Convert.ToSingle parses the text in the
        /// current culture, and a float cannot hold every integer above 2^24, so stored "16777217"
        /// reads back as 16777216. Empty text throws FormatException.
        /// </summary>
        public float OrderPrice
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice]);
            }
        }
        public string ScripCode
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode];
            }
        }
        /// <summary>
        /// Kept as text with no date parsing, so its format is whatever the message carried or the
        /// caller set.
        /// </summary>
        public string OrderDateTime
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderDateTime] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderDateTime];
            }
        }
        public string GoodTill
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTill] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTill];
            }
        }
        /// <summary>
        /// Has its own key, separate from GoodTill, so setting one leaves the other untouched.
        /// </summary>
        public string GoodTillDate
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTillDate] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_GoodTillDate];
            }
        }
        public string OrderType
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderType] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderType];
            }
        }
        public string TransactionType
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType];
            }
        }
        /// <summary>
        /// Unlike OrderPrice this price is kept as text, so an empty or non-numeric value reads
        /// back without error.
        /// </summary>
        public string OrderTriggerPrice
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderTriggerPrice] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderTriggerPrice];
            }
        }
        public string SegmentID
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SegmentID] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SegmentID];
            }
        }
        public string ExchangeID
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeID] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeID];
            }
        }
        public string AfterHour
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AfterHour] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AfterHour];
            }
        }
        /// <summary>
        /// Kept as text even though it is an amount; no numeric check happens on read or write.
        /// </summary>
        public string BlockedAmount
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_BlockedAmount] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_BlockedAmount];
            }
        }
        /// <summary>
        /// Returned as raw text that this class never interprets; IsParsed says nothing about this
        /// value.
        /// </summary>
        public string SuccessFlag
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SuccessFlag] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SuccessFlag];
            }
        }
        /// <summary>
        /// Holds only what the message carried under this key. Parse failures in the constructor
        /// are published through PublishErrorMsg and are never written here.
        /// </summary>
        public string ErrorString
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorString] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorString];
            }
        }
        public string ExchangeStatus
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeStatus] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExchangeStatus];
            }
        }
        /// <summary>
        /// Text, not a number, so no conversion happens and no format error can arise on read.
        /// </summary>
        public string ErrorNo
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorNo] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ErrorNo];
            }
        }

        /// <summary>
        /// All properties from here to SpreadPriceDifference are text and read the unsuffixed keys
        /// seeded after ErrorNo.
        /// </summary>
        public string FutOptOrderType
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_FutOptOrderType] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_FutOptOrderType];
            }
        }
        public string InstrumentType
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType];
            }
        }
        public string ExpiryDate
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate];
            }
        }
        public string OptionType
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType];
            }
        }
        /// <summary>
        /// Kept as text, while StrikePrice3 converts through float, so on a seeded instance this
        /// returns the empty text where StrikePrice3 would throw.
        /// </summary>
        public string StrikePrice
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice];
            }
        }
        public string CALevel
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel];
            }
        }
        public string AllOrNone
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone];
            }
        }
        public string OpenClose
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose];
            }
        }
        public string SpreadPriceDifference
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SpreadPriceDifference] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_SpreadPriceDifference];
            }
        }

        /// <summary>
        /// Each property ending in 2 maps to its own key, so setting one never changes the
        /// unsuffixed property of the same name.
        /// </summary>
        public string TokenID2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID2];
            }
        }

        public string ScripCode2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode2];
            }
        }

        public string InstrumentType2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType2];
            }
        }

        public string ExpiryDate2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate2];
            }
        }

        public string OptionType2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType2];
            }
        }

        public string StrikePrice2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice2];
            }
        }

        public string CALevel2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel2];
            }
        }

        public string AllOrNone2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone2];
            }
        }

        public string OpenClose2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose2];
            }
        }

        public string TransactionType2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType2] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType2];
            }
        }

        /// <summary>
        /// Converted like OrderQuantity; the seeded empty value throws FormatException on read
        /// until a number is set or parsed in.
        /// </summary>
        public long OrderQty2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty2] = value.ToString(Common.LONG_DEFAULT);
            }
            get
            {
                return Convert.ToInt64(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty2]);
            }
        }

        /// <summary>
        /// Converted like OrderPrice, with the same float precision limits and FormatException on
        /// empty text.
        /// </summary>
        public float OrderPrice2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice2] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice2]);
            }
        }

        /// <summary>
        /// Only integer text such as "10" reads back; text such as "10.0" or "1e3" makes
        /// Convert.ToInt64 throw FormatException.
        /// </summary>
        public long OrderExecQty2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty2] = value.ToString(Common.LONG_DEFAULT);
            }
            get
            {
                return Convert.ToInt64(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty2]);
            }
        }
        /// <summary>
        /// The setter writes text through Common.FLOAT_DEFAULT, so a value read back after writing
        /// is the parse of that formatted text and may differ from the float that was given.
        /// </summary>
        public float OrderAvgPrice2
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice2] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice2]);
            }
        }

        /// <summary>
        /// The group ending in 3 uses keys of its own, separate from both the unsuffixed and the 2
        /// groups.
        /// </summary>
        public string TokenID3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TokenID3];
            }
        }

        public string ScripCode3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ScripCode3];
            }
        }

        public string InstrumentType3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_InstrumentType3];
            }
        }

        public string ExpiryDate3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_ExpiryDate3];
            }
        }

        public string OptionType3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OptionType3];
            }
        }

        /// <summary>
        /// The only strike exposed as a float: every read converts the stored text with
        /// Convert.ToSingle, so the empty seed value throws FormatException.
        /// </summary>
        public float StrikePrice3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice3] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_StrikePrice3]);
            }
        }

        public string CALevel3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_CALevel3];
            }
        }

        public string AllOrNone3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_AllOrNone3];
            }
        }

        public string OpenClose3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OpenClose3];
            }
        }

        public string TransactionType3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType3] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_TransactionType3];
            }
        }

        /// <summary>
        /// Besides FormatException, Convert.ToInt64 throws OverflowException for integer text
        /// beyond the long range, such as "9223372036854775808".
        /// </summary>
        public long OrderQty3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty3] = value.ToString(Common.LONG_DEFAULT);
            }
            get
            {
                return Convert.ToInt64(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderQty3]);
            }
        }

        public float OrderPrice3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice3] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderPrice3]);
            }
        }

        public long OrderExecQty3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty3] = value.ToString(Common.LONG_DEFAULT);
            }
            get
            {
                return Convert.ToInt64(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderExecQty3]);
            }
        }
        /// <summary>
        /// Converted like OrderPrice3; its setter and getter round-trip through text on every
        /// access.
        /// </summary>
        public float OrderAvgPrice3
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice3] = value.ToString(Common.FLOAT_DEFAULT);
            }
            get
            {
                return Convert.ToSingle(this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_OrderAvgPrice3]);
            }
        }
        /// <summary>
        /// Plain text outside the numbered groups; the key text comes from
        /// ORDER_RESPONSE_fno_sq_off regardless of the property's spelling.
        /// </summary>
        public string Fno_sq_off
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_fno_sq_off] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_fno_sq_off];
            }
        }
        /// <summary>
        /// Plain text read from the ORDER_RESPONSE_RMSCode key, the last key the parameterless
        /// constructor seeds.
        /// </summary>
        public string RmsCode
        {
            set
            {
                this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_RMSCode] = value;
            }
            get
            {
                return this.OrderResponseParam[BulkOrderResponseSpecs.ORDER_RESPONSE_RMSCode];
            }
        }

        /// <summary>
        /// Writes every entry as key, equals sign, value and delimiter in the map's enumeration
        /// order, so the result ends with a delimiter and carries no type name prefix. A value
        /// "a=b" under key "k" comes out as "k=a=b" followed by the delimiter, and the string
        /// constructor restores "a=b" because it rejoins everything after the first equals sign.
        /// </summary>
        public override string ToString()
        {
            StringBuilder orderString = new StringBuilder();
            string retVal = string.Empty;

            try
            {
                foreach (var entry in this.OrderResponseParam)
                {
                    orderString.Append(entry.Key + Common.EQUALS + entry.Value + Common.DELIMITER);
                }
                retVal = orderString.ToString();
                // Clears the local builder after the string has been taken from it; the returned
                // string is unaffected.
                orderString.Length = 0;

                return retVal;
            }
            catch (Exception ex)
            {
                // On any exception the error is published and an empty string returned, the same
                // result an empty map would give.
                GeneralEvents.Reference.PublishErrorMsg(this, ex.ToString());
                return "";
            }
        }
    }
}
