/*
 * Handlers for the buy and sell sides of a research call panel, for its market-depth links, an LTP
 * button on the sell side and a stoploss key filter. Each depth handler checks that the price and
 * scrip boxes have text and that a scrip name has been stored for that side, then calls the
 * matching GetDepthAndUpdateStaticBlock method with that side's exchange segment and scrip name
 * and moves focus to the depth value box. Both depth handlers set the shared
 * _isButtonPressedForMktDepthAdjCC flag to true just before that call and back to false after it.
 * Every handler except the key filter catches exceptions and logs them instead of rethrowing.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for ResearchCallControl.xaml
    /// </summary>
    public partial class ResearchCallControl : UserControl
    {
        #region Event handlers

        private void lnkMktDepthAdjBuyCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Either box being empty stops the request with a warning, and focus goes back to
                // the scrip box so the user can subscribe first.
                if (string.IsNullOrEmpty(txtPriceBuyCC.Text) || string.IsNullOrEmpty(txtScripBuyCC.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show(CustomControlsResources.Subscribe_Scrip_First, "Tiger Trade", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    txtScripBuyCC.Focus();
                    return;
                }

                // Text in the scrip box is not enough on its own: the stored scrip name must also
                // be set, or no depth is requested.
                if (string.IsNullOrEmpty(_scripNameBuyCC))
                {
                    CustomMessageBox.CustomMessageBox.Show(CustomControlsResources.Select_Scrip_CC, "Tiger Trade", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                _isButtonPressedForMktDepthAdjCC = true;
                if (_isButtonPressedForMktDepthAdjCC)
                {
                    GetDepthAndUpdateStaticBlockBuyCC(_exchangeSegmentBuyCC, _scripNameBuyCC);
                    mktDepthAdjBuyCCPTValue.Focus();
                }

                _isButtonPressedForMktDepthAdjCC = false;
            }
            catch (Exception ex)
            {
                // The error is logged with the full exception text and stack trace, and the click
                // then ends quietly.
                GeneralEvents.Reference.LogError(this, EventDescriptions.Reference + ex.GetFullException(), ex.StackTrace);
            }
        }
        private void btnLTPRefPTSellCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing happens unless the sell scrip box has text and a Tag.
                if (string.IsNullOrEmpty(txtScripSellCC.Text)) return;
                if (txtScripSellCC.Tag == null) return;
                // The Tag is read as two values separated by '/'. For example, "120.5 / 118" gives
                // "120.5" and "118" after trimming. A Tag with no '/' has no second part, so the
                // index throws and the catch below logs it.
                string[] ltpRefPTValue = (txtScripSellCC.Tag.ToString().Split('/'));
                SetValueInStaticBlockSellCC(ltpRefPTValue[0].Trim(), ltpRefPTValue[1].Trim());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex);
            }
        }
        private void lnkMktDepthAdjSellCC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtPriceSellCC.Text) || string.IsNullOrEmpty(txtScripSellCC.Text))
                {
                    CustomMessageBox.CustomMessageBox.Show(CustomControlsResources.Subscribe_Scrip_First, "Tiger Trade", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    txtScripSellCC.Focus();
                    return;
                }

                // This check mirrors the buy side, using the sell side's stored scrip name.
                if (string.IsNullOrEmpty(_scripNameSellCC))
                {
                    CustomMessageBox.CustomMessageBox.Show(CustomControlsResources.Select_Scrip_CC, "Tiger Trade", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                _isButtonPressedForMktDepthAdjCC = true;
                if (_isButtonPressedForMktDepthAdjCC)
                {
                    GetDepthAndUpdateStaticBlockSellCC(_exchangeSegmentSellCC, _scripNameSellCC);
                    mktDepthAdjSellCCPTValue.Focus();
                }

                _isButtonPressedForMktDepthAdjCC = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, EventDescriptions.Reference + ex.GetFullException(), ex.StackTrace);
            }
        }

        private void txtStoplossBuyCC_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the buy stoploss box go to KeyBoardEvents.EnableDecimal together with
            // the event args, so that method decides which keys are accepted.
            KeyBoardEvents.EnableDecimal(sender as TextBox, e);
        }
        #endregion

    }
}
