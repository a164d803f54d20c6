/*
 * Holds one research summary row as string values in a private dictionary keyed by NRI constants,
 * and can fill it from pipe-delimited key=value text. The parameterless constructor adds fourteen
 * known keys with empty values. The string constructor runs it first, then overwrites entries from
 * the text, logging and stopping at the first malformed pair. Properties read and write those
 * entries, except PreviousCMP, which lives outside the dictionary. ToString emits the dictionary
 * values, each followed by a comma.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ResSummaryData
    {
        /// <summary>
        /// Ends true only if the last segment handled was parsed, and is false by default. Pairs
        /// stored before a failing segment remain.
        /// </summary>
        public bool IsParsed;
        private Dictionary<string, String> data;

        public ResSummaryData()
        {
            data = new Dictionary<string, String>();
            // Dictionary.Add throws ArgumentException on a repeated key, so these fourteen NRI
            // constants must all differ or construction fails.
            data.Add(NRI.RESEARCH_UNIQUE_ID, "");
            data.Add(NRI.SCRIP_NAME, "");
            data.Add(NRI.ORDER_TRADE_TYPE, "");
            data.Add(NRI.CMP, "");
            data.Add(NRI.BUY_SELL_RANGE, "");
            data.Add(NRI.TARGET_1, "");
            data.Add(NRI.TARGET_2, "");
            data.Add(NRI.STOP_LOSS, "");
            data.Add(NRI.CALL_STATUS, "");
            data.Add(NRI.UPDATE_DATE, "");
            data.Add(NRI.RECOMMENDED_BY, "");
            data.Add(NRI.EXCHANGE, "");
            data.Add(NRI.CALL_VALIDITY, "");
            data.Add(NRI.SCRIP_CODE, "");
        }

        /// <summary>
        /// Chaining to this() ensures all fourteen keys exist with empty values before parsing, so
        /// fields missing from the text read as empty.
        /// </summary>
        public ResSummaryData(String param)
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
                        // For a segment "k = 12.5", the trimmed key "k" and value "12.5" are
                        // stored. Parts after a second '=' are ignored, and a segment without '='
                        // throws on strstr[1].
                        string[] strstr = str.Split('=');
                        data.SetValue(strstr[0].Trim(), strstr[1].Trim());
                        IsParsed = true;
                    }
                    catch (Exception e)
                    {
                        #region Log Register(s)
                        // The exception text is logged before giving up, so a malformed segment
                        // leaves a record.
                        Logger.Logger.logMessage(GeneralEvents.Reference, null, e.ToString());
                        #endregion
                        IsParsed = false;
                        // Stops at the first bad segment. A trailing '|' or an empty input
                        // produces such a segment and leaves IsParsed false.
                        break;
                    }
                }
            }
            catch
            {
                // Handles a null param, on which Split throws. Nothing is logged on this path.
                IsParsed = false;
            }
        }

        public string ResearchUniId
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
        public string ScripName
        {
            get
            {
                return data.GetValue(NRI.SCRIP_NAME);
            }
            set
            {
                data.SetValue(NRI.SCRIP_NAME, value);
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
        public string CMP
        {
            get
            {
                return data.GetValue(NRI.CMP);
            }
            set
            {
                data.SetValue(NRI.CMP, value);
            }
        }  
            
        public string BuySellRange
        {
            get
            {
                return data.GetValue(NRI.BUY_SELL_RANGE);
            }
            set
            {
                data.SetValue(NRI.BUY_SELL_RANGE, value);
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
        public string StopLoss
        {
            get
            {
                return data.GetValue(NRI.STOP_LOSS);
            }
            set
            {
                data.SetValue(NRI.STOP_LOSS, value);
            }
        }
        public string CallStatus
        {
            get
            {
                return data.GetValue(NRI.CALL_STATUS);
            }
            set
            {
                data.SetValue(NRI.CALL_STATUS, value);
            }
        }
        public string UpdateDate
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
        public string RecomBy
        {
            get
            {
                return data.GetValue(NRI.RECOMMENDED_BY);
            }
            set
            {
                data.SetValue(NRI.RECOMMENDED_BY, value);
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
        public string CallValidity
        {
            get
            {
                return data.GetValue(NRI.CALL_VALIDITY);
            }
            set
            {
                data.SetValue(NRI.CALL_VALIDITY, value);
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

        /// <summary>
        /// An ordinary auto-property outside the dictionary. It is never set by the parsing
        /// constructor, is not part of ToString, and stays null until assigned.
        /// </summary>
        public string PreviousCMP
        {
            get;
            set;
        }       
        
        /// <summary>
        /// Writes values only, with a comma after each, so a freshly constructed instance gives
        /// fourteen commas. The order follows Dictionary enumeration, which is not guaranteed.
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
                string appendedData = sb.ToString();
                sb.Remove(0, sb.Length);
                return appendedData;
            }

            catch (Exception e)
            {
                #region Log Register(s)
                // Failures are logged and an empty string is returned instead of throwing.
                Logger.Logger.logMessage(GeneralEvents.Reference, null, e.ToString());
                #endregion               
                return "";
            }
        }
    }
}
