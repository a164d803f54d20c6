using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Holds one order reply as key/value pairs and can be built empty or parsed from a
    /// pipe-separated "key=value" reply.
    /// </summary>
    public class BulkOrderResponse
    {
        private bool _isparsed_;
        private Dictionary<string, string> OrderDetails;

        /// <summary>
        /// Pre-fills every known key with an empty value, so ToString on a fresh instance writes
        /// all of them with nothing after '='.
        /// </summary>
        public BulkOrderResponse()
        {
            OrderDetails = new Dictionary<string, string>();

            OrderDetails.Add("ORDER_UNIQUE_KEY", string.Empty);
            OrderDetails.Add("ORDER_QTY", string.Empty);
            OrderDetails.Add("ORDER_PRICE", string.Empty);
            OrderDetails.Add("SCRIP_CD", string.Empty);
            OrderDetails.Add("ORDER_DATETIME", string.Empty);
            OrderDetails.Add("GOOD_TILL", string.Empty);
            OrderDetails.Add("GOOD_TILL_DATE", string.Empty);
            OrderDetails.Add("ORDER_TYPE", string.Empty);
            OrderDetails.Add("TRANSACTION_TYPE", string.Empty);
            OrderDetails.Add("ORDER_TRIGGER_PRICE", string.Empty);
            OrderDetails.Add("SEGMENT_ID", string.Empty);
            OrderDetails.Add("XCHNG_ID", string.Empty);
            OrderDetails.Add("AFTER_HOURS", string.Empty);
            OrderDetails.Add("BLOCKED_AMT", string.Empty);
            OrderDetails.Add("SUCCESS_FLG", string.Empty);
            OrderDetails.Add("ERRSTR", string.Empty);
            OrderDetails.Add("XCHNG_STATUS", string.Empty);
            OrderDetails.Add("ERROR_NO", string.Empty);
            OrderDetails.Add("FUTOPT_OR_TYPE", string.Empty);
            OrderDetails.Add("INS_TYPE", string.Empty);
            OrderDetails.Add("EXPIRY", string.Empty);
            OrderDetails.Add("OPT_TYPE", string.Empty);
            OrderDetails.Add("STRIKE_PRICE", string.Empty);
            OrderDetails.Add("CALEVEL", string.Empty);
            OrderDetails.Add("AON", string.Empty);
            OrderDetails.Add("OPENCLOSE", string.Empty);
            OrderDetails.Add("SP_PRICE_DIFF", string.Empty);
            OrderDetails.Add("INS_TOKEN_2", string.Empty);
            OrderDetails.Add("SCRIP_CD_2", string.Empty);
            OrderDetails.Add("INS_TYPE_2", string.Empty);
            OrderDetails.Add("EXPIRY_2", string.Empty);
            OrderDetails.Add("OPT_TYPE_2", string.Empty);
            OrderDetails.Add("STRIKE_PRICE_2", string.Empty);
            OrderDetails.Add("CALEVEL_2", string.Empty);
            OrderDetails.Add("AON_2", string.Empty);
            OrderDetails.Add("OPENCLOSE_2", string.Empty);
            OrderDetails.Add("TRANSACTION_TYPE_2", string.Empty);
            OrderDetails.Add("ORDER_QTY_2", string.Empty);
            OrderDetails.Add("ORDER_PR1CE_2", string.Empty);
            OrderDetails.Add("ORDER_EXEC_QTY_2", string.Empty);
            OrderDetails.Add("ORDER_AVGPRICE_2", string.Empty);
            OrderDetails.Add("INS_TOKEN_3", string.Empty);
            OrderDetails.Add("SCRIP_CD_3", string.Empty);
            OrderDetails.Add("INS_TYPE_3", string.Empty);
            OrderDetails.Add("EXPIRY_3", string.Empty);
            OrderDetails.Add("OPT_TYPE_3", string.Empty);
            OrderDetails.Add("STRIKE_PRICE_3", string.Empty);
            OrderDetails.Add("CALEVEL_3", string.Empty);
            OrderDetails.Add("AON_3", string.Empty);
            OrderDetails.Add("OPENCLOSE_3", string.Empty);
            OrderDetails.Add("TRANSACTION_TYPE_3", string.Empty);
            OrderDetails.Add("ORDER_QTY_3", string.Empty);
            OrderDetails.Add("ORDER_PRICE_3", string.Empty);
            OrderDetails.Add("ORDER_EXEC_QTY_3", string.Empty);
            OrderDetails.Add("ORDER_AVGPRICE_3", string.Empty);
            OrderDetails.Add("FNO_SQ_OFF", string.Empty);
            OrderDetails.Add("RMS_CD", string.Empty);

        }

        /// <summary>
        /// Unlike the empty constructor, this one adds only the keys present in the reply. A null
        /// param throws before the try block and escapes the constructor.
        /// </summary>
        public BulkOrderResponse(string param)
        {
            // Each segment is one "key=value" pair. The trailing '|' leaves an empty last segment,
            // which the Contains("=") test skips.
            string[] messages = param.Split('|');
            OrderDetails = new Dictionary<string, string>();
            // Stays false for an empty or pair-less reply. It turns true once a pair is stored and
            // false again if any later pair fails.
            IsParsed = false;
            foreach (string message in messages)
            {
                try
                {
                    if (message.Contains("="))
                    {
                        // The key is the text before the first '=' and the value everything after
                        // it. For example, "A=x=y" stores A as "x=y".
                        string[] parts = message.Split(new[] { '=' }, 2);
                        // A key repeated in the reply makes Add throw. The catch then stops
                        // parsing, keeps the pairs already stored and leaves IsParsed false.
                        OrderDetails.Add(parts[0].Trim(), parts[1].Trim());
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    IsParsed = false;
                    // Reports the exception type, message and stack trace through the shared
                    // handler rather than letting it leave the constructor.
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnException(this, ex.GetType() + ":" + ex.Message + "\r\n" + ex.StackTrace);
                    // Stops at the first bad pair, so later pairs in the reply are never read.
                    break;
                }
            }
        }

        public bool IsParsed
        {
            get
            {
                return _isparsed_;
            }
            set
            {
                _isparsed_ = value;
            }
        }

        public string OrderID
        {
            get
            {
                return OrderDetails.AddOrGet("ORDER_UNIQUE_KEY");
            }
            set
            {
                OrderDetails.Add("ORDER_UNIQUE_KEY", value);
            }
        }

        public Int64 OrderQuantity
        {
            get
            {
                return Utility.ConvertToLong(OrderDetails.AddOrGet("ORDER_QTY"));
            }
            set
            {
                // The "0" format writes plain digits with no group separators, for example 1500
                // becomes "1500".
                OrderDetails.Add("ORDER_QTY", value.ToString("0"));
            }
        }

        public float OrderPrice
        {
            get
            {
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("ORDER_PRICE"));
            }
            set
            {
                // Stores two decimals, for example 12.5f becomes "12.50". Extra precision is
                // rounded away before it reaches the dictionary.
                OrderDetails.Add("ORDER_PRICE", value.ToString("0.00"));
            }
        }

        public string ScripCode
        {
            get
            {
                return OrderDetails.AddOrGet("SCRIP_CD");
            }
            set
            {
                OrderDetails.Add("SCRIP_CD", value);
            }
        }

        public string OrderDateTime
        {
            get
            {
                return OrderDetails.AddOrGet("ORDER_DATETIME");
            }
            set
            {
                OrderDetails.Add("ORDER_DATETIME", value);
            }
        }

        public string GoodTill
        {
            get
            {
                return OrderDetails.AddOrGet("GOOD_TILL");
            }
            set
            {
                OrderDetails.Add("GOOD_TILL", value);
            }
        }

        public string GoodTillDate
        {
            get
            {
                return OrderDetails.AddOrGet("GOOD_TILL_DATE");
            }
            set
            {
                OrderDetails.Add("GOOD_TILL_DATE", value);
            }
        }

        public string OrderType
        {
            get
            {
                return OrderDetails.AddOrGet("ORDER_TYPE");
            }
            set
            {
                OrderDetails.Add("ORDER_TYPE", value);
            }
        }

        public string TransactionType
        {
            get
            {
                return OrderDetails.AddOrGet("TRANSACTION_TYPE");
            }
            set
            {
                OrderDetails.Add("TRANSACTION_TYPE", value);
            }
        }

        public string OrderTriggerPrice
        {
            get
            {
                return OrderDetails.AddOrGet("ORDER_TRIGGER_PRICE");
            }
            set
            {
                OrderDetails.Add("ORDER_TRIGGER_PRICE", value);
            }
        }

        public string SegmentID
        {
            get
            {
                return OrderDetails.AddOrGet("SEGMENT_ID");
            }
            set
            {
                OrderDetails.Add("SEGMENT_ID", value);
            }
        }

        public string ExchangeID
        {
            get
            {
                return OrderDetails.AddOrGet("XCHNG_ID");
            }
            set
            {
                OrderDetails.Add("XCHNG_ID", value);
            }
        }

        public string AfterHour
        {
            get
            {
                return OrderDetails.AddOrGet("AFTER_HOURS");
            }
            set
            {
                OrderDetails.Add("AFTER_HOURS", value);
            }

        }

        public string BlockedAmount
        {
            get
            {
                return OrderDetails.AddOrGet("BLOCKED_AMT");
            }
            set
            {
                OrderDetails.Add("BLOCKED_AMT", value);
            }
        }

        public string SuccessFlag
        {
            get
            {
                return OrderDetails.AddOrGet("SUCCESS_FLG");
            }
            set
            {
                OrderDetails.Add("SUCCESS_FLG", value);
            }
        }

        public string ErrorString
        {
            get
            {
                return OrderDetails.AddOrGet("ERRSTR");
            }
            set
            {
                OrderDetails.Add("ERRSTR", value);
            }
        }

        public string ExchangeStatus
        {
            get
            {
                return OrderDetails.AddOrGet("XCHNG_STATUS");
            }
            set
            {
                OrderDetails.Add("XCHNG_STATUS", value);
            }
        }

        public string ErrorNo
        {
            get
            {
                return OrderDetails.AddOrGet("ERROR_NO");
            }
            set
            {
                OrderDetails.Add("ERROR_NO", value);
            }
        }

        public string FutOptOrderType
        {
            get
            {
                return OrderDetails.AddOrGet("FUTOPT_OR_TYPE");
            }
            set
            {
                OrderDetails.Add("FUTOPT_OR_TYPE", value);
            }
        }

        public string InstrumentType
        {
            get
            {
                return OrderDetails.AddOrGet("INS_TYPE");
            }
            set
            {
                OrderDetails.Add("INS_TYPE", value);
            }
        }

        public string ExpiryDate
        {
            get
            {
                return OrderDetails.AddOrGet("EXPIRY");
            }
            set
            {
                OrderDetails.Add("EXPIRY", value);
            }
        }

        public string OptionType
        {
            get
            {
                return OrderDetails.AddOrGet("OPT_TYPE");
            }
            set
            {
                OrderDetails.Add("OPT_TYPE", value);
            }
        }

        public string StrikePrice
        {
            get
            {
                return OrderDetails.AddOrGet("STRIKE_PRICE");
            }
            set
            {
                OrderDetails.Add("STRIKE_PRICE", value);
            }
        }

        public string CALevel
        {
            get
            {
                return OrderDetails.AddOrGet("CALEVEL");
            }
            set
            {
                OrderDetails.Add("CALEVEL", value);
            }
        }

        public string AllOrNone
        {
            get
            {
                return OrderDetails.AddOrGet("AON");
            }
            set
            {
                OrderDetails.Add("AON", value);
            }
        }

        public string OpenClose
        {
            get
            {
                return OrderDetails.AddOrGet("OPENCLOSE");
            }
            set
            {
                OrderDetails.Add("OPENCLOSE", value);
            }
        }

        public string SpreadPriceDifference
        {
            get
            {
                return OrderDetails.AddOrGet("SP_PRICE_DIFF");
            }
            set
            {
                OrderDetails.Add("SP_PRICE_DIFF", value);
            }
        }

        public string TokenID2
        {
            get
            {
                return OrderDetails.AddOrGet("INS_TOKEN_2");
            }
            set
            {
                OrderDetails.Add("INS_TOKEN_2", value);
            }
        }

        public string ScripCode2
        {
            get
            {
                return OrderDetails.AddOrGet("SCRIP_CD_2");
            }
            set
            {
                OrderDetails.Add("SCRIP_CD_2", value);
            }
        }

        public string InstrumentType2
        {
            get
            {
                return OrderDetails.AddOrGet("INS_TYPE_2");
            }
            set
            {
                OrderDetails.Add("INS_TYPE_2", value);
            }
        }

        public string ExpiryDate2
        {
            get
            {
                return OrderDetails.AddOrGet("EXPIRY_2");
            }
            set
            {
                OrderDetails.Add("EXPIRY_2", value);
            }
        }

        public string OptionType2
        {
            get
            {
                return OrderDetails.AddOrGet("OPT_TYPE_2");
            }
            set
            {
                OrderDetails.Add("OPT_TYPE_2", value);
            }
        }

        public string StrikePrice2
        {
            get
            {
                return OrderDetails.AddOrGet("STRIKE_PRICE_2");
            }
            set
            {
                OrderDetails.Add("STRIKE_PRICE_2", value);
            }
        }

        public string CALevel2
        {
            get
            {
                return OrderDetails.AddOrGet("CALEVEL_2");
            }
            set
            {
                OrderDetails.Add("CALEVEL_2", value);
            }
        }

        public string AllOrNone2
        {
            get
            {
                return OrderDetails.AddOrGet("AON_2");
            }
            set
            {
                OrderDetails.Add("AON_2", value);
            }
        }

        public string OpenClose2
        {
            get
            {
                return OrderDetails.AddOrGet("OPENCLOSE_2");
            }
            set
            {
                OrderDetails.Add("OPENCLOSE_2", value);
            }
        }

        public string TransactionType2
        {
            get
            {
                return OrderDetails.AddOrGet("TRANSACTION_TYPE_2");
            }
            set
            {
                OrderDetails.Add("TRANSACTION_TYPE_2", value);
            }
        }

        public Int64 OrderQty2
        {
            get
            {
                return Utility.ConvertToLong(OrderDetails.AddOrGet("ORDER_QTY_2"));
            }
            set
            {
                OrderDetails.Add("ORDER_QTY_2", value.ToString("0"));
            }
        }

        public float OrderPrice2
        {
            get
            {
                // The key is spelled "ORDER_PR1CE_2" with a digit one, in both the constructor and
                // here. Parsed replies fill this property only if they use the same spelling.
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("ORDER_PR1CE_2"));
            }
            set
            {
                OrderDetails.Add("ORDER_PR1CE_2", value.ToString("0.00"));
            }
        }

        public long OrderExecQty2
        {
            get
            {
                return Utility.ConvertToLong(OrderDetails.AddOrGet("ORDER_EXEC_QTY_2"));
            }
            set
            {
                OrderDetails.Add("ORDER_EXEC_QTY_2", value.ToString("0"));
            }
        }

        public float OrderAvgPrice2
        {
            get
            {
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("ORDER_AVGPRICE_2"));
            }
            set
            {
                OrderDetails.Add("ORDER_AVGPRICE_2", value.ToString("0.00"));
            }
        }

        public string TokenID3
        {
            get
            {
                return OrderDetails.AddOrGet("INS_TOKEN_3");
            }
            set
            {
                OrderDetails.Add("INS_TOKEN_3", value);
            }
        }

        public string ScripCode3
        {
            get
            {
                return OrderDetails.AddOrGet("SCRIP_CD_3");
            }
            set
            {
                OrderDetails.Add("SCRIP_CD_3", value);
            }
        }

        public string InstrumentType3
        {
            get
            {
                return OrderDetails.AddOrGet("INS_TYPE_3");
            }
            set
            {
                OrderDetails.Add("INS_TYPE_3", value);
            }
        }

        public string ExpiryDate3
        {
            get
            {
                return OrderDetails.AddOrGet("EXPIRY_3");
            }
            set
            {
                OrderDetails.Add("EXPIRY_3", value);
            }
        }

        public string OptionType3
        {
            get
            {
                return OrderDetails.AddOrGet("OPT_TYPE_3");
            }
            set
            {
                OrderDetails.Add("OPT_TYPE_3", value);
            }
        }

        /// <summary>
        /// Unlike StrikePrice and StrikePrice2, this leg is typed float and formatted with two
        /// decimals.
        /// </summary>
        public float StrikePrice3
        {
            get
            {
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("STRIKE_PRICE_3"));
            }
            set
            {
                OrderDetails.Add("STRIKE_PRICE_3", value.ToString("0.00"));
            }
        }

        public string CALevel3
        {
            get
            {
                return OrderDetails.AddOrGet("CALEVEL_3");
            }
            set
            {
                OrderDetails.Add("CALEVEL_3", value);
            }
        }

        public string AllOrNone3
        {
            get
            {
                return OrderDetails.AddOrGet("AON_3");
            }
            set
            {
                OrderDetails.Add("AON_3", value);
            }
        }

        public string OpenClose3
        {
            get
            {
                return OrderDetails.AddOrGet("OPENCLOSE_3");
            }
            set
            {
                OrderDetails.Add("OPENCLOSE_3", value);
            }
        }

        public string TransactionType3
        {
            get
            {
                return OrderDetails.AddOrGet("TRANSACTION_TYPE_3");
            }
            set
            {
                OrderDetails.Add("TRANSACTION_TYPE_3", value);
            }
        }

        public Int64 OrderQty3
        {
            get
            {
                return Utility.ConvertToLong(OrderDetails.AddOrGet("ORDER_QTY_3"));
            }
            set
            {
                OrderDetails.Add("ORDER_QTY_3", value.ToString("0"));
            }
        }

        public float OrderPrice3
        {
            get
            {
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("ORDER_PRICE_3"));
            }
            set
            {
                OrderDetails.Add("ORDER_PRICE_3", value.ToString("0.00"));
            }
        }

        public long OrderExecQty3
        {
            get
            {
                return Utility.ConvertToLong(OrderDetails.AddOrGet("ORDER_EXEC_QTY_3"));
            }
            set
            {
                OrderDetails.Add("ORDER_EXEC_QTY_3", value.ToString("0"));
            }
        }

        public float OrderAvgPrice3
        {
            get
            {
                return Utility.ConvertToSingle(OrderDetails.AddOrGet("ORDER_AVGPRICE_3"));
            }
            set
            {
                OrderDetails.Add("ORDER_AVGPRICE_3", value.ToString("0.00"));
            }
        }

        public string Fno_sq_off
        {
            get
            {
                return OrderDetails.AddOrGet("FNO_SQ_OFF");
            }
            set
            {
                OrderDetails.Add("FNO_SQ_OFF", value);
            }
        }

        public string RmsCode
        {
            get
            {
                return OrderDetails.AddOrGet("RMS_CD");
            }
            set
            {
                OrderDetails.Add("RMS_CD", value);
            }
        }

        /// <summary>
        /// Writes every pair as "key=value|", trailing '|' included. For example, one pair gives
        /// "ORDER_QTY=10|".
        /// </summary>
        public override string ToString()
        {
            StringBuilder Data = new StringBuilder();
            string errorMessage = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in OrderDetails)
                {
                    Data = Data.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }
                errorMessage = Data.ToString();
                // The builder is cleared only after its text has been copied into errorMessage.
                Data.Remove(0, Data.Length);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnException(this, ex.ToString());
                // On any failure the caller gets an empty string, never a partial message.
                errorMessage = string.Empty;
            }
            return errorMessage;
        }
    }
}
