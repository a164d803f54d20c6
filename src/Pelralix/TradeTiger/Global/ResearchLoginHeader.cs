/*
 * Keeps six research login fields (sender, channel, type, updated date-time, created date-time and
 * subscription) as strings in a name-keyed dictionary, with one property each, and serialises them
 * with ToString. The constructor adds every key, so the getters and setters can index the
 * dictionary without checks. ToString emits the ClassName() prefix, then key=value pairs each
 * ending in a comma, then a closing plus sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class ResearchLoginHeader
    {
        #region private members

        private MessengerHeader m_header = null;
        
        /// <summary>
        /// Only the six keys added in the constructor are ever read or written.
        /// </summary>
        private Dictionary<string, string> sm_ht;
        
        private bool m_blnIsParsed = false;

        #endregion

        #region constructor

        public ResearchLoginHeader()
        {
            sm_ht = new Dictionary<string, string>();

            sm_ht.Add("_SENDER", string.Empty);
            sm_ht.Add("_RCH", string.Empty);
            sm_ht.Add("_TYP", string.Empty);
            sm_ht.Add("_DAT", string.Empty);
            sm_ht.Add("_CRTDAT", string.Empty);
            sm_ht.Add("_SUBCRIPTION", string.Empty);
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

        public string RecChannel
        {
            get { return sm_ht["_RCH"]; }
            set { sm_ht["_RCH"] = value; }
        }

        public string RecType
        {
            get { return sm_ht["_TYP"]; }
            set { sm_ht["_TYP"] = value; }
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

        /// <summary>
        /// The property name and its key are spelled differently (susbscription and _SUBCRIPTION);
        /// callers must use these exact spellings.
        /// </summary>
        public string susbscription
        {
            get { return sm_ht["_SUBCRIPTION"]; }
            set { sm_ht["_SUBCRIPTION"] = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Example: Sender "A" and RecType "B" with the rest empty give
        /// "_SENDER=A,_RCH=,_TYP=B,_DAT=,_CRTDAT=,_SUBCRIPTION=,+" after the class-name prefix, if
        /// enumeration follows insertion order. Failures go to GenUtil.GenericExceptionHandler and
        /// return an empty string.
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
