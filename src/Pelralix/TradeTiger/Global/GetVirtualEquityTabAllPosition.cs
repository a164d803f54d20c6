/*
 * Builds an all-positions request for a virtual portfolio with a single portfolio ID held in a
 * dictionary. The constructor pre-fills the ID with an empty string. ToString writes Header's text
 * and then the pair as key=value&. If Header is null, ToString logs the failure and returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class GetVirtualEquityTabAllPosition
    {
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public GetVirtualEquityTabAllPosition()
        {
            parameters = new Dictionary<string, string>();
            // With the key present from the start, PortfolioID reads as an empty string before it
            // is set, and it is still serialised.
            parameters.Add(SRIAppConstants.S_PORTFOLIO_ID, string.Empty);

        }

        [Editor(typeof(ExpandableObjectConverter), typeof(ExpandableObjectConverter))]
        [DisplayName("Header")]
        public OrderReportHeader Header
        {
            get { return requestHeader; }
            set { requestHeader = value; }
        }

        [Category("2. RequestDetails")]
        [DisplayName("1. PortfolioID")]
        [Description("Portfolio ID")]
        [ReadOnly(false)]
        public string PortfolioID
        {
            get { return parameters[SRIAppConstants.S_PORTFOLIO_ID]; }
            set { parameters[SRIAppConstants.S_PORTFOLIO_ID] = Convert.ToString(value); }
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
                    // Each pair is written with its own trailing '&' and nothing is trimmed, so a
                    // value ending in '&' is kept as is. Example: portfolio "V1" gives the header
                    // followed by <portfolio key>=V1&.
                    sbIndexTick.Append(kvp.Key + "=" + kvp.Value + "&");
                }
                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Logs the exception and returns an empty string.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
