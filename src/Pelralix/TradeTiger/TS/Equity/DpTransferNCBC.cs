using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.TS.Equity
{
/*
 * 
 * ***************************************************************
	'C 824 = CLIENTSTOCKQTY  
	'C 857 = DPNETQTY  
	'C 878 = SCRIPCODE  
	'C 899 = BUYSELL  
	'C 916 = EXCHANGECODE  
	'C 943 = CUSTOMERID  
	'C 966 = TRANSCLIENTSTOCKQTY  
	'C 1011 = TRANSDPMARGINQTY  
	'C 1050 = TRANSDPNETQTY  
	'C 1083 = DPMARGINQTY  
	'C 1110 = USER
*/
    public class DpTransferNCBC
    {
        /// <summary>
        /// All eleven fields stay plain strings, so no conversion or number check happens on get or
        /// set.
        /// </summary>
        private Dictionary<string, string> p_Data;
        private OrderReportHeader p_orObj = null;

        /// <summary>
        /// Every field starts empty and is written in this insertion order by ToString.
        /// </summary>
        public DpTransferNCBC()
        {
            p_Data = new Dictionary<string, string>();

            p_Data.Add("824", string.Empty);
            p_Data.Add("857", string.Empty);
            p_Data.Add("878", string.Empty);
            p_Data.Add("899", string.Empty);
            p_Data.Add("916", string.Empty);
            p_Data.Add("943", string.Empty);
            p_Data.Add("966", string.Empty);
            p_Data.Add("1011", string.Empty);
            p_Data.Add("1050", string.Empty);
            p_Data.Add("1083", string.Empty);
            p_Data.Add("1110", string.Empty);
        }
        #region OrderBook Call Properties
        public OrderReportHeader Header
        {
            get
            {
                return p_orObj;
            }
            set
            {
                p_orObj = value;
            }
        }
        #endregion

        public string CLIENTSTOCKQTY
        {
            get
            {
                return p_Data["824"];
            }
            set
            {
                p_Data["824"] = value;
            }
        }

        public string DPNETQTY
        {
            get
            {
                return p_Data["857"];
            }
            set
            {
                p_Data["857"] = value;
            }
        }

        public string SCRIPCODE
        {
            get
            {
                return p_Data["878"];
            }
            set
            {
                p_Data["878"] = value;
            }
        }

        public string BUYSELL
        {
            get
            {
                return p_Data["899"];
            }
            set
            {
                p_Data["899"] = value;
            }
        }

        public string EXCHANGECODE
        {
            get
            {
                return p_Data["916"];
            }
            set
            {
                p_Data["916"] = value;
            }
        }
        public string CUSTOMERID
        {
            get
            {
                return p_Data["943"];
            }
            set
            {
                p_Data["943"] = value;
            }
        }
        public string TRANSCLIENTSTOCKQTY
        {
            get
            {
                return p_Data["966"];
            }
            set
            {
                p_Data["966"] = value;
            }
        }
        public string TRANSDPMARGINQTY
        {
            get
            {
                return p_Data["1011"];
            }
            set
            {
                p_Data["1011"] = value;
            }
        }
        public string TRANSDPNETQTY
        {
            get
            {
                return p_Data["1050"];
            }
            set
            {
                p_Data["1050"] = value;
            }
        }
        public string DPMARGINQTY
        {
            get
            {
                return p_Data["1083"];
            }
            set
            {
                p_Data["1083"] = value;
            }
        }
        public string USER
        {
            get
            {
                return p_Data["1110"];
            }
            set
            {
                p_Data["1110"] = value;
            }
        }
        /// <summary>
        /// Output is the header text, then "key=value]" for each field, for example
        /// "...824=10]857=5]...1110=]", followed by the "[CancelOrder]" tag.
        /// </summary>
        public override string ToString()
        {
            StringBuilder _responseString = new StringBuilder();
            string strParamValue = string.Empty;
            try
            {
                // Header starts as null, so it has to be assigned before this call or the result
                // is an empty string and an error log entry.
                _responseString.Append(Header.ToString());
                foreach (KeyValuePair<string, string> keyValuePair in p_Data)
                {
                    _responseString.Append(keyValuePair.Key).Append("=").Append(keyValuePair.Value).Append("]");
                }
                // This record ends with the same "[CancelOrder]" tag as the cancel request.
                _responseString.Append("[CancelOrder]");
                return _responseString.ToString();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.GE_ErrorLog(this, exception.ToString());
                return string.Empty;
            }
        }
		

  }
}
