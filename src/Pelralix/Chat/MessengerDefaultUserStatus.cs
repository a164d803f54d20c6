/*
 * Builds two messenger messages that keep their named string fields in a private dictionary and
 * turn them into text. Each class seeds its keys with empty strings in the constructor and exposes
 * them through properties that read and write those same keys. ToString writes the header, then
 * every key=value pair followed by "|", then a closing "###". Header must be set before ToString
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class MessengerDefaultUserStatus
    {
        public MessengerHeader Header {  get; set;     }

        /// <summary>
        /// Holds every field value by key. The constructor adds all keys, so the property getters
        /// never miss a key.
        /// </summary>
        private Dictionary<string, string> data;

        public string LoginId
        {
            get
            {
                return data["LoginId"];
            }
            set
            {
                data["LoginId"] = value;
            }
        }

        public string DefaultPBList
        {
            get
            {
                return data["DefaultPBList"];
            }
            set
            {
                data["DefaultPBList"] = value;
            }
        }

        public string Status
        {
            get
            {
                return data["Status"];
            }
            set
            {
                data["Status"] = value;
            }
        }

        /// <summary>
        /// Seeding all three keys means a fresh object serializes every field, each with an empty
        /// value.
        /// </summary>
        public MessengerDefaultUserStatus()
        {
            data = new Dictionary<string, string>();
 
            data["LoginId"] = string.Empty;
            data["DefaultPBList"] = string.Empty;
            data["Status"] = string.Empty;
        }

        /// <summary>
        /// For a header printing "H" and LoginId "u1", the result is
        /// "HLoginId=u1|DefaultPBList=|Status=|###", with the pairs in the dictionary's enumeration
        /// order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string retval = string.Empty;
            try
            {
                // If Header is null this throws, and the catch prints the message and returns an
                // empty string instead of a partial message.
                sb.Append(Header.ToString());

                foreach (KeyValuePair<string, string> pair in data)
                {
                    sb.Append(pair.Key).Append("=").Append(pair.Value).Append("|");
                }
                sb.Append("###");

                retval = sb.ToString();
                sb.Remove(0, sb.Length);

                return retval;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }
    }

    public class MessengerCallSent
    {
        public MessengerHeader Header { get; set; }

        private Dictionary<string, string> data;

        public string FromLoginId
        {
            get
            {
                return data["FromLoginId"];
            }
            set
            {
                data["FromLoginId"] = value;
            }
        }

        public string FromDate
        {
            get
            {
                return data["FromDate"];
            }

            set
            {
                data["FromDate"] = value;
            }
        }

        public string ToDate
        {
            get
            {
                return data["ToDate"];
            }

            set
            {
                data["ToDate"] = value;
            }
        }

        /// <summary>
        /// Seeds the keys the same way as the status message, so FromLoginId, FromDate and ToDate
        /// all appear in the output even if they were never set.
        /// </summary>
        public MessengerCallSent()
        {
            data = new Dictionary<string, string>();

            data["FromLoginId"] = string.Empty;
            data["FromDate"] = string.Empty;
            data["ToDate"] = string.Empty;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string retval = string.Empty;
            try
            {
                sb.Append(Header.ToString());

                foreach (KeyValuePair<string, string> pair in data)
                {
                    sb.Append(pair.Key).Append("=").Append(pair.Value).Append("|");
                }
                // "###" closes the message after the last pair's "|" separator.
                sb.Append("###");

                retval = sb.ToString();
                sb.Remove(0, sb.Length);

                return retval;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }
    }
}
