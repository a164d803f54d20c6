/*
 * The partial class drives an order-entry WPF control, where CurrentOrder holds the order being
 * edited. CreateOrder builds a replacement order from OrderManager. GetProductType picks its
 * product type and SetOrderProperty copies fields across from the previous CurrentOrder.
 * CreateOrder then swaps the new order in and reruns the refresh helpers. RefreshOrderControls
 * enables, disables, shows or hides the named controls from the order's exchange, order type,
 * status and product type. Every method catches its own exceptions and logs the message and stack
 * trace through Logger, so a failure leaves the controls or order partly updated rather than
 * propagating.
 */
using DevExpress.XtraEditors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// With reapplyStyle false, the control states depend on this.ax and on the order type.
        /// With reapplyStyle true, cq and cr are always enabled and ci is left as it is. Both paths
        /// then run the same spinner, disclosed-quantity and visibility logic.
        /// </summary>
        internal void RefreshOrderControls(bool reapplyStyle = false)
        {
            try
            {
                // With no current order nothing is touched, so every later step may read
                // CurrentOrder without a null check.
                if (CurrentOrder == null)
                {
                    return;
                }
                if (!reapplyStyle)
                {
                    // This takes the locked path when ax is neither ActualInvoke nor PrintForm, or
                    // when the order is an Advance order, or when its advanced type is Market. For
                    // example, ax equal to PrintForm with OrderType Advance still locks cq and cr.
                    if ((this.ax != OrderInvoke.ActualInvoke && this.ax != OrderInvoke.PrintForm) || (CurrentOrder.OrderType == OrderType.Advance || CurrentOrder.AdvOrderType == AdvOrderType.Market))
                    {
                        cq.IsEnabled = false;
                        cr.IsEnabled = false;
                        Exchange exch = CurrentOrder.Exchange;
                        // On the locked path NCDEX, CDS and BCD collapse cn and cs. NSE, BSE, NFO,
                        // BFO and MCX show both but keep cs disabled. Any other exchange leaves cn
                        // and cs as they were, yet D is still called for every exchange.
                        if (exch == Exchange.NCDEX || exch == Exchange.CDS || exch == Exchange.BCD)
                        {
                            cn.Visibility = Visibility.Collapsed;
                            cs.Visibility = Visibility.Collapsed;
                        }
                        else if (exch == Exchange.NSE || exch == Exchange.BSE || exch == Exchange.NFO || exch == Exchange.BFO || exch == Exchange.MCX)
                        {
                            cn.Visibility = Visibility.Visible;
                            cs.Visibility = Visibility.Visible;
                            cs.IsEnabled = false;
                        }
                        D(CurrentOrder.Exchange);
                    }
                    else
                    {
                        cq.IsEnabled = true;
                        cr.IsEnabled = true;
                        Exchange exch = CurrentOrder.Exchange;
                        // On the unlocked path NCDEX, CDS and BCD also force the product type to
                        // MIS. Here D runs only for the listed exchanges.
                        if (exch == Exchange.NCDEX || exch == Exchange.CDS || exch == Exchange.BCD)
                        {
                            cn.Visibility = Visibility.Collapsed;
                            cs.Visibility = Visibility.Collapsed;
                            CurrentOrder.ProductType = ProductType.MIS;
                            D(CurrentOrder.Exchange);
                        }
                        else if (exch == Exchange.NSE || exch == Exchange.BSE || exch == Exchange.NFO || exch == Exchange.BFO || exch == Exchange.MCX)
                        {
                            cn.Visibility = Visibility.Visible;
                            cs.Visibility = Visibility.Visible;
                            cs.IsEnabled = true;
                            D(CurrentOrder.Exchange);
                        }
                    }

                    // Hidden keeps ci's layout space, unlike Collapsed. Only MCX orders make ci
                    // visible.
                    ci.Visibility = Visibility.Hidden;
                    if (CurrentOrder.Exchange == Exchange.MCX)
                    {
                        ci.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // The restyle path matches the unlocked branch above: cq and cr are enabled
                    // and the product type is forced to MIS for NCDEX, CDS and BCD.
                    cq.IsEnabled = true;
                    cr.IsEnabled = true;
                    Exchange e2 = CurrentOrder.Exchange;
                    if (e2 == Exchange.NCDEX || e2 == Exchange.CDS || e2 == Exchange.BCD)
                    {
                        cs.Visibility = Visibility.Collapsed;
                        D(CurrentOrder.Exchange);
                        cn.Visibility = Visibility.Collapsed;
                        CurrentOrder.ProductType = ProductType.MIS;
                    }
                    else if (e2 == Exchange.NSE || e2 == Exchange.BSE || e2 == Exchange.NFO || e2 == Exchange.BFO || e2 == Exchange.MCX)
                    {
                        cn.Visibility = Visibility.Visible;
                        cs.Visibility = Visibility.Visible;
                        D(CurrentOrder.Exchange);
                        cs.IsEnabled = true;
                    }
                }

                // cf starts enabled, and the branches below may turn it off again, so the last
                // assignment to cf is the one that sticks.
                cf.IsEnabled = true;
                // PendingQuantity is a string. Null or empty counts as 0, while non-numeric text
                // makes Convert.ToInt32 throw, which skips the rest of the refresh and goes to the
                // catch.
                int quantity = string.IsNullOrEmpty(CurrentOrder.PendingQuantity) ? 0 : Convert.ToInt32(CurrentOrder.PendingQuantity);
                // An Advance order listed under AllOrders, or a triggered Advance bracket order,
                // freezes ce and disables cf, cg and ch.
                if ((CurrentOrder.OrderType == OrderType.Advance && CurrentOrder.CurrentStatus == OrderCurrentStatus.AllOrders) || (CurrentOrder.OrderType == OrderType.Advance && CurrentOrder.CurrentStatus == OrderCurrentStatus.Triggered && CurrentOrder.ProductType == ProductType.BO))
                {
                    RefreshFrozenSpinner(false, true);
                    cf.IsEnabled = false;
                }
                else
                {
                    // An Advance BO order that is executed, or pending with quantity above zero,
                    // unfreezes ce and leaves only cf enabled. For example, Pending with
                    // PendingQuantity "0" gives quantity 0, so such an order falls through to the
                    // exchange checks instead.
                    if (CurrentOrder.OrderType == OrderType.Advance && (CurrentOrder.CurrentStatus == OrderCurrentStatus.Executed || (CurrentOrder.CurrentStatus == OrderCurrentStatus.Pending && quantity > 0)) && CurrentOrder.ProductType == ProductType.BO)
                    {
                        RefreshFrozenSpinner(false, false);
                        cf.IsEnabled = true;
                    }
                    else if (CurrentOrder.Exchange == Exchange.NFO || CurrentOrder.Exchange == Exchange.BFO)
                    {
                        // For NFO and BFO, LTP and StopLoss orders first get cf, cg and ch
                        // disabled, and then cg and ch are turned back on, so only cf stays off.
                        // Other advanced types enable all three.
                        if (CurrentOrder.AdvOrderType == AdvOrderType.LTP || CurrentOrder.AdvOrderType == AdvOrderType.StopLoss)
                        {
                            RefreshFrozenSpinner(false, false);
                            cg.IsEnabled = true;
                            ch.IsEnabled = true;
                        }
                        else
                        {
                            RefreshFrozenSpinner(true, false);
                        }
                    }
                    else
                    {
                        RefreshFrozenSpinner(true, false);
                    }
                }

                // This runs after the spinner branches, so for NFO and BFO it overrides any
                // earlier enabling of cf and always zeroes the disclosed quantity.
                if (CurrentOrder.Exchange == Exchange.BFO || CurrentOrder.Exchange == Exchange.NFO)
                {
                    CurrentOrder.DisclosedQty = 0;
                    cf.IsEnabled = false;
                }
                QB();
                // cy is shown only when the current user is Retail.
                cy.Visibility = Constants.CurrentUser == Constants.User.Retail ? Visibility.Visible : Visibility.Collapsed;
                RB();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so controls changed before the failure
                // keep their new state.
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":CreateOrder(bool reapplyStyle)", ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// cm is always made visible with the "Advance Order" text. cr is shown and cq collapsed
        /// only for a non-Client user whose settings are loaded and have IsAdvanceOrderEnabled set.
        /// Every other combination shows cq and collapses cr. The visibility parameter is not read.
        /// </summary>
        private void SetAdvanceOrderHeader(Visibility visibility)
        {
            cm.Visibility = Visibility.Visible;
            if (Constants.CurrentUserType != Constants.UserType.Client)
            {
                if (Constants.IsUserSettingsLoaded)
                {
                    if (Constants.UserSettings.IsAdvanceOrderEnabled)
                    {
                        cm.Text = "Advance Order";
                        cq.Visibility = Visibility.Collapsed;
                        cr.Visibility = Visibility.Visible;
                        // Returning here is what keeps cr visible, because the lines after it
                        // would switch back to cq.
                        return;
                    }
                }
                cm.Text = "Advance Order";
                cq.Visibility = Visibility.Visible;
                cr.Visibility = Visibility.Collapsed;
            }
            else
            {
                cm.Text = "Advance Order";
                cq.Visibility = Visibility.Visible;
                cr.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// freeze controls only ce, while enable sets cf, cg and ch together. Callers that want one
        /// of those three in another state must change it after this call, as RefreshOrderControls
        /// does.
        /// </summary>
        private void RefreshFrozenSpinner(bool enable, bool freeze)
        {
            try
            {
                if (freeze)
                {
                    ce.IsEnabled = false;
                }
                else
                {
                    ce.IsEnabled = true;
                }

                cf.IsEnabled = enable;
                cg.IsEnabled = enable;
                ch.IsEnabled = enable;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":RefreshFrozenSpinner(bool e, bool s)", ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// The result is a decision table. Market is always true. StopLoss is true on every
        /// exchange but NFO, and Trailing is true only on NFO. Normal is true only when
        /// isModifyOrderWindow is set. Any other type, such as LTP, is false. For example, Trailing
        /// on BFO gives false. orderData does not affect the result.
        /// </summary>
        private bool CheckAdvTypeVisibility(BindAdvOrderType orderData, AdvOrderType advOrderType, bool isModifyOrderWindow, Exchange exch)
        {
            try
            {
                if (advOrderType == AdvOrderType.Market)
                {
                    return true;
                }
                if (advOrderType == AdvOrderType.StopLoss)
                {
                    if (exch == Exchange.NFO)
                    {
                        return false;
                    }
                    return true;
                }
                if (advOrderType == AdvOrderType.Trailing)
                {
                    if (exch == Exchange.NFO)
                    {
                        return true;
                    }
                    return false;
                }
                if (advOrderType == AdvOrderType.Normal)
                {
                    if (isModifyOrderWindow)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":CheckAdvTypeVisibility(BindAdvOrderType OrderData, AdvOrderType OrderType, bool Price, Exchange exch)", ex.Message + ex.StackTrace);
                // On an exception the method answers true, so the option is treated as visible.
                return true;
            }
        }
        /// <summary>
        /// The new order replaces CurrentOrder only after its fields are copied from the old one.
        /// Admin overrides follow the copy, then the listener is re-attached and the scrip source
        /// and dependent lists are rebuilt. The exchange, advanced type and product type seen by
        /// the refresh helpers are the final ones.
        /// </summary>
        private void CreateOrder(Exchange exch, AdvOrderType OrderType, TimeStampMode timeStampMode, IPlan plan = null, bool ismodify = false, bool OnCreateOrder = false, string Scrip = null)
        {
            try
            {
                // Clearing ao here means that in Reset or None mode ClearScrip returns at once, so
                // the symbol and lookup editors keep their values during the copy below.
                if (timeStampMode == TimeStampMode.Reset || timeStampMode == TimeStampMode.None)
                {
                    this.ao = string.Empty;
                }

                OrderServices.IOrder order = null;
                // The OnCreateOrder path always builds a BO order with DAY validity and skips both
                // GetProductType and the plan check.
                if (OnCreateOrder)
                {
                    order = OrderManager.CreateOrder(exch, OrderType, plan, ProductType.BO);
                    order.Validity = OrderValidity.DAY;
                }
                else
                {
                    var productType = GetProductType(CurrentOrder, exch, OrderType);
                    // For an equity exchange with MIS or CO product, a plan whose code equals
                    // DefaultPlanCode is dropped. For example, plan code equal to the default with
                    // product MIS on an equity exchange creates the order with a null plan.
                    if (plan != null)
                    {
                        if (ExchangeHelper.IsEquityExchange(exch))
                        {
                            if (productType == ProductType.MIS || productType == ProductType.CO)
                            {
                                if (string.Equals(Constants.DefaultPlanCode, plan.PlanCode))
                                {
                                    plan = null;
                                }
                            }
                        }
                    }

                    order = OrderManager.CreateOrder(exch, OrderType, plan, productType);
                }

                // At this point CurrentOrder is still the previous order, which is why the copy
                // has to run before the assignment below.
                SetOrderProperty(CurrentOrder, order, ismodify);
                // The explicit scrip is applied after the copy, so blanking ScripCode in modify
                // mode cannot wipe it.
                if (Scrip != null)
                {
                    order.ScripCode = Scrip;
                }

                // For Admin users with LTP or Trailing orders, NFO, BFO, MCX and NCDEX become BO.
                // Other exchanges turn MIS into NRML. Validity is forced to DAY, overriding what
                // GetProductType and SetOrderProperty chose.
                if (OrderType == AdvOrderType.LTP || OrderType == AdvOrderType.Trailing)
                {
                    if (Constants.CurrentUserType == Constants.UserType.Admin)
                    {
                        if (exch == Exchange.NFO || exch == Exchange.BFO || exch == Exchange.MCX || exch == Exchange.NCDEX)
                        {
                            order.ProductType = ProductType.BO;
                        }
                        else if (order.ProductType == ProductType.MIS)
                        {
                            order.ProductType = ProductType.NRML;
                        }

                        order.Validity = OrderValidity.DAY;
                    }
                }

                this.CurrentOrder = order;
                C(CurrentOrder.Exchange, CurrentOrder.AdvOrderType, this.IsModifyWindow);
                PropertyChangedHelper.Raise(this, this, new PropertyChangedEventArgs("Clear"));
                // Removing the handler before adding it keeps a single subscription if this
                // instance was already subscribed. Removing a handler that was never added does
                // nothing.
                CurrentOrder.PropertyChanged -= new PropertyChangedEventHandler(Order_PropertyChanged);
                CurrentOrder.PropertyChanged += new PropertyChangedEventHandler(Order_PropertyChanged);
                // This runs after the copy, so a Normal order never keeps a trigger condition
                // carried over from the previous order.
                if (CurrentOrder.AdvOrderType == AdvOrderType.Normal)
                {
                    CurrentOrder.TriggerCondition = null;
                }
                C(CurrentOrder.Exchange);
                GB();
                // MCX and NCDEX use commodity scrips, and BCD and CDS use currency scrips. Every
                // other exchange uses equity scrips for Retail users and a null source for anyone
                // else.
                if (CurrentOrder.Exchange == Exchange.MCX || CurrentOrder.Exchange == Exchange.NCDEX)
                {
                    this.ScripListSource = ScripRepository.Instance.CommodityScrips;
                }
                else if (CurrentOrder.Exchange == Exchange.BCD || CurrentOrder.Exchange == Exchange.CDS)
                {
                    this.ScripListSource = ScripRepository.Instance.CurrencyScrips;
                }
                else
                {
                    this.ScripListSource = Constants.CurrentUser == Constants.User.Retail ? ScripRepository.Instance.EquityScrips : null;
                }
                // For a buy, "LTPOverBuy" is paired with "BOV" and "LTPUnderBuy" with "BUV". A
                // sell swaps the two pairs. On NFO only the "BOV" pairing is made.
                if (CurrentOrder.AdvOrderType == AdvOrderType.LTP || CurrentOrder.AdvOrderType == AdvOrderType.Trailing)
                {
                    if (CurrentOrder.BuySell == BuySellType.Buy)
                    {
                        I("LTPOverBuy", "BOV");
                        if (CurrentOrder.Exchange != Exchange.NFO)
                        {
                            I("LTPUnderBuy", "BUV");
                        }
                    }
                    else
                    {
                        I("LTPUnderBuy", "BOV");
                        if (CurrentOrder.Exchange != Exchange.NFO)
                        {
                            I("LTPOverBuy", "BUV");
                        }
                    }
                }

                JB();
                FB();
                // The validity list is rebuilt from the final exchange and product type, after the
                // Admin overrides above.
                CurrentOrder.ValidityList = OrderHelper.GetValidityList(CurrentOrder.Exchange, CurrentOrder.ProductType);
                Z();
                aa(CurrentOrder.Exchange, CurrentOrder.AdvOrderType, CurrentOrder.ProductType, CurrentOrder.OrderMode, cgp(), bq);
                J();
                PB();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":CreateOrder(Exchange exch, AdvOrderType OrderType, TMDB DateTimeUsage, IPlan plan = null,bool ismodify=false)", ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// In modify mode the scrip fields are blanked and only client, account and routing fields
        /// are carried over. Otherwise symbol, quantities, prices, validity and bracket prices are
        /// copied as well. Both modes copy only when the two orders share an exchange; a null or
        /// different-exchange original leaves the new order as OrderManager built it.
        /// </summary>
        private void SetOrderProperty(OrderServices.IOrder orgOrder, OrderServices.IOrder order, bool ismodify)
        {
            try
            {
                if (ismodify)
                {
                    order.ScripCode = string.Empty;
                    order.ScripDescription = string.Empty;
                    order.InstrumentName = string.Empty;
                    // ClearScrip runs only when ao is non-empty, so in Reset or None mode
                    // order.Symbol is not cleared here.
                    ClearScrip(order);

                    if (orgOrder != null)
                    {
                        if (order.Exchange == orgOrder.Exchange)
                        {
                            order.BuySell = orgOrder.BuySell;
                            order.ClientCode = orgOrder.ClientCode;
                            order.ClientName = orgOrder.ClientName;
                            order.TradingAccount = orgOrder.TradingAccount;
                            order.DematAccount = orgOrder.DematAccount;
                            order.BranchCode = orgOrder.BranchCode;
                            order.DealerCode = orgOrder.DealerCode;
                            order.ParticipantCode = orgOrder.ParticipantCode;
                            order.Remarks = orgOrder.Remarks;
                            order.MarketProtection = orgOrder.MarketProtection;
                            order.SettlementType = orgOrder.SettlementType;
                            order.OrderSource = orgOrder.OrderSource;
                            order.Terminal = orgOrder.Terminal;
                            // In modify mode only NSE and BSE keep the previous trigger condition.
                            if (order.Exchange == Exchange.NSE || order.Exchange == Exchange.BSE)
                            {
                                order.TriggerCondition = orgOrder.TriggerCondition;
                            }
                        }
                    }
                }
                else
                {
                    if (orgOrder != null)
                    {
                        if (order.Exchange == orgOrder.Exchange)
                        {
                            order.BuySell = orgOrder.BuySell;
                            order.Exchange = orgOrder.Exchange;
                            order.Symbol = orgOrder.Symbol;
                            order.Quantity = orgOrder.Quantity;
                            order.DisclosedQty = orgOrder.DisclosedQty;
                            order.OrderPrice = orgOrder.OrderPrice;
                            order.TriggerPrice = orgOrder.TriggerPrice;
                            order.ClientCode = orgOrder.ClientCode;
                            order.ClientName = orgOrder.ClientName;
                            order.TradingAccount = orgOrder.TradingAccount;
                            order.DematAccount = orgOrder.DematAccount;
                            order.BranchCode = orgOrder.BranchCode;
                            order.DealerCode = orgOrder.DealerCode;
                            order.ParticipantCode = orgOrder.ParticipantCode;
                            order.Remarks = orgOrder.Remarks;
                            order.MarketProtection = orgOrder.MarketProtection;
                            order.SettlementType = orgOrder.SettlementType;
                            order.OrderSource = orgOrder.OrderSource;
                            order.Terminal = orgOrder.Terminal;
                            // Validity is chosen per exchange. NFO and BFO use DAY for LTP and
                            // otherwise copy. MCX uses DAY for LTP, copies the old validity if
                            // OrderHelper allows it, and falls back to DAY otherwise. NSE and BSE
                            // force DAY for CO and BO and otherwise use the same allowed-or-DAY
                            // check. Any other exchange copies unconditionally. For example, an
                            // MCX Normal order whose old validity is not allowed ends up with DAY.
                            if (order.Exchange == Exchange.NFO || order.Exchange == Exchange.BFO)
                            {
                                // The lot size is carried over only when the symbols match.
                                if (order.Symbol == orgOrder.Symbol)
                                {
                                    order.LotSize = orgOrder.LotSize;
                                }

                                if (order.AdvOrderType == AdvOrderType.LTP)
                                {
                                    order.Validity = OrderValidity.DAY;
                                }
                                else
                                {
                                    order.Validity = orgOrder.Validity;
                                }
                            }
                            else if (order.Exchange == Exchange.MCX)
                            {
                                if (order.Symbol == orgOrder.Symbol)
                                {
                                    order.LotSize = orgOrder.LotSize;
                                }

                                if (order.AdvOrderType == AdvOrderType.LTP)
                                {
                                    order.Validity = OrderValidity.DAY;
                                }
                                else if (OrderHelper.IsValidityAllowed(order.Exchange, order.AdvOrderType, orgOrder.Validity))
                                {
                                    order.Validity = orgOrder.Validity;
                                }
                                else
                                {
                                    order.Validity = OrderValidity.DAY;
                                }
                            }
                            else if (order.Exchange == Exchange.NSE || order.Exchange == Exchange.BSE)
                            {
                                if (order.ProductType == ProductType.CO || order.ProductType == ProductType.BO)
                                {
                                    order.Validity = OrderValidity.DAY;
                                }
                                else if (OrderHelper.IsValidityAllowed(order.Exchange, order.AdvOrderType, orgOrder.Validity))
                                {
                                    order.Validity = orgOrder.Validity;
                                }
                                else
                                {
                                    order.Validity = OrderValidity.DAY;
                                }
                            }
                            else
                            {
                                order.Validity = orgOrder.Validity;
                            }

                            order.GoodTillDate = orgOrder.GoodTillDate;
                            // The trigger condition survives only on equity exchanges and only for
                            // BO or NRML products.
                            if (ExchangeHelper.IsEquityExchange(order.Exchange))
                            {
                                if (order.ProductType == ProductType.BO || order.ProductType == ProductType.NRML)
                                {
                                    order.TriggerCondition = orgOrder.TriggerCondition;
                                }
                            }

                            // Each of the two casts is null when that order is not an
                            // IBracketOrder, which selects one of the three cases below. If only
                            // the original is a bracket order, no bracket prices are copied.
                            var orgBracketOrder = orgOrder as IBracketOrder;
                            var bracketOrder = order as IBracketOrder;
                            if (orgBracketOrder != null && bracketOrder != null)
                            {
                                bracketOrder.TargetPrice = orgBracketOrder.TargetPrice;
                                bracketOrder.StopLossPrice = orgBracketOrder.StopLossPrice;
                                bracketOrder.TrailingPrice = orgBracketOrder.TrailingPrice;

                                // A BO order keeps only the leg on its own side. For example, a
                                // Buy keeps BuyLegPrice and gets a null SellLegPrice. Because the
                                // tests use != Sell and != Buy, a side that is neither keeps both
                                // legs.
                                if (order.ProductType == ProductType.BO)
                                {
                                    bracketOrder.BuyLegPrice = order.BuySell != BuySellType.Sell ? orgBracketOrder.BuyLegPrice : null;
                                    bracketOrder.SellLegPrice = order.BuySell != BuySellType.Buy ? orgBracketOrder.SellLegPrice : null;
                                }
                                else
                                {
                                    bracketOrder.BuyLegPrice = orgBracketOrder.BuyLegPrice;
                                    bracketOrder.SellLegPrice = orgBracketOrder.SellLegPrice;
                                }
                            }
                            else if (orgBracketOrder == null && bracketOrder != null)
                            {
                                // A new bracket order without a bracket original starts its own
                                // side's leg at 0 and nulls the other leg.
                                if (order.BuySell != BuySellType.Sell)
                                {
                                    bracketOrder.SellLegPrice = null;
                                    bracketOrder.BuyLegPrice = new decimal?(0);
                                }
                                else
                                {
                                    bracketOrder.BuyLegPrice = null;
                                    bracketOrder.SellLegPrice = new decimal?(0);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":SetOrderProperty(OrderServices.IOrder orginalorder, OrderServices.IOrder order, bool ismodify)", ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// The default is MIS with no order and otherwise the order's own product type. This
        /// default is returned unchanged when the exchanges differ, when the exchange is of no kind
        /// tested below, or when an exception is caught.
        /// </summary>
        private ProductType GetProductType(OrderServices.IOrder theOrder, Exchange exch, AdvOrderType OrderType)
        {
            ProductType productype = (theOrder == null) ? ProductType.MIS : theOrder.ProductType;
            try
            {
                if (theOrder != null)
                {
                    if (exch == theOrder.Exchange)
                    {
                        if (ExchangeHelper.IsEquityExchange(exch))
                        {
                            // On equity exchanges, LTP or Trailing drops CO to MIS and Normal
                            // drops BO to MIS. For example, a Normal order switched from a BO
                            // order becomes MIS.
                            if (((OrderType == AdvOrderType.LTP || OrderType == AdvOrderType.Trailing) && theOrder.ProductType == ProductType.CO) || (OrderType == AdvOrderType.Normal && theOrder.ProductType == ProductType.BO))
                            {
                                productype = ProductType.MIS;
                            }
                            else
                            {
                                productype = theOrder.ProductType;
                            }
                        }
                        else if (ExchangeHelper.IsDerivativeExchange(exch))
                        {
                            // Both derivative branches return the order's own product type, so
                            // derivatives always keep it.
                            if (OrderType == AdvOrderType.LTP && theOrder.ProductType == ProductType.MIS)
                            {
                                productype = ProductType.MIS;
                            }
                            else
                            {
                                productype = theOrder.ProductType;
                            }
                        }
                        else if (ExchangeHelper.IsCommodityExchange(exch))
                        {
                            // On commodity exchanges LTP always becomes BO, while any other type
                            // turns BO into MIS and keeps everything else.
                            if (OrderType == AdvOrderType.LTP)
                            {
                                productype = ProductType.BO;
                            }
                            else if (theOrder.ProductType == ProductType.BO)
                            {
                                productype = ProductType.MIS;
                            }
                            else
                            {
                                productype = theOrder.ProductType;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, ":Product_Type(OrderServices.IOrder theOrder, Exchange exch, AdvOrderType OrderType)", ex.Message + ex.StackTrace);
            }
            return productype;
        }
        /// <summary>
        /// Whether anything is cleared depends on ao being non-empty. Every exchange clears
        /// order.Symbol. The editor that is reset depends on the exchange: NFO and BFO each have
        /// their own lookup, and every other exchange resets cd.
        /// </summary>
        private void ClearScrip(OrderServices.IOrder order)
        {
            try
            {
                if (string.IsNullOrEmpty(this.ao))
                {
                    return;
                }
                switch (order.Exchange)
                {
                    case Exchange.NFO:
                        order.Symbol = "";
                        this.cmbLookUpEditScripNF.EditValue = "";
                        break;
                    case Exchange.BFO:
                        order.Symbol = "";
                        this.cmbLookUpEditScripBF.EditValue = "";
                        break;
                    default:
                        order.Symbol = "";
                        this.cd.EditValue = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "Clear_CMB():", ex.Message + ex.StackTrace);
            }
        }
    }
}
