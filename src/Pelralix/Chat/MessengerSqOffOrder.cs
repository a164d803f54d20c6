/*
 * Carries an order message as six string fields kept in one dictionary: sender login, exchange,
 * scrip, price, order type and text. ToString turns it into text by appending the header's own
 * string, then one Key=Value| pair per field, then ###. The constructor seeds every key with an
 * empty string, so getters work before any setter runs. Header has no default and must be assigned
 * before ToString; otherwise the catch turns the null access into an empty result.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class MessengerSqOffOrder
    {
        /// <summary>
        /// Field store behind the six properties; only the constructor adds keys, and setters
        /// overwrite them.
        /// </summary>
        private Dictionary<string, string> data;
        private MessengerHeader uStatus;

        public MessengerHeader Header
        {
            get { return uStatus; }
            set { uStatus = value; }
        }

        public string FromLoginId
        {
            get { return data["FromLoginId"]; }
            set { data["FromLoginId"] = value; }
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

        public string OrderType
        {
            get { return data["OrderType"]; }
            set { data["OrderType"] = value; }
        }

        public string Msg
        {
            get { return data["Msg"]; }
            set { data["Msg"] = value; }
        }

        public MessengerSqOffOrder()
        {
            data = new Dictionary<string, string>();
            data["FromLoginId"] = string.Empty;
            data["Exchange"] = string.Empty;
            data["Scrip"] = string.Empty;
            data["Price"] = string.Empty;
            data["OrderType"] = string.Empty;
            data["Msg"] = string.Empty;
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
                    // With Price set to 10.5 this writes Price=10.5|; a value containing = or | is
                    // written as it is.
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
