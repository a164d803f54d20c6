/*
 * Shows a market depth panel for one scrip and builds the request strings that ask a feed to start
 * or stop sending depth for it, handing them out through the OnMarketDepthReq event. SetData
 * receives each depth update and rebinds the grid to it, and SetLtpData pushes last-trade ticks
 * into whichever depth object is currently bound. SetData also re-runs SetSymbol when the exchange
 * changes, which rebuilds the text bindings with a different format. OrganizeControlByExchange
 * shows or hides the exchange-specific rows through four notifying Visibility properties that the
 * markup binds to, because the constructor makes the control its own DataContext.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Pelralix.TradeTiger.MarketDepth
{
    public partial class MarketDepthControl : UserControl, INotifyPropertyChanged
    {
        #region Private Variable
        /// <summary>
        /// Holds the Depth View Object
        /// </summary>
        private DepthVO depthViewObject;      
        /// <summary>
        /// The exchange of the last depth object passed to SetData. SetData compares it with the
        /// next update's exchange to decide whether the formats must be rebuilt.
        /// </summary>
        private string exchange = string.Empty;        
        private Visibility derivativeVisibility;
        private Visibility commodityVisibility;
        private Visibility cashVisibility;
        private Visibility commNderVisibility;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of Depth view
        /// </summary>
        public MarketDepthControl()
        {
            // InitializeComponent must run before SetSymbol, because SetSymbol sets bindings on
            // named text blocks that exist only after the markup is loaded. Any failure is logged
            // and the control is left as far as it got.
            try
            {
                InitializeComponent();

                SetSymbol(Constants.SYMBOL_CHANGE_PERCENT);

                // Setting DataContext to the control itself lets the markup bind to the Visibility
                // properties below. The depth grid gets its own DataContext in SetData.
                DataContext = this;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }
        #endregion

        #region Subscribe Method
        /// <summary>
        /// To request the feed to server
        /// </summary>
        /// <param name="exCode"></param>
        /// <param name="scripCode"></param>
        /// <param name="isSubscribe"></param>
        public void Subscribe(string exCode, string scripCode, Boolean isSubscribe)
        {
            // This initial value is always overwritten by one of the two branches below.
            string tranID = Constants.SESSION_REQUEST;
            System.Text.StringBuilder subRequest = new System.Text.StringBuilder();
            try
            {
                // The finished request reads START, session id, tran code, tran code joined
                // directly to the exchange code, request type, exchange and scrip joined by the
                // scrip separator, then END, with FIELD_SEPARATOR after every field except END.
                subRequest.Append(Constants.REQUEST_START).Append(Constants.FIELD_SEPARATOR).Append(Constants.SessionID).Append(Constants.FIELD_SEPARATOR);

                if (isSubscribe)
                {
                    tranID = Constants.RequestTranCode.OATIGetMarketDepth.ToString();
                }
                else
                {
                    tranID = Constants.RequestTranCode.OATIUnsubscribeMarketDepth.ToString();
                }

                subRequest.Append(tranID).Append(Constants.FIELD_SEPARATOR);
                // No separator is placed between the tran code and exCode here. They form a single
                // field.
                subRequest.Append(tranID + exCode).Append(Constants.FIELD_SEPARATOR);
                subRequest.Append(Constants.REQUEST_TYPE).Append(Constants.FIELD_SEPARATOR);
                subRequest.Append(exCode).Append(Constants.SCRIP_SEPARATOR).Append(scripCode).Append(Constants.FIELD_SEPARATOR);
                subRequest.Append(Constants.REQUEST_END);

                // If nothing has subscribed to OnMarketDepthReq, the request string is built and
                // then dropped without any error.
                if (OnMarketDepthReq != null)
                {
                    // Subscribe and unsubscribe requests are both raised with REQUEST_SNAPSHOT.
                    // Only the tran code inside the string tells them apart.
                    OnMarketDepthReq(Constants.FeedRequest.REQUEST_SNAPSHOT, subRequest.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// This setter and the three like it raise PropertyChanged on every assignment, even when
        /// the value is unchanged. Bindings in the markup are refreshed each time
        /// OrganizeControlByExchange runs.
        /// </summary>
        public Visibility CashVisibility
        {
            get { return cashVisibility; }
            set
            {
                cashVisibility = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CashVisibility"));
            }
        }
        public Visibility CommNderVisibility
        {
            get { return commNderVisibility; }
            set
            {
                commNderVisibility = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CommNderVisibility"));
            }
        }
        /// <summary>
        /// Handlers receive each request string built by Subscribe. This is how the control reaches
        /// the feed.
        /// </summary>
        public event OnMarketDepthReqHandler OnMarketDepthReq;
        public Visibility DerivativeVisibility
        {
            get { return derivativeVisibility; }
            set
            {
                derivativeVisibility = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DerivativeVisibility"));
            }
        }
        public Visibility CommodityVisibility
        {
            get { return commodityVisibility; }
            set
            {
                commodityVisibility = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CommodityVisibility"));
            }
        }

        #endregion

        #region PropertyChanged
        /// <summary>
        /// To implement INotifychange property
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To set the market depth in the view on updates
        /// </summary>
        /// <param name="dpvo"></param>
        public void SetData(DepthVO dpvo)
        {
            // A null dpvo throws on the Exchange comparison below. The exception is caught and
            // logged, and the grid, the formats and the stored exchange keep their old values.
            try
            {
                #region Setting Symbol
                // Formats are rebuilt only when the exchange changes. Repeated updates from the
                // same exchange keep the existing bindings.
                if (exchange != dpvo.Exchange)
                {
                    // Moving from one of the two currency exchanges to anything other than its
                    // counterpart applies the change-percent format. For example, going from
                    // NSE_CURRENCY to a non-currency exchange takes this branch.
                    if ((exchange == Constants.NSE_CURRENCY && dpvo.Exchange != Constants.BSE_CURRENCY) || (exchange == Constants.BSE_CURRENCY && dpvo.Exchange != Constants.NSE_CURRENCY))
                    {
                        SetSymbol(Constants.SYMBOL_CHANGE_PERCENT);
                    }
                    else if ((exchange == Constants.NSE_CURRENCY && dpvo.Exchange == Constants.BSE_CURRENCY) || (exchange == Constants.BSE_CURRENCY && dpvo.Exchange == Constants.NSE_CURRENCY))
                    {
                        SetSymbol(Constants.SYMBOL_AMOUNT);
                    }
                    else if (exchange != Constants.NSE_CURRENCY && exchange != Constants.BSE_CURRENCY && (dpvo.Exchange == Constants.NSE_CURRENCY || dpvo.Exchange == Constants.BSE_CURRENCY))
                    {
                        SetSymbol(Constants.SYMBOL_AMOUNT);
                    }
                    else
                    {
                        // The only case left is a change from one non-currency exchange to
                        // another.
                        SetSymbol(Constants.SYMBOL_CHANGE_PERCENT);
                    }
                }
                #endregion

                depthViewObject = dpvo;

                // Clearing DataContext first makes WPF re-evaluate every binding, even when dpvo
                // is the same instance as before. Assigning an equal value to a dependency
                // property raises no change.
                mdGrid.DataContext = null;
                mdGrid.DataContext = depthViewObject;

                // The exchange is stored only after the grid is rebound, so a failure earlier in
                // the try block leaves the old exchange in place for the next comparison.
                exchange = dpvo.Exchange;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }
        /// <summary>
        /// Replaces the bindings on fifteen text blocks: the five sell quantities, the five sell
        /// rates and the five buy quantities. Each binding gets the given StringFormat. The
        /// bindings have no Source, so they resolve against each text block's inherited DataContext
        /// and pick up whatever SetData binds. The buy rates are not rebound here.
        /// </summary>
        private void SetSymbol(string symbol)
        {
            try
            {
                Binding bindOne = new Binding("Sell1Qty");
                bindOne.StringFormat = symbol;
                this.txtOfferQtyFirst.SetBinding(TextBlock.TextProperty, bindOne);

                Binding bindTwo = new Binding("Sell2Qty");
                bindTwo.StringFormat = symbol;
                txtOfferQtySecond.SetBinding(TextBlock.TextProperty, bindTwo);

                Binding bindThree = new Binding("Sell3Qty");
                bindThree.StringFormat = symbol;
                txtOfferQtyThird.SetBinding(TextBlock.TextProperty, bindThree);

                Binding bindFour = new Binding("Sell4Qty");
                bindFour.StringFormat = symbol;
                txtOfferQtyFourth.SetBinding(TextBlock.TextProperty, bindFour);

                Binding bindFive = new Binding("Sell5Qty");
                bindFive.StringFormat = symbol;
                txtOfferQtyFifth.SetBinding(TextBlock.TextProperty, bindFive);

                Binding bindSix = new Binding("Sell1");
                bindSix.StringFormat = symbol;
                txtOfferRateFirst.SetBinding(TextBlock.TextProperty, bindSix);

                Binding bindSeven = new Binding("Sell2");
                bindSeven.StringFormat = symbol;
                txtOfferRateSecond.SetBinding(TextBlock.TextProperty, bindSeven);

                Binding bindEight = new Binding("Sell3");
                bindEight.StringFormat = symbol;
                txtOfferRateThird.SetBinding(TextBlock.TextProperty, bindEight);

                Binding bindNine = new Binding("Sell4");
                bindNine.StringFormat = symbol;
                txtOfferRateFourth.SetBinding(TextBlock.TextProperty, bindNine);

                Binding bindTen = new Binding("Sell5");
                bindTen.StringFormat = symbol;
                txtOfferRateFifth.SetBinding(TextBlock.TextProperty, bindTen);

                Binding bindEleven = new Binding("Buy1Qty");
                bindEleven.StringFormat = symbol;
                txtBidQtyFirst.SetBinding(TextBlock.TextProperty, bindEleven);

                Binding bindTwelve = new Binding("Buy2Qty");
                bindTwelve.StringFormat = symbol;
                txtBidQtySecond.SetBinding(TextBlock.TextProperty, bindTwelve);

                Binding bindThirteen = new Binding("Buy3Qty");
                bindThirteen.StringFormat = symbol;
                txtBidQtyThird.SetBinding(TextBlock.TextProperty, bindThirteen);

                Binding bindFourteen = new Binding("Buy4Qty");
                bindFourteen.StringFormat = symbol;
                txtBidQtyFourth.SetBinding(TextBlock.TextProperty, bindFourteen);

                Binding bindFifteen = new Binding("Buy5Qty");
                bindFifteen.StringFormat = symbol;
                txtBidQtyFifth.SetBinding(TextBlock.TextProperty, bindFifteen);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }
        
          
        /// <summary>
        /// sets the Ltp along with the change
        /// </summary>
        /// <param name="marketWatcVo"></param>

        public void SetLtpData(MarketWatchVO marketWatcVo)
        {
                // This reads the grid's current DataContext rather than depthViewObject. Before
                // the first SetData, or while the context is not a DepthVO, the tick is ignored.
                // SetLTPTick has no try/catch around it, so its exceptions reach the caller.
                DepthVO depth = mdGrid.DataContext as DepthVO;
                if (depth != null)
                    depth.SetLTPTick(marketWatcVo);
        }
        #endregion       
        /// <summary>
        /// Collects the youngest generation while the pointer moves over the depth panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bdrMarketDepth_MouseMove(object sender, MouseEventArgs e)
        {
            // Forces a collection of generation 0 only, and does so on every mouse-move event
            // raised over the depth border.
            GC.Collect(0);
        }
        #region Apply Theme

        /// <summary>
        /// apply theme
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first means only the given theme's resources remain merged. Resources
                // from an earlier ApplyTheme call do not linger.
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnExceptionLog(this, e.ToString());
            }
        }
        #endregion
      


        /// <summary>
        /// Organizes market depth Control according to exchange , Either derivative or Commodity or Cash excahge
        /// </summary>
        /// <param name="exchange"></param>
        public void OrganizeControlByExchange(Constants.ExCode exchange)
        {
            try
            {
                // Exchange codes outside the three groups below match no case and leave the layout
                // unchanged.
                switch (exchange)
                {
                    case Constants.ExCode.NSECommodity:
                    case Constants.ExCode.BSECommodity:
                    case Constants.ExCode.MCXSX:
                        {
                            // Commodity exchanges show the commodity and combined elements and
                            // hide the derivative and cash ones. The bottom grid's third row is
                            // collapsed to zero height.
                            DerivativeVisibility = Visibility.Collapsed;
                            CommodityVisibility = Visibility.Visible;
                            CashVisibility = Visibility.Collapsed;

                            //To unhide the Comm n Der Elements:
                            RowBottom.Height = new System.Windows.GridLength(17, GridUnitType.Star);
                            grdBottom.Visibility = Visibility.Visible;
                            CommNderVisibility = Visibility.Visible;
                            (grdBottom.RowDefinitions[2] as System.Windows.Controls.RowDefinition).Height = new GridLength(0, GridUnitType.Star);
                            break;
                        }
                    case Constants.ExCode.NSECurrency:
                    case Constants.ExCode.BSECurrency:
                    case Constants.ExCode.NSEFuture:
                    case Constants.ExCode.BSEFuture:
                        // Currency and future exchanges show every group except the commodity one.
                        // They also give the bottom area a larger 24-star row and its third row 33
                        // stars.
                        DerivativeVisibility = Visibility.Visible;
                        CommodityVisibility = Visibility.Collapsed;
                        CashVisibility = Visibility.Visible;
                        CommNderVisibility = Visibility.Visible;
                        RowBottom.Height = new System.Windows.GridLength(24, GridUnitType.Star);
                        grdBottom.Visibility = Visibility.Visible;
                        (grdBottom.RowDefinitions[2] as System.Windows.Controls.RowDefinition).Height = new GridLength(33, GridUnitType.Star);
                        break;
                    case Constants.ExCode.BSECapital:
                    case Constants.ExCode.NSECapital:
                        {
                            // Capital exchanges hide every exchange-specific element and the whole
                            // bottom grid. The bottom row shrinks to 1 star.
                            DerivativeVisibility = Visibility.Collapsed;
                            CommodityVisibility = Visibility.Collapsed;
                            CashVisibility = Visibility.Collapsed;
                            CommNderVisibility = Visibility.Collapsed;
                            RowBottom.Height = new System.Windows.GridLength(1, GridUnitType.Star);
                            grdBottom.Visibility = Visibility.Collapsed;
                            (grdBottom.RowDefinitions[2] as System.Windows.Controls.RowDefinition).Height = new GridLength(0, GridUnitType.Star);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// The signature for OnMarketDepthReq handlers. They receive the feed request kind and the
        /// complete request string built by Subscribe.
        /// </summary>
        public delegate void OnMarketDepthReqHandler(Constants.FeedRequest sender, string requestString);
    }
}
