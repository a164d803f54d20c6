/*
 * Handles three parts of editing a scanner condition. mnuEditScan_Click takes the text of the item
 * selected in gb, cuts a condition-set name out of it, finds the first matching
 * ConditionCollection in igMain.AllConditions, and reloads the control with it by calling the
 * tree-selection handler and the Loaded handler itself. PART_Editor_GotFocus clears the shared
 * static ConditionManager.FilteredOperands each time it runs. It then refills that list from
 * ConditionManager.GeneralList and LstGannHiLowStudy, based on the left-side Operation1 and
 * PostfixOperator of the current Condition, and may append the typed OptionalValue as a literal
 * Study once it passes checks. WRI_ValueChanged overwrites the same list for PeBand conditions, so
 * whichever method runs last decides what the list holds.
 */
#region Using namespaces.
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
#endregion

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        #region Events

        private void mnuEditScan_Click(object sender, RoutedEventArgs e)
        {
            #region System Default Scan check
            // The information message does not end the method; execution goes on to the
            // SelectedItem check below.
            if (gb.Items.Count == 0)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = MessageBoxResult(StringResources.NoCondIsExists, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            }
            #endregion

            if (gb.SelectedItem != null)
            {
                // The item text is split on TitleSeperator with empty parts dropped, and the
                // second part is trimmed at the first "(" to give the condition-set name. For
                // example, if the text were "Group" + TitleSeperator + "MyScan(2)",
                // strSelectedItem would be "MyScan". The text needs at least two parts and a "("
                // in the second; otherwise indexing or Substring throws here, and nothing in this
                // method catches it.
                string[] selectedItem = gb.SelectedItem.ToString().Split(new string[] { StringResources.TitleSeperator }, StringSplitOptions.RemoveEmptyEntries);
                var strSelectedItem = selectedItem[1].ToString().Substring(0, selectedItem[1].ToString().IndexOf("("));
                // The groups are searched in order, and the return below stops at the first
                // collection whose Name matches, so a duplicate name in a later group is never
                // reached.
                foreach (var item in igMain.AllConditions)
                {
                    ConditionCollection Colln1 = item.ConditionList.Where(p => p.Name == strSelectedItem).FirstOrDefault();
                    if (Colln1 != null)
                    {
                        // The permission message for a Custom scan only informs the user: after it
                        // is closed, the load steps below still run for the matched collection.
                        if (IsMentor == false)
                        {
                            //Permission//
                            if (UserResourceManager.IsAccessAllow() == false)
                            {
                                if (Colln1.ScanId.Equals("Custom"))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = MessageBoxResult(StringResources.notPermissionForCustomScan, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                            }
                        }

                        // Builds a selection-changed argument with no old value and Colln1 as the
                        // new value, so the tree handler can be driven directly as if the user had
                        // picked that collection.
                        RoutedPropertyChangedEventArgs<object> value = new RoutedPropertyChangedEventArgs<object>(null, Colln1);
                        tvConditionSets_SelectedItemChanged(eh, value);
                        // dx holds Colln1 only while IGNITEUserControl_Loaded runs and is set back
                        // to null right after, so the Loaded handler must be called between these
                        // two assignments.
                        dx = Colln1;
                        IGNITEUserControl_Loaded(this, null);
                        dx = null;
                        return;
                    }
                }
            }
        }

        private void PART_Editor_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // If fi has no selection, or the selection is not a Condition, the method does
                // nothing and FilteredOperands is left as it was.
                Condition leftSideCondition = (fi.SelectedItem as Condition);
                if (leftSideCondition != null)
                {
                    //Left Operations Binding
                    leftOperations = leftSideCondition.Operation1;
                    // The operand list is rebuilt from scratch on every focus, so any entries
                    // added by an earlier focus or by WRI_ValueChanged are discarded here.
                    ConditionManager.FilteredOperands.Clear();
                    // The trimmed, upper-cased name is used for the comparisons against
                    // StringResources names below. Some later checks use the raw
                    // leftOperations.OutputName instead, and those only match if the casing and
                    // spacing agree exactly.
                    string leftOutputName = leftOperations.OutputName.Trim().ToUpper();

                    // For RSI sell, RSI buy, TII and MSI buy left outputs, this whole block is
                    // skipped, so FilteredOperands stays empty apart from any OptionalValue
                    // literal added further down.
                    if (leftOutputName != StringResources.OutputNameRSISELL
                        && leftOutputName != StringResources.OutputNameRSIBUY
                        && leftOutputName != StringResources.OutputNameTII
                        && leftOutputName != StringResources.OutputNameMSIBUY)
                    {
                        // Starting candidates are the GeneralList studies with one of seven fixed
                        // output names, in GeneralList order.
                        List<Study> lstOptOperands = ConditionManager.GeneralList.Where(a => a.OutputName == StringResources.OutputNameIFDI
                                                                                || a.OutputName == StringResources.OutputNameHL
                                                                                || a.OutputName == StringResources.OutputNameCandle
                                                                                || a.OutputName == StringResources.OutputNameHAWMA
                                                                                || a.OutputName == StringResources.OutputNameJMACD
                                                                                || a.OutputName == StringResources.OutputNameVolume
                                                                                || a.OutputName == StringResources.OutputNameCandleCount).ToList();

                        //A small change to all indicators which have 3 curve outputs with different names instead of single like 'All' [Start]
                        if (ConditionManager.LstGannHiLowStudy.Where(b => b.OutputName == StringResources.OutputNameGannHiLo).Count() > 0)
                        {
                            // This part runs only when LstGannHiLowStudy holds a GannHiLo output.
                            // If the left side is itself a GannHilo study, every Gann study with a
                            // different OutputName that is not already listed is added.
                            if (leftOperations.studyType == StudyType.GannHilo)
                            {
                                foreach (var item in ConditionManager.LstGannHiLowStudy)
                                {
                                    if (item.OutputName != leftOperations.OutputName)
                                        if (lstOptOperands.Where(p => p.OutputName == item.OutputName).Count() == 0)
                                            lstOptOperands.Add(item);
                                }
                            }
                            else
                            {
                                // If the left side is not GannHilo, a Gann study is added only
                                // when its own studyType is GannHilo, its name differs from the
                                // left output, it is not yet listed, and SelectedIOperator is not
                                // the candlestick-pattern selection.
                                foreach (var item in ConditionManager.LstGannHiLowStudy)
                                {
                                    if (item.OutputName != leftOperations.OutputName)
                                        if (lstOptOperands.Where(p => p.OutputName == item.OutputName).Count() == 0)
                                            if (SelectedIOperator != StringResources.SelIndiCandleStickPattern)
                                            {
                                                if (item.studyType == StudyType.GannHilo)
                                                {
                                                    lstOptOperands.Add(item);
                                                }
                                            }
                                }
                            }
                        }
                        //A small change to all indicators which have 3 curve outputs with different names instead of single like 'All' [End]

                        if (leftSideCondition.PostfixOperator == StringResources.SelIndiCandleStickPattern)
                            lstOptOperands.Clear();

                        // The CandleCount study is offered unless the postfix is market-scan-all,
                        // interval ratio, day interval move or previous-day move, or the left side
                        // is MSI, IFDI, Candlestick or PeBand. The list was cleared above and
                        // nothing has been added since, so the duplicate check below finds no
                        // CandleCount entry.
                        if (leftSideCondition.PostfixOperator != StringResources.SelIndiMarketScanAll
                            && leftSideCondition.PostfixOperator != StringResources.SelIndiIntervalRatio
                            && leftSideCondition.PostfixOperator != StringResources.SelIndiDayIntMove
                            && leftSideCondition.PostfixOperator != StringResources.SelIndiPreDMove
                            && !leftSideCondition.Operation1.OutputName.Contains(StringResources.OutputNameMSI)
                            && !leftSideCondition.Operation1.OutputName.Contains(StringResources.OutputNameIFDI)
                            && leftSideCondition.Operation1.studyType != StudyType.Candlestick
                            && leftSideCondition.Operation1.studyType != StudyType.PeBand)
                        {
                            Study cc = ConditionManager.GeneralList.Where(b => b.OutputName == StringResources.OutputNameCandleCount).FirstOrDefault();
                            if (ConditionManager.FilteredOperands.Where(b => b.OutputName == StringResources.OutputNameCandleCount).Count() == 0)
                            {
                                ConditionManager.FilteredOperands.Add(cc);
                            }
                        }

                        // Candidates are skipped when an entry with the same DisplayName is
                        // already present. A PeBand candidate is added only when its DisplayName
                        // equals the condition's PostfixOperator, so at most the matching band
                        // gets through.
                        foreach (var item in lstOptOperands)
                        {
                            if (ConditionManager.FilteredOperands.Where(b => b.DisplayName == item.DisplayName).FirstOrDefault() == null)
                            {
                                if (item.studyType == StudyType.PeBand) { if (item.DisplayName == leftSideCondition.PostfixOperator) { ConditionManager.FilteredOperands.Add(item); } }
                                else { ConditionManager.FilteredOperands.Add(item); }
                            }
                        }

                        // These are nearly the cases that blocked CandleCount above, and for them
                        // the IFDI study is taken out again. Here IFDI is matched on the left
                        // output name with Equals, while the block above used Contains. Remove
                        // returns false and changes nothing when IFDI is not in the list.
                        if (leftSideCondition.PostfixOperator == StringResources.SelIndiMarketScanAll
                            || leftSideCondition.PostfixOperator == StringResources.SelIndiIntervalRatio
                            || leftSideCondition.PostfixOperator == StringResources.SelIndiDayIntMove
                            || leftSideCondition.PostfixOperator == StringResources.SelIndiPreDMove
                            || leftSideCondition.Operation1.OutputName.Contains(StringResources.OutputNameMSI)
                            || leftSideCondition.Operation1.OutputName.Equals(StringResources.OutputNameIFDI))
                        {
                            Study ifdi = ConditionManager.GeneralList.Where(a => a.OutputName == StringResources.OutputNameIFDI).FirstOrDefault();
                            bool status = ConditionManager.FilteredOperands.Remove(ifdi);
                        }

                        // A second group of oscillator-type studies, added below only for price,
                        // volume and similar left outputs.
                        List<Study> lstOptionalOperands = ConditionManager.GeneralList.Where(a => a.OutputName == StringResources.OutputNameRSIBUY
                                                                                        || a.OutputName == StringResources.OutputNameRSISELL
                                                                                        || a.OutputName == StringResources.OutputNameMSI
                                                                                        || a.OutputName == StringResources.OutputNameTrix
                                                                                        || a.OutputName == StringResources.OutputNameTII
                                                                                        || a.OutputName == StringResources.OutputNameWilliemsR
                                                                                        || a.OutputName == StringResources.OutputNameVortex).ToList();

                        // These oscillators are appended, deduplicated by DisplayName, only when
                        // the left output is one of these eight names and the postfix is not a
                        // candlestick pattern.
                        if (leftOutputName == StringResources.OutputNameCandle
                            || leftOutputName == StringResources.OutputNameHAWMA
                            || leftOutputName == StringResources.OutputNameJMACD
                            || leftOutputName == StringResources.OutputNameVolume
                            || leftOutputName == StringResources.OutputNameHistogram
                            || leftOutputName == StringResources.OutputNameCandleCount
                            || leftOutputName == StringResources.OutputNameGainByLoss
                            || leftOutputName == StringResources.OutputNameHL)
                        {
                            if (leftSideCondition.PostfixOperator != StringResources.SelIndiCandleStickPattern)
                            {
                                foreach (var item in lstOptionalOperands)
                                {
                                    if (ConditionManager.FilteredOperands.Where(b => b.DisplayName == item.DisplayName).Count() == 0)
                                    {
                                        ConditionManager.FilteredOperands.Add(item);
                                    }
                                }
                            }
                        }
                    }

                    // This compares the raw OutputName rather than the trimmed upper-case copy.
                    // From here on the typed OptionalValue is checked and, if accepted, appended
                    // as a literal Study, and only when go.IsMatch accepts the text.
                    if (leftOperations.OutputName == StringResources.OutputNameRSIBUY)
                    {
                        if (!string.IsNullOrEmpty(leftSideCondition.OptionalValue))
                        {
                            if (ScannerConstant.go.IsMatch(leftSideCondition.OptionalValue))
                            {
                                if (leftSideCondition.OperatorLeft == StringResources.SelIndiIHLIndex
                                    || leftSideCondition.OperatorLeft == StringResources.SelIndiIntervalDiff)
                                {
                                    if (System.Convert.ToDouble(leftSideCondition.OptionalValue) > 100)
                                    {
                                        //The entered value is out of range.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = MessageBoxResult(StringResources.NotInOperatorRange1, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        leftSideCondition.OptionalValue = string.Empty;
                                        return;
                                    }
                                    ConditionManager.FilteredOperands.Add(new Study(leftSideCondition.OptionalValue));
                                }
                                else
                                {
                                    ConditionManager.FilteredOperands.Add(new Study(leftSideCondition.OptionalValue));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outputs that contain PercentSymbol, or that are RSI sell or TII, skip
                        // both checked paths below and reach the final else-if, which appends the
                        // value with no further checks.
                        if (!leftOperations.OutputName.Contains(StringResources.PercentSymbol)
                            && leftOutputName != StringResources.OutputNameRSISELL
                            && leftOutputName != StringResources.OutputNameTII)
                        {
                            if (leftOutputName == StringResources.OutputNameWilliemsR
                                || leftOutputName == StringResources.OutputNameTrix
                                || leftOutputName == StringResources.OutputNameMSISELL)
                            {
                                // For Williams %R, Trix and MSI sell, any value containing the
                                // Minus string is refused: OptionalValue is cleared, a message is
                                // shown, and the method returns without adding a literal.
                                if (!string.IsNullOrEmpty(leftSideCondition.OptionalValue) && ScannerConstant.go.IsMatch(leftSideCondition.OptionalValue))
                                {
                                    if (leftSideCondition.OptionalValue.Contains(StringResources.Minus))
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = MessageBoxResult(StringResources.NegativeValueNotAllowed, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        leftSideCondition.OptionalValue = string.Empty;
                                        return;
                                    }
                                    ConditionManager.FilteredOperands.Add(new Study(leftSideCondition.OptionalValue));
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(leftSideCondition.OptionalValue) && ScannerConstant.go.IsMatch(leftSideCondition.OptionalValue))
                                {
                                    // For all other outputs, a value containing TitleSeperator is
                                    // refused in the same way, which keeps the separator from
                                    // entering a literal operand.
                                    if (leftSideCondition.OptionalValue.Contains(StringResources.TitleSeperator))
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = MessageBoxResult(StringResources.InvalidOptionalValue, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        leftSideCondition.OptionalValue = string.Empty;
                                        return;
                                    }
                                    // When either operator is a candlestick pattern, an accepted
                                    // value is still not added as an operand.
                                    if (leftSideCondition.OperatorLeft != StringResources.SelIndiCandleStickPattern
                                        && leftSideCondition.PostfixOperator != StringResources.SelIndiCandleStickPattern)
                                    {
                                        ConditionManager.FilteredOperands.Add(new Study(leftSideCondition.OptionalValue));
                                    }
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(leftSideCondition.OptionalValue) && ScannerConstant.go.IsMatch(leftSideCondition.OptionalValue))
                        {
                            ConditionManager.FilteredOperands.Add(new Study(leftSideCondition.OptionalValue));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so FilteredOperands can be left partly
                // rebuilt when one is thrown midway.
                GeneralEvents.Reference.LogError(this, "Error in PART_Editor_GotFocus() " + ex.Message + StringResources.ErrorStatus + ex.StackTrace + ")");
            }
        }

        /// <summary>
        /// Static, so it reaches no instance state. It works only through the shared
        /// ConditionManager lists and the Condition passed in. Null conditions, null Operation1 and
        /// non-PeBand studies leave everything unchanged.
        /// </summary>
        private static void WRI_ValueChanged(Condition NewValue)
        {
            try
            {
                if (NewValue != null)
                {
                    if (NewValue.Operation1 != null)
                    {
                        if (NewValue.Operation1.studyType == StudyType.PeBand)
                        {
                            // The PeBand operand set is the GeneralList studies named HAWMA,
                            // JMACD, Histogram or GainByLoss, in GeneralList order.
                            List<Study> lstOperands = ConditionManager.GeneralList.Where(a => a.OutputName == StringResources.OutputNameHAWMA
                                                                                              || a.OutputName == StringResources.OutputNameJMACD
                                                                                              || a.OutputName == StringResources.OutputNameHistogram
                                                                                              || a.OutputName == StringResources.OutputNameGainByLoss).ToList();
                            if (ConditionManager.FilteredOperands.Count > 0)
                            {
                                // The method returns early, keeping the current operands, only
                                // when FilteredOperands is non-empty and lstOperands contains a
                                // GannHiLo output.
                                if (lstOperands.Where(b => b.OutputName == StringResources.OutputNameGannHiLo).Count() > 0)
                                {
                                    return;
                                }
                            }

                            // FilteredOperands is replaced wholesale here, undoing whatever
                            // PART_Editor_GotFocus built.
                            ConditionManager.FilteredOperands.Clear();
                            foreach (var item in lstOperands)
                            {
                                ConditionManager.FilteredOperands.Add(item);
                            }
                            if (ConditionManager.FilteredOperands.Count > 0)
                            {
                                // The first operand becomes Operation1 and its OutputName is
                                // copied into OptionalValue. When OptionalValue already equals
                                // that name, nothing is reassigned, so a repeated call with the
                                // same list leaves the condition untouched.
                                if (NewValue.OptionalValue != ConditionManager.FilteredOperands[0].OutputName)
                                {
                                    NewValue.Operation1 = ConditionManager.FilteredOperands[0];
                                    NewValue.OptionalValue = ConditionManager.FilteredOperands[0].OutputName;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The sender passed to the logger is null because this static method has no
                // instance to pass.
                GeneralEvents.Reference.LogError(null, "Error in (WRI_ValueChanged) " + exp.Message + StringResources.ErrorStatus + exp.StackTrace + ")");
            }
        }

        #endregion
    }
}
