/*
 * Holds one trade record as a dictionary from coded field names to text, with properties that read
 * and write single entries. The string constructor seeds defaults and then overlays key=value
 * pairs from a '|'-separated message. ToString writes the dictionary back in that same format.
 * Unlike TOReportResponse, no field is derived after parsing, so numeric fields are converted only
 * when their properties are read.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class TradeDetailReportResponse
    {
        #region Private Variables

        /// <summary>
        /// False until a pair is stored, and reset to false if an exception ends parsing.
        /// </summary>
        private bool _IsParsed = false;
        /// <summary>
        /// Keys a message adds beyond the seeded ones are kept and written out by ToString.
        /// </summary>
        private Dictionary<string, string> reportResponse;

        #endregion

        #region Constructor

        /// <summary>
        /// Seeds the defaults only: text fields read empty, and ExecQty, ExecPrice and TradeValue
        /// read 0.
        /// </summary>
        public TradeDetailReportResponse()
        {
            InitializeFields();
        }

        /// <summary>
        /// Nothing is converted after the loop, so a non-numeric SDEXQT still constructs and throws
        /// only when ExecQty is read.
        /// </summary>
        public TradeDetailReportResponse(string param)
        {
            string[] words = param.Split('|');
            InitializeFields();
            IsParsed = false;
            foreach (string word in words)
            {
                try
                {
                    // Segments without '=' are skipped, so "SDEXCH=A||x" stores only SDEXCH.
                    if (word.Contains("="))
                    {
                        string[] words2 = word.Split('=');
                        // Stores the trimmed key and the text up to any second '='. A repeated key
                        // keeps its last value, and an empty value overwrites the default.
                        reportResponse[words2[0].Trim()] = words2[1].Trim();
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // Pairs stored earlier remain, but later segments are never read.
                    IsParsed = false;
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.AddModuleEvent(this, "Unable to process message." + "\n" + ex.Source + "\n" + ex.StackTrace);
                    break;
                }
            }
        }

        #endregion

        #region Public Method And Properties
        public bool IsParsed
        {
            get
            {
                return this._IsParsed;
            }
            set
            {
                _IsParsed = value;
            }
        }
        public string TradeId
        {
            get
            {
                return reportResponse["SDSBCD"];
            }
            set
            {
                reportResponse["SDSBCD"] = value;
            }
        }
        public string ScripCode
        {
            get
            {
                return reportResponse["SDSPCD"];
            }
            set
            {
                reportResponse["SDSPCD"] = value;
            }
        }
        public string Exchange
        {
            get
            {
                return reportResponse["SDEXCH"];
            }
            set
            {
                reportResponse["SDEXCH"] = value;
            }
        }
        public string OrderType
        {
            get
            {
                return reportResponse["SDORDYP"];
            }
            set
            {
                reportResponse["SDORDYP"] = value;
            }
        }
        public string ExecDate
        {
            get
            {
                return reportResponse["SDEXDT"];
            }
            set
            {
                reportResponse["SDEXDT"] = value;
            }
        }
        public string ExecTime
        {
            get
            {
                return reportResponse["SDEXTM"];
            }
            set
            {
                reportResponse["SDEXTM"] = value;
            }
        }
        public long ExecQty
        {
            get
            {
                // Convert.ToInt64 throws FormatException for stored text that is empty or not an
                // integer, such as "10.5".
                return Convert.ToInt64(reportResponse["SDEXQT"]);
            }
            set
            {
                // The "0" format writes the long as plain digits, so 1500 is stored as "1500".
                reportResponse["SDEXQT"] = value.ToString("0");
            }
        }
        public float ExecPrice
        {
            get
            {
                return Convert.ToSingle(reportResponse["SDEXPR"]);
            }
            set
            {
                // Stored without rounding to a whole number.
                reportResponse["SDEXPR"] = value.ToString("R");
            }
        }
        public float TradeValue
        {
            get
            {
                return Convert.ToSingle(reportResponse["SDTVAL"]);
            }
            set
            {
                reportResponse["SDTVAL"] = value.ToString("R");
            }
        }
        public string OrderId
        {
            get
            {
                return reportResponse["SDORBPID"];
            }
            set
            {
                reportResponse["SDORBPID"] = value;
            }
        }
        public string InstrumentType
        {
            get
            {
                return reportResponse["INST"];
            }
            set
            {
                reportResponse["INST"] = value;
            }
        }
        public string SecurityName
        {
            get
            {
                // Uses the SASPCN key, the same code TOReportResponse uses for its security name,
                // not an SD-prefixed one.
                return reportResponse["SASPCN"];
            }
            set
            {
                reportResponse["SASPCN"] = value;
            }
        }
        public string ExpiryDate
        {
            get
            {
                return reportResponse["SDEXPYDT"];
            }
            set
            {
                reportResponse["SDEXPYDT"] = value;
            }
        }
        public string OptionType
        {
            get
            {
                return reportResponse["SDOPTTYP"];
            }
            set
            {
                reportResponse["SDOPTTYP"] = value;
            }
        }
        public string StrikePrice
        {
            get
            {
                // Kept as text, so no conversion applies, unlike ExecPrice.
                return reportResponse["SDSTRKPRC"];
            }
            set
            {
                reportResponse["SDSTRKPRC"] = value;
            }
        }
        public string CaLevel
        {
            get
            {
                return reportResponse["CALEV"];
            }
            set
            {
                reportResponse["CALEV"] = value;
            }
        }

        #endregion

        #region Private Methods And Functions

        /// <summary>
        /// Replaces the dictionary and seeds every key a property reads, so getters find their key
        /// even when a message omitted it. Only the three numeric fields default to "0".
        /// </summary>
        private void InitializeFields()
        {
            reportResponse = new Dictionary<string, string>();
            reportResponse["SDSBCD"] = string.Empty;
            reportResponse["SDSPCD"] = string.Empty;
            reportResponse["SDEXCH"] = string.Empty;
            reportResponse["SDORDYP"] = string.Empty;
            reportResponse["SDEXDT"] = string.Empty;
            reportResponse["SDEXTM"] = string.Empty;
            reportResponse["SDEXQT"] = "0";
            reportResponse["SDEXPR"] = "0";
            reportResponse["SDTVAL"] = "0";
            reportResponse["SDORBPID"] = string.Empty;
            reportResponse["INST"] = string.Empty;
            reportResponse["SASPCN"] = string.Empty;
            reportResponse["SDEXPYDT"] = string.Empty;
            reportResponse["SDOPTTYP"] = string.Empty;
            reportResponse["SDSTRKPRC"] = string.Empty;
            reportResponse["CALEV"] = string.Empty;
        }
        #endregion

        /// <summary>
        /// Writes key=value| for every entry, including a trailing '|'. When no value contains '|'
        /// or '=', the result parses back through the string constructor to the same entries. On an
        /// exception it logs and returns an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (KeyValuePair<string, string> kvp in reportResponse)
                {
                    sb.Append(kvp.Key).Append("=").Append(kvp.Value).Append("|");
                }
                string result = sb.ToString();
                sb.Remove(0, sb.Length);

                return result;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.AddModuleEvent(this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
