namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;

    using Global;
    using DataModel;
    using Tools;
    using OrderServices;
    using OrderReport;
    using ReportServices;
    using Equity = TS.Equity;
    using static Global.Constants;
    using Commodity = TS.Commodity;
    using Derivatives = TS.Derivatives;
    using static System.Environment;

    public partial class OrderControl : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Scrip lookup on lost focus validation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">The Event Data</param>
        private void cmbLookUpEditScripNF_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.jb.EditValue != null)
                {
                    if (!string.IsNullOrEmpty(this.jb.Text))
                    {
                        if (this.gw.ScripCode != this.jb.Text)
                        {
                            this.jb.EditValue = this.jb.Text.Trim(' ');
                            this.UpdateExistingOrder();
                            this.UpdateMasterTokenList();
                            this.jq.SelectedIndex = 0;
                            this.gw.ScripCode = this.jb.Text;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error -" + ex);
            }
        }

        /// <summary>
        /// Scrip lookup on key down validation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">The Event Data</param>
        private void cmbLookUpEditScripNF_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                this.nUseKeys(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error-  " + ex.Message + NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// This will check what exchange is there with orderbook if user gets the combobox of exchange 
        /// according to use permission so 
        /// if user gets the exchange combo box of all exchange according to permission and user selected on exchange
        /// and after this user select other item from orderbook like open order which have different exchange so to 
        /// select the exchange combobox in order window we need to do in this variable.
        /// </summary>
        public bool CheckExchangeForOrderBook(OrderInfo orderbook)
        {
            try
            {
                bool result = false;
                // A cover order is accepted only on the BSE exchanges; for any other exchange the
                // method returns false before the exchange combo box is touched.
                if (orderbook.TradeType == OrderTradeType.Cover)
                {
                    if (orderbook.Exchange != Exchanges.BSE && orderbook.Exchange != Exchanges.BSE_CLill)
                    {
                        return false;
                    }
                }

                // Every branch selects the combo box entry only when the exchange is already in
                // its items, so an exchange the user has no permission for leaves the current
                // selection untouched and yields false.
                switch (orderbook.Exchange)
                {
                    case Exchanges.BSE:
                    case Exchanges.BSE_CLill:
                        if (this.cmbExchange.Items.Contains(orderbook.Exchange))
                        {
                            this.cmbExchange.SelectedValue = orderbook.Exchange;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        // A non-empty BSE board overrides the series with the BSE board constant,
                        // so the series shown follows the board and not the order book value.
                        if (!string.IsNullOrEmpty(orderbook.BSEBoard))
                        {
                            orderbook.Series = Constants.BSETBord;
                        }

                        break;
                    // The test is against NSE_CLill itself, while the value selected is the
                    // order's exchange; both are the same in this branch.
                    case Exchanges.NSE_CLill:
                        if (this.cmbExchange.Items.Contains(Exchanges.NSE_CLill))
                        {
                            this.cmbExchange.SelectedValue = orderbook.Exchange;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = "NSE";
                        break;
                    // Both MCX futures variants map to the CLill entry of the combo box, so an
                    // order placed on MCX_FO still selects MCX_FO_CLill.
                    case Exchanges.MCX_FO:
                    case Exchanges.MCX_FO_CLill:
                        if (this.cmbExchange.Items.Contains(Exchanges.MCX_FO_CLill))
                        {
                            this.cmbExchange.SelectedValue = Exchanges.MCX_FO_CLill;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = "MCX";
                        break;
                    case Exchanges.MCX_SX:
                    case Exchanges.MCX_SX_CLill:
                        if (this.cmbExchange.Items.Contains(Exchanges.MCX_SX_CLill))
                        {
                            this.cmbExchange.SelectedValue = Exchanges.MCX_SX_CLill;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = "MCX";
                        break;
                    // The order is rewritten to NCDS_FO before the lookup, so an order from
                    // NCDS_FO_CLill leaves this method carrying NCDS_FO even when the combo box
                    // lacks that entry.
                    case Exchanges.NCDS_FO:
                    case Exchanges.NCDS_FO_CLill:
                        orderbook.Exchange = Exchanges.NCDS_FO;
                        if (this.cmbExchange.Items.Contains(Exchanges.NCDS_FO))
                        {
                            this.cmbExchange.SelectedValue = Exchanges.NCDS_FO;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = Constants.NCDS_FO;
                        break;
                    case Exchanges.NSE:
                        if (this.cmbExchange.Items.Contains(Exchanges.NSE))
                        {
                            this.cmbExchange.SelectedValue = Exchanges.NSE;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = "NSE";
                        break;
                    // NCDS_SX orders receive the NCDS_FO series constant, the same as the futures
                    // segment.
                    case Exchanges.NCDS_SX:
                        orderbook.Exchange = Exchanges.NCDS_SX;
                        if (this.cmbExchange.Items.Contains(Exchanges.NCDS_SX))
                        {
                            this.cmbExchange.SelectedValue = Exchanges.NCDS_SX;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        orderbook.Series = Constants.NCDS_FO;
                        break;
                    // Any other exchange is selected as it stands and its series is left
                    // unchanged.
                    default:
                        if (this.cmbExchange.Items.Contains(orderbook.Exchange))
                        {
                            this.cmbExchange.SelectedValue = orderbook.Exchange;
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error-" + ex.Message + NewLine + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// This function from where user set order property from order book and show..
        /// </summary>
        /// <param name="e">OrderInfo</param>        
        private void SetProperty(OrderInfo e)
        {
            try
            {
                this.DataContext = this.gw;
                // This reads the combo box selection first, so an exchange must already be
                // selected; a null SelectedValue throws here and the rest of the setup is skipped
                // by the catch.
                this.UpdateExchangeValue(this.cmbExchange.SelectedValue.ToString());
                this.UpdateProductValue(this.gw.OrderType);
                this.SetExchangeControls(e.Exchange);
                this.UpdateQuantityMultiple(this.gw.TradeType);
                // Convert.ToInt32 throws on a non-numeric scrip code, so only numeric codes above
                // zero fill the price and quantity fields; zero or null clears the scrip fields
                // instead.
                if (e.ScripCode != null && Convert.ToInt32(e.ScripCode) > 0)
                {
                    this.UpdateBuySell(e.Exchange);
                    // When price or last traded price is missing, fresh scrip details are
                    // requested instead of filling the price field from the order.
                    if (string.IsNullOrEmpty(this.gw.Price) || string.IsNullOrEmpty(this.gw.LTP))
                    {
                        this.RequestScripDetails(null, RemExch(this.cmbExchange.Text), this.GetScripInfo());
                    }
                    else if (Convert.ToDouble(this.gw.Price.ToString()) > 0d)
                    {
                        // Currency segments show the price with four decimals, for example 83.5
                        // becomes "83.5000"; other exchanges show the price string unchanged.
                        if (this.cmbExchange.SelectedItem.ToString() == Exchanges.NCDS_FO || this.cmbExchange.SelectedItem.ToString() == Exchanges.NCDS_SX)
                        {
                            this.jg.EditValue = string.Format("{0:0.0000}", (object)Convert.ToDecimal(this.gw.Price));
                        }
                        else
                        {
                            this.jg.EditValue = this.gw.Price;
                        }
                    }
                    else
                    {
                        this.jg.EditValue = "0";
                    }

                    // Buy and sell prices are read only when a last traded price exists, so these
                    // cached values may keep earlier figures otherwise.
                    if (!string.IsNullOrEmpty(this.gw.LTP))
                    {
                        this.hs = Convert.ToDecimal(this.gw.LTP.ToString());
                        if (!string.IsNullOrEmpty(this.gw.BuyPrice))
                        {
                            this.hq = Convert.ToDecimal(this.gw.BuyPrice.ToString());
                        }

                        if (!string.IsNullOrEmpty(this.gw.SellPrice))
                        {
                            this.hr = Convert.ToDecimal(this.gw.SellPrice.ToString());
                        }
                    }

                    this.UpdateMarketDepth();
                    if (!string.IsNullOrEmpty(this.gw.TotalQty.ToString()))
                    {
                        this.jf.EditValue = this.gw.TotalQty.ToString();
                    }

                    if (!string.IsNullOrEmpty(this.gw.TriggerPrice.ToString()))
                    {
                        this.jj.EditValue = this.gw.TriggerPrice.ToString();
                    }

                    // On BSE the disclosed quantity steps by 1; elsewhere it steps by the lot
                    // size, so a lot size of 50 makes the spinner move 50, 100, 150.
                    if (this.gw.DisclosedQty != 0)
                    {
                        this.gu = e.DisclosedQty;
                        this.je.Value = Convert.ToDecimal(this.gu);
                        // The disclosed quantity of this order is also stored in a shared
                        // constant, so other readers of it see the last order shown.
                        Constants.IgniteQty = e.DisclosedQty;
                        string exc = e.Exchange;
                        if (exc != null && (exc == Exchanges.BSE || exc == Exchanges.BSE_CLill))
                        {
                            this.gu = 1L;
                            this.je.Increment = Convert.ToDecimal(this.gu);
                            this.DisclosedQtyStep = 1L;
                        }
                        else
                        {
                            this.gu = this.gv = this.GetLotSize();
                            this.je.Increment = Convert.ToDecimal(this.gv);
                            this.DisclosedQtyStep = this.gu;
                        }
                    }
                    else
                    {
                        this.UpdateTokenNo(e.Exchange);
                    }
                }
                else
                {
                    this.ja.Text = string.Empty;
                    this.jb.Text = string.Empty;
                    this.je.EditValue = this.CD_DISCLOSEQTY;
                    this.je.Value = new decimal();
                }

                // Open and pending orders are checked and the controls refreshed before the status
                // switch, which relies on those settings.
                this.CheckOpenAndPendingOrders();
                this.VisibleControls();
                this.RefreshOrderDetails();
                switch (this.gw.Status)
                {
                    case NewOrderStatus.OPEN:
                    case NewOrderStatus.PARTFPENDING:
                        this.ShowOrderDetails();
                        this.CheckSellInStop(true);
                        // A rejected trigger or SL-open state keeps the position combo box
                        // disabled, as does a new order; only other modifications let the user
                        // change it.
                        if ((!string.IsNullOrEmpty(this.gw.Trigger) && this.gw.Trigger == Constants.NREJECTED) ||
                            (!string.IsNullOrEmpty(this.gw.OrderStatus) && this.gw.OrderStatus == Constants.SLOPEN))
                        {
                            this.it.IsEnabled = false;
                        }
                        else if (this.gw.OrderType == Constants.OrderType.New)
                        {
                            this.it.IsEnabled = false;
                        }
                        else
                        {
                            this.it.IsEnabled = true;
                        }

                        OnPropertyChanged(this);
                        // The selected position is read only when the list has items, since
                        // SelectedItem would be null on an empty list.
                        this.ShowUserID(this.it.Items.Count > 0 ? this.it.SelectedItem.ToString() : string.Empty);
                        break;
                    case NewOrderStatus.PENDING:
                        this.CheckSellInStop(false);
                        break;
                    case NewOrderStatus.REJECTED:
                    case NewOrderStatus.SLPARTFPENDING:
                        // Rejected and SL part-filled orders are reset to regular trade mode
                        // before the order type index is chosen: 3 for SL part-filled, 1
                        // otherwise.
                        e.TradeMode = OrderTradeType.Regular;
                        if (this.gw.Status == NewOrderStatus.SLPARTFPENDING)
                        {
                            this.jl.SelectedIndex = 3;
                        }
                        else
                        {
                            this.jl.SelectedIndex = 1;
                        }

                        if (this.OnToolWindowSize != null)
                        {
                            this.OnToolWindowSize(this, this.ka.Text, 4, 100);
                        }

                        break;
                    case NewOrderStatus.SLOPEN:
                    case NewOrderStatus.SLPENDING:
                        if (this.OnToolWindowSize != null)
                        {
                            this.OnToolWindowSize(this, this.ka.Text, 4, 100);
                        }

                        break;
                    case NewOrderStatus.OPERATION:
                    case NewOrderStatus.ErrorMsg:
                    default:
                        if (this.gw.OrderType == Constants.OrderType.Cover)
                        {
                            this.jl.IsEnabled = true;
                        }

                        // The trigger selection is saved and restored because changing the order
                        // type index can reset it.
                        int trigger = this.jn.SelectedIndex;
                        // Orders in the OPERATION flow keep their order type index; others are
                        // reset to the first one.
                        if (this.gw.OperationType != "OPERATION")
                        {
                            this.jl.SelectedIndex = 0;
                        }

                        if (this.gw.Status == NewOrderStatus.ErrorMsg)
                        {
                            this.jl.IsEnabled = false;
                        }

                        this.jn.SelectedIndex = trigger;
                        OnPropertyChanged(this);
                        break;
                }

                // The cover-order panel is visible only for cover orders.
                if (this.gw.OrderType == Constants.OrderType.Cover)
                {
                    this.jw.Visibility = Visibility.Visible;
                }
                else
                {
                    this.jw.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error-" + ex);
            }
        }

        /// <summary>
        /// Fills the risk position list for the selected exchange
        /// and shows it in the position combo box.
        /// </summary>
        private void ShowOrderDetails()
        {
            try
            {
                // The list is rebuilt on each call, starting with the shared risk positions and
                // then adding the per-exchange values filtered by product.
                this.riskDataList.Clear();
                foreach (RiskData obj in IgniteUtility.Reference.IgniteRiskPosition)
                {
                    this.riskDataList.Add(obj);
                }

                if (IgniteUtility.Reference.DicIgniteValues.Count > 0)
                {
                    switch (this.cmbExchange.SelectedValue.ToString())
                    {
                        case Exchanges.BSE:
                        case Exchanges.BSE_CLill:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("BSE") && IgniteUtility.Reference.DicIgniteValues["BSE"].Count > 0)
                            {
                                // BSE adds MIS, MTF and CO products; NSE, MCX and currency add
                                // only NRML.
                                this.riskDataList.AddRange(IgniteUtility.Reference.DicIgniteValues["BSE"].Where(item => item.Product == "MIS" || item.Product == "MTF" || item.Product == ProductType.CO));
                            }

                            break;
                        case Exchanges.NSE_CLill:
                        case Exchanges.NSE:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("NSE") && IgniteUtility.Reference.DicIgniteValues["NSE"].Count > 0)
                            {
                                this.riskDataList.AddRange(IgniteUtility.Reference.DicIgniteValues["NSE"].Where(item => item.Product == ProductType.NRML));
                            }

                            break;
                        case Exchanges.MCX_FO_CLill:
                        case Exchanges.MCX_FO:
                        case Exchanges.MCX_SX_CLill:
                        case Exchanges.MCX_SX:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("MCX") && IgniteUtility.Reference.DicIgniteValues["MCX"].Count > 0)
                            {
                                this.riskDataList.AddRange(IgniteUtility.Reference.DicIgniteValues["MCX"].Where(item => item.Product == ProductType.NRML));
                            }

                            break;
                        case Exchanges.NCDS_FO:
                        case Exchanges.NCDS_SX_CLill:
                        case Exchanges.NCDS_SX:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey(Constants.NCDS_FO))
                            {
                                if (IgniteUtility.Reference.DicIgniteValues[Constants.NCDS_FO].Count > 0)
                                {
                                    this.riskDataList.AddRange(IgniteUtility.Reference.DicIgniteValues[Constants.NCDS_FO].Where(item => item.Product == ProductType.NRML));
                                }
                            }

                            break;
                    }
                }

                this.it.Items.Clear();
                // For a modify, items matching a login exchange go first when a position limit
                // exists; others are added only when they have no risk ID.
                if (this.gw.OrderType != Constants.OrderType.New)
                {
                    foreach (RiskData risk in this.riskDataList)
                    {
                        if (risk != null)
                        {
                            if ((object)this.it.Items != null)
                            {
                                if (!this.it.Items.Contains(risk))
                                {
                                    // Each continue skips the risk-ID check so the same item is
                                    // never added twice.
                                    if (Constants.IgniteLoginData.Any(data => risk.Exchange.Contains(data.Exchange)))
                                    {
                                        if (IgniteSession.Instance.IgnitePosLimit > 0)
                                        {
                                            this.it.Items.Insert(0, risk);
                                            continue;
                                        }
                                    }

                                    if (risk.RiskIdNo == null)
                                    {
                                        this.it.Items.Add(risk);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For a new order only positions of the order's own product are listed, each
                    // inserted at the top.
                    foreach (RiskData risk in this.riskDataList)
                    {
                        if (risk != null)
                        {
                            if ((object)this.it.Items != null)
                            {
                                if (!this.it.Items.Contains(risk))
                                {
                                    if (risk.Product == this.gw.ProductType && risk != null)
                                    {
                                        this.it.Items.Insert(0, risk);
                                    }
                                }
                            }
                        }
                    }

                    if ((object)this.it.Items != null)
                    {
                        // When nothing matches, a single entry built from the order's own ignite
                        // data is added so the combo box is never empty for a new order.
                        if (this.it.Items.Count == 0)
                        {
                            RiskData riskVariable = new RiskData();
                            riskVariable.ignitedOrderId = Convert.ToInt64(this.gw.IgnitedOrderId);
                            riskVariable.IsSelected = this.gw.IsIgniteSelected;
                            riskVariable.Quantity = this.gw.IgniteQuantity;
                            riskVariable.Product = this.gw.ProductType;
                            this.it.Items.Add(riskVariable);
                        }
                    }
                }

                if (string.IsNullOrEmpty(this.gw.ProductType))
                {
                    this.it.SelectedIndex = 0;
                }
                else
                {
                    // A CO product with shared risk positions always selects the first entry;
                    // otherwise the entry flagged as selected wins, falling back to the first.
                    if (this.gw.ProductType.Contains(ProductType.CO) && IgniteUtility.Reference.IgniteRiskPosition.Count > 0)
                    {
                        this.it.SelectedIndex = 0;
                    }
                    else
                    {
                        RiskData ignitedRequest = this.it.Items.OfType<RiskData>().FirstOrDefault(data => data.IsSelected);
                        if ((object)ignitedRequest != null)
                        {
                            this.it.SelectedItem = ignitedRequest;
                        }
                        else
                        {
                            this.it.SelectedIndex = 0;
                        }
                    }
                }

                // The product of the chosen position is written back to the order, so the
                // selection decides the product used later.
                if (this.it.Items != null)
                {
                    if (this.it.Items.Count > 0)
                    {
                        if (this.it.SelectedIndex >= 0)
                        {
                            RiskData ignitedRequest = this.it.SelectedItem as RiskData;
                            if ((object)ignitedRequest != null)
                            {
                                this.gw.ProductType = ignitedRequest.Product;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ShowOrderDetails -" + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// This used to show the order book details if order comes from order book(G1-G2).
        /// </summary>
        /// <param name="orders">OrderInfo</param>
        internal void SetDerivatives(OrderInfo orders)
        {
            try
            {
                // A null order is ignored so the current order stays shown.
                if (orders == null)
                {
                    return;
                }

                this.gw = orders;
                this.ho = this.gw.Symbol;
                // The exchange is selected before SetProperty, which reads the combo box
                // selection.
                this.cmbExchange.SelectedValue = Utility.ReplaceUnderscore(RemExch(Utility.GetExchCodefrmExShortEx(orders.Exchange)));
                switch (orders.OrderType)
                {
                    case Constants.OrderType.New:
                        // Part-filled and insufficient-fund new orders go through the edit flow
                        // instead of a plain display.
                        if (orders.Status == NewOrderStatus.PARTFPENDING || orders.Status == NewOrderStatus.InsufficientFund)
                        {
                            this.EditOrder();
                        }
                        else
                        {
                            this.SetProperty(orders);
                        }

                        break;
                    case Constants.OrderType.Modify:
                        // The flag blocks a second modify while one is in progress; the finally
                        // block always clears it, even after an exception.
                        if (this.CanModifyOrder() && !this.hu)
                        {
                            this.hu = true;
                            // Regular and AMO trade modes set the flag true, all others false,
                            // before the order details are refreshed and validated.
                            if (this.gw.TradeMode == OrderTradeType.Regular || this.gw.TradeMode == OrderTradeType.AMO)
                            {
                                this.hl = true;
                            }
                            else
                            {
                                this.hl = false;
                            }

                            this.RefreshOrderDetails();
                            if (this.CheckOrderValidity())
                            {
                                this.ModifyOrder();
                            }
                        }

                        break;
                    default:
                        this.SetProperty(orders);
                        break;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "SetOrder-" + e.Message + NewLine + e.StackTrace);
            }
            finally
            {
                this.hu = false;
            }
        }

        /// <summary>
        /// Shows the disclaimer when it was not accepted yet and
        /// tells whether it is accepted.
        /// </summary>
        /// <returns>Flag</returns>
        private bool CheckDisclaimer()
        {
            try
            {
                // Only client users outside the OPERATION flow need the disclaimer; everyone else
                // is accepted at once.
                if (this.gw.Status != NewOrderStatus.OPERATION && UserInfo.UserType == UserType.Client)
                {
                    bool isAccepted = false;
                    if (OTDisclaimer.dicDisclaimer.ContainsKey(UserInfo.LoginID))
                    {
                        isAccepted = OTDisclaimer.dicDisclaimer[UserInfo.LoginID];
                    }

                    if (isAccepted)
                    {
                        return true;
                    }

                    // After the dialog closes, focus returns to one of two controls depending on
                    // whether order type index 2 is selected.
                    new OTDisclaimer().ShowDialog();
                    if (this.jl.SelectedIndex == 2)
                    {
                        this.kg.Focus();
                    }
                    else
                    {
                        this.kt.Focus();
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "CheckDisclaimer -" + e.Message + NewLine + e.StackTrace);
            }

            // The answer is read from the shared dictionary after the dialog or an exception; a
            // login with no entry counts as not accepted.
            if (OTDisclaimer.dicDisclaimer.ContainsKey(UserInfo.LoginID))
            {
                return OTDisclaimer.dicDisclaimer[UserInfo.LoginID];
            }

            return false;
        }

        /// <summary>
        /// Used to edit the order when it may be modified.
        /// </summary> 
        private void EditOrder()
        {
            try
            {
                if (this.CanModifyOrder())
                {
                    // EditOrder sets the same busy flag but never clears it, so a later modify or
                    // edit is skipped until SetDerivatives resets it in its finally block.
                    if (!this.hu)
                    {
                        this.hu = true;
                        if (this.gw.TradeMode == OrderTradeType.Regular || this.gw.TradeMode == OrderTradeType.AMO)
                        {
                            this.hl = true;
                        }
                        else
                        {
                            this.hl = false;
                        }

                        this.RefreshOrderDetails();
                        if (this.CheckOrderValidity())
                        {
                            this.EditPendingOrder();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "EditOrder -" + e);
            }
        }
    }
}
