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
    // The left operand's dropdown (the IsDropdownOpened property's callback that the window's constructor registers, and the
    // operand list it rebuilds); a study's
    // StudyName and StudyType are read under the names Study holds (DisplayName, studyType).
    public partial class ScannerConditionDetWnd : UserControl
    {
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
                                                        if (item.DisplayName != leftOperations.DisplayName && lstLeftOperators.Count(study => study.DisplayName == item.DisplayName) == 0)
                                                        {
                                                            // A Gann entry named "High" is added only when the
                                                            // Inside study list holds an All entry. Other names
                                                            // are added without that check.
                                                            if (item.DisplayName == "High")
                                                            {
                                                                if (ConditionManager.LstInsideOperatorStudy.Count(study => study.DisplayName == Constants.All) > 0)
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
                                                if (ConditionEngine.OperatorList.FirstOrDefault(study => study.DisplayName == operatorItem.DisplayName)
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
                                            if (ConditionManager.LstInsideOperatorStudy.Count(study => study.DisplayName == Constants.All) > 0 && ConditionEngine.OperatorList.Count(study => study.DisplayName == "High") == 0)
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
                                                    if (ConditionEngine.OperatorList.Count(study => study.DisplayName == item.DisplayName) == 0)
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
                                                    if (item.DisplayName != leftOperations.DisplayName && ConditionEngine.OperatorList.Count(study => study.DisplayName == item.DisplayName) == 0)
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
                                                    if (item.DisplayName != leftOperations.DisplayName && ConditionEngine.OperatorList.Count(study => study.DisplayName == item.DisplayName) == 0)
                                                    {
                                                        if (SelectedIOperator != ScannerConstant.Inside)
                                                        {
                                                            if (item.studyType == StudyType.GannHilo)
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
    }
}
