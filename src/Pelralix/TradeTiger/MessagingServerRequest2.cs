using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Keeps its settable fields in a dictionary so that ToString can list them without naming each
    /// one. The constructor seeds every key, so the getters never throw on a missing key.
    /// </summary>
    public class MessagingServerRequest2
    {
        private Dictionary<string, string> _propertyToValues;

        public MessagingServerRequest2()
        {
            _propertyToValues = new Dictionary<string, string>();

            _propertyToValues["Customer_ID"] = string.Empty;
            _propertyToValues["Login_ID"] = string.Empty;
            _propertyToValues["Version"] = string.Empty;

        }

        /// <summary>
        /// The header of the request
        /// </summary>
        public MessengerHeader Header { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        public string CustomerID
        {
            get { return _propertyToValues["Customer_ID"]; }
            set { _propertyToValues["Customer_ID"] = value; }
        }

        /// <summary>
        /// Login ID
        /// </summary>
        public string LoginId
        {
            get { return _propertyToValues["Login_ID"]; }
            set { _propertyToValues["Login_ID"] = value; }
        }

        /// <summary>
        /// Version
        /// </summary>
        public string Version
        {
            get { return _propertyToValues["Version"]; }
            set { _propertyToValues["Version"] = value; }
        }

        /// <summary>
        /// Writes the type name followed by each stored value and ", ". Values appear in insertion
        /// order (Customer_ID, Login_ID, Version) without their keys, and the text ends with
        /// "Header:". Any exception is logged and an empty string is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string strMessageString = string.Empty;
            try
            {
                sb.Append(GetType().ToString());

                //append all the user settable properties
                foreach (var x in _propertyToValues)
                {
                    sb.Append(x.Value).Append(", ");
                }

                //and finally append the header
                sb.Append("Header:");
                strMessageString = sb.ToString();
                // Clears the builder after the string has been taken, so the returned value is
                // unaffected.
                sb.Remove(0, sb.Length);
                return strMessageString;
            }
            catch (Exception e)
            {
                FileLogger.Instance.logErrorMessage(e.ToString());
                return string.Empty;
            }
        }
    }
}
