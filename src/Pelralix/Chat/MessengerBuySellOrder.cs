/*
 * Builds the text message for a buy/sell order suggestion sent to a login or group. Every property
 * reads or writes one entry in a string dictionary. The constructor seeds all eleven keys with
 * empty strings, so each getter works before anything is set and every key always appears in the
 * output. ToString writes the Header's text, then "key=value|" for each entry in the dictionary's
 * enumeration order, then the "###" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class MessengerBuySellOrder
    {
        /// <summary>
        /// Holds the field values under the same key names that ToString writes out.
        /// </summary>
        private Dictionary<string, string> data;
        /// <summary>
        /// Must be set before ToString is called, because ToString reads it first.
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
        public string ToGroupId
        {
            get { return data["ToGroupId"]; }
            set { data["ToGroupId"] = value; }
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
        public string Target1
        {
            get { return data["Target1"]; }
            set { data["Target1"] = value; }
        }
        public string Target2
        {
            get { return data["Target2"]; }
            set { data["Target2"] = value; }
        }
        public string StopLoss
        {
            get { return data["StopLoss"]; }
            set { data["StopLoss"] = value; }
        }
        public string Message
        {
            get { return data["Message"]; }
            set { data["Message"] = value; }
        }
        public MessengerBuySellOrder()
        {
            // Seeding every key means a getter never meets a missing key and the message always
            // carries all eleven fields, empty or not.
            data = new Dictionary<string, string>();
            data["ToLoginId"] = string.Empty;
            data["ToGroupId"] = string.Empty;
            data["FromLoginId"] = string.Empty;
            data["OrderType"] = string.Empty;
            data["Exchange"] = string.Empty;
            data["Scrip"] = string.Empty;
            data["Price"] = string.Empty;
            data["Target1"] = string.Empty;
            data["Target2"] = string.Empty;
            data["StopLoss"] = string.Empty;
            data["Message"] = string.Empty;
        }
        /// <summary>
        /// Gets the message string which to be sent for the Message
        /// </summary>
        /// <returns>The Message string for the Message</returns>
        public override String ToString()
        {
            // Example: with Scrip "ABC", Price "10" and the rest empty, the output is the header
            // text followed by "ToLoginId=|ToGroupId=|…|Scrip=ABC|Price=10|…|Message=|###". A null
            // Header throws inside the try, so the error message is printed and an empty string is
            // returned.
            StringBuilder sb = new StringBuilder();
            String str = string.Empty;
            try
            {
                sb.Append(this.Header.ToString());
                foreach(KeyValuePair<string, string> pair in data)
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
