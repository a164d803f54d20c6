/*
 * Holds one research call record as a string-to-string map, where each named property reads or
 * writes one fixed key. The default constructor seeds every key with an empty string so that
 * getters for those keys find an entry. The string constructor runs it first, then overlays pairs
 * parsed from "key=value" items separated by '|'. ToString writes the map back in that same
 * pipe-separated form, so its output can be passed to the string constructor again when no value
 * contains '|' or '='. CallStatus and PreviousCMP live outside the map and take part in neither
 * step.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ResData
    {
        /// <summary>
        /// Set true once the string constructor stores at least one key=value pair, and reset to
        /// false if its loop throws; the default constructor leaves it false.
        /// </summary>
        public bool IsParsed = false;
        /// <summary>
        /// Backing store for all map-based properties; the dictionary uses the default
        /// case-sensitive string comparer, so a parsed key must match the property's key spelling
        /// exactly, and "scripcode" adds a separate entry instead of filling ScripCode.
        /// </summary>
        private readonly Dictionary<string, string> data;

        public ResData()
        {

            // Every property key is seeded here because the dictionary indexer's getter throws
            // KeyNotFoundException for a missing key, so a new property without a matching seed
            // would fail on read until it is set.
            data = new Dictionary<string, string>();
            data["ResearchUniId"] = string.Empty; //1

            data["Exchange"] = string.Empty; //2
            data["InstType"] = string.Empty; //3
            data["ScripCode"] = string.Empty; //4
            data["ScripName"] = string.Empty; //5
            data["OrdType"] = string.Empty; //6
            data["BuyRange"] = string.Empty; //7
            data["BuyPrice"] = string.Empty; //8
            data["SellRange"] = string.Empty; //9
            data["SellPrice"] = string.Empty; //10
            data["CMP"] = string.Empty; //11
            data["Target1"] = string.Empty; //12
            data["Target2"] = string.Empty; //13
            data["StopLoss"] = string.Empty; //14
            data["RecomBy"] = string.Empty; //15
            data["RecChannel"] = string.Empty; //16
            data["RecType"] = string.Empty; //17
            data["CallValidity"] = string.Empty; //18
            data["TimeFrame"] = string.Empty;//19
            data["Msg"] = string.Empty;//20
            data["CreateDate"] = string.Empty;//21
            data["UpdateDate"] = string.Empty;//22
            data["Remarks"] = string.Empty;//23
            data["CloseCallType"] = string.Empty;//24

        }
        /// <summary>
        /// Parses text such as "Exchange=NSE|ScripCode=ABC|": each '|'-separated item holding '='
        /// becomes a trimmed key and value, giving Exchange "NSE" and ScripCode "ABC", while the
        /// empty item after the trailing '|' has no '=' and is skipped.
        /// </summary>
        public ResData(string param)
            : this()
        {
            
            // Split runs outside the try, so a null param throws out of the constructor instead of
            // being logged.
            string[] tempparam = param.Split('|');
            IsParsed = false;
            foreach (string item in tempparam)
            {
                try
                {
                    if (item.Contains("="))
                    {
                        // Only the text between the first and second '=' is kept as the value, so
                        // "Msg=a=b" stores "a"; keys not seeded by the default constructor are
                        // added as new entries and then appear in ToString output.
                        string[] vals = item.Split('=');
                        data[vals[0].Trim()] = vals[1].Trim();
                        // One stored pair is enough to mark the record parsed; items without '='
                        // are ignored and do not clear the flag.
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // On failure the error is logged, the flag is cleared and the remaining items
                    // are skipped, while pairs already stored stay in the map.
                    GeneralFunctions.TTWriteLog(GeneralEvents.Reference, null, ex.ToString());
                    IsParsed = false;
                    break;
                }
            }
        }

        public string ResearchUniId
        {
            get
            {
                return data["ResearchUniId"];
            }
            set
            {
                data["ResearchUniId"] = value;
            }
        }
        public string Exchange
        {
            get
            {
                return data["Exchange"];
            }
            set
            {
                data["Exchange"] = value;
            }
        }

        public string InstType
        {
            get
            {
                return data["InstType"];
            }
            set
            {
                data["InstType"] = value;
            }
        }
        public string ScripCode
        {
            get
            {
                return data["ScripCode"];
            }
            set
            {
                data["ScripCode"] = value;
            }
        }
        public string ScripName
        {
            get
            {
                return data["ScripName"];
            }
            set
            {
                data["ScripName"] = value;
            }
        }
        public string OrdType
        {
            get
            {
                return data["OrdType"];
            }
            set
            {
                data["OrdType"] = value;
            }
        }
        public string CMP
        {
            get
            {
                return data["CMP"];
            }
            set
            {
                data["CMP"] = value;
            }
        }
        public string BuyRange
        {
            get
            {
                return data["BuyRange"];
            }
            set
            {
                data["BuyRange"] = value;
            }
        }
        public string BuyPrice
        {
            get
            {
                return data["BuyPrice"];
            }
            set
            {
                data["BuyPrice"] = value;
            }
        }
        public string SellRange
        {
            get
            {
                return data["SellRange"];
            }
            set
            {
                data["SellRange"] = value;
            }
        }
        public string SellPrice
        {
            get
            {
                return data["SellPrice"];
            }
            set
            {
                data["SellPrice"] = value;
            }
        }
        public string Target1
        {
            get
            {
                return data["Target1"];
            }
            set
            {
                data["Target1"] = value;
            }
        }
        public string Target2
        {
            get
            {
                return data["Target2"];
            }
            set
            {
                data["Target2"] = value;
            }
        }
        public string StopLoss
        {
            get
            {
                return data["StopLoss"];
            }
            set
            {
                data["StopLoss"] = value;
            }
        }
        public string RecomBy
        {
            get
            {
                return data["RecomBy"];
            }
            set
            {
                data["RecomBy"] = value;
            }
        }
        public string RecChannel
        {
            get
            {
                return data["RecChannel"];
            }
            set
            {
                data["RecChannel"] = value;
            }
        }
        public string RecType
        {
            get
            {
                return data["RecType"];
            }
            set
            {
                data["RecType"] = value;
            }
        }
        public string CallValidity
        {
            get
            {
                return data["CallValidity"];
            }
            set
            {
                data["CallValidity"] = value;
            }
        }
        public string TimeFrame
        {
            get
            {
                return data["TimeFrame"];
            }
            set
            {
                data["TimeFrame"] = value;
            }
        }
        public string Msg
        {
            get
            {
                return data["Msg"];
            }
            set
            {
                data["Msg"] = value;
            }
        }
        public string CreateDate
        {
            get
            {
                return data["CreateDate"];
            }
            set
            {
                data["CreateDate"] = value;
            }
        }
        public string UpdateDate
        {
            get
            {
                return data["UpdateDate"];
            }
            set
            {
                data["UpdateDate"] = value;
            }
        }
        public string Remarks
        {
            get
            {
                return data["Remarks"];
            }
            set
            {
                data["Remarks"] = value;
            }
        }
        public string CloseCallType
        {
            get
            {
                return data["CloseCallType"];
            }
            set
            {
                data["CloseCallType"] = value;
            }
        }
        /// <summary>
        /// Plain auto-properties outside the map: the string constructor never sets them and
        /// ToString never writes them, so they start null.
        /// </summary>
        public string CallStatus { get; set; }
        public string PreviousCMP { get; set; }

        #region Public Methods

        /// <summary>
        /// Writes each map entry as key=value followed by '|', so a seeded key with an empty value
        /// yields "Key=|" and the result ends with '|'.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string str = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in data)
                    sb.Append(item.Key).Append("=").Append(item.Value).Append("|");
                str = sb.ToString();
                // The text is copied out before the builder is cleared, so clearing does not
                // affect the returned value.
                sb.Remove(0, sb.Length);
                return str;
            }
            catch (Exception ex)
            {
                // Any failure is logged and an empty string is returned, which the string
                // constructor would read as a record with IsParsed false, since "" holds no '='.
                GeneralFunctions.TTWriteLog(GeneralEvents.Reference, null, ex.ToString());
                return "";
            }
        }

        #endregion Public Methods
    }
}
