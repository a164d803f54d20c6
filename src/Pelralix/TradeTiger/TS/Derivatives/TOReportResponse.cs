/*
 * Holds one row of a derivatives report as a dictionary from coded field names to text, with typed
 * properties that convert on each read and format on each write. The string constructor seeds
 * defaults, then overlays key=value pairs from a '|'-separated message. After that it derives
 * SAMABK as the sum of SASMTM and SAMPL. ToString writes the dictionary back in the same pair
 * format, so its output can be passed to the string constructor again. That constructor then
 * recomputes SAMABK instead of keeping the emitted one.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class TOReportResponse
    {
        #region Private Variables
        /// <summary>
        /// Starts false and becomes true once any pair is stored; the parsing constructor sets it
        /// back to false if an exception stops the loop.
        /// </summary>
        private bool _IsParsed = false; 
        /// <summary>
        /// Maps each coded field name to its raw text, and every property reads and writes through
        /// it; keys from a message that no property uses are stored too and reappear in ToString.
        /// </summary>
        private Dictionary<string, string> reportResponse;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves only the defaults, so numeric properties read 0 and text properties read an empty
        /// string.
        /// </summary>
        public TOReportResponse()
        {
            InitializeFields();
        }
        /// <summary>
        /// Each '|'-separated segment containing '=' sets one entry, and a later duplicate key
        /// overwrites an earlier one. Segments without '=' are skipped, so "A=1||junk|B=2" stores A
        /// and B. Pairs stored before an exception stay in place.
        /// </summary>
        public TOReportResponse(string param)
        {
            string[] words = param.Split('|');
            InitializeFields();
            IsParsed = false; 
            foreach (string word in words)
            {
                try
                {
                    if (word.Contains("="))
                    {
                        string[] words2 = word.Split('=');
                        // Only the text between the first and second '=' is kept, so "SASPCN=X=Y"
                        // stores "X". Key and value are both trimmed, and an empty value such as
                        // "SAMPL=" replaces the default "0" with "".
                        reportResponse[words2[0].Trim()] = words2[1].Trim();
                        IsParsed = true;  
                    }
                }
                catch (Exception ex)
                {
                    // Parsing stops at the first failure, so later segments are not read even if
                    // they are well formed.
                    IsParsed = false; 
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.AddModuleEvent(this, "Unable to process message." + "\n" + ex.Source + "\n" + ex.StackTrace);
                    break;
                }
            }
            // This runs outside the try block, so a non-numeric or empty SASMTM or SAMPL makes
            // Convert.ToSingle throw out of the constructor. Example: SASMTM=12.5 and SAMPL=-2.5
            // give 10, and when neither is sent the two "0" defaults give 0.
            float tempBooked = Convert.ToSingle(reportResponse["SASMTM"]) + Convert.ToSingle(reportResponse["SAMPL"]);
            // Replaces any SAMABK the message carried, and uses the default float format rather
            // than the "R" the setters use.
            reportResponse["SAMABK"] = (tempBooked.ToString());
        }
       
        #endregion

        #region Public Methods And Properties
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
        public string Instrument
        {
            get
            {
                return reportResponse["SASPCD"];
            }
            set
            {
                reportResponse["SASPCD"] = value;
            }
        }
        public string SecurityName
        {
            get
            {
                return reportResponse["SASPCN"];
            }
            set
            {
                reportResponse["SASPCN"] = value;
            }
        }
        public long BalQty
        {
            get
            {
                // Conversion happens on every read, so stored message text that is empty or not a
                // whole number throws here rather than at parse time.
                return Convert.ToInt64(reportResponse["SARBQTY"]);
            }
            set
            {
                // Quantities are stored as whole numbers; rates and values keep their fractions
                // ("R"), so BuyRate = 101.75f is stored as "101.75".
                reportResponse["SARBQTY"] = value.ToString("0");
            }
        }
        public float BalRate
        {
            get
            {
                return Convert.ToSingle(reportResponse["SARBBT"]);
            }
            set
            {
                reportResponse["SARBBT"] = value.ToString("R");
            }
        }
        public float BalValue
        {
            get
            {
                return Convert.ToSingle(reportResponse["SABBVAL"]);
            }
            set
            {
                reportResponse["SABBVAL"] = value.ToString("R");
            }
        }
        public long BuyQty
        {
            get
            {
                return Convert.ToInt64(reportResponse["SATBQTY"]);
            }
            set
            {
                reportResponse["SATBQTY"] = value.ToString("0");
            }
        }
        public float BuyRate
        {
            get
            {
                return Convert.ToSingle(reportResponse["SATBBT"]);
            }
            set
            {
                reportResponse["SATBBT"] = value.ToString("R");
            }
        }
        public float BuyValue
        {
            get
            {
                // Reads and writes key SATBQTYAVL, so the buy value must arrive under that key.
                return Convert.ToSingle(reportResponse["SATBQTYAVL"]);
            }
            set
            {
                reportResponse["SATBQTYAVL"] = value.ToString("R");
            }
        }
        public long SellQty
        {
            get
            {
                return Convert.ToInt64(reportResponse["SATSQTY"]);
            }
            set
            {
                reportResponse["SATSQTY"] = value.ToString("0");
            }
        }
        public float SellRate
        {
            get
            {
                return Convert.ToSingle(reportResponse["SATST"]);
            }
            set
            {
                reportResponse["SATST"] = value.ToString("R");
            }
        }
        public float SellValue
        {
            get
            {
                return Convert.ToSingle(reportResponse["SATSVAL"]);
            }
            set
            {
                reportResponse["SATSVAL"] = value.ToString("R");
            }
        }
        /// <summary>
        /// The parsing constructor sets this from SASMTM plus SAMPL. Setting it directly doesn't
        /// change those two fields, and setting SettledMTMPL or BookedPL later doesn't update it.
        /// </summary>
        public float Booked
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAMABK"]);
            }
            set
            {
                reportResponse["SAMABK"] = value.ToString("R");
            }
        }
        public float SettledMTMPL
        {
            get
            {
                return Convert.ToSingle(reportResponse["SASMTM"]);
            }
            set
            {
                reportResponse["SASMTM"] = value.ToString("R");
            }
        }
        public float BookedPL
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAMPL"]);
            }
            set
            {
                reportResponse["SAMPL"] = value.ToString("R");
            }
        }
        public long NetQty
        {
            get
            {
                return Convert.ToInt64(reportResponse["SANETQTY"]);
            }
            set
            {
                reportResponse["SANETQTY"] = value.ToString("0");
            }
        }
        public float NetRate
        {
            get
            {
                return Convert.ToSingle(reportResponse["SANETRT"]);
            }
            set
            {
                reportResponse["SANETRT"] = value.ToString("R");
            }
        }
        public float NetValue
        {
            get
            {
                return Convert.ToSingle(reportResponse["SANETVAL"]);
            }
            set
            {
                reportResponse["SANETVAL"] = value.ToString("R");
            }
        }
        public float MarketPrice
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAMKTPRC"]);
            }
            set
            {
                reportResponse["SAMKTPRC"] = value.ToString("R");
            }
        }
        public float OpenSettledMTMPL
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAOMTM"]);
            }
            set
            {
                reportResponse["SAOMTM"] = value.ToString("R");
            }
        }
        public float OpenIntradayMTMPL
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAOITM"]);
            }
            set
            {
                reportResponse["SAOITM"] = value.ToString("R");
            }
        }
        public float UnderlyingPrice
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAUPRC"]);
            }
            set
            {
                reportResponse["SAUPRC"] = value.ToString("R");
            }
        }
        public float ExerAssgnValue
        {
            get
            {
                return Convert.ToSingle(reportResponse["SAEAA"]);
            }
            set
            {
                reportResponse["SAEAA"] = value.ToString("R");
            }
        }
        #endregion

        #region Private Functions And Methods
        /// <summary>
        /// Replaces the dictionary and seeds every key a property reads, so getters find their key
        /// even when a message omits it.
        /// </summary>
        private void InitializeFields()
        {
            reportResponse = new Dictionary<string, string>();
            reportResponse["SASPCD"] = string.Empty;
            reportResponse["SASPCN"] = string.Empty;
            reportResponse["SARBQTY"] = "0";
            reportResponse["SARBBT"] = "0";
            reportResponse["SABBVAL"] = "0";
            reportResponse["SATBQTY"] = "0";
            reportResponse["SATBBT"] = "0";
            reportResponse["SATBQTYAVL"] = "0";
            reportResponse["SATSQTY"] = "0";
            reportResponse["SATST"] = "0";
            reportResponse["SATSVAL"] = "0";
            // Converts to 0 like the other numeric defaults, but ToString emits it as "00" when
            // only the parameterless constructor was used.
            reportResponse["SAMABK"] = "00";
            reportResponse["SASMTM"] = "0";
            reportResponse["SAMPL"] = "0";
            reportResponse["SANETQTY"] = "0";
            reportResponse["SANETRT"] = "0";
            reportResponse["SANETVAL"] = "0";
            reportResponse["SAMKTPRC"] = "0";
            reportResponse["SAOMTM"] = "0";
            reportResponse["SAOITM"] = "0";
            reportResponse["SAUPRC"] = "0";
            reportResponse["SAEAA"] = "0";
        }

        #endregion
        /// <summary>
        /// Emits each entry as key=value followed by '|', including a trailing '|', in the
        /// dictionary's enumeration order. On an exception it logs and returns an empty string.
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
