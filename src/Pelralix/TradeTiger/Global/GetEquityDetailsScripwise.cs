/*
 * Builds a scrip-wise equity-details request from a customer ID and a scrip ID held in a
 * dictionary. The constructor pre-fills both keys with empty strings, so the getters always find
 * them and both fields are always serialised. ToString writes Header's text followed by key=value
 * pairs joined by '&' and ending in '&'. Header must be set first; otherwise ToString logs the
 * failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class GetEquityDetailsScripwise
    {
        /// <summary>
        /// Holds both field values. The keys are fixed at construction, and the setters only
        /// replace values.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public GetEquityDetailsScripwise()
        {
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_SCRIP_ID, string.Empty);
        }

        [Editor(typeof(ExpandableObjectConverter), typeof(ExpandableObjectConverter))]
        [DisplayName("Header")]
        public OrderReportHeader Header
        {
            get { return requestHeader; }
            set { requestHeader = value; }
        }

        [Category("2. RequestDetails")]
        [DisplayName("1. CustomerID")]
        [Description("Customer ID")]
        [ReadOnly(false)]
        public string CustomerID
        {
            get { return parameters[SRIAppConstants.S_CUSTOM_ID]; }
            // A null value stays null after Convert.ToString and is serialised as "key=".
            set { parameters[SRIAppConstants.S_CUSTOM_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("2. ScripID")]
        [Description("Scrip ID")]
        [ReadOnly(false)]
        public string ScripID
        {
            get { return parameters[SRIAppConstants.S_SCRIP_ID]; }
            set { parameters[SRIAppConstants.S_SCRIP_ID] = Convert.ToString(value); }
        }

        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            string valu = string.Empty;
            try
            {
                // The header comes first in the output. A null Header throws here and is handled
                // by the catch block.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";

                }
                // Ensures a single trailing '&' and also drops any '&' at the end of the last
                // value. Example: customer "C1" and scrip "500" give <customer key>=C1&<scrip
                // key>=500& after the header.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Failure returns an empty string after the exception is logged.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
