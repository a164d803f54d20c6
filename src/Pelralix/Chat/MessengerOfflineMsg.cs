/*
 * Builds the text message for a chat message stored offline, with its date-time, sender login and
 * text. The three properties map onto a string dictionary that the constructor fills with empty
 * strings. ToString writes the Header's text, then "key=value|" per entry in enumeration order,
 * then "###".
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.Chat
{
    public class MessengerOfflineMsg
    {
        private Dictionary<string, string> data;
        private MessengerHeader rs;
        public MessengerHeader Header
        {
            get
            {
                return rs;
            }
            set
            {
                rs = value;
            }
        }
        public string MsgDtTime
        {
            get { return data["MsgDtTime"]; }
            set { data["MsgDtTime"] = value; }
        }
        public string FromLoginId
        {
            get { return data["FromLoginId"]; }
            set { data["FromLoginId"] = value; }
        }
        public string Message
        {
            get { return data["Message"]; }
            set { data["Message"] = value; }
        }
        public MessengerOfflineMsg()
        {
            data = new Dictionary<string, string>();
            data["MsgDtTime"] = string.Empty;
            data["FromLoginId"] = string.Empty;
            data["Message"] = string.Empty;
        }
        /// <summary>
        /// Gets the message string which to be sent for the Message
        /// </summary>
        /// <returns>The Message string for the Message</returns>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            String str = string.Empty;
            try
            {
                // When Header is null, the exception is caught here and an empty string is
                // returned.
                sb.Append(this.Header.ToString());
                foreach(KeyValuePair<string,string> pair in data)
                    sb.Append(pair.Key).Append("=").Append(pair.Value).Append("|");
                sb.Append("###");
                str = sb.ToString();
                sb.Remove(0, sb.Length);
                return str;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }
    }
}
