/*
 * Holds one square-off research record as string values in a private dictionary, and can fill it
 * from pipe-delimited key=value text. The parameterless constructor seeds keys "1" to "22" with
 * empty strings. The string constructor runs it first, then writes each parsed pair over those
 * defaults and sets IsParsed. Each property reads or writes one entry through the dictionary's
 * GetValue/SetValue helpers under an NRI key, so parsed text and properties share one store.
 * ToString emits only the stored values, each followed by a comma.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class ResSqOffData
    {
        /// <summary>
        /// Ends true only if the last segment handled was parsed. It stays false (the field
        /// default) when only the parameterless constructor runs. Pairs stored before a failing
        /// segment are kept even though it ends false.
        /// </summary>
        public bool IsParsed;
        /// <summary>
        /// The single store behind every property and the parser. A parsed value shows up in a
        /// property only when the key in the text equals that property's NRI constant.
        /// </summary>
        private Dictionary<string, String> data;

        public ResSqOffData()
        {
            data = new Dictionary<string, String>();
            // i runs from 1 through 22, giving the 22 keys "1" to "22", each with an empty value,
            // before any parse or property access.
            for (int i = 1; i < 23; i++)
            {
                data.SetValue("" + i, "");
            }
        }

        /// <summary>
        /// Parses text such as "1=abc|2=xyz". Chaining to this() first means keys absent from the
        /// text keep their empty defaults.
        /// </summary>
        public ResSqOffData(String param)
            : this()
        {
            try
            {
                string[] strs = param.Split('|');
                IsParsed = false;
                foreach (string str in strs)
                {
                    try
                    {
                        // Only the first two parts are used: for "5=a=b" the key is "5" and the
                        // value is "a". A segment with no '=' makes strstr[1] throw, which lands
                        // in the catch below.
                        string[] strstr = str.Split('=');
                        // Key and value are both trimmed, so " 5 = a " stores "a" under "5".
                        data.SetValue(strstr[0].Trim(), strstr[1].Trim());
                        IsParsed = true;
                    }
                    catch (Exception)
                    {
                        // Stops at the first malformed segment: for "1=a|bad|2=b", key "1" gets
                        // "a", "2" is never reached and IsParsed ends false. A trailing '|' or an
                        // empty input leaves an empty last segment, which also ends false.
                        IsParsed = false;
                        break;
                    }
                }
            }
            catch
            {
                // Reached when param itself is null, because Split is called on it.
                IsParsed = false;
            }
        }

        /// <summary>
        /// The properties from here on are thin views of the dictionary with no validation. Numeric
        /// fields such as Quantity, rates, targets and stop losses are held as text, and callers
        /// must parse them.
        /// </summary>
        public string MasterResearchID
        {
            get
            {
                return data.GetValue(NRI.MASTER_RESEARCH_ID);
            }
            set
            {
                data.SetValue(NRI.MASTER_RESEARCH_ID, value);
            }
        }
        public string ResearchUniqueID
        {
            get
            {
                return data.GetValue(NRI.RESEARCH_UNIQUE_ID);
            }
            set
            {
                data.SetValue(NRI.RESEARCH_UNIQUE_ID, value);
            }
        }
        public string LoginID
        {
            get
            {
                return data.GetValue(NRI.LOGIN_ID);
            }
            set
            {
                data.SetValue(NRI.LOGIN_ID, value);
            }
        }
        public string CustomerID
        {
            get
            {
                // CustomerID is stored under NRI.CUSTOMER_L_ID, so parsed text must use that key
                // to fill it.
                return data.GetValue(NRI.CUSTOMER_L_ID);
            }
            set
            {
                data.SetValue(NRI.CUSTOMER_L_ID, value);
            }
        }
        public string Exchange
        {
            get
            {
                return data.GetValue(NRI.EXCHANGE);
            }
            set
            {
                data.SetValue(NRI.EXCHANGE, value);
            }
        }
        public string ScripCode
        {
            get
            {
                return data.GetValue(NRI.SCRIP_CODE);
            }
            set
            {
                data.SetValue(NRI.SCRIP_CODE, value);
            }
        }
        public string ScripName
        {
            get
            {
                // ScripName reads and writes the NRI.INSTRUMENT_NAME entry, so it is filled by
                // that key in parsed text.
                return data.GetValue(NRI.INSTRUMENT_NAME);
            }
            set
            {
                data.SetValue(NRI.INSTRUMENT_NAME, value);
            }
        }
        public string Quantity
        {
            get
            {
                return data.GetValue(NRI.QUANTITY);
            }
            set
            {
                data.SetValue(NRI.QUANTITY, value);
            }
        }        
        public string OrderTradeType
        {
            get
            {
                return data.GetValue(NRI.ORDER_TRADE_TYPE);
            }
            set
            {
                data.SetValue(NRI.ORDER_TRADE_TYPE, value);
            }
        }

        public string ProductType
        {
            get
            {
                return data.GetValue(NRI.PRODUCT_TYPE);
            }
            set
            {
                data.SetValue(NRI.PRODUCT_TYPE, value);
            }
        }
        public string BuySellRate1
        {
            get
            {
                return data.GetValue(NRI.BUY_SELL_RATE_1);
            }
            set
            {
                data.SetValue(NRI.BUY_SELL_RATE_1, value);
            }
        }
        public string BuySellRate2
        {
            get
            {
                return data.GetValue(NRI.BUY_SELL_RATE_2);
            }
            set
            {
                data.SetValue(NRI.BUY_SELL_RATE_2, value);
            }
        }
        public string Recommendation
        {
            get
            {
                return data.GetValue(NRI.RECOMMENDATION);
            }
            set
            {
                data.SetValue(NRI.RECOMMENDATION, value);
            }
        }
        public string Target1
        {
            get
            {
                return data.GetValue(NRI.TARGET_1);
            }
            set
            {
                data.SetValue(NRI.TARGET_1, value);
            }
        }
        public string Target2
        {
            get
            {
                return data.GetValue(NRI.TARGET_2);
            }
            set
            {
                data.SetValue(NRI.TARGET_2, value);
            }
        }
        public string StopLoss1
        {
            get
            {
                return data.GetValue(NRI.STOPLOSS_1);
            }
            set
            {
                data.SetValue(NRI.STOPLOSS_1, value);
            }
        }
        public string StopLoss2
        {
            get
            {
                return data.GetValue(NRI.STOPLOSS_2);
            }
            set
            {
                data.SetValue(NRI.STOPLOSS_2, value);
            }
        }
        public string CreatedDate
        {
            get
            {
                return data.GetValue(NRI.CREATED_DATE);
            }
            set
            {
                data.SetValue(NRI.CREATED_DATE, value);
            }
        }       
        public string UpdatedDate
        {
            get
            {
                return data.GetValue(NRI.UPDATE_DATE);
            }
            set
            {
                data.SetValue(NRI.UPDATE_DATE, value);
            }
        }
        public string Message
        {
            get
            {
                return data.GetValue(NRI.MESSAGE);
            }
            set
            {
                data.SetValue(NRI.MESSAGE, value);
            }
        }
        public string CloseCallType
        {
            get
            {
                return data.GetValue(NRI.CLOSE_CALL_TYPE);
            }
            set
            {
                data.SetValue(NRI.CLOSE_CALL_TYPE, value);
            }
        }
        public string ExitPrice
        {
            get
            {
                return data.GetValue(NRI.EXIT_PRICE);
            }
            set
            {
                data.SetValue(NRI.EXIT_PRICE, value);
            }
        }
        /// <summary>
        /// Writes only the values, each followed by a comma, so values "A" and "B" give "A,B,".
        /// Keys are not written, and the order is the Dictionary's enumeration order, which
        /// Dictionary does not guarantee.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (var d in data)
                {
                    sb.Append(d.Value).Append(',');
                }
                // The string is captured before the builder is cleared, so the clearing has no
                // effect on the returned text.
                string appendedData = sb.ToString();
                sb.Remove(0, sb.Length);
                return appendedData;
            }
            catch (Exception)
            {
                // Any exception while building yields an empty string rather than propagating to
                // the caller.
                return "";
            }
        }
    }
}
