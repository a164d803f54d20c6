using System;
using System.Text;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
/*
c 191=scrip code Segment Request Number
c 210=Demat Balance
c 233=Off Market Blocked Balance
c 280=Pledged Balance
c 309=Pelralix Locked Balance
c 340=Tradeable
c 359=LTP
c 468=Exchange
c 375=DP Haircut
c 396=Value Before Hair cut
c 433=Value After Hair cut
 * 
 * */
    /// <summary>
    /// This class handles the DPResponse.
    /// </summary>
    public class DPDetail
    {
        #region Variables
        bool _isParsed;
        /// <summary>
        /// The default constructor pre-fills thirteen keys, but the parsing constructor starts
        /// empty and holds only the keys found in the response.
        /// </summary>
        Dictionary<string, string> p_Data;
        #endregion

        public DPDetail()
        {
            p_Data = new Dictionary<string, string>();

            #region other members
            p_Data.Add("191", "");
            p_Data.Add("210", "");
            p_Data.Add("233", "");
            p_Data.Add("280", "");
            p_Data.Add("309", "");
            p_Data.Add("340", "");
            p_Data.Add("359", "");
            p_Data.Add("375", "");
            p_Data.Add("396", "");
            p_Data.Add("433", "");
            p_Data.Add("468", "");
            p_Data.Add("485", ""); 
            p_Data.Add("508", ""); 
            #endregion
        }
        /// <summary>
        /// Parses a pipe-separated response of "key=value" items, for example
        /// "191=500325|210=100|468=NSE", into the field table.
        /// </summary>
        public DPDetail(string param)
        {
            string[] _arrParam = param.Split('|'); //Splitting the parameters 

            p_Data = new Dictionary<string, string>();

            IsParsed = false;
            foreach (string _parameter in _arrParam)
            {
                try
                {
                    // Items without "=" are skipped and leave IsParsed unchanged.
                    if (_parameter.Contains("="))
                    {
                        //Split further if the parameter has a = in it
                        string[] _arrRecord = _parameter.Split('=');
                        // Only the text before the second "=" is kept, so "a=b=c" stores "b"; a
                        // repeated key overwrites the earlier value.
                        p_Data[_arrRecord[0].Trim()] = _arrRecord[1].Trim();
                        // IsParsed becomes true as soon as one item is read, so a response holding
                        // any single pair counts as parsed.
                        IsParsed = true;
                    }
                    
                }
                catch (Exception)
                {
                    // A failing item stops the loop, and pairs already stored stay in the table
                    // even though IsParsed is false.
                    IsParsed = false;
                    break;
                }
            }
        }
        #region Properties

        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }

        public string ScripCode
        {
            get
            {
                return p_Data["191"];
            }
            set
            {
                p_Data["191"] = value;
            }
        }
        /// <summary>
        /// Numeric getters convert on every read: an empty value, as left by the default
        /// constructor, throws FormatException, and a key absent from a parsed response throws
        /// KeyNotFoundException.
        /// </summary>
        public long DPBalanceAC
        {
            get
            {
                return Convert.ToInt64(p_Data["210"]);
            }
            set
            {
                 p_Data["210"] =value.ToString();
            }
        }
        public long OffMarketBlockedBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["233"]);
            }
            set
            {
                p_Data["233"] = value.ToString();
            }
        }
        public long PledgedBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["280"]);
            }
            set
            {
                p_Data["280"] = value.ToString();
            }
        }
        public long SKLockedBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["309"]);
            }
            set
            {
                p_Data["309"] = value.ToString();
            }
        }
        public string Tradeable
        {
            get
            {
                return p_Data["340"];
            }
            set
            {
                p_Data["340"] = value;
            }
        }
        public float LTP
        {
            get
            {
               return Convert.ToSingle(p_Data["359"]);
            }
            set
            {
                p_Data["359"] = value.ToString("R");
            }
        }
        public float DPHairCut
        {
            get
            {
                return Convert.ToSingle(p_Data["375"]);
            }
            set
            {
                p_Data["375"] = value.ToString("R");
            }
        }
        public float ValueBeforeHairCut
        {
            get
            {
                return Convert.ToSingle(p_Data["396"]);
            }
            set
            {
                p_Data["396"] = value.ToString("R");
            }
        }
        public float ValueAfterHairCut
        {
            get
            {
                return Convert.ToSingle(p_Data["433"]);
            }
            set
            {
                p_Data["433"] = value.ToString("R");
            }
        }
        /// <summary>
        /// Only this getter checks the key first, so it gives an empty string when a parsed
        /// response has no exchange.
        /// </summary>
        public string Exchange
        {
            get
            {
                if (p_Data.ContainsKey("468"))
                {
                    return p_Data["468"];
                }
                return string.Empty;
            }
            set
            {
                p_Data["468"] = value.ToString();
            }
        }
       
        [System.ComponentModel.Browsable(false)]
        public string ErrorStatus
        {
            get
            {
                return p_Data["485"];
            }
            set
            {
                p_Data["485"] = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string ErrorMsg
        {
            get
            {
                return p_Data["508"];
            }
            set
            {
                p_Data["508"] = value;
            }
        }
        #endregion

       
        /// <summary>
        /// Writes "key=value]" for each field in dictionary order, with no header and no trailing
        /// tag.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strResponse=new StringBuilder();
            string strParamValue = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> keyValuePair in p_Data)
                {
                    strResponse.Append(keyValuePair.Key).Append("=").Append(keyValuePair.Value).Append("]");
                }
                return strResponse.ToString();
            }
            catch (Exception exception)
            {
                // Failures are logged through GeneralEvents and return an empty string.
                GeneralEvents.Reference.GE_ErrorLog(this, exception.ToString());
                return "";
            }
        }
    }
}
