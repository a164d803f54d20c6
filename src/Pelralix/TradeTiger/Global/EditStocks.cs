/*
 * Builds an edit-stock request with a portfolio ID, a transaction ID, a quantity and a transaction
 * price, all as strings in a dictionary that the constructor pre-fills with empty values. The
 * properties read and overwrite fixed keys, so every field is sent even if it is empty. ToString
 * writes Header's text followed by key=value pairs joined by '&' with one '&' at the end. A
 * missing Header makes ToString log the failure and return an empty string. The quantity and price
 * are not parsed or validated here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class EditStocks
    {
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        public EditStocks()
        {
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_PORTFOLIO_ID, string.Empty);
            // The transaction ID goes under S_TransactionId and the price under
            // S_Transaction_Price. These are separate constants from the S_Transaction_ID and
            // S_Price keys that other requests use.
            parameters.Add(SRIAppConstants.S_TransactionId, string.Empty);
            parameters.Add(SRIAppConstants.S_Quantity, string.Empty);
            parameters.Add(SRIAppConstants.S_Transaction_Price, string.Empty);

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

        [Category("2. RequestDetails")]
        [DisplayName("2. TransactionId")]
        [Description("Transaction ID")]
        [ReadOnly(false)]
        public string TransactionId
        {
            get { return parameters[SRIAppConstants.S_TransactionId]; }
            set { parameters[SRIAppConstants.S_TransactionId] = Convert.ToString(value); }
        }

        /// <summary>
        /// Free text. Nothing here checks that the quantity is numeric or positive before it is
        /// sent.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("3. Quantity")]
        [Description("Quantity")]
        [ReadOnly(false)]
        public string Quantity
        {
            get { return parameters[SRIAppConstants.S_Quantity]; }
            set { parameters[SRIAppConstants.S_Quantity] = Convert.ToString(value); }
        }

        /// <summary>
        /// Sent as given. No decimal parsing or formatting is applied.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("4. TransactionPrice")]
        [Description("Transaction Price")]
        [ReadOnly(false)]
        public string TransactionPrice
        {
            get { return parameters[SRIAppConstants.S_Transaction_Price]; }
            set { parameters[SRIAppConstants.S_Transaction_Price] = Convert.ToString(value); }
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
                // Leaves exactly one trailing '&'; any '&' at the end of the last value is also
                // removed. Example: portfolio "P1", transaction "T4", quantity "3" and price
                // "99.5" give <portfolio key>=P1&<txn key>=T4&<qty key>=3&<price key>=99.5& after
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
                // Logs the exception and returns an empty string to the caller.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
    }
}
