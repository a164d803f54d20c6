/*
 * Builds an add-stock request out of eight string fields: customer, portfolio, scrip, exchange,
 * transaction type, price, quantity and date. Each field lives in one dictionary entry that the
 * constructor creates with an empty value, and each property reads or overwrites its own entry. An
 * unset field is therefore still sent, as "key=". ToString joins the header text and all pairs
 * into one '&'-separated string that ends in '&'. It depends on Header having been assigned first;
 * otherwise it logs the failure and returns an empty string. No field is parsed or checked here,
 * so prices, quantities and dates go out exactly as the text they were given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public class AddStocks
    {
        /// <summary>
        /// Each property's only storage. The keys are fixed by the constructor, and the setters
        /// only replace values.
        /// </summary>
        private Dictionary<string, string> parameters;
        private OrderReportHeader requestHeader;

        public AddStocks()
        {
            // All eight keys are added once. If two of the constants held the same string, Add
            // would throw ArgumentException and construction would fail.
            parameters = new Dictionary<string, string>();
            parameters.Add(SRIAppConstants.S_CUSTOM_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_PORTFOLIO_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_SCRIP_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_Exchange_ID, string.Empty);
            parameters.Add(SRIAppConstants.S_Transaction_Type, string.Empty);
            parameters.Add(SRIAppConstants.S_Price, string.Empty);
            parameters.Add(SRIAppConstants.S_Quantity, string.Empty);
            parameters.Add(SRIAppConstants.S_Date, string.Empty);

        }

        /// <summary>
        /// Header has no Category attribute, so a property grid lists it outside the "2.
        /// RequestDetails" group.
        /// </summary>
        [Editor(typeof(ExpandableObjectConverter), typeof(ExpandableObjectConverter))]
        [DisplayName("Header")]
        public OrderReportHeader Header
        {
            get { return requestHeader; }
            set { requestHeader = value; }
        }

        /// <summary>
        /// The numeric prefixes in the display names keep the grid's alphabetical sort in field
        /// order, 1 to 8.
        /// </summary>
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

        [Category("2. RequestDetails")]
        [DisplayName("3. ScripID")]
        [Description("Scrip ID")]
        [ReadOnly(false)]
        public string ScripID
        {
            get { return parameters[SRIAppConstants.S_SCRIP_ID]; }
            set { parameters[SRIAppConstants.S_SCRIP_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("4. ExchangeID")]
        [Description("Exchange ID")]
        [ReadOnly(false)]
        public string ExchangeID
        {
            get { return parameters[SRIAppConstants.S_Exchange_ID]; }
            set { parameters[SRIAppConstants.S_Exchange_ID] = Convert.ToString(value); }
        }

        [Category("2. RequestDetails")]
        [DisplayName("5. TransactionType")]
        [Description("Transaction Type")]
        [ReadOnly(false)]
        public string TransactionType
        {
            get { return parameters[SRIAppConstants.S_Transaction_Type]; }
            set { parameters[SRIAppConstants.S_Transaction_Type] = Convert.ToString(value); }
        }

        /// <summary>
        /// Stored as text only. Nothing here parses the price or checks that it is a number.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("6. Price")]
        [Description("Price")]
        [ReadOnly(false)]
        public string Price
        {
            get { return parameters[SRIAppConstants.S_Price]; }
            set { parameters[SRIAppConstants.S_Price] = Convert.ToString(value); }
        }

        /// <summary>
        /// Stored as text like the price. The quantity is not parsed or range-checked before it is
        /// serialised.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("7. Quantity")]
        [Description("Quantity")]
        [ReadOnly(false)]
        public string Quantity
        {
            get { return parameters[SRIAppConstants.S_Quantity]; }
            set { parameters[SRIAppConstants.S_Quantity] = Convert.ToString(value); }
        }

        /// <summary>
        /// The property is named TransactionDates but stores under S_Date. The date is free text,
        /// and no format is applied or checked.
        /// </summary>
        [Category("2. RequestDetails")]
        [DisplayName("8. TransactionDate")]
        [Description("Transaction Date")]
        [ReadOnly(false)]
        public string TransactionDates
        {
            get { return parameters[SRIAppConstants.S_Date]; }
            set { parameters[SRIAppConstants.S_Date] = Convert.ToString(value); }
        }
    
        public override string ToString()
        {
            StringBuilder sbIndexTick = new StringBuilder();
            string exMessage = string.Empty;
            string valu = string.Empty;
            try
            {
                // A null Header throws here, and the catch block turns that into an empty result.
                sbIndexTick.Append(Header.ToString());

                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    valu = valu + kvp.Key;
                    valu = valu + "=";
                    valu = valu + kvp.Value;
                    valu = valu + "&";
                }
                // Trimming every trailing '&' and appending one gives a single terminator. It also
                // removes any '&' that ends the last value. Example: with every field empty except
                // Price "10" and Quantity "5", the output is the header followed by all eight
                // pairs, such as <price key>=10&<quantity key>=5&<date key>=&.
                valu = valu.TrimEnd('&');
                sbIndexTick.Append(valu + "&");

                sbIndexTick.Append("");
                // The string is taken before the builder is cleared, so clearing the builder does
                // not change the returned value.
                string sbReturned = sbIndexTick.ToString();
                sbIndexTick.Remove(0, sbIndexTick.Length);

                return sbReturned;
            }
            catch (Exception ex)
            {
                // Logs the exception and returns an empty string, so a caller cannot tell a failed
                // build from an empty request.
                FileLogger.logEvent(GeneralEvents.Reference, this, "ToString Exception :" + LogAdditionalInfo.GenericInfo(ex));
                return string.Empty;
            }
        }
	}
}
