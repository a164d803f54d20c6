using System;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.PriceAlert
{
  
    public partial class PriceAlertPopUp : Window
    {
        /// <summary>
        /// Alert pop-up for one instrument. The exchange and scrip code given here are passed
        /// unchanged to the chart and new-alert handlers.
        /// </summary>
        public PriceAlertPopUp(string msg, string exchange, string scripCode)
        {
            InitializeComponent();
            this.lblHeader.Content = "Price Alert";
            this.txtbAlert.Text = msg;
            this.Exchange = exchange;
            this.ScripCode = scripCode;
            KeyGesture shortCutBuy = new KeyGesture(Key.B, ModifierKeys.Alt);
            // BuyCommand is static and shared by every pop-up; the window's CommandBinding routes
            // Alt+B to MyCommandExecuted.
            if (!_buyGestureAdded)
            {
                PriceAlertPopUp.BuyCommand.InputGestures.Add(shortCutBuy);
                _buyGestureAdded = true;
            }
            // Focus set before the window is shown may not take effect, so Loaded sets it again.
            Keyboard.Focus(btnChart);
         
        }
        #region Events 

        /// <summary>
        /// Raised with this pop-up's exchange and scrip code so the listener can open a new alert
        /// for the same instrument.
        /// </summary>
        public delegate void OnAddToPriceAlertFromPopUPHandler(string exchName, string scripCode);
        public event OnAddToPriceAlertFromPopUPHandler OnAddToPriceAlertFromPopUP;

        public delegate void OnChartFromPopUPHandler(string exchName, string scripCode);
        public event OnChartFromPopUPHandler OnChartAlertFromPopUP;

        #endregion
        #region Properties
        public static RoutedCommand BuyCommand = new RoutedCommand();
        private static bool _buyGestureAdded;
        public string Exchange { get { return _exchange; } set { _exchange = value; } }
        public string ScripCode { get { return _scripCode; } set { _scripCode = value; } }
        private string _exchange;
        private string _scripCode;
        
        #endregion
        #region Methods
        public void SetFocus()
        { 
            btnChart.Focus();
        }
        /// <summary>
        /// A null theme leaves the current resources unchanged. Otherwise the old dictionaries are
        /// cleared first, so only one theme is ever merged.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                if (themeData != null)
                {
                    this.Resources.MergedDictionaries.Clear();
                    this.Resources.MergedDictionaries.Add(themeData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.StackTrace);
            }
        }
        /// <summary>
        /// Asks the order window to open for this pop-up's instrument, on the buy or the sell side.
        /// </summary>
        private void Buy(BuySellType buySellType)
        {
            MarketWatchItem mktItem = new MarketWatchItem();
            mktItem.Exchange = this.Exchange;
            mktItem.ScripCode = this.ScripCode;
            GeneralEvents.Reference.RaiseOnOrder(buySellType == BuySellType.Buy ? Constants.OrderTradeType.B : Constants.OrderTradeType.S,
                Constants.NewOrderStatus.Normal, mktItem);
        }
        #endregion

        #region Events
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The title grid stands in for a title bar, since the window has no chrome.
        /// </summary>
        private void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left button is still down;
                // it is logged rather than raised.
                this.DragMove();
            }
            catch (InvalidOperationException ex_dragMove)
            {
                GeneralEvents.Reference.LogError(this, ex_dragMove.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.StackTrace);
            }
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The pop-up closes only after Buy returns; if it throws, the pop-up stays open
                // and the error is logged.
                Buy(BuySellType.Buy);
                this.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Buy trade - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Buy(BuySellType.Sell);
                this.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Sell trade - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The pop-up closes only when a listener is attached; with no subscriber, clicking
                // does nothing.
                if (OnChartAlertFromPopUP != null)
                {
                    if (OnChartAlertFromPopUP != null)
                    {
                        OnChartAlertFromPopUP(this.Exchange, this.ScripCode);
                        this.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Chart event - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void btnSetNew_Click(object sender, RoutedEventArgs e)
        {
           
                try
                {
                    // As with Chart, the pop-up stays open when no one has subscribed.
                    if (OnAddToPriceAlertFromPopUP != null)
                    {
                        if (OnAddToPriceAlertFromPopUP != null)
                        {
                            OnAddToPriceAlertFromPopUP(this.Exchange, this.ScripCode);
                        }
                        this.Close();
                    }

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(this, "Set New Alert event - " + ex.Message + " - " + ex.StackTrace);
                }
            
        }
        private void PriceAlertPopUpWnd_KeyDown(object sender, KeyEventArgs e)
        {
            // With WindowStyle None, Escape and the X button are the only ways to close.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        private void MyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Sender and args are passed as null; btnBuy_Click does not read them.
                btnBuy_Click(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Keyboard - Alt And B Pressed ", ex);
            }
           
        }
        private void PriceAlertPopUpWnd_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Keyboard.Focus(btnChart);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Price Alert IFrom Pop Up form Loaded", ex);
            }
        }
        #endregion
    }
}
