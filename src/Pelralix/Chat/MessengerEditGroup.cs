/*
 * Holds three string fields (a login id and an old and a new name) in one dictionary and flattens
 * them into text: first the header's own string, then one Key=Value| pair per field, then ###. The
 * constructor seeds each key with an empty string, so a getter never meets a missing key. Header
 * has no default and must be set before ToString; otherwise the null access is caught and the
 * result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class MessengerEditGroup
    {
        /// <summary>
        /// Backing store for the three properties; only the constructor adds keys, and each setter
        /// overwrites one.
        /// </summary>
        private Dictionary<string, string> data;
        private MessengerHeader us;

        public MessengerHeader Header
        {
            get { return us; }
            set { us = value; }
        }

        public string LoginId
        {
            get { return data["LoginId"]; }
            set { data["LoginId"] = value; }
        }

        public string OldGrpName
        {
            get { return data["OldGrpName"]; }
            set { data["OldGrpName"] = value; }
        }

        public string NewGrpName
        {
            get { return data["NewGrpName"]; }
            set { data["NewGrpName"] = value; }
        }

        public MessengerEditGroup()
        {
            data = new Dictionary<string, string>();
            data["LoginId"] = string.Empty;
            data["OldGrpName"] = string.Empty;
            data["NewGrpName"] = string.Empty;
        }

        public override string ToString()
        {
            StringBuilder strVal = new StringBuilder();
            string strResult = string.Empty;
            try
            {
                strVal.Append(Header.ToString());
                foreach (KeyValuePair<string, string> item in data)
                {
                    // With LoginId set to ab this writes LoginId=ab|; values are written
                    // unescaped.
                    strVal.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }
                strVal.Append("###");
                strResult = strVal.ToString();
                strVal.Remove(0, strVal.Length);
                return strResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }
    }
}
