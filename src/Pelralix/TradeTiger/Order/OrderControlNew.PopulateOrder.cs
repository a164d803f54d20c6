/*
 * Loads an order into the order-entry control and then runs the control's setup steps, choosing
 * them by order type, exchange, invocation source and current user. PopulateOrder first settles
 * the cash/margin flags and the product type, stores the order, and subscribes
 * Order_PropertyChanged to it. OrderType.BO orders, and AMO orders on the listed exchanges opened
 * from TopBar or ScripDetailWindow, take a short path: GB, then a stop unless cgx returns true,
 * then E. All other orders take a long path that fills the depth message, the tick-based prices
 * and the bracket product rules, then calls many setup steps in a fixed order. The au flag stays
 * true for the whole population and is cleared in finally; exceptions are logged and not rethrown.
 */
namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;

    public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Works out two cash/margin flags from the exchange, advanced order type and invocation
        /// source, then calls al if it is set. Example: an NSE order with AdvOrderType.Normal and
        /// OrderInvoke.None is not hidden, and it is disabled unless the current user is EQ; an MCX
        /// order is disabled but not hidden.
        /// </summary>
        private void C(Exchange e, AdvOrderType s, OrderInvoke @as = OrderInvoke.None)
        {
            // The cases that hide the option are a subset of the cases that disable it below, so
            // MCX and NCDEX stay visible but cannot be changed.
            this.IsCashMarginHidden = (@as == OrderInvoke.TopBar) || (@as == OrderInvoke.MTOrderPlacing) || (s == AdvOrderType.Ignite) || (e == Exchange.MCXCSE) || (e == Exchange.NSECurrency);
            bool disabled;
            if ((@as == OrderInvoke.TopBar) || (@as == OrderInvoke.MTOrderPlacing) || (s == AdvOrderType.Ignite) || (e == Exchange.MCXCSE) || (e == Exchange.NSECurrency) || (e == Exchange.MCX) || (e == Exchange.NCDEX))
            {
                disabled = true;
            }
            else if ((e == Exchange.NSE) || (e == Exchange.BSE))
            {
                // On NSE and BSE only an EQ user gets an enabled choice.
                disabled = Constants.CurrentUser != Constants.User.EQ;
            }
            else
            {
                disabled = false;
            }
            this.IsCashMarginDisabled = disabled;
            // al runs only after both flags are set, so a listener sees the hidden and disabled
            // values that belong together.
            if (this.al != null)
            {
                this.al();
            }
        }

        /// <summary>
        /// A rowId of zero means a new order; a nonzero rowId makes D(orderDetails) run here and
        /// again near the end of the long path. The tick is optional, and without it the tick-based
        /// prices are not copied.
        /// </summary>
        public void PopulateOrder(OrderServices.IOrder orderDetails, Tick tick = null, OrderInvoke orderInvokeInfo = OrderInvoke.None, int rowId = 0)
        {
            try
            {
                this.bq = rowId;
                // For a new order the cw button shows the place-order label at a width of 60.
                if (this.bq == 0)
                {
                    this.cw.Content = Labels.PlaceOrder;
                    this.cw.Width = 60.0;
                }
                else
                {
                    this.D(orderDetails);
                }
                // au stays true until the finally block clears it, even after an early return or
                // an exception.
                this.au = true;
                this.ao = string.Empty;
                // If IsCashMargin is null it becomes true. If it is false it becomes true for EQ
                // and Browser users unless the order came from TopBar or MTOrderPlacing. A true
                // value is left as it is.
                bool? flag = this.IsCashMargin;
                if (!flag.HasValue)
                {
                    this.IsCashMargin = true;
                }
                else
                {
                    flag = this.IsCashMargin;
                    if (!flag.GetValueOrDefault())
                    {
                        if ((Constants.CurrentUser == Constants.User.EQ) || (Constants.CurrentUser == Constants.User.Browser))
                        {
                            if ((orderInvokeInfo != OrderInvoke.TopBar) && (orderInvokeInfo != OrderInvoke.MTOrderPlacing))
                            {
                                this.IsCashMargin = true;
                            }
                        }
                    }
                }
                this.C(orderDetails.Exchange, orderDetails.AdvOrderType, orderInvokeInfo);
                // This repeats the disabled cases from C, except that NSE and BSE are forced off
                // only for Dealers. Example: an MCX order with a null IsCashMargin is set to true
                // above and then ends up false here.
                if ((orderInvokeInfo == OrderInvoke.TopBar) || (orderInvokeInfo == OrderInvoke.MTOrderPlacing) || (orderDetails.AdvOrderType == AdvOrderType.Ignite) || (orderDetails.Exchange == Exchange.MCXCSE) || (orderDetails.Exchange == Exchange.NSECurrency) || (orderDetails.Exchange == Exchange.MCX) || (orderDetails.Exchange == Exchange.NCDEX) || (((orderDetails.Exchange == Exchange.NSE) || (orderDetails.Exchange == Exchange.BSE)) && (Constants.CurrentUser == Constants.User.Dealers)))
                {
                    this.IsCashMargin = false;
                }
                // Both lookups are fetched again on every population.
                this.bj = Help.GetScripLimits();
                this.bk = Help.GetCashMarginScrips();
                // For derivatives exchanges, Bracket orders get NRML and Normal orders get CNC.
                // This writes into the caller's object, since orderDetails is the same instance
                // stored in Order below.
                if (((orderDetails.Exchange == Exchange.NSEDerivatives) || (orderDetails.Exchange == Exchange.BSEDerivatives)) && (orderDetails.AdvOrderType == AdvOrderType.Bracket))
                {
                    orderDetails.ProductType = ProductType.NRML;
                }
                else if (((orderDetails.Exchange == Exchange.NSEDerivatives) || (orderDetails.Exchange == Exchange.BSEDerivatives)) && (orderDetails.AdvOrderType == AdvOrderType.Normal))
                {
                    orderDetails.ProductType = ProductType.CNC;
                }
                // The property and the ax field get the same invocation source.
                this.OrderInvokeInfo = this.ax = orderInvokeInfo;
                this.Order = orderDetails;
                // The shared cash margin is reset only when the order's margin calculator
                // implements ICashMarginCalc.
                if ((this.Order.MarginCalc as ICashMarginCalc) != null)
                {
                    Help.ResetCashMargin();
                }
                // Removing the handler before adding it keeps one subscription when the same order
                // instance is populated again, so Order_PropertyChanged runs only once per change.
                this.Order.PropertyChanged -= new PropertyChangedEventHandler(this.Order_PropertyChanged);
                this.Order.PropertyChanged += new PropertyChangedEventHandler(this.Order_PropertyChanged);
                this.G();
                // If cgx returns false, E and the rest are skipped, but finally still clears au.
                if (this.Order.OrderType == OrderType.BO)
                {
                    this.GB();
                    if (!this.cgx())
                    {
                        return;
                    }
                    this.E();
                }
                else if (((this.Order.Exchange == Exchange.NSE) || (this.Order.Exchange == Exchange.BSE) || (this.Order.Exchange == Exchange.NSEDerivatives) || (this.Order.Exchange == Exchange.BSEDerivatives) || (this.Order.Exchange == Exchange.MCX)) && ((this.Order.OrderType == OrderType.AMO) && ((orderInvokeInfo == OrderInvoke.TopBar) || (orderInvokeInfo == OrderInvoke.ScripDetailWindow))))
                {
                    this.GB();
                    if (!this.cgx())
                    {
                        return;
                    }
                    this.E();
                }
                else
                {
                    // DB is skipped only when a Browser user opens an existing row.
                    if ((this.bq == 0) || (Constants.CurrentUser != Constants.User.Browser))
                    {
                        this.DB();
                    }
                    this.SetPriceCaption(this, Labels.GetText(Labels.LTP));
                    // MCX/NCDEX and the currency exchanges get their own messages; on other
                    // exchanges only EQ users get DepthFeedNotSupported, and everyone else gets
                    // null.
                    if ((this.Order.Exchange == Exchange.MCX) || (this.Order.Exchange == Exchange.NCDEX))
                    {
                        this.DepthMessage = Messages.MCXandNCDEXDepthFeedNotSupported;
                    }
                    else if ((this.Order.Exchange == Exchange.MCXCSE) || (this.Order.Exchange == Exchange.NSECurrency))
                    {
                        this.DepthMessage = Messages.CurrencyDepthFeedNotSupported;
                    }
                    else
                    {
                        this.DepthMessage = (Constants.CurrentUser == Constants.User.EQ) ? Messages.DepthFeedNotSupported : null;
                    }
                    this.ShowDepth = Constants.ShowDepth;
                    this.C(this.Order.Exchange);
                    this.cc.Items.Clear();
                    // The leg's side and display side are both forced to BUY.
                    if (this.Order.Leg != null)
                    {
                        this.Order.Leg.Side = Labels.BUY;
                        this.Order.Leg.DisplaySide = Labels.BUY;
                    }
                    // ba takes the stop-loss price only for TradedCancelled Bracket or CoverOrder
                    // orders that implement IBracketOrder.
                    if (this.Order.Status == OrderCurrentStatus.TradedCancelled)
                    {
                        if ((this.Order.AdvOrderType == AdvOrderType.Bracket) || (this.Order.AdvOrderType == AdvOrderType.CoverOrder))
                        {
                            IBracketOrder order = this.Order as IBracketOrder;
                            if (order != null)
                            {
                                this.ba = order.StopLossPrice;
                            }
                        }
                    }
                    // When any quantity has traded, bc holds the negated order quantity; a
                    // quantity of 50 gives -50.
                    if (this.Order.TradedQuantity > 0)
                    {
                        this.bc = decimal.Negate(this.Order.Quantity);
                    }
                    if (this.Order.OrderType != OrderType.BO)
                    {
                        // The quantity is written to the shared Constants.IgniteQty.
                        if ((this.Order.RecommendedSource == RecommendedSource.ResearchIgnite) || (this.Order.RecommendedSource == RecommendedSource.MarketToday))
                        {
                            Constants.IgniteQty = this.Order.Quantity;
                        }
                    }
                    // y runs for an exchange only while its list in Constants is still empty, so
                    // it is called at most until that list has items; exchanges not listed here
                    // skip it.
                    switch (this.Order.Exchange)
                    {
                        case Exchange.BSE:
                            if (Constants.lstBSE.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.BSEDerivatives:
                            if (Constants.lstBSEFO.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.MCX:
                            if (Constants.lstMCXFO.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.MCXCSE:
                            if (Constants.lstMCXCURR.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.NCDEX:
                            if (Constants.lstNCDEXFO.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.NSE:
                            if (Constants.lstNSE.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.NSECurrency:
                            if (Constants.lstNSECUR.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;

                        case Exchange.NSEDerivatives:
                            if (Constants.lstNSEFO.Count == 0)
                            {
                                this.y(this.Order.Exchange);
                            }
                            break;
                    }
                    // IB runs, followed by a 30 ms sleep on the calling thread, when the order
                    // price is zero or no tick was given; otherwise the tick's prices are copied
                    // into ar.
                    if ((this.Order.OrderPrice == decimal.Zero) || (tick == null))
                    {
                        this.IB();
                        Thread.Sleep(30);
                    }
                    else
                    {
                        // For NSE and BSE a text line is built and passed to ag if it is set. It
                        // holds the subscription label, session id, request code, the code joined
                        // with Constants.Response, Constants.Try01, and the exchange code joined
                        // with the scrip code, each followed by ": ".
                        if ((this.Order.Exchange == Exchange.NSE) || (this.Order.Exchange == Exchange.BSE))
                        {
                            int requestCode = 3043;
                            string a = requestCode.ToString();
                            StringBuilder builder = new StringBuilder();
                            builder.Append(Messages.Subscriptionrequest).Append(": ");
                            builder.Append(Constants.SessionID).Append(": ");
                            builder.Append(a).Append(": ");
                            builder.Append(string.Concat(a, Constants.Response)).Append(": ");
                            builder.Append(Constants.Try01).Append(": ");
                            Exchange exchange = this.Order.Exchange;
                            builder.Append(string.Concat(Utility.GetExchangeCode(exchange.ToString()), this.Order.ScripCode)).Append(": ");
                            builder.Append(Environment.NewLine);
                            if (this.ag != null)
                            {
                                this.ag(builder.ToString());
                            }
                        }
                        // Each tick value is turned into a string and then converted to decimal.
                        this.ar.Ltp = Convert.ToDecimal(tick.LTP.ToString());
                        this.ar.BuyPrice = Convert.ToDecimal(tick.BuyPrice.ToString());
                        this.ar.SellPrice = Convert.ToDecimal(tick.SellPrice.ToString());
                        this.ar.LowPriceRange = Convert.ToDecimal(tick.LowPriceRange.ToString());
                        this.ar.HighPriceRange = Convert.ToDecimal(tick.HighPriceRange.ToString());
                        // For an NFTick the two range values are read again through the
                        // NFTick-typed reference, overwriting the range values set just above.
                        NFTick tick2 = tick as NFTick;
                        if (tick2 != null)
                        {
                            this.ar.HighPriceRange = Convert.ToDecimal(tick2.HighPriceRange);
                            this.ar.LowPriceRange = Convert.ToDecimal(tick2.LowPriceRange);
                        }
                    }
                    this.JB();
                    this.FB();
                    // The margin type is taken from the exchange and the product type as they
                    // stand after the adjustments above.
                    this.Order.MarginType = Globals.GetMarginType(this.Order.Exchange, this.Order.ProductType);
                    this.GB();
                    // Existing rows run D(orderDetails) again after the setup steps above.
                    if (this.bq != 0)
                    {
                        this.D(orderDetails);
                    }
                    // For RightUser Normal bracket or cover orders, equity orders keep NRML or
                    // else become MIS, derivatives become NRML, other exchanges become MIS, and
                    // validity is set to IOC.
                    if (this.Order.AdvOrderType == AdvOrderType.Bracket || this.Order.AdvOrderType == AdvOrderType.CoverOrder)
                    {
                        if (this.Order.OrderType == OrderType.Normal)
                        {
                            if (Constants.CurrentUserType == Constants.UserType.RightUser)
                            {
                                if (Help.IsEquity(this.Order.Exchange))
                                {
                                    if (this.Order.ProductType != ProductType.NRML)
                                    {
                                        this.Order.ProductType = ProductType.MIS;
                                    }
                                }
                                else if (Help.IsDerivative(this.Order.Exchange))
                                {
                                    this.Order.ProductType = ProductType.NRML;
                                }
                                else
                                {
                                    this.Order.ProductType = ProductType.MIS;
                                }
                                this.Order.Validity = OrderValidity.IOC;
                            }
                        }
                        // Each label is paired with a message, and the pairing is swapped by the
                        // buy/sell side.
                        if (this.Order.BuySell == BuySellType.Buy)
                        {
                            this.I(Labels.EntryPrice, "Entry Price for Buy order should be lesser than Stoploss price");
                            this.I(Labels.Stoplossprice, "Stoploss price for Sell order should be lesser than Entry Price");
                        }
                        else
                        {
                            this.I(Labels.Stoplossprice, "Entry Price for Buy order should be lesser than Stoploss price");
                            this.I(Labels.EntryPrice, "Stoploss price for Sell order should be lesser than Entry Price");
                        }
                    }
                    // A null bi is passed as false.
                    this.aa(this.Order.Exchange, this.Order.AdvOrderType, this.Order.ProductType, this.Order.IsModify, this.bi.GetValueOrDefault(), this.bq);
                    this.HB();
                    this.D(this.Order.Exchange);
                    this.C(false);
                    // For an existing row and a RightUser, a collapsed cr is made visible and cm
                    // shows the Issue label.
                    if (this.bq != 0)
                    {
                        if (Constants.CurrentUserType == Constants.UserType.RightUser)
                        {
                            if (this.cr.Visibility == Visibility.Collapsed)
                            {
                                this.cm.Text = Labels.Issue;
                                this.cr.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    this.Z();
                    // The handler is called directly with a null sender and null arguments.
                    this.OnOrderDetailsChanged(null, null);
                    // O and P run only when the order is a modification.
                    if (this.Order.IsModify)
                    {
                        this.O();
                        this.P();
                    }
                    this.PB();
                    this.H();
                    // ao holds the order key only after the long path; the short path leaves it as
                    // the empty string set earlier.
                    this.ao = this.Order.OrderKey;
                    // AMO orders on the currency exchanges pass the trade-target-price label, and
                    // other AMO orders pass LTP.
                    if (this.Order.OrderType == OrderType.AMO)
                    {
                        if ((this.Order.Exchange == Exchange.NSECurrency) || (this.Order.Exchange == Exchange.MCXCSE))
                        {
                            this.C(Pelralix.TradeTiger.Order.Labels.TradeTargetPrice);
                        }
                        else
                        {
                            this.C(Labels.LTP);
                        }
                    }
                    this.EB();
                    // R runs for Normal orders with DAY or GTD validity, and for equity AMO DAY
                    // orders that already have an exchange order number.
                    if ((this.Order.OrderType == OrderType.Normal) && ((this.Order.Validity == OrderValidity.DAY) || (this.Order.Validity == OrderValidity.GTD)))
                    {
                        this.R();
                    }
                    else if ((((this.Order.OrderType == OrderType.AMO) && Help.IsEquity(this.Order.Exchange)) && (this.Order.Validity == OrderValidity.DAY)) && !string.IsNullOrEmpty(this.Order.ExchangeOrderNo))
                    {
                        this.R();
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is logged and swallowed, so the caller gets no sign that population
                // stopped partway.
                Logger.Logger.LogError(GeneralEvents.Reference, "PopulateOrder", string.Concat(exception.Message, Environment.NewLine, exception.StackTrace));
            }
            finally
            {
                this.au = false;
            }
        }

        /// <summary>
        /// A change to Validity is sent to C(false); any other property name is passed to C as a
        /// string.
        /// </summary>
        private void Order_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Validity")
                {
                    this.C(false);
                }
                else
                {
                    this.C(e.PropertyName);
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Order_PropertyChanged", string.Concat(exception.Message, Environment.NewLine, exception.StackTrace));
            }
        }
    }
}
