/*
 * Builds a delete-transaction request from a transaction ID, a portfolio ID and a scrip ID, each
 * stored under its own key in a dictionary. The constructor creates all three keys with empty
 * values, so reading a property never throws and unset fields are still sent, as "key=". ToString
 * writes Header's text followed by the pairs as key=value joined by '&' and ending in '&'. Header
 * must be assigned beforehand; otherwise ToString logs the failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class DelEquityTransaction
    {
        /// <summary>
        /// Storage for the three fields. The keys are set once, and the setters only overwrite
        /// values.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public DelEquityTransaction()
        {
            parameters = new Dictionary<string, string>();
            // Uses the S_Transaction_ID constant, which is a different constant from the
            // S_TransactionId that EditStocks uses.
            parameters.Add(SRIAppConstants.S_Transaction_ID, string.Empty);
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
        [DisplayName("1. TransactionID")]
        [Description("Transaction ID")]
        [ReadOnly(false)]
        public string TransactionID
        {
            get { return parameters[SRIAppConstants.S_Transaction_ID]; }
            // A null passed in is kept as null and later serialised as an empty value.
            set { parameters[SRIAppConstants.S_Transaction_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("2. PortfolioID")]
        [Description("Portfolio ID")]
        [ReadOnly(false)]
        public string PortfolioID
        {
            get { return parameters[SRIAppConstants.S_PORTFOLIO_ID]; }
            set { parameters[SRIAppConstants.S_PORTFOLIO_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("3. ScripID")]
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
                // Throws when Header is null, which sends control to the catch block.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";
                }
                // Ends the pairs with exactly one '&'; any '&' at the end of the last value is
                // removed too. Example: transaction "T9", portfolio "P1" and scrip "S2" give
                // <transaction key>=T9&<portfolio key>=P1&<scrip key>=S2& after the header.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // The exception is logged, and the empty string returned is the only failure
                // signal the caller gets.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
    }
}
