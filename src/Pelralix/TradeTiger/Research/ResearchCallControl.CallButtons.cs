/*
 * Drives the research call entry form. It filters text box input, clears the form when the
 * instrument type changes, shows market depth, and adds, edits, removes and submits research
 * calls. Submitting for SELL runs checks in a fixed order (mandatory fields, corpus, the exchange
 * and segment call check, then quantity), stops at the first failure and focuses the offending
 * control. It then adds or edits the call in the collection held by jl, saves basket or OMS
 * records and resets the form. Fields shared across handlers carry state: jk picks add or edit
 * mode, jc gates market depth, and researchType switches basket from single-call handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderReport;


namespace Pelralix.TradeTiger.Research
{
    //
    // interaction logic for ResearchCallControl.xaml
    //

    public partial class ResearchCallControl : UserControl
    {
        //
        // handles preview drop event to prevent the user from entering invalid characters via copy/paste action
        //

        private void textbox_PreviewDrop(object sender, DragEventArgs e)
        {
            // Dropped data is marked handled unless its text is exactly "control", so WPF's
            // default drop handling is blocked for any other text.
            if (!string.Equals("control", Convert.ToString(e.Data.GetData(DataFormats.Text)))) { e.Handled = true; }
        }


        //
        // handles preview key down event to validate the textbox values while typing
        //


        //
        // handles preview key down event to validate the corpus textbox
        //

        private void txtCorpus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The pattern match makes the handler do nothing when it is attached to anything other
            // than a TextBox, so the decimal filter only ever sees a real text box.
            if (sender is TextBox textBox) { KeyBoardEvents.EnableDecimal(textBox, e); }
        }


        //
        // handles preview key down event of quantity textbox
        //

        private void txtQuantity_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same guard as the corpus handler, but the quantity box gets the numeric filter
            // instead of the decimal one.
            if (sender is TextBox textBox) { KeyBoardEvents.EnableNumeric(textBox, e, false); }
        }


        //
        // handles the selection changed event of dropdown control
        //

        private void cbInstrumentType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Changing the instrument type drops the earlier selection: jc goes false, so
                // market depth is refused until jc is set again, and the cached strings, including
                // jd and je that feed IsValidCall, are emptied.
                jc = false;
                jd = string.Empty;
                je = string.Empty;
                jf = string.Empty;
                jh = string.Empty;
                ji = string.Empty;
                jj = string.Empty;
                if (kv != null)
                {
                    // The controls are cleared only when kv and these five are all non-null; if
                    // any of them is null, the strings above are still reset but no field is
                    // cleared.
                    if (GB != null && HB != null && JB != null && KB != null && LB != null)
                    {
                        kv.Clear();
                        GB.Clear();
                        HB.Clear();
                        IB.Clear();
                        JB.Clear();
                        KB.Clear();
                        LB.Clear();
                        mk.Clear();
                        // mk is both cleared and given decimal zero, so its Value reads zero
                        // afterwards, which the corpus modulus check in IsValidCall relies on
                        // being a number.
                        mk.Value = decimal.Zero;
                        NB.Clear();
                        kn.Clear();
                        kq.Clear();
                        kr.Clear();
                        ks.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while resetting is logged and swallowed, so the selection change
                // itself always completes.
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }


        //
        // handles the market depth click event
        //

        private void lnkMarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // jc must be true before market depth opens, and cbInstrumentType_SelectionChanged
                // sets it false, so a fresh instrument type always shows the validation message
                // first.
                if (jc)
                {
                    // jd is the same value passed as the exchange to IsValidCall; after the depth
                    // view opens, focus is moved to kw.
                    ShowMarketDepth(jd, jf);
                    bool valFocus = kw.Focus();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Strings.ResearchCall_ValidationMarketDepth, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "EXCEPTION : " + ex.Message + " : " + ex.StackTrace);
            }
        }


        //
        // validates the deviation price as per specified exchange and segment, before adding call
        //

        private bool IsValidCall(string exchange, string segment)
        {
            try
            {
                // The exchange string is mapped to a segment key first, and both the loss value
                // and the switch below work from that key rather than from the raw exchange.
                string modSegment = Utilities.GetStrangeSegment(exchange);
                long potentialLossVal = CalculatePotentialLoss(modSegment, segment);

                // Only the listed option keys are checked; any other key falls through to return
                // true without looking at the corpus.
                switch (modSegment)
                {
                    case "NSE.OPT":
                    case "NSE.OPT.WEEK":
                    case "NSE.OPTIDX":
                    case "NSE.OPTIDX.WEEK":
                    case "NSE.OPTSTK":
                    case "NSE.OPTSTK.WEEK":
                    case "BSE.OPTIDX":
                    case "BSE.OPTSTK":
                        // The corpus in mk must be an exact multiple of potentialLossVal. For
                        // example, with 50 a corpus of 1000 passes, but 1025 % 50 = 25 shows the
                        // message and returns false. A potentialLossVal of zero makes decimal %
                        // throw DivideByZeroException, which the catch turns into false.
                        if ((mk.Value % potentialLossVal) != decimal.Zero)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(string.Format(Strings.ResearchCall_ValidationCorpus, potentialLossVal), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return false;
                        }
                        return true;
                    default: break;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                // Any exception during the check counts as an invalid call, so callers stop
                // instead of adding it.
                return false;
            }
        }


        //
        // handles the click event event of submit research button
        //

        private void btnSubmitResearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the terminal is locked, the unlock callback is raised (if anyone
                // subscribed) and nothing is submitted, so the user has to press submit again
                // after unlocking.
                if (Constants.IsTerminalLocked)
                {
                    // if terminal is locked then unlock it first
                    if (_OnResearchUnlock != null) { _OnResearchUnlock(); }
                    return;
                }

                // If kh has no selection, SelectedValue.ToString() throws, and the outer catch
                // only logs it; the upper-cased copy picks the branch below.
                string tradeTab = kh.SelectedValue.ToString().Trim().ToUpper();

                if (string.Equals(tradeTab, "SELL"))
                {
                    string errorMessage = string.Empty;
                    Control ctrlToFocus = null;

                    // validate mandatory fields 
                    if (!IsValidInformation(ref errorMessage, out ctrlToFocus))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(errorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        if (ctrlToFocus != null) { bool valFocus = ctrlToFocus.Focus(); }
                        return;
                    }

                    // validate price corpus 
                    if (!IsValidCorpus(ref errorMessage, out ctrlToFocus))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(errorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        if (ctrlToFocus != null) { bool valFocus = ctrlToFocus.Focus(); }
                        return;
                    }

                    // validate the call for exchange and segment
                    if (!IsValidCall(jd, je))
                    {
                        return;
                    }

                    // In basket mode the list and jo are emptied before adding, so the add step
                    // starts from an empty list.
                    if (string.Equals(researchType, "BASKETCALL"))
                    {
                        jl.ListOfResearchCalls.Clear();
                        jo = null;

                        AddResearchCallsAccordionally();
                    }
                    else
                    {
                        // quantity validations
                        if (Convert.ToInt32(OB.Text.Trim()) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Strings.ResearchCall_ValidationRecQty, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            ctrlToFocus = OB;
                            bool valFocus = OB.Focus();
                            return;
                        }
                        EditResearchCallsAccordionally();
                    }

                    // Putting jk back to -1 returns the form to add mode, which btnAddCall_Click
                    // tests before choosing between add and edit.
                    jk = -1;
                    ClearAllFields();
                }
                else if (string.Equals(tradeTab, "BUY"))
                {
                    string errorMessage;
                    Control ctrlToFocus;

                    // These comparisons use the raw trimmed value, which is case-sensitive, unlike
                    // tradeTab.
                    if (string.Equals(kh.SelectedValue.ToString().Trim(), "SELL"))
                    {
                        string sellErrorMessage = string.Empty;
                        Control sellCtrlToFocus = null;

                        // validate mandatory fields 
                        if (!ValidateMandatoryForSell(ref sellErrorMessage, out sellCtrlToFocus))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(sellErrorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            if (sellCtrlToFocus != null) { bool valFocus = sellCtrlToFocus.Focus(); }
                            return;
                        }
                        AddResearchCallsAccordionally();
                    }
                    else if (string.Equals(kh.SelectedValue.ToString().Trim(), "BUY"))
                    {
                        string buyErrorMessage = string.Empty;
                        Control buyCtrlToFocus = null;

                        // validate mandatory fields 
                        if (!ValidateMandatoryForBuy(ref buyErrorMessage, out buyCtrlToFocus))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(buyErrorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            if (buyCtrlToFocus != null) { bool valFocus = buyCtrlToFocus.Focus(); }
                            return;
                        }
                        AddResearchCallsAccordionally();
                    }
                    else if (jl.ListOfResearchCalls.Count < 2)
                    {
                        // not allowed for single call selection
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Strings.ResearchCall_ValidationCount, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        bool valFocus = kn.Focus();
                        return;
                    }

                    // The corpus check needs fresh out values, so the message and control from the
                    // checks above are reset first.
                    errorMessage = string.Empty;
                    ctrlToFocus = null;

                    // validate price corpus 
                    if (!IsValidCorpus(ref errorMessage, out ctrlToFocus))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(errorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        if (ctrlToFocus != null)
                        {
                            bool valFocus = ctrlToFocus.Focus();
                            // The call list and the min/max quantity and deviation data are
                            // dropped only when the selection is SELL or BUY, and only when a
                            // control was returned to focus; otherwise the handler carries on to
                            // the save step below.
                            if (string.Equals(kh.SelectedValue.ToString().Trim(), "SELL") || string.Equals(kh.SelectedValue.ToString().Trim(), "BUY"))
                            {
                                jl.ListOfResearchCalls.Clear();
                                jl.ClearMinQtyAndMaxQtyNSEOPT();
                                jl.ClearMinMaxDeviationPrice();
                            }
                            return;
                        }
                    }

                    ClearAllFields();
                }

                // The save step runs after either trade tab branch, and also when tradeTab is
                // neither value, as long as no check above returned early.
                if (string.Equals(researchType, "BASKETCALL"))
                {
                    if (string.Equals(kh.SelectedValue.ToString().Trim(), "SELL"))
                    {
                        ObservableCollection<string> symbolSellData = jl.GetAllSymbolSellData;
                        if (symbolSellData != null)
                        {
                            CheckIfDifferentSymbolExistsInBasketForDBValidation(symbolSellData.ToList());
                        }
                    }
                    else if (string.Equals(kh.SelectedValue.ToString().Trim(), "BUY"))
                    {
                        ObservableCollection<string> symbolBuyData = jl.GetAllSymbolBuyData;
                        if (symbolBuyData != null)
                        {
                            CheckIfDifferentSymbolExistsInBasketForDBValidation(symbolBuyData.ToList());
                        }
                    }
                    else
                    {
                        // For these two selection values every call in the list takes the basket
                        // name typed in NB before the segment data is saved.
                        if (string.Equals(kh.SelectedValue.ToString().Trim(), "NSE.OPTSTK.WEEK") || string.Equals(kh.SelectedValue.ToString().Trim(), "NSE.OPTSTK.DEFAULT"))
                        {
                            foreach (ResearchCallBaseData researchCallData in jl.ListOfResearchCalls)
                            {
                                researchCallData.BasketName = NB.Text;
                            }
                        }

                        ObservableCollection<string> segmentCombination = jl.GetAllSegmentData;
                        if (segmentCombination != null)
                        {
                            AddBasketDataInDB(segmentCombination.ToList());
                        }
                    }

                    // resetting all values inside research call object
                    jl.ListOfResearchCalls.Clear();
                    jl.ClearMinQtyAndMaxQtyNSEOPT();
                    jl.ClearMinMaxDeviationPrice();

                    ResetAfterSubmit();
                }
                else
                {
                    // quantity validations
                    if (Convert.ToInt32(OB.Text.Trim()) == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Strings.ResearchCall_ValidationRecQty, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        bool valFocus = OB.Focus();
                        return;
                    }
                    // OMS records come from jl for the current _researchCall, and nothing is saved
                    // when that result is null.
                    List<string> omsCalls = jl.GetAllOMSRecords(_researchCall);
                    if (omsCalls != null)
                    {
                        AddBasketDataInDB(omsCalls);
                    }

                    ResetAfterSubmit();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }


        //
        // handles selection changed events of control
        //

        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Changing the type matters only in basket mode, where the basket built so far is
                // reset; a single call is left alone.
                if (string.Equals(researchType, "BASKETCALL"))
                {
                    ResetBasketCalls();
                    BtnSubmitBasketTemp();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }


        //
        // handles click event of add call button
        //

        private void btnAddCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string errorMessage = string.Empty;
                Control ctrlToFocus = null;

                // check mandatory fields are filled
                if (!IsValidInformation(ref errorMessage, out ctrlToFocus))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(errorMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    if (ctrlToFocus != null) { bool valFocus = ctrlToFocus.Focus(); }
                    return;
                }

                if (!IsValidCall(jd, je)) { return; }

                // jk of -1 means a new call; any other value means the call loaded by
                // btnEditCall_Click is being edited, and the edit is written back in place.
                if (jk == -1) { AddResearchCallsAccordionally(); }
                else { EditResearchCallsAccordionally(); }

                mn.IsEnabled = true;

                // The kl selection is saved before AllFieldExVisibility and restored afterwards,
                // so kl shows the same item after the call as before it.
                int selectedIndex = kl.SelectedIndex;

                // The visibility is compared through its enum name, so ku is enabled only when mp
                // is Visible and the form is in basket mode.
                if (string.Equals(mp.Visibility.ToString(), "Visible"))
                {
                    if (string.Equals(researchType, "BASKETCALL")) { ku.IsEnabled = true; }
                }
                AllFieldExVisibility();
                kl.SelectedIndex = selectedIndex;
                mr.UnselectAll();
                bool focused = ku.Focus();
                // mt is turned back on here after btnEditCall_Click turned it off, so it stays
                // disabled only while an edit is in progress.
                mt.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }


        //
        // handler click event of remove call button
        //

        private void btnRemoveCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removing a call needs no validation; failures are only logged.
                RemoveResearchCallsAccordionally();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }


        //
        // handles the click event of edit call button
        //

        private void btnEditCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AllFieldExVisibility();
                // The selected call is loaded into the fields, and mt is disabled until
                // btnAddCall_Click saves the edit and enables it again.
                LoadSelectedResearchCall();
                bool valFocus = kn.Focus();
                mt.IsEnabled = false;

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
