/*
 * Validates the research call form before a call is sent, and keeps the "All" entry of two
 * selection lists in step with the other entries. Each Verify method reads the text of the form's
 * controls, checks it in a fixed order and stops at the first failure. On failure it puts a
 * message in errorMessage and the control to focus in controlToFocus, so the caller can show the
 * message and move focus there. Price comparisons take their direction from cbBUYSell's index:
 * indexes 0 and 2 follow one rule and indexes 1 and 3 the reverse. Exceptions are logged through
 * GeneralEvents and reported as a failure with no control to focus.
 */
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
        /// Checks entry, target and stop loss for a single-stock call and returns true only when
        /// every check passes. Checks run in this order: the update-mode flag, required fields,
        /// number parsing, entry ordering, then target and stop loss positions against the current
        /// price and entry. Example with index 0, current price 100, EntryLow 98, EntryHigh 101:
        /// target 105 passes, because 105 &gt; 100 and 105 &gt; 101. Stop loss 97 passes, because
        /// 97 &lt; 100, 97 &lt; 98 and 97 &lt; 101. Stop loss 99 fails, because 99 is not below
        /// EntryLow 98.
        /// </summary>
        private bool VerifyHighListAndLowList(ref string errorMessage, out System.Windows.Controls.Control controlToFocus)
        {
            // Set only in the Intraday/Investment branch below; for any other recommendation it
            // stays 0.
            int validDays = 0;
            try
            {
                errorMessage = string.Empty;
                // When the flag is false, the method fails before any field is read and sends
                // focus to the root of the control.
                if (!_mInUpdateMode)
                {
                    errorMessage = "Research call control can not be functioned without calling \"InitializeResearchCallControl\" method.";
                    controlToFocus = ucRoot;
                    return false;
                }

                // Entry is required only when both boxes are empty. One filled box is enough here,
                // and the later checks handle which one is used.
                if (string.IsNullOrEmpty(EntryLow.Text) && string.IsNullOrEmpty(EntryHigh.Text)) { errorMessage = "Entry can not be blank"; controlToFocus = EntryLow; return false; }
                // The selected item's text is upper-cased, and for some items also trimmed, before
                // it is compared. For any of these recommendations, target and stop loss become
                // mandatory and the stop loss must parse as a number. If nothing is selected,
                // SelectedItem.ToString() throws, and the catch block returns false with
                // errorMessage left empty.
                if (cbRecommendation.SelectedItem.ToString().ToUpper() == "BOOK PROFIT" || cbRecommendation.SelectedItem.ToString().ToUpper() == "BUY" || cbRecommendation.SelectedItem.ToString().ToUpper() == "OVER BOUGHT" || cbRecommendation.SelectedItem.ToString().ToUpper() == "SELL" || cbRecommendation.SelectedItem.ToString().ToUpper() == "BOOK LOSS" || cbRecommendation.SelectedItem.ToString().ToUpper() == "OVER SOLD" || cbRecommendation.SelectedItem.ToString().ToUpper() == "ACCUMULATE" || cbRecommendation.SelectedItem.ToString().ToUpper() == "WAIT & WATCH" || cbRecommendation.SelectedItem.ToString().Trim().ToUpper() == "BOOK LOSS" || cbRecommendation.SelectedItem.ToString().Trim().ToUpper() == "TAKE POSITION" || cbRecommendation.SelectedItem.ToString().Trim().ToUpper() == "M2M" || cbRecommendation.SelectedItem.ToString().ToUpper() == "AVERAGE")
                {
                    if (string.IsNullOrEmpty(TargetEntry.Text)) { errorMessage = "Target can not be blank"; controlToFocus = TargetEntry; return false; }
                    if (string.IsNullOrEmpty(StopLoss.Text)) { errorMessage = "Stop Loss can not be blank"; controlToFocus = StopLoss; return false; }
                    double dStopLossEntry = 0;
                    if (!double.TryParse(StopLoss.Text, out dStopLossEntry)) { errorMessage = "Enter a valid value for Stop Loss"; controlToFocus = StopLoss; return false; }
                }
                // A second target cannot be given without a first target.
                if (!string.IsNullOrEmpty(TargetEntry2.Text))
                {
                    if (string.IsNullOrEmpty(TargetEntry.Text)) { errorMessage = "Target can not be blank"; controlToFocus = TargetEntry; return false; }
                }
                // Unlike the upper-cased comparisons above, this one uses the combo's Text and is
                // case-sensitive. These two recommendations require expiry date, expiry time and a
                // validity day count.
                if (cbRecommendation.Text == "Intraday" || cbRecommendation.Text == "Investment")
                {
                    if (string.IsNullOrEmpty(dtpExpireDate.Text)) { errorMessage = "Expire Date can not be blank"; controlToFocus = dtpExpireDate; return false; }
                    if (string.IsNullOrEmpty(dtpExpireTime.Text)) { errorMessage = "Expire Time can not be blank"; controlToFocus = dtpExpireTime; return false; }
                    if (string.IsNullOrEmpty(txtValidDays.Text)) { errorMessage = "Validity days can not be blank"; controlToFocus = txtValidDays; return false; }
                    // A value that does not parse as a whole number, or a parsed value below 1, is
                    // rejected.
                    if (!int.TryParse(txtValidDays.Text, out validDays) || validDays < 1) { errorMessage = "Validity days should be greater than zero"; controlToFocus = txtValidDays; return false; }
                }

                double dCurrentPrice = 0;
                // The current price must parse after trimming, because every later target and stop
                // loss rule is measured against it.
                if (!double.TryParse(CurrentPrice.Text.Trim(), out dCurrentPrice)) { errorMessage = "Current price is not available"; controlToFocus = ucRoot; return false; }
                // Each optional number stays 0 when its box is blank or holds only spaces. Only
                // non-blank text that fails to parse is rejected. Later checks use these values,
                // so a blank box takes part as 0 unless its own text check excludes it.
                double dEntryLow = 0;
                if (!string.IsNullOrEmpty(EntryLow.Text.Trim()))
                {
                    if (!double.TryParse(EntryLow.Text, out dEntryLow)) { errorMessage = "Enter a valid value for Entry"; controlToFocus = EntryLow; return false; }
                }
                double dEntryHigh = 0;
                if (!string.IsNullOrEmpty(EntryHigh.Text.Trim()))
                {
                    if (!double.TryParse(EntryHigh.Text, out dEntryHigh)) { errorMessage = "Enter a valid value for Entry"; controlToFocus = EntryHigh; return false; }
                }
                double dTargetEntry = 0;
                if (!string.IsNullOrEmpty(TargetEntry.Text.Trim()))
                {
                    if (!double.TryParse(TargetEntry.Text, out dTargetEntry)) { errorMessage = "Enter a valid value for Target"; controlToFocus = TargetEntry; return false; }
                }
                double dTargetEntry2 = 0;
                if (!string.IsNullOrEmpty(TargetEntry2.Text.Trim()))
                {
                    if (!double.TryParse(TargetEntry2.Text, out dTargetEntry2)) { errorMessage = "Enter a valid value for Second Target"; controlToFocus = TargetEntry2; return false; }
                }
                double dStopLoss = 0;
                if (!string.IsNullOrEmpty(StopLoss.Text.Trim()))
                {
                    if (!double.TryParse(StopLoss.Text, out dStopLoss)) { errorMessage = "Stop Loss should be a valid number"; controlToFocus = StopLoss; return false; }
                }

                // Entry ordering is checked only when an entry box is enabled and at least one of
                // them holds text.
                if (EntryLow.IsEnabled || EntryHigh.IsEnabled)
                {
                    if (!string.IsNullOrEmpty(EntryLow.Text) || !string.IsNullOrEmpty(EntryHigh.Text))
                    {
                        // A zero in a box counts the same as a missing value. "0" in both boxes is
                        // rejected, but one zero box next to a non-zero box passes this check.
                        if (dEntryLow == 0 && dEntryHigh == 0)
                        {
                            errorMessage = "Enter a valid value for Entry Low or Entry High";
                            controlToFocus = EntryLow;
                            return false;
                        }

                        // Indexes 0 and 2 need EntryLow below EntryHigh, and indexes 1 and 3 need
                        // EntryLow above EntryHigh. The rule applies only when both boxes hold
                        // text. For example, with index 1, Low 105 and High 100 pass, while Low
                        // 100 and High 105 fail.
                        switch (cbBUYSell.SelectedIndex)
                        {
                            case 0:
                            case 2:
                                if (dEntryLow >= dEntryHigh && !string.IsNullOrEmpty(EntryLow.Text) && !string.IsNullOrEmpty(EntryHigh.Text))
                                {
                                    errorMessage = "Entry Low should be lesser than Entry High";
                                    controlToFocus = EntryHigh;
                                    return false;
                                }
                                break;
                            case 1:
                            case 3:
                                if (dEntryLow <= dEntryHigh && !string.IsNullOrEmpty(EntryLow.Text) && !string.IsNullOrEmpty(EntryHigh.Text))
                                {
                                    errorMessage = "Entry Low should be greater than Entry High";
                                    controlToFocus = EntryHigh;
                                    return false;
                                }
                                break;
                        }
                    }
                }

                // The target must lie beyond both the current price and the entry, on the side set
                // by the index. EntryHigh is the entry it is compared with when that box holds
                // text; otherwise EntryLow is used. For example, with index 0, current price 100
                // and EntryHigh 102, a target of 102 fails with the Entry High message.
                if (TargetEntry.IsEnabled)
                {
                    if (!string.IsNullOrEmpty(TargetEntry.Text))
                    {
                        if (cbBUYSell.SelectedIndex == 0 || cbBUYSell.SelectedIndex == 2)
                        {
                            if (dTargetEntry <= dCurrentPrice) { errorMessage = "Target should be greater than current price"; controlToFocus = TargetEntry; return false; }
                            if (!string.IsNullOrEmpty(EntryHigh.Text) && dTargetEntry <= dEntryHigh) { errorMessage = "Target should be greater than Entry High"; controlToFocus = TargetEntry; return false; }
                            if (string.IsNullOrEmpty(EntryHigh.Text) && !string.IsNullOrEmpty(EntryLow.Text) && dTargetEntry <= dEntryLow) { errorMessage = "Target should be greater than Entry Low"; controlToFocus = TargetEntry; return false; }
                        }
                        else if (cbBUYSell.SelectedIndex == 1 || cbBUYSell.SelectedIndex == 3)
                        {
                            if (dTargetEntry >= dCurrentPrice) { errorMessage = "Target should be lesser than current price"; controlToFocus = TargetEntry; return false; }
                            if (!string.IsNullOrEmpty(EntryHigh.Text) && dTargetEntry >= dEntryHigh) { errorMessage = "Target should be lesser than Entry High"; controlToFocus = TargetEntry; return false; }
                            if (string.IsNullOrEmpty(EntryHigh.Text) && !string.IsNullOrEmpty(EntryLow.Text) && dTargetEntry >= dEntryLow) { errorMessage = "Target should be lesser than Entry Low"; controlToFocus = TargetEntry; return false; }
                        }
                    }
                    // The second target must extend past the first target in the same direction:
                    // higher for indexes 0 and 2, lower for indexes 1 and 3. Equal values fail
                    // both ways.
                    if (!string.IsNullOrEmpty(TargetEntry.Text) && !string.IsNullOrEmpty(TargetEntry2.Text))
                    {
                        if (cbBUYSell.SelectedIndex == 0 || cbBUYSell.SelectedIndex == 2)
                        {
                            if (dTargetEntry2 <= dTargetEntry) { errorMessage = "Second Target should be greater than Target"; controlToFocus = TargetEntry2; return false; }
                        }
                        else if ((cbBUYSell.SelectedIndex == 1 || cbBUYSell.SelectedIndex == 3) && dTargetEntry2 >= dTargetEntry)
                        {
                            errorMessage = "Second Target should be lesser than Target";
                            controlToFocus = TargetEntry2;
                            return false;
                        }
                    }
                }
                else if (TargetEntry2.IsEnabled)
                {
                    // Reached only when TargetEntry is disabled. The second target is then
                    // compared with the current price alone, and only if the first target's box
                    // also holds text.
                    if (!string.IsNullOrEmpty(TargetEntry.Text) && !string.IsNullOrEmpty(TargetEntry2.Text))
                    {
                        if (cbBUYSell.SelectedIndex == 0 || cbBUYSell.SelectedIndex == 2)
                        {
                            if (dTargetEntry2 <= dCurrentPrice) { errorMessage = "Second Target should be greater than current price"; controlToFocus = TargetEntry2; return false; }
                        }
                        else if (cbBUYSell.SelectedIndex == 1 || cbBUYSell.SelectedIndex == 3)
                        {
                            if (dTargetEntry2 >= dCurrentPrice) { errorMessage = "Second Target should be lesser than current price"; controlToFocus = TargetEntry2; return false; }
                        }
                    }
                }

                // The whole stop loss block is skipped when the ignore checkbox is both visible
                // and checked. IsChecked.Value is read only while the box is visible, so a null
                // IsChecked throws only in that case, and the catch then returns false.
                if (!(chkIgnoreStopLoss.IsVisible && chkIgnoreStopLoss.IsChecked.Value))
                {
                    if (StopLoss.IsEnabled && !string.IsNullOrEmpty(StopLoss.Text))
                    {
                        // For indexes 0 and 2 the stop loss must be below the current price, below
                        // EntryLow when filled, and below EntryHigh when filled and positive. For
                        // example, with current price 100, Low 98 and High 101, a stop loss of 98
                        // fails on Entry Low.
                        if (cbBUYSell.SelectedIndex == 0 || cbBUYSell.SelectedIndex == 2)
                        {
                            if (dStopLoss >= dCurrentPrice) { errorMessage = "Stop Loss should be lesser than current price"; controlToFocus = StopLoss; return false; }
                            if (!string.IsNullOrEmpty(EntryLow.Text) && dStopLoss >= dEntryLow) { errorMessage = "Stop Loss should be lesser than Entry Low"; controlToFocus = StopLoss; return false; }
                            if (!string.IsNullOrEmpty(EntryHigh.Text) && dEntryHigh > 0 && dStopLoss >= dEntryHigh) { errorMessage = "Stop Loss should be lesser than Entry High"; controlToFocus = StopLoss; return false; }
                        }
                        else if (cbBUYSell.SelectedIndex == 1 || cbBUYSell.SelectedIndex == 3)
                        {
                            // For indexes 1 and 3 the rule is mirrored: the stop loss must be
                            // above the current price and the entry values. For example, with
                            // current price 100, Low 105 and High 102, a stop loss of 104 passes
                            // the price and EntryHigh checks but fails on EntryLow 105.
                            if (dStopLoss <= dCurrentPrice) { errorMessage = "Stop Loss should be greater than current price"; controlToFocus = StopLoss; return false; }
                            if (!string.IsNullOrEmpty(EntryLow.Text) && dStopLoss <= dEntryLow) { errorMessage = "Stop Loss should be greater than Entry"; controlToFocus = StopLoss; return false; }
                            // EntryHigh is compared only when it holds text and is positive. When
                            // its box is blank, EntryLow is the bound again.
                            if (!string.IsNullOrEmpty(EntryHigh.Text) && dEntryHigh > 0)
                            {
                                if (dStopLoss <= dEntryHigh) { errorMessage = "Stop Loss should be greater than Entry High"; controlToFocus = StopLoss; return false; }
                            }
                            else if (string.IsNullOrEmpty(EntryHigh.Text))
                            {
                                if (!string.IsNullOrEmpty(EntryLow.Text) && dStopLoss <= dEntryLow) { errorMessage = "Stop Loss should be greater than Entry Low"; controlToFocus = StopLoss; return false; }
                            }
                        }
                    }
                }
                // Success is the only path that returns true, and on it errorMessage keeps the
                // empty value set at the start.
                controlToFocus = null;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the checks above is logged with the method name, and the
                // caller sees false with no focus target.
                Global.GeneralEvents.AddToMesageLogHandler(GeneralEvents.Reference, Global.Utility.GetCurrentMethodName(), ex);
                controlToFocus = null;
                return false;
            }
        }
        /// <summary>
        /// Requires a stock code only for Intraday and Investment calls, compared
        /// case-insensitively here. Requires at least one selected user and at least one selected
        /// channel for every call type. If no recommendation is selected, the SelectedItem access
        /// throws and the catch returns false.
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

                // The user list is checked before the channel list, so when both are empty, focus
                // goes to the user list.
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
        /// Checks a two-stock pair call. The two stock codes must be present and differ by exact,
        /// case-sensitive string comparison. The first price must lie at or above the first leg's
        /// low limit, and the second price must be above zero and at or below the second leg's high
        /// limit. Triggers are then checked per leg. At most one leg may carry a trigger type or a
        /// non-zero trigger price. Call name and call message are required last.
        /// </summary>
        bool VerifyPairCall(ref string errorMessage, out System.Windows.Controls.Control controlToFocus)
        {
            try
            {
                errorMessage = string.Empty;
                // Only the first stock code is trimmed before the blank check, so a second code of
                // spaces alone passes this check.
                if (string.IsNullOrEmpty(PairFirstStock.Text.Trim())) { errorMessage = "First stock code can not be blank"; controlToFocus = PairFirstStock; return false; }
                if (string.IsNullOrEmpty(PairSecondStock.Text)) { errorMessage = "Second stock code can not be blank"; controlToFocus = PairSecondStock; return false; }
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
                // A positive trigger type makes the first trigger price mandatory, and the price
                // must be at or above the first high limit. For example, with high limit 50, a
                // trigger of 49.5 fails. Without a trigger type, a trigger that parses to zero is
                // allowed, but any other non-empty value is rejected.
                if (iFirstTriggerType > 0)
                {
                    if (PairFirstTrigger.Text.Trim().Length == 0) { errorMessage = "First trigger price can not be blank"; controlToFocus = PairFirstTrigger; return false; }
                    if (dFirstTrigger < dFirstHighLimit) { errorMessage = "First trigger price should be greater than or equal to its high limit"; controlToFocus = PairFirstTrigger; return false; }
                }
                else if (PairFirstTrigger.Text.Length > 0 && dFirstTrigger != 0) { errorMessage = "First trigger price cannot be applied without trigger type"; controlToFocus = PairFirstTrigger; return false; }

                // The ratio is checked only for presence, not parsed.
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
                // The second price must lie in the range from just above 0 up to the high limit.
                // For example, with high limit 80, prices of 80 and 0.5 pass, while 0 and 80.1
                // fail.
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
                // The second leg's trigger mirrors the first leg's in direction. It must be above
                // zero and at or below the second low limit, while the first leg's must be at or
                // above its high limit.
                if (iSecondTriggerType > 0)
                {
                    if (PairSecondTrigger.Text.Trim().Length == 0) { errorMessage = "Second trigger price can not be blank"; controlToFocus = PairSecondTrigger; return false; }
                    if (dSecondTrigger <= 0) { errorMessage = "Second trigger price should be greater than zero"; controlToFocus = PairSecondTrigger; return false; }
                    if (dSecondTrigger > dSecondLowLimit) { errorMessage = "Second trigger price should be lesser than or equal to its low limit"; controlToFocus = PairSecondTrigger; return false; }
                }
                else if (PairSecondTrigger.Text.Length > 0 && dSecondTrigger != 0) { errorMessage = "Second trigger price cannot be applied without trigger type"; controlToFocus = PairSecondTrigger; return false; }

                // Trigger types on both legs are rejected, and focus moves to the second leg's
                // type box.
                if (iFirstTriggerType > 0 && iSecondTriggerType > 0) { errorMessage = "Trigger type can be applied to only one stock"; controlToFocus = PairSecondTriggerType; return false; }
                // Both trigger boxes may hold text only when at least one of them reads exactly
                // "0" after trimming. For example, first "12" with second "0" passes, while first
                // "12" with second "7" fails.
                if (PairFirstTrigger.Text.Length != 0)
                {
                    if (PairSecondTrigger.Text.Length != 0)
                    {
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
                // These two texts are checked only for presence, after every price rule has
                // passed.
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
        /// Checks a two-stock bracket call, with the same code, price and limit rules as the pair
        /// call. It adds optional targets and stop losses in opposite directions for the two legs.
        /// The first leg needs its target above its price and its stop loss below it; the second
        /// leg needs the reverse. For example, a first price of 100 allows target 110 and stop 95,
        /// and a second price of 200 allows target 190 and stop 205. Only the call message is
        /// required at the end; no call name is checked.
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
                // Target and stop loss are optional, so each is compared only when its box holds
                // text.
                if (!string.IsNullOrEmpty(BracketFirstTarget.Text))
                {
                    bool blnFirstTarget = double.TryParse(BracketFirstTarget.Text, out dFirstTarget);
                    if (dFirstTarget <= dFirstPrice) { errorMessage = "First target should be greater than first price"; controlToFocus = BracketFirstTarget; return false; }
                }
                double dFirstStopLoss = 0;
                if (!string.IsNullOrEmpty(BracketFirstStopLoss.Text))
                {
                    bool blnFirstStopLoss = double.TryParse(BracketFirstStopLoss.Text, out dFirstStopLoss);
                    if (dFirstStopLoss >= dFirstPrice) { errorMessage = "First stop loss should be lesser than first price"; controlToFocus = BracketFirstStopLoss; return false; }
                }

                // Unlike the first leg, the second leg reads its high limit before its low limit,
                // because the second price is checked against the high limit.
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
                    bool blnSecondTarget = double.TryParse(BracketSecondTarget.Text, out dSecondTarget);
                    if (dSecondTarget >= dSecondPrice) { errorMessage = "Second target should be lesser than second price"; controlToFocus = BracketSecondTarget; return false; }
                }
                double dSecondStopLoss = 0;
                if (!string.IsNullOrEmpty(BracketSecondStopLoss.Text))
                {
                    bool blnSecondStopLoss = double.TryParse(BracketSecondStopLoss.Text, out dSecondStopLoss);
                    if (dSecondStopLoss <= dSecondPrice) { errorMessage = "Second stop loss should be greater than second price"; controlToFocus = BracketSecondStopLoss; return false; }
                }
                // The call message must hold text, and this is the final check before success.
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
        /// <summary>
        /// Asks GeneralEvents to remove this control from its host, passing the "Research Call"
        /// title and false.
        /// </summary>
        void CloseResearchCall()
        {
            GeneralEvents.RemoveControlHandler(GeneralEvents.Reference, this, "Research Call", false);
        }
        #endregion
        /// <summary>
        /// Although it is attached to the recommendation combo, this handler branches on
        /// cbBUYSell's index. Indexes 0 and 2 turn the background light green, and 1 and 3 light
        /// pink. In update mode both entry boxes are cleared, and for index 0 or 1 EntryLow is then
        /// filled from _mBuyRate or _mSellRate through GetRateString. Outside update mode only the
        /// colour changes. Any other index, such as -1, changes nothing.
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
        /// Keeps the "All" item in step with the rest of the list. Selecting "All" selects every
        /// item, and selecting the last unselected other item adds "All". Deselecting "All" clears
        /// the list, and deselecting any other item drops "All". For example, with four items
        /// including "All", picking a third other item gives a count of 3, which equals 4 - 1, so
        /// "All" is added. Only single-item changes react: SelectAll and UnselectAll raise one
        /// change listing many items, which skips these branches.
        /// </summary>
        private void lbSendToUsers_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1)
            {
                if (!_mInSenderTypeSelectionChanged)
                {
                    if (e.AddedItems[0].ToString() == "All")
                    {
                        lbSendToUsers.SelectAll();
                    }
                    else if (lbSendToUsers.SelectedItems.Count == lbSendToUsers.Items.Count - 1)
                    {
                        if (!lbSendToUsers.SelectedItems.Contains("All"))
                        {
                            // The flag is set before the Add because adding "All" raises this
                            // handler again at once. The nested call sees the flag, clears it and
                            // returns without acting.
                            _mInSenderTypeSelectionChanged = true;
                            lbSendToUsers.SelectedItems.Add("All");
                        }
                    }
                }
                else
                {
                    // This is the nested call caused by the handler's own Add of "All". It only
                    // resets the flag.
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
                        lbSendToUsers.UnselectAll();
                    }
                    else if (lbSendToUsers.SelectedItems.Contains("All"))
                    {
                        // The flag is set for the same reason as with adding: removing "All"
                        // re-enters the handler, which must not then treat that removal as the
                        // user deselecting "All".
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
            // Both flags are cleared on every normal exit, so a flag left set cannot swallow the
            // user's next change.
            _mInSenderTypeSelectionChanged = false;
            _mInSenderTypeSelectionRemoved = false;
        }

        /// <summary>
        /// Applies the same "All" rules to the channel list. It shares both re-entry flags with the
        /// user list, so the two lists rely on each handler clearing the flags before it returns.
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
