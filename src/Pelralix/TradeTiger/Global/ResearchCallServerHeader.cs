/*
 * Holds the fourteen fields of a research-call server header as strings in a name-keyed
 * dictionary, with one property per field and a key=value ToString. The parameterless constructor
 * adds every key with an empty value. The array constructor instead fills the keys from positions
 * 1 to 14 of the array and records success in IsParsed. The properties index the dictionary
 * directly, so they work only after one of these constructors has created and filled it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class ResearchCallServerHeader
    {
        /// <summary>
        /// Typed as ResearchCallOrderHeader, unlike the MessengerHeader used by the other header
        /// classes; only the Header setter assigns it.
        /// </summary>
        private ResearchCallOrderHeader m_header = null;
        /// <summary>
        /// Null until a constructor creates it; both constructors add the same fourteen keys.
        /// </summary>
        private Dictionary<string, string> sm_ht;
        private bool m_blnIsParsed = false;


        public ResearchCallServerHeader()
        {
            sm_ht = new Dictionary<string, string>();

            sm_ht.Add("_CHANNEL", "");
            sm_ht.Add("_TRANSCODE", "");
            sm_ht.Add("_MSGUNIQUEID", "");
            sm_ht.Add("_COMPRESSION", "");
            sm_ht.Add("_NOOFREC", "");
            sm_ht.Add("_TOTNOOFREC", "");
            sm_ht.Add("_ERROR", "");
            sm_ht.Add("_ISP", "");
            sm_ht.Add("_USRCATG", "");
            sm_ht.Add("_SERVERCATG", "");
            sm_ht.Add("_ACKREQ", "");
            sm_ht.Add("_REPEATFLAG", "");
            sm_ht.Add("_TIMEINTERVAL", "");
            sm_ht.Add("_MAXTIME", "");
        }

        /// <summary>
        /// Maps param[1] through param[14] in order onto the fields and skips param[0]. For
        /// example, a 15-element array puts param[1] in Channel and param[14] in MaxTime; elements
        /// beyond index 14 are ignored.
        /// </summary>
        public ResearchCallServerHeader(string[] param)
        {
            m_blnIsParsed = false;

            try
            {
                // At least fifteen elements are required. With fewer, the dictionary is never
                // created, IsParsed stays false and any property access throws, so callers must
                // check IsParsed first.
                if (param.Length > 14)
                {
                    // The field has no initialiser, so this check always creates the dictionary
                    // here.
                    if (sm_ht == null)
                    {
                        sm_ht = new Dictionary<string, string>();
                    }

                    // A null element makes ToString throw partway through; the catch then leaves
                    // IsParsed false with only the earlier keys added.
                    sm_ht.Add("_CHANNEL", param[1].ToString());
                    sm_ht.Add("_TRANSCODE", param[2].ToString());
                    sm_ht.Add("_MSGUNIQUEID", param[3].ToString());
                    sm_ht.Add("_COMPRESSION", param[4].ToString());
                    sm_ht.Add("_NOOFREC", param[5].ToString());
                    sm_ht.Add("_TOTNOOFREC", param[6].ToString());
                    sm_ht.Add("_ERROR", param[7].ToString());
                    sm_ht.Add("_ISP", param[8].ToString());
                    sm_ht.Add("_USRCATG", param[9].ToString());
                    sm_ht.Add("_SERVERCATG", param[10].ToString());
                    sm_ht.Add("_ACKREQ", param[11].ToString());
                    sm_ht.Add("_REPEATFLAG", param[12].ToString());
                    sm_ht.Add("_TIMEINTERVAL", param[13].ToString());
                    sm_ht.Add("_MAXTIME", param[14].ToString());

                    // Reached only after all fourteen adds succeed.
                    m_blnIsParsed = true;
                }
            }
            catch (System.Exception ex)
            {
                m_blnIsParsed = false;
            }
        }

        public ResearchCallOrderHeader Header
        {
            get { return m_header; }
            set { m_header = value; }
        }

        public bool IsParsed
        {
            get { return m_blnIsParsed; }
            set { m_blnIsParsed = value; }
        }

        public string Channel
        {
            get { return sm_ht["_CHANNEL"]; }
            set { sm_ht["_CHANNEL"] = value; }
        }
        public string TransCode
        {
            get { return sm_ht["_TRANSCODE"]; }
            set { sm_ht["_TRANSCODE"] = value; }
        }
        public string MsgUniqueId
        {
            get { return sm_ht["_MSGUNIQUEID"]; }
            set { sm_ht["_MSGUNIQUEID"] = value; }
        }
        public string Compression
        {
            get { return sm_ht["_COMPRESSION"]; }
            set { sm_ht["_COMPRESSION"] = value; }
        }
        public string NoOfRec
        {
            get { return sm_ht["_NOOFREC"]; }
            set { sm_ht["_NOOFREC"] = value; }
        }
        public string TotNoOfRec
        {
            get { return sm_ht["_TOTNOOFREC"]; }
            set { sm_ht["_TOTNOOFREC"] = value; }
        }
        public string Error
        {
            get { return sm_ht["_ERROR"]; }
            set { sm_ht["_ERROR"] = value; }
        }
        public string ISP
        {
            get { return sm_ht["_ISP"]; }
            set { sm_ht["_ISP"] = value; }
        }
        public string UsrCatg
        {
            get { return sm_ht["_USRCATG"]; }
            set { sm_ht["_USRCATG"] = value; }
        }
        public string ServerCatg
        {
            get { return sm_ht["_SERVERCATG"]; }
            set { sm_ht["_SERVERCATG"] = value; }
        }
        public string AckReq
        {
            get { return sm_ht["_ACKREQ"]; }
            set { sm_ht["_ACKREQ"] = value; }
        }
        public string RepeatFlag
        {
            get { return sm_ht["_REPEATFLAG"]; }
            set { sm_ht["_REPEATFLAG"] = value; }
        }
        public string TimeInterval
        {
            get { return sm_ht["_TIMEINTERVAL"]; }
            set { sm_ht["_TIMEINTERVAL"] = value; }
        }
        public string MaxTime
        {
            get { return sm_ht["_MAXTIME"]; }
            set { sm_ht["_MAXTIME"] = value; }
        }

        /// <summary>
        /// Writes ClassName() followed by key=value pairs, each ending in a comma, with no closing
        /// plus sign, unlike the other headers. If the dictionary is null, the exception goes to
        /// GenUtil.GenericExceptionHandler and an empty string is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();
            string strKey = string.Empty;
            try
            {
                strb.Append(this.ClassName().ToString());
                foreach (var pair in sm_ht)
                {
                    strb.Append(pair.Key).Append("=").Append(pair.Value).Append(",");
                }

                string str = strb.ToString();

                strb.Remove(0, strb.Length);

                return str;
            }
            catch (Exception ex)
            {
                GenUtil.GenericExceptionHandler(GeneralEvents.Reference, this, ex.ToString());

                return "";
            }
        }
    }
}
