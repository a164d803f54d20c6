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
        /// Drop down chnaged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void DropDownChangedEvent(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Any failure is logged and swallowed so a bad selection cannot break the dropdown.
            try
            {
                // Rebuilds the list only when the property turns true, which is when the dropdown
                // opens. Closing it leaves the list as it is.
                if ((bool)e.NewValue)
                {
                    // The study name is read from fd's text, so the list follows what is shown in
                    // fd.
                    LoadLeftOperands(((ScannerConditionDetWnd)sender).fd.Text);
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, "Exception:" + exception.Message + "Click Type:" + exception.StackTrace + "Exception");
            }
        }

        /// <summary>
        ///	find the left operand and load left operator in the grid
        /// </summary>
        /// <param name="strStudyPlotName"></param>
        private static void LoadLeftOperands(string strStudyPlotName)
        {
            try
            {
                // The match is exact and case sensitive. If no study has this name, leftOperations
                // keeps the study from an earlier call. The list is then rebuilt for that earlier
                // study.
                Study firstOrDefault = ConditionManager.ConditionList.FirstOrDefault(study => study.DisplayName.Equals(strStudyPlotName));

                //Locate the study from the condition list.
                if (firstOrDefault != null)
                {
                    leftOperations = firstOrDefault;
                }

                //Clear Grid Content
                ConditionEngine.OperatorList.Clear();

                if (leftOperations != null)
                {
                    if (leftOperations.DisplayName != null)
                    {
                        // The name checks trim and upper-case first, so " null_na " counts the
                        // same as "NULL_NA".
                        if (leftOperations.DisplayName.Trim().ToUpper() != "NULL_NA")
                        {
                            if (leftOperations.DisplayName.Trim().ToUpper() != "NULL_CSN")
                            {
                                if (leftOperations.DisplayName.Trim().ToUpper() != "NULL_NSO")
                                {
                                    if (leftOperations.DisplayName.Trim().ToUpper() != "NULL_DI")
                                    {
                                        // The base candidates are every general study except the
                                        // GannHilo, Structure, ParabolicSar, Pattern and Ichimoku
                                        // types. Those types are added back only through the rules
                                        // below.
                                        List<Study> lstLeftOperators = ConditionManager.GeneralList.Where(study => study.studyType != StudyType.GannHilo && study.studyType != StudyType.Structure && study.studyType != StudyType.ParabolicSar && study.studyType != StudyType.Pattern && study.studyType != StudyType.Ichimoku).ToList();

                                        // For a PeBand study, High and Low are also left out of
                                        // the base candidates.
                                        if (leftOperations.studyType == StudyType.PeBand)
                                        {
                                            lstLeftOperators = ConditionManager.GeneralList.Where(study => study.DisplayName != "High" && study.DisplayName != "Low" && study.studyType != StudyType.GannHilo && study.studyType != StudyType.Structure && study.studyType != StudyType.ParabolicSar && study.studyType != StudyType.Pattern && study.studyType != StudyType.Ichimoku).ToList();
                                        }

                                        // With the Inside operator none of the base candidates are
                                        // copied in. Only the High and Custom rules below can
                                        // touch the list.
                                        if (SelectedIOperator != ScannerConstant.Inside)
                                        {
                                            // Other Gann entries join only when at least one has
                                            // Parameters equal to GannPlotting, and only when the
                                            // left study is itself GannHilo. The left study never
                                            // appears as its own operand.
                                            if (ConditionManager.LstGannHiLowStudy.Count(study => study.Parameters == General.GannPlotting) > 0)
                                            {
                                                if (leftOperations.studyType == StudyType.GannHilo)
                                                {
                                                    foreach (var item in ConditionManager.LstGannHiLowStudy)
                                                    {
                                                        if (item.StudyName != leftOperations.DisplayName && lstLeftOperators.Count(study => study.DisplayName == item.StudyName) == 0)
                                                        {
                                                            // A Gann entry named "High" is added only when the
                                                            // Inside study list holds an All entry. Other names
                                                            // are added without that check.
                                                            if (item.StudyName == "High")
                                                            {
                                                                if (ConditionManager.LstInsideOperatorStudy.Count(study => study.StudyName == Constants.All) > 0)
                                                                {
                                                                    lstLeftOperators.Add(item);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                lstLeftOperators.Add(item);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            foreach (Study operatorItem in lstLeftOperators)
                                            {
                                                // Names stay unique in OperatorList. When two
                                                // candidates share a StudyName, the first one wins.
                                                if (ConditionEngine.OperatorList.FirstOrDefault(study => study.StudyName == operatorItem.DisplayName)
                                                    == null)
                                                {
                                                    ConditionEngine.OperatorList.Add(operatorItem);
                                                }
                                            }
                                        }

                                        // High is offered through the All rule only for operators
                                        // outside the four channel and high/low operators. The
                                        // left study must also not be a Gann or trend plotting.
                                        // Otherwise Custom is taken out of the list instead.
                                        if (SelectedIOperator != ScannerConstant.LowerLowChannel
                                            && SelectedIOperator != ScannerConstant.HigherLow
                                            && SelectedIOperator != ScannerConstant.LowerHigh
                                            && SelectedIOperator != ScannerConstant.HigherHighChannel
                                            && !leftOperations.DisplayName.Contains(General.GannPlotting)
                                            && !leftOperations.DisplayName.Contains(General.TrendPlotting))
                                        {
                                            // High is added only if it is not already present, so
                                            // the list keeps unique names.
                                            if (ConditionManager.LstInsideOperatorStudy.Count(study => study.StudyName == Constants.All) > 0 && ConditionEngine.OperatorList.Count(study => study.StudyName == "High") == 0)
                                            {
                                                var gannHiloItem = ConditionManager.GeneralList.Where(study => study.DisplayName == "High").FirstOrDefault();
                                                ConditionEngine.OperatorList.Add(gannHiloItem);
                                            }
                                        }
                                        else
                                        {
                                            Study firstOrDefault2 = ConditionManager.GeneralList.Where(study => study.DisplayName == ScannerConstant.Custom).FirstOrDefault();
                                            // Remove matches the Custom study object from
                                            // GeneralList. It returns false when that object is
                                            // not in the list, which is harmless.
                                            var isDefaultcustomRemoved = ConditionEngine.OperatorList.Remove(firstOrDefault2);
                                        }

                                        //Copying in another list to avoid double study
                                        List<Study> lstStudy = ConditionManager.GeneralList.Where(study => study.DisplayName == Constants.High || study.DisplayName == Constants.Low).ToList<Study>();
                                        // The price and volume style studies also get High and Low
                                        // as operands, except with Inside. Each is added only if
                                        // its name is absent.
                                        if (leftOperations.DisplayName.Trim().ToUpper() == "NULL_PSAR" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_1" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_LTP" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_ATP" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_OPN" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_HGP" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_LWP" || leftOperations.DisplayName.Trim().ToUpper() == "NULL_V")
                                        {
                                            if (SelectedIOperator != ScannerConstant.Inside)
                                            {
                                                foreach (var item in lstStudy)
                                                {
                                                    if (ConditionEngine.OperatorList.Count(study => study.StudyName == item.DisplayName) == 0)
                                                    {
                                                        ConditionEngine.OperatorList.Add(item);
                                                    }
                                                }
                                            }
                                        }

                                        // This second Gann pass also counts entries with
                                        // Parameters equal to TrendPlotting. A GannHilo left study
                                        // gets every other entry. Any other left study gets only
                                        // entries of type GannHilo. No entry is added when the
                                        // operator is Inside.
                                        if (ConditionManager.LstGannHiLowStudy.Count(study => study.Parameters == General.GannPlotting || study.Parameters == General.TrendPlotting) > 0)
                                        {
                                            if (leftOperations.studyType == StudyType.GannHilo)
                                            {
                                                foreach (var item in ConditionManager.LstGannHiLowStudy)
                                                {
                                                    if (item.StudyName != leftOperations.DisplayName && ConditionEngine.OperatorList.Count(study => study.StudyName == item.StudyName) == 0)
                                                    {
                                                        if (SelectedIOperator != ScannerConstant.Inside)
                                                        {
                                                            ConditionEngine.OperatorList.Add(item);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                foreach (var item in ConditionManager.LstGannHiLowStudy)
                                                {
                                                    if (item.StudyName != leftOperations.DisplayName && ConditionEngine.OperatorList.Count(study => study.StudyName == item.StudyName) == 0)
                                                    {
                                                        if (SelectedIOperator != ScannerConstant.Inside)
                                                        {
                                                            if (item.StudyType == StudyType.GannHilo)
                                                            {
                                                                ConditionEngine.OperatorList.Add(item);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, null, exception.ToString());
            }
        }

        /// <summary>
        ///  Load Right Operators In Grid
        /// </summary>
        /// <param name="study"></param>
        public void LoadRightOperatorsInGrid(Study study)
        {
            // Errors are logged and swallowed. A failure partway can leave FilteredOperands half
            // built.
            try
            {
                // The condition comes from fi's current row. Nothing happens unless a row is
                // current and its study matches the study passed in.
                var item = fi.CurrentItem as Condition;

                if (item != null)
                {
                    if (study != null)
                    {
                        if (study.DisplayName != null)
                        {
                            if (item.StudyInstance != null)
                            {
                                // The list is rebuilt only for the study of the current row, so
                                // events from another row do not change it.
                                if (study.DisplayName == item.StudyInstance.StudyName)
                                {
                                    // The right-side list is shared and rebuilt from empty on
                                    // every call.
                                    ConditionManager.FilteredOperands.Clear();

                                    // The base set and the PeBand rule are the same as on the left
                                    // side.
                                    List<Study> lstRightOperators = (ConditionManager.GeneralList.Where(Study => Study.studyType != StudyType.GannHilo && Study.studyType != StudyType.Structure && Study.studyType != StudyType.ParabolicSar && Study.studyType != StudyType.Pattern && Study.studyType != StudyType.Ichimoku)).ToList<Study>();

                                    if (study.studyType == StudyType.PeBand)
                                    {
                                        lstRightOperators = (ConditionManager.GeneralList.Where(Study => Study.DisplayName != "High" && Study.DisplayName != "Low" && Study.studyType != StudyType.GannHilo && Study.studyType != StudyType.Structure && Study.studyType != StudyType.ParabolicSar && Study.studyType != StudyType.Pattern && Study.studyType != StudyType.Ichimoku)).ToList<Study>();
                                    }

                                    // For Inside, AddOperatorsCustom receives the candidate list
                                    // before the Gann entries are merged in.
                                    if (item.OperatorNew == ScannerConstant.Inside)
                                    {
                                        ConditionEngine.AddOperatorsCustom(lstRightOperators);
                                    }

                                    // Gann entries are merged only when the current study's type
                                    // matches an entry in LstGannHiLowStudy and the operator is
                                    // not Inside. Which entries join depends on the static
                                    // leftOperations from the last left-side load, not on this
                                    // row.
                                    if (ConditionManager.LstGannHiLowStudy.Count(item1 => item1.StudyType == item.StudyInstance.StudyType) > 0)
                                    {
                                        if (item.OperatorNew != ScannerConstant.Inside)
                                        {
                                            if (leftOperations.studyType == StudyType.GannHilo)
                                            {
                                                //Copying in another list to avoid double study
                                                if (item.OperatorNew != ScannerConstant.Inside)
                                                {
                                                    foreach (var item1 in ConditionManager.LstGannHiLowStudy)
                                                    {
                                                        if (item1.StudyName != leftOperations.DisplayName)
                                                        {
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

                                    // If the right operand names the same study as the left one,
                                    // the entered input is cleared so a study is not compared with
                                    // itself.
                                    if (item.InputParameters != null)
                                    {
                                        if (item.StudyInstance.StudyName.Trim().ToUpper() == item.InputParameters.StudyName.Trim().ToUpper())
                                        {
                                            item.Input = string.Empty;
                                        }
                                    }

                                    // Inside is offered as an operator only for studies in the
                                    // Inside list. It is added once and never removed here.
                                    if (ConditionManager.LstInsideOperatorStudy.Count(item1 => item1.StudyName == study.DisplayName) > 0)
                                    {
                                        if (!ConditionManager.ComparisionOperator.Contains(ScannerConstant.Inside))
                                        {
                                            ConditionManager.ComparisionOperator.Add(ScannerConstant.Inside);
                                        }
                                    }

                                    // The loop adds each candidate once by name. Unless the
                                    // operator is one of the four Streatching ones, or the study
                                    // is a Gann or trend plotting, the loop then adds or removes
                                    // High and skips the Custom removal at the end of the body.
                                    foreach (Study operatorItem in lstRightOperators)
                                    {
                                        var isAlreadyExist = ConditionManager.FilteredOperands.Where(study1 => study1.StudyName == operatorItem.DisplayName).FirstOrDefault();

                                        if (isAlreadyExist == null)
                                        {
                                            ConditionManager.FilteredOperands.Add(operatorItem);
                                        }

                                        // The operator is upper-cased before comparing, so these
                                        // four constants match only if they are written in
                                        // capitals.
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
                                                                // When the right input is an Inside study, High is
                                                                // added without a name check, so it can appear more
                                                                // than once.
                                                                if (ConditionManager.LstInsideOperatorStudy.Count(item1 => item1.StudyName == item.InputParameters.StudyName) > 0)
                                                                {
                                                                    var isTrue = ConditionManager.GeneralList.Where(Study => Study.DisplayName == Constants.High).FirstOrDefault();
                                                                    ConditionManager.FilteredOperands.Add(isTrue);
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    // Remove returns false when High is absent, so this
                                                                    // is fine to repeat on every pass.
                                                                    var isHighRemoved = ConditionManager.FilteredOperands.Remove(ConditionManager.GeneralList.Where(Study => Study.DisplayName == Constants.High).FirstOrDefault());
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // This is reached only for the stretching operators or
                                        // Gann and trend studies, and takes Custom out of the
                                        // list.
                                        var isCustomRemoved = ConditionManager.FilteredOperands.Remove(ConditionManager.GeneralList.Where(Study => Study.DisplayName == ScannerConstant.Custom).FirstOrDefault());
                                    }

                                    List<Study> lstOfGannStudy = (ConditionManager.GeneralList.Where(Study => Study.studyType == StudyType.GannHilo)).ToList<Study>();

                                    // For the price and volume studies and for Ichimoku, the right
                                    // side gets every GannHilo study, each added once by name.
                                    // With Inside it gets Custom instead, and Custom is written
                                    // into the input.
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
                                        // These two names never match the names listed above, so
                                        // both checks always pass here.
                                        if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_GVA")
                                        {
                                            if (item.StudyInstance.StudyName.Trim().ToUpper() != "NULL_XA")
                                            {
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
                                                    item.Input = customStudy.StudyName;
                                                }
                                            }
                                        }
                                    }

                                    // For NULL_CSN with OPERATOR_A or OPERATOR_B, a numeric input
                                    // above 100 is refused. For example, 100 passes and 100.5 is
                                    // cleared. The return skips SetConditionValue, so the
                                    // condition keeps its earlier value.
                                    if (item.StudyInstance.StudyName.Trim().ToUpper() == "NULL_CSN")
                                    {
                                        if (!string.IsNullOrEmpty(item.Input))
                                        {
                                            if (ScannerConstant.NumericRegex.IsMatch(item.Input))
                                            {
                                                if (item.OperatorNew == "OPERATOR_A" || item.OperatorNew == "OPERATOR_B")
                                                {
                                                    if (Convert.ToDouble(item.Input) > 100)
                                                    {
                                                        CustomMessageBox.CustomMessageBox.Show("Value should not be greater than 100.", Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                        item.Input = string.Empty;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Whole numbers only, unless the study name has "%" or is
                                    // NULL_NA or NULL_NSO. "12" passes and "12.5" is cleared. As
                                    // above, the early return skips SetConditionValue.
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

                                    // For NULL_XB, NULL_XC and NULL_XD, any numeric input
                                    // containing "-" is refused. For example, "-5" is cleared and
                                    // "5" passes.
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

                                    // Reached only when every check above passes. Each refusal
                                    // returns before this point with the input emptied.
                                    SetConditionValue(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this, "Exception" + exception.Message + "Click type: " + exception.StackTrace + "Exception");
            }
        }

        #endregion Methods
    }
}
