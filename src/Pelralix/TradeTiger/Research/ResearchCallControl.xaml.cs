/*
 * Lets a user pick a scrip for a research call and shows its live prices. The buy and sell buttons
 * record which side the next pick fills ("High" or "Low" in tickPriority) and raise the add-scrip
 * event so the host can open a picker. The host returns the choice through AddScrip, which moves
 * to the UI thread and calls SetScrip. SetScrip fills the boxes for the selected call type, keeps
 * the exchange and codes in fields and raises the market-price request event. The host then passes
 * ticks to UpdateMarketPrice, which formats them onto the screen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Research.Classes.Core;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        /// <summary>
        /// The texts of the screen's price boxes (ConvertMarketPrice): with no label, the price shows with two
        /// decimals. The exchange "logos" SetScrip puts in the scrip's logo box (a text box on this screen) are the
        /// exchanges' names.
        /// </summary>
        private static class Resources
        {
            internal const string Label_Rs_DollerSymbol = "{0:0.00}";
            internal const string Image_NSE_Logo = "NSE", Image_BSE_Logo = "BSE", Image_MCX_Logo = "MCX", Image_NCDEX_Logo = "NCDEX";
        }

        private bool mouseDown;
        private bool isResizing;
        private const int heightOn = 248;
        private const int heightOff = 344;
        private const int TABLEWIDTH = 550;

        /// <summary>
        /// SetScrip sets this to true in every branch that fills a scrip box; a Cash or Currency
        /// pick with no side chosen leaves it unchanged.
        /// </summary>
        private bool existingScrip = false;
        private AdvancedResearchCall _researchCall;
        /// <summary>
        /// UpdateMarketPrice clears this in its finally block whenever the tick carries an
        /// exchange, even if the update threw.
        /// </summary>
        private bool IsLocked;

        #region Local Variables

        private string exchange = string.Empty;
        private string scripName = string.Empty;
        private string scripCode = string.Empty;
        /// <summary>
        /// Code used for the tick price request. The Cash and Currency branches of SetScrip set it
        /// together with the buy- or sell-side tick code, so it holds whichever side was picked
        /// last.
        /// </summary>
        private string tickScripCode = string.Empty;

        /// <summary>
        /// LTP, open and high of the latest tick, kept as text so ConvertMarketPrice can format
        /// them. SetScrip empties them for call types other than Cash and Currency.
        /// </summary>
        private string last = string.Empty;
        private string open = string.Empty;
        private string high = string.Empty;

        private int _recChannelID = -1;
        private bool _emptyCall=true;

        #endregion

        /// <summary>
        /// Item source of cboTerms; LoadRecTerms refills it.
        /// </summary>
        private List<string> selectedterms = new List<string>();
        private ResearchCallBaseData selectedBaseData = new ResearchCallBaseData();
        private List<string> selectedTerms = new List<string>();

        #region Tick
        /// <summary>
        /// Set to "High" by the buy button and "Low" by the sell button. SetScrip upper-cases it
        /// before comparing, so letter case does not matter. While it is empty, neither Cash branch
        /// fills a box.
        /// </summary>
        private string tickPriority = string.Empty;
        /// <summary>
        /// Compared with "HIGH" and "LOW" exactly as written, with no case change, in the Currency
        /// branch of SetScrip.
        /// </summary>
        private string currencyTickPriority = string.Empty;
        private string buyTickScripCode = string.Empty;
        private string sellTickScripCode = string.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// The grid is bound to the call's ResearchDataList, so rows added to that list show up
        /// directly in the grid. The pair-trading and cross-currency lists start empty, never null.
        /// </summary>
        public ResearchCallControl()
        {
            this.InitializeComponent();
            this._researchCall = new AdvancedResearchCall();
            this._researchCall.ResearchDataList = new System.ComponentModel.BindingList<ResearchCallBaseData>();
            this._researchCall.ResearchDataListPairTrading = new System.ComponentModel.BindingList<ResearchCallBaseDataPairTrading>();
            this._researchCall.ResearchDataListCrossCurrency = new System.ComponentModel.BindingList<ResearchCrossCurrencyBase>();
            this.dgResearchCall.ItemsSource = this._researchCall.ResearchDataList;
            // Both combo boxes list value and description pairs taken from the enums, not plain
            // names.
            this.cboReceivers.ItemsSource = EnumUtility.GetValuesAndDescriptions(typeof(ReceiverTypes));
            this.cboChannel.ItemsSource = EnumUtility.GetValuesAndDescriptions(typeof(RecChannelTypes));
        }

        #endregion    

        #region Functions       

        private void LoadRecTerms()
        {
            // Clearing first lets repeated calls leave exactly the five terms instead of adding
            // them again.
            this.selectedterms.Clear();
            string[] strings = new string[] { "BUY", "CMP", "SELL", "STT", "FYT" };
            this.selectedterms.AddRange(strings);
            this.cboTerms.ItemsSource = this.selectedterms;
        }

        /// <summary>
        /// Leaves tickPriority as it was, so a Cash pick made through this button fills whichever
        /// side the buy or sell button last chose, or no side if neither was used.
        /// </summary>
        private void btnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (this._onOpenAddScripEvent!= null)
            {
                this._onOpenAddScripEvent();
            }
        }

        private void btnBuyScrip_Click(object sender, RoutedEventArgs e)
        {
            this.tickPriority = "High";
            if (this._onOpenAddScripEvent != null)
            {
                this._onOpenAddScripEvent();
            }
        }

        private void btnSellScrip_Click(object sender, RoutedEventArgs e)
        {
            this.tickPriority = "Low";
            if (this._onOpenAddScripEvent != null)
            {
                this._onOpenAddScripEvent();
            }
        }

        /// <summary>
        /// Raises the request with this control as sender; nothing happens if no handler is
        /// attached.
        /// </summary>
        private void RequestMarketPrice(string exchange, string scripCode)
        {
            if (this._onMarketPriceRequestEvent != null)
            {
                this._onMarketPriceRequestEvent(this, exchange, scripCode);
            }
        }

        /// <summary>
        /// Raises the same request event as RequestMarketPrice. SetScrip passes it the tick scrip
        /// code rather than the picked scrip code.
        /// </summary>
        private void RequestTickMarketPrice(string exchange, string scripCode)
        {
            if (this._onMarketPriceRequestEvent != null)
            {
                this._onMarketPriceRequestEvent(this, exchange, scripCode);
            }
        }

        /// <summary>
        /// Trims the text, then formats it with two decimals if it parses as a double under the
        /// current culture, so " 1234.5 " becomes "1234.50". Text that does not parse is returned
        /// trimmed, so "" stays "". The argument must not be null, because Trim is called on it.
        /// </summary>
        private static string ConvertMarketPrice(string strPrice)
        {
            double price;
            if (double.TryParse(strPrice.Trim(), out price))
                return string.Format(Resources.Label_Rs_DollerSymbol, Convert.ToDouble(price.ToString()));
            else
                return strPrice.Trim();
        }

        /// <summary>
        /// Updates the screen in two synchronous dispatcher calls. The first, on the main window's
        /// dispatcher, shows the LTP in the buy price label when the tick has both a scrip code and
        /// an exchange; any error there is swallowed. The second, on this control's dispatcher,
        /// fills the tick panel from the stored strings. Errors outside the inner catch go to the
        /// tick log.
        /// </summary>
        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
                Utility.WPFParent.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    try
                    {
                        if (tick.ScripCode != null && tick.Exchange != null)
                        {
                            this.lblMarketPriceBuy.Text = ConvertMarketPrice(tick.LTP.ToString());
                        }
                    }
                    catch (Exception)
                    {
                    }
                }), new object[0]);

                // These values are stored on the calling thread before the second Invoke reads
                // them. Because Invoke waits for the delegate to finish, that delegate sees the
                // values written here.
                this.last = tick.LTP.ToString();
                this.open = tick.Open.ToString();
                this.high = tick.High.ToString();
                // Blocks the calling thread for 100 ms between the two screen updates.
                Thread.Sleep(100);

                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    // Tick figures are shown only while the tick panel is visible.
                    if (this.panelTick.Visibility == Visibility.Visible)
                    {
                        this.txtBuyTick_ltp.Text = ConvertMarketPrice(this.last);
                        this.txtOpen.Text = ConvertMarketPrice(this.open);
                        this.txtHigh.Text = ConvertMarketPrice(this.high);
                    }
                }), new object[0]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WRITE_APPLICATION_TICK_LOG(this, "UpdateMarketPrice() " + ex.Message + " " + ex.StackTrace);
            }
            finally
            {
                // Runs after success or failure, but only a tick with an exchange releases the
                // lock.
                if (tick.Exchange != null)
                {
                    this.IsLocked = false;
                }
            }
        }

        /// <summary>
        /// On the UI thread this calls SetScrip at once and logs any exception. From any other
        /// thread it posts a call to itself at Normal priority and returns before the scrip is set,
        /// so callers cannot rely on the boxes being filled when this returns.
        /// </summary>
        public void AddScrip(string Exchange, string ScripCode, string ScripName)
        {
            if (base.Dispatcher.CheckAccess())
            {
                try
                {
                    this.SetScrip(Exchange, ScripCode, ScripName);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ADD_EXCEPTION(MethodInfo.GetCurrentMethod(), ex);
                }
            }
            else
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new ThreadStart(() => AddScrip(Exchange, ScripCode, ScripName)));
            }
        }

        /// <summary>
        /// A null selection in cboCallType makes the first ToString throw. The outer catch logs it,
        /// and nothing is filled.
        /// </summary>
        private void SetScrip(string Exchange, string ScripCode, string ScripName)
        {
            try
            {
                string callType = this.cboCallType.SelectedItem.ToString().Trim();
                // Exchanges not listed here leave the logo text unchanged.
                switch (Exchange)
                {
                    case ExchangeConstants.NATIONAL_STOCK_EXCHANGE:
                    case ExchangeConstants.NATIONAL_STOCK_EXCHANGE_FO:
                        {
                            this.imageScripLogo.Text = Resources.Image_NSE_Logo;
                            break;
                        }
                    case ExchangeConstants.BOMBAY_Exchange:
                    case ExchangeConstants.BOMBAY_Exchange_FO:
                        {
                            // A BSE pick on an IPO call returns here, before any box, field or
                            // price request is touched.
                            if (callType == "IPO")
                            {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Selected exchange is not available for " + callType, Constants.ApplicationTitle,
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                            this.imageScripLogo.Text = Resources.Image_BSE_Logo;
                            break;
                        }
                    case ExchangeConstants.MULTI_COMMODITY_EXCHANGE:
                    case ExchangeConstants.MULTI_COMMODITY_EXCHANGE_FO:
                        {
                            this.imageScripLogo.Text = Resources.Image_MCX_Logo;
                            break;
                        }
                    case ExchangeConstants.NATIONAL_COMMODITY_EXCHANGE:
                    case ExchangeConstants.NATIONAL_commodity_EXCHANGE:
                        {
                            this.imageScripLogo.Text = Resources.Image_NCDEX_Logo;
                            break;
                        }
                }

                if (this.cboCallType.SelectedItem.ToString().Trim() == "Cash")
                {
                    // Upper-casing accepts "High" from the buy button. Any other value skips both
                    // sides, but the market price is still requested below.
                    if (this.tickPriority.ToUpper() == "HIGH")
                    {
                        this.txtBuyScrip.Text = ScripName;
                        this.txtBuyScrip.Tag = Exchange + " - " + ScripCode;
                        this.existingScrip = true;
                        this.scripCode = ScripCode;
                        this.scripName = ScripName;
                        this.exchange = Exchange;
                        this.buyExchange = this.exchange;
                        this.buyScripCode = ScripCode;
                        if (this.txtBuyScrip.Text == null)
                        {
                            return;
                        }
                        // The tick code is always looked up on NSE, using the first word of the
                        // scrip name ("ABC EQ" looks up "ABC"). The direct cast throws if another
                        // master type comes back. The catch then logs it after the fields above
                        // were already set, and no price request is made.
                        Pelralix.TradeTiger.Global.CashScripMaster master = (Pelralix.TradeTiger.Global.CashScripMaster)MarketData.FetchScrip(ExchangeConstants.NATIONAL_STOCK_EXCHANGE, CommonFunctions.GetScripCodeByName(ExchangeConstants.NATIONAL_STOCK_EXCHANGE, this.txtBuyScrip.Text.Split(' ')[0]));
                        // The chained assignment stores the code both for the buy side and as the
                        // shared code that the tick request below uses.
                        this.buyTickScripCode = this.tickScripCode = CommonFunctions.getTickScripCode(master);
                        this.lblBuyScrip.Focus();
                    }
                    else if (this.tickPriority.ToUpper() == "LOW")
                    {
                        this.txtSellScrip.Text = ScripName;
                        this.txtSellScrip.Tag = Exchange + " - " + ScripCode;
                        this.existingScrip = true;
                        this.scripCode = ScripCode;
                        this.scripName = ScripName;
                        this.exchange = Exchange;
                        this.sellExchange = this.exchange;
                        this.sellScripCode = ScripCode;
                        Pelralix.TradeTiger.Global.CashScripMaster master = (Pelralix.TradeTiger.Global.CashScripMaster)MarketData.FetchScrip(ExchangeConstants.NATIONAL_STOCK_EXCHANGE, CommonFunctions.GetScripCodeByName(ExchangeConstants.NATIONAL_STOCK_EXCHANGE, this.txtSellScrip.Text.Split(' ')[0]));
                        this.sellTickScripCode = this.tickScripCode = CommonFunctions.getTickScripCode(master);
                        this.lblSellScrip.Focus();
                    }
                }
                else if (this.cboCallType.SelectedItem.ToString().Trim() == "Currency")
                {
                    if (this.currencyTickPriority == "HIGH")
                    {
                        // Empties the old buy price so a stale figure is not shown while the new
                        // price is awaited.
                        this.txtCurrencyBuyMarketPrice.Text = string.Empty;
                        this.txtCurrencyBuyScrip.Text = ScripName;
                        this.txtCurrencyBuyScrip.Tag = Exchange + " - " + ScripCode;
                        this.existingScrip = true;
                        this.scripCode = ScripCode;
                        this.scripName = ScripName;
                        this.exchange = Exchange;
                        this.buyExchange = this.exchange;
                        this.buyScripCode = ScripCode;
                        if (this.txtCurrencyBuyScrip.Text == null)
                        {
                            return;
                        }
                        // Unlike Cash, this looks up the code on the picked exchange. The "as"
                        // cast yields null on a type mismatch, so the previous tick codes stay as
                        // they were.
                        Pelralix.TradeTiger.Global.CurrencyScripMaster master = MarketData.FetchScrip(Exchange, CommonFunctions.GetScripCodeByName(Exchange, this.txtCurrencyBuyScrip.Text.Split(' ')[0])) as Pelralix.TradeTiger.Global.CurrencyScripMaster;
                        if (master != null)
                        {
                            this.buyTickScripCode = this.tickScripCode = CommonFunctions.getTickScripCode(master);
                        }
                        this.lblCurrencyBuyScrip.Focus();
                    }
                    else if (this.currencyTickPriority == "LOW")
                    {
                        // Empties the old sell price so a stale figure is not shown while the new
                        // price is awaited.
                        this.txtCurrencySellMarketPrice.Text = string.Empty;
                        this.txtCurrencySellScrip.Text = ScripName;
                        this.txtCurrencySellScrip.Tag = Exchange + " - " + ScripCode;
                        this.existingScrip = true;
                        this.scripCode = ScripCode;
                        this.scripName = ScripName;
                        this.exchange = Exchange;
                        this.sellExchange = this.exchange;
                        this.sellScripCode = ScripCode;
                        Pelralix.TradeTiger.Global.CurrencyScripMaster master = MarketData.FetchScrip(Exchange, CommonFunctions.GetScripCodeByName(Exchange, this.txtCurrencySellScrip.Text.Split(' ')[0])) as Pelralix.TradeTiger.Global.CurrencyScripMaster;
                        if (master != null)
                        {
                            this.sellTickScripCode = this.tickScripCode = CommonFunctions.getTickScripCode(master);
                        }
                        this.lblCurrencySellScrip.Focus();
                    }
                }
                else
                {
                    // Other call types start from a blank order: the entry, exit, stop-loss,
                    // target and note boxes are cleared, quantity is set to 1 and lots to zero
                    // before the new scrip is shown.
                    this.txtScrip.Clear();
                    this.txtQuantity.Text = "1";
                    this.txtEntry.Clear();
                    this.txtExit.Clear();
                    this.txtStopLoss.Clear();
                    this.txtTarget1.Clear();
                    this.txtTarget2.Clear();
                    this.nudLots.Value = decimal.Zero;
                    this.txtNote.Clear();
                    this.txtScrip.Text = ScripName;
                    this.txtScrip.Tag = Exchange + " - " + ScripCode;
                    this.existingScrip = true;
                    this.scripCode = ScripCode;
                    this.scripName = ScripName;
                    this.exchange = Exchange;
                    // Clears the stored tick text so figures from the previous scrip are not shown
                    // for this one.
                    this.last = string.Empty;
                    this.open = string.Empty;
                    this.high = string.Empty;
                }

                // The picked scrip's price is requested every time. The tick request below uses
                // tickScripCode, which keeps its earlier value if this pick did not set it.
                this.RequestMarketPrice(Exchange, ScripCode);
                if (this.cboCallType.SelectedItem.ToString().Trim() == "Cash")
                {
                    // Cash tick prices always come from NSE, matching the NSE lookup above.
                    this.RequestTickMarketPrice(ExchangeConstants.NATIONAL_STOCK_EXCHANGE, this.tickScripCode);
                }
                else if (this.cboCallType.SelectedItem.ToString().Trim() == "Currency")
                {
                    this.RequestTickMarketPrice(Exchange, this.tickScripCode);
                }
                // SetExchangeType receives the exchange type derived from the picked exchange.
                this.SetExchangeType(CommonFunctions.GetExchangeType(Exchange));
                if (this.cboCallType.SelectedItem.ToString().Trim() == "Derivatives" || this.cboCallType.SelectedItem.ToString().Trim() == "Commodity")
                {
                    // For derivatives and commodities, lots are entered as whole numbers starting
                    // from zero.
                    this.nudLots.Mask = "d";
                    this.nudLots.MinValue = new decimal?(default(decimal));
                    this.nudLots.Value = decimal.Zero;
                }
                // The call description is rebuilt from the new values. Focus then moves to the
                // entry box, taking it from the scrip label focused earlier.
                this.UpdateCallDescription();
                this.txtEntry.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ADD_EXCEPTION(MethodInfo.GetCurrentMethod(), ex);
            }
        }

        #endregion
    }
}
