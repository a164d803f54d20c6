using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;


namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Holds one holdings position as string pairs keyed by numeric field tags. Numeric properties
    /// convert on every get and set through Utility, so the dictionary stays the only store and
    /// ToString can echo it back.
    /// </summary>
    public partial class PositionReportResponse
    {
        private bool _isParsed;
        Dictionary<string, string> data;

        /// <summary>
        /// Seeds every tag the empty instance can read, so getters for these tags find a key. Tags
        /// read by the redemption, reinvestment and SwitchInRate properties are not seeded here, so
        /// those getters need the key to be set first.
        /// </summary>
        public PositionReportResponse()
        {

            this.data = new Dictionary<string, string>();
            data.Add("3761", "");
            data.Add("3778", "");
            data.Add("3795", "");
            data.Add("1", String.Empty);
            data.Add("2360", String.Empty);
            data.Add("2400", String.Empty);
            data.Add("3672", "");
            data.Add("3685", "");
            data.Add("3698", "");
            data.Add("3814", "");
            data.Add("3837", "");
            data.Add("3860", "");
            data.Add("4233", "");
            data.Add("4250", "");
            data.Add("4267", "");
            data.Add("4286", "");
            data.Add("4303", "");
            data.Add("4320", "");
            data.Add("340", String.Empty); 
            data.Add("2480", String.Empty);
            data.Add("2635", String.Empty);
            data.Add("2495", String.Empty);
            data.Add("4003", "");
            data.Add("4022", "");
            data.Add("4045", "");
            data.Add("4339", "");
            data.Add("4095", "");
            data.Add("4120", "");
            data.Add("4145", "");
            data.Add("4172", "");
            data.Add("4191", "");
            data.Add("3060", String.Empty);
            data.Add("414", String.Empty);
            data.Add("319", String.Empty);
            data.Add("3713", "");
            data.Add("3734", "");
            data.Add("4212", "");
        }

        /// <summary>
        /// Builds the instance from a message such as "1=C01|2360=F9|3672=1500.5". A part without
        /// '=' is skipped. A repeated tag keeps its last value. An empty or '='-free message leaves
        /// IsParsed false.
        /// </summary>
        public PositionReportResponse(string param)
        {
            string[] datas = param.Split('|');

            // Nothing is pre-seeded on this path, so a getter whose tag the message did not carry
            // throws KeyNotFoundException.
            this.data = new Dictionary<string, string>();
            this.IsParsed = false;
            
            foreach (string s in datas)
            {
                try
                {
                    if (s.Contains("="))
                    {
                        // Everything after the first '=' becomes the value, so "a=b=c" stores
                        // "b=c".
                        string[] str = s.Split(new[] { '=' }, 2);
                        data[str[0].Trim()] = str[1].Trim();
                        // One readable pair is enough to mark the instance parsed.
                        this.IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // On the first failing part, parsing stops and IsParsed is cleared. Pairs
                    // stored before the failure stay in the dictionary.
                    this.IsParsed = false;
                    MFEvents.GeneralMessageHandler(GeneralEvents.Reference, this, "ERROR:" + ex.Message + "\r\n" + ex.StackTrace);
                    break;
                }
            }
            // After any successful parse, CurrentNAV, CurrentAmount and NotionalPL are blank
            // whatever the message carried. This also creates those keys, so their getters cannot
            // throw on a parsed instance.
            if (this.IsParsed)
            {
                data["3713"] = "";
                data["3734"] = "";
                data["4212"] = "";
            }
        }

        /// <summary>
        /// Hidden from property grids, so this flag never appears as a column next to the report
        /// fields.
        /// </summary>
        [Browsable(false)]
        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }

        /// <summary>
        /// A reply row that carried no key=value pair holds no record.
        /// </summary>
        public bool IsPositionReportAvailable { get { return IsParsed; } }
        #region Public Properties
        public string SchName
        {
            get
            {
                return data["2635"];
            }
            set
            {
                data["2635"] = value;
            }
        }
        
        public string SchType
        {
            get
            {
                return data["2495"];
            }
            set
            {
                data["2495"] = value;
            }
        }
        
        public string FolioNo
        {
            get
            {
                return data["2360"];
            }
            set
            {
                data["2360"] = value;
            }
        }
        
        /// <summary>
        /// Read as a double through Utility.StringToDouble. Written back as text through
        /// Utility.DoubleToString, so the stored string follows that helper's format, not the
        /// caller's.
        /// </summary>
        public double NetAmount
        {
            get
            {
                return Utility.StringToDouble(data["3672"]);
            }
            set
            {
                data["3672"] = Utility.DoubleToString(ref value);
            }
        }
        
        public double NetQty
        {
            get
            {
                return Utility.StringToDouble(data["3685"]);
            }
            set
            {
                data["3685"] = Utility.DoubleToString(ref value);
            }
        }
        
        public double NetRate
        {
            get
            {
                return Utility.StringToDouble(data["3698"]);
            }
            set
            {
                data["3698"] = Utility.DoubleToString(ref value);
            }
        }
        
        /// <summary>
        /// Blanked by the parsing constructor, so the value comes only from this setter after
        /// construction.
        /// </summary>
        public double CurrentNAV
        {
            get
            {
                return Utility.StringToDouble(data["3713"]);
            }
            set
            {
                data["3713"] = Utility.DoubleToString(ref value);
            }
        }
        
        public double CurrentAmount
        {
            get
            {
                return Utility.StringToDouble(data["3734"]);
            }
            set
            {
                data["3734"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double BonusAmount
        {
            get
            {
                return Utility.StringToDouble(data["3761"]);
            }
            set
            {
                data["3761"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double BonusQty
        {
            get
            {
                return Utility.StringToDouble(data["3778"]);
            }
            set
            {
                data["3778"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double BonusRate
        {
            get
            {
                return Utility.StringToDouble(data["3795"]);
            }
            set
            {
                data["3795"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public string CustomerId
        {
            get
            {
                return data["1"];
            }
            set
            {
                data["1"] = value;
            }
        }
        
        [Browsable(false)]
        public string MutCode
        {
            get
            {
                return data["2400"];
            }
            set
            {
                data["2400"] = value;
            }
        }
        
        [Browsable(false)]
        public double PurchaseAmount
        {
            get
            {
                return Utility.StringToDouble(data["3814"]);
            }
            set
            {
                data["3814"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double PurchaseQty
        {
            get
            {
                return Utility.StringToDouble(data["3837"]);
            }
            set
            {
                data["3837"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double PurchaseRate
        {
            get
            {
                return Utility.StringToDouble(data["3860"]);
            }
            set
            {
                data["3860"] = Utility.DoubleToString(ref value);
            }
        }
        
        /// <summary>
        /// Tags 3885, 3904, 3923, 3944, 3963, 3982 and 4068 are absent from the seeded set. The
        /// getter works only after the setter or a message has supplied the tag.
        /// </summary>
        [Browsable(false)]
        public double ReedeemAmount
        {
            get
            {
                return Utility.StringToDouble(data["3885"]);
            }
            set
            {
                data["3885"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double ReedemQty
        {
            get
            {
                return Utility.StringToDouble(data["3904"]);
            }
            set
            {
                data["3904"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double ReedemRate
        {
            get
            {
                return Utility.StringToDouble(data["3923"]);
            }
            set
            {
                data["3923"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double ReinvAmount
        {
            get
            {
                return Utility.StringToDouble(data["3944"]);
            }
            set
            {
                data["3944"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double ReinvQty
        {
            get
            {
                return Utility.StringToDouble(data["3963"]);
            }
            set
            {
                data["3963"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double ReinvRate
        {
            get
            {
                return Utility.StringToDouble(data["3982"]);
            }
            set
            {
                data["3982"] = Utility.DoubleToString(ref value);
            }
        }

        [Browsable(false)]
        public string Remarks
        {
            get
            {
                return data["340"];
            }
            set
            {
                data["340"] = value;
            }
        }
        
        /// <summary>
        /// This is the only property explicitly marked Browsable(true). Unmarked properties, such
        /// as SchName and the Net figures, are also shown by default.
        /// </summary>
        [Browsable(true)]
        public string SchCode
        {
            get
            {
                return data["2480"];
            }
            set
            {
                data["2480"] = value;
            }
        }
        
        [Browsable(false)]
        public double SwitchAmount
        {
            get
            {
                return Utility.StringToDouble(data["4003"]);
            }
            set
            {
                data["4003"] = Utility.DoubleToString(ref value);
            }
        }

        [Browsable(false)]
        public double SwitchInAmount
        {
            get
            {
                return Utility.StringToDouble(data["4022"]);
            }
            set
            {
                data["4022"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchInQty
        {
            get
            {
                return Utility.StringToDouble(data["4045"]);
            }
            set
            {
                data["4045"] = Utility.DoubleToString(ref value);
            }
        }

        [Browsable(false)]
        public double SwitchInRate
        {
            get
            {
                return Utility.StringToDouble(data["4068"]);
            }
            set
            {
                data["4068"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchOutAmount
        {
            get
            {
                return Utility.StringToDouble(data["4095"]);
            }
            set
            {
                data["4095"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchOutQty
        {
            get
            {
                return Utility.StringToDouble(data["4120"]);
            }
            set
            {
                data["4120"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchOutRate
        {
            get
            {
                return Utility.StringToDouble(data["4145"]);
            }
            set
            {
                data["4145"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchQty
        {
            get
            {
                return Utility.StringToDouble(data["4172"]);
            }
            set
            {
                data["4172"] = Utility.DoubleToString(ref value);
            }
        }
        
        [Browsable(false)]
        public double SwitchRate
        {
            get
            {
                return Utility.StringToDouble(data["4191"]);
            }
            set
            {
                data["4191"] = Utility.DoubleToString(ref value);
            }
        }
        [Browsable(false)]
        public string SwitchScheme
        {
            get
            {
                return data["3060"];
            }
            set
            {
                data["3060"] = value;
            }
        }
        [Browsable(false)]
        public string UpdateDate
        {
            get
            {
                return data["414"];
            }
            set
            {
                data["414"] = value;
            }
        }
        [Browsable(false)]
        public string UpdateUser
        {
            get
            {
                return data["319"];
            }
            set
            {
                data["319"] = value;
            }
        }
        
        /// <summary>
        /// Kept as raw text, not converted through Utility, so whatever string is set is returned
        /// unchanged.
        /// </summary>
        public string NotionalPL
        {
            get { return data["4212"]; }
            set { data["4212"] = value; }
        }
        #endregion Public Properties

        /// <summary>
        /// Writes every pair as "key=value|", trailing bar included, e.g. "1=C01|2360=F9|". Pair
        /// order follows the dictionary's enumeration. On failure the error is reported and an
        /// empty string is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbData = new StringBuilder();
            string resultString = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> kvp in data)
                {
                    sbData = sbData.Append(kvp.Key).Append("=").Append(kvp.Value).Append("|");
                }
                resultString = sbData.ToString();
                // Clearing the builder does not affect resultString, which was already copied out.
                sbData.Remove(0, sbData.Length);
                return resultString;
            }
            catch (Exception ex)
            {
                MFEvents.GeneralMessageHandler(GeneralEvents.Reference, this, ex.ToString());
                return "";
            }
        }
    }
}
