using System;
using System.Collections.Generic;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl
    {
        #region Verification

        /// <summary>
        /// A stock code is required only for Intraday and Investment calls. Every call needs at
        /// least one receiver and at least one channel selected.
        /// </summary>
        bool VerifyStockDetailsAndSenderType(ref string errorMessage, out System.Windows.Controls.Control controlToFocus)
        {
            try
            {
                errorMessage = string.Empty;
                if (cbRecommendation.SelectedItem.ToString().ToUpper() == "INTRADAY" || cbRecommendation.SelectedItem.ToString().ToUpper() == "INVESTMENT")
                {
                    if (string.IsNullOrEmpty(StockCode.Text)) { errorMessage = "Please select a valid stock code"; controlToFocus = StockCode; return false; }
                }

                if (lbSendToUsers.SelectedItems.Count.Equals(0)) { errorMessage = "Please select atleast one receiver from \"Send to users\""; controlToFocus = lbSendToUsers; return false; }
                if (lbChannelTypes.SelectedItems.Count.Equals(0)) { errorMessage = "Please select atleast one receiver from \"Channel types\""; controlToFocus = lbChannelTypes; return false; }
                
                controlToFocus = null;
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
                controlToFocus = null;
                return false;
            }
        }
        /// <summary>
        /// Checks a two-stock pair call. Each stock has its price, its limits and an optional
        /// trigger. At most one of the two stocks may carry a trigger.
        /// </summary>
        bool VerifyPairCall(ref string errorMessage, out System.Windows.Controls.Control controlToFocus)
        {
            try
            {
                errorMessage = string.Empty;
                if (string.IsNullOrEmpty(PairFirstStock.Text.Trim())) { errorMessage = "First stock code can not be blank"; controlToFocus = PairFirstStock; return false; }
                if (string.IsNullOrEmpty(PairSecondStock.Text)) { errorMessage = "Second stock code can not be blank"; controlToFocus = PairSecondStock; return false; }
                // This is an exact, case-sensitive string comparison, so codes that differ only in
                // case or surrounding spaces count as different stocks.
                if (PairFirstStock.Text == PairSecondStock.Text) { errorMessage = "First and second stock codes can not be the same"; controlToFocus = PairFirstStock; return false; }
                if (PairFirstPrice.Text.Length == 0) { errorMessage = "First price can not be blank"; controlToFocus = PairFirstPrice; return false; }

                double dFirstLowLimit = 0;
                if (!double.TryParse(PairFirstLowLimit.Text, out dFirstLowLimit))
                {
                    errorMessage = "";
                    controlToFocus = PairFirstLowLimit;
                    return true;
                }
                double dFirstPrice = 0;
                // The parse result is not used. A price that will not parse stays 0 and goes on to
                // the limit comparison as 0.
                bool blnFirstPrice = double.TryParse(PairFirstPrice.Text, out dFirstPrice);
                if (dFirstPrice < dFirstLowLimit) { errorMessage = "First price should be greater than or equal to its low limit"; controlToFocus = PairFirstPrice; return false; }
                double dFirstHighLimit = 0;
                if (!double.TryParse(PairFirstHighLimit.Text, out dFirstHighLimit))
                {
                    errorMessage = "";
                    controlToFocus = PairFirstHighLimit;
                    return true;
                }
                int iFirstTriggerType = 0;
                bool blnFirstTriggerType = int.TryParse(PairFirstTriggerType.Text, out iFirstTriggerType);
                double dFirstTrigger = 0;
                bool blnFirstTrigger = double.TryParse(PairFirstTrigger.Text, out dFirstTrigger);
                // A trigger type above 0 requires a trigger price at or above the first stock's
                // high limit.
                if (iFirstTriggerType > 0)
                {
                    if (PairFirstTrigger.Text.Trim().Length == 0) { errorMessage = "First trigger price can not be blank"; controlToFocus = PairFirstTrigger; return false; }
                    if (dFirstTrigger < dFirstHighLimit) { errorMessage = "First trigger price should be greater than or equal to its high limit"; controlToFocus = PairFirstTrigger; return false; }
                }
                else if (PairFirstTrigger.Text.Length > 0 && dFirstTrigger != 0) { errorMessage = "First trigger price cannot be applied without trigger type"; controlToFocus = PairFirstTrigger; return false; }

                if (string.IsNullOrEmpty(PairRatio.Text)) { errorMessage = "Ratio can not be blank"; controlToFocus = PairRatio; return false; }
                if (PairSecondPrice.Text.Length == 0) { errorMessage = "Second price can not be blank"; controlToFocus = PairSecondPrice; return false; }

                double dSecondHighLimit = 0;
                if (!double.TryParse(PairSecondHighLimit.Text, out dSecondHighLimit))
                {
                    errorMessage = "";
                    controlToFocus = PairSecondHighLimit;
                    return true;
                }
                double dSecondPrice = 0;
                bool blnSecondPrice = double.TryParse(PairSecondPrice.Text, out dSecondPrice);
                if (dSecondPrice <= 0) { errorMessage = "Second price should be greater than zero"; controlToFocus = PairSecondPrice; return false; }
                if (dSecondPrice > dSecondHighLimit) { errorMessage = "Second price should be lesser than or equal to its high limit"; controlToFocus = PairSecondPrice; return false; }
                double dSecondLowLimit = 0;
                if (!double.TryParse(PairSecondLowLimit.Text, out dSecondLowLimit))
                {
                    errorMessage = "";
                    controlToFocus = PairSecondLowLimit;
                    return true;
                }
                int iSecondTriggerType = 0;
                bool blnSecondTriggerType = int.TryParse(PairSecondTriggerType.Text, out iSecondTriggerType);
                double dSecondTrigger = 0;
                bool blnSecondTrigger = double.TryParse(PairSecondTrigger.Text, out dSecondTrigger);
                if (iSecondTriggerType > 0)
                {
                    if (PairSecondTrigger.Text.Trim().Length == 0) { errorMessage = "Second trigger price can not be blank"; controlToFocus = PairSecondTrigger; return false; }
                    if (dSecondTrigger <= 0) { errorMessage = "Second trigger price should be greater than zero"; controlToFocus = PairSecondTrigger; return false; }
                    if (dSecondTrigger > dSecondLowLimit) { errorMessage = "Second trigger price should be lesser than or equal to its low limit"; controlToFocus = PairSecondTrigger; return false; }
                }
                else if (PairSecondTrigger.Text.Length > 0 && dSecondTrigger != 0) { errorMessage = "Second trigger price cannot be applied without trigger type"; controlToFocus = PairSecondTrigger; return false; }

                // Only one stock may carry a trigger type. The trigger price text is then checked
                // the same way.
                if (iFirstTriggerType > 0 && iSecondTriggerType > 0) { errorMessage = "Trigger type can be applied to only one stock"; controlToFocus = PairSecondTriggerType; return false; }
                if (PairFirstTrigger.Text.Length != 0)
                {
                    if (PairSecondTrigger.Text.Length != 0)
                    {
                        // A text of "0" counts as no trigger, so only two non-zero trigger texts
                        // are rejected.
                        if (PairFirstTrigger.Text.Trim() != "0")
                        {
                            if (PairSecondTrigger.Text.Trim() != "0")
                            {
                                errorMessage = "Trigger price can be applied to only one stock";
                                controlToFocus = PairSecondTrigger;
                                return false;
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(PairCallName.Text)) { errorMessage = "Call name can not be blank"; controlToFocus = PairCallName; return false; }
                if (string.IsNullOrEmpty(txtCallMsg.Text)) { errorMessage = "Call message can not be blank"; controlToFocus = txtCallMsg; return false; }

                controlToFocus = null;
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
                controlToFocus = null;
                return false;
            }
        }
        /// <summary>
        /// Checks a bracket call. The first stock is checked like a buy, with its target above the
        /// price and its stop loss below it. The second is checked like a sell, with its target
        /// below the price and its stop loss above it. For example, with a first price of 50, the
        /// first target must be above 50 and the first stop loss below 50.
        /// </summary>
        bool VerifyBracketCall(ref string errorMessage, out System.Windows.Controls.Control controlToFocus)
        {
            try
            {
                errorMessage = string.Empty;
                if (string.IsNullOrEmpty(BracketFirstStock.Text.Trim())) { errorMessage = "First stock code can not be blank"; controlToFocus = BracketFirstStock; return false; }
                if (string.IsNullOrEmpty(BracketSecondStock.Text)) { errorMessage = "Second stock code can not be blank"; controlToFocus = BracketSecondStock; return false; }
                if (BracketFirstStock.Text == BracketSecondStock.Text) { errorMessage = "First and second stock codes can not be the same"; controlToFocus = BracketFirstStock; return false; }
                if (BracketFirstPrice.Text.Length == 0) { errorMessage = "First price can not be blank"; controlToFocus = BracketFirstPrice; return false; }

                double dFirstLowLimit = 0;
                if (!double.TryParse(BracketFirstLowLimit.Text, out dFirstLowLimit))
                {
                    errorMessage = "";
                    controlToFocus = BracketFirstLowLimit;
                    return true;
                }
                double dFirstPrice = 0;
                bool blnFirstPrice = double.TryParse(BracketFirstPrice.Text, out dFirstPrice);
                if (dFirstPrice < dFirstLowLimit) { errorMessage = "First price should be greater than or equal to its low limit"; controlToFocus = BracketFirstPrice; return false; }
                double dFirstHighLimit = 0;
                if (!double.TryParse(BracketFirstHighLimit.Text, out dFirstHighLimit))
                {
                    errorMessage = "";
                    controlToFocus = BracketFirstHighLimit;
                    return true;
                }
                double dFirstTarget = 0;
                if (!string.IsNullOrEmpty(BracketFirstTarget.Text))
                {
                    // A target that will not parse stays 0, so it fails the greater-than-price
                    // comparison.
                    bool blnFirstTarget = double.TryParse(BracketFirstTarget.Text, out dFirstTarget);
                    if (dFirstTarget <= dFirstPrice) { errorMessage = "First target should be greater than first price"; controlToFocus = BracketFirstTarget; return false; }
                }
                double dFirstStopLoss = 0;
                if (!string.IsNullOrEmpty(BracketFirstStopLoss.Text))
                {
                    bool blnFirstStopLoss = double.TryParse(BracketFirstStopLoss.Text, out dFirstStopLoss);
                    if (dFirstStopLoss >= dFirstPrice) { errorMessage = "First stop loss should be lesser than first price"; controlToFocus = BracketFirstStopLoss; return false; }
                }

                if (BracketSecondPrice.Text.Length == 0) { errorMessage = "Second price can not be blank"; controlToFocus = BracketSecondPrice; return false; }
                double dSecondHighLimit = 0;
                if (!double.TryParse(BracketSecondHighLimit.Text, out dSecondHighLimit))
                {
                    errorMessage = "";
                    controlToFocus = BracketSecondHighLimit;
                    return true;
                }
                double dSecondPrice = 0;
                bool blnSecondPrice = double.TryParse(BracketSecondPrice.Text, out dSecondPrice);
                if (dSecondPrice <= 0) { errorMessage = "Second price should be greater than zero"; controlToFocus = BracketSecondPrice; return false; }
                if (dSecondPrice > dSecondHighLimit) { errorMessage = "Second price should be lesser than or equal to its high limit"; controlToFocus = BracketSecondPrice; return false; }
                double dSecondLowLimit = 0;
                if (!double.TryParse(BracketSecondLowLimit.Text, out dSecondLowLimit))
                {
                    errorMessage = "";
                    controlToFocus = BracketSecondLowLimit;
                    return true;
                }
                double dSecondTarget = 0;
                if (!string.IsNullOrEmpty(BracketSecondTarget.Text))
                {
                    // A target that will not parse stays 0. Because the second price is above
                    // zero, a 0 target still passes the lesser-than comparison.
                    bool blnSecondTarget = double.TryParse(BracketSecondTarget.Text, out dSecondTarget);
                    if (dSecondTarget >= dSecondPrice) { errorMessage = "Second target should be lesser than second price"; controlToFocus = BracketSecondTarget; return false; }
                }
                double dSecondStopLoss = 0;
                if (!string.IsNullOrEmpty(BracketSecondStopLoss.Text))
                {
                    bool blnSecondStopLoss = double.TryParse(BracketSecondStopLoss.Text, out dSecondStopLoss);
                    if (dSecondStopLoss <= dSecondPrice) { errorMessage = "Second stop loss should be greater than second price"; controlToFocus = BracketSecondStopLoss; return false; }
                }
                if (string.IsNullOrEmpty(txtCallMsg.Text)) { errorMessage = "Call message can not be blank"; controlToFocus = txtCallMsg; return false; }

                controlToFocus = null;
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
                controlToFocus = null;
                return false;
            }
        }
        #endregion

        #region Event Invokers
        void CloseResearchCall()
        {
            GeneralEvents.RemoveControlHandler(GeneralEvents.Reference, this, "Research Call", false);
        }
        #endregion
        /// <summary>
        /// This runs when the recommendation changes, but the colour and entry depend on the buy or
        /// sell index. In update mode the entry is cleared. For indices 0 and 1 it is then
        /// prefilled with the buy or sell rate, and for 2 and 3 it is left blank.
        /// </summary>
        private void cbRecommendation_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cbBUYSell.SelectedIndex == 0)
            {
                this.Background = Brushes.LightGreen;
                if (_mInUpdateMode)
                {
                    EntryLow.Clear();
                    EntryHigh.Clear();
                    EntryLow.Text = GetRateString(_mBuyRate);
                    return;
                }
            }
            else if (cbBUYSell.SelectedIndex == 1)
            {
                this.Background = Brushes.LightPink;
                if (_mInUpdateMode)
                {
                    EntryLow.Clear();
                    EntryHigh.Clear();
                    EntryLow.Text = GetRateString(_mSellRate);
                    return;
                }
            }
            else if (cbBUYSell.SelectedIndex == 2)
            {
                this.Background = Brushes.LightGreen;
                if (_mInUpdateMode)
                {
                    EntryLow.Clear();
                    EntryHigh.Clear();
                    return;
                }
            }
            else if (cbBUYSell.SelectedIndex == 3)
            {
                this.Background = Brushes.LightPink;
                if (_mInUpdateMode)
                {
                    EntryLow.Clear();
                    EntryHigh.Clear();
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps the "All" item in step with the other items. Selecting All selects every item.
        /// Selecting every other item adds All. Removing any item removes All.
        /// </summary>
        private void lbSendToUsers_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1)
            {
                if (!_mInSenderTypeSelectionChanged)
                {
                    if (e.AddedItems[0].ToString() == "All")
                    {
                        // SelectAll raises this handler again with several added items at once, so
                        // the single-item branches do not act on it.
                        lbSendToUsers.SelectAll();
                    }
                    else if (lbSendToUsers.SelectedItems.Count == lbSendToUsers.Items.Count - 1)
                    {
                        if (!lbSendToUsers.SelectedItems.Contains("All"))
                        {
                            // The flag marks the selection change caused by adding All. The nested
                            // event then clears the flag and returns without acting.
                            _mInSenderTypeSelectionChanged = true;
                            lbSendToUsers.SelectedItems.Add("All");
                        }
                    }
                }
                else
                {
                    _mInSenderTypeSelectionChanged = false;
                    return;
                }
            }
            if (e.RemovedItems.Count == 1)
            {
                if (!_mInSenderTypeSelectionRemoved)
                {
                    if (e.RemovedItems[0].ToString() == "All")
                    {
                        // UnselectAll raises the handler with many removed items at once, so the
                        // single-item branch ignores that call.
                        lbSendToUsers.UnselectAll();
                    }
                    else if (lbSendToUsers.SelectedItems.Contains("All"))
                    {
                        // The flag marks the selection change caused by removing All, so the
                        // nested event resets it and returns.
                        _mInSenderTypeSelectionRemoved = true;
                        lbSendToUsers.SelectedItems.Remove("All");
                    }
                }
                else
                {
                    _mInSenderTypeSelectionRemoved = false;
                    return;
                }
            }
            // Both flags are cleared after any event that the flags did not suppress, so a
            // leftover flag cannot swallow the next real click.
            _mInSenderTypeSelectionChanged = false;
            _mInSenderTypeSelectionRemoved = false;
        }

        /// <summary>
        /// This applies the same "All" rules as the users list. It shares the same two flags, so
        /// the two lists must not change their selections inside each other's handlers.
        /// </summary>
        private void lbChannelTypes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1)
            {
                if (!_mInSenderTypeSelectionChanged)
                {
                    if (e.AddedItems[0].ToString() == "All")
                    {
                        lbChannelTypes.SelectAll();
                    }
                    else if (lbChannelTypes.SelectedItems.Count == lbChannelTypes.Items.Count - 1)
                    {
                        if (!lbChannelTypes.SelectedItems.Contains("All"))
                        {
                            _mInSenderTypeSelectionChanged = true;
                            lbChannelTypes.SelectedItems.Add("All");
                        }
                    }
                }
                else
                {
                    _mInSenderTypeSelectionChanged = false;
                    return;
                }
            }
            if (e.RemovedItems.Count == 1)
            {
                if (!_mInSenderTypeSelectionRemoved)
                {
                    if (e.RemovedItems[0].ToString() == "All")
                    {
                        lbChannelTypes.UnselectAll();
                    }
                    else if (lbChannelTypes.SelectedItems.Contains("All"))
                    {
                        _mInSenderTypeSelectionRemoved = true;
                        lbChannelTypes.SelectedItems.Remove("All");
                    }
                }
                else
                {
                    _mInSenderTypeSelectionRemoved = false;
                    return;
                }
            }
            _mInSenderTypeSelectionChanged = false;
            _mInSenderTypeSelectionRemoved = false;
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

    }
}
