/*
 * Carries three login fields (sender, updated date-time and created date-time) as strings in a
 * name-keyed dictionary, with one property per field and a ToString that serialises them. The
 * constructor adds every key, so the properties can index the dictionary without adding entries.
 * ToString writes each entry as key=value followed by a comma, after the ClassName() prefix, and
 * closes with a plus sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class IgniteLoginHeader
    {
        #region private members

        private MessengerHeader m_header = null;
        
        /// <summary>
        /// Keyed by the three names added in the constructor; the setters overwrite those entries
        /// and never add new ones.
        /// </summary>
        private Dictionary<string, string> sm_ht;
        
        private bool m_blnIsParsed = false;

        #endregion

        #region constructor

        public IgniteLoginHeader()
        {
            sm_ht = new Dictionary<string, string>();

            sm_ht.Add("_SENDER", string.Empty);
            sm_ht.Add("_DAT", string.Empty);
            sm_ht.Add("_CRTDAT", string.Empty);
        }

        #endregion

        #region public properties

        public MessengerHeader Header
        {
            get { return m_header; }
            set { m_header = value; }
        }

        public bool IsParsed
        {
            get { return m_blnIsParsed; }
            set { m_blnIsParsed = value; }
        }

        public string Sender
        {
            get { return sm_ht["_SENDER"]; }
            set { sm_ht["_SENDER"] = value; }
        }

        public string UpdatedDateTime
        {
            get { return sm_ht["_DAT"]; }
            set { sm_ht["_DAT"] = value; }
        }

        public string CreatedDateTime
        {
            get { return sm_ht["_CRTDAT"]; }
            set { sm_ht["_CRTDAT"] = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Example: Sender "A" with both dates empty yields ClassName() followed by
        /// "_SENDER=A,_DAT=,_CRTDAT=,+", if enumeration follows insertion order. On any exception
        /// the text goes to GenUtil.GenericExceptionHandler and an empty string is returned.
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

                strb.Append("+");
                
                string str = strb.ToString();

                strb.Remove(0, strb.Length);

                return str;
            }
            catch (Exception ex)
            {
                GenUtil.GenericExceptionHandler(GeneralEvents.Reference, this, ex.ToString());

                return string.Empty;
            }
        }

        #endregion
    }
}
