/*
 * Builds the text message for an action taken on an order, sent between two logins. Eight
 * properties each read or write one key in a string dictionary that the constructor seeds with
 * empty strings, so getters never miss a key and all eight fields always appear in the output.
 * ToString writes the Header's text, then "key=value|" for each entry in enumeration order, then
 * the "###" marker.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.Chat
{
    public class MessengerBuySellOrderAction
    {
        private Dictionary<string, string> data;
        /// <summary>
        /// Must be set before ToString, which reads it first.
        /// </summary>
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
        public string ToLoginId
        {
            get { return data["ToLoginId"]; }
            set { data["ToLoginId"] = value; }
        }
        public string FromLoginId
        {
            get { return data["FromLoginId"]; }
            set { data["FromLoginId"] = value; }
        }
        public string OrderType
        {
            get { return data["OrderType"]; }
            set { data["OrderType"] = value; }
        }
        public string Exchange
        {
            get { return data["Exchange"]; }
            set { data["Exchange"] = value; }
        }
        public string Scrip
        {
            get { return data["Scrip"]; }
            set { data["Scrip"] = value; }
        }
        public string Price
        {
            get { return data["Price"]; }
            set { data["Price"] = value; }
        }
        public string Quantity
        {
            get { return data["Quantity"]; }
            set { data["Quantity"] = value; }
        }
        public string Action
        {
            get { return data["Action"]; }
            set { data["Action"] = value; }
        }
        public MessengerBuySellOrderAction()
        {
            // This message has no ToGroupId, Target or Message fields, only the eight keys seeded
            // here.
            data = new Dictionary<string, string>();
            data["ToLoginId"] = string.Empty;
            data["FromLoginId"] = string.Empty;
            data["OrderType"] = string.Empty;
            data["Exchange"] = string.Empty;
            data["Scrip"] = string.Empty;
            data["Price"] = string.Empty;
            data["Quantity"] = string.Empty;
            data["Action"] = string.Empty;
        }
        /// <summary>
        /// Gets the message string which to be sent for the Message
        /// </summary>
        /// <returns>The Message string for the Message</returns>
        public override String ToString()
        {
            // A null Header throws inside the try, so the error message is printed and an empty
            // string is returned instead of a partial message.
            StringBuilder sb = new StringBuilder();
            String str = string.Empty;
            try
            {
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
