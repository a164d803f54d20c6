/*
 * Builds an equity/MF summary request from a customer ID and a portfolio ID. These two fields live
 * in a dictionary that is pre-filled with empty strings and are written by ToString after the
 * header as key=value pairs joined by '&' and ending in '&'. A second group of plain
 * auto-properties carries the request's JSON fields. These are separate from the dictionary, so
 * ToString never includes them, and setting portfolioName does not change PortfolioID. If Header
 * is unset, ToString logs the failure and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class GetEquityMFSummary
    {
        /// <summary>
        /// Storage for CustomerID and PortfolioID only. The JSON auto-properties below are kept
        /// outside it.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        

        public GetEquityMFSummary()
        {
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);
            // Both keys are present from construction onward, so the getters never throw for a
            // missing key.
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
        [DisplayName("1. CustomerID")]
        [Description("Customer ID")]
        [ReadOnly(false)]
        public string CustomerID
        {
            get { return parameters[SRIAppConstants.S_CUSTOM_ID]; }
            set { parameters[SRIAppConstants.S_CUSTOM_ID] = Convert.ToString(value); }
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

        /// <summary>
        /// The JSON form of the request (the portfolio summary screen sends it through
        /// TradeTools.ToJson): its transaction code, the report code and the portfolio named.
        /// </summary>
        public string tranCode { get; set; }

        /// <summary>
        /// An int, so it is 0 until it is set. It is not part of the ToString output.
        /// </summary>
        public int tradeReportCode { get; set; }

        /// <summary>
        /// Independent of the PortfolioID property. Each must be set separately for its own form of
        /// the request.
        /// </summary>
        public string portfolioName { get; set; }

        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            string valu = string.Empty;
            try
            {
                // A null Header throws here, and the catch block returns an empty string.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";

                }
                // Leaves exactly one trailing '&' and also strips any '&' that ends the last
                // value. Example: customer "C1" and portfolio "P2" give <customer
                // key>=C1&<portfolio key>=P2& after the header.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // The exception is logged, and the caller receives an empty string.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
