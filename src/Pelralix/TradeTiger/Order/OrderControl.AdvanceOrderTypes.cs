namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Windows.Markup;

    #region Third Party References

    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;


    #endregion

    #region SK References
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Global;
    using PelralixDataModel = Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using TradeTigerEquity = Pelralix.TradeTiger.TS.Equity;
    using TradeTigerCommodity = Pelralix.TradeTiger.TS.Commodity;
    using TradeTigerDerivatives = Pelralix.TradeTiger.TS.Derivatives;
    #endregion

    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Applies the bracket-for-equity layout. All advance options are hidden first, so only the
        /// controls this method enables end up visible. Order types other than BracketForEquity
        /// make no further change.
        /// </summary>
        private void SetIgnitePlanType()
        {
            try
            {
                this.HideAdvanceOptions();
                switch (this.OrderViewModel.OrderType)
                {
                    case Constants.OrderType.BracketForEquity:

                        // This repeats the switch case test, so for this case it is always true.
                        if (this.OrderViewModel.OrderType == Constants.OrderType.BracketForEquity)
                        {
                            // Fields are only filled for the AMO plan type. For any other plan
                            // type the form is left as HideAdvanceOptions set it.
                            if (this.OrderViewModel.IgnitePlanType == Constants.OrderTradeType.AMO)
                            {
                                // In modify mode, or when the chosen order type is SL, the bracket
                                // price fields and the plan selector are locked. Any other case
                                // unlocks them.
                                if (string.Equals(this.OrderViewModel.OrderMode, LocalConstants.cModifyOrderMode) || (!string.IsNullOrEmpty(this.OrderViewModel.CmbOrderType) && string.Equals(this.OrderViewModel.CmbOrderType, LocalConstants.cSLOrderType)))
                                {
                                    this.udTargetProfit.IsEnabled = false;
                                    this.txtLimitPrice.IsEnabled = false;
                                    this.udStopLoss.IsEnabled = false;
                                    this.udMaxStopLoss.IsEnabled = false;
                                    this.cmbIgnitePlanType.IsEnabled = false;
                                }
                                else
                                {
                                    this.udTargetProfit.IsEnabled = true;
                                    this.txtLimitPrice.IsEnabled = true;
                                    this.udStopLoss.IsEnabled = true;
                                    this.udMaxStopLoss.IsEnabled = true;
                                    this.cmbIgnitePlanType.IsEnabled = true;
                                }
                                // For FS and HS trade types the target field takes the upper band
                                // and the stop-loss field takes the lower band. For other trade
                                // types the two bands are swapped. Each field is only written when
                                // its source value is non-empty, so an empty band leaves the
                                // earlier text in place.
                                if (this.OrderViewModel.OrderTradeType == Constants.OrderTradeType.FS || this.OrderViewModel.OrderTradeType == Constants.OrderTradeType.HS)
                                {
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.UpperBandPrice))
                                    {
                                        this.txtTargetPrice.Text = this.OrderViewModel.UpperBandPrice.ToString();
                                    }
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.LastTradedPrice))
                                    {
                                        this.txtLastTradedPrice.Text = this.OrderViewModel.LastTradedPrice.ToString();
                                    }
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.LowerBandPrice))
                                    {
                                        this.txtStopLossPrice.Text = this.OrderViewModel.LowerBandPrice.ToString();
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.LowerBandPrice))
                                    {
                                        this.txtTargetPrice.Text = this.OrderViewModel.LowerBandPrice.ToString();
                                    }
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.LastTradedPrice))
                                    {
                                        this.txtLastTradedPrice.Text = this.OrderViewModel.LastTradedPrice.ToString();
                                    }
                                    if (!string.IsNullOrEmpty(this.OrderViewModel.UpperBandPrice))
                                    {
                                        this.txtStopLossPrice.Text = this.OrderViewModel.UpperBandPrice.ToString();
                                    }
                                }
                                // An SLM order selects the second trigger type and copies the
                                // trigger price from the view model.
                                if (this.OrderViewModel.NewOrderStatus == Constants.NewOrderStatus.SLMGenerate)
                                {
                                    this.cmbTriggerType.SelectedIndex = 1;
                                    this.txtTriggerPrice.Text = this.OrderViewModel.TriggerPrice;
                                }
                                // The advance order type selector stays disabled after this setup.
                                // The user cannot switch types while the bracket prices are shown.
                                this.cmbAdvOrderTypeNew.IsEnabled = false;
                            }
                        }
                        break;
                    case Constants.OrderType.Advanced:
                    case Constants.OrderType.BracketForCommodity:
                    case Constants.OrderType.CoverForEquity:
                    case Constants.OrderType.CoverForCommodity:
                    case Constants.OrderType.RegularOrder:
                    case Constants.OrderType.Basket:
                    case Constants.OrderType.ExchangeOption:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Ignites the type of the plan.
        /// </summary>
        private void IgnitePlanType()
        {
            try
            {
                switch (this.OrderViewModel.OrderType)
                {
                    case Constants.OrderType.BracketForEquity:

                        // A null or empty CmbOrderType skips the trailing setup.
                        if (!string.IsNullOrEmpty(this.OrderViewModel.CmbOrderType))
                        {
                            if (string.Equals(this.OrderViewModel.CmbOrderType, LocalConstants.cTrailingStopLossOrderType))
                            {
                                this.cmbAdvOrderTypeNew.IsEnabled = false;
                                this.AdvTSL.IsEnabled = false;
                                this.cmbAdvOrderTypeNew.SelectedIndex = 2;
                                // Convert.ToString is used here because TrailingPrice is passed
                                // through it rather than assigned directly. BookExitPrice is
                                // assigned as it stands.
                                this.txtTrailingPrice.Text = Convert.ToString(this.OrderViewModel.TrailingPrice);
                                this.txtBookExitPrice.Text = this.OrderViewModel.BookExitPrice;
                            }
                        }
                        break;
                    case Constants.OrderType.Advanced:
                    case Constants.OrderType.BracketForCommodity:
                    case Constants.OrderType.CoverForEquity:
                    case Constants.OrderType.CoverForCommodity:
                    case Constants.OrderType.RegularOrder:
                    case Constants.OrderType.Basket:
                    case Constants.OrderType.ExchangeOption:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Checked event of the AdvTSL control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void AdvTSL_Checked(object sender, RoutedEventArgs e)
        {
            // Order matters here. Old advance details are cleared before IgnitePlanType reloads
            // the trailing values, so the reload is not wiped out. After that, market data is
            // requested and the second TSL strategy is selected.
            try
            {
                this.ClearAdvOrderDetails();
                this.IgnitePlanType();
                if (this.MarketDataSubscription != null)
                {
                    // The subscription handler is optional, so it is only called when something is
                    // attached. SetAdvanceOrderOptions passes the same arguments, 3 and 180, for
                    // the TSL path.
                    this.MarketDataSubscription(this, this.cmbScripBF.Text, 3, 180);
                }
                // Setting index 1 raises cmbTSLStatergy_SelectionChanged. That handler resets the
                // trailing price text to the NA value and enables the field.
                this.cmbTSLStatergy.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
				GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(CommonMessages.UnexpandedError, ex.Message, " - ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbAdvOrderTypeNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void cmbAdvOrderTypeNew_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The extra-options row, the futures popup and the options panel go back to their
                // default state before the per-index setup. Each case then only changes what
                // differs from that default.
                gLeftExtraOptions.Height = new GridLength(0, GridUnitType.Auto);
                bavNSEFuturesDetailsPopUp.Visibility = Visibility.Collapsed;
                sbNSEOptionsDetails.Visibility = Visibility.Visible;

                // This also calls ResetOrderControls and updates the validity labels against the
                // new selection.
                this.HandlingDiscQuantityVisible();

                var cmbOrderTypeNewIndex = this.cmbAdvOrderTypeNew.SelectedIndex;
                string selectedExchange;

                switch (cmbOrderTypeNewIndex)
                {
                    // Index 0 restores the plain order. GTC validity is offered again, retention
                    // is unlocked and every advance price field shows NA.
                    case 0: //Advance Option
                        if (this.OrderViewModel.OrderType == Constants.OrderType.Advanced)
                        {
                            this.OrderViewModel.NewOrderStatus = Constants.NewOrderStatus.Generate;
                        }
                        this.gLeftExtraOptions.Height = new GridLength(default(int));

                        // The check keeps GTC from being added twice when index 0 is chosen more
                        // than once.
                        if (!this.cmbValidity.Items.Contains(LocalConstants.cValidityGTC))
                        {
                            this.cmbValidity.Items.Add(LocalConstants.cValidityGTC);
                        }
                        this.cmbRetention.IsEnabled = true;
                        // The validity handler is run directly with null arguments so that
                        // dependent controls follow the current validity. That handler must allow
                        // null sender and args.
                        this.cmbValidity_SelectionChanged(null, null);
                        this.txtBookProfitOpen.Visibility = Visibility.Collapsed;
                        this.txtBookProfitClose.Visibility = Visibility.Collapsed;
                        this.slFreezeQtyOpen.Visibility = Visibility.Visible;
                        this.slFreezeQtyClose.Visibility = Visibility.Visible;

                        // This is guarded against no selection (-1). Case 1 reads the same
                        // selected index without this guard.
                        if (this.cmbExchange.SelectedIndex >= 0)
                        {
                            selectedExchange = this.cmbExchange.Items[this.cmbExchange.SelectedIndex].ToString();
                            if (selectedExchange != null)
                            {
                                if (string.Equals(selectedExchange, LocalConstants.cExchangeTypeBSE))
                                {
                                    this.SetCfTypeDataSourceBSE(new PelralixDataModel.CfTypeBSE());
                                }
                                else if (string.Equals(selectedExchange, LocalConstants.cExchangeTypeNSE))
                                {
                                    this.SetCfTypeDataSourceNSE(new PelralixDataModel.CfTypeNSE());
                                }
                            }
                        }

                        this.SetTextBoxForNeutralLimit();
                        if (this.MarketDataSubscription != null)
                        {
                            this.MarketDataSubscription(this, this.cmbScripBF.Text, 4, 100);
                        }
                        this.cmbAdvOrderTypeNew.Focus();
                        break;
                    // Index 1 is a limit order. For Advanced orders the status moves to Modify,
                    // unless it is already a pending, order-book or error modification, and the
                    // plan type is forced to AMO. SetIgnitePlanType reads that plan type straight
                    // after.
                    case 1: //At Limit
                        if (this.OrderViewModel.OrderType == Constants.OrderType.Advanced)
                        {
                            if (this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.ModifyPending && this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.Orderbook && this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.ModifyError)
                            {
                                this.OrderViewModel.NewOrderStatus = Constants.NewOrderStatus.Modify;
                            }
                            this.OrderViewModel.IgnitePlanType = Constants.OrderTradeType.AMO;
                        }

                        // ResetValidity removes GTC. This case therefore never leaves GTC
                        // selectable.
                        this.ResetValidity();
                        this.HandlingPriceVisible();
                        this.SetIgnitePlanType();

                        // Pending or processing modifications request market data with mode 5. New
                        // or modify statuses use mode 4. Any other status makes no request.
                        switch (this.OrderViewModel.NewOrderStatus)
                        {
                            case Constants.NewOrderStatus.ModifyPending:
                            case Constants.NewOrderStatus.ModifyProcessing:
                                if (this.MarketDataSubscription != null)
                                {
                                    this.MarketDataSubscription(this, this.cmbScripBF.Text, 5, 100);
                                }
                                break;
                            case Constants.NewOrderStatus.Generate:
                            case Constants.NewOrderStatus.Modify:
                                if (this.MarketDataSubscription != null)
                                {
                                    this.MarketDataSubscription(this, this.cmbScripBF.Text, 4, 100);
                                }
                                break;
                        }

                        // This indexes Items with SelectedIndex and no bounds check. An empty
                        // exchange selection (-1) throws, and the catch below logs it.
                        selectedExchange = this.cmbExchange.Items[this.cmbExchange.SelectedIndex].ToString();
                        if (selectedExchange != null)
                        {
                            if (string.Equals(selectedExchange, LocalConstants.cExchangeTypeBSE))
                            {
                                this.SetCfTypeDataSourceBSE(new PelralixDataModel.CfTypeBSE());
                            }
                            else if (string.Equals(selectedExchange, LocalConstants.cExchangeTypeNSE))
                            {
                                this.SetCfTypeDataSourceNSE(new PelralixDataModel.CfTypeNSE());
                            }
                        }
                        this.cmbAdvOrderTypeNew.Focus();
                        break;

                    // Index 2 is the market order. The trail-by amount is only editable for the
                    // intraday product. For other products it is set to NA and locked.
                    case 2: //At Market
                        this.txtBookProfitOpen.Visibility = Visibility.Collapsed;
                        this.txtBookProfitClose.Visibility = Visibility.Visible;
                        this.chkNeutralAdvance.IsChecked = false;

                        if (string.Equals(this.OrderViewModel.ProductType, LocalConstants.cIntradayProduct))
                        {
                            this.txtTrailByAmt.IsEnabled = true;
                        }
                        else
                        {
                            this.txtTrailByAmt.Text = LocalConstants.strValueNA;
                            this.txtTrailByAmt.IsEnabled = false;
                        }
                        // When GTC is the current validity, selection moves to the first item
                        // before GTC is removed. That keeps the combo from ending up with no
                        // selection.
                        if (this.cmbValidity.Items.Contains(LocalConstants.cValidityGTC))
                        {
                            if (string.Equals(this.cmbValidity.Items[this.cmbValidity.SelectedIndex].ToString(), LocalConstants.cValidityGTC))
                            {
                                this.cmbValidity.SelectedIndex = 0;
                            }
                            this.cmbValidity.Items.Remove(LocalConstants.cValidityGTC);
                        }
                        break;
                    // Index 3 is stop-loss market. The status becomes SLMGenerate unless a
                    // modification is already under way. SetIgnitePlanType then picks the second
                    // trigger type and copies the trigger price.
                    case 3: //Stop Loss Market
                        if (this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.ModifyPending && this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.Orderbook && this.OrderViewModel.NewOrderStatus != Constants.NewOrderStatus.ModifyError)
                        {
                            this.OrderViewModel.NewOrderStatus = Constants.NewOrderStatus.SLMGenerate;
                        }
                        this.OrderViewModel.IgnitePlanType = Constants.OrderTradeType.AMO;

                        this.HandlingPriceVisible();
                        this.SetIgnitePlanType();
                        // The futures details popup replaces the options panel only for stop-loss
                        // market.
                        bavNSEFuturesDetailsPopUp.Visibility = Visibility.Visible;
                        sbNSEOptionsDetails.Visibility = Visibility.Collapsed;
                        this.ResetValidity();

                        switch (this.OrderViewModel.NewOrderStatus)
                        {
                            case Constants.NewOrderStatus.ModifyPending:
                            case Constants.NewOrderStatus.ModifyProcessing:
                                if (this.MarketDataSubscription != null)
                                {
                                    this.MarketDataSubscription(this, this.cmbScripBF.Text, 5, 100);
                                }
                                break;
                            case Constants.NewOrderStatus.Generate:
                            case Constants.NewOrderStatus.Modify:
                            // SLMGenerate is in the mode-4 group because this case may just have
                            // set it.
                            case Constants.NewOrderStatus.SLMGenerate:
                                if (this.MarketDataSubscription != null)
                                {
                                    this.MarketDataSubscription(this, this.cmbScripBF.Text, 4, 100);
                                }
                                break;
                        }
                        this.cmbAdvOrderTypeNew.Focus();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(CommonMessages.UnexpandedError, ex.Message, " - ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Handles the validity options for the selected advance order type.
        /// </summary>
        private void HandlingDiscQuantityVisible()
        {
            try
            {
                this.ResetOrderControls();
                if (this.OrderViewModel.OrderType == Constants.OrderType.Advanced)
                {
                    if (this.cmbOrderCategory.SelectedIndex == 1)
                    {
                        this.chkNeutralAdvance.IsChecked = false;
                        this.chkNeutralAdvance.IsEnabled = true;
                    }
                }
                // IOC validity together with limit (1) or stop-loss market (3) swaps in the IOC
                // label. It also clears the note and turns off and locks the neutral checkbox.
                // Every other combination shows the standard label and note.
                if (object.Equals(this.cmbValidity.SelectedItem, LocalConstants.cValidityIOC))
                {
                    if (this.cmbAdvOrderTypeNew.SelectedIndex == 3 || this.cmbAdvOrderTypeNew.SelectedIndex == 1)
                    {
                        this.tbValidityTitle.Text = LocalConstants.cIOCValidityLabel;
                        this.tbValidityNote.Text = string.Empty;
                        this.chkNeutralAdvance.IsEnabled = false;
                        this.chkNeutralAdvance.IsChecked = false;
                    }
                    else
                    {
                        this.tbValidityTitle.Text = LocalConstants.cValidityLabel;
                        this.tbValidityNote.Text = LocalConstants.cValidityNote;
                    }
                }
                else
                {
                    this.tbValidityTitle.Text = LocalConstants.cValidityLabel;
                    this.tbValidityNote.Text = LocalConstants.cValidityNote;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(CommonMessages.ExceptionAdvanceOrderValidity, ex.Message, " - ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Resets the validity selection.
        /// </summary>
        private void ResetValidity()
        {
            try
            {
                if (this.cmbValidity.SelectedIndex == 3)
                {
                    this.cmbValidity.SelectedIndex = 0;
                    this.cmbValidity.IsEnabled = true;
                    this.cmbRetention.SelectedIndex = 0;
                    this.cmbRetention.IsEnabled = true;
                }
                // GTC is removed after the index-3 reset. Removing the selected item first would
                // leave SelectedIndex at -1.
                if (this.cmbValidity.Items.Contains(LocalConstants.cValidityGTC))
                {
                    if (string.Equals(this.cmbValidity.Items[this.cmbValidity.SelectedIndex].ToString(), LocalConstants.cValidityGTC))
                    {
                        this.cmbValidity.SelectedIndex = 0;
                    }
                    this.cmbValidity.Items.Remove(LocalConstants.cValidityGTC);
                }
                this.cmbAdvOrderTypeNew.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(CommonMessages.ExceptionResetValidity, ex.Message, " - ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Puts NA into every advance price field and every view-model market-depth value, and
        /// selects the first trigger type. It does not subscribe to market data.
        /// </summary>
        private void SetTextBoxForNeutralLimit()
        {
            this.txtTargetPrice.Text = LocalConstants.strValueNA;
            this.txtStopLossPrice.Text = LocalConstants.strValueNA;
            this.txtLastTradedPrice.Text = LocalConstants.strValueNA;
            this.txtTrailingPrice.Text = LocalConstants.strValueNA;
            this.txtBookExitPrice.Text = LocalConstants.strValueNA;
            this.txtTrailByAmt.Text = LocalConstants.strValueNA;
            this.OrderViewModel.VTDBestBid = LocalConstants.strValueNA;
            this.OrderViewModel.VTDBestOffer = LocalConstants.strValueNA;
            this.OrderViewModel.VTDBQty = LocalConstants.strValueNA;
            this.OrderViewModel.VTDBSQty = LocalConstants.strValueNA;
            this.OrderViewModel.VTDGoodTillDate = LocalConstants.strValueNA;
            this.cmbTriggerType.SelectedIndex = 0;
            this.txtTriggerPrice.Text = LocalConstants.strValueNA;
        }

        /// <summary>
        /// Sets the advance order options for the selected exchange and advance order type.
        /// </summary>
        private void SetAdvanceOrderOptions()
        {
            try
            {
                // Advance order types are only shown for BSE or NSE, when the exchange supports
                // advance orders and the feature is enabled. Otherwise the selector goes back to
                // index 0 and is collapsed. SelectedItem must be non-null here, or the catch logs
                // the failure.
                if (this.IsAdvanceOrderExchange(this.cmbExchange.SelectedItem.ToString().Trim()) && Utility.IsAdvanceOrderEnabled())
                {
                    string selectedExchange = this.cmbExchange.Items[this.cmbExchange.SelectedIndex].ToString();
                    if (selectedExchange != null && (string.Equals(selectedExchange, LocalConstants.cExchangeTypeBSE) || string.Equals(selectedExchange, LocalConstants.cExchangeTypeNSE)))
                    {
                        this.cmbAdvOrderTypeNew.Visibility = Visibility.Visible;
                        this.txtBookProfitOpen.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.cmbAdvOrderTypeNew.SelectedIndex = 0;
                        this.cmbAdvOrderTypeNew.Visibility = Visibility.Collapsed;
                        this.txtBookProfitOpen.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    this.cmbAdvOrderTypeNew.SelectedIndex = 0;
                    this.cmbAdvOrderTypeNew.Visibility = Visibility.Collapsed;
                    this.txtBookProfitOpen.Visibility = Visibility.Collapsed;
                }

                // A null AdvanceOrderType keeps only the visibility set above.
                string advanceOrderType = this.OrderViewModel.AdvanceOrderType;
                if (advanceOrderType != null)
                {
                    if (string.Equals(advanceOrderType, LocalConstants.cAdvanceLimitOrder))
                    {
                        // An advance limit order that is really an SLM order opens at index 3.
                        // Otherwise it opens at index 1. Setting the index raises
                        // cmbAdvOrderTypeNew_SelectionChanged before the lines below run.
                        if (this.OrderViewModel.NewOrderStatus == Constants.NewOrderStatus.SLMGenerate)
                        {
                            this.cmbAdvOrderTypeNew.SelectedIndex = 3;
                        }
                        else
                        {
                            this.cmbAdvOrderTypeNew.SelectedIndex = 1;
                        }
                        this.HandlingPriceVisible();
                        this.SetIgnitePlanType();
                        if (this.MarketDataSubscription != null)
                        {
                            this.MarketDataSubscription(this, this.cmbScripBF.Text, 4, 100);
                        }
                        this.txtTargetPrice.Focus();
                        this.txtTargetPrice.SelectAll();
                    }
                    else if (string.Equals(advanceOrderType, LocalConstants.cAdvanceTSLOrder) || string.Equals(advanceOrderType, LocalConstants.cAdvanceTSLModifyOrder))
                    {
                        // Checking the box raises AdvTSL_Checked, which does the same clear,
                        // reload, subscription and strategy steps. When the box is already
                        // checked, the lines below are the only ones that run.
                        if (this.AdvTSL.IsChecked != true)
                        {
                            this.AdvTSL.IsChecked = true;
                        }
                        this.ClearAdvOrderDetails();
                        this.IgnitePlanType();
                        if (this.MarketDataSubscription != null)
                        {
                            this.MarketDataSubscription(this, this.cmbScripBF.Text, 3, 180);
                        }
                        this.cmbTSLStatergy.SelectedIndex = 1;
                    }
                    else if (string.Equals(advanceOrderType, LocalConstants.cRegularOrder))
                    {
                        // A regular order hides the advance selector and the TSL checkbox and
                        // unlocks the price fields, because SetIgnitePlanType may have disabled
                        // them.
                        this.cmbAdvOrderTypeNew.Visibility = Visibility.Collapsed;
                        this.AdvTSL.Visibility = Visibility.Collapsed;
                        this.txtBookProfitOpen.Visibility = Visibility.Collapsed;
                        this.udTargetProfit.IsEnabled = true;
                        this.txtLimitPrice.IsEnabled = true;
                        this.udStopLoss.IsEnabled = true;
                        this.udMaxStopLoss.IsEnabled = true;
                        this.slFreezeQtyClose.Visibility = Visibility.Visible;
                        this.slFreezeQtyOpen.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the tbTSLLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void tbTSLLink_Click(object sender, RoutedEventArgs e)
        {
            if (this.LinksData != null)
            {
                this.LinksData(Constants.LinkName.TSLArticle, Constants.BrowserOption.Browser);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the NumericUpDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void NumericUpDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both mouse handlers focus the target-profit editor whichever control raised the
            // event.
            SetNumericUpDownFocus(this.udTargetProfit, 0, 1);
        }

        /// <summary>
        /// Handles the MouseDown event of the NumericUpDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void NumericUpDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetNumericUpDownFocus(this.udTargetProfit, 0, 1);
        }

        /// <summary>
        /// Handles the GotFocus event of the NumericUpDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NumericUpDown_GotFocus(object sender, RoutedEventArgs e)
        {
            WhitenTextBox(this.udTargetProfit);

            ShowToolTipForTargetProfit();
        }

        /// <summary>
        /// Shows the tool tip for target profit.
        /// </summary>
        private void ShowToolTipForTargetProfit()
        {
            // Only NFO shows a computed figure. A positive target profit per unit times order
            // quantity gives the total. For example, 2.5 × 100 = 250 is appended to the tooltip
            // prefix. If either value is zero or below, the plain label is shown. Other exchanges
            // leave the tooltip text unchanged.
            try
            {
                string selectedCode = this.cmbExchange.Text;

                if (selectedCode != null)
                {
                    if (selectedCode.Equals(LocalConstants.cExchangeTypeNFO))
                    {
                        if (Decimal.Compare(this.udTargetProfit.Value, decimal.Zero) > 0 && this.orderQuantity > 0)
                        {
                            decimal targetProfitValue = this.udTargetProfit.Value * this.orderQuantity;
                            this.ttbTargetProfit.Text = LocalConstants.cTargetProfitToolTip + targetProfitValue.ToString();
                        }
                        else
                        {
                            this.ttbTargetProfit.Text = LocalConstants.cTargetProfit;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(LocalConstants.targetProfitToolTip, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the cmbLookUpEditScripBF control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void cmbLookUpEditScripBF_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.cmbLookUpEditScripBF.ItemsSource != null)
                {
                    var seg = this.cmbLookUpEditScripBF.Text;
                    if (!string.IsNullOrEmpty(seg))
                    {
                        // Only a name that the segment accepts as a change causes a reload. The
                        // edit value becomes the text before the first space, for example "ABC EQ"
                        // becomes "ABC". Scrip details and expiries are then refreshed, validity
                        // returns to the first item, and the full text is stored as ScripCode.
                        if (this.OrderViewModel.CurrentSegmentSelection.ScripNameChangeOnCurrentSegment(this.cmbLookUpEditScripBF.Text))
                        {
                            this.cmbLookUpEditScripBF.EditValue = this.cmbLookUpEditScripBF.Text.Split(' ')[0];
                            this.RefreshScripDetails();
                            this.RefreshExpiryDates();
                            this.cmbValidity.SelectedIndex = 0;
                            this.OrderViewModel.ScripCode = this.cmbLookUpEditScripBF.Text;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the cmbLookUpEditScripBF control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void cmbLookUpEditScripBF_GotFocus(object sender, RoutedEventArgs e)
        {
            this.WhitenTextBox(this.cmbLookUpEditScripBF);
        }

        /// <summary>
        /// Handles the KeyDown event of the mkMax control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void mkMax_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space on this control sets the maximum stop loss. Other keys pass through.
            if (e.Key == Key.Space)
            {
                this.SetMaxStopLoss(sender, e);
            }
        }

        public void SetOrderType(Constants.OrderTradeType orderInfo)
        {
            this.SetOrderTradeType(orderInfo);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbIgnitePlanType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbIgnitePlanType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.cmbIgnitePlanType.SelectedItem != null)
                {
                    if (this.cmbIgnitePlanType.Items.Count > 0)
                    {
                        // Bracket-for-equity orders ignore plan selection. Their fields are driven
                        // by SetIgnitePlanType.
                        if (this.OrderViewModel.OrderType != Constants.OrderType.BracketForEquity)
                        {
                            // SetOrderLimits receives the item's ToString only as a non-empty
                            // check. It reads the limits from SelectedItem itself.
                            this.SetOrderLimits(this.cmbIgnitePlanType.SelectedItem.ToString());

                            this.cmbValidity.IsEnabled = true;
                            this.cmbRetention.IsEnabled = true;
                            var value = this.cmbIgnitePlanType.SelectedItem as RiskData;
                            if (value != null)
                            {
                                // NSEND strategies fix validity at the first item and retention at
                                // the second, and lock both. cInvalid2, or an item that is not
                                // RiskData, sets the same values but locks only validity. Every
                                // other plan takes the second validity and the first retention,
                                // and both stay editable.
                                if (value.LimitDetails.Equals(LocalConstants.NSENDStrategiesTextConstant))
                                {
                                    this.cmbValidity.SelectedIndex = 0;
                                    this.cmbRetention.SelectedIndex = 1;
                                    this.cmbValidity.IsEnabled = false;
                                    this.cmbRetention.IsEnabled = false;
                                }
                                else if (!value.LimitDetails.Equals(LocalConstants.cInvalid2))
                                {
                                    this.cmbValidity.SelectedIndex = 1;
                                    this.cmbRetention.SelectedIndex = 0;
                                }
                                else
                                {
                                    this.cmbValidity.SelectedIndex = 0;
                                    this.cmbRetention.SelectedIndex = 1;
                                    this.cmbValidity.IsEnabled = false;
                                }
                            }
                            else
                            {
                                this.cmbValidity.SelectedIndex = 0;
                                this.cmbRetention.SelectedIndex = 1;
                                this.cmbValidity.IsEnabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errormsg = TSLUIMessage.Inv_CmbIgnitePlnType;
                Exception opEx = ex;
                string errormsg2;
                if (ex == null) errormsg2 = null;
                else
                    errormsg2 = opEx.ToString();
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(errormsg, errormsg2));
            }
        }

        /// <summary>
        /// Copies the plan's quantity and tick limits into the form and view model, then
        /// recalculates the target-profit and stop-loss values. Convert.ToDecimal throws on NA or
        /// non-numeric text, and the catch only logs it. Fields written before the failure keep
        /// their new values.
        /// </summary>
        private void SetOrderLimits(string RiskMessage)
        {
            try
            {
                if (string.IsNullOrEmpty(RiskMessage))
                {
                    return;
                }

                // When there is no RiskData plan, the limit fields show NA. The NA tick size then
                // makes the Convert.ToDecimal calls below throw.
                RiskData selectedIgnitePlanType = this.cmbIgnitePlanType.SelectedItem as RiskData;

                if (selectedIgnitePlanType != null)
                {
                    this.txtMaxOrderQty.Text = Convert.ToString(selectedIgnitePlanType.MaxOrderQuantityPerTrade);
                    this.txtPriceTickSize.Text = selectedIgnitePlanType.PriceTickSize;
                    this.OrderViewModel.PriceTickSize = selectedIgnitePlanType.PriceTickSize;
                    this.OrderViewModel.MaxOrderQtyPerTrade = Convert.ToString(selectedIgnitePlanType.MaxOrderQuantityPerTrade);
                    this.OrderViewModel.LimitDetails = selectedIgnitePlanType.LimitDetails;
                }
                else
                {
                    this.OrderViewModel.StopLossValue = LocalConstants.strValueNA;
                    this.OrderViewModel.TargetProfitValue = LocalConstants.strValueNA;
                    this.txtMaxOrderQty.Text = LocalConstants.strValueNA;
                    this.txtPriceTickSize.Text = LocalConstants.strValueNA;
                }

                if (this.OrderViewModel.OrderType == Constants.OrderType.Advanced)
                {
                    // For Advanced orders an empty limit price stays zero. The values are only
                    // computed when both price and last traded price are non-zero. Otherwise NA is
                    // shown, and it is copied to the view model and the target-profit editor.
                    OrderPrice orderPrice = default(OrderPrice);
                    if (!string.IsNullOrEmpty(this.txtLimitPrice.Text))
                    {
                        orderPrice.Price = Convert.ToDecimal(this.txtLimitPrice.Text);
                    }
                    orderPrice.StopLossPrice = Convert.ToDecimal(this.txtStopLossPrice.Text);
                    orderPrice.TargetPrice = Convert.ToDecimal(this.txtTargetPrice.Text);
                    orderPrice.TickSize = Convert.ToDecimal(this.txtPriceTickSize.Text);
                    orderPrice.LastTradedPrice = Convert.ToDecimal(this.txtLastTradedPrice.Text);
                    orderPrice.LotSize = this.lotSize;

                    if (orderPrice.Price != decimal.Zero && Convert.ToDecimal(this.txtLastTradedPrice.Text) != decimal.Zero)
                    {
                        decimal calculatedValue = OrderPrice.GetTargetProfit(orderPrice);
                        this.txtTargetProfitValue.Text = calculatedValue.ToString();
                        calculatedValue = OrderPrice.GetStopLoss(orderPrice);
                        this.txtStopLossValue.Text = calculatedValue.ToString();
                    }
                    else
                    {
                        this.txtTargetProfitValue.Text = LocalConstants.strValueNA;
                        this.txtStopLossValue.Text = LocalConstants.strValueNA;
                    }

                    this.OrderViewModel.TargetProfitValue = this.txtTargetProfitValue.Text;
                    this.OrderViewModel.StopLossValue = this.txtStopLossValue.Text;
                    this.udTargetProfit.EditValue = this.txtTargetProfitValue.Text;
                }
                else if (this.OrderViewModel.OrderType == Constants.OrderType.BracketForEquity)
                {
                    // Bracket orders need non-zero target and last traded prices. The limit price
                    // is converted with no empty-text check, and the view model is not updated
                    // here.
                    if (Convert.ToDecimal(this.txtTargetPrice.Text) != decimal.Zero && Convert.ToDecimal(this.txtLastTradedPrice.Text) != decimal.Zero)
                    {
                        OrderPrice bracketPrice = default(OrderPrice);
                        bracketPrice.Price = Convert.ToDecimal(this.txtLimitPrice.Text);
                        bracketPrice.StopLossPrice = Convert.ToDecimal(this.txtStopLossPrice.Text);
                        bracketPrice.TargetPrice = Convert.ToDecimal(this.txtTargetPrice.Text);
                        bracketPrice.TickSize = Convert.ToDecimal(this.txtPriceTickSize.Text);
                        bracketPrice.LastTradedPrice = Convert.ToDecimal(this.txtLastTradedPrice.Text);
                        bracketPrice.LotSize = this.lotSize;

                        decimal calculatedValue = OrderPrice.GetTargetProfit(bracketPrice);
                        this.txtTargetProfitValue.Text = calculatedValue.ToString();
                        calculatedValue = OrderPrice.GetStopLoss(bracketPrice);
                        this.txtStopLossValue.Text = calculatedValue.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(CommonMessages.ExceptionRetrievingValues, ex.Message));
            }
        }

        /// <summary>
        /// Handles the Click event of the linkVTD control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void linkVTD_Click(object sender, RoutedEventArgs e)
        {
            if (this.LinksData != null)
            {
                this.LinksData(Constants.LinkName.VTDArticle, Constants.BrowserOption.Browser);
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the NumericUpDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NumericUpDown_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ShowToolTipForTargetProfit();
        }
    }
}
