/*
 * Puts the order entry form into the right state for the order type and loads the current order's
 * saved values into it. Both tracking methods read the order's state, trade type, prices and
 * validity from Global.OrderAccessProvider.Instance, using gw as the key. They then set enabled
 * flags, selected indexes, backgrounds and text on the form's controls. track_OrderActionType
 * locks or unlocks the instrument and exchange controls for each order type and then runs
 * SetOrderDefaults and SetOrderControlsState. track_OrderInfoDisplay fills validity, price,
 * remarks and quantity, and calls SetDayValidityItemState for normal orders.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DataM = Pelralix.TradeTiger.DataModel;
using OrderServices = Pelralix.TradeTiger.OrderServices;
using Service = Pelralix.TradeTiger.OrderServices;
using Global = Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using DevExpress.Xpf.Core;



namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Sets the state of the order controls when the order type is changed
        /// </summary>
        /// <param name="orderType">enum OrderType</param>
        void track_OrderActionType(Constants.OrderType orderType)
        {
            try
            {
                // The order type's enum name is kept in im, so the last tracked type stays
                // available as text.
                im = orderType.ToString();

                // ir is collapsed for every order state except GTTNew; in that state its
                // visibility is left as it was.
                if (Global.OrderAccessProvider.Instance.GetOrderState(gw) != Constants.NewOrderStatus.GTTNew)
                {
                    ir.Visibility = Visibility.Collapsed;
                }

                // Each case either breaks, so the shared defaults, control-state refresh and NSEFO
                // price handling at the end run, or returns and skips all of them.
                switch (orderType)
                {
                    #region Modify / Buy / Sell

                    case Constants.OrderType.ModifyOrder:
                    case Constants.OrderType.BuyOrder:
                    case Constants.OrderType.SellOrder:

                        // Modify, buy and sell work on an instrument that is already chosen, so
                        // the instrument and exchange controls are locked before anything else.
                        iz.IsEnabled = false;
                        cmbExchange.IsEnabled = false;

                        // Only one exchange-specific control is locked, chosen by the selected
                        // exchange: jb for NSEFO, jc for BSEFO, ja for the rest. The guarded cases
                        // match by string equality, just like the constant cases.
                        switch (Convert.ToString(cmbExchange.SelectedItem))
                        {
                            case Constants.NSEFO:
                                jb.IsEnabled = false;
                                break;

                            case Constants.BSEFO:
                                jc.IsEnabled = false;
                                break;

                            case string mcx when mcx == Constants.MCX:
                            case string com when com == Constants.COM:
                            case Constants.OCD:
                            case Constants.NCDEX:
                            case Constants.BCD:
                            case string nse when nse == Constants.NSE:
                            case string bse when bse == Constants.BSE:
                            case Constants.NSECCA:
                                ja.IsEnabled = false;
                                break;

                            default:
                                // An exchange outside the list returns from the whole method. The
                                // customer, background and enable steps below are skipped, and so
                                // are SetOrderDefaults and SetOrderControlsState.
                                return;
                        }

                        cmbPBCustID.IsEnabled = false;
                        jo.IsEnabled = false;
                        cmbPBCustID.Background = Brushes.White;
                        jn.Background = Brushes.White;
                        iz.Background = Brushes.White;
                        cmbExchange.Background = Brushes.White;
                        je.IsEnabled = true;
                        jg.IsEnabled = true;
                        jj.IsEnabled = true;
                        jf.IsEnabled = true;

                        // Only a modify order loads the existing order. An intraday buy runs the
                        // rest-of-day validity setup. Every other case gets validity index 0.
                        if (orderType == Constants.OrderType.ModifyOrder)
                        {
                            LoadModifyOrder();
                        }
                        else if (orderType == Constants.OrderType.BuyOrder
                            && Global.OrderAccessProvider.Instance.GetTradeType(gw) == Constants.OrderTradeType.Intraday)
                        {
                            // If jk is not yet checked, this call only checks it and skips the
                            // validity setup. The setup runs only once jk is already checked.
                            if (this.jk.IsChecked != true)
                            {
                                this.jk.IsChecked = true;
                            }
                            else
                            {
                                // Index 2 together with the (3, 180) height call, the rest-of-day
                                // input, the rebound validity types and kc index 1 makes up the
                                // rest-of-day validity setup. The cover order case repeats the
                                // same steps.
                                this.jl.SelectedIndex = 2;

                                if (this.ih != null)
                                {
                                    this.ih(this, this.ka.Text, 3, 180); // 180 height when validaity is for rest of day
                                }

                                AddValidityInputForRestOfDay();
                                BindValidityTypes();
                                this.jl.IsEnabled = false;
                                this.kc.SelectedIndex = 1;
                            }
                        }
                        else
                        {
                            je.IsEnabled = true;
                            jg.IsEnabled = true;
                            jj.IsEnabled = true;
                            jf.IsEnabled = true;
                            this.jl.SelectedIndex = 0;
                        }

                        // jl and jn end up disabled on every path through this case, so any
                        // enabling done above is undone here.
                        jl.IsEnabled = false;
                        jn.IsEnabled = false;
                        break;

                    #endregion

                    #region CoverOrder

                    // A cover order is always intraday. The trade type is written to the provider
                    // before the exchange check, so it stays changed even if the unknown-exchange
                    // branch returns.
                    case Constants.OrderType.CoverOrder:

                        iz.IsEnabled = false;
                        cmbExchange.IsEnabled = false;
                        this.jl.SelectedIndex = 2;
                        Global.OrderAccessProvider.Instance.SetTradeType(gw, Constants.OrderTradeType.Intraday);

                        // BSEFO has no case in this switch, so a cover order on BSEFO falls to
                        // default and returns early.
                        switch (Convert.ToString(cmbExchange.SelectedItem))
                        {
                            case Constants.NSEFO:
                                jb.IsEnabled = false;
                                break;

                            case string mcx when mcx == Constants.MCX:
                            case string com when com == Constants.COM:
                            case Constants.OCD:
                            case Constants.NCDEX:
                            case Constants.BCD:
                            case string nse when nse == Constants.NSE:
                            case string bse when bse == Constants.BSE:
                            case Constants.NSECCA:
                                ja.IsEnabled = false;
                                break;

                            default:
                                return;
                        }

                        jn.IsEnabled = false;
                        cmbPBCustID.IsEnabled = false;
                        jo.IsEnabled = false;
                        cmbPBCustID.Background = Brushes.White;
                        jn.Background = Brushes.White;
                        iz.Background = Brushes.White;
                        cmbExchange.Background = Brushes.White;
                        // jq is put on index 0 for cover orders, before the jk check, so the reset
                        // happens on both paths.
                        jq.SelectedIndex = 0;
                        je.IsEnabled = true;
                        jg.IsEnabled = true;
                        jj.IsEnabled = true;
                        jf.IsEnabled = true;

                        // Both exits of this case return rather than break. A cover order
                        // therefore never reaches SetOrderDefaults, SetOrderControlsState or the
                        // NSEFO clearing at the end of the method.
                        if (this.jk.IsChecked != true)
                        {
                            this.jk.IsChecked = true;
                            return;
                        }

                        AddValidityInputForRestOfDay();
                        BindValidityTypes();

                        if (this.ih != null)
                        {
                            this.ih(this, this.ka.Text, 3, 180); // 180 height when validaity is for rest of day
                        }

                        this.kc.SelectedIndex = 1;
                        return;

                    #endregion

                    #region BracketOrder

                    // Bracket orders skip the exchange switch. Only ja is locked, and, unlike the
                    // other cases, jn and jo stay enabled. cmbExchange keeps its background.
                    case Constants.OrderType.BracketOrder:

                        iz.IsEnabled = false;
                        cmbExchange.IsEnabled = false;
                        ja.IsEnabled = false;
                        jn.IsEnabled = true;
                        cmbPBCustID.IsEnabled = false;
                        jo.IsEnabled = true;
                        jl.IsEnabled = false;
                        je.IsEnabled = true;
                        jg.IsEnabled = true;
                        jj.IsEnabled = true;
                        jf.IsEnabled = true;
                        this.jl.SelectedIndex = 0;
                        cmbPBCustID.Background = Brushes.White;
                        jn.Background = Brushes.White;
                        iz.Background = Brushes.White;
                        break;

                    #endregion

                    #region Other

                    default:

                        // Basket orders get the same locked layout as modify, buy and sell. Other
                        // order types unlock every control.
                        Constants.NewOrderStatus orderState = Global.OrderAccessProvider.Instance.GetOrderState(gw);

                        if (orderState == Constants.NewOrderStatus.BasketOrder
                            || orderState == Constants.NewOrderStatus.BasketOrderIceberg
                            || orderState == Constants.NewOrderStatus.BasketOrderNormal)
                        {
                            iz.IsEnabled = false;
                            cmbExchange.IsEnabled = false;

                            switch (Convert.ToString(cmbExchange.SelectedItem))
                            {
                                case Constants.NSEFO:
                                    jb.IsEnabled = false;
                                    break;

                                case Constants.BSEFO:
                                    jc.IsEnabled = false;
                                    break;

                                case string mcx when mcx == Constants.MCX:
                                case string com when com == Constants.COM:
                                case Constants.OCD:
                                case Constants.NCDEX:
                                case Constants.BCD:
                                case string nse when nse == Constants.NSE:
                                case string bse when bse == Constants.BSE:
                                case Constants.NSECCA:
                                    ja.IsEnabled = false;
                                    break;

                                default:
                                    return;
                            }

                            jn.IsEnabled = false;
                            cmbPBCustID.IsEnabled = false;
                            jo.IsEnabled = false;
                            je.IsEnabled = true;
                            jg.IsEnabled = true;
                            jj.IsEnabled = true;
                            jf.IsEnabled = true;
                            jl.IsEnabled = false;
                            cmbPBCustID.Background = Brushes.White;
                            jn.Background = Brushes.White;
                            iz.Background = Brushes.White;
                            cmbExchange.Background = Brushes.White;
                            // This break leaves the outer switch, so basket orders skip the full
                            // unlock below and go straight to the shared steps after the switch.
                            break;
                        }

                        iz.IsEnabled = true;
                        cmbExchange.IsEnabled = true;
                        ja.IsEnabled = true;
                        jb.IsEnabled = true;
                        jc.IsEnabled = true;
                        jn.IsEnabled = true;
                        cmbPBCustID.IsEnabled = true;
                        jo.IsEnabled = true;
                        je.IsEnabled = true;
                        jg.IsEnabled = true;
                        jj.IsEnabled = true;
                        jf.IsEnabled = true;

                        // With validity index 1, jn is moved to index 1 and jl's enabled flag is
                        // left as it was. Any other index re-enables jl.
                        if (jl.SelectedIndex == 1)
                        {
                            jn.SelectedIndex = 1;
                        }
                        else
                        {
                            jl.IsEnabled = true;
                        }
                        break;

                    #endregion
                }

                // Modify orders keep the loaded values, so defaults are applied only to other
                // order types.
                if (orderType != Constants.OrderType.ModifyOrder)
                {
                    SetOrderDefaults();
                }

                // The control-state refresh runs after defaults have been applied, so it sees the
                // final selections.
                SetOrderControlsState();

                // On NSEFO, jf is cleared and disabled last, which overrides the earlier
                // jf.IsEnabled = true in each case.
                if (Convert.ToString(cmbExchange.SelectedItem) == Constants.NSEFO)
                {
                    jf.Clear();
                    jf.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps. The method name, the message and the
                // stack trace are passed to ShowError.
                ShowError(this, "track_OrderActionType : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function is use for providing values to controls
        /// </summary>
        /// <param name="isOrderRejected"> this mean is order rejected,if this is true then it will show the rejected panel else it will hide </param>
        void track_OrderInfoDisplay(bool isOrderRejected)
        {
            try
            {
                // A non-zero stop-loss or target price locks the instrument and exchange controls.
                // For example, a stop-loss of "0" with a target of "120" still locks them.
                if (UtilityOperations.StringToDecimal(Global.OrderAccessProvider.Instance.GetStopLossPrice(gw)) != decimal.Zero
                    || UtilityOperations.StringToDecimal(Global.OrderAccessProvider.Instance.GetTargetPrice(gw)) != decimal.Zero)
                {
                    iz.IsEnabled = false;
                    cmbExchange.IsEnabled = false;
                    ja.IsEnabled = false;
                }

                #region Validity

                // An empty or zero validity-days value gives validity index 1 with the default day
                // count. Otherwise "5" gives index 3, kr index 1 and ks "5". A non-numeric value
                // makes Convert.ToDecimal throw, and the catch then skips everything below.
                if (string.IsNullOrEmpty(Global.OrderAccessProvider.Instance.GetValidityDays(gw))
                    || Convert.ToDecimal(Global.OrderAccessProvider.Instance.GetValidityDays(gw)) == decimal.Zero)
                {
                    jl.SelectedIndex = 1;
                    ks.Text = Constants.DEFAULT_VALIDITY_DAYS;
                }
                else
                {
                    jl.SelectedIndex = 3;
                    kr.SelectedIndex = 1;
                    ks.Text = Global.OrderAccessProvider.Instance.GetValidityDays(gw);
                }

                // Only normal orders leave jl enabled, and for them the first validity item is
                // then switched on or off by order state.
                if (Global.OrderAccessProvider.Instance.GetOrderType(gw) == Constants.OrderType.NormalOrder)
                {
                    jl.IsEnabled = true;
                    SetDayValidityItemState();
                }
                else
                {
                    jl.IsEnabled = false;
                }

                #endregion

                // The status tracking runs after validity is set and before the rejection panel
                // and prices are filled.
                track_OrderStatus();
                track_IOCOrderStatus();

                if (isOrderRejected)
                {
                    ir.Visibility = Visibility.Visible;
                }
                else
                {
                    ir.Visibility = Visibility.Collapsed;
                }

                #region Price

                // Modify orders keep the prices and price-type selections that are already in
                // place. This whole block runs only for other order types.
                if (Global.OrderAccessProvider.Instance.GetOrderType(gw) != Constants.OrderType.ModifyOrder)
                {
                    jq.IsEnabled = true;
                    jn.IsEnabled = true;

                    // The selected risk entry decides the price-type defaults. A blocked risk type
                    // forces index 0/1 and locks both jq and jn. A restricted type, or no
                    // selection, also forces 0/1 but locks only jq. Any other risk type gives 1/0
                    // with both left enabled.
                    OrderServices.RiskData riskData = it.SelectedItem as OrderServices.RiskData;

                    if (riskData != null)
                    {
                        if (string.Equals(riskData.RiskType, Constants.RISK_TYPE_BLOCKED))
                        {
                            jq.SelectedIndex = 0;
                            jn.SelectedIndex = 1;
                            jq.IsEnabled = false;
                            jn.IsEnabled = false;
                        }
                        else if (!string.Equals(riskData.RiskType, Constants.RISK_TYPE_RESTRICTED))
                        {
                            jq.SelectedIndex = 1;
                            jn.SelectedIndex = 0;
                        }
                        else
                        {
                            jq.SelectedIndex = 0;
                            jn.SelectedIndex = 1;
                            jq.IsEnabled = false;
                        }
                    }
                    else
                    {
                        jq.SelectedIndex = 0;
                        jn.SelectedIndex = 1;
                        jq.IsEnabled = false;
                    }

                    string stopLossPrice = Global.OrderAccessProvider.Instance.GetStopLossPrice(gw);
                    string limitPrice = Global.OrderAccessProvider.Instance.GetLimitPrice(gw);
                    string targetPrice = Global.OrderAccessProvider.Instance.GetTargetPrice(gw);
                    Constants.OrderTradeType tradeType = Global.OrderAccessProvider.Instance.GetOrderTradeType(gw);
                    // isBuySide is true only for Delivery or Margin trade types. It decides
                    // whether the stop-loss or the target goes into kn, the first price box.
                    bool isBuySide = tradeType == Constants.OrderTradeType.Delivery || tradeType == Constants.OrderTradeType.Margin;

                    // For MCX a price is written whenever its text is non-empty, so a "0" is still
                    // formatted and shown. Other exchanges also require a value greater than zero.
                    if (Global.OrderAccessProvider.Instance.GetExchange(gw) == Constants.MCX)
                    {
                        if (isBuySide)
                        {
                            if (!string.IsNullOrEmpty(stopLossPrice))
                            {
                                kn.Text = Convert.ToString(FormatPrice(stopLossPrice));
                            }
                            if (!string.IsNullOrEmpty(limitPrice))
                            {
                                ko.Text = Convert.ToString(FormatPrice(limitPrice));
                            }
                            if (!string.IsNullOrEmpty(targetPrice))
                            {
                                kp.Text = FormatPrice(targetPrice);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(targetPrice))
                            {
                                kn.Text = FormatPrice(Convert.ToString(targetPrice));
                            }
                            if (!string.IsNullOrEmpty(limitPrice))
                            {
                                ko.Text = FormatPrice(Convert.ToString(limitPrice));
                            }
                            if (!string.IsNullOrEmpty(stopLossPrice))
                            {
                                kp.Text = FormatPrice(Convert.ToString(stopLossPrice));
                            }
                        }
                    }
                    else
                    {
                        // For example, a Delivery order with stop-loss "98" and target "105" gives
                        // lower "98" and upper "105". A Intraday order swaps them, so kn gets the
                        // target and kp gets the stop-loss.
                        string lowerPrice = isBuySide ? stopLossPrice : targetPrice;
                        string upperPrice = isBuySide ? targetPrice : stopLossPrice;

                        if (!string.IsNullOrEmpty(lowerPrice) && Convert.ToDouble(lowerPrice) > 0d)
                        {
                            kn.Text = Convert.ToDouble(lowerPrice).ToString(Constants.PRICE_FORMAT);
                        }
                        if (!string.IsNullOrEmpty(limitPrice) && Convert.ToDouble(limitPrice) > 0d)
                        {
                            ko.Text = Convert.ToDouble(limitPrice).ToString(Constants.PRICE_FORMAT);
                        }
                        if (!string.IsNullOrEmpty(upperPrice) && Convert.ToDouble(upperPrice) > 0d)
                        {
                            kp.Text = Convert.ToDouble(upperPrice).ToString(Constants.PRICE_FORMAT);
                        }
                    }
                }

                #endregion

                #region Remarks

                // Remarks are shown with the prefix only when the order has remarks and the user
                // type is not BH. In every other case the remarks box is collapsed.
                if (!string.IsNullOrEmpty(Global.OrderAccessProvider.Instance.GetOrderRemarks(gw))
                    && Constants.CurrentLevel.UserType != Constants.UserType.BH)
                {
                    kw.Text = Constants.REMARKS_PREFIX + Global.OrderAccessProvider.Instance.GetOrderRemarks(gw);
                    kw.Visibility = Visibility.Visible;
                }
                else
                {
                    kw.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region Quantity

                // The default quantity fills je only for new orders, so a modify order keeps its
                // loaded quantity.
                if (Global.OrderAccessProvider.Instance.GetOrderType(gw) != Constants.OrderType.ModifyOrder
                    && !string.IsNullOrEmpty(Global.OrderAccessProvider.Instance.GetDefaultQty(gw)))
                {
                    je.Text = Convert.ToString(Global.OrderAccessProvider.Instance.GetDefaultQty(gw));
                }

                #endregion

                // Any validity selection other than index 0 triggers ih with (5, 100). ih is
                // called only when it is non-null.
                if (jl.SelectedIndex != 0 && this.ih != null)
                {
                    this.ih(this, this.ka.Text, 5, 100);
                }
            }
            catch (Exception ex)
            {
                // Unlike track_OrderActionType, only the exception message is reported here,
                // without the stack trace.
                ShowError(this, "track_OrderInfoDisplay : " + ex.Message);
            }
        }

        /// <summary>
        /// Enables or disables the first validity option for a new order depending on the order state
        /// </summary>
        void SetDayValidityItemState()
        {
            try
            {
                // Only normal orders change the first validity item. For other order types it
                // keeps whatever enabled state it already had.
                if (Global.OrderAccessProvider.Instance.GetOrderType(gw) == Constants.OrderType.NormalOrder)
                {
                    // In the GTTNew state the first item is disabled, and in any other state it is
                    // enabled. If jl has no items, or its first item is not a ComboBoxItem, this
                    // throws and the error goes to ShowError.
                    if (Global.OrderAccessProvider.Instance.GetOrderState(gw) == Constants.NewOrderStatus.GTTNew)
                    {
                        ((ComboBoxItem)jl.Items[0]).IsEnabled = false;
                    }
                    else
                    {
                        ((ComboBoxItem)jl.Items[0]).IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is reported on its own and leaves the rest of
                // track_OrderInfoDisplay running, because this method catches its own exceptions.
                ShowError(this, "SetDayValidityItemState : " + ex.Message);
            }
        }
    }
}
