/*
 * Builds a get-portfolio request with a single customer ID held in a dictionary. The constructor
 * pre-fills that ID with an empty string. ToString writes Header's text and then each pair as
 * key=value&. Without a Header, ToString logs the failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class GetPortfolio
    {
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        
        public GetPortfolio()
        {
            parameters = new Dictionary<string, string>();
            // The key exists from construction onward, so CustomerID can be read before it is set
            // and returns an empty string.
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);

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
            set { parameters[SRIAppConstants.S_CUSTOM_ID] = Convert.ToString(value); }
        }

        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            try
            {
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    // Each pair is appended together with its own '&', and nothing is trimmed. A
                    // value ending in '&' therefore keeps it. Example: customer "C1" gives the
                    // header followed by <customer key>=C1&.
                    sbIndexTick.Append(kvp.Key + "=" + kvp.Value + "&");
                }
                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                // The result is captured before the builder is cleared, so clearing does not
                // affect the returned value.
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Reached when Header is null or its ToString throws. The error is logged and an
                // empty string is returned.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
