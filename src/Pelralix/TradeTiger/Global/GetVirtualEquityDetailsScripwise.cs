/*
 * Builds a scrip-wise details request for a virtual portfolio, carrying a portfolio ID and a scrip
 * ID in a dictionary. The constructor creates both keys with empty strings, so the properties can
 * always read them and unset fields are still sent. ToString writes Header's text followed by
 * key=value pairs joined by '&' with one '&' at the end. Header has to be set first; otherwise
 * ToString logs the failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class GetVirtualEquityDetailsScripwise
    {
        /// <summary>
        /// The only storage for PortfolioID and ScripID. The keys are fixed, and only the values
        /// change.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public GetVirtualEquityDetailsScripwise()
        {
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_PORTFOLIO_ID, string.Empty);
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
        [DisplayName("1. PortfolioID")]
        [Description("Portfolio ID")]
        [ReadOnly(false)]
        public string PortfolioID
        {
            get { return parameters[SRIAppConstants.S_PORTFOLIO_ID]; }
            // Convert.ToString returns the given string unchanged, so a null is serialised as
            // "key=".
            set { parameters[SRIAppConstants.S_PORTFOLIO_ID] = Convert.ToString(value); }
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
                // The header text is placed first. A null Header throws here.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";
                }
                // Leaves one trailing '&' and also drops any '&' at the end of the last value.
                // Example: portfolio "V1" and scrip "532" give <portfolio key>=V1&<scrip key>=532&
                // after the header.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // The exception is logged, and an empty string goes back to the caller.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
