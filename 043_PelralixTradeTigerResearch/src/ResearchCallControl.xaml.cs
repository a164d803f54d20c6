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
        /// The texts of the screen's price boxes (ConvertMarketPrice): no file gives the label, so the price shows with two
        /// decimals.
        /// </summary>
        private static class Resources
        {
            internal const string Label_Rs_DollerSymbol = "{0:0.00}";
        }

        private bool mouseDown;
        private bool isResizing;
        private const int heightOn = 248;
        private const int heightOff = 344;
        private const int TABLEWIDTH = 550;

        private bool existingScrip = false;
        private AdvancedResearchCall _researchCall;
        private bool IsLocked;

        #region Local Variables

        private string exchange = string.Empty;
        private string scripName = string.Empty;
        private string scripCode = string.Empty;
        private string tickScripCode = string.Empty;

        private string last = string.Empty;
        private string open = string.Empty;
        private string high = string.Empty;

        private int _recChannelID = -1;
        private bool _emptyCall=true;

        #endregion

        private List<string> selectedterms = new List<string>();
        private ResearchCallBaseData selectedBaseData = new ResearchCallBaseData();
        private List<string> selectedTerms = new List<string>();

        #region Tick
        private string tickPriority = string.Empty;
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
            this.cboReceivers.ItemsSource = EnumUtility.GetValuesAndDescriptions(typeof(ReceiverTypes));
            this.cboChannel.ItemsSource = EnumUtility.GetValuesAndDescriptions(typeof(RecChannelTypes));
        }

        #endregion    

        #region Functions       

        /// <summary>
        /// Rebuilds the fixed list of recommendation terms. Clearing first keeps repeated loads
        /// from adding the same terms twice.
        /// </summary>
        private void LoadRecTerms()
        {
            this.selectedterms.Clear();
            string[] strings = new string[] { "BUY", "CMP", "SELL", "STT", "FYT" };
            this.selectedterms.AddRange(strings);
            this.cboTerms.ItemsSource = this.selectedterms;
        }

        private void btnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (this._onOpenAddScripEvent!= null)
            {
                this._onOpenAddScripEvent();
            }
        }

        /// <summary>
        /// The priority must be set before the add-scrip dialog opens, because SetScrip reads it to
        /// decide whether the chosen scrip fills the buy side or the sell side.
        /// </summary>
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
        /// Fires only when a handler is attached; without one, no price is ever requested.
        /// </summary>
        private void RequestMarketPrice(string exchange, string scripCode)
        {
            if (this._onMarketPriceRequestEvent != null)
            {
                this._onMarketPriceRequestEvent(this, exchange, scripCode);
            }
        }

        private void RequestTickMarketPrice(string exchange, string scripCode)
        {
            if (this._onMarketPriceRequestEvent != null)
            {
                this._onMarketPriceRequestEvent(this, exchange, scripCode);
            }
        }

        /// <summary>
        /// Formats a numeric string with the currency label resource. Text that does not parse is
        /// returned trimmed and unchanged. A null argument throws at Trim. Example: " 12.5 " parses
        /// to 12.5 and is then formatted.
        /// </summary>
        private static string ConvertMarketPrice(string strPrice)
        {
            double price;
            if (double.TryParse(strPrice.Trim(), out price))
                return string.Format(Resources.Label_Rs_DollerSymbol, Convert.ToDouble(price.ToString()));
            else
                return strPrice.Trim();
        }

        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
                // The live price label is refreshed through the main WPF window's dispatcher.
                // Errors inside are swallowed so a failed lookup does not stop the tick fields
                // below from updating.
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

                // These fields are written on the calling thread and then read inside the
                // UI-thread delegate below.
                this.last = tick.LTP.ToString();
                this.open = tick.Open.ToString();
                this.high = tick.High.ToString();
                // This fixed pause blocks the calling thread for 100 ms on every tick before the
                // second UI update.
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
                // Failures here go to the tick log instead of the general exception log used
                // elsewhere in this control.
                GeneralEvents.Reference.WRITE_APPLICATION_TICK_LOG(this, "UpdateMarketPrice() " + ex.Message + " " + ex.StackTrace);
            }
            finally
            {
                // The lock is released in every case, including after an exception, as long as the
                // tick carries an exchange. A tick with a null exchange leaves IsLocked unchanged.
                if (tick.Exchange != null)
                {
                    this.IsLocked = false;
                }
            }
        }

        #endregion
    }
}
