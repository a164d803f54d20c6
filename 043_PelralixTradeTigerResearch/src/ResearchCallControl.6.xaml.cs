using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.ResearchDataTypes;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Research;
using TTMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl : UserControl
    {
        public void DisplayCallWindow(string callType)
        {
            try
            {
                LogControlOpened();

                // Every reset below must run before the research type is read, so a call loaded
                // earlier leaves no details, scrip state or disabled buttons behind.
                pnlCallDetails.Children.Clear();
                txtCallDescription.Clear();
                // -1 means no tick position has been picked yet for the new call.
                tickPosition = -1;
                callLoaded = null;
                isMarketDepth = false;

                callID = string.Empty;
                selectedCallType = string.Empty;
                exchangeCode = string.Empty;
                productType = string.Empty;
                researchDate = string.Empty;
                enteredBy = string.Empty;

                // Controls are re-enabled here because the ResearchMis branch disables them and
                // nothing else turns them back on between calls.
                cmbExchangeCode.IsEnabled = true;
                tbBuySell.IsEnabled = true;
                btnBuyScripCC.IsEnabled = true;
                btnLTPRefPTBuy.IsEnabled = true;
                btnSellScrip.IsEnabled = true;
                btnLTPRefPTSell.IsEnabled = true;
                txtValidityDate.IsEnabled = true;
                tickImage.Visibility = Visibility.Visible;

                // If the call type maps to no research type, only the reset above takes effect and
                // the panel keeps its current layout.
                var researchType = EnumListBuilder.GetResearchType(callType);

                if (researchType != null)
                {
                    // Research types other than the two listed fall through untouched, so they
                    // keep the reset state with every order control enabled.
                    switch (researchType)
                    {

                        case ResearchTypeEnums.ResearchChecklist:
                            CollapseRightPanelControls();
                            // Checklist calls only carry remarks, so the order buttons are hidden
                            // whatever exchange is selected.
                            grdOrderActions.Visibility = Visibility.Collapsed;
                            txtChecklistRemarks.Clear();
                            break;

                        case ResearchTypeEnums.ResearchMis:
                            // The layout is built first, and only then are the controls locked.
                            // Otherwise the exchange layout would switch some of them, such as
                            // tickImage, back on.
                            CollapseRightPanelControls();

                            // A ResearchMis call is display-only: exchange, buy/sell switching and
                            // the quote buttons are locked so the call's values cannot be changed.
                            cmbExchangeCode.IsEnabled = false;
                            tbBuySell.IsEnabled = false;
                            btnBuyScripCC.IsEnabled = false;
                            btnSellScripCC.IsEnabled = false;
                            btnLTPRefPTBuy.IsEnabled = false;
                            btnSellScrip.IsEnabled = false;
                            btnLTPRefPTSell.IsEnabled = false;
                            tickImage.IsEnabled = false;

                            // The exchange is read after the layout is applied. Order actions stay
                            // hidden for the NSECD, MCXCOMM and NCDEXFUT segments and are shown
                            // for every other or null selection.
                            var exchange = Utility.KillNull(cmbExchangeCode.SelectedItem);
                            if (exchange != null
                                && (exchange == Constants.WS_EXCHANGE_NSECD
                                    || exchange == Constants.WS_EXCHANGE_MCXCOMM
                                    || exchange == Constants.WS_EXCHANGE_NCDEXFUT))
                            {
                                grdOrderActions.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                grdOrderActions.Visibility = Visibility.Visible;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }
        /// <summary>
        /// Shows the order fields that fit the selected exchange segment and asks the host window
        /// for a matching height. A segment not listed in the switch keeps only the defaults set
        /// before it.
        /// </summary>
        private void CollapseRightPanelControls()
        {
            try
            {
                // These defaults are applied before the exchange check so that an empty selection
                // still leaves a consistent day-validity layout.
                LogControlOpened();

                // The extra limits row is collapsed by default; only the NCDEXFUT layout opens it
                // again.
                AdditionalLimitRow2.Height = new GridLength(0);
                cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                txtValidityDate.IsReadOnly = true;
                txtValidityDate.Text = GeneralHelper.GetDefaultValidityDate();
                lblBuySell.Visibility = Visibility.Visible;
                tbBuySell.Visibility = Visibility.Visible;
                lblExchangeNote.Visibility = Visibility.Hidden;
                chkAfterMarket.IsEnabled = true;
                btnLTPRefPTBuy.IsEnabled = true;

                var exchange = Utility.KillNull(cmbExchangeCode.SelectedItem);
                // With no exchange selected, the method stops here and the grids keep whatever
                // visibility they had before.
                if (exchange == null)
                {
                    return;
                }

                switch (exchange)
                {
                    case ExchangeCodes.RegularWithoutDisclosure:
                    case ExchangeCodes.Regular1:
                    case ExchangeCodes.RegularWithNote:
                    case ExchangeCodes.Regular2:
                    case ExchangeCodes.Regular3:
                    case ExchangeCodes.Regular4:
                    case ExchangeCodes.Regular5:
                    case ExchangeCodes.Regular6:
                    case ExchangeCodes.Regular7:
                    case ExchangeCodes.Regular8:
                    case ExchangeCodes.Regular9:
                    case ExchangeCodes.Regular10:
                    case ExchangeCodes.Regular11:
                    case ExchangeCodes.Regular12:
                        // The selected item is read again and trimmed, so a value padded with
                        // spaces still matches. Of the regular segments, only
                        // RegularWithoutDisclosure takes no disclosed quantity.
                        if (Utility.KillNull(cmbExchangeCode.SelectedItem).Trim() == ExchangeCodes.RegularWithoutDisclosure)
                        {
                            txtDisclosedQuantity.IsEnabled = false;
                        }
                        else
                        {
                            txtDisclosedQuantity.IsEnabled = true;
                        }

                        // Only RegularWithNote shows the exchange note. The defaults above hide it
                        // for every other segment.
                        if (Utility.KillNull(cmbExchangeCode.SelectedItem).Trim() == ExchangeCodes.RegularWithNote)
                        {
                            lblExchangeNote.Visibility = Visibility.Visible;
                        }

                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        tickImage.IsEnabled = true;
                        // Validity is fixed to the day here, so the date box is skipped when
                        // tabbing.
                        txtValidityDate.Focusable = false;
                        if (hostWindow != null)
                        {
                            // All single-form layouts ask the host for 248 with 0. Contract
                            // layouts use 344 with 1, and the alternate-order layouts use 550 with
                            // 2. A new case should reuse the pair of the layout it resembles.
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // NCDEXFUT takes lot details and a plain day order. Trigger, target, stop loss
                    // and disclosed quantity are all locked, and the extra limits row is sized to
                    // its content.
                    case Constants.WS_EXCHANGE_NCDEXFUT:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdLotInfo.Visibility = Visibility.Visible;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        // The lot captions differ between NCDEXFUT and Limited1, so each case sets
                        // its own text rather than relying on the last one shown.
                        lblLotCaption.Text = ResearchConstants.FirstCaptionA;
                        lblLotValueCaption.Text = ResearchConstants.SecondCaptionA;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = false;
                        txtValidityDate.Focusable = false;
                        AdditionalLimitRow2.Height = new GridLength(1, GridUnitType.Auto);
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // Limited1 matches the NCDEXFUT layout, except for the captions and the extra
                    // limits row, which stays collapsed.
                    case ExchangeCodes.Limited1:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        lblLotCaption.Text = ResearchConstants.FirstCaptionB;
                        lblLotValueCaption.Text = ResearchConstants.SecondCaptionB;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = false;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // The derivative segments show lot details but hide the lot info grid, and
                    // they keep all price and quantity fields editable.
                    case ExchangeCodes.Derivative1:
                    case ExchangeCodes.Derivative2:
                    case ExchangeCodes.Derivative3:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Visible;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtValidityDate.Focusable = false;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        txtDisclosedQuantity.IsEnabled = true;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        grdLotInfo.Visibility = Visibility.Collapsed;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 248, 0);
                        }
                        break;

                    // Option1 picks a contract and contract type instead of lot details, and only
                    // the quote tick stays active among the extra inputs.
                    case ExchangeCodes.Option1:
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Visible;
                        cmbContract.Visibility = Visibility.Visible;
                        lblContractType.Visibility = Visibility.Visible;
                        cmbContractType.Visibility = Visibility.Visible;
                        cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                        txtValidityDate.Focusable = false;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        txtTriggerPrice.IsEnabled = false;
                        txtTargetPrice.IsEnabled = false;
                        txtStopLoss.IsEnabled = false;
                        txtDisclosedQuantity.IsEnabled = false;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 344, 1);
                        }
                        break;

                    case Constants.WS_EXCHANGE_NSECD:
                    case ExchangeCodes.Commodity1:
                    case Constants.WS_EXCHANGE_MCXCOMM:
                        // These three segments share one layout. NSECD and MCXCOMM use their own
                        // validity with a date typed by the user, so the box is cleared and made
                        // editable. Commodity1 falls back to a read-only day validity.
                        var selectedExchange = Utility.KillNull(cmbExchangeCode.SelectedItem).Trim();
                        if (selectedExchange == Constants.WS_EXCHANGE_NSECD || selectedExchange == Constants.WS_EXCHANGE_MCXCOMM)
                        {
                            cmbValidity.SelectedItem = ResearchConstants.CommodityValidity;
                            txtValidityDate.IsReadOnly = false;
                            txtValidityDate.Text = string.Empty;
                            txtValidityDate.Focusable = true;
                        }
                        else
                        {
                            cmbValidity.SelectedItem = Constants.TT_VALIDITY_DAY;
                            txtValidityDate.IsReadOnly = true;
                            txtValidityDate.Focusable = false;
                        }

                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Visible;
                        grdOrderEntry.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Visible;
                        cmbContract.Visibility = Visibility.Visible;
                        // The contract is shown for reference here but cannot be changed.
                        cmbContract.IsEnabled = false;
                        lblContractType.Visibility = Visibility.Visible;
                        cmbContractType.Visibility = Visibility.Visible;
                        tickImage.Visibility = Visibility.Visible;
                        tickImage.IsEnabled = true;
                        txtTriggerPrice.IsEnabled = true;
                        txtTargetPrice.IsEnabled = true;
                        txtStopLoss.IsEnabled = true;
                        txtDisclosedQuantity.IsEnabled = true;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 344, 1);
                        }
                        break;

                    case ExchangeCodes.Special1:
                        // The special segments place orders through an alternate grid. The
                        // buy/sell toggle and the normal entry and summary grids are hidden, and
                        // the order mode is reset to its default each time.
                        lblBuySell.Visibility = Visibility.Collapsed;
                        tbBuySell.Visibility = Visibility.Collapsed;
                        grdAlternateOrderA.Visibility = Visibility.Visible;
                        grdAlternateOrderB.Visibility = Visibility.Collapsed;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Collapsed;
                        txtValidityDate.Focusable = false;
                        cmbOrderMode.SelectedItem = ResearchConstants.DefaultOrderMode;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 550, 2);
                        }
                        break;

                    // Special2 matches Special1 but shows the second alternate grid instead of the
                    // first.
                    case ExchangeCodes.Special2:
                        lblBuySell.Visibility = Visibility.Collapsed;
                        tbBuySell.Visibility = Visibility.Collapsed;
                        grdAlternateOrderA.Visibility = Visibility.Collapsed;
                        grdAlternateOrderB.Visibility = Visibility.Visible;
                        grdLotDetails.Visibility = Visibility.Hidden;
                        lblContract.Visibility = Visibility.Hidden;
                        cmbContract.Visibility = Visibility.Hidden;
                        lblContractType.Visibility = Visibility.Hidden;
                        cmbContractType.Visibility = Visibility.Collapsed;
                        grdOrderSummary.Visibility = Visibility.Collapsed;
                        grdOrderEntry.Visibility = Visibility.Collapsed;
                        txtValidityDate.Focusable = false;
                        cmbOrderMode.SelectedItem = ResearchConstants.DefaultOrderMode;
                        if (hostWindow != null)
                        {
                            hostWindow.AdjustHeight(this, 550, 2);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }
        /// <summary>
        /// Opens market depth for the buy scrip already resolved into buyExchange and buyScripCode.
        /// An empty scrip box shows a warning and puts focus back on it.
        /// </summary>
        private void lnkBuyMktDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScrip.Text))
                {
                    var dialogResult = TTMessageBox.ShowSnackbarOklMessageBox(Constants.MessageIdForNoQuoteScipFoundMessage, GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtBuyScrip.Focus();
                    return;
                }

                // The flag is true only while market depth is being shown and is cleared again
                // afterwards.
                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(buyExchange, buyScripCode);
                    // Focus moves to quantity so an order can be typed straight after reading the
                    // depth.
                    txtBuyQuantity.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkBuyMktDepth_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sell-side counterpart of the buy depth link, using the resolved sell exchange and scrip
        /// code.
        /// </summary>
        private void lnkSellMktDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScrip.Text))
                {
                    var dialogResult = TTMessageBox.ShowSnackbarOklMessageBox(Constants.MessageIdForNoQuoteScipFoundMessage, GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtSellScrip.Focus();
                    return;
                }

                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(sellExchange, sellScripCode);
                    txtSellQuantity.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkSellMktDepth_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The adjustment leg needs both its own scrip and the main sell scrip. Depth is always
        /// requested on the adjustment exchange, not on the selected one.
        /// </summary>
        private void lnkMktDepthAdjSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScripAdj.Text) || string.IsNullOrEmpty(txtSellScrip.Text))
                {
                    var dialogResult = TTMessageBox.ShowSnackbarOklMessageBox(BasketOrderConstant.MessageIdForNoQuoteScipFoundMessage, GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtSellScrip.Focus();
                    return;
                }

                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(ResearchConstants.AdjustmentExchange, sellAdjScripCode);
                    txtSellQuantityAdj.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkMktDepthAdjSell_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Buy-side adjustment depth follows the same rule: both scrip boxes must be filled.
        /// </summary>
        private void lnkMktDepthAdjBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScripAdj.Text) || string.IsNullOrEmpty(txtBuyScrip.Text))
                {
                    var dialogResult = TTMessageBox.ShowSnackbarOklMessageBox(Constants.MessageIdForNoQuoteScipFoundMessage, GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtBuyScrip.Focus();
                    return;
                }

                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(ResearchConstants.AdjustmentExchange, buyAdjScripCode);
                    txtBuyQuantityAdj.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkMktDepthAdjBuy_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts come from the shared action map for this module, so changing a key binding
            // there changes this mapping too.
            var action = ActionHandler.GetInstance().GetAction(e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.ResearchCall);
            switch (action)
            {
                case Constants.ActionName.ACTION_14: //To Show Buy Mode.
                    {
                        // Tab index 0 is buy and index 1 is sell. Reordering the tabs in the
                        // layout would swap what these shortcuts select.
                        tbBuySell.SelectedIndex = 0;
                        e.Handled = true;
                        break;
                    }
                case Constants.ActionName.ACTION_15: //To Show Sell Mode.
                    {
                        tbBuySell.SelectedIndex = 1;
                        e.Handled = true;
                        break;
                    }
                // Keys that do not match are left unhandled so they keep reaching parent handlers.
                default: { e.Handled = false; break; }
            }
        }

        private void btnLTPRefNormal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A scrip that has text but no tag has not been resolved yet, so no quote is
                // requested.
                if (string.IsNullOrEmpty(txtScripNormal.Text) || txtScripNormal.Tag == null)
                {
                    return;
                }

                // The tag holds exchange and scrip code joined by an underscore. For example,
                // "EX_500" splits into exchange "EX" and scrip "500", and both parts are trimmed
                // before the quote request.
                var exch = Utility.KillNull(txtScripNormal.Tag).Split(Constants.TT_UNDERSCORE.ToCharArray());
                // Only the normal-scrip refresh marks the tick as clicked; the buy and sell
                // refreshes leave that flag untouched.
                tickClicked = true;
                GetQuote(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Refreshes the quote for the resolved buy scrip, using the same tag format as the normal
        /// scrip.
        /// </summary>
        private void btnLTPRefPTBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScrip.Text) || txtBuyScrip.Tag == null)
                {
                    return;
                }

                var exch = Utility.KillNull(txtBuyScrip.Tag).Split(Constants.TT_UNDERSCORE.ToCharArray());
                GetQuote(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Refreshes the quote for the resolved sell scrip, using the same tag format.
        /// </summary>
        private void btnLTPRefPTSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScrip.Text) || txtSellScrip.Tag == null)
                {
                    return;
                }

                var exch = Utility.KillNull(txtSellScrip.Tag).Split(Constants.TT_UNDERSCORE.ToCharArray());
                GetQuote(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// The notice type must be set before the dialog is shown so it opens on the buy side. If
        /// no dialog exists, only the notice type changes.
        /// </summary>
        private void btnBuyScripCC_Click(object sender, RoutedEventArgs e)
        {
            noticeType = Constants.DefaultBuySell;
            if (ccOrderDialog != null)
            {
                ccOrderDialog.Show();
            }
        }

        /// <summary>
        /// Shows buy-side depth in the CC layout. It reuses the buy exchange and scrip code fields
        /// shared with the normal buy panel.
        /// </summary>
        private void lnkBuyMktDepthCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScripCC.Text))
                {
                    var result = TTMessageBox.ShowSnackbarOklMessageBox("No Quote found for this Scrip!", GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtBuyScripCC.Focus();
                    return;
                }
                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(buyExchange, buyScripCode);
                    txtBuyQuantityCC.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkBuyMktDepthCC_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as the buy button, but it opens the dialog on the sell side.
        /// </summary>
        private void btnSellScripCC_Click(object sender, RoutedEventArgs e)
        {
            noticeType = Constants.DefaultSell;
            if (ccOrderDialog != null)
            {
                ccOrderDialog.Show();
            }
        }

        /// <summary>
        /// Shows sell-side depth in the CC layout, reusing the shared sell exchange and scrip code.
        /// </summary>
        private void lnkSellMktDepthCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScripCC.Text))
                {
                    var result = TTMessageBox.ShowSnackbarOklMessageBox("No Quote found for this Scrip!", GetSnackbarMessageQueue(), TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtSellScripCC.Focus();
                    return;
                }
                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(sellExchange, sellScripCode);
                    txtSellQuantityCC.Focus();
                }

                isMarketDepth = false;
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, this, "lnkSellMktDepthCC_Click: " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes the quote for the CC buy scrip, using the exchange-underscore-scrip tag.
        /// </summary>
        private void btnLTPRefPTBuyCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScripCC.Text) || txtBuyScripCC.Tag == null)
                {
                    return;
                }

                var exch = Utility.KillNull(txtBuyScripCC.Tag).Split(Constants.TT_UNDERSCORE.ToCharArray());
                GetQuote(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Passes every key through the shared numeric filter, so the target box accepts only the
        /// input that helper allows.
        /// </summary>
        private void txtTargetBuyCC_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            KeyBoardEvents.EnableNumeric(sender as TextBox, e, false);
        }
    }
}
