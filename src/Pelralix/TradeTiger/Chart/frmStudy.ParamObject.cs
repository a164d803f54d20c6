/*
 * Turns the study dialog's current control values into a configured study object for the chart,
 * chosen by the study type string passed in. One switch maps each group of alias strings to a
 * single study. Each section builds the study through CreateStudy or by constructing a concrete
 * class, stamps CreatedTime in most sections, and writes each setting either by parameter name
 * through AssignParameterToStudy or directly onto line-style properties. The object is returned
 * only when its own validation passes, so an unmatched type, failed validation or any exception
 * gives null. Some sections also change form or graph state as a side effect, such as
 * dicEPSValues, currentSelectedInput, the Renko interval flag, strike prices or pivot values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Returns a validated study for sStudyType, or null. Each switch section reads only the
        /// controls for its own study, so the panel for that study must hold usable values before
        /// the call. Numbers are parsed with Convert under the current culture. A blank or
        /// non-numeric box therefore throws FormatException, and a combo with no selection throws
        /// NullReferenceException on SelectedItem.ToString(). The outer catch turns either error
        /// into a notification and a null result, so callers must treat null as "nothing to add"
        /// rather than as an error they can inspect.
        /// </summary>
        public object CreateParamObject(string sStudyType)
        {
            // Stays null unless a section's validation succeeds. Every assignment to it is
            // followed directly by leaving the switch, so an exception thrown partway through a
            // build can never leave a half-configured study here.
            object param = null;
            // A single try covers every section, so a parse failure in any control ends only this
            // call and is not passed up to the dialog's event handler.
            try
            {
                // The case labels are compile-time string constants, and C# rejects duplicate
                // labels within one switch. Each alias below, whether from StudyNames,
                // StudyParallelCodes or a literal, is therefore distinct, and adding an alias
                // already used in another section will not compile. Matching is exact and
                // case-sensitive. A type with no case falls through to the final return with null.
                switch (sStudyType)
                {
                    // The literal and the StudyParallelCodes constant must hold different strings
                    // for the switch to compile, and both lead to the same PEBand build.
                    case "PE_BAND":
                    case StudyParallelCodes.PE_BAND:
                        {
                            // PEBand is constructed directly rather than through CreateStudy so
                            // that its typed line members (AvgPELine, the four SD lines and
                            // FWPELine) can be set as properties below.
                            PEBand param2 = new PEBand();
                            param2.CreatedTime = DateTime.Now;
                            // Stores the text of the scrip box under the "Scrip" parameter before
                            // the data-dependent settings are added.
                            bool scrip = AssignParameterToStudy(param2, "Scrip", txtPEScrip.Text);
                            // The map returned here is what the study receives as "dicEPS" when it
                            // has entries. If GetBankingData returned null, the Count check below
                            // would throw and the call would return null.
                            Dictionary<int, float> dic = GetBankingData(false);

                            // A non-empty result replaces the form-level dicEPSValues cache and is
                            // passed to the study. An empty result falls back to whatever the
                            // cache holds from an earlier call. Example: a first call that fetches
                            // 8 entries fills the cache with 8; a later call that fetches 0
                            // entries still hands those 8 cached entries to the new PEBand.
                            if (dic.Count != 0)
                            {
                                // Clearing before copying stops keys from an older fetch from
                                // surviving when they are absent from the new one. It also keeps
                                // Add from throwing ArgumentException on the first key the cache
                                // already holds.
                                dicEPSValues.Clear();
                                foreach (var item in dic)
                                {
                                    dicEPSValues.Add(item.Key, item.Value);
                                }
                                // The study receives the map that was just fetched.
                                bool test = AssignParameterToStudy(param2, "dicEPS", dic);
                            }
                            else
                            {
                                // Falls back to the cache kept from the last non-empty fetch.
                                bool test = AssignParameterToStudy(param2, "dicEPS", dicEPSValues);
                            }

                            // Each PE line takes its enabled state, colour, dash style and
                            // thickness from its own row of controls. FillColor is derived from
                            // the line's Color by GetFillColor, so Color must be assigned first.
                            // If those two steps were swapped, the fill would come from the colour
                            // the line held before.
                            param2.AvgPELine.Enabled = chkAvgPE.Checked;
                            param2.AvgPELine.Color = btnAvgPEColor.BackColor;
                            param2.AvgPELine.DashStyle = cmbAvgPEDash.Text;
                            param2.AvgPELine.Thickness = numAvgPEWidth.Value;
                            param2.AvgPELine.Alpha = Convert.ToSingle(numAvgPEWidth.Value.ToString());
                            param2.AvgPELine.FillColor = GetFillColor(param2.AvgPELine.Color);

                            // The four deviation lines repeat the same pattern, each with its own
                            // checkbox, colour button, dash combo and width numeric. Keep the
                            // Color-before-FillColor order in each block.
                            param2.SDPlusOne.Enabled = chkSDPlusOne.Checked;
                            param2.SDPlusOne.Color = btnSDPlusOneColor.BackColor;
                            param2.SDPlusOne.DashStyle = cmbSDPlusOneDash.Text;
                            param2.SDPlusOne.Thickness = numSDPlusOneWidth.Value;
                            param2.SDPlusOne.Alpha = Convert.ToSingle(numSDPlusOneWidth.Value.ToString());
                            param2.SDPlusOne.FillColor = GetFillColor(param2.SDPlusOne.Color);

                            // Like the line above it, this block reads only controls named for
                            // this line, so changing one line's controls never affects another
                            // line.
                            param2.SDMinusOne.Enabled = chkSDMinusOne.Checked;
                            param2.SDMinusOne.Color = btnSDMinusOneColor.BackColor;
                            param2.SDMinusOne.DashStyle = cmbSDMinusOneDash.Text;
                            param2.SDMinusOne.Thickness = numSDMinusOneWidth.Value;
                            param2.SDMinusOne.Alpha = Convert.ToSingle(numSDMinusOneWidth.Value.ToString());
                            param2.SDMinusOne.FillColor = GetFillColor(param2.SDMinusOne.Color);

                            param2.SDPlusTwo.Enabled = chkSDPlusTwo.Checked;
                            param2.SDPlusTwo.Color = btnSDPlusTwoColor.BackColor;
                            param2.SDPlusTwo.DashStyle = cmbSDPlusTwoDash.Text;
                            param2.SDPlusTwo.Thickness = numSDPlusTwoWidth.Value;
                            param2.SDPlusTwo.Alpha = Convert.ToSingle(numSDPlusTwoWidth.Value.ToString());
                            param2.SDPlusTwo.FillColor = GetFillColor(param2.SDPlusTwo.Color);

                            param2.SDMinusTwo.Enabled = chkSDMinusTwo.Checked;
                            param2.SDMinusTwo.Color = btnSDMinusTwoColor.BackColor;
                            param2.SDMinusTwo.DashStyle = cmbSDMinusTwoDash.Text;
                            param2.SDMinusTwo.Thickness = numSDMinusTwoWidth.Value;
                            param2.SDMinusTwo.Alpha = Convert.ToSingle(numSDMinusTwoWidth.Value.ToString());
                            param2.SDMinusTwo.FillColor = GetFillColor(param2.SDMinusTwo.Color);

                            // No checkbox is read for this line, so its Enabled value stays at
                            // whatever the PEBand instance already holds.
                            param2.FWPELine.Color = btnFWPEColor.BackColor;
                            param2.FWPELine.DashStyle = cmbFWPEDash.Text;
                            param2.FWPELine.Thickness = numFWPEWidth.Value;
                            param2.FWPELine.Alpha = Convert.ToSingle(numFWPEWidth.Value.ToString());
                            param2.FWPELine.FillColor = GetFillColor(param2.FWPELine.Color);

                            // PEBand is checked with its own Validate method rather than
                            // ValidateParamter. Only a passing result is returned.
                            if (param2.Validate())
                                param = param2;
                            break;
                        }
                    // Apart from band shading, this section ignores the form's inputs and fixes
                    // every setting: close as input, a period of 20, a simple average, 2
                    // deviations and the upper band colour from WinFormChartConstant.
                    case StudyNames.EXHAUST_BOLLINGER:
                    case StudyParallelCodes.INST_BOLLINGER:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.ExhaustBollinger);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", StudyNames.CLOSE);
                            AssignParameterToStudy(param2, "Period", 20);
                            AssignParameterToStudy(param2, "avgType", Constants.AverageType.SimpleAverage);
                            // The f suffix makes the boxed deviation a float rather than a double,
                            // the same type the other Bollinger section produces through
                            // Convert.ToSingle.
                            AssignParameterToStudy(param2, "SDeviation", 2f);
                            // The colour constant is passed through Convert.ToSingle, so the study
                            // receives it as a float value.
                            AssignParameterToStudy(param2, "UpperBandColor", Convert.ToSingle(WinFormChartConstant.ExhaustCandleUpperBand));
                            // Shading is the only setting in this section that follows the user's
                            // choice on the form.
                            AssignParameterToStudy(param2, "Shadding", chkBandShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    case StudyNames.CCI:
                    case StudyParallelCodes.CCI:
                        {
                            // Input comes from cmbInput.SelectedItem. If nothing is selected, the
                            // call throws here and returns null.
                            IStudy param2 = CreateStudy(Constants.StudyType.CCI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            // Period is passed as the raw text of the box, without conversion, so
                            // it cannot raise FormatException at this point, unlike the level
                            // fields below.
                            AssignParameterToStudy(param2, "Period", txtAvgPeriod.Text);
                            // The average type is resolved from the combo's display text, not its
                            // index.
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            // The levels are parsed with Convert.ToSingle. An entry such as "abc"
                            // throws, and no study is produced.
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the StudyParallelCodes constant selects this section. A study is built
                    // only when the study combo shows the compare-chart graph type; otherwise the
                    // section ends with param still null.
                    case StudyParallelCodes.COMPARE_CHART:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.CompareChart);
                            param2.CreatedTime = DateTime.Now;
                            if (cmbStudy.SelectedItem.ToString() == WinFormChartConstant.GraphType.CompareChart.ToString())
                            {
                                // The dialog needs both a parent container and a selected chart
                                // tab. If either is absent, a notice is shown and the method
                                // returns null at once, without reaching the final return.
                                if (ParentContainer == null || chartContainer.SelectedTab == null)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgRes = CustomMessageBox.CustomMessageBox.Show(ConstantString.NoCompareChartMsg);
                                    return null;
                                }

                                // The compare parameters hold the scrips already on the parent's
                                // selected tab at its compare index, a basket built from the
                                // current graph data, and AllServerData set to true.
                                CompareChartParam compareParam = new CompareChartParam
                                {
                                    items = new ScripCollection(ParentContainer.SelectedTab, ParentContainer.CompareChartIndex),
                                    BasketScrips = new BasketScripCollection(graphData.graphData),
                                    AllServerData = true
                                };
                                // Adds the scrip for the same tab and index, so validation below
                                // sees that entry in the collection.
                                compareParam.items.Add(GetCompareScrip(ParentContainer.SelectedTab, ParentContainer.CompareChartIndex));

                                // The form-level Validate runs first. If it fails, the user sees a
                                // message and the section ends with no study.
                                if (!Validate(compareParam))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgRes = CustomMessageBox.CustomMessageBox.Show(ConstantString.InvalidCompareChartMsg);
                                    break;
                                }
                                // The cast to CompareChart assumes CreateStudy returned that class
                                // for this type. Any other class throws InvalidCastException,
                                // which the outer catch reports.
                                if (param2 != null)
                                {
                                    // Gives the compare parameters to the study and links it to
                                    // ChartOwner before the parameter check runs.
                                    bool parameterValue = ((CompareChart)param2).Validate(compareParam);
                                    ((CompareChart)param2).ParentContainer = ChartOwner;
                                    if (param2.ValidateParamter())
                                        param = param2;
                                }
                            }
                            break;
                        }
                    // Three aliases, including the literal "Bidirectional Sto", build the same
                    // study. The K and D periods are passed as raw strings from the fast and slow
                    // period boxes, and each average type is resolved from the combo paired with
                    // that box.
                    case "Bidirectional Sto":
                    case StudyParallelCodes.INST_STOCHASTIC:
                    case StudyParallelCodes.STOCHASTIC:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Stochastic);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "KPeriod", txtFastPeriod.Text);
                            AssignParameterToStudy(param2, "KAvgType", GetAverageType(cmbFastAvgType.Text));
                            AssignParameterToStudy(param2, "DPeriod", txtSlowPeriod.Text);
                            AssignParameterToStudy(param2, "DAvgType", GetAverageType(cmbSlowAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Both literal spellings and both instrument codes lead to one build. Step and
                    // maximum are parsed as doubles, so "0.02" arrives as 0.02. The Linear Reg and
                    // regression channel sections reuse these same two boxes, so what they hold
                    // depends on which study's panel is shown.
                    case "Paraboli":
                    case "Parabolic SAR":
                    case StudyParallelCodes.INST_PARABOLIC:
                    case StudyParallelCodes.INST_PARABOLIC_SAR:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Parabolic_SAR);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Step", Convert.ToDouble(txtStepValue.Text));
                            AssignParameterToStudy(param2, "Maximum", Convert.ToDouble(txtMaxValue.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The lookback box supplies Period and the average box supplies AvgPeriod,
                    // both parsed with Convert.ToInt32. A decimal entry such as "14.5" therefore
                    // throws FormatException. The three level values are floats, and each level
                    // has its own show flag plus one shading flag.
                    case StudyNames.WILLIAMS_R:
                    case StudyNames.WILLIAMS_PERCENT_R:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.WilliamsR);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtLookbackPeriod.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "MiddleLevel", Convert.ToSingle(txtMiddleLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            AssignParameterToStudy(param2, "LevelShading", chkLevelShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the average type, the average period and the input are set for this
                    // study.
                    case StudyParallelCodes.SMI:
                    case StudyNames.SMI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.SMI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The three TSI sections differ only in study type and in which pair of long
                    // and short boxes they read (Price, Volume or OI). Each variant therefore
                    // keeps its own periods when the user switches between them.
                    case StudyNames.TSI_PRICE:
                    case StudyParallelCodes.INST_TRUE_STRENGTHINDEX:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.TSI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "LPeriod", Convert.ToInt32(txtLongPeriodPrice.Text));
                            AssignParameterToStudy(param2, "SPeriod", Convert.ToInt32(txtShortPeriodPrice.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Same shape as the price variant, but the periods come from the volume boxes.
                    case StudyNames.TSI_VOLUME:
                    case StudyParallelCodes.TSI_VOLUME:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.TSIVolume);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "LPeriod", Convert.ToInt32(txtLongPeriodVolume.Text));
                            AssignParameterToStudy(param2, "SPeriod", Convert.ToInt32(txtShortPeriodVolume.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Same shape again, with the periods from the OI boxes.
                    case StudyNames.TSI_OI:
                    case StudyParallelCodes.TSI_OI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.TSIOI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "LPeriod", Convert.ToInt32(txtLongPeriodOI.Text));
                            AssignParameterToStudy(param2, "SPeriod", Convert.ToInt32(txtShortPeriodOI.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // MAPeriod comes from the average box. Factor is read from the lookback box as
                    // a float, so a fractional entry like "1.5" is accepted for this study.
                    case StudyParallelCodes.DEMA:
                    case StudyNames.DEMA:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Dema);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "MAPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "Factor", Convert.ToSingle(txtLookbackPeriod.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Three aliases for the moving average. The chosen input is also copied to
                    // currentSelectedInput before validation runs, so that field changes even when
                    // the study is rejected.
                    case StudyNames.SIMPLE_MA:
                    case StudyNames.MOVING_AVERAGE:
                    case StudyParallelCodes.INST_SIMPLEMA:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MovingAverage);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            currentSelectedInput = cmbInput.SelectedItem.ToString();
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Builds the same MovingAverage study type, but from the price panel's own
                    // period, average-type and input controls.
                    case StudyParallelCodes.PRICE:
                    case StudyNames.PRICE:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MovingAverage);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtPricePeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbPriceAvgType.Text));
                            AssignParameterToStudy(param2, "Input", cmbPriceInput.SelectedItem.ToString());
                            // SetProperty runs after the parameter assignments and before
                            // validation, so ValidateParamter checks the study once it has been
                            // marked with the Price type.
                            param2.SetProperty(Constants.StudyType.Price);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Four aliases, including the literal "Boilinger", share this section. Unlike
                    // the exhaust variant, the period, average type and deviation come from the
                    // form, and the deviation text is parsed as a float.
                    case "Boilinger":
                    case StudyParallelCodes.BOILINGER:
                    case StudyNames.BOLLINGER_BANDS:
                    case StudyParallelCodes.INST_BOLLINGER_BANDS:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Boilinger);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "SDeviation", Convert.ToSingle(txtDeviation.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The four ROC periods come from the first to fourth value boxes, in that
                    // order. The Keltner section reads the same four boxes for different settings,
                    // so their contents mean different things for each study.
                    case StudyNames.KST:
                    case StudyNames.KNOW_SURE_THING:
                    case StudyParallelCodes.INST_KST:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.KST);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "ROC1", Convert.ToInt32(txtFirstValue.Text));
                            AssignParameterToStudy(param2, "ROC2", Convert.ToInt32(txtSecondValue.Text));
                            AssignParameterToStudy(param2, "ROC3", Convert.ToInt32(txtThirdValue.Text));
                            AssignParameterToStudy(param2, "ROC4", Convert.ToInt32(txtFourthValue.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            // The average type is sent under the key "AfAvgType", not "avgType" as
                            // in the moving-average sections.
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The signal period and its average come from the shared average controls, and
                    // the fast and slow periods each have their own box and combo.
                    case StudyNames.MACD:
                    case StudyParallelCodes.MACD:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MACD);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "FastPeriod", Convert.ToInt32(txtFastPeriod.Text));
                            AssignParameterToStudy(param2, "FastAvgType", GetAverageType(cmbFastAvgType.Text));
                            AssignParameterToStudy(param2, "SlowPeriod", Convert.ToInt32(txtSlowPeriod.Text));
                            AssignParameterToStudy(param2, "SlowAvgType", GetAverageType(cmbSlowAvgType.Text));
                            // The histogram flag is the only setting this section sends that the
                            // histogram section below does not.
                            AssignParameterToStudy(param2, "ShowHistogram", chkShowHistogram.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Sends the same seven values as the MACD section, without ShowHistogram. A
                    // setting added to one of these two sections usually needs adding to the
                    // other.
                    case StudyNames.MACD_HISTOGRAM:
                    case StudyParallelCodes.MACD_HISTOGRAM:
                    case StudyParallelCodes.INST_MACD_HISTOGRAM:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MACDHistogram);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "FastPeriod", Convert.ToInt32(txtFastPeriod.Text));
                            AssignParameterToStudy(param2, "FastAvgType", GetAverageType(cmbFastAvgType.Text));
                            AssignParameterToStudy(param2, "SlowPeriod", Convert.ToInt32(txtSlowPeriod.Text));
                            AssignParameterToStudy(param2, "SlowAvgType", GetAverageType(cmbSlowAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The RSI period has its own box, while the average period and type use the
                    // shared average controls.
                    case StudyNames.RSI:
                    case StudyParallelCodes.RSI:
                    case StudyParallelCodes.INST_RSI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.RSI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtRSIPeriod.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Uses its own period box together with the shared average and level controls.
                    // The level values are parsed as floats, and each has a show flag, followed by
                    // a shading flag.
                    case StudyNames.STOCH_RSI:
                    case StudyParallelCodes.STOCH_RSI:
                    case StudyParallelCodes.INST_STOCH_RSI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.StochasticRSI);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtStochRSIPeriod.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "MiddleLevel", Convert.ToSingle(txtMiddleLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            AssignParameterToStudy(param2, "LevelShading", chkLevelShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // SignalPeriod has its own box. Only the upper and lower level values are
                    // sent, but three show flags are passed, including the middle one.
                    case StudyNames.ROC:
                    case StudyParallelCodes.ROC:
                    case StudyParallelCodes.INST_ROC:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.ROC);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "SignalPeriod", Convert.ToInt32(txtSignalPeriod.Text));
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // FastPeriod and SlowPeriod are parsed as doubles from the step and maximum
                    // boxes shared with the SAR section, so "10" arrives as 10.0 rather than as an
                    // int.
                    case "Linear Reg":
                    case StudyParallelCodes.INST_LINEAR_REGRESSION:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.LinearRegression);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "FastPeriod", Convert.ToDouble(txtStepValue.Text));
                            AssignParameterToStudy(param2, "SlowPeriod", Convert.ToDouble(txtMaxValue.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The regression channel is created as the Real_Mean study type and takes its
                    // deviation from the step box as a double.
                    case "Regression Chann":
                    case StudyNames.REGRESSION_CHANNEL:
                    case StudyParallelCodes.INST_REGRESSION_CHANNEL:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Real_Mean);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Deviation", Convert.ToDouble(txtStepValue.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Four aliases. The period is parsed as a double from the average box, so "20"
                    // reaches the study as 20.0.
                    case StudyNames.STD_DEV:
                    case StudyNames.STANDARD_DEVIATION:
                    case StudyParallelCodes.STANDARD_DEVIATION:
                    case StudyParallelCodes.INST_STANDARD_DEVIATION:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.StandardDeviation);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Period", Convert.ToDouble(txtAvgPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The controls are read against their names. FastPeriod comes from the average
                    // box with the main average combo, SlowPeriod from the fast box with the fast
                    // combo, and SDeviation as a double from the slow box. Entering 12, 26 and 9
                    // in those three boxes gives FastPeriod 12, SlowPeriod 26 and SDeviation 9.0.
                    case StudyNames.PRICE_OSCILLATOR:
                    case StudyParallelCodes.PRICE_OSCILLATOR:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.PriceOscillator);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "FastPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "FastAvgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "SlowPeriod", Convert.ToInt32(txtFastPeriod.Text));
                            AssignParameterToStudy(param2, "SlowAvgType", GetAverageType(cmbFastAvgType.Text));
                            AssignParameterToStudy(param2, "SDeviation", Convert.ToDouble(txtSlowPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Reached only through the StudyNames constant. The period is parsed as a
                    // double, and the levels are floats with show and shading flags, as in the
                    // other oscillators.
                    case StudyNames.DPO:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.DetrendedOscillator);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToDouble(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "MiddleLevel", Convert.ToSingle(txtMiddleLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            AssignParameterToStudy(param2, "LevelShading", chkLevelShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // No control is read and CreatedTime is not stamped. The study is returned as
                    // CreateStudy produced it, provided its own check passes.
                    case "Target Study":
                    case StudyParallelCodes.INST_TARGET_STUDY:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Target_Study);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Reads the four shared value boxes: the first as a double Deviation, the
                    // second as the Int32 Period, the third as an Int32 SDeviation and the fourth
                    // as the Int32 Shift. Because the last three use Convert.ToInt32, entering
                    // "2.5" in the third box throws and the call returns null.
                    case StudyNames.KELTNER:
                    case StudyNames.KELTNER_CHANNEL:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.KeltnerChannel);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Deviation", Convert.ToDouble(txtFirstValue.Text));
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtSecondValue.Text));
                            AssignParameterToStudy(param2, "SDeviation", Convert.ToInt32(txtThirdValue.Text));
                            AssignParameterToStudy(param2, "Shift", Convert.ToInt32(txtFourthValue.Text));
                            AssignParameterToStudy(param2, "ShowBands", chkShowBands.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the input selection is configured.
                    case "Y-Price":
                    case StudyParallelCodes.INST_YESTERDAY_PRICE:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.YesterDay_Price);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the input selection is configured, as in the section above.
                    case StudyNames.HEIKEN_ASHI:
                    case StudyParallelCodes.INST_HEIKEN_ASHI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.HeikenAshi);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Constructed directly so that its six line members can be reached. Each of
                    // the three call lines and three put lines takes its colour, dash style,
                    // thickness, line style and enabled state from its own row of controls, and
                    // Validate then decides whether the study is accepted.
                    case StudyParallelCodes.OISUPPORTRESISTANCE:
                        {
                            OISupportResistance param2 = new OISupportResistance();
                            param2.CreatedTime = DateTime.Now;

                            param2.Call1.Color = btnCall1Color.BackColor;
                            param2.Call1.DashStyle = cmbCall1Dash.Text;
                            param2.Call1.Thickness = numCall1Thickness.Value;
                            param2.Call1.LineStyle = cmbCall1Style.Text;
                            param2.Call1.Enabled = chkCall1.Checked;

                            param2.Call2.Color = btnCall2Color.BackColor;
                            param2.Call2.DashStyle = cmbCall2Dash.Text;
                            param2.Call2.Thickness = numCall2Thickness.Value;
                            param2.Call2.LineStyle = cmbCall2Style.Text;
                            param2.Call2.Enabled = chkCall2.Checked;

                            param2.Call3.Color = btnCall3Color.BackColor;
                            param2.Call3.DashStyle = cmbCall3Dash.Text;
                            param2.Call3.Thickness = numCall3Thickness.Value;
                            param2.Call3.LineStyle = cmbCall3Style.Text;
                            param2.Call3.Enabled = chkCall3.Checked;

                            param2.Put1.Color = btnPut1Color.BackColor;
                            param2.Put1.DashStyle = cmbPut1Dash.Text;
                            param2.Put1.Thickness = numPut1Thickness.Value;
                            param2.Put1.LineStyle = cmbPut1Style.Text;
                            param2.Put1.Enabled = chkPut1.Checked;

                            param2.Put2.Color = btnPut2Color.BackColor;
                            param2.Put2.DashStyle = cmbPut2Dash.Text;
                            param2.Put2.Thickness = numPut2Thickness.Value;
                            param2.Put2.LineStyle = cmbPut2Style.Text;
                            param2.Put2.Enabled = chkPut2.Checked;

                            param2.Put3.Color = btnPut3Color.BackColor;
                            param2.Put3.DashStyle = cmbPut3Dash.Text;
                            param2.Put3.Thickness = numPut3Thickness.Value;
                            param2.Put3.LineStyle = cmbPut3Style.Text;
                            param2.Put3.Enabled = chkPut3.Checked;

                            if (param2.Validate())
                                param = param2;
                            break;
                        }
                    // Each of the four show checkboxes is written twice: once as a named parameter
                    // and once as the matching line's Enabled flag. This keeps both views of the
                    // setting in agreement.
                    case StudyParallelCodes.TRENDINGOI:
                        {
                            TrendingOI param2 = new TrendingOI();
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "ShowTotalCall", chkTotalCall.Checked);
                            AssignParameterToStudy(param2, "ShowTotalPut", chkTotalPut.Checked);
                            AssignParameterToStudy(param2, "ShowDiff", chkDiff.Checked);
                            AssignParameterToStudy(param2, "ShowVWAP", chkVWAP.Checked);

                            param2.TotalCallLine.Color = btnTotalCallColor.BackColor;
                            param2.TotalCallLine.DashStyle = cmbTotalCallDash.Text;
                            param2.TotalCallLine.Thickness = numTotalCallThickness.Value;
                            param2.TotalCallLine.Enabled = chkTotalCall.Checked;

                            param2.TotalPutLine.Color = btnTotalPutColor.BackColor;
                            param2.TotalPutLine.DashStyle = cmbTotalPutDash.Text;
                            param2.TotalPutLine.Thickness = numTotalPutThickness.Value;
                            param2.TotalPutLine.Enabled = chkTotalPut.Checked;

                            param2.DiffLine.Color = btnDiffColor.BackColor;
                            param2.DiffLine.DashStyle = cmbDiffDash.Text;
                            param2.DiffLine.Thickness = numDiffThickness.Value;
                            param2.DiffLine.Enabled = chkDiff.Checked;

                            param2.vWapLine.Color = btnVWAPColor.BackColor;
                            param2.vWapLine.DashStyle = cmbVWAPDash.Text;
                            param2.vWapLine.Thickness = numVWAPThickness.Value;
                            param2.vWapLine.Enabled = chkVWAP.Checked;

                            // FontFamilyName is the selected family. FontDescription is the same
                            // name followed by ConstantString.FontSeparator. The family and style
                            // objects come from the selectedFontFamily and selectedFontStyle
                            // fields.
                            param2.FontFamilyName = cmbFontfamily.SelectedItem.ToString();
                            param2.FontDescription = string.Concat(cmbFontfamily.SelectedItem.ToString(), ConstantString.FontSeparator);
                            param2.TextFontFamily = selectedFontFamily;
                            param2.TextFontStyle = selectedFontStyle;
                            // Font size and strike count are converted through their string form
                            // into Int32. A numeric control showing a fraction such as "10.5"
                            // would throw FormatException here.
                            param2.FontSize = Convert.ToInt32(numFontSize.Value.ToString());
                            param2.StrikeCount = Convert.ToInt32(numStrikeCount.Value.ToString());
                            param2.ShowTotalCallText = rbTotalCallText.Checked;
                            param2.ShowTotalPutText = rbTotalPutText.Checked;
                            param2.ShowDiffText = rbDiffText.Checked;
                            // If the strike combo was never bound or has no selection,
                            // LoadStrikePrices(false) fills it first. The cast on the next line
                            // still needs a StrikePriceDetails item to be selected afterwards; a
                            // null selection throws, and the call returns null.
                            if (cmbStrikePrice.DataSource == null || cmbStrikePrice.SelectedItem == null)
                            {
                                LoadStrikePrices(false);
                            }
                            float strikePrice = ((StrikePriceDetails)cmbStrikePrice.SelectedItem).StrikePrice;
                            // The strike is stored in the float's string form under the current
                            // culture, so 21500 becomes "21500" and 21550.5 becomes "21550.5".
                            param2.StrikePrice = strikePrice.ToString();
                            param2.ShowVWAPText = rbVWAPText.Checked;
                            param2.ShowLegend = rbShowLegend.Checked;
                            param2.ShowValues = rbShowValues.Checked;
                            // Initialize is called only after every property above has been set,
                            // and before Validate.
                            param2.Initialize();

                            if (param2.Validate())
                                param = param2;
                            break;
                        }
                    // Only the input selection is configured.
                    case "Tradeview Price":
                    case StudyParallelCodes.INST_TRADEVIEW_PRICE:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.TradeViewPrice);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Sets the average period, average type and input. It mirrors the
                    // moving-average section but does not store currentSelectedInput.
                    case StudyParallelCodes.VSMA:
                    case StudyNames.VSMA:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.VSMA);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Besides the average settings, this passes the upper and lower levels and
                    // three show flags, with no middle level value.
                    case StudyParallelCodes.ADX:
                    case StudyNames.ADX:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.ADX);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // No controls are read and CreatedTime is not stamped here.
                    case StudyParallelCodes.STF_VSMA:
                    case StudyNames.STF_VSMA:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.StfVsma);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The parameter key is written in lower case as "period", and its value comes
                    // from the Aroon numeric control's Text through Convert.ToInt32.
                    case "Aroon":
                    case StudyParallelCodes.AROON:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Aroon);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "period", Convert.ToInt32(numAroon.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Five pattern checkboxes become five boolean show parameters, and nothing
                    // else is configured.
                    case StudyParallelCodes.CANDLE_PATTERN:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.CandlePattern);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "ShowDoji", chkDoji.Checked);
                            AssignParameterToStudy(param2, "ShowHammer", chkHammer.Checked);
                            AssignParameterToStudy(param2, "ShowEngulfing", chkEngulfing.Checked);
                            AssignParameterToStudy(param2, "ShowHarami", chkHarami.Checked);
                            AssignParameterToStudy(param2, "ShowStar", chkStar.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Settings come from the profile panel, with the average type and input taken
                    // from the shared combos.
                    case StudyParallelCodes.VOLUME_PROFILE:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.VolumeProfile);
                            param2.CreatedTime = DateTime.Now;
                            param2.Parameter["ShowPOC"] = chkShowPOC.Checked;
                            AssignParameterToStudy(param2, "ShowPOC", chkShowPOC.Checked);
                            AssignParameterToStudy(param2, "ShowVAH", chkShowVAH.Checked);
                            AssignParameterToStudy(param2, "ShowVAL", chkShowVAL.Checked);
                            AssignParameterToStudy(param2, "ShowHigh", chkShowHigh.Checked);
                            AssignParameterToStudy(param2, "ShowLow", chkShowLow.Checked);
                            AssignParameterToStudy(param2, "ShowClose", chkShowClose.Checked);
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtProfilePeriod.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            // ValueArea is parsed as Int32 and then widened to float, so "70"
                            // becomes 70f and "70.5" throws FormatException.
                            AssignParameterToStudy(param2, "ValueArea", (float)Convert.ToInt32(txtValueArea.Text));
                            AssignParameterToStudy(param2, "RowCount", Convert.ToInt32(txtRowCount.Text));
                            AssignParameterToStudy(param2, "RowSize", Convert.ToInt32(txtRowSize.Text));
                            // The tick size is parsed as a decimal and then converted with
                            // Convert.ToInt32, which rounds to the nearest value with ties going
                            // to even. So "2.5" gives 2, "3.5" gives 4 and "0.05" gives 0.
                            AssignParameterToStudy(param2, "Factor", Convert.ToInt32(Convert.ToDecimal(txtTickSize.Text)));
                            AssignParameterToStudy(param2, "ShowLabels", chkShowLabels.Checked);
                            // Transparency and width are parsed as Int32 from their own boxes.
                            AssignParameterToStudy(param2, "Transparency", Convert.ToInt32(txtTransparency.Text));
                            AssignParameterToStudy(param2, "Width", Convert.ToInt32(txtProfileWidth.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Follows the volume-profile section using the MP-prefixed controls, and adds
                    // volume, buy, delta and sell flags. The same ValueArea and tick-size
                    // conversions apply, so "0.25" in the tick box gives a Factor of 0.
                    case StudyParallelCodes.MARKET_PROFILE:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MarketProfile);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "ShowVAH", chkMPShowVAH.Checked);
                            AssignParameterToStudy(param2, "ShowHigh", chkMPShowHigh.Checked);
                            AssignParameterToStudy(param2, "ShowClose", chkMPShowClose.Checked);
                            AssignParameterToStudy(param2, "avgType", GetAverageType(cmbAvgType.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtMPPeriod.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "ValueArea", (float)Convert.ToInt32(txtMPValueArea.Text));
                            AssignParameterToStudy(param2, "RowCount", Convert.ToInt32(txtMPRowCount.Text));
                            AssignParameterToStudy(param2, "RowSize", Convert.ToInt32(txtMPRowSize.Text));
                            AssignParameterToStudy(param2, "Factor", Convert.ToInt32(Convert.ToDecimal(txtMPTickSize.Text)));
                            AssignParameterToStudy(param2, "ShowLabels", chkMPShowLabels.Checked);
                            AssignParameterToStudy(param2, "ShowVolume", chkMPShowVolume.Checked);
                            AssignParameterToStudy(param2, "ShowBuy", chkMPShowBuy.Checked);
                            AssignParameterToStudy(param2, "ShowDelta", chkMPShowDelta.Checked);
                            AssignParameterToStudy(param2, "ShowSell", chkMPShowSell.Checked);
                            AssignParameterToStudy(param2, "Transparency", Convert.ToInt32(txtMPTransparency.Text));
                            AssignParameterToStudy(param2, "Width", Convert.ToInt32(txtMPWidth.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Every price parameter is set to 0f, and no form control is read.
                    case StudyParallelCodes.PRICE_LEVELS:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.PriceLevels);
                            param2.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(param2, "OpenPrice", 0f);
                            AssignParameterToStudy(param2, "HighPrice", 0f);
                            AssignParameterToStudy(param2, "LowPrice", 0f);
                            AssignParameterToStudy(param2, "ClosePrice", 0f);
                            AssignParameterToStudy(param2, "PrevClose", 0f);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Builds an OpeningRange study whose decimal count follows an existing DATR
                    // study on the chart, when one is found.
                    case StudyParallelCodes.DATR_PIVOT:
                        {
                            // Precision used when no DATR study is present or reading its
                            // parameters fails.
                            int decimals = 5;
                            // This inner try stops a failure in pivot loading or in the DATR
                            // lookup from cancelling the build. The error is reported and the
                            // section continues with the current decimals value.
                            try
                            {
                                // Loads the pivot values before the DicPivotValues lookup further
                                // down reads them.
                                PivotLevels.LoadPivotValues();
                                // Takes the first graph instance key that contains the DATR code.
                                // If there are several DATR instances, the order of Keys decides
                                // which one supplies Decimals.
                                string datrKey = graphData.graphInstContainer.Keys.FirstOrDefault(x => x.Contains(StudyParallelCodes.DATR));
                                if (!string.IsNullOrEmpty(datrKey))
                                {
                                    // The double cast assumes the stored study is a DATR. Anything
                                    // else throws InvalidCastException, which is caught just below
                                    // and leaves decimals at 5.
                                    DATR datrStudy = (DATR)(IStudy)graphData.graphInstContainer[datrKey].Study;
                                    decimals = GetIntParameter(datrStudy.Parameters.Values, "Decimals");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Reported with the DatrStudyCode prefix rather than the outer
                                // CreateStudyCode one, so the notification shows which stage
                                // failed.
                                GeneralEvents.Reference.SendGeneralNotificationWithNotifierType(this, ConstantString.DatrStudyCode + ex.ToString());
                            }
                            IStudy param2 = CreateStudy(Constants.StudyType.OpeningRange);
                            param2.CreatedTime = DateTime.Now;
                            // The ATR period and both percentages are parsed as Int32 and are not
                            // protected by the inner try, so a bad entry here still ends the call
                            // with null.
                            AssignParameterToStudy(param2, "ATRPeriod", Convert.ToInt32(txtAtrPeriod.Text));
                            AssignParameterToStudy(param2, "UpperPercent", Convert.ToInt32(txtUpperPercent.Text));
                            AssignParameterToStudy(param2, "LowerPercent", Convert.ToInt32(txtLowerPercent.Text));
                            PivotData pivotData = null;
                            // The pivot key is the scrip code followed directly by the exchange,
                            // with no separator: code "ABC" on exchange "XY" gives "ABCXY".
                            string pivotKey = string.Concat(graphData.ScripInfo.ScripCode, graphData.ScripInfo.Exchange);
                            if (PivotLevels.DicPivotValues.ContainsKey(pivotKey))
                            {
                                pivotData = PivotLevels.DicPivotValues[pivotKey];
                            }
                            // If the key is not in the map, pivotData stays null and 0f is sent as
                            // the pivot value.
                            AssignParameterToStudy(param2, "PivotValue", pivotData != null ? pivotData.PivotPoint : 0f);
                            AssignParameterToStudy(param2, "ColorCode", 757);
                            // Decimals is 5 unless a DATR study supplied its own value.
                            AssignParameterToStudy(param2, "Decimals", decimals);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Reached by the pivot code or by the standard-pivot text itself. PivotType
                    // and TimeFrame are passed as the combos' text, and the same type text decides
                    // which group of line properties is copied.
                    case StudyParallelCodes.PIVOT:
                    case ConstantString.STR_STANDARD_PIVOT:
                        {
                            PivotStudy objpivot = new PivotStudy();
                            objpivot.CreatedTime = DateTime.Now;
                            AssignParameterToStudy(objpivot, "PivotType", cmbPivotType.Text);
                            AssignParameterToStudy(objpivot, "TimeFrame", cmbPivotTimeFrame.Text);
                            // string.Equals compares ordinally and is case-sensitive, so the combo
                            // text must match a ConstantString value exactly. Only one group is
                            // written: 7 lines for standard, 13 for HLC, 9 lines plus four levels
                            // for Fibonacci, and 3 for CPR. Any other text writes no line
                            // settings, and the pivot is validated with its line members as
                            // constructed.
                            if (cmbPivotType.Text.Equals(ConstantString.STR_STANDARD_PIVOT))
                            {
                                // Each line in the standard group takes its enabled state, colour,
                                // dash style, thickness and line style from its own row of
                                // controls.
                                objpivot.R3.Enabled = chkR3.Checked;
                                objpivot.R3.Color = btnR3Color.BackColor;
                                objpivot.R3.DashStyle = cmbR3Dash.Text;
                                objpivot.R3.Thickness = numR3Thickness.Value;
                                objpivot.R3.LineStyle = cmbR3Style.Text;

                                objpivot.R2.Enabled = chkR2.Checked;
                                objpivot.R2.Color = btnR2Color.BackColor;
                                objpivot.R2.DashStyle = cmbR2Dash.Text;
                                objpivot.R2.Thickness = numR2Thickness.Value;
                                objpivot.R2.LineStyle = cmbR2Style.Text;

                                objpivot.R1.Enabled = chkR1.Checked;
                                objpivot.R1.Color = btnR1Color.BackColor;
                                objpivot.R1.DashStyle = cmbR1Dash.Text;
                                objpivot.R1.Thickness = numR1Thickness.Value;
                                objpivot.R1.LineStyle = cmbR1Style.Text;

                                objpivot.PP.Enabled = chkPP.Checked;
                                objpivot.PP.Color = btnPPColor.BackColor;
                                objpivot.PP.DashStyle = cmbPPDash.Text;
                                objpivot.PP.Thickness = numPPThickness.Value;
                                objpivot.PP.LineStyle = cmbPPStyle.Text;

                                objpivot.S3.Enabled = chkS3.Checked;
                                objpivot.S3.Color = btnS3Color.BackColor;
                                objpivot.S3.DashStyle = cmbS3Dash.Text;
                                objpivot.S3.Thickness = numS3Thickness.Value;
                                objpivot.S3.LineStyle = cmbS3Style.Text;

                                objpivot.S2.Enabled = chkS2.Checked;
                                objpivot.S2.Color = btnS2Color.BackColor;
                                objpivot.S2.DashStyle = cmbS2Dash.Text;
                                objpivot.S2.Thickness = numS2Thickness.Value;
                                objpivot.S2.LineStyle = cmbS2Style.Text;

                                objpivot.S1.Enabled = chkS1.Checked;
                                objpivot.S1.Color = btnS1Color.BackColor;
                                objpivot.S1.DashStyle = cmbS1Dash.Text;
                                objpivot.S1.Thickness = numS1Thickness.Value;
                                objpivot.S1.LineStyle = cmbS1Style.Text;
                            }
                            else if (cmbPivotType.Text.Equals(ConstantString.STR_HLC_PIVOT))
                            {
                                //****************high,low,close data*********************//
                                objpivot.H6.Enabled = chkH6.Checked;
                                // Each of the 13 lines in this group takes the same five settings
                                // from its own row of controls.
                                objpivot.H6.Color = btnH6Color.BackColor;
                                objpivot.H6.DashStyle = cmbH6Dash.Text;
                                objpivot.H6.Thickness = numH6Thickness.Value;
                                objpivot.H6.LineStyle = cmbH6Style.Text;

                                objpivot.H5.Enabled = chkH5.Checked;
                                objpivot.H5.Color = btnH5Color.BackColor;
                                objpivot.H5.DashStyle = cmbH5Dash.Text;
                                objpivot.H5.Thickness = numH5Thickness.Value;
                                objpivot.H5.LineStyle = cmbH5Style.Text;

                                objpivot.H4.Enabled = chkH4.Checked;
                                objpivot.H4.Color = btnH4Color.BackColor;
                                objpivot.H4.DashStyle = cmbH4Dash.Text;
                                objpivot.H4.Thickness = numH4Thickness.Value;
                                objpivot.H4.LineStyle = cmbH4Style.Text;

                                objpivot.H3.Enabled = chkH3.Checked;
                                objpivot.H3.Color = btnH3Color.BackColor;
                                objpivot.H3.DashStyle = cmbH3Dash.Text;
                                objpivot.H3.Thickness = numH3Thickness.Value;
                                objpivot.H3.LineStyle = cmbH3Style.Text;

                                objpivot.H2.Enabled = chkH2.Checked;
                                objpivot.H2.Color = btnH2Color.BackColor;
                                objpivot.H2.DashStyle = cmbH2Dash.Text;
                                objpivot.H2.Thickness = numH2Thickness.Value;
                                objpivot.H2.LineStyle = cmbH2Style.Text;

                                objpivot.H1.Enabled = chkH1.Checked;
                                objpivot.H1.Color = btnH1Color.BackColor;
                                objpivot.H1.DashStyle = cmbH1Dash.Text;
                                objpivot.H1.Thickness = numH1Thickness.Value;
                                objpivot.H1.LineStyle = cmbH1Style.Text;

                                objpivot.CP.Enabled = chkCP.Checked;
                                objpivot.CP.Color = btnCPColor.BackColor;
                                objpivot.CP.DashStyle = cmbCPDash.Text;
                                objpivot.CP.Thickness = numCPThickness.Value;
                                objpivot.CP.LineStyle = cmbCPStyle.Text;

                                objpivot.L1.Enabled = chkL1.Checked;
                                objpivot.L1.Color = btnL1Color.BackColor;
                                objpivot.L1.DashStyle = cmbL1Dash.Text;
                                objpivot.L1.Thickness = numL1Thickness.Value;
                                objpivot.L1.LineStyle = cmbL1Style.Text;

                                objpivot.L2.Enabled = chkL2.Checked;
                                objpivot.L2.Color = btnL2Color.BackColor;
                                objpivot.L2.DashStyle = cmbL2Dash.Text;
                                objpivot.L2.Thickness = numL2Thickness.Value;
                                objpivot.L2.LineStyle = cmbL2Style.Text;

                                objpivot.L3.Enabled = chkL3.Checked;
                                objpivot.L3.Color = btnL3Color.BackColor;
                                objpivot.L3.DashStyle = cmbL3Dash.Text;
                                objpivot.L3.Thickness = numL3Thickness.Value;
                                objpivot.L3.LineStyle = cmbL3Style.Text;

                                objpivot.L4.Enabled = chkL4.Checked;
                                objpivot.L4.Color = btnL4Color.BackColor;
                                objpivot.L4.DashStyle = cmbL4Dash.Text;
                                objpivot.L4.Thickness = numL4Thickness.Value;
                                objpivot.L4.LineStyle = cmbL4Style.Text;

                                objpivot.L5.Enabled = chkL5.Checked;
                                objpivot.L5.Color = btnL5Color.BackColor;
                                objpivot.L5.DashStyle = cmbL5Dash.Text;
                                objpivot.L5.Thickness = numL5Thickness.Value;
                                objpivot.L5.LineStyle = cmbL5Style.Text;

                                objpivot.L6.Enabled = chkL6.Checked;
                                objpivot.L6.Color = btnL6Color.BackColor;
                                objpivot.L6.DashStyle = cmbL6Dash.Text;
                                objpivot.L6.Thickness = numL6Thickness.Value;
                                objpivot.L6.LineStyle = cmbL6Style.Text;
                            }
                            else if (cmbPivotType.Text.Equals(ConstantString.STR_FIBONACCI_PIVOT))
                            {
                                //*************Fibonacci Pivot***************************//
                                objpivot.FR4.Enabled = chkFR4.Checked;
                                // The nine lines in this group follow the same five-setting
                                // pattern.
                                objpivot.FR4.Color = btnFR4Color.BackColor;
                                objpivot.FR4.DashStyle = cmbFR4Dash.Text;
                                objpivot.FR4.Thickness = numFR4Thickness.Value;
                                objpivot.FR4.LineStyle = cmbFR4Style.Text;

                                objpivot.FR3.Enabled = chkFR3.Checked;
                                objpivot.FR3.Color = btnFR3Color.BackColor;
                                objpivot.FR3.DashStyle = cmbFR3Dash.Text;
                                objpivot.FR3.Thickness = numFR3Thickness.Value;
                                objpivot.FR3.LineStyle = cmbFR3Style.Text;

                                objpivot.FR2.Enabled = chkFR2.Checked;
                                objpivot.FR2.Color = btnFR2Color.BackColor;
                                objpivot.FR2.DashStyle = cmbFR2Dash.Text;
                                objpivot.FR2.Thickness = numFR2Thickness.Value;
                                objpivot.FR2.LineStyle = cmbFR2Style.Text;

                                objpivot.FR1.Enabled = chkFR1.Checked;
                                objpivot.FR1.Color = btnFR1Color.BackColor;
                                objpivot.FR1.DashStyle = cmbFR1Dash.Text;
                                objpivot.FR1.Thickness = numFR1Thickness.Value;
                                objpivot.FR1.LineStyle = cmbFR1Style.Text;

                                objpivot.FPP.Enabled = chkFPP.Checked;
                                objpivot.FPP.Color = btnFPPColor.BackColor;
                                objpivot.FPP.DashStyle = cmbFPPDash.Text;
                                objpivot.FPP.Thickness = numFPPThickness.Value;
                                objpivot.FPP.LineStyle = cmbFPPStyle.Text;

                                objpivot.FS3.Enabled = chkFS3.Checked;
                                objpivot.FS3.Color = btnFS3Color.BackColor;
                                objpivot.FS3.DashStyle = cmbFS3Dash.Text;
                                objpivot.FS3.Thickness = numFS3Thickness.Value;
                                objpivot.FS3.LineStyle = cmbFS3Style.Text;

                                objpivot.FS2.Enabled = chkFS2.Checked;
                                objpivot.FS2.Color = btnFS2Color.BackColor;
                                objpivot.FS2.DashStyle = cmbFS2Dash.Text;
                                objpivot.FS2.Thickness = numFS2Thickness.Value;
                                objpivot.FS2.LineStyle = cmbFS2Style.Text;

                                objpivot.FS1.Enabled = chkFS1.Checked;
                                objpivot.FS1.Color = btnFS1Color.BackColor;
                                objpivot.FS1.DashStyle = cmbFS1Dash.Text;
                                objpivot.FS1.Thickness = numFS1Thickness.Value;
                                objpivot.FS1.LineStyle = cmbFS1Style.Text;

                                objpivot.FS4.Enabled = chkFS4.Checked;
                                objpivot.FS4.Color = btnFS4Color.BackColor;
                                objpivot.FS4.DashStyle = cmbFS4Dash.Text;
                                objpivot.FS4.Thickness = numFS4Thickness.Value;
                                objpivot.FS4.LineStyle = cmbFS4Style.Text;

                                // The four Fibonacci levels are parsed as decimal, so "0.382"
                                // stays exact rather than becoming a binary float. Apart from type
                                // and time frame, these are the only pivot settings sent through
                                // AssignParameterToStudy.
                                AssignParameterToStudy(objpivot, "FibLevel1", Convert.ToDecimal(txtFibLevel1.Text));
                                AssignParameterToStudy(objpivot, "FibLevel2", Convert.ToDecimal(txtFibLevel2.Text));
                                AssignParameterToStudy(objpivot, "FibLevel3", Convert.ToDecimal(txtFibLevel3.Text));
                                AssignParameterToStudy(objpivot, "FibLevel4", Convert.ToDecimal(txtFibLevel4.Text));
                            }
                            else if (cmbPivotType.Text.Equals(ConstantString.STR_CPRDATA))
                            {
                                // Three lines, each with the same five settings.
                                objpivot.CPR.Enabled = chkCPR.Checked;
                                objpivot.CPR.Color = btnCPRColor.BackColor;
                                objpivot.CPR.DashStyle = cmbCPRDash.Text;
                                objpivot.CPR.Thickness = numCPRThickness.Value;
                                objpivot.CPR.LineStyle = cmbCPRStyle.Text;

                                objpivot.LB.Enabled = chkLB.Checked;
                                objpivot.LB.Color = btnLBColor.BackColor;
                                objpivot.LB.DashStyle = cmbLBDash.Text;
                                objpivot.LB.Thickness = numLBThickness.Value;
                                objpivot.LB.LineStyle = cmbLBStyle.Text;

                                objpivot.UB.Enabled = chkUB.Checked;
                                objpivot.UB.Color = btnUBColor.BackColor;
                                objpivot.UB.DashStyle = cmbUBDash.Text;
                                objpivot.UB.Thickness = numUBThickness.Value;
                                objpivot.UB.LineStyle = cmbUBStyle.Text;
                            }
                            // Validation runs on whichever group was filled, or on none if the
                            // type text matched no branch.
                            if (objpivot.Validate())
                                param = objpivot;
                            break;
                        }
                    case StudyParallelCodes.INST_RENKO_CHART:
                        {
                            // Holds the Renko entry from the saved graph template, if the template
                            // has one.
                            GraphObject student = null;
                            if (graphData.objGraphTemplate != null)
                            {
                                // The loop does not stop at a match, so if there is more than one
                                // Renko entry the last one is kept.
                                for (int i = 0; i < graphData.objGraphTemplate.arr_New.Length; i++)
                                {
                                    if (graphData.objGraphTemplate.arr_New[i].StudyName.ToString() == StudyParallelCodes.INST_RENKO_CHART)
                                        student = graphData.objGraphTemplate.arr_New[i];
                                }
                            }
                            // The starting value is replaced in both branches below before it is
                            // read.
                            float ret = 0.00f;
                            // The interval-changed flag on the graph data is cleared every time a
                            // Renko study is built here, before any parsing that could throw. The
                            // flag is therefore cleared even when the build later fails.
                            graphData.isRenkoIntervalChanged = false;
                            IStudy renkoStudy = CreateStudy(Constants.StudyType.Renko);
                            renkoStudy.CreatedTime = DateTime.Now;
                            // The style combo is bound to data rows. When the selected item is not
                            // a DataRowView, avgType is not set and the brick size falls back to
                            // the computed value.
                            DataRowView drv = cmbRenkoStyle.SelectedItem as DataRowView;
                            if (drv != null)
                                AssignParameterToStudy(renkoStudy, "avgType", drv.Row.ItemArray[0].ToString());
                            // The ATR length numeric's decimal value is converted with
                            // Convert.ToInt32, which rounds to the nearest value with ties going
                            // to even.
                            AssignParameterToStudy(renkoStudy, "Period", Convert.ToInt32(numericATRlength.Value));
                            AssignParameterToStudy(renkoStudy, "Input", cmbInput.SelectedItem.ToString());
                            // When there is a template entry and CheckRenkoMaxMin accepts it,
                            // LoadDefaultValues also receives the chart's rdata. Otherwise it is
                            // called with false and no data. Its result becomes the brick size for
                            // every style except classic.
                            if (student != null && CheckRenkoMaxMin(student))
                                ret = LoadDefaultValues(numericATRlength.Value.ToString(), cmbInput.SelectedItem.ToString(), CheckRenkoMaxMin(student), graphData.rdata);
                            else
                                ret = LoadDefaultValues(numericATRlength.Value.ToString(), cmbInput.SelectedItem.ToString(), false);
                            // Classic bricks use the typed size parsed as a float, and every other
                            // style uses ret. Example: typing "5" with the classic style gives a
                            // BrickSize of 5f, whatever ret was.
                            if (drv != null && drv.Row.ItemArray[0].ToString() == ConstantString.CLASSIC_BRICK)
                                AssignParameterToStudy(renkoStudy, "BrickSize", Convert.ToSingle(txbRenkoBrickSize.Text));
                            else
                                AssignParameterToStudy(renkoStudy, "BrickSize", ret);
                            // The key "PErcentage" keeps that capitalisation, and the value is
                            // parsed from the numeric's Text as a float.
                            AssignParameterToStudy(renkoStudy, "PErcentage", Convert.ToSingle(numericPerATR.Text));
                            if (renkoStudy.ValidateParamter())
                                param = renkoStudy;
                            break;
                        }
                    case StudyParallelCodes.ICHIMOKU:
                        {
                            // Constructed directly so that its line members can be reached.
                            Ichimoku param2 = new Ichimoku();
                            param2.CreatedTime = DateTime.Now;
                            // The four periods are parsed as Int32 from their own boxes.
                            AssignParameterToStudy(param2, "TenkanSen", Convert.ToInt32(txtTenKanSen.Text));
                            AssignParameterToStudy(param2, "Kijunsen", Convert.ToInt32(txtKijunSen.Text));
                            AssignParameterToStudy(param2, "Senkoub", Convert.ToInt32(txtSenkouB.Text));
                            AssignParameterToStudy(param2, "Chiko", Convert.ToInt32(txtChiko.Text));

                            // These five lines take only enabled state, colour and thickness; no
                            // dash or line style is read for them.
                            param2.Tenk.Enabled = chkTenkan.Checked;
                            param2.Tenk.Color = btnTenkanColor.BackColor;
                            param2.Tenk.Thickness = numTenkanThickness.Value;

                            param2.Kijun.Enabled = chkKijun.Checked;
                            param2.Kijun.Color = btnKijunColor.BackColor;
                            param2.Kijun.Thickness = numKijunThickness.Value;

                            param2.SpanA.Enabled = chkSpanA.Checked;
                            param2.SpanA.Color = btnSpanAColor.BackColor;
                            param2.SpanA.Thickness = numSpanAThickness.Value;

                            param2.SpanB.Enabled = chkSpanB.Checked;
                            param2.SpanB.Color = btnSpanBColor.BackColor;
                            param2.SpanB.Thickness = numSpanBThickness.Value;

                            param2.Chiko.Enabled = chkChiko.Checked;
                            param2.Chiko.Color = btnChikoColor.BackColor;
                            param2.Chiko.Thickness = numChikoThickness.Value;

                            // The cloud's enabled flag is on CloudArea, while the colours go to
                            // Cloud0 (from the down button) and Cloud1 (from the up button). A
                            // single trackbar value sets both alphas, so the two fills always have
                            // the same transparency.
                            param2.CloudArea.Enabled = chkCloudArea.Checked;
                            param2.Cloud0.Color = btnCloudDownColor.BackColor;
                            param2.Cloud1.Color = btnCloudUpColor.BackColor;
                            param2.Cloud0.Alpha = trkCloudAlpha.Value;
                            param2.Cloud1.Alpha = trkCloudAlpha.Value;
                            if (param2.Validate())
                                param = param2;
                            break;
                        }
                    // This section and the next several do not stamp CreatedTime. The momentum
                    // period has its own box, and the average uses the shared controls.
                    case StudyParallelCodes.MOMENTUM:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MomentumIndicator);
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtMomentumPeriod.Text));
                            AssignParameterToStudy(param2, "AvgPeriod", Convert.ToInt32(txtAvgPeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Medium term, long term and an average type come from the volume panel, and
                    // no input selection is read.
                    case StudyNames.VOLUME_OSCILLATOR:
                    case StudyNames.VOLUME_OSC:
                    case StudyParallelCodes.INST_VOLUMEOSCILLATOR:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.VolumeOsillator);
                            AssignParameterToStudy(param2, "Mediumterm", Convert.ToInt32(txtMediumTerm.Text));
                            AssignParameterToStudy(param2, "Longterm", Convert.ToInt32(txtLongTerm.Text));
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbVolumeAvgType.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the input and the period from the weighted period box are set.
                    case StudyNames.WMA:
                    case StudyNames.WEIGHTED:
                    case StudyParallelCodes.INST_WEIGHTED:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Weighted);
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtWeightedPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // Only the input and the period from the EMA period box are set.
                    case StudyNames.EMA:
                    case StudyNames.EXPONENTIAL:
                    case StudyParallelCodes.INST_EMA:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Exponential);
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtEmaPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The period is the only setting.
                    case StudyParallelCodes.MASS_INDEX:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MassIndex);
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtMassIndexPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The period comes from its own box, with the shared float levels and the show
                    // and shading flags.
                    case StudyNames.MFI:
                    case StudyNames.MONEY_FLOW:
                    case StudyParallelCodes.INST_MFI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.MoneyFlowIndex);
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtMfiPeriod.Text));
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToSingle(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToSingle(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "MiddleLevel", Convert.ToSingle(txtMiddleLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            AssignParameterToStudy(param2, "LevelShading", chkLevelShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The K period, slowing and D period are each parsed as Int32 from the
                    // full-stochastic boxes.
                    case "Full Sto":
                    case StudyNames.FULL_STOCHASTIC:
                    case StudyParallelCodes.INST_FULLSTO:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.FullSTO);
                            AssignParameterToStudy(param2, "KPeriod", Convert.ToInt32(txtFullKPeriod.Text));
                            AssignParameterToStudy(param2, "Slowing", Convert.ToInt32(txtFullSlowing.Text));
                            AssignParameterToStudy(param2, "DPeriod", Convert.ToInt32(txtFullDPeriod.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // The average type is fixed to exponential rather than read from a combo.
                    case StudyParallelCodes.FORCE_INDEX:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.ForceIndex);
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtForcePeriod.Text));
                            AssignParameterToStudy(param2, "AfAvgType", Constants.AverageType.ExponentialAverage);
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            // The levels are parsed with Convert.ToDecimal rather than ToSingle as
                            // in the other oscillators, so this study receives decimal values.
                            AssignParameterToStudy(param2, "UpperLevel", Convert.ToDecimal(txtUpperLevel.Text));
                            AssignParameterToStudy(param2, "LowerLevel", Convert.ToDecimal(txtLowerLevel.Text));
                            AssignParameterToStudy(param2, "MiddleLevel", Convert.ToDecimal(txtMiddleLevel.Text));
                            AssignParameterToStudy(param2, "ShowUpperLevel", chkUpperLevel.Checked);
                            AssignParameterToStudy(param2, "ShowLowerLevel", chkLowerLevel.Checked);
                            AssignParameterToStudy(param2, "ShowMiddleLevel", chkMiddleLevel.Checked);
                            AssignParameterToStudy(param2, "LevelShading", chkLevelShading.Checked);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    case StudyNames.DONCHIAN:
                    case StudyParallelCodes.INST_DONCHIAN_CHANNEL:
                        {
                            // The factory result is cast to DonchianChannel to reach its line
                            // properties. A different class would throw and end the call with
                            // null.
                            DonchianChannel param2 = (DonchianChannel)CreateStudy(Constants.StudyType.DonChian);
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtDonchianPeriod.Text));

                            param2.UpperlineProp.Enabled = chkUpperline.Checked;
                            param2.LowerlineProp.Enabled = chkLowerline.Checked;
                            param2.CenterlineProp.Enabled = chkCenterline.Checked;

                            param2.UpperlineProp.Color = btnUpperlineColor.BackColor;
                            param2.LowerlineProp.Color = btnLowerlineColor.BackColor;
                            param2.CenterlineProp.Color = btnCenterlineColor.BackColor;

                            // Each alpha goes from the numeric's decimal value through double to
                            // float, so 128 becomes 128f.
                            param2.UpperlineProp.Alpha = (float)Convert.ToDouble(numUpperlineAlpha.Value);
                            param2.LowerlineProp.Alpha = (float)Convert.ToDouble(numLowerlineAlpha.Value);
                            param2.CenterlineProp.Alpha = (float)Convert.ToDouble(numCenterlineAlpha.Value);

                            // Shading has its own enabled flag, colour and alpha, the alpha taken
                            // from the trackbar's integer Value.
                            param2.Shadding.Enabled = chkDonchianShading.Checked;
                            param2.Shadding.Color = btnDonchianShadingColor.BackColor;
                            param2.Shadding.Alpha = trkDonchianShadingAlpha.Value;
                            if (param2.Validate())
                                param = param2;
                            break;
                        }
                    // No configuration; the study is accepted if its own check passes.
                    case StudyParallelCodes.INST_GET_SENSEX:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.GetSensex);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    // No configuration, as in the section above.
                    case StudyParallelCodes.INST_GET_BANKNIFTY:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.GetBankNifty);
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    case StudyNames.KAGI:
                    case StudyParallelCodes.KAGI:
                    case StudyParallelCodes.INST_KAGI:
                        {
                            IStudy param2 = CreateStudy(Constants.StudyType.Kagi);
                            param2.CreatedTime = DateTime.Now;
                            // The classic radio button selects ConstantString.CLASSIC_BRICK as the
                            // box type. In any other state, StudyNames.SMI is passed as the value.
                            if (rbClassicBox.Checked)
                                AssignParameterToStudy(param2, "BoxType", ConstantString.CLASSIC_BRICK);
                            else
                                AssignParameterToStudy(param2, "BoxType", StudyNames.SMI);
                            // The average type, period, input, moving-average period and reversal
                            // are read from the Kagi panel. The numbers are parsed as Int32, so
                            // "2.5" in the reversal box throws.
                            AssignParameterToStudy(param2, "AfAvgType", GetAverageType(cmbKagiAvgType.Text));
                            AssignParameterToStudy(param2, "Period", Convert.ToInt32(txtKagiPeriod.Text));
                            AssignParameterToStudy(param2, "Input", cmbInput.SelectedItem.ToString());
                            AssignParameterToStudy(param2, "MAPeriod", Convert.ToInt32(txtKagiAvgPeriod.Text));
                            AssignParameterToStudy(param2, "Reversal", Convert.ToInt32(txtKagiReversal.Text));
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                    case StudyParallelCodes.VOLUME:
                        {
                            string volumeStudy;
                            // The dialog's Tag must hold its GraphContainer. Otherwise the cast
                            // throws and the outer catch returns null.
                            Constants.GraphDataType dataType = ((GraphContainer)this.Tag).ScripInfo.DataType;
                            // Equity data uses the equity code. Derivative data picks the OI
                            // variant only when GlobalSettings.IsOIEnabled is true. Any other data
                            // type uses the enum name of Volume. Example: a derivative chart with
                            // OI disabled gets DERIVATIVE_VOLUME.
                            if (dataType == Constants.GraphDataType.Equity)
                                volumeStudy = StudyParallelCodes.EQUITY_VOLUME;
                            else if (dataType == Constants.GraphDataType.Derivative)
                                volumeStudy = !GlobalSettings.IsOIEnabled ? StudyParallelCodes.DERIVATIVE_VOLUME : StudyParallelCodes.DERIVATIVE_OI_VOLUME;
                            else
                                volumeStudy = Constants.StudyType.Volume.ToString();
                            // This overload receives both the resolved code and the base Volume
                            // name, and no parameters are set afterwards.
                            IStudy param2 = CreateStudy(volumeStudy, Constants.StudyType.Volume.ToString());
                            if (param2.ValidateParamter())
                                param = param2;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a section ends up here. The CreateStudyCode prefix and the
                // full exception text are sent as a notification, and the method falls through
                // with param still null.
                GeneralEvents.Reference.SendGeneralNotificationWithNotifierType(this, ConstantString.CreateStudyCode + ex.ToString());
            }
            // Null means the type had no case, validation failed, the compare chart had no target,
            // or something threw.
            return param;
        }
    }
}
