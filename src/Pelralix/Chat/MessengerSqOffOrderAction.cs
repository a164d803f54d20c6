/*
 * Builds a chat message with four text fields (recipient and sender login ids, exchange and scrip)
 * and turns it into one string: the header's text, then each field as a key=value pair. The
 * constructor gives every key an empty string, so the getters always find their key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class MessengerSqOffOrderAction
    {
        private Dictionary<String, String> data;
        private MessengerHeader xh;

        public MessengerHeader Header
        {
            get { return xh; }
            set { xh = value; }
        }

        public String ToLoginId
        {
            get { return data["ToLoginId"]; }
            set { data["ToLoginId"] = value; }
        }

        public String FromLoginId
        {
            get { return data["FromLoginId"]; }
            set { data["FromLoginId"] = value; }
        }

        public String Exchange
        {
            get { return data["Exchange"]; }
            set { data["Exchange"] = value; }
        }

        public String Scrip
        {
            get { return data["Scrip"]; }
            set { data["Scrip"] = value; }
        }

        public MessengerSqOffOrderAction()
        {
            data = new Dictionary<string, string>();

            data["ToLoginId"]   = string.Empty;
            data["FromLoginId"] = string.Empty;
            data["Exchange"]    = string.Empty;
            data["Scrip"]       = string.Empty;

        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            string strMessage = string.Empty;
            try
            {

                // Header must be set first; if it is null, the exception is caught and ToString
                // returns an empty string.
                strBuilder.Append(Header.ToString());

                foreach (KeyValuePair<String, String> item in data)
                {
                    // Each pair ends with "|", so a Scrip of "ABC" adds "Scrip=ABC|" and an empty
                    // field adds "Scrip=|".
                    strBuilder.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }


                // The "###" marks the end of the message.
                strBuilder.Append("###");

                strMessage = strBuilder.ToString();

                strBuilder.Remove(0, strBuilder.Length);
                return strMessage;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }


    }
}
