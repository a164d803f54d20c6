/*
 * Builds a delete-portfolio request holding a customer ID and a portfolio value in a dictionary
 * that is pre-filled with empty strings. Its header property is named Headerdel, but it is still
 * shown as "Header" in the property grid, and ToString reads it. ToString emits the header text
 * followed by key=value pairs joined by '&' and ending in '&'. If Headerdel is null, ToString logs
 * the failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class DelPortfolio
    {
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public DelPortfolio()
        {
            parameters = new Dictionary<string, string>();
            // Both keys exist from construction onward, so the getters below never hit a missing
            // key.
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_PORTFOLIO_ID, string.Empty);

        }

        /// <summary>
        /// Code that builds this request must assign Headerdel, not Header. The grid label "Header"
        /// comes only from DisplayName.
        /// </summary>
        [Editor(typeof(ExpandableObjectConverter), typeof(ExpandableObjectConverter))]
        [DisplayName("Header")]
        public OrderReportHeader Headerdel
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

        /// <summary>
        /// Although the property is called PortfolioName, it stores under S_PORTFOLIO_ID. Whatever
        /// is set here is therefore serialised as the portfolio ID field.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("2. PortfolioName")]
        [Description("Portfolio ID")]
        [ReadOnly(false)]
        public string PortfolioName
        {
            get { return parameters[SRIAppConstants.S_PORTFOLIO_ID]; }
            set { parameters[SRIAppConstants.S_PORTFOLIO_ID] = Convert.ToString(value); }
        }

        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            string valu = string.Empty;
            try
            {
                sbIndexTick.Append(Headerdel.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";
                }
                // Leaves one '&' at the end and drops any '&' that ends the last value. Example:
                // customer "C1" and value "P7" give <customer key>=C1&<portfolio-id key>=P7& after
                // the header.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Reached when Headerdel is unset or its ToString throws. The error is logged and
                // an empty string is returned.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
