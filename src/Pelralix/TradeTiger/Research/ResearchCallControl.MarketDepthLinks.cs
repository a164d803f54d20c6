/*
 * Event handlers for the research call control: market depth links, last-price refresh buttons,
 * keyboard shortcuts that switch between buy and sell tabs, and the CC order dialog buttons. Each
 * depth link first checks that its scrip text box has text, warns and refocuses if not, and
 * otherwise passes exchange and scrip code fields held elsewhere in the class to ShowMarketDepth
 * before moving focus to the matching quantity box. The refresh buttons read an underscore-joined
 * exchange and scrip code from a text box Tag and pass both parts to RequestTickMarketPrice.
 * Exceptions in most handlers are caught and logged, so a failure never reaches the dispatcher.
 */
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
        /// <summary>
        /// Opens market depth for the buy scrip using the buyExchange and buyScripCode fields, not
        /// the text box contents; the text box only gates the call.
        /// </summary>
        private void lnkBuyMktDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScrip.Text))
                {
                    // The returned dialog result is not read; the box only warns before focus
                    // returns to the scrip box.
                    var dialogResult = TTMessageBox.Show(Constants.MessageIdForNoQuoteScipFoundMessage, Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtBuyScrip.Focus();
                    return;
                }

                // isMarketDepth is true only while ShowMarketDepth runs, so the check below always
                // passes here; if ShowMarketDepth throws, the catch runs and the reset to false is
                // skipped, leaving the flag true.
                isMarketDepth = true;

                if (isMarketDepth)
                {
                    ShowMarketDepth(buyExchange, buyScripCode);
                    // Focus moves to the quantity box only after the depth view has been
                    // requested.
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
        /// Sell-side twin of the buy depth link, driven by sellExchange and sellScripCode.
        /// </summary>
        private void lnkSellMktDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScrip.Text))
                {
                    var dialogResult = TTMessageBox.Show(Constants.MessageIdForNoQuoteScipFoundMessage, Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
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
        /// For the adjustment leg both the adjustment scrip box and the main sell scrip box must
        /// have text; if either is empty, focus goes to the main sell scrip box, not the adjustment
        /// one.
        /// </summary>
        private void lnkMktDepthAdjSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScripAdj.Text) || string.IsNullOrEmpty(txtSellScrip.Text))
                {
                    var dialogResult = TTMessageBox.Show(Constants.MessageIdForNoQuoteScipFoundMessage, Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
                    txtSellScrip.Focus();
                    return;
                }

                isMarketDepth = true;

                if (isMarketDepth)
                {
                    // The adjustment leg always uses the fixed
                    // ResearchConstants.AdjustmentExchange, whatever exchange the main sell leg
                    // uses.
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
        /// Buy-side twin of the adjustment depth link, using buyAdjScripCode and returning focus to
        /// the main buy scrip box on empty input.
        /// </summary>
        private void lnkMktDepthAdjBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScripAdj.Text) || string.IsNullOrEmpty(txtBuyScrip.Text))
                {
                    var dialogResult = TTMessageBox.Show(Constants.MessageIdForNoQuoteScipFoundMessage, Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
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

        /// <summary>
        /// Maps the pressed key and modifier state to an action name through the user's
        /// ResearchCall key bindings, so the shortcuts follow whatever keys the user has assigned.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            var action = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.ResearchCall);
            switch (action)
            {
                case Constants.ActionName.ACTION_14: //To Show Buy Mode.
                    {
                        // Tab index 0 is the buy tab and index 1 the sell tab; marking the event
                        // handled stops the key from reaching other handlers.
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
                // Unmapped keys stay unhandled so they keep routing to other controls.
                default: { e.Handled = false; break; }
            }
        }

        /// <summary>
        /// Refreshes the last traded price for the normal-mode scrip; nothing happens unless the
        /// box has both text and a Tag.
        /// </summary>
        private void btnLTPRefNormal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtScripNormal.Text) || txtScripNormal.Tag == null)
                {
                    return;
                }

                // The Tag holds exchange and scrip code joined by an underscore: a Tag of "X_ Y"
                // splits into "X" and " Y", and Trim yields "X" and "Y". A Tag with no underscore
                // leaves only one part, so exch[1] throws and the catch logs it.
                var exch = Utility.KillNull(txtScripNormal.Tag).Split(Constants.TT_UNDERSCORE.ToCharArray());
                // Only this normal-mode refresh sets tickClicked before the request; the buy and
                // sell refresh buttons below leave it unchanged.
                tickClicked = true;
                RequestTickMarketPrice(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Same Tag-based refresh as the normal button, reading the buy scrip box.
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
                RequestTickMarketPrice(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Same Tag-based refresh, reading the sell scrip box.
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
                RequestTickMarketPrice(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Records the notice type before showing the dialog, so the dialog opens after noticeType
        /// has been set; if ccOrderDialog is null the click only changes noticeType.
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
        /// The CC buy depth link is gated on the CC scrip box but reuses the same buyExchange and
        /// buyScripCode fields as the plain buy link.
        /// </summary>
        private void lnkBuyMktDepthCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtBuyScripCC.Text))
                {
                    // Unlike the other depth links, this warning passes a literal message text
                    // rather than the shared message constant.
                    var result = TTMessageBox.Show("No Quote found for this Scrip!", Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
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
        /// Sell counterpart that stores Constants.DefaultSell, while the buy button stores
        /// Constants.DefaultBuySell.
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
        /// CC sell depth link, gated on the CC sell scrip box and reusing sellExchange and
        /// sellScripCode.
        /// </summary>
        private void lnkSellMktDepthCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSellScripCC.Text))
                {
                    var result = TTMessageBox.Show("No Quote found for this Scrip!", Constants.ApplicationTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Warning, TTMessageBox.SetButtonFocus.None);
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
        /// Last-price refresh for the CC buy scrip, with the same underscore-split Tag rule and the
        /// same failure when the Tag has no underscore.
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
                RequestTickMarketPrice(exch[0].Trim(), exch[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, Utility.GetCurrentMethodName(), ex);
            }
        }

        /// <summary>
        /// Passes every key press in the CC buy target box to KeyBoardEvents.EnableNumeric, which
        /// decides from the event whether the key is accepted.
        /// </summary>
        private void txtTargetBuyCC_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            KeyBoardEvents.EnableNumeric(sender as TextBox, e, false);
        }
    }
}
