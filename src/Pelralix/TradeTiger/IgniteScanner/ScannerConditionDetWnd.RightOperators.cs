/*
 * Rebuilds the right-hand operand choices for the condition currently selected in fi, then checks
 * that condition's typed input before passing it to SetConditionValue. The candidate studies come
 * from ConditionManager.GeneralList, filtered by study type, and GannHilo entries are added back
 * according to the condition's operator, its study name and the leftOperations study. The result
 * goes into the shared ConditionManager.FilteredOperands list, which is cleared and refilled on
 * each run, and the Inside operator may be added to ConditionManager.ComparisionOperator.
 * Exceptions are logged and not rethrown, so changes made before a failure remain.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Logger;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        #region Events



        #endregion Events


        #region Methods


        /// <summary>
        ///  Load Right Operators In Grid
        /// </summary>
        /// <param name="study"></param>
        public void LoadRightOperatorsInGrid(Study study)
        {
            // Everything runs inside one try, so any exception part way through leaves
            // FilteredOperands half rebuilt and is only logged.
            try
            {
                // The as-cast gives null when the current item is missing or is not a Condition,
                // and then nothing below runs.
                var item = fi.CurrentItem as Condition;

                if (item != null)
                {
                    if (study != null)
                    {
                        if (study.DisplayName != null)
                        {
                            if (item.StudyInstance != null)
                            {
                                // The work is done only when the study passed in is the one the
                                // selected condition uses; a mismatched study changes nothing.
                                if (study.DisplayName == item.StudyInstance.StudyName)
                                {
                                    // The shared list is emptied first so that operands from a
                                    // previously selected study do not carry over into this one.
                                    ConditionManager.FilteredOperands.Clear();

                                    // The base candidates leave out five study types; GannHilo
                                    // studies can be added back further down, depending on the
                                    // operator and the study names.
                                    List<Study> lstRightOperators = (ConditionManager.GeneralList.Where(Study => Study.studyType != StudyType.GannHilo && Study.studyType != StudyType.Structure && Study.studyType != StudyType.ParabolicSar && Study.studyType != StudyType.Pattern && Study.studyType != StudyType.Ichimoku)).ToList<Study>();

                                    // For a PeBand study the candidates are rebuilt with the same
                                    // type exclusions, and the entries displayed as High and Low
                                    // are also left out.
                                    if (study.studyType == StudyType.PeBand)
                                    {
                                        lstRightOperators = (ConditionManager.GeneralList.Where(Study => Study.DisplayName != "High" && Study.DisplayName != "Low" && Study.studyType != StudyType.GannHilo && Study.studyType != StudyType.Structure && Study.studyType != StudyType.ParabolicSar && Study.studyType != StudyType.Pattern && Study.studyType != StudyType.Ichimoku)).ToList<Study>();
                                    }

                                    // With the Inside operator, the candidate list is handed to
                                    // ConditionEngine.AddOperatorsCustom before the operands are
                                    // copied below.
                                    if (item.OperatorNew == ScannerConstant.Inside)
                                    {
                                        ConditionEngine.AddOperatorsCustom(lstRightOperators);
                                    }

                                    // The GannHilo entries are considered only when the
                                    // condition's study type appears in LstGannHiLowStudy.
                                    if (ConditionManager.LstGannHiLowStudy.Count(item1 => item1.StudyType == item.StudyInstance.StudyType) > 0)
                                    {
                                        if (item.OperatorNew != ScannerConstant.Inside)
                                        {
                                            // When the left operand is itself GannHilo, every
                                            // entry in LstGannHiLowStudy except the left operand
                                            // is added; otherwise only entries of GannHilo type
                                            // are added.
                                            if (leftOperations.studyType == StudyType.GannHilo)
                                            {
                                                //Copying in another list to avoid double study
                                                if (item.OperatorNew != ScannerConstant.Inside)
                                                {
                                                    foreach (var item1 in ConditionManager.LstGannHiLowStudy)
                                                    {
                                                        // The left operand is skipped, so a study is not
                                                        // offered as an operand to compare with itself.
                                                        if (item1.StudyName != leftOperations.DisplayName)
                                                        {
                                                            // Names are matched by DisplayName against
                                                            // StudyName, so an entry already among the
                                                            // candidates is not added twice.
                                                            if (lstRightOperators.Count(item2 => item2.DisplayName == item1.StudyName) == 0)
                                                            {
                                                                lstRightOperators.Add(item1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //Copying in another list to avoid double study
                                                foreach (var item1 in ConditionManager.LstGannHiLowStudy)
                                                {
                                                    if (item1.StudyType == StudyType.GannHilo)
                                                    {
                                                        if (item1.StudyName != leftOperations.DisplayName)
                                                        {
                                                            if (lstRightOperators.Count(item2 => item2.DisplayName == item1.StudyName) == 0)
                                                            {
                                                                // This branch also checks SelectedIOperator, not
                                                                // just the condition's OperatorNew, before adding
                                                                // the entry.
                                                                if (SelectedIOperator != ScannerConstant.Inside)
                                                                {
                                                                    lstRightOperators.Add(item1);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (item.InputParameters != null)
                                    {
                                        // The names are compared trimmed and upper-cased, so " rsi
                                        // " and "RSI" count as the same study, and the stale input
                                        // is cleared.
                                        if (item.StudyInstance.StudyName.Trim().ToUpper() == item.InputParameters.StudyName.Trim().ToUpper())
                                        {
                                            item.Input = string.Empty;
                                        }
                                    }

                                    // Inside is offered as a comparison operator when the study
                                    // appears in LstInsideOperatorStudy; the Contains check keeps
                                    // it from being listed twice, and nothing here removes it.
                                    if (ConditionManager.LstInsideOperatorStudy.Count(item1 => item1.StudyName == study.DisplayName) > 0)
                                    {
                                        if (!ConditionManager.ComparisionOperator.Contains(ScannerConstant.Inside))
                                        {
                                            ConditionManager.ComparisionOperator.Add(ScannerConstant.Inside);
                                        }
                                    }

                                    // Each candidate is copied into FilteredOperands unless an
                                    // entry with the same name is already there, and then the High
                                    // and Custom entries are adjusted for it.
                                    foreach (Study operatorItem in lstRightOperators)
                                    {
                                        // An existing entry is found by its StudyName, which is
                                        // compared with the candidate's DisplayName.
                                        var isAlreadyExist = ConditionManager.FilteredOperands.Where(study1 => study1.StudyName == operatorItem.DisplayName).FirstOrDefault();

                                        if (isAlreadyExist == null)
                                        {
                                            ConditionManager.FilteredOperands.Add(operatorItem);
                                        }

                                        // The High branch runs only when the operator,
                                        // upper-cased, is none of the four stretching operators
                                        // and the study name contains neither plotting marker;
                                        // both outcomes there continue, so the Custom removal
                                        // below is reached only in the other cases.
                                        if (item.OperatorNew.ToUpper() != ScannerConstant.Streatching90Up)
                                        {
                                            if (item.OperatorNew.ToUpper() != ScannerConstant.Streatching180Up)
                                            {
                                                if (item.OperatorNew.ToUpper() != ScannerConstant.Streatching90Down)
                                                {
                                                    if (item.OperatorNew.ToUpper() != ScannerConstant.Streatching180Down)
                                                    {
                                                        if (!item.StudyInstance.StudyName.Contains(General.GannPlotting))
                                                        {
                                                            if (!item.StudyInstance.StudyName.Contains(General.TrendPlotting))
                                                            {
                                                                // When the input study is an Inside-operator study,
                                                                // the High entry from GeneralList is appended on
                                                                // each pass that reaches this branch.
                                                                if (ConditionManager.LstInsideOperatorStudy.Count(item1 => item1.StudyName == item.InputParameters.StudyName) > 0)
                                                                {
                                                                    var isTrue = ConditionManager.GeneralList.Where(Study => Study.DisplayName == Constants.High).FirstOrDefault();
                                                                    ConditionManager.FilteredOperands.Add(isTrue);
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    // Otherwise the High entry is removed; Remove takes
                                                                    // out the first occurrence and returns false when it
                                                                    // is absent.
                                                                    var isHighRemoved = ConditionManager.FilteredOperands.Remove(ConditionManager.GeneralList.Where(Study => Study.DisplayName == Constants.High).FirstOrDefault());
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // For the stretching operators, or for Gann or trend
                                        // plotting studies, the Custom entry is taken out on every
                                        // pass.
                                        var isCustomRemoved = ConditionManager.FilteredOperands.Remove(ConditionManager.GeneralList.Where(Study => Study.DisplayName == ScannerConstant.Custom).FirstOrDefault());
                                    }

                                    // All GannHilo studies are collected here, including those
                                    // excluded from the base candidates, for the listed study
                                    // names below.
                                    List<Study> lstOfGannStudy = (ConditionManager.GeneralList.Where(Study => Study.studyType == StudyType.GannHilo)).ToList<Study>();

                                    // The study names are compared after trimming and
                                    // upper-casing, and any Ichimoku study also qualifies whatever
                                    // its name.
                                    if (item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_PSAR"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_1"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_LTP"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_ATP"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_OPN"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_HGP"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_LWP"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_V"
                                        || item.StudyInstance.StudyType == StudyType.Ichimoku)
                                    {
                                        if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_GVA")
                                        {
                                            if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_XA")
                                            {
                                                // Without Inside, every GannHilo study is appended
                                                // unless one with the same name is already present;
                                                // with Inside, only the Custom entry is added.
                                                if (item.OperatorNew != ScannerConstant.Inside)
                                                {
                                                    foreach (var item1 in lstOfGannStudy)
                                                    {
                                                        var isTrue = ConditionManager.FilteredOperands.Where(item3 => item3.StudyName == item1.DisplayName).FirstOrDefault();

                                                        if (isTrue == null)
                                                        {
                                                            ConditionManager.FilteredOperands.Add(item1);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    var customStudy = ConditionManager.GeneralList.Where(Study => Study.DisplayName == ScannerConstant.Custom).FirstOrDefault();
                                                    ConditionManager.FilteredOperands.Add(customStudy);
                                                    // The Custom study's name is written into Input, so
                                                    // Custom becomes the selected right operand.
                                                    item.Input = customStudy.StudyName;
                                                }
                                            }
                                        }
                                    }

                                    // This check applies only to this one study name, and only to
                                    // numeric input under the two named operators.
                                    if (item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_CSN")
                                    {
                                        if (!string.IsNullOrEmpty(item.Input))
                                        {
                                            // Input that does not match NumericRegex is not
                                            // range-checked here and goes on to the later checks.
                                            if (ScannerConstant.NumericRegex.IsMatch(item.Input))
                                            {
                                                if (item.OperatorNew == "OPERATOR_A" || item.OperatorNew == "OPERATOR_B")
                                                {
                                                    // For example, an input of "150" shows the warning,
                                                    // clears Input and returns, while "100" passes.
                                                    if (Convert.ToDouble(item.Input) > 100)
                                                    {
                                                        CustomMessageBox.CustomMessageBox.Show("Value should not be greater than 100.", Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                        item.Input = string.Empty;
                                                        // Returning here skips SetConditionValue, although
                                                        // FilteredOperands has already been rebuilt for this
                                                        // study.
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Decimals are rejected unless the study name contains "%" or
                                    // is one of the two excluded names; "12.5" is cleared with a
                                    // warning, while "12" passes.
                                    if (!item.StudyInstance.StudyName.Contains("%"))
                                    {
                                        if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_NA")
                                        {
                                            if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_NSO")
                                            {
                                                if (!string.IsNullOrEmpty(item.Input))
                                                {
                                                    if (ScannerConstant.NumericRegex.IsMatch(item.Input))
                                                    {
                                                        // Any numeric input containing a dot is treated as a
                                                        // decimal, whatever its value.
                                                        if (item.Input.Contains("."))
                                                        {
                                                            CustomMessageBox.CustomMessageBox.Show("Decimal value is not allowed.", Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                            item.Input = string.Empty;
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The negative check covers only these three study names; for
                                    // them "-5" is cleared with a warning.
                                    if (item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_XB"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_XC"
                                        || item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_XD")
                                    {
                                        if (!string.IsNullOrEmpty(item.Input))
                                        {
                                            if (ScannerConstant.NumericRegex.IsMatch(item.Input))
                                            {
                                                if (item.Input.Contains("-"))
                                                {
                                                    CustomMessageBox.CustomMessageBox.Show("Negative value is not allowed.", Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                    item.Input = string.Empty;
                                                    return;
                                                }
                                            }
                                        }
                                    }

                                    // The condition value is set only after all three input checks
                                    // have passed.
                                    SetConditionValue(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception message and stack trace are joined into one log entry, and the
                // method then returns normally.
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this, "Exception" + exception.Message + "Click type: " + exception.StackTrace + "Exception");
            }
        }

        #endregion Methods
    }
}
