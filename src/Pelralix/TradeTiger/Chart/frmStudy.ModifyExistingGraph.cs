/*
 * Loads an existing chart graph into the study form so its settings can be edited. The graph is
 * fetched by name from this form's graph container, the rolling table of radio buttons is
 * relabelled from the container's valid studies, pen widths and colours are copied into the style
 * controls, and a broad default layout is applied. A switch on the graph's type then shows that
 * study's group of controls and copies its stored parameters into them. The defaults must come
 * before the switch because each case overrides them, and the closing steps run after it. Any
 * exception is logged by the outer handler, leaving whatever was already set.
 */
#region --------- using statements
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Collections.Generic;
using System.Linq;
#endregion --------- using statements
namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Fills the form from the graph named sGraphName; it returns nothing and reports failure
        /// only through the exception log. The name is used as a key into graphInstContainer, and
        /// if that lookup throws, only the first few resets have been applied. The form field
        /// GraphName keeps the name as passed, while the local sGraphName may be replaced further
        /// down when the graph is not valid.
        /// </summary>
        public void getExistingGraphForModify(string sGraphName)
        {
            // Everything runs inside one try block. An exception from any step skips all remaining
            // steps, including the closing refresh and focus. Such steps include a bad cast of
            // Param, a null parameter unboxed to bool, and a spinner value out of range. Nothing
            // already assigned is undone, so the form can be left partly filled. The XLT zone and
            // TZI cases have their own inner handlers that let the method carry on after a failure
            // inside them.
            try
            {
                // The two drop-down helpers run before any combo Text or SelectedItem is assigned,
                // so the values copied from the graph are applied to whatever lists these calls
                // leave in place.
                clearDropDoenList();
                setDropDownItems();
                // The show-on-chart box is checked here and checked again after the switch, so no
                // case leaves it cleared.
                chkShowOnChart.Checked = true;
                // GraphName receives the name exactly as passed in, before sGraphName can be
                // swapped for a newly assigned name.
                GraphName = sGraphName;
                // The container is fetched once into joGC for the study listing and the radio
                // setup; several cases later call GetGraphContainer(this) again instead of using
                // joGC.
                GraphContainer joGC = globalVariables.GetGraphContainer(this);
                // currentGraph is the graph being edited and every later step reads from it, so a
                // null here throws at the first member access and ends in the outer catch.
                GraphDesigner currentGraph = joGC.graphInstContainer[sGraphName];
                // Each call resets the three parameter captions to their period, average-type and
                // input texts. Captions changed by the SuperTrend or BBMACD case for one graph
                // therefore do not carry over to the next graph opened.
                lblParamCaption1.Text = constants.PeriodCaption;
                lblParamCaption2.Text = constants.AverageTypeCaption;
                lblParamCaption3.Text = constants.InputCaption;
                txtAvgPeriod.TextAlign = HorizontalAlignment.Right;
                // slRadionames orders the listed studies by SortKey, and that order decides which
                // radio button in rollingTable shows which study. SortedList.Add throws
                // ArgumentException when two graphs share a SortKey and ArgumentNullException for
                // a null key. Either exception ends the whole method in the outer catch.
                SortedList slRadionames = new SortedList();
                string averageType;
                // A graph is listed only if it is valid, is a study, and has a Name that does not
                // contain the PE band name. Price graphs, invalid graphs and PE bands never get a
                // radio button. The PE band check is a substring test, so any name containing that
                // text is left out.
                foreach (GraphDesigner gdCurrentgraph in joGC.graphInstContainer.Values)
                {
                    if (gdCurrentgraph.IsValid)
                    {
                        if (gdCurrentgraph.IsStudy)
                        {
                            if (!gdCurrentgraph.Name.Contains(constants.PEBandName))
                            {
                                // The key is boxed to object because SortedList is non-generic.
                                // Keys are compared through their IComparable implementation, so
                                // every SortKey must be comparable with the others, for example
                                // all ints or all strings, or Add throws.
                                slRadionames.Add((object)gdCurrentgraph.SortKey, gdCurrentgraph);
                            }
                        }
                    }
                }
                // AssignNametoGraph is called with the graph's BaseName on every call; its result
                // only matters when the graph is invalid.
                string newName = joGC.AssignNametoGraph(currentGraph.BaseName);
                // For a valid graph sGraphName keeps the passed name; for an invalid one it
                // becomes newName. From here on sGraphName drives the radio match and the Contains
                // tests on the XLT zone, TZI candle, TZI plus and trend zone names. An invalid
                // graph is therefore matched by the new name instead of its own.
                sGraphName = currentGraph.IsValid ? sGraphName : newName;
                // The i-th entry of slRadionames labels the i-th control in rollingTable: its
                // DisplayText becomes the radio's Text and its Name the Tag. rollingTable must
                // hold at least as many controls as there are listed studies, each a RadioButton,
                // or the indexer or cast throws. Controls past the list's count keep their earlier
                // text and tag. With three listed studies, controls 0 to 2 are relabelled and
                // control 3 onward are untouched.
                for (int i = 0; i < slRadionames.Count; i++)
                {
                    ((RadioButton)rollingTable.Controls[i]).Text = ((GraphDesigner)slRadionames.GetByIndex(i)).DisplayText;
                    ((RadioButton)rollingTable.Controls[i]).Tag = ((GraphDesigner)slRadionames.GetByIndex(i)).Name;
                    // The radio whose study name equals sGraphName is checked, and only then does
                    // cboFormula receive the edited graph's FormulaText. If no radio matches,
                    // cboFormula keeps its earlier text. That text is what the indicator and
                    // oscillator tests after the colour setup compare against.
                    if (((GraphDesigner)slRadionames.GetByIndex(i)).Name == sGraphName)
                    {
                        ((RadioButton)rollingTable.Controls[i]).Checked = true;
                        cboFormula.Text = currentGraph.FormulaText;
                    }
                }
                chkPanel.Visible = true;
                grPannelAverageType.Visible = true;
                // populatePropertiesonID gets the formula text of the graph being edited. It runs
                // before the default layout and the switch, so visibility set by those later lines
                // takes precedence for any control it also touches.
                populatePropertiesonID(currentGraph.FormulaText);
                txDate.Visible = false;
                lblAvgType.Visible = true;
                cmbAvgType.Visible = true;
                stiBAdd.Visible = true;
                tabAlerts.Enabled = true;
                // The default tab state is set with flags true, true, false, false. Many cases
                // call TabControlShowTab again with their own flags, and those calls come later. A
                // case that does not call it keeps this state, unless the middle-line check calls
                // it first with true, true, true, false.
                TabControlShowTab(true, true, false, false);
                grTrendingOI.Visible = false;
                grOISupportResistance.Visible = false;
                // Volume graphs draw with VolumePen, so its width fills both the upper-line and
                // the common width spinners, and the lower-line spinner is left as it was. Every
                // other type takes the upper and lower pen widths. A float width converts straight
                // to decimal, so 2.5f becomes 2.5m. NumericUpDown.Value throws
                // ArgumentOutOfRangeException for a width outside the spinner's Minimum and
                // Maximum.
                if (currentGraph.GraphType == WinFormChartConstant.GraphType.Volume)
                {
                    numericUpDownUpperline.Value = Convert.ToDecimal(currentGraph.VolumePen.Width);
                    numericUpDownForcom.Value = Convert.ToDecimal(currentGraph.VolumePen.Width);
                }
                else
                {
                    numericUpDownUpperline.Value = Convert.ToDecimal(currentGraph.UpperLinePen.Width);
                    numericUpDownLowerline.Value = Convert.ToDecimal(currentGraph.LowerLinePen.Width);
                    numericUpDownForcom.Value = Convert.ToDecimal(currentGraph.UpperLinePen.Width);
                }
                // An alpha of 0 marks a fully transparent pen, which the form shows as a line
                // turned off: the checkbox is cleared and the colour button keeps its earlier
                // BackColor. Any other alpha, even 1, counts as a visible line, and its colour
                // goes to the button. Color.Transparent, for example, has A equal to 0 and so
                // clears the box. cUpperColor is reused for each pen tested after this one.
                Color cUpperColor = currentGraph.UpperLinePen.Color;
                if (cUpperColor.A == 0)
                {
                    chkUpperLineColor.Checked = false;
                }
                else
                {
                    chkUpperLineColor.Checked = true;
                    btUpperLineColor.BackColor = currentGraph.UpperLinePen.Color;
                }
                // The lower pen follows the same alpha rule, driving its own checkbox and colour
                // button.
                cUpperColor = currentGraph.LowerLinePen.Color;
                if (cUpperColor.A == 0)
                {
                    chkLowerLineColor.Checked = false;
                }
                else
                {
                    chkLowerLineColor.Checked = true;
                    btLowerLineColor.BackColor = currentGraph.LowerLinePen.Color;
                }
                // The two fill pens have no checkbox: a transparent fill leaves its button's
                // colour unchanged, and a visible one replaces it.
                cUpperColor = currentGraph.FillPen.Color;
                if (cUpperColor.A != 0)
                {
                    btFillColor.BackColor = currentGraph.FillPen.Color;
                }
                cUpperColor = currentGraph.SecondFillPen.Color;
                if (cUpperColor.A != 0)
                {
                    btSecondFillColor.BackColor = currentGraph.SecondFillPen.Color;
                }
                // The marker and signal buttons copy the upper-line button after it was updated.
                // With a transparent upper pen they therefore take the colour left on that button
                // from before, not the pen's colour.
                btMarkerColor.BackColor = btUpperLineColor.BackColor;
                btSignalColor.BackColor = btUpperLineColor.BackColor;
                // A common default layout starts here: the average-type controls are shown and the
                // study-specific groups and checkboxes are hidden. Each switch case then shows
                // only the groups its study uses, so a group shown for a previously edited graph
                // is hidden again unless this graph's case shows it.
                cmbFirstAvgType.Visible = true;
                cmbSecondAvgType.Visible = true;
                lblFirstAvgPeriod.Visible = true;
                lblFirstAvgType.Visible = true;
                lblSecondAvgPeriod.Visible = true;
                lblSecondAvgType.Visible = true;
                grAverageType.Visible = true;
                grPivot.Visible = false;
                grIchimoku.Visible = false;
                grShowZone.Visible = false;
                grUpperLimit.Visible = false;
                grLowerLimit.Visible = false;
                grStudyAlert.Visible = false;
                grIchimokuLines.Visible = false;
                // The parameters tab caption is reset to its default. The pivot, Ichimoku, PE
                // band, XLT zone, TZI and Donchian cases rename it to the settings caption.
                tabParameters.Text = constants.ParametersTab;
                rollingTable.Visible = true;
                chkOwnScaling.Visible = true;
                chkShowOnChart.Visible = true;
                grExhaustionCandle.Visible = false;
                grPEBand.Visible = false;
                dgPEBand.Visible = false;
                chkTrix.Visible = false;
                chkMovingAverageHighlow.Visible = false;
                chkErBull.Visible = false;
                chkErBear.Visible = false;
                chkVortex.Visible = false;
                chkWiliameR.Visible = false;
                chkUo.Visible = false;
                chkStochRSI.Visible = false;
                grPivotCustom.Visible = false;
                chkDonchichian.Visible = false;
                grDonchian.Visible = false;
                chkVwap.Visible = false;
                chkVwapTraditional.Visible = false;
                chkKeltner.Visible = false;
                grKeltner.Visible = false;
                pnlKeltnerMultiplier.Visible = false;
                pnlKeltnerAtr.Visible = false;
                grLongMomentum.Visible = false;
                grShortMomentum.Visible = false;
                grMomentum.Visible = false;
                grTrendIndicator.Visible = false;
                // These name tests are independent of GraphType and of each other: each block runs
                // when sGraphName contains its marker text, so a name containing two markers fills
                // both sets of buttons. The XLT zone block copies the upper and lower button
                // colours, which the alpha checks may have left unchanged from before, and then
                // the middle and zero pen colours.
                if (sGraphName.Contains(constants.XltZoneGraph))
                {
                    btUefColor.BackColor = btUpperLineColor.BackColor;
                    btEfColor.BackColor = btLowerLineColor.BackColor;
                    btDfColor.BackColor = currentGraph.MiddleLinePen.Color;
                    btBalanceColor.BackColor = currentGraph.ZeroLinePen.Color;
                }
                // The TZI candle block maps LinePen1 to LinePen5 onto the five TZI colour buttons
                // in order.
                if (sGraphName.Contains(constants.TziCandleGraph))
                {
                    btTziColor1.BackColor = currentGraph.LinePen1.Color;
                    btTziColor2.BackColor = currentGraph.LinePen2.Color;
                    btTziColor3.BackColor = currentGraph.LinePen3.Color;
                    btTziColor4.BackColor = currentGraph.LinePen4.Color;
                    btTziColor5.BackColor = currentGraph.LinePen5.Color;
                }
                // The TZI plus block uses LinePen1 to LinePen3 for its first three buttons and
                // LinePen6 to LinePen9 for buttons four to seven, skipping pens 4 and 5.
                if (sGraphName.Contains(constants.TziPlusGraph))
                {
                    btTziPlusColor1.BackColor = currentGraph.LinePen1.Color;
                    btTziPlusColor2.BackColor = currentGraph.LinePen2.Color;
                    btTziPlusColor3.BackColor = currentGraph.LinePen3.Color;
                    btTziPlusColor4.BackColor = currentGraph.LinePen6.Color;
                    btTziPlusColor5.BackColor = currentGraph.LinePen7.Color;
                    btTziPlusColor6.BackColor = currentGraph.LinePen8.Color;
                    btTziPlusColor7.BackColor = currentGraph.LinePen9.Color;
                }
                // The trend zone buttons take LinePen10 to LinePen14, one pen per button.
                if (sGraphName.Contains(constants.TrendZoneGraph))
                {
                    btZoneColor1.BackColor = currentGraph.LinePen10.Color;
                    btZoneColor2.BackColor = currentGraph.LinePen11.Color;
                    btZoneColor3.BackColor = currentGraph.LinePen12.Color;
                    btZoneColor4.BackColor = currentGraph.LinePen13.Color;
                    btZoneColor5.BackColor = currentGraph.LinePen14.Color;
                }
                // The compare colours are set here for any compare chart and set again from the
                // same pens inside the CompareChart case.
                if (currentGraph.GraphType == WinFormChartConstant.GraphType.CompareChart)
                {
                    btCompareColor1.BackColor = currentGraph.ComparePen1.Color;
                    btCompareColor2.BackColor = currentGraph.ComparePen2.Color;
                }
                IStudy objCCI;
                // When the formula text equals the indicator formula, the indicators page is shown
                // and the parameters page refreshed, and the middle-line controls are not loaded.
                // Any other text goes to the else branch, where the oscillator formula also shows
                // the indicators page. The text tested is cboFormula's, which holds the edited
                // graph's formula only when a radio matched it.
                if (cboFormula.Text == constants.IndicatorFormula)
                {
                    tabIndictors.Show();
                    tabParameters.Refresh();
                }
                else
                {
                    if (cboFormula.Text == constants.OscillatorFormula)
                    {
                        tabIndictors.Show();
                    }
                    // The as cast leaves objCCI null when Param is not an IStudy, and the
                    // middle-line step is then skipped instead of throwing.
                    objCCI = currentGraph.Param as IStudy;
                    if (objCCI != null)
                    {
                        // Middle-line controls are loaded only when CountCheckedBox reports at
                        // least three for the study's designer: a count of 3 loads them, a count
                        // of 2 skips them. When loaded, the tab flags change to true, true, true,
                        // false, the fill button is shown and the middle pen's width fills its
                        // spinner. The middle pen's colour, when not transparent, is written into
                        // btFillColor, replacing the fill colour copied earlier.
                        if (CountCheckedBox(objCCI.GraphDesigner) >= 3)
                        {
                            TabControlShowTab(true, true, true, false);
                            btFillColor.Visible = true;
                            numericUpDownMiddleline.Value = Convert.ToDecimal(currentGraph.MiddleLinePen.Width);
                            cUpperColor = currentGraph.MiddleLinePen.Color;
                            if (cUpperColor.A == 0)
                            {
                                chkMiddleLineColor.Checked = false;
                            }
                            else
                            {
                                chkMiddleLineColor.Checked = true;
                                btFillColor.BackColor = currentGraph.MiddleLinePen.Color;
                            }
                        }
                    }
                }

                // Each average-type combo is filled from _objInputStrip only while it is empty, so
                // calling this method again for another graph does not add the entries twice. The
                // fill happens before the switch assigns the combos' Text.
                if (this.cmbFirstAvgType.Items.Count == 0)
                {
                    this.cmbFirstAvgType.Items.AddRange(_objInputStrip);
                }
                if (this.cmbSecondAvgType.Items.Count == 0)
                {
                    this.cmbSecondAvgType.Items.AddRange(_objInputStrip);
                }
                if (this.cmbAvgType.Items.Count == 0)
                {
                    this.cmbAvgType.Items.AddRange(_objInputStrip);
                }
                if (this.cmbMahAvgType.Items.Count == 0)
                {
                    this.cmbMahAvgType.Items.AddRange(_objInputStrip);
                }
                if (this.cmbKeltnerAvgType.Items.Count == 0)
                {
                    this.cmbKeltnerAvgType.Items.AddRange(_objInputStrip);
                }
                // A second default block hides the XLT zone controls, the TZI groups, the default
                // and save buttons, the second fill button and the compare group, and enables both
                // tabs. The XLT zone, TZI, Ichimoku, PE band, compare and enhanced candle cases
                // show again the parts they need.
                grXltZone.Visible = false;
                chkUefZone.Visible = false;
                chkEfZone.Visible = false;
                chkDfZone.Visible = false;
                chkBalanceZone.Visible = false;
                btUefColor.Visible = false;
                btEfColor.Visible = false;
                btDfColor.Visible = false;
                btBalanceColor.Visible = false;
                grTzGroupZone.Visible = false;
                grTziCandle.Visible = false;
                stiBDefault.Visible = false;
                stiBSave.Visible = false;
                tabParameters.Enabled = true;
                tabAlerts.Enabled = true;
                btSecondFillColor.Visible = false;
                grCompare.Visible = false;
                // LoadTzButtonColors runs after the name-based colour blocks and before the
                // switch. Whatever it sets stands unless a case sets the same control.
                globalVariables.LoadTzButtonColors(this);
                // Each case shows the controls for one graph type and copies its stored
                // parameters. Most cases cast Param straight to IStudy, so a Param of another type
                // throws InvalidCastException into the outer catch. Parameter values are read by
                // constant keys and passed through Convert.ToString, which turns a null value into
                // an empty string, so a null period shows as a blank box rather than failing.
                switch (currentGraph.GraphType)
                {
                    // Average reads one period, one average type and one input. Only the common
                    // width spinner stays visible; the upper and lower line spinners and colour
                    // checkboxes are hidden.
                    case WinFormChartConstant.GraphType.Average:
                        IStudy averageStudy = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(averageStudy.Parameter[constants.Period]);
                        averageType = Convert.ToString(averageStudy.Parameter[constants.AverageType]);
                        // The stored average type is not shown raw. GetAverageTypeText converts it
                        // into the combo's text, and Refresh repaints the combo with it.
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        // cmbInput is set through SelectedItem, which matches the string against
                        // the combo's existing items. The ATR, SuperTrend, CMO, Keltner and TZI
                        // cases set cmbInput.Text instead.
                        cmbInput.SelectedItem = Convert.ToString(averageStudy.Parameter[constants.Input]);
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grSuperTrend.Visible = false;
                        grParabolicSar.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownForcom.Visible = true;
                        break;
                    // DoubleAverage fills the first and second period and type controls in
                    // grDoubleAverage and hides the panel average-type group. The second-average
                    // checkbox is hidden here; MACD reuses the same group and shows it.
                    case WinFormChartConstant.GraphType.DoubleAverage:
                        IStudy doubleAverageStudy = (IStudy)currentGraph.Param;
                        txtFirstAvgPeriod.Text = Convert.ToString(doubleAverageStudy.Parameter[constants.FirstPeriod]);
                        averageType = Convert.ToString(doubleAverageStudy.Parameter[constants.FirstAverageType]);
                        cmbFirstAvgType.Text = GetAverageTypeText(averageType);
                        cmbFirstAvgType.Refresh();
                        txtSecondAvgPeriod.Text = Convert.ToString(doubleAverageStudy.Parameter[constants.SecondPeriod]);
                        averageType = Convert.ToString(doubleAverageStudy.Parameter[constants.SecondAverageType]);
                        cmbSecondAvgType.Text = GetAverageTypeText(averageType);
                        cmbInput.SelectedItem = Convert.ToString(doubleAverageStudy.Parameter[constants.Input]);
                        grPannelAverageType.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = true;
                        chkSecondAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grParabolicSar.Visible = false;
                        break;
                    // Bollinger shows the usual period and average type, puts the Multiplier
                    // parameter into the deviation box, and switches the tab flags to true, true,
                    // true, false.
                    case WinFormChartConstant.GraphType.Bollingar:
                        IStudy bollingerStudy = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(bollingerStudy.Parameter[constants.Period]);
                        averageType = Convert.ToString(bollingerStudy.Parameter[constants.AverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtDeviation.Text = Convert.ToString(bollingerStudy.Parameter[constants.Multiplier]);
                        cmbInput.SelectedItem = Convert.ToString(bollingerStudy.Parameter[constants.Input]);
                        grBollinger.Visible = true;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        TabControlShowTab(true, true, true, false);
                        break;
                    // CompareChart disables both tabs, selects the first page, and fills the
                    // compare label with symbol, separator and exchange joined in that order. The
                    // as cast means a Param that is not a CompareChart leaves the label unchanged
                    // instead of throwing. A null CompareInstrument would still throw into the
                    // outer catch.
                    case WinFormChartConstant.GraphType.CompareChart:
                        grPannelAverageType.Visible = false;
                        grCompare.Visible = true;
                        btCompareColor1.BackColor = currentGraph.ComparePen1.Color;
                        btCompareColor2.BackColor = currentGraph.ComparePen2.Color;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        tabControlTechnicalAnalysis.SelectedIndex = 0;
                        CompareChart compareChart = currentGraph.Param as CompareChart;
                        if (compareChart != null)
                        {
                            lblCompareScrip.Text = string.Concat(compareChart.CompareInstrument.Symbol, constants.CompareSeparator, compareChart.CompareInstrument.Exchange);
                        }
                        break;
                    // KST reads AveragePeriod and MovingAverageType for the average controls and
                    // KstPeriod1 to KstPeriod4 for the four period boxes. grKst and its four boxes
                    // are shared with HLMarker, which shows chkHlmModified; KST hides it.
                    case WinFormChartConstant.GraphType.KST:
                        IStudy kstStudy = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(kstStudy.Parameter[constants.AveragePeriod]);
                        averageType = Convert.ToString(kstStudy.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtKstPeriod1.Text = Convert.ToString(kstStudy.Parameter[constants.KstPeriod1]);
                        txtKstPeriod2.Text = Convert.ToString(kstStudy.Parameter[constants.KstPeriod2]);
                        txtKstPeriod3.Text = Convert.ToString(kstStudy.Parameter[constants.KstPeriod3]);
                        txtKstPeriod4.Text = Convert.ToString(kstStudy.Parameter[constants.KstPeriod4]);
                        cmbInput.SelectedItem = Convert.ToString(kstStudy.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = true;
                        chkHlmModified.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        break;
                    // MACD maps Period and MovingAverageType onto the single average controls and
                    // FastPeriod and FastAverageType onto the first pair. SlowPeriod goes to the
                    // second period and SignalAverageType to the second type. ShowSignal is
                    // unboxed with a direct bool cast. A null value therefore throws
                    // NullReferenceException and any other type InvalidCastException, and both
                    // reach the outer handler.
                    case WinFormChartConstant.GraphType.MACD:
                        IStudy macd = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(macd.Parameter[constants.Period]);
                        averageType = Convert.ToString(macd.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtFirstAvgPeriod.Text = Convert.ToString(macd.Parameter[constants.FastPeriod]);
                        averageType = Convert.ToString(macd.Parameter[constants.FastAverageType]);
                        cmbFirstAvgType.Text = GetAverageTypeText(averageType);
                        txtSecondAvgPeriod.Text = Convert.ToString(macd.Parameter[constants.SlowPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(macd.Parameter[constants.Input]);
                        averageType = Convert.ToString(macd.Parameter[constants.SignalAverageType]);
                        cmbSecondAvgType.Text = GetAverageTypeText(averageType);
                        chkSecondAverage.Checked = (bool)macd.Parameter[constants.ShowSignal];
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = true;
                        chkSecondAverage.Visible = true;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        break;
                    // MACDHistogram reads the same keys as MACD into the same boxes, but it does
                    // not read ShowSignal and keeps the second-average checkbox hidden.
                    case WinFormChartConstant.GraphType.MACDHistogram:
                        IStudy macdHis = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(macdHis.Parameter[constants.Period]);
                        averageType = Convert.ToString(macdHis.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtFirstAvgPeriod.Text = Convert.ToString(macdHis.Parameter[constants.FastPeriod]);
                        averageType = Convert.ToString(macdHis.Parameter[constants.FastAverageType]);
                        cmbFirstAvgType.Text = GetAverageTypeText(averageType);
                        txtSecondAvgPeriod.Text = Convert.ToString(macdHis.Parameter[constants.SlowPeriod]);
                        averageType = Convert.ToString(macdHis.Parameter[constants.SignalAverageType]);
                        cmbSecondAvgType.Text = GetAverageTypeText(averageType);
                        cmbInput.SelectedItem = Convert.ToString(macdHis.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = true;
                        chkSecondAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        break;
                    // ROC swaps the roles of the keys compared with Average: AveragePeriod goes
                    // into the average period box and Period into the ROC period box.
                    case WinFormChartConstant.GraphType.ROC:
                        IStudy objOfRoc = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(objOfRoc.Parameter[constants.AveragePeriod]);
                        averageType = Convert.ToString(objOfRoc.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtRocPeriod.Text = Convert.ToString(objOfRoc.Parameter[constants.Period]);
                        cmbInput.SelectedItem = Convert.ToString(objOfRoc.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = true;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        break;
                    // RSI reads its own period into txtRsiPeriod and the average settings into the
                    // common controls. It then fills the level group, which it shows with
                    // ShowLevelControls(true, true).
                    case WinFormChartConstant.GraphType.RSI:
                        IStudy objOfRsi = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(objOfRsi.Parameter[constants.AveragePeriod]);
                        averageType = Convert.ToString(objOfRsi.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        txtRsiPeriod.Text = Convert.ToString(objOfRsi.Parameter[constants.Period]);
                        txtUpperLevel.Text = Convert.ToString(objOfRsi.Parameter[constants.UpperLevel]);
                        txtLowerLevel.Text = Convert.ToString(objOfRsi.Parameter[constants.LowerLevel]);
                        // A null middle level falls back to DefaultRsiMiddleLevel. The upper and
                        // lower level boxes have no such fallback and show an empty string for
                        // null.
                        if (objOfRsi.Parameter[constants.MiddleLevel] != null)
                        {
                            txtMiddleLevel.Text = Convert.ToString(objOfRsi.Parameter[constants.MiddleLevel]);
                        }
                        else
                        {
                            txtMiddleLevel.Text = constants.DefaultRsiMiddleLevel;
                        }
                        // ShowUpperLine is read with no null check. Convert.ToString turns null
                        // into an empty string, and Convert.ToBoolean of an empty string throws
                        // FormatException, ending the method in the outer catch. A stored true
                        // becomes "True" and then true. The lower, middle and zero line flags are
                        // checked for null first and default to true when null.
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfRsi.Parameter[constants.ShowUpperLine]));
                        if (objOfRsi.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfRsi.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (objOfRsi.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfRsi.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        if (objOfRsi.Parameter[constants.ShowZeroLine] != null)
                        {
                            chkZeroLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfRsi.Parameter[constants.ShowZeroLine]));
                        }
                        else
                        {
                            chkZeroLevel.Checked = true;
                        }
                        cmbInput.SelectedItem = Convert.ToString(objOfRsi.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = true;
                        grStochastic.Visible = false;
                        grLevels.Visible = true;
                        ShowLevelControls(true, true);
                        grParabolicSar.Visible = false;
                        break;
                    // Stochastic hides the K period controls and shows the D period box, which
                    // receives SmoothingPeriod. It reads upper and lower levels and the upper,
                    // lower and middle line flags but no zero line flag, and it calls
                    // ShowLevelControls(true, false).
                    case WinFormChartConstant.GraphType.Stochastic:
                        IStudy stochastic = (IStudy)currentGraph.Param;
                        lblKPeriod.Visible = false;
                        lblDPeriod.Visible = true;
                        txtDPeriod.Visible = true;
                        txtKPeriod.Visible = false;
                        cmbAvgType.Visible = true;
                        grAverageType.Visible = true;
                        lblAvgType.Visible = true;
                        txtAvgPeriod.Text = Convert.ToString(stochastic.Parameter[constants.Period]);
                        averageType = Convert.ToString(stochastic.Parameter[constants.AverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        txtDPeriod.Text = Convert.ToString(stochastic.Parameter[constants.SmoothingPeriod]);
                        txtUpperLevel.Text = Convert.ToString(stochastic.Parameter[constants.UpperLevel]);
                        txtLowerLevel.Text = Convert.ToString(stochastic.Parameter[constants.LowerLevel]);
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(stochastic.Parameter[constants.ShowUpperLine]));
                        if (stochastic.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(stochastic.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (stochastic.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(stochastic.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        cmbInput.SelectedItem = Convert.ToString(stochastic.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = true;
                        grLevels.Visible = true;
                        ShowLevelControls(true, false);
                        grParabolicSar.Visible = false;
                        break;
                    // ADX reuses grStochastic with both the K and D controls hidden, so only the
                    // period, average type and levels remain. Refresh invalidates the period box
                    // and redraws it at once. The average type is read early but applied to the
                    // combo only after the level flags.
                    case WinFormChartConstant.GraphType.ADX:
                        IStudy adxMax = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(adxMax.Parameter[constants.Period]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        averageType = Convert.ToString(adxMax.Parameter[constants.AverageType]);
                        txtUpperLevel.Text = Convert.ToString(adxMax.Parameter[constants.UpperLevel]);
                        txtLowerLevel.Text = Convert.ToString(adxMax.Parameter[constants.LowerLevel]);
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(adxMax.Parameter[constants.ShowUpperLine]));
                        if (adxMax.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(adxMax.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (adxMax.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(adxMax.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        cmbInput.SelectedItem = Convert.ToString(adxMax.Parameter[constants.Input]);
                        grAverageType.Visible = true;
                        lblDPeriod.Visible = false;
                        lblKPeriod.Visible = false;
                        txtDPeriod.Visible = false;
                        txtKPeriod.Visible = false;
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = true;
                        grLevels.Visible = true;
                        ShowLevelControls(true, false);
                        grParabolicSar.Visible = false;
                        lblAvgType.Visible = true;
                        break;
                    // ParabolicSar shows grParabolicSar with the acceleration label and maximum
                    // box, and it fills step and maximum from AccelerationStep and
                    // AccelerationMax. Of the width controls, only the common spinner stays
                    // visible.
                    case WinFormChartConstant.GraphType.ParabolicSar:
                        IStudy sarStudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        grParabolicSar.Visible = true;
                        lblAcceleration.Visible = true;
                        txtAccelerationMax.Visible = true;
                        txtAccelerationStep.Text = Convert.ToString(sarStudy.Parameter[constants.AccelerationStep]);
                        txtAccelerationStep.Refresh();
                        txtAccelerationStep.Update();
                        txtAccelerationMax.Text = Convert.ToString(sarStudy.Parameter[constants.AccelerationMax]);
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownForcom.Visible = true;
                        break;
                    // XLTIVAnalysis borrows the parabolic SAR group: FastPeriod goes into the
                    // acceleration step box and SlowPeriod into the acceleration maximum box. For
                    // this type those two boxes hold periods.
                    case WinFormChartConstant.GraphType.XLTIVAnalysis:
                        IStudy ivStudy = (IStudy)currentGraph.Param;
                        lblAcceleration.Visible = true;
                        txtAccelerationMax.Visible = true;
                        txtAccelerationStep.Text = Convert.ToString(ivStudy.Parameter[constants.FastPeriod]);
                        txtAccelerationStep.Refresh();
                        txtAccelerationStep.Update();
                        txtAccelerationMax.Text = Convert.ToString(ivStudy.Parameter[constants.SlowPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(ivStudy.Parameter[constants.Input]);
                        grPannelAverageType.Visible = false;
                        grParabolicSar.Visible = true;
                        TabControlShowTab(true, true, true, false);
                        break;
                    // CCI puts Period into txtCciPeriod and AveragePeriod into the average box,
                    // hides the average type, disables alerts and shows the first page. A null
                    // upper or lower level falls back to its CCI default, and a null middle level
                    // to the shared DefaultMiddleLevel.
                    case WinFormChartConstant.GraphType.CCI:
                        IStudy cciStudy = (IStudy)currentGraph.Param;
                        txtCciPeriod.Text = Convert.ToString(cciStudy.Parameter[constants.Period]);
                        txtAvgPeriod.Text = Convert.ToString(cciStudy.Parameter[constants.AveragePeriod]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        lblExtraParam.Text = constants.CciCaption;
                        tabAlerts.Enabled = false;
                        tabControlTechnicalAnalysis.SelectedIndex = 0;
                        ShowLevelControls(true, true);
                        if (cciStudy.Parameter[constants.UpperLevel] != null)
                        {
                            txtUpperLevel.Text = Convert.ToString(cciStudy.Parameter[constants.UpperLevel]);
                        }
                        else
                        {
                            txtUpperLevel.Text = constants.DefaultCciUpperLevel;
                        }
                        if (cciStudy.Parameter[constants.LowerLevel] != null)
                        {
                            txtLowerLevel.Text = Convert.ToString(cciStudy.Parameter[constants.LowerLevel]);
                        }
                        else
                        {
                            txtLowerLevel.Text = constants.DefaultCciLowerLevel;
                        }
                        if (cciStudy.Parameter[constants.MiddleLevel] != null)
                        {
                            txtMiddleLevel.Text = Convert.ToString(cciStudy.Parameter[constants.MiddleLevel]);
                        }
                        else
                        {
                            txtMiddleLevel.Text = constants.DefaultMiddleLevel;
                        }
                        // As in RSI, ShowUpperLine has no null fallback, while the lower, middle
                        // and zero flags default to true.
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(cciStudy.Parameter[constants.ShowUpperLine]));
                        if (cciStudy.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(cciStudy.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (cciStudy.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(cciStudy.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        if (cciStudy.Parameter[constants.ShowZeroLine] != null)
                        {
                            chkZeroLevel.Checked = Convert.ToBoolean(Convert.ToString(cciStudy.Parameter[constants.ShowZeroLine]));
                        }
                        else
                        {
                            chkZeroLevel.Checked = true;
                        }
                        break;
                    // ATR shows only the average period and input; its average type controls are
                    // hidden.
                    case WinFormChartConstant.GraphType.ATR:
                        IStudy atrStudy = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(atrStudy.Parameter[constants.AveragePeriod]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        cmbInput.Text = Convert.ToString(atrStudy.Parameter[constants.Input]);
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        break;
                    // SuperTrend reuses CCI's period box for AtrPeriod and the average period box
                    // for Factor. It relabels the first caption as the multiplier and sets
                    // lblExtraParam to the AtrPeriod text. The average type controls and the upper
                    // and lower line controls are hidden, leaving the common width spinner.
                    case WinFormChartConstant.GraphType.SuperTrend:
                        IStudy superTrendStudy = (IStudy)currentGraph.Param;
                        txtCciPeriod.Text = Convert.ToString(superTrendStudy.Parameter[constants.AtrPeriod]);
                        txtAvgPeriod.Text = Convert.ToString(superTrendStudy.Parameter[constants.Factor]);
                        cmbInput.Text = Convert.ToString(superTrendStudy.Parameter[constants.Input]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        lblParamCaption1.Text = constants.MultiplierCaption;
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        grSuperTrend.Visible = true;
                        lblExtraParam.Visible = true;
                        lblExtraParam.Text = constants.AtrPeriod;
                        lblParamCaption1.Text = constants.MultiplierCaption;
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownForcom.Visible = true;
                        tabAlerts.Enabled = false;
                        break;
                    // The three-level semafor borrows the parabolic SAR group with the
                    // acceleration label and maximum box hidden, and ReversalValue goes into the
                    // step box. Every upper, lower and middle width spinner and colour checkbox is
                    // hidden.
                    case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                        IStudy zzsemafor = (IStudy)currentGraph.Param;
                        lblSignalCaption.Text = constants.SignalCaption;
                        lblAcceleration.Visible = false;
                        txtAccelerationStep.Text = Convert.ToString(zzsemafor.Parameter[constants.ReversalValue]);
                        txtAccelerationMax.Visible = false;
                        grParabolicSar.Visible = true;
                        grPannelAverageType.Visible = false;
                        cmbInput.SelectedItem = Convert.ToString(zzsemafor.Parameter[constants.Input]);
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownMiddleline.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        chkMiddleLineColor.Visible = false;
                        break;
                    // Line, bar and candle graphs read no parameters. They hide the panel checkbox
                    // and the line style controls, keep the common width spinner, and disable
                    // alerts.
                    case WinFormChartConstant.GraphType.Line:
                    case WinFormChartConstant.GraphType.Bar:
                    case WinFormChartConstant.GraphType.Candle:
                    case WinFormChartConstant.GraphType.CandleStick:
                        btSecondFillColor.Visible = false;
                        chkPanel.Visible = false;
                        tabAlerts.Enabled = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownMiddleline.Visible = false;
                        numericUpDownForcom.Visible = true;
                        break;
                    // These series types read nothing from Param, so no cast happens. They hide
                    // the panel checkbox, disable alerts and set the tab flags to true, false,
                    // false, false.
                    case WinFormChartConstant.GraphType.Weighted:
                    case WinFormChartConstant.GraphType.OI:
                    case WinFormChartConstant.GraphType.Volatility:
                    case WinFormChartConstant.GraphType.PutCallRatio:
                    case WinFormChartConstant.GraphType.DeliveryPercentage:
                    case WinFormChartConstant.GraphType.DeliveryQuantity:
                    case WinFormChartConstant.GraphType.IV:
                        chkPanel.Visible = false;
                        tabAlerts.Enabled = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // Volume redoes the upper-line colour check with VolumePen instead of
                    // UpperLinePen, using the same alpha rule. It then writes VolumePen's width
                    // into the upper-line spinner again.
                    case WinFormChartConstant.GraphType.Volume:
                        chkPanel.Visible = false;
                        tabAlerts.Enabled = false;
                        cUpperColor = currentGraph.VolumePen.Color;
                        if (cUpperColor.A == 0)
                        {
                            chkUpperLineColor.Checked = false;
                        }
                        else
                        {
                            chkUpperLineColor.Checked = true;
                            btUpperLineColor.BackColor = currentGraph.VolumePen.Color;
                        }
                        numericUpDownUpperline.Value = Convert.ToDecimal(currentGraph.VolumePen.Width);
                        TabControlShowTab(true, false, false, false);
                        break;
                    // VolumePlus turns all four tab flags off, hides the panel checkbox and
                    // disables alerts.
                    case WinFormChartConstant.GraphType.VolumePlus:
                        chkPanel.Visible = false;
                        tabAlerts.Enabled = false;
                        TabControlShowTab(false, false, false, false);
                        break;
                    // PR fills its own boxes. The average type box shows only the first character
                    // of the stored type, so a stored "Abc" shows "A". An empty or null value
                    // makes Substring throw ArgumentOutOfRangeException. The date boxes take the
                    // active instrument's start and end dates from globalVariables.
                    case WinFormChartConstant.GraphType.PR:
                        IStudy prValue = (IStudy)currentGraph.Param;
                        txtPrAvgPeriod.Text = Convert.ToString(prValue.Parameter[constants.Period]);
                        txtPrCaption.Text = constants.PrCaption;
                        txtPrAvgType.Text = Convert.ToString(prValue.Parameter[constants.AverageType]).Substring(0, 1);
                        txtPrInput.Text = Convert.ToString(prValue.Parameter[constants.Input]);
                        // The index combo gets the text between the first and second hyphen of the
                        // formula text, trimmed. "P - Q" gives "Q", and "P - Q - R" also gives
                        // "Q". A formula with no hyphen has no element 1 and throws
                        // IndexOutOfRangeException into the outer catch.
                        cmbIndexList.Text = currentGraph.FormulaText.Split(new[] { '-' })[1].Trim();
                        cmbIndexList.Refresh();
                        txtPrFromDate.Text = globalVariables.StartDateofActiveInstrument();
                        txtPrdtToDate.Text = globalVariables.EndDateofActiveInstrument();
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grSuperTrend.Visible = false;
                        grDatr.Visible = false;
                        grParabolicSar.Visible = false;
                        btPRAdv.Visible = true;
                        grBoringCandle.Visible = false;
                        break;
                    // GannHilo reads only Period, hides the average type, disables alerts and sets
                    // the tab flags to true, false, false, false.
                    case WinFormChartConstant.GraphType.GannHilo:
                        IStudy gannHilolValue = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(gannHilolValue.Parameter[constants.Period]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        tabAlerts.Enabled = false;
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // BBMACD reuses the double average group with its type combos and labels
                    // hidden. FastPeriod goes into the average period box, SlowPeriod into the
                    // first period box, and Multiplier into the second period box. The three
                    // captions shift one place, so caption 1 shows the average type text, caption
                    // 2 the input text and caption 3 the Multiplier text.
                    case WinFormChartConstant.GraphType.BBMACD:
                        IStudy bbMacdGraph = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(bbMacdGraph.Parameter[constants.FastPeriod]);
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        lblAvgType.Visible = false;
                        cmbFirstAvgType.Visible = false;
                        cmbSecondAvgType.Visible = false;
                        lblFirstAvgPeriod.Visible = false;
                        lblFirstAvgType.Visible = false;
                        lblSecondAvgPeriod.Visible = false;
                        lblSecondAvgType.Visible = false;
                        grAverageType.Visible = false;
                        lblParamCaption1.Text = constants.AverageTypeCaption;
                        lblParamCaption2.Text = constants.InputCaption;
                        lblParamCaption3.Text = constants.Multiplier;
                        txtFirstAvgPeriod.Text = Convert.ToString(bbMacdGraph.Parameter[constants.SlowPeriod]);
                        txtSecondAvgPeriod.Text = Convert.ToString(bbMacdGraph.Parameter[constants.Multiplier]);
                        cmbInput.SelectedItem = Convert.ToString(bbMacdGraph.Parameter[constants.Input]);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = true;
                        chkSecondAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        TabControlShowTab(true, true, true, false);
                        break;
                    // AGO reads no parameters; it only hides the panel average group and disables
                    // alerts.
                    case WinFormChartConstant.GraphType.AGO:
                        tabAlerts.Enabled = false;
                        grPannelAverageType.Visible = false;
                        break;
                    // CMO uses the level group with the zero line and falls back to
                    // DefaultMiddleLevel for a null middle level. It sets cmbInput by Text and
                    // hides the average type. Its level boxes and ShowUpperLine behave as in RSI.
                    case WinFormChartConstant.GraphType.CMO:
                        IStudy objOfCMO = (IStudy)currentGraph.Param;
                        txtAvgPeriod.Text = Convert.ToString(objOfCMO.Parameter[constants.Period]);
                        txtAvgPeriod.Refresh();
                        txtAvgPeriod.Update();
                        txtUpperLevel.Text = Convert.ToString(objOfCMO.Parameter[constants.UpperLevel]);
                        txtLowerLevel.Text = Convert.ToString(objOfCMO.Parameter[constants.LowerLevel]);
                        if (objOfCMO.Parameter[constants.MiddleLevel] != null)
                        {
                            txtMiddleLevel.Text = Convert.ToString(objOfCMO.Parameter[constants.MiddleLevel]);
                        }
                        else
                        {
                            txtMiddleLevel.Text = constants.DefaultMiddleLevel;
                        }
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfCMO.Parameter[constants.ShowUpperLine]));
                        if (objOfCMO.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfCMO.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (objOfCMO.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfCMO.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        if (objOfCMO.Parameter[constants.ShowZeroLine] != null)
                        {
                            chkZeroLevel.Checked = Convert.ToBoolean(Convert.ToString(objOfCMO.Parameter[constants.ShowZeroLine]));
                        }
                        else
                        {
                            chkZeroLevel.Checked = true;
                        }
                        cmbInput.Text = Convert.ToString(objOfCMO.Parameter[constants.Input]);
                        grLevels.Visible = true;
                        ShowLevelControls(true, true);
                        lblAvgType.Visible = false;
                        cmbAvgType.Visible = false;
                        grAverageType.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // HLMarker borrows grKst and relabels its four captions with the reversal,
                    // period, multiplier and look-back texts. ReversalValue, Period, Multiplier
                    // and LookBackPeriod then fill the four KST period boxes in that order.
                    // Modified is unboxed with a direct bool cast, so it must hold a bool.
                    case WinFormChartConstant.GraphType.HLMarker:
                        IStudy objOfHLMarker = (IStudy)currentGraph.Param;
                        lblAvgType.Visible = false;
                        grAverageType.Visible = false;
                        cmbAvgType.Visible = false;
                        grPannelAverageType.Visible = false;
                        grKst.Visible = true;
                        chkHlmModified.Visible = true;
                        lblHLmReverseSignal.Text = constants.ReversalValue;
                        lblHLmPeriod.Text = constants.Period;
                        lblHLmMultipler.Text = constants.Multiplier;
                        lblHlmLookBackPriod.Text = constants.LookBackPeriod;
                        txtKstPeriod1.Text = Convert.ToString(objOfHLMarker.Parameter[constants.ReversalValue]);
                        txtKstPeriod2.Text = Convert.ToString(objOfHLMarker.Parameter[constants.Period]);
                        txtKstPeriod3.Text = Convert.ToString(objOfHLMarker.Parameter[constants.Multiplier]);
                        txtKstPeriod4.Text = Convert.ToString(objOfHLMarker.Parameter[constants.LookBackPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(objOfHLMarker.Parameter[constants.Input]);
                        chkHlmModified.Checked = (bool)objOfHLMarker.Parameter[constants.Modified];
                        grBollinger.Visible = false;
                        grKst.Visible = true;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grSuperTrend.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grLevels.Visible = false;
                        ShowLevelControls(false, false);
                        grParabolicSar.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        break;
                    // ADV and PVT cast Param to IStudy, so a Param of another type throws here;
                    // OBV does no cast. All three hide the panel average group and set the tab
                    // flags to true, false, false, false.
                    case WinFormChartConstant.GraphType.ADV:
                        IStudy advStudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    case WinFormChartConstant.GraphType.OBV:
                        grPannelAverageType.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    case WinFormChartConstant.GraphType.PVT:
                        IStudy pvtStudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // EOM shows the panel average group with AveragePeriod and AverageType and
                    // sets the tab flags to true, false, true, false.
                    case WinFormChartConstant.GraphType.EOM:
                        IStudy emoGraph = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = true;
                        txtAvgPeriod.Text = Convert.ToString(emoGraph.Parameter[constants.AveragePeriod]);
                        averageType = Convert.ToString(emoGraph.Parameter[constants.AverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        TabControlShowTab(true, false, true, false);
                        break;
                    // MFI fills period, average type and levels, reads no zero line flag, and
                    // calls ShowLevelControls(true, false). As elsewhere, ShowUpperLine must be
                    // present, while the lower and middle flags default to true.
                    case WinFormChartConstant.GraphType.MFI:
                        IStudy mfiGraph = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = true;
                        txtAvgPeriod.Text = Convert.ToString(mfiGraph.Parameter[constants.AveragePeriod]);
                        averageType = Convert.ToString(mfiGraph.Parameter[constants.AverageType]);
                        txtUpperLevel.Text = Convert.ToString(mfiGraph.Parameter[constants.UpperLevel]);
                        txtLowerLevel.Text = Convert.ToString(mfiGraph.Parameter[constants.LowerLevel]);
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(mfiGraph.Parameter[constants.ShowUpperLine]));
                        if (mfiGraph.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(mfiGraph.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (mfiGraph.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(mfiGraph.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        grAverageType.Visible = true;
                        cmbInput.SelectedItem = Convert.ToString(mfiGraph.Parameter[constants.Input]);
                        grLevels.Visible = true;
                        ShowLevelControls(true, false);
                        grBollinger.Visible = false;
                        grKst.Visible = false;
                        grDoubleAverage.Visible = false;
                        grRoc.Visible = false;
                        grRsi.Visible = false;
                        grStochastic.Visible = false;
                        grSuperTrend.Visible = false;
                        grParabolicSar.Visible = false;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // BoringCandle and DATR each show the panel checkbox, the study options and
                    // their own group, and disable both tabs. BoringCandle reads only its period;
                    // DATR reads period and multiplier and selects the indicators page directly.
                    case WinFormChartConstant.GraphType.BoringCandle:
                        IStudy boringCandleStudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grBoringCandle.Visible = true;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        txtBoringCandle.Text = Convert.ToString(boringCandleStudy.Parameter[constants.BoringCandlePeriod]);
                        break;
                    case WinFormChartConstant.GraphType.DATR:
                        IStudy datrStudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grDatr.Visible = true;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        txtDatrPeriod.Text = Convert.ToString(datrStudy.Parameter[constants.DatrPeriod]);
                        txtDatrMultiplier.Text = Convert.ToString(datrStudy.Parameter[constants.DatrMultiplier]);
                        tabControlTechnicalAnalysis.SelectedTab = tabIndictors;
                        break;
                    // PivotStudy switches the parameters tab to the settings caption and turns all
                    // four tab flags off. The pivot type combo is bound to a list of four types
                    // only while it is empty. Once bound its Items count is no longer zero, so
                    // later calls keep the first binding.
                    case WinFormChartConstant.GraphType.PivotStudy:
                        IStudy pivostudy = (IStudy)currentGraph.Param;
                        grPannelAverageType.Visible = false;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grPivot.Visible = true;
                        grIchimoku.Visible = false;
                        grIchimokuLines.Visible = false;
                        tabParameters.Enabled = true;
                        tabParameters.Text = constants.SettingsTab;
                        tabAlerts.Enabled = false;
                        cmbStudy.Visible = false;
                        TabControlShowTab(false, false, false, false);
                        if (cmbPivotType.Items.Count == 0)
                        {
                            List<string> pivotTypes = new List<string>();
                            pivotTypes.Add(constants.PivotTypeOne);
                            pivotTypes.Add(constants.PivotTypeTwo);
                            pivotTypes.Add(constants.PivotTypeThree);
                            pivotTypes.Add(constants.PivotTypeFour);
                            cmbPivotType.DataSource = pivotTypes;
                        }
                        // Setting Text on the bound combo picks the matching pivot type. Only the
                        // third type shows the custom group and reads PivotParam1 to PivotParam4;
                        // PivotParam5 is read for every pivot type.
                        cmbPivotType.Text = Convert.ToString(pivostudy.Parameter[constants.PivotType]);
                        if (cmbPivotType.Text == constants.PivotTypeThree)
                        {
                            grPivotCustom.Visible = true;
                            txtPivotParam1.Text = Convert.ToString(pivostudy.Parameter[constants.PivotParam1]);
                            txtPivotParam2.Text = Convert.ToString(pivostudy.Parameter[constants.PivotParam2]);
                            txtPivotParam3.Text = Convert.ToString(pivostudy.Parameter[constants.PivotParam3]);
                            txtPivotParam4.Text = Convert.ToString(pivostudy.Parameter[constants.PivotParam4]);
                        }
                        else
                        {
                            grPivotCustom.Visible = false;
                        }
                        txtPivotParam5.Text = Convert.ToString(pivostudy.Parameter[constants.PivotParam5]);
                        tabControlTechnicalAnalysis.SelectedIndex = 0;
                        // ShowStudyFrame gets the combo's current text and Param cast to
                        // PivotStudy; a Param of any other type throws InvalidCastException here.
                        ShowStudyFrame(cmbPivotType.Text, (PivotStudy)currentGraph.Param, (Ichimoku)null, (PEBand)null, (IStudy)null);
                        break;
                    // Renko uses an as cast, so a Param that is not an IStudy skips the whole
                    // block and leaves every Renko control as it was. A stored average type equal
                    // to Fixed selects style index 1 and reads BrickSize. Any other value selects
                    // index 0 and reads Period into the ATR length spinner, where
                    // Convert.ToDecimal turns a null value into 0.
                    case WinFormChartConstant.GraphType.RenkoChart:
                        IStudy renkoStudy = currentGraph.Param as IStudy;
                        if (renkoStudy != null)
                        {
                            if (Convert.ToString(renkoStudy.Parameter[constants.AverageType]) == constants.Fixed)
                            {
                                cmbRenkoStyle.SelectedIndex = 1;
                                txbRenkoBrickSize.Text = Convert.ToString(renkoStudy.Parameter[constants.BrickSize]);
                            }
                            else
                            {
                                cmbRenkoStyle.SelectedIndex = 0;
                                numericATRlength.Value = Convert.ToDecimal(renkoStudy.Parameter[constants.Period]);
                            }
                            cmbInput.SelectedItem = Convert.ToString(renkoStudy.Parameter[constants.Input]);
                            // The selected style is read back as a DataRowView, and these tests
                            // compare the first column of that row. When SelectedItem is not a
                            // DataRowView, dataRow is null and the Fixed test fails. The
                            // percentage controls are then shown and the label falls through to
                            // the range caption. A row whose first column is Fixed hides the
                            // percentage controls, and Percentage is not read.
                            DataRowView dataRow = cmbRenkoStyle.SelectedItem as DataRowView;
                            if (dataRow != null && Convert.ToString(dataRow.Row.ItemArray[0]) == constants.Fixed)
                            {
                                lblPerATR.Visible = false;
                                numericPerATR.Visible = false;
                            }
                            else
                            {
                                lblPerATR.Visible = true;
                                numericPerATR.Visible = true;
                                if (dataRow != null && Convert.ToString(dataRow.Row.ItemArray[0]) == constants.ATR)
                                {
                                    lblPerATR.Text = constants.PerATR;
                                }
                                else
                                {
                                    lblPerATR.Text = constants.PerRange;
                                }
                                numericPerATR.Value = Convert.ToDecimal(renkoStudy.Parameter[constants.Percentage]);
                            }
                            chkUpperLineColor.Visible = false;
                            chkLowerLineColor.Visible = false;
                            numericUpDownUpperline.Visible = false;
                            numericUpDownLowerline.Visible = false;
                            numericUpDownForcom.Visible = true;
                            btSecondFillColor.Visible = false;
                        }
                        break;
                    // XLTZoneAnalysis disables both tabs and hides the rolling table, own scaling,
                    // fill, line colour and width controls. It then shows the pivot group with its
                    // type label and combo hidden, and shows the XLT zone group.
                    case WinFormChartConstant.GraphType.XLTZoneAnalysis:
                        tabAlerts.Enabled = false;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = false;
                        tabParameters.Text = constants.SettingsTab;
                        rollingTable.Visible = false;
                        chkOwnScaling.Visible = false;
                        btFillColor.Visible = false;
                        btSecondFillColor.Visible = false;
                        chkShowTable.Visible = false;
                        chkFillColor.Visible = false;
                        btUpperLineColor.Visible = false;
                        btLowerLineColor.Visible = false;
                        chkShowOnChart.Visible = false;
                        grShowZone.Enabled = false;
                        grShowZone.Visible = false;
                        grPivot.Visible = true;
                        lblPivotType.Visible = false;
                        cmbPivotType.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownForcom.Visible = false;
                        grShowZone.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        tabControlTechnicalAnalysis.Visible = true;
                        tabIndictors.Visible = true;
                        txDate.Visible = false;
                        grXltZone.Visible = true;
                        // This inner try keeps a failure in the zone setup away from the outer
                        // handler. The failure is logged, the case breaks, and the closing steps
                        // after the switch still run. Controls set before the failing line stay
                        // set.
                        try
                        {
                            chkUefZone.Visible = true;
                            chkEfZone.Visible = true;
                            chkDfZone.Visible = true;
                            chkBalanceZone.Visible = true;
                            btUefColor.Visible = true;
                            btEfColor.Visible = true;
                            btDfColor.Visible = true;
                            btBalanceColor.Visible = true;
                            // The four zone buttons take their colours from the graph stored under
                            // XltZoneKey, looked up four times, not from currentGraph. This
                            // replaces the colours the name-based XLT block copied earlier. If
                            // that lookup throws, the zone checkboxes are not read.
                            btUefColor.BackColor = globalVariables.GetGraphContainer(this).graphInstContainer[constants.XltZoneKey].UpperLinePen.Color;
                            btEfColor.BackColor = globalVariables.GetGraphContainer(this).graphInstContainer[constants.XltZoneKey].LowerLinePen.Color;
                            btDfColor.BackColor = globalVariables.GetGraphContainer(this).graphInstContainer[constants.XltZoneKey].MiddleLinePen.Color;
                            btBalanceColor.BackColor = globalVariables.GetGraphContainer(this).graphInstContainer[constants.XltZoneKey].ZeroLinePen.Color;
                            // Param is cast directly to XLTZoneMarker, and its Parameters values
                            // are unboxed as bool. Each zone flag must therefore be stored as a
                            // bool; a null or another type throws and is caught by the inner
                            // handler.
                            XLTZoneMarker XLTZone = (XLTZoneMarker)currentGraph.Param;
                            chkUefZone.Checked = (bool)XLTZone.Parameters[constants.UefZone];
                            chkEfZone.Checked = (bool)XLTZone.Parameters[constants.EfZone];
                            chkDfZone.Checked = (bool)XLTZone.Parameters[constants.DfZone];
                            chkBalanceZone.Checked = (bool)XLTZone.Parameters[constants.BalanceZone];
                            chkShowZoneLabels.Checked = (bool)XLTZone.Parameters[constants.ShowZoneLabels];
                        }
                        catch (Exception objEx)
                        {
                            GeneralEvents.Reference.LogException(this, string.Concat(objEx.Message, GlobalMessageConstants.NewLineSep2, objEx.StackTrace));
                        }
                        break;
                    // TZICandle and TZIPlus share one branch. It hides the same controls as the
                    // XLT zone case, keeps the XLT zone group hidden and shows the TZI candle
                    // group.
                    case WinFormChartConstant.GraphType.TZICandle:
                    case WinFormChartConstant.GraphType.TZIPlus:
                        tabAlerts.Enabled = false;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = false;
                        tabParameters.Text = constants.SettingsTab;
                        rollingTable.Visible = false;
                        chkOwnScaling.Visible = false;
                        btFillColor.Visible = false;
                        btSecondFillColor.Visible = false;
                        chkShowTable.Visible = false;
                        chkFillColor.Visible = false;
                        btUpperLineColor.Visible = false;
                        btLowerLineColor.Visible = false;
                        chkShowOnChart.Visible = false;
                        grShowZone.Enabled = false;
                        grShowZone.Visible = false;
                        grPivot.Visible = true;
                        lblPivotType.Visible = false;
                        cmbPivotType.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownForcom.Visible = false;
                        grShowZone.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        tabControlTechnicalAnalysis.Visible = true;
                        tabIndictors.Visible = true;
                        txDate.Visible = false;
                        grXltZone.Visible = false;
                        grTzGroupZone.Visible = false;
                        grTziCandle.Visible = true;
                        try
                        {
                            btTziColor1.Visible = true;
                            btTziColor2.Visible = true;
                            btTziColor3.Visible = true;
                            btTziColor1.Visible = true;
                            btTziColor2.Visible = true;
                            // The TZI colours come from the first container entry whose key
                            // contains the TZI candle text, in the container's enumeration order.
                            // When no key matches, FirstOrDefault returns a default KeyValuePair
                            // whose Value is null. The null check then skips the colours, and the
                            // buttons keep their earlier ones.
                            KeyValuePair<string, GraphDesigner> tziPair = globalVariables.GetGraphContainer(this).graphInstContainer.FirstOrDefault(pair => pair.Key.Contains(constants.TziCandleGraph));
                            GraphDesigner tziDesigner = tziPair.Value;
                            if (tziDesigner != null)
                            {
                                btTziColor1.BackColor = tziDesigner.LinePen1.Color;
                                btTziColor2.BackColor = tziDesigner.LinePen2.Color;
                                btTziColor3.BackColor = tziDesigner.LinePen3.Color;
                                btTziColor4.BackColor = tziDesigner.LinePen4.Color;
                                btTziColor5.BackColor = tziDesigner.LinePen5.Color;
                            }
                            // Both TZI types cast Param to TZICandleMarkerPlus and read
                            // Parameters, not Parameter. Each show flag is unboxed as bool, so a
                            // null or non-bool value throws, and every TZI field after it keeps
                            // its earlier value.
                            TZICandleMarkerPlus TZICandle = (TZICandleMarkerPlus)currentGraph.Param;
                            txtTzMultipler.Text = Convert.ToString(TZICandle.Parameters[constants.TziMultiplier]);
                            txtTzPeriod.Text = Convert.ToString(TZICandle.Parameters[constants.AveragePeriod]);
                            txtTzPeriod.Refresh();
                            txtTzPeriod.Update();
                            cmbInput.Text = Convert.ToString(TZICandle.Parameters[constants.Input]);
                            averageType = Convert.ToString(TZICandle.Parameters[constants.AverageType]);
                            cmbAvgType.Text = GetAverageTypeText(averageType);
                            cmbAvgType.Refresh();
                            chkBxMavg.Checked = (bool)TZICandle.Parameters[constants.ShowMovingAverage];
                            chkBxHistaverage.Checked = (bool)TZICandle.Parameters[constants.ShowHistoricalAverage];
                            chkBxUefunsampled.Checked = (bool)TZICandle.Parameters[constants.ShowUefUnsampled];
                            chkBxUnsmapledAverage.Checked = (bool)TZICandle.Parameters[constants.ShowUnsampledAverage];
                            chkBxEfunsampled.Checked = (bool)TZICandle.Parameters[constants.ShowEfUnsampled];
                            txtUcDeep.Text = Convert.ToString(TZICandle.Parameters[constants.TziDeep]);
                            txtUcMW.Text = Convert.ToString(TZICandle.Parameters[constants.TziMiddleWidth]);
                            txtUcCon.Text = Convert.ToString(TZICandle.Parameters[constants.AtrPeriod]);
                            txtUcDeepemf.Text = Convert.ToString(TZICandle.Parameters[constants.TziDeepEmf]);
                            txtUsEmfmw.Text = Convert.ToString(TZICandle.Parameters[constants.TziMiddleWidthEmf]);
                            chkBxEfsampledavg.Checked = (bool)TZICandle.Parameters[constants.ShowEfSampledAverage];
                            chkBxDeepZone.Checked = (bool)TZICandle.Parameters[constants.ShowDeepZone];
                            chkBxMiddleZone.Checked = (bool)TZICandle.Parameters[constants.ShowMiddleZone];
                            chkBxEfunsampled.Checked = (bool)TZICandle.Parameters[constants.ShowEfUnsampled];
                        }
                        catch (Exception objEx)
                        {
                            GeneralEvents.Reference.LogException(this, string.Concat(objEx.Message, GlobalMessageConstants.NewLineSep2, objEx.StackTrace));
                        }
                        break;
                    // TrendIndicator reads no parameters; it shows its group and disables both
                    // tabs.
                    case WinFormChartConstant.GraphType.TrendIndicator:
                        grPannelAverageType.Visible = false;
                        grTrendIndicator.Visible = true;
                        tabAlerts.Enabled = false;
                        tabParameters.Enabled = false;
                        break;
                    // Ichimoku shows the default and save buttons, which the common block hid, and
                    // clears the pivot type combo's text. It fills the four Ichimoku periods
                    // before ShowStudyFrame receives Param cast to Ichimoku.
                    case WinFormChartConstant.GraphType.Ichimoku:
                        IStudy ichimokuStudy = (IStudy)currentGraph.Param;
                        stiBDefault.Visible = true;
                        stiBSave.Visible = true;
                        grPannelAverageType.Visible = false;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grPivot.Visible = false;
                        grIchimoku.Visible = true;
                        grIchimokuLines.Visible = true;
                        grShowZone.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        tabParameters.Enabled = true;
                        tabParameters.Text = constants.SettingsTab;
                        cmbPivotType.Text = "";
                        tabAlerts.Enabled = false;
                        TabControlShowTab(false, false, false, false);
                        txtTenkanSen.Text = Convert.ToString(ichimokuStudy.Parameter[constants.TenkanSen]);
                        txtKijuneSen.Text = Convert.ToString(ichimokuStudy.Parameter[constants.KijunSen]);
                        txtSenkuSpan.Text = Convert.ToString(ichimokuStudy.Parameter[constants.SenkouSpan]);
                        txtChickowSpan.Text = Convert.ToString(ichimokuStudy.Parameter[constants.ChikouSpan]);
                        tabControlTechnicalAnalysis.SelectedIndex = 0;
                        ShowStudyFrame(constants.IchimokuFrame, (PivotStudy)null, (Ichimoku)currentGraph.Param, (PEBand)null, (IStudy)null);
                        break;
                    case WinFormChartConstant.GraphType.PEBand:
                        IStudy peBandStudy = (IStudy)currentGraph.Param;
                        tabControlTechnicalAnalysis.Visible = true;
                        tabIndictors.Visible = true;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grExhaustionCandle.Visible = false;
                        grPannelAverageType.Visible = false;
                        grPEBand.Visible = true;
                        tabParameters.Enabled = true;
                        tabParameters.Text = constants.SettingsTab;
                        dgPEBand.Parent.Visible = true;
                        dgPEBand.Visible = true;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        // Editing is allowed only when the user preferences hold the edit key with
                        // exactly the allowed value. A missing key or any other value disables the
                        // band group and alerts and hides the save button. Keys.Contains is tested
                        // first, so the indexer is not reached for a missing key.
                        if (globalVariables.UserPreferences.Keys.Contains(constants.PEBandEditKey) && globalVariables.UserPreferences[constants.PEBandEditKey] == constants.PEBandEditAllowed)
                        {
                            grPEBand.Enabled = true;
                            tabAlerts.Enabled = true;
                            stiBSave.Visible = true;
                        }
                        else
                        {
                            grPEBand.Enabled = false;
                            tabAlerts.Enabled = false;
                            stiBSave.Visible = false;
                        }
                        // peValues and peExchange start empty and at the default exchange.
                        // peValues is replaced in both branches, but peExchange changes only in
                        // the default-band branch.
                        Dictionary<int, float> peValues = new Dictionary<int, float>();
                        string peExchange = constants.DefaultPEExchange;
                        // cboFormula is set to the PE band name whatever the radio matching put
                        // there.
                        cboFormula.Text = constants.PEBandName;
                        // dicPEValues is a form field. It is replaced by a new dictionary so that
                        // years from a band opened earlier do not merge into this one, and a study
                        // or band that holds the earlier dictionary keeps its values.
                        dicPEValues = new Dictionary<int, float>();
                        // ClearPEBandControls runs after dicPEValues is replaced and before any
                        // year is loaded.
                        ClearPEBandControls();
                        tabControlTechnicalAnalysis.SelectedIndex = 0;
                        // The band key comes from the active scrip. A non-empty key found in the
                        // default band table takes the first branch. There the study's stored
                        // values and exchange are read and the exchange is kept in the
                        // peBandExchange field. The default band's years are then copied into the
                        // fresh dicPEValues, skipping any year already present.
                        string peBandKey = globalVariables.GetGraphContainer(this).GetPEBandKey(globalVariables.GetGraphContainer(this).ActiveScrip);
                        if (!string.IsNullOrEmpty(peBandKey) && Constants.dicDFTPEBands.ContainsKey(peBandKey))
                        {
                            peValues = (Dictionary<int, float>)peBandStudy.Parameter[constants.PEValues];
                            peExchange = Convert.ToString(peBandStudy.Parameter[constants.PEExchange]);
                            peBandExchange = peExchange;
                            foreach (KeyValuePair<int, float> defaultValue in Constants.dicDFTPEBands[peBandKey].dicPEValues)
                            {
                                if (!dicPEValues.ContainsKey(defaultValue.Key))
                                {
                                    dicPEValues.Add(defaultValue.Key, defaultValue.Value);
                                }
                            }
                            // isDefaultPEBand is a form field that this method only sets to true.
                            // On the else path it keeps the value it had before this call, and
                            // that value decides whether stored years are merged.
                            isDefaultPEBand = true;
                        }
                        else
                        {
                            // With no default band, the study's stored values are read, and its
                            // PEValues is then set to the form's own dictionary instance, so later
                            // edits to dicPEValues also change the study. The exchange is reset to
                            // the default.
                            peValues = (Dictionary<int, float>)peBandStudy.Parameter[constants.PEValues];
                            peBandStudy.Parameter[constants.PEValues] = dicPEValues;
                            peBandStudy.Parameter[constants.PEExchange] = constants.DefaultPEExchange;
                        }
                        // Only the second PE exchange selects source index 1; any other exchange,
                        // the default included, selects index 0.
                        if (peExchange == constants.SecondPEExchange)
                        {
                            cmbPEBandSource.SelectedIndex = 1;
                        }
                        else
                        {
                            cmbPEBandSource.SelectedIndex = 0;
                        }
                        // currentYear is the second hyphen-separated field of the exchange's
                        // ExchangeTime entry, parsed as an int, so an entry of the form "p-7-q"
                        // gives 7. An entry without a hyphen, or with a non-numeric second field,
                        // throws into the outer catch.
                        int currentYear = Convert.ToInt32(Constants.ExchangeTime[peExchange].Split(new[] { '-' })[1]);
                        // A study with no stored values loads the defaults and skips the year
                        // combo and the grid setup.
                        if (peValues.Count == 0)
                        {
                            globalVariables.LoadDefaultPEBandValues(this);
                        }
                        else
                        {
                            // Stored years are merged into dicPEValues only when isDefaultPEBand
                            // is false, and the indexer overwrites a year already there. For a
                            // default band, the copied defaults are what the year combo, year list
                            // and grid show. SelectComboItem picks the current year before the
                            // years and grid are loaded.
                            if (!isDefaultPEBand)
                            {
                                foreach (KeyValuePair<int, float> peValue in peValues)
                                {
                                    dicPEValues[peValue.Key] = peValue.Value;
                                }
                            }
                            SelectComboItem(cmbPEBandYear, currentYear.ToString());
                            LoadPEBandYears();
                            LoadPEBandGrid();
                        }
                        // The current year always ends up in dicPEValues. A stored 0 shows as an
                        // empty box, and a non-zero value shows through float.ToString in the
                        // current culture. A missing year is added as 0 with an empty box. So 0
                        // stands for a year with no value, and a stored 0 and a missing year look
                        // the same in the box.
                        if (dicPEValues.ContainsKey(currentYear))
                        {
                            if (dicPEValues[currentYear] == 0f)
                            {
                                txtPEValue.Text = "";
                            }
                            else
                            {
                                float yearValue = dicPEValues[currentYear];
                                txtPEValue.Text = yearValue.ToString();
                            }
                        }
                        else
                        {
                            txtPEValue.Text = "";
                            dicPEValues.Add(currentYear, 0f);
                        }
                        // UpdatePEBandChart runs once the current year is in the dictionary.
                        // ShowStudyFrame then gets Param cast to PEBand, which throws if Param is
                        // not one.
                        UpdatePEBandChart();
                        ShowStudyFrame(constants.PEBandFrame, (PivotStudy)null, (Ichimoku)null, (PEBand)currentGraph.Param, (IStudy)null);
                        break;
                    // ExhaustionCandle disables both tabs and shows its group. ExhaustionEnabled
                    // is parsed with bool.Parse on its string form, so it must read as true or
                    // false, and the empty string from a null value throws FormatException. The
                    // exhaustion button takes the upper pen's colour whatever its alpha.
                    case WinFormChartConstant.GraphType.ExhaustionCandle:
                        IStudy objEC = (IStudy)currentGraph.Param;
                        tabControlTechnicalAnalysis.Visible = true;
                        tabIndictors.Visible = true;
                        chkPanel.Visible = true;
                        grStudyOptions.Visible = true;
                        grExhaustionCandle.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        chkExhaustion.Checked = bool.Parse(Convert.ToString(objEC.Parameter[constants.ExhaustionEnabled]));
                        btExhaustionColor.BackColor = currentGraph.UpperLinePen.Color;
                        break;
                    // HeikinAshi reads no parameters; it disables alerts and hides the second fill
                    // button.
                    case WinFormChartConstant.GraphType.HeikinAshi:
                        tabAlerts.Enabled = false;
                        btSecondFillColor.Visible = false;
                        break;
                    // Trix and several cases after it copy the graph's IsPanel flag into the
                    // own-scaling checkbox. Trix reads MovingAverageType, Input, AveragePeriod and
                    // its own Period, and it keeps alerts enabled.
                    case WinFormChartConstant.GraphType.Trix:
                        IStudy trix = (IStudy)currentGraph.Param;
                        chkTrix.Visible = true;
                        tabParameters.Enabled = true;
                        grPannelAverageType.Visible = true;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = true;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        averageType = Convert.ToString(trix.Parameter[constants.MovingAverageType]);
                        cmbAvgType.Text = GetAverageTypeText(averageType);
                        cmbAvgType.Refresh();
                        cmbInput.SelectedItem = Convert.ToString(trix.Parameter[constants.Input]);
                        txtAvgPeriod.Text = Convert.ToString(trix.Parameter[constants.AveragePeriod]);
                        txtTrixPeriod.Text = Convert.ToString(trix.Parameter[constants.Period]);
                        break;
                    // MovingAverageHighLow uses its own average type combo and its high and low
                    // period boxes, hides the panel average group and disables alerts.
                    case WinFormChartConstant.GraphType.MovingAverageHighLow:
                        IStudy objMAH = (IStudy)currentGraph.Param;
                        chkMovingAverageHighlow.Visible = true;
                        tabParameters.Enabled = true;
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        averageType = Convert.ToString(objMAH.Parameter[constants.MovingAverageType]);
                        cmbMahAvgType.Text = GetAverageTypeText(averageType);
                        cmbMahAvgType.Refresh();
                        txtMahPeriodHigh.Text = Convert.ToString(objMAH.Parameter[constants.HighPeriod]);
                        txtMahPeriodLow.Text = Convert.ToString(objMAH.Parameter[constants.LowPeriod]);
                        break;
                    // The two elder ray cases differ only in the checkbox and period box they use.
                    // Both keep alerts enabled and set the tab flags to true, false, false, false.
                    case WinFormChartConstant.GraphType.ElderRayBull:
                        IStudy eBull = (IStudy)currentGraph.Param;
                        chkErBull.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = true;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        mtxtElderBary.Text = Convert.ToString(eBull.Parameter[constants.Period]);
                        cmbInput.SelectedItem = Convert.ToString(eBull.Parameter[constants.Input]);
                        TabControlShowTab(true, false, false, false);
                        break;
                    case WinFormChartConstant.GraphType.ElderRayBear:
                        IStudy eBear = (IStudy)currentGraph.Param;
                        chkErBear.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = true;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        mtxtElderbarBear.Text = Convert.ToString(eBear.Parameter[constants.Period]);
                        cmbInput.SelectedItem = Convert.ToString(eBear.Parameter[constants.Input]);
                        TabControlShowTab(true, false, false, false);
                        break;
                    // Vortex reads only Period into its own box, disables alerts and sets the tab
                    // flags to true, true, true, false.
                    case WinFormChartConstant.GraphType.Vortex:
                        IStudy vortexStudy = (IStudy)currentGraph.Param;
                        chkVortex.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        mtxtVortex.Text = Convert.ToString(vortexStudy.Parameter[constants.Period]);
                        TabControlShowTab(true, true, true, false);
                        break;
                    // WilliamR falls back to its own upper, lower and middle level constants when
                    // a level is null. It treats the four line flags as RSI does, with
                    // ShowUpperLine required.
                    case WinFormChartConstant.GraphType.WilliamR:
                        IStudy wR = (IStudy)currentGraph.Param;
                        chkWiliameR.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(true, true);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        mtxtWilliamsMVR.Text = Convert.ToString(wR.Parameter[constants.Period]);
                        TabControlShowTab(true, false, false, false);
                        if (wR.Parameter[constants.UpperLevel] != null)
                        {
                            txtUpperLevel.Text = Convert.ToString(wR.Parameter[constants.UpperLevel]);
                        }
                        else
                        {
                            txtUpperLevel.Text = constants.WilliamRUpperLevel;
                        }
                        if (wR.Parameter[constants.LowerLevel] != null)
                        {
                            txtLowerLevel.Text = Convert.ToString(wR.Parameter[constants.LowerLevel]);
                        }
                        else
                        {
                            txtLowerLevel.Text = constants.WilliamRLowerLevel;
                        }
                        if (wR.Parameter[constants.MiddleLevel] != null)
                        {
                            txtMiddleLevel.Text = Convert.ToString(wR.Parameter[constants.MiddleLevel]);
                        }
                        else
                        {
                            txtMiddleLevel.Text = constants.WilliamRMiddleLevel;
                        }
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(wR.Parameter[constants.ShowUpperLine]));
                        if (wR.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(wR.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (wR.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(wR.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        if (wR.Parameter[constants.ShowZeroLine] != null)
                        {
                            chkZeroLevel.Checked = Convert.ToBoolean(Convert.ToString(wR.Parameter[constants.ShowZeroLine]));
                        }
                        else
                        {
                            chkZeroLevel.Checked = true;
                        }
                        break;
                    // FirstPeriod, UoMiddlePeriod and SecondPeriod fill the three period boxes in
                    // that order.
                    case WinFormChartConstant.GraphType.UltimateOscillator:
                        IStudy UltOs = (IStudy)currentGraph.Param;
                        chkUo.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        txtAvgPeriod1UO.Text = Convert.ToString(UltOs.Parameter[constants.FirstPeriod]);
                        tmdAvgPeriod2UO.Text = Convert.ToString(UltOs.Parameter[constants.UoMiddlePeriod]);
                        tmdAvgPeriod3UO.Text = Convert.ToString(UltOs.Parameter[constants.SecondPeriod]);
                        TabControlShowTab(true, false, false, false);
                        break;
                    // StochRSI falls back to its own level constants for null levels and treats
                    // the line flags as RSI does. It does not change the alerts tab, so the common
                    // block leaves it enabled.
                    case WinFormChartConstant.GraphType.StochRSI:
                        IStudy stochRsi = (IStudy)currentGraph.Param;
                        chkStochRSI.Visible = true;
                        grPannelAverageType.Visible = false;
                        tabParameters.Enabled = true;
                        ShowLevelControls(true, true);
                        TabControlShowTab(true, false, false, false);
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        mtxtStochRsiAvgPeriod.Text = Convert.ToString(stochRsi.Parameter[constants.Period]);
                        if (stochRsi.Parameter[constants.UpperLevel] != null)
                        {
                            txtUpperLevel.Text = Convert.ToString(stochRsi.Parameter[constants.UpperLevel]);
                        }
                        else
                        {
                            txtUpperLevel.Text = constants.StochRsiUpperLevel;
                        }
                        if (stochRsi.Parameter[constants.LowerLevel] != null)
                        {
                            txtLowerLevel.Text = Convert.ToString(stochRsi.Parameter[constants.LowerLevel]);
                        }
                        else
                        {
                            txtLowerLevel.Text = constants.StochRsiLowerLevel;
                        }
                        if (stochRsi.Parameter[constants.MiddleLevel] != null)
                        {
                            txtMiddleLevel.Text = Convert.ToString(stochRsi.Parameter[constants.MiddleLevel]);
                        }
                        else
                        {
                            txtMiddleLevel.Text = constants.StochRsiMiddleLevel;
                        }
                        chkUpperLevel.Checked = Convert.ToBoolean(Convert.ToString(stochRsi.Parameter[constants.ShowUpperLine]));
                        if (stochRsi.Parameter[constants.ShowLowerLine] != null)
                        {
                            chkLowerLevel.Checked = Convert.ToBoolean(Convert.ToString(stochRsi.Parameter[constants.ShowLowerLine]));
                        }
                        else
                        {
                            chkLowerLevel.Checked = true;
                        }
                        if (stochRsi.Parameter[constants.ShowMiddleLine] != null)
                        {
                            chkMiddleLevel.Checked = Convert.ToBoolean(Convert.ToString(stochRsi.Parameter[constants.ShowMiddleLine]));
                        }
                        else
                        {
                            chkMiddleLevel.Checked = true;
                        }
                        if (stochRsi.Parameter[constants.ShowZeroLine] != null)
                        {
                            chkZeroLevel.Checked = Convert.ToBoolean(Convert.ToString(stochRsi.Parameter[constants.ShowZeroLine]));
                        }
                        else
                        {
                            chkZeroLevel.Checked = true;
                        }
                        break;
                    // After ShowStudyFrame receives the Donchian param, the case hides the panel
                    // average group, the limit groups, every line colour and width control, own
                    // scaling and the table checkbox. Because this comes after the frame call,
                    // those controls stay hidden whatever that call set.
                    case WinFormChartConstant.GraphType.DonchianChannel:
                        IStudy dc = (IStudy)currentGraph.Param;
                        chkDonchichian.Visible = true;
                        grDonchian.Visible = true;
                        tabParameters.Enabled = true;
                        tabParameters.Text = constants.SettingsTab;
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        txtAvgPeriodDC.Text = Convert.ToString(dc.Parameter[constants.Period]);
                        ShowStudyFrame(constants.DonchianFrame, (PivotStudy)null, (Ichimoku)null, (PEBand)null, dc);
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        chkMiddleLineColor.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownMiddleline.Visible = false;
                        numericUpDownForcom.Visible = false;
                        chkOwnScaling.Visible = false;
                        chkShowTable.Visible = false;
                        break;
                    // The two VWAP cases read no parameters; each shows its own checkbox, disables
                    // alerts and mirrors IsPanel into own scaling.
                    case WinFormChartConstant.GraphType.VWAP:
                        IStudy vwapStudy = (IStudy)currentGraph.Param;
                        chkVwap.Visible = true;
                        tabParameters.Enabled = true;
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        TabControlShowTab(true, false, false, false);
                        break;
                    case WinFormChartConstant.GraphType.VWAPTraditional:
                        IStudy vwapTraditionalStudy = (IStudy)currentGraph.Param;
                        chkVwapTraditional.Visible = true;
                        tabParameters.Enabled = true;
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        tabAlerts.Enabled = false;
                        chkOwnScaling.Checked = currentGraph.IsPanel;
                        TabControlShowTab(true, false, false, false);
                        break;
                    // KeltnerBandType is cast to string directly: a null value is not equal to
                    // Fixed and takes the ATR branch, while a non-string value throws. Fixed bands
                    // show only the multiplier panel, disable alerts and move to the first page;
                    // ATR bands show both panels and enable alerts. Both branches then fill
                    // period, type, input, multiplier and ATR period.
                    case WinFormChartConstant.GraphType.KeltnerChannel:
                        IStudy keltnerStudy = (IStudy)currentGraph.Param;
                        chkKeltner.Visible = true;
                        if ((string)keltnerStudy.Parameter[constants.KeltnerBandType] == constants.Fixed)
                        {
                            rbKeltnerFixed.Checked = true;
                            pnlKeltnerMultiplier.Visible = true;
                            tabAlerts.Enabled = false;
                            tabControlTechnicalAnalysis.SelectedIndex = 0;
                            tabIndictors.Refresh();
                            tabIndictors.Focus();
                        }
                        else
                        {
                            rbKeltnerAtr.Checked = true;
                            pnlKeltnerMultiplier.Visible = true;
                            pnlKeltnerAtr.Visible = true;
                            tabAlerts.Enabled = true;
                        }
                        grKeltner.Visible = true;
                        txtKeltnerPeriod.Text = Convert.ToString(keltnerStudy.Parameter[constants.Period]);
                        averageType = Convert.ToString(keltnerStudy.Parameter[constants.MovingAverageType]);
                        cmbKeltnerAvgType.Text = GetAverageTypeText(averageType);
                        cmbKeltnerAvgType.Refresh();
                        cmbInput.Text = Convert.ToString(keltnerStudy.Parameter[constants.Input]);
                        txtKeltnerMultiplier.Text = Convert.ToString(keltnerStudy.Parameter[constants.Factor]);
                        txtKeltnerAtrPeriod.Text = Convert.ToString(keltnerStudy.Parameter[constants.KeltnerAtrPeriod]);
                        tabParameters.Enabled = true;
                        grPannelAverageType.Visible = false;
                        grUpperLimit.Visible = false;
                        grLowerLimit.Visible = false;
                        ShowLevelControls(false, false);
                        TabControlShowTab(true, true, true, false);
                        break;
                    // The three momentum cases each read the short and long momentum periods into
                    // their own pair of boxes and show their own group.
                    case WinFormChartConstant.GraphType.RohitMomentum:
                        IStudy momentumStudy = (IStudy)currentGraph.Param;
                        txtMomentumPeriod1.Text = Convert.ToString(momentumStudy.Parameter[constants.MomentumShortPeriod]);
                        txtMomentumPeriod2.Text = Convert.ToString(momentumStudy.Parameter[constants.MomentumLongPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(momentumStudy.Parameter[constants.Input]);
                        grMomentum.Visible = true;
                        grPannelAverageType.Visible = false;
                        break;
                    case WinFormChartConstant.GraphType.RohitShortMomentum:
                        IStudy shortMomentumStudy = (IStudy)currentGraph.Param;
                        txtShortMomentumPeriod1.Text = Convert.ToString(shortMomentumStudy.Parameter[constants.MomentumShortPeriod]);
                        txtShortMomentumPeriod2.Text = Convert.ToString(shortMomentumStudy.Parameter[constants.MomentumLongPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(shortMomentumStudy.Parameter[constants.Input]);
                        grShortMomentum.Visible = true;
                        grPannelAverageType.Visible = false;
                        break;
                    case WinFormChartConstant.GraphType.RohitLongMomentum:
                        IStudy longMomentumStudy = (IStudy)currentGraph.Param;
                        txtLongMomentumPeriod1.Text = Convert.ToString(longMomentumStudy.Parameter[constants.MomentumShortPeriod]);
                        txtLongMomentumPeriod2.Text = Convert.ToString(longMomentumStudy.Parameter[constants.MomentumLongPeriod]);
                        cmbInput.SelectedItem = Convert.ToString(longMomentumStudy.Parameter[constants.Input]);
                        grPannelAverageType.Visible = false;
                        grLongMomentum.Visible = true;
                        break;
                    // EnhancedCandleStick hides the line style controls, keeps the common width
                    // spinner, shows the second fill button, and turns on all five enhanced candle
                    // options.
                    case WinFormChartConstant.GraphType.EnhancedCandleStick:
                        chkPanel.Visible = false;
                        tabAlerts.Enabled = false;
                        chkUpperLineColor.Visible = false;
                        chkLowerLineColor.Visible = false;
                        chkMiddleLineColor.Visible = false;
                        numericUpDownUpperline.Visible = false;
                        numericUpDownLowerline.Visible = false;
                        numericUpDownMiddleline.Visible = false;
                        numericUpDownForcom.Visible = true;
                        btSecondFillColor.Visible = true;
                        ShowEnhancedCandleOptions(true, true, true, true, true);
                        break;
                    // These settings come from the first container graph of type OI, not from
                    // currentGraph, and only when its Param is an OISupportResistance; otherwise
                    // the controls keep their earlier values. The three call lines map to rule
                    // combos 1 to 3 and the three put lines to 4 to 6. Each line supplies a
                    // colour, style, period and enabled flag. A Period outside a spinner's range
                    // throws.
                    case WinFormChartConstant.GraphType.OISupportResistance:
                        grPannelAverageType.Visible = false;
                        grOISupportResistance.Visible = true;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        GraphDesigner oiDesigner = globalVariables.GetGraphContainer(this).graphInstContainer.Values.FirstOrDefault(graphDes => graphDes.GraphType == WinFormChartConstant.GraphType.OI);
                        OISupportResistance ruleOSR;
                        if (oiDesigner != null)
                        {
                            ruleOSR = oiDesigner.Param as OISupportResistance;
                            if (ruleOSR != null)
                            {
                                btCall1Color.BackColor = ruleOSR.Call1.LineColor;
                                cmbLineStyleCall1.Text = ruleOSR.Call1.LineStyle;
                                numericUpDCall1.Value = ruleOSR.Call1.Period;
                                cmbRule1.Text = ruleOSR.Call1.Rule;
                                chkNextPrev1.Checked = ruleOSR.Call1.IsEnabled;

                                btCall2Color.BackColor = ruleOSR.Call2.LineColor;
                                cmbLineStyleCall2.Text = ruleOSR.Call2.LineStyle;
                                numericUpDCall2.Value = ruleOSR.Call2.Period;
                                cmbRule2.Text = ruleOSR.Call2.Rule;
                                chkNextPrev2.Checked = ruleOSR.Call2.IsEnabled;

                                btCall3Color.BackColor = ruleOSR.Call3.LineColor;
                                cmbLineStyleCall3.Text = ruleOSR.Call3.LineStyle;
                                numericUpDCall3.Value = ruleOSR.Call3.Period;
                                cmbRule3.Text = ruleOSR.Call3.Rule;
                                chkNextPrev3.Checked = ruleOSR.Call3.IsEnabled;

                                btPut1Color.BackColor = ruleOSR.Put1.LineColor;
                                cmbLineStylePut1.Text = ruleOSR.Put1.LineStyle;
                                numericUpDPut1.Value = ruleOSR.Put1.Period;
                                cmbRule4.Text = ruleOSR.Put1.Rule;
                                chkNextPrev4.Checked = ruleOSR.Put1.IsEnabled;

                                btPut2Color.BackColor = ruleOSR.Put2.LineColor;
                                cmbLineStylePut2.Text = ruleOSR.Put2.LineStyle;
                                numericUpDPut2.Value = ruleOSR.Put2.Period;
                                cmbRule5.Text = ruleOSR.Put2.Rule;
                                chkNextPrev5.Checked = ruleOSR.Put2.IsEnabled;

                                btPut3Color.BackColor = ruleOSR.Put3.LineColor;
                                cmbLineStylePut3.Text = ruleOSR.Put3.LineStyle;
                                numericUpDPut3.Value = ruleOSR.Put3.Period;
                                cmbRule6.Text = ruleOSR.Put3.Rule;
                                chkNextPrev6.Checked = ruleOSR.Put3.IsEnabled;
                            }
                        }
                        break;
                    // TrendingOI selects the second page and reads from the first container graph
                    // of type TrendingOIPlus. That graph's Param must be a TrendingOI; otherwise
                    // nothing past the group setup is filled.
                    case WinFormChartConstant.GraphType.TrendingOI:
                        tabControlTechnicalAnalysis.SelectedIndex = 1;
                        grPannelAverageType.Visible = false;
                        grTrendingOI.Visible = true;
                        tabParameters.Enabled = false;
                        tabAlerts.Enabled = false;
                        GraphDesigner designer = globalVariables.GetGraphContainer(this).graphInstContainer.Values.FirstOrDefault(graphDes => graphDes.GraphType == WinFormChartConstant.GraphType.TrendingOIPlus);
                        TrendingOI objTrendingOi;
                        if (designer != null)
                        {
                            objTrendingOi = designer.Param as TrendingOI;
                            if (objTrendingOi != null)
                            {
                                btCallLineColor.BackColor = objTrendingOi.TotalCallLine.LineColor;
                                txtCallLineStyle.Text = objTrendingOi.TotalCallLine.LineStyle;
                                NumUpDwnCallLine.Value = objTrendingOi.TotalCallLine.Period;
                                chkCallTLine.Checked = objTrendingOi.TotalCallLine.IsEnabled;
                                btPutLineColor.BackColor = objTrendingOi.TotalPutLine.LineColor;
                                txtPutLineStyle.Text = objTrendingOi.TotalPutLine.LineStyle;
                                NumUpDwnPutLine.Value = objTrendingOi.TotalPutLine.Period;
                                chkPutTline.Checked = objTrendingOi.TotalPutLine.IsEnabled;
                                btDiffLineColor.BackColor = objTrendingOi.DiffLine.LineColor;
                                txtDiffLineStyle.Text = objTrendingOi.DiffLine.LineStyle;
                                NumUpDwnDiffLine.Value = objTrendingOi.DiffLine.Period;
                                chkDiffLine.Checked = objTrendingOi.DiffLine.IsEnabled;
                                btVwapLineColor.BackColor = objTrendingOi.vWapLine.LineColor;
                                txtVwapLineStyle.Text = objTrendingOi.vWapLine.LineStyle;
                                NumUpDwnVwapLine.Value = objTrendingOi.vWapLine.Period;
                                chkVwapLine.Checked = objTrendingOi.vWapLine.IsEnabled;
                                // ChkClearSelected is called with false before the selected
                                // strikes are checked again further on.
                                this.ChkClearSelected(false);
                                // The expiry combo index comes from ValueFromListField, given the
                                // combo's bound list and the stored expiry. The DataSource must be
                                // a List<string>, or the cast throws.
                                int expiryVal = globalVariables.ValueFromListField((List<string>)cmbNonNodalExpChoice.DataSource, objTrendingOi.ExpiryDate);
                                cmbNonNodalExpChoice.SelectedIndex = expiryVal;
                                List<StrikePriceDetails> valyOffset = (List<StrikePriceDetails>)cmbValueOffset.DataSource;
                                // position counts the offsets passed before the one whose
                                // StrikePrice, formatted by float.ToString, equals ValueofVal.
                                // With offsets 100, 200 and 300 and a stored "200", it stops at 1.
                                // When nothing matches, position ends equal to the list's count,
                                // one past the last index. Setting SelectedIndex to that value
                                // throws ArgumentOutOfRangeException into the outer catch.
                                int position = 0;
                                foreach (StrikePriceDetails offsetDetail in valyOffset)
                                {
                                    float offsetValue = offsetDetail.StrikePrice;
                                    if (offsetValue.ToString() == objTrendingOi.ValueofVal)
                                    {
                                        break;
                                    }
                                    position++;
                                }
                                cmbValueOffset.SelectedIndex = position;
                                numericUpDowVWAP.Value = Convert.ToDecimal(objTrendingOi.VwapMa);
                                numericUpDowDayChange.Value = Convert.ToDecimal(objTrendingOi.DayChangeMa);
                                // The four mode radios are assigned in order. If they share a
                                // container, checking one unchecks the others, so the last one set
                                // to true is the one left checked.
                                rbAllStrikes.Checked = objTrendingOi.IsAllStrikes;
                                rbSelectedStrikes.Checked = objTrendingOi.IsSelectedStrikes;
                                rbValueOffset.Checked = objTrendingOi.IsValueOffset;
                                rbParm4.Checked = objTrendingOi.IsVwap;
                                // For selected strikes, the stored comma-separated text is split
                                // without trimming. "100,200" gives "100" and "200", but "100,
                                // 200" gives " 200", which matches no strike. A cash exchange is
                                // mapped to its derivative exchange before the strike list is
                                // fetched for the symbol and stored expiry.
                                if (objTrendingOi.IsSelectedStrikes)
                                {
                                    string[] selectedStrikes = objTrendingOi.SelectedStrikeText.Split(new[] { ',' });
                                    string symbol = globalVariables.GetGraphContainer(this).ActiveInstrument.Symbol;
                                    string exchange = globalVariables.GetGraphContainer(this).ActiveScrip.Exchange;
                                    if (exchange == constants.CashExchangeOne)
                                    {
                                        exchange = constants.DerivativeExchangeOne;
                                    }
                                    else if (exchange == constants.CashExchangeTwo)
                                    {
                                        exchange = constants.DerivativeExchangeTwo;
                                    }
                                    // SelectedStrikes is rebuilt: it is cleared, then each token
                                    // adds the first listed strike whose formatted price equals
                                    // it. Tokens with no match are dropped, and a price shared by
                                    // a call and a put adds only the first of them in the list.
                                    objTrendingOi.SelectedStrikes.Clear();
                                    List<StrikePriceDetails> strikeList = globalVariables.GetStrikePriceList(exchange, symbol, objTrendingOi.ExpiryDate);
                                    foreach (string strike in selectedStrikes)
                                    {
                                        StrikePriceDetails strikeDetail = strikeList.FirstOrDefault(detail => detail.StrikePrice.ToString() == strike);
                                        if (strikeDetail != null)
                                        {
                                            objTrendingOi.SelectedStrikes.Add(strikeDetail);
                                        }
                                    }
                                    // Each rebuilt strike checks the first checkbox in the call or
                                    // put panel whose text equals its price, and continue skips
                                    // the put test once a call has been handled. The foreach casts
                                    // every child of the two panels to CheckBox, so a child of
                                    // another type throws.
                                    foreach (StrikePriceDetails selected in objTrendingOi.SelectedStrikes)
                                    {
                                        if (selected.OptionType == constants.CallOption)
                                        {
                                            foreach (CheckBox chkStrike in pnlCallStrikes.Controls)
                                            {
                                                float strikePrice = selected.StrikePrice;
                                                if (chkStrike.Text == strikePrice.ToString())
                                                {
                                                    chkStrike.Checked = true;
                                                    break;
                                                }
                                            }
                                            continue;
                                        }
                                        if (selected.OptionType == constants.PutOption)
                                        {
                                            foreach (CheckBox chkStrike in pnlPutStrikes.Controls)
                                            {
                                                float strikePrice = selected.StrikePrice;
                                                if (chkStrike.Text == strikePrice.ToString())
                                                {
                                                    chkStrike.Checked = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // RefreshSelection runs only after SelectedStrikes has been
                                    // rebuilt and the matching checkboxes checked.
                                    objTrendingOi.RefreshSelection();
                                }
                                // The VWAP spinner is shown when the VWAP mode is on; this method
                                // never hides it.
                                if (objTrendingOi.IsVwap)
                                {
                                    numericUpDowVWAP.Visible = true;
                                }
                                rbDayChange.Checked = objTrendingOi.IsDayChange;
                                rbNextExpiry.Checked = objTrendingOi.IsNextExpiry;
                            }
                        }
                        break;
                    // An unlisted graph type only hides the panel checkbox and logs the type's
                    // name after the unknown-type text, and it keeps the default layout.
                    default:
                        chkPanel.Visible = false;
                        GeneralEvents.Reference.LogMessage(this, string.Concat(constants.UnknownGraphType, currentGraph.GraphType.ToString()));
                        break;
                }
                // After the switch, the study combo is hidden for every graph type.
                cmbStudy.Visible = false;
                // TabIndex is the tab control's place in the form's focus order, not the selected
                // page; pages are chosen through SelectedIndex or SelectedTab inside the cases.
                tabControlTechnicalAnalysis.TabIndex = 0;
                chkShowOnChart.Checked = true;
                // The tab control and indicators page are repainted and focus moves to the
                // indicators page. These steps are skipped when an exception reached the outer
                // catch.
                tabControlTechnicalAnalysis.Refresh();
                tabIndictors.Refresh();
                tabIndictors.Focus();
            }
            catch (Exception objEx)
            {
                // The outer handler logs the message and stack trace joined by NewLineSep2 and
                // does not rethrow, so the caller is not told that the form was only partly
                // filled.
                GeneralEvents.Reference.LogException(this, string.Concat(objEx.Message, GlobalMessageConstants.NewLineSep2, objEx.StackTrace));
            }
        }
    }
}
