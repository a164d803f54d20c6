/*
 * Models one ledger entry as a string map of field names to text. The default constructor seeds pg
 * with "gl" and the named fields with empty strings. The parsing constructor instead fills the map
 * only from a pipe-delimited "key=value" reply, so on a parsed instance any getter whose key the
 * reply lacked throws KeyNotFoundException. Neither constructor seeds Amount, which converts to
 * and from double on each access. ToString writes the stored pairs back in the reply's own format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund 
{ 
    public class LedgerResponce
    {
        private Dictionary<string, string> properties;

        public LedgerResponce()
        {
            properties = new Dictionary<string, string>();

            // No property exposes pg, so on a default instance it keeps "gl" and ToString emits
            // "pg=gl|".
            properties["pg"] = "gl";
            properties["CustomerId"] = string.Empty;
            properties["Description"] = string.Empty;
            properties["HeadCode"] = string.Empty;
            properties["OrderId"] = string.Empty;
            properties["Remarks"] = string.Empty;
            properties["S2kReferenceNumber"] = string.Empty;
            properties["SubHeadCode"] = string.Empty;
            properties["TransactionDate"] = string.Empty;
            properties["TransactionID"] = string.Empty;
            properties["UpdateDate"] = string.Empty;
            properties["UpdateUser"] = string.Empty;
            
        }

        bool isParsed;

        public LedgerResponce(string param)
        {
            // param must not be null, because Split would throw here, outside the try.
            var pairs = param.Split('|');

            properties = new Dictionary<string, string>();

            // Stays false unless at least one segment holds '='.
            this.IsParsed = false;

            foreach (var pair in pairs)
            {
                try
                {
                    if (pair.Contains("="))
                    {
                        // Only the first '=' splits, so "Remarks=a=b" stores Remarks as "a=b".
                        var keyValue = pair.Split(new[] { '=' }, 2);

                        // Keys and values are trimmed, and a repeated key keeps its last value.
                        properties[keyValue[0].Trim()] = keyValue[1].Trim();

                        // One stored pair marks the whole reply parsed, even if other segments
                        // were malformed.
                        this.IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    this.IsParsed = false;

                    Global.GeneralEvents.Reference.FireLogEvent(this,"Parsing Failed: " + ex.Message + ", StackTrace: " + ex.StackTrace);

                    // Stops at the failing segment. Pairs already stored stay in the map, and
                    // later segments are skipped.
                    break;
                }
            }
        }

        public bool IsParsed
        {
            get { return this.isParsed; }
            set { this.isParsed = value; }
        }

        /// <summary>
        /// The value is stored as text and parsed on every read. The getter throws if Amount is
        /// missing, empty or not numeric. Both directions use the invariant culture, so the text
        /// reads the same across locales.
        /// </summary>
        public double Amount
        {
            get { return double.Parse(properties["Amount"], CultureInfo.InvariantCulture); }
            set { properties["Amount"] = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Keys compare case-sensitively, so this getter finds a parsed value only under the exact
        /// key "CustomerId", not "CustomerID" as LedgerReport writes it.
        /// </summary>
        public string customerId
        {
            get { return properties["CustomerId"]; }
            set { properties["CustomerId"] = value; }
        }

        public string Description
        {
            get { return properties["Description"]; }
            set { properties["Description"] = value; }
        }

        public string HeadCode
        {
            get { return properties["HeadCode"]; }
            set { properties["HeadCode"] = value; }
        }

        public string OrderId
        {
            get { return properties["OrderId"]; }
            set { properties["OrderId"] = value; }
        }

        public string Remarks
        {
            // Unlike FundTransferResponce.Remarks, this getter throws when a parsed reply had no
            // Remarks key.
            get { return properties["Remarks"]; }
            set { properties["Remarks"] = value; }
        }

        public string S2kReferenceNumber
        {
            get { return properties["S2kReferenceNumber"]; }
            set { properties["S2kReferenceNumber"] = value; }
        }

        public string SubHeadCode
        {
            get { return properties["SubHeadCode"]; }
            set { properties["SubHeadCode"] = value; }
        }

        /// <summary>
        /// Dates are kept as the received text, and no parsing or format check happens here.
        /// </summary>
        public string TransactionDate
        {
            get { return properties["TransactionDate"]; }
            set { properties["TransactionDate"] = value; }
        }

        public string TransactionID
        {
            get { return properties["TransactionID"]; }
            set { properties["TransactionID"] = value; }
        }

        public string UpdateDate
        {
            get { return properties["UpdateDate"]; }
            set { properties["UpdateDate"] = value; }
        }

        public string UpdateUser
        {
            get { return properties["UpdateUser"]; }
            set { properties["UpdateUser"] = value; }
        }


        /// <summary>
        /// Writes every stored pair, including pg and Amount when present, as "key=value|" in
        /// insertion order. Values holding '|' are not escaped, so they will not parse back
        /// the same.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(); ;

            string result = string.Empty;

            try
            {
                foreach (var pair in properties)
                {
                    str.Append(pair.Key + "=" + pair.Value + "|");
                }

                result = str.ToString();

                str.Remove(0, str.Length);

                return result;
            }
            catch (Exception ex)
            {
                // Any failure while building the text is logged and yields an empty string.
                Global.GeneralEvents.Reference.FireLogEvent(this, ex.ToString());

                return "";
            }
        }


    }
}
