/*
 * Holds the five fields of a message acknowledgement as strings in a dictionary keyed by fixed
 * names, exposes each field through a property, and flattens them with ToString. The constructor
 * adds every key, so the property getters and setters can index the dictionary directly without
 * ever adding a key. ToString writes only the values, each followed by a comma, after the
 * ClassName() prefix and ends with a plus sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class CustomMsgAckHeader
    {
        #region private members

        private MessengerHeader m_header = null;
        
        /// <summary>
        /// Backing store for all the string properties; the five keys added in the constructor are
        /// the only ones any member reads or writes.
        /// </summary>
        private Dictionary<string, string> sm_ht;
        
        /// <summary>
        /// Nothing in this class sets it, so it stays false until a caller assigns IsParsed.
        /// </summary>
        private bool m_blnIsParsed = false;

        #endregion

        #region constructor

        public CustomMsgAckHeader()
        {
            sm_ht = new Dictionary<string, string>();

            sm_ht.Add("_MSGUNIQUEID", string.Empty);
            sm_ht.Add("_LOGINID", string.Empty);
            sm_ht.Add("_CUSTOMERID", string.Empty);
            sm_ht.Add("_MSGSEEN", string.Empty);
            sm_ht.Add("_SHOWMSGAGAIN", string.Empty);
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

        public string MsgUniqueID
        {
            get { return sm_ht["_MSGUNIQUEID"]; }
            set { sm_ht["_MSGUNIQUEID"] = value; }
        }

        public string LoginID
        {
            get { return sm_ht["_LOGINID"]; }
            set { sm_ht["_LOGINID"] = value; }
        }

        public string CustomerID
        {
            get { return sm_ht["_CUSTOMERID"]; }
            set { sm_ht["_CUSTOMERID"] = value; }
        }

        public string MsgSeen
        {
            get { return sm_ht["_MSGSEEN"]; }
            set { sm_ht["_MSGSEEN"] = value; }
        }

        public string ShowMsgAgain
        {
            get { return sm_ht["_SHOWMSGAGAIN"]; }
            set { sm_ht["_SHOWMSGAGAIN"] = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Builds ClassName() followed by each value and a comma, then a closing plus. For example,
        /// with MsgUniqueID "7" and the rest empty, the tail is "7,,,,,+". Keys are not written, so
        /// a reader depends on the order in which the dictionary enumerates. On any exception the
        /// text goes to GenUtil.GenericExceptionHandler and an empty string is returned.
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
                    strb.Append(pair.Value).Append(",");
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
