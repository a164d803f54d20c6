/*
 * Holds one new-portfolio request as key/value string pairs in a dictionary and shows them as
 * properties in a property grid. The constructor puts an empty string under each key, so the
 * getters can always index the dictionary and every field is serialised even if it was never set.
 * ToString writes the header's own text and then the pairs as key=value, joined by '&', with one
 * '&' at the end. Header must be set before ToString is called; if it is not, ToString logs the
 * exception and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class AddNewPortfolio
    {
        /// <summary>
        /// Values keyed by the request constants. The setters overwrite entries in place, so the
        /// set of keys stays fixed after construction.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        public AddNewPortfolio()
        {
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_PORTFOLIOName, string.Empty);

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
            // Convert.ToString on a string returns that string unchanged, so a null stays null.
            // ToString then writes it as an empty value, "key=".
            set { parameters[SRIAppConstants.S_CUSTOM_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("2. PortfolioName")]
        [Description("Portfolio Name")]
        [ReadOnly(false)]
        public string PortfolioName
        {
            get { return parameters[SRIAppConstants.S_PORTFOLIOName]; }
            set { parameters[SRIAppConstants.S_PORTFOLIOName] = Convert.ToString(value); }
        }

        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            string valu = string.Empty;
            try
            {
                // The header text comes first, and the request's own fields are appended right
                // after it, with no separator added between the two.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";
                }
                // Trimming the trailing '&' characters and then adding one back leaves exactly one
                // '&' at the end. This also drops any '&' at the end of the last value. Example:
                // with CustomerID "C1" and PortfolioName "P1", the text after the header is
                // <customer key>=C1&<portfolio-name key>=P1&.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Reached when Header is null or its ToString throws. The exception is logged and
                // the caller gets an empty string.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
