using System;
using System.Text;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
/*
c 191=scrip code Segment Request Number
c 340=Tradeable
c 468=Exchange
c 525=DP Balance
c 550=DP Receivable Balance
c 591=SK DP Locked Balance
c 626=SK Locked
c 663=Net Available Balance
c 702=Value
c 713=Margin
c 744=Margin Blocked
c 775=Margin Amt
c 802=Net Margin
 * 
 * */
    /// <summary>
    /// This class handles the DPResponse.
    /// </summary>
    public class DPSRReport
    {
        #region Variables
        bool _isParsed;
        Dictionary<string, string> p_Data;
        #endregion

        /// <summary>
        /// Init runs first so every known key has a default, "0" for numeric fields, before the
        /// response values overwrite them; this lets numeric getters work on fields the response
        /// omitted.
        /// </summary>
        public DPSRReport(string param)
        {
            Init();
            // A null param throws here, outside the try, so the constructor itself fails.
            string[] _arrParam = param.Split('|'); //Splitting the parameters 

            

            _isParsed = false;
            foreach (string _parameter in _arrParam)
            {
                try
                {
                    // Items without "=" are skipped; a key the response sends that is not in Init
                    // is added and is then also written by ToString.
                    if (_parameter.Contains("="))
                    {
                        //Split further if the parameter has a = in it
                        string[] _arrRecord = _parameter.Split('=');
                        // Text after a second "=" is dropped; the last occurrence of a repeated
                        // key wins.
                        p_Data[_arrRecord[0].Trim()] = _arrRecord[1].Trim();
                        // One good pair is enough to mark the whole response as parsed.
                        _isParsed = true;
                    }
                    
                }
                catch (Exception)
                {
                    // Stops at the first failing item; values read before it are kept.
                    _isParsed = false;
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
        public string Exchange
        {
            get
            {
                return p_Data["468"];
            }
            set
            {
                p_Data["468"] = value;
            }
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
        /// A present but empty or non-numeric value from the response still throws here, because
        /// only missing keys fall back to the "0" from Init.
        /// </summary>
        public long DPBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["525"]);
            }
            set
            {
                 p_Data["525"] =value.ToString();
            }
        }
        public long ReceivableBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["550"]);
            }
            set
            {
                p_Data["550"] = value.ToString();
            }
        }
        public long SKDPLockedBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["591"]);
            }
            set
            {
                p_Data["591"] = value.ToString();
            }
        }
        public long SKLockedReceivable
        {
            get
            {
                return Convert.ToInt64(p_Data["626"]);
            }
            set
            {
                p_Data["626"] = value.ToString();
            }
        }
        public long NetAvailableBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["663"]);
            }
            set
            {
                p_Data["663"] = value.ToString();
            }
        }
        public float Value
        {
            get
            {
                return Convert.ToSingle(p_Data["702"]);
            }
            set
            {
                p_Data["702"] = value.ToString("R");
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
        public long DPMarginBalance
        {
            get
            {
                return Convert.ToInt64(p_Data["713"]);
            }
            set
            {
                p_Data["713"] = value.ToString();
            }
        }
        public long DPMarginBlocked
        {
            get
            {
                return Convert.ToInt64(p_Data["744"]);
            }
            set
            {
                p_Data["744"] = value.ToString();
            }
        }
        public float DPMarginValue
        {
            get
            {
                return Convert.ToSingle(p_Data["775"]);
            }
            set
            {
                p_Data["775"] = value.ToString("R");
            }
        }

        public float NetMargin
        {
            get
            {
                return Convert.ToSingle(p_Data["802"]);
            }
            set
            {
                p_Data["802"] = value.ToString("R");
            }
        }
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
        /// Replaces the table and resets every field to its default, dropping any parsed values;
        /// the order here is the leading order in ToString.
        /// </summary>
        public void Init()
        {
            p_Data = new Dictionary<string, string>();

            #region other members
            p_Data.Add("468", string.Empty);
            p_Data.Add("191", string.Empty);
            p_Data.Add("525", "0");
            p_Data.Add("550", "0");
            p_Data.Add("591", "0");
            p_Data.Add("626", "0");
            p_Data.Add("663", "0");
            p_Data.Add("702", "0");
            p_Data.Add("340", string.Empty);
            p_Data.Add("713", "0");
            p_Data.Add("744", "0");
            p_Data.Add("775", "0");
            p_Data.Add("802", "0");
            p_Data.Add("485", string.Empty);
            p_Data.Add("508", string.Empty); 
            #endregion
        }
		/// <summary>
		/// Emits "key=value]" for every entry, including the Init defaults that the response did
		/// not overwrite.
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
                GeneralEvents.Reference.GE_ErrorLog(this, exception.ToString());
                return "";
            }
        }
    }
}
