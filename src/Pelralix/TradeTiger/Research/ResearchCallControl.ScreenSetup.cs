using System;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        /// <summary>
        /// Whether the control has been set up for a call (VerifyHighListAndLowList refuses until it is);
        /// cbRecommendation_SelectionChanged then clears the entry and fills it with the buy or sell rate.
        /// Nothing sets it, so it stays false.
        /// </summary>
        private bool _mInUpdateMode;

        /// <summary>The buy rate cbRecommendation_SelectionChanged puts into the entry in update mode.</summary>
        private double _mBuyRate;

        /// <summary>The sell rate cbRecommendation_SelectionChanged puts into the entry in update mode.</summary>
        private double _mSellRate;

        /// <summary>
        /// Marks the selection change that lbSendToUsers_SelectionChanged / lbChannelTypes_SelectionChanged cause
        /// themselves by adding "All", so the nested event returns without acting.
        /// </summary>
        private bool _mInSenderTypeSelectionChanged;

        /// <summary>Marks the selection change the two list handlers cause themselves by removing "All".</summary>
        private bool _mInSenderTypeSelectionRemoved;

        /// <summary>The exchange segment of the cross-currency buy scrip whose depth lnkMktDepthAdjBuyCC_Click fetches.</summary>
        private string _exchangeSegmentBuyCC = string.Empty;

        /// <summary>The cross-currency buy scrip whose depth lnkMktDepthAdjBuyCC_Click fetches; empty until a scrip is selected.</summary>
        private string _scripNameBuyCC = string.Empty;

        /// <summary>The exchange segment of the cross-currency sell scrip whose depth lnkMktDepthAdjSellCC_Click fetches.</summary>
        private string _exchangeSegmentSellCC = string.Empty;

        /// <summary>The cross-currency sell scrip whose depth lnkMktDepthAdjSellCC_Click fetches; empty until a scrip is selected.</summary>
        private string _scripNameSellCC = string.Empty;

        /// <summary>True only while a cross-currency depth link's fetch runs.</summary>
        private bool _isButtonPressedForMktDepthAdjCC;

        /// <summary>
        /// Readies the screen's choices once its handlers are attached (TradeTigerClient.InitResearchCallWindow): the
        /// terms (LoadRecTerms), the side of a call (kh: BUY or SELL, which the submit reads) and the product a call is
        /// published in (cboCallType: the product types of the research master's holders, by which
        /// ResearchMaster.UpdateResearchCalls routes a call it gets back), the first of each chosen.
        /// </summary>
        public void SetUIControl()
        {
            this.LoadRecTerms();
            this.kh.ItemsSource = new[] { ResearchUtility.RecommendationTypes.Buy, ResearchUtility.RecommendationTypes.Sell };
            this.kh.SelectedIndex = 0;
            this.cboCallType.ItemsSource = typeof(Research_Constants).GetFields().Select(field => (string)field.GetValue(null)).ToList();
            this.cboCallType.SelectionChanged += (sender, e) => this._researchCall.ProductType = Convert.ToString(this.cboCallType.SelectedItem);
            this.cboCallType.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the kind of market of the chosen scrip's exchange (SetScrip, from CommonFunctions.GetExchangeType) in the
        /// screen's exchange note.
        /// </summary>
        private void SetExchangeType(string exchangeType)
        {
            this.lblExchangeNote.Content = exchangeType;
        }

        /// <summary>
        /// The call's description (SetScrip, after a scrip is chosen): its side, the scrip and the product it is published
        /// in.
        /// </summary>
        private void UpdateCallDescription()
        {
            this.txtCallDescription.Text = string.Join(" ", this.kh.SelectedValue, this.scripName, this.cboCallType.SelectedItem).Trim();
        }

        /// <summary>
        /// The exchanges a scrip reaches the screen with (AddScrip): the feed's codes, as the client hands the add scrip
        /// pane's picks on (TradeTigerClient.AddScripControl_OnAddScrip). MCX's second code is its currency segment's,
        /// NCDEX's its name, as the scrip masters also know them (MarketData.FetchScrip).
        /// </summary>
        private static class ExchangeConstants
        {
            internal const string NATIONAL_STOCK_EXCHANGE = "NC", NATIONAL_STOCK_EXCHANGE_FO = "NF";
            internal const string BOMBAY_Exchange = "BC", BOMBAY_Exchange_FO = "BF";
            internal const string MULTI_COMMODITY_EXCHANGE = "MX", MULTI_COMMODITY_EXCHANGE_FO = "RM";
            internal const string NATIONAL_COMMODITY_EXCHANGE = "NX", NATIONAL_commodity_EXCHANGE = "NCDEX";
        }

        /// <summary>
        /// The scrip lookups SetScrip makes in the scrip masters (MarketData).
        /// </summary>
        private static class CommonFunctions
        {
            /// <summary>
            /// The code of the first scrip of the exchange's master (NSE cash, MCX currency or NSE currency) whose name
            /// begins with the word given; null when none does.
            /// </summary>
            internal static string GetScripCodeByName(string exchange, string scripName)
            {
                IDictionary master = exchange == ExchangeConstants.NATIONAL_STOCK_EXCHANGE ? (IDictionary)MarketData.NCScripmaster
                    : exchange == ExchangeConstants.MULTI_COMMODITY_EXCHANGE_FO ? (IDictionary)MarketData.RMScripmaster : MarketData.NRScripmaster;
                ScripMaster scrip = master.Values.Cast<ScripMaster>().FirstOrDefault(entry => entry.ScripName != null && entry.ScripName.Split(' ')[0] == scripName);
                return scrip == null ? null : scrip.ScripCode;
            }

            /// <summary>The code the feed's ticks of the scrip carry: its scrip code; null without a scrip.</summary>
            internal static string getTickScripCode(ScripMaster master)
            {
                return master == null ? null : master.ScripCode;
            }

            /// <summary>
            /// The kind of market of an exchange, named as the program's call types name them (Cash, Derivatives,
            /// Commodity, Currency); the exchange itself for any other.
            /// </summary>
            internal static string GetExchangeType(string exchange)
            {
                switch (exchange)
                {
                    case ExchangeConstants.NATIONAL_STOCK_EXCHANGE: case ExchangeConstants.BOMBAY_Exchange: return "Cash";
                    case ExchangeConstants.NATIONAL_STOCK_EXCHANGE_FO: case ExchangeConstants.BOMBAY_Exchange_FO: return "Derivatives";
                    case ExchangeConstants.MULTI_COMMODITY_EXCHANGE: case ExchangeConstants.NATIONAL_COMMODITY_EXCHANGE: return "Commodity";
                    case ExchangeConstants.MULTI_COMMODITY_EXCHANGE_FO: case "NR": return "Currency";
                    default: return exchange;
                }
            }
        }

        /// <summary>
        /// The text a rate shows in the entry box (cbRecommendation_SelectionChanged).
        /// </summary>
        private string GetRateString(double rate)
        {
            return rate.ToString();
        }

        /// <summary>
        /// Fetches the figures of the cross-currency buy scrip for its block (lnkMktDepthAdjBuyCC_Click): asks
        /// the client for the scrip's market price through the control's price request, as SetScrip does.
        /// </summary>
        private void GetDepthAndUpdateStaticBlockBuyCC(string exchangeSegment, string scripName)
        {
            this.RequestMarketPrice(exchangeSegment, scripName);
        }

        /// <summary>
        /// Fetches the figures of the cross-currency sell scrip for its block (lnkMktDepthAdjSellCC_Click), as the
        /// buy one does.
        /// </summary>
        private void GetDepthAndUpdateStaticBlockSellCC(string exchangeSegment, string scripName)
        {
            this.RequestMarketPrice(exchangeSegment, scripName);
        }

        /// <summary>
        /// Refreshes the cross-currency sell block from the two parts of the scrip box's tag (btnLTPRefPTSellCC_Click):
        /// asks the client for that scrip's market price through the control's price request.
        /// </summary>
        private void SetValueInStaticBlockSellCC(string exchange, string scripCode)
        {
            this.RequestMarketPrice(exchange, scripCode);
        }

        /// <summary>
        /// The warnings the cross-currency depth links show. Each holds its own
        /// name, as the program's other unknown texts do.
        /// </summary>
        private static class CustomControlsResources
        {
            internal const string Subscribe_Scrip_First = "Subscribe_Scrip_First";
            internal const string Select_Scrip_CC = "Select_Scrip_CC";
        }

        /// <summary>
        /// The text the cross-currency depth links put before a logged failure. It holds its own name.
        /// </summary>
        private static class EventDescriptions
        {
            internal const string Reference = "Reference";
        }
    }
}
