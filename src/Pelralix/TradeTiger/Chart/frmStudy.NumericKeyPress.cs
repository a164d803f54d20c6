/*
 * Event handlers for the study settings form: key filters for its text boxes, colour pickers,
 * candlestick pattern tree handling, Renko brick style switching and ATR-based brick size
 * calculation. Most key handlers pass straight to shared filters in Utilities.UserInputManager or
 * TradeTigerUIHelper. Pattern tree clicks update the dictionary of selected patterns on the
 * container's CandleStick object, redraw the current chart as candlesticks when any pattern is
 * selected, and then save the preferences. For ATR bricks, ReloadDataForATRStudy builds an ATR
 * study and picks the data source from the Renko style or the cached chart interval. GetAtrValue
 * then scales the ATR by the percentage in numericPerATR, caching daily results in ATRDailyDAta.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        #region KeyPress

        /// <summary>
        /// Each of the twenty txtNumericN handlers passes the key to the same numeric filter, so
        /// changing what those boxes accept means changing OnFilterNumeric, not these handlers.
        /// </summary>
        private void txtNumeric1_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric2_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric3_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric4_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric5_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric6_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric7_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric8_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric9_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric10_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric11_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric12_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric13_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric14_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric15_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric16_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric17_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric18_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric19_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        private void txtNumeric20_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }

        /// <summary>
        /// Both signed-decimal boxes share one helper that decides which sign and decimal
        /// keystrokes are allowed.
        /// </summary>
        private void txtSignedDecimal1_KeyPress(object sender, KeyPressEventArgs e)
        {
            TradeTigerUIHelper.HandleSignedDecimalsInTextBox(sender, e);
        }

        private void txtSignedDecimal2_KeyPress(object sender, KeyPressEventArgs e)
        {
            TradeTigerUIHelper.HandleSignedDecimalsInTextBox(sender, e);
        }

        private void txtAddStudy_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A one-shot suppression flag: when set, this keypress is ignored and the flag is
            // cleared, so only the next keypress is swallowed.
            if (TradeTigerUIHelper.IsKeyPressSuppressed)
            {
                TradeTigerUIHelper.IsKeyPressSuppressed = false;
                return;
            }

            // Enter runs the Add toolbar button as if it were clicked, so the Add logic lives in
            // one place.
            if (e.KeyChar == '\r')
            {
                stiBAdd.PerformClick();
            }

            // Character 27 is Escape, which closes the form through btnClose's click path.
            if (e.KeyChar == (char)27)
            {
                btnClose.PerformClick();
            }
        }

        /// <summary>
        /// The price box uses the decimal filter rather than the numeric one, so a decimal
        /// separator can be typed.
        /// </summary>
        private void txtPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterDecimal(sender, e);
        }
        #endregion

        #region Event

        /// <summary>
        /// Shared click handler for colour buttons: it reads the sender's current colour, passes it
        /// to SelectColor and writes back whatever colour comes out. A sender that is not a Button
        /// is ignored.
        /// </summary>
        private void btnColor1Stg_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            UIHelper.setColor(btn, SelectColor(UIHelper.GetThreadSafeColor(btn)));
        }

        /// <summary>
        /// Picks a new time-font colour; when chkSameFontColor is on, both preview buttons take
        /// that same colour.
        /// </summary>
        private void rdbtnTimeFonts_CheckedChanged(object sender, EventArgs e)
        {
            UIHelper.setColor(lblSelectedColorTimeFont, SelectColor(UIHelper.GetThreadSafeColor(lblSelectedColorTimeFont)));
            if (chkSameFontColor.Checked)
            {
                Color color = UIHelper.GetThreadSafeColor(lblSelectedColorTimeFont);
                UIHelper.setColor(btnColorPreview, color);
                UIHelper.setColor(btnColorPreviewAlt, color);
            }
        }
        /// <summary>
        /// Unlike the time-font handler, the price-font handler also copies its colour into the
        /// time-font label, so with chkSameFontColor on both font labels and both previews end up
        /// the same colour.
        /// </summary>
        private void rdbtnPriceFonts_CheckedChanged(object sender, EventArgs e)
        {
            UIHelper.setColor(lblSelectedColorPriceFont, SelectColor(UIHelper.GetThreadSafeColor(lblSelectedColorPriceFont)));
            if (chkSameFontColor.Checked)
            {
                Color color = UIHelper.GetThreadSafeColor(lblSelectedColorPriceFont);
                UIHelper.setColor(lblSelectedColorTimeFont, color);
                UIHelper.setColor(btnColorPreview, color);
                UIHelper.setColor(btnColorPreviewAlt, color);
            }
        }

        /// <summary>
        /// Option colour labels pick a colour, then mirror it onto btnColorPreview only;
        /// btnColorPreviewAlt is left as it was.
        /// </summary>
        private void lblSelectedColorOption1_Click(object sender, EventArgs e)
        {
            UIHelper.setColor(lblSelectedColorOption1, SelectColor(UIHelper.GetThreadSafeColor(lblSelectedColorOption1)));
            UIHelper.setColor(btnColorPreview, UIHelper.GetThreadSafeColor(lblSelectedColorOption1));
        }

        private void lblSelectedColorOption2_Click(object sender, EventArgs e)
        {
            UIHelper.setColor(lblSelectedColorOption2, SelectColor(UIHelper.GetThreadSafeColor(lblSelectedColorOption2)));
            UIHelper.setColor(btnColorPreview, UIHelper.GetThreadSafeColor(lblSelectedColorOption2));
        }

        /// <summary>
        /// Each of these handlers relabels a caption through GetColName. Any text that is not one
        /// of its five keys, including numbers, sets the label to an empty string.
        /// </summary>
        private void cmbAvgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblUp.Text = GetColName(cmbAvgType.Text);
        }
        private void numericAverage_ValueChanged(object sender, EventArgs e)
        {
            lblDown.Text = GetColName(numericDown.Text);
        }
        private void numericAverage_ValueChanged1(object sender, EventArgs e)
        {
            lblZero.Text = GetColName(numericZero.Text);
        }
        private void cboVolSma_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblVolSma.Text = GetColName(cboVolSma.Text);
        }
        private void cboVolEma_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblVolEma.Text = GetColName(cboVolEma.Text);
        }
        private void cmbSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblSignal.Text = GetColName(cmbSignal.Text);
        }

        /// <summary>
        /// Maps a short display key to a column name, e.g. "Histo" becomes "HISTOGRAM". Null or an
        /// unknown value yields string.Empty. ShowLanguageForData below is its exact inverse, so an
        /// entry added to one table must also be added to the other.
        /// </summary>
        private static string GetColName(string value)
        {
            if (value != null)
            {
                switch (value)
                {
                    case "IsToShowLTT": return "SHOW_LAST_TRADED_TIMES";
                    case "Signal": return "CROSSOVER";
                    case "Histo": return "HISTOGRAM";
                    case "NDC": return "NEGETIVE_DIVERGANCE_CROSSOVER";
                    case "Prev": return "PREVIOUS_CLOSE_CROSSOVER";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Reverse of GetColName, e.g. "PREVIOUS_CLOSE_CROSSOVER" becomes "Prev". Null or unmatched
        /// input returns string.Empty.
        /// </summary>
        private static string ShowLanguageForData(string value)
        {
            if (value != null)
            {
                switch (value)
                {
                    case "SHOW_LAST_TRADED_TIMES": return "IsToShowLTT";
                    case "CROSSOVER": return "Signal";
                    case "HISTOGRAM": return "Histo";
                    case "NEGETIVE_DIVERGANCE_CROSSOVER": return "NDC";
                    case "PREVIOUS_CLOSE_CROSSOVER": return "Prev";
                }
            }
            return string.Empty;
        }
        private void trvwPatternNaming_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Runs on selection, not on check, so AfterSelect works from whatever checked state
            // the node has at the moment it is selected.
            AfterSelect(e.Node, graphContainer);
        }

        /// <summary>
        /// Only the Bullish and Bearish group nodes can be checked freely, and only inside a hosted
        /// container. Leaf nodes can only be unchecked, unless the form is hosted by either
        /// container.
        /// </summary>
        private void trvwPatternNaming_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Nodes are told apart by their visible text, so renaming the BULLISH or BEARISH
            // captions changes which branch is taken.
            var action = e.Node.Text;

            if (action != BULLISH && action != BEARISH)
            {
                if (e.Node.Checked || (graphContainer.IsHostedBy(GRAPH_CONTAINER) || graphContainer.IsHostedBy(CHART_STUDY_SETTINGS_NEW)))
                {
                    return;
                }
                e.Cancel = true;
                return;
            }

            if (graphContainer.IsHostedBy(GRAPH_CONTAINER) || graphContainer.IsHostedBy(CHART_STUDY_SETTINGS_NEW))
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    // Children are set to the opposite of the group's current state, which is the
                    // state the group is about to take, so checking a group checks all its leaves.
                    child.Checked = !e.Node.Checked;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets every second-level node under each top-level node of treeCandleStick to the given
        /// state. Top-level nodes themselves are not changed, and a node is only assigned when its
        /// state differs.
        /// </summary>
        public void tSetTreeNodeSelection(bool status)
        {
            foreach (TreeNode node in treeCandleStick.Nodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Checked != status)
                    {
                        child.Checked = status;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the CandleStick selection in step with one tree node, then persists it. Any
        /// exception is reported through ConsumeException and not rethrown, so the tree event
        /// always completes.
        /// </summary>
        private static void AfterSelect(TreeNode node, GraphContainer objGInstContainer)
        {
            try
            {
                // A missing CandleStick, or one without its pattern dictionary, is replaced with a
                // new instance built for this container before the dictionary is used.
                if (objGInstContainer.oCandleStick == null)
                {
                    objGInstContainer.oCandleStick = new CandleStick(objGInstContainer);
                }

                if (objGInstContainer.oCandleStick.dicSelectedPattern == null)
                {
                    objGInstContainer.oCandleStick = new CandleStick(objGInstContainer);
                }

                if (node.Tag != null)
                {
                    Pattern patternEnum = Pattern.Bearish;
                    // If the tag does not parse, Enum.TryParse sets patternEnum to
                    // default(Pattern), not the Bearish value it was initialised with.
                    Enum.TryParse(node.Tag.ToString(), out patternEnum);

                    if (node.Checked)
                    {
                        // The indexer adds or overwrites, so selecting an already-selected pattern
                        // just refreshes its stored tree path.
                        objGInstContainer.oCandleStick.dicSelectedPattern[patternEnum] = node.FullPath;
                    }
                    else
                    {
                        if (objGInstContainer.oCandleStick.dicSelectedPattern.ContainsKey(patternEnum))
                        {

                            objGInstContainer.oCandleStick.dicSelectedPattern.Remove(patternEnum);
                        }

                    }
                }

                // Any remaining pattern marks candlesticks as selected and re-initialises the
                // "currentChart" graph as a CandleStick chart. When the last pattern is removed,
                // only the flag is cleared and the chart is left as it is.
                if (objGInstContainer.oCandleStick.dicSelectedPattern.Count > 0)
                {

                    objGInstContainer.oCandleStick.IsCandleStickSelected = true;

                    objGInstContainer.graphInstContainer["currentChart"].InitializeGraph(WinFormChartConstant.GraphType.CandleStick);
                }

                else
                {
                    objGInstContainer.oCandleStick.IsCandleStickSelected = false;
                }
                // SetPattern runs before SaveStudySettings, so the saved settings include the
                // dictionary change made above.
                StudyPreferences.SetPattern(objGInstContainer);
                StudyPreferences.SaveStudySettings(objGInstContainer);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ConsumeException(null, ex.Message + "-" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Only acts when the form is hosted by one of the two known containers. Overall and
        /// Bearish tags return at once; other nodes update the parent check and refresh the stored
        /// path of a pattern that is already selected. New patterns are not added here.
        /// </summary>
        private void treeCandleStick_MouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (graphContainer.IsHostedBy(GRAPH_CONTAINER) || graphContainer.IsHostedBy(CHART_STUDY_SETTINGS_NEW))
            {
                Pattern patternEnum = Pattern.Bearish;
                // Tag.ToString() is called without a null check, so every node reached here needs
                // a tag.
                Enum.TryParse(e.Node.Tag.ToString(), out patternEnum);

                if (patternEnum == Pattern.Overall || patternEnum == Pattern.Bearish)
                    return;

                TreeViewHelper.ToggleOverallParentCheck(e.Node, IsNodeChecked(e.Node.FullPath));

                if (graphContainer.oCandleStick.dicSelectedPattern != null)
                {
                    if (graphContainer.oCandleStick.dicSelectedPattern.ContainsKey(patternEnum))
                    {
                        // Only existing keys are updated; adding and removing entries is left to
                        // AfterSelect.
                        graphContainer.oCandleStick.dicSelectedPattern[patternEnum] = e.Node.FullPath;
                    }
                }
            }

        }
        #endregion

        #region StudySetting

        #region Even

        private void frmStudy_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Marks the form inactive and cancels the close, so the form instance survives and
            // CloseStudy does the teardown.
            this.isFormActive = false;
            e.Cancel = true;
            this.CloseStudy();
            // When the study combo still shows STUDY_OPTIONS, the form stays in the taskbar and
            // the selection is assigned again. Otherwise it is taken out of the taskbar.
            if (cmbStudy.SelectedItem == (object)STUDY_OPTIONS)
            {
                this.ShowInTaskbar = true;
                cmbStudy.SelectedItem = STUDY_OPTIONS;
                return;
            }
            this.ShowInTaskbar = false;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
        }

        private void txtByChange_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion
        #region  Colours
        #region Chart Background Colour

        private void cmbIndexList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a MarketIndex selection updates symbol and token; any other selection keeps the
            // previous values.
            MarketIndex marketIndex = cmbIndexList.SelectedItem as MarketIndex;
            if (marketIndex != null)
            {
                symbol = marketIndex.IdxSymbol;
                // The index token is stored as a string, converted with Convert.ToString.
                token = Convert.ToString(marketIndex.IdxToken);
            }
        }
        #endregion
        #endregion
        #region Renko

        /// <summary>
        /// Switches the Renko inputs by the first column of the selected row. "POINT" shows the
        /// brick-size box reset to 10. "ATR" and every other style show the ATR length reset to 14,
        /// and the percentage controls appear only when graphContainer exists. Each change
        /// overwrites what the user had typed.
        /// </summary>
        private void cmbRenkoStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbRenkoStyle.SelectedItem != null)
                {
                    DataRowView row = cmbRenkoStyle.SelectedItem as DataRowView;

                    // Only the row's first column decides the mode, and a selection that is not a
                    // DataRowView falls to the final else branch.
                    if (row != null && row.Row.ItemArray[0].ToString() == "POINT")
                    {
                        label23.Text = "BrickSize";
                        txbRenkoBrickSize.Visible = true;
                        numericATRlength.Visible = false;
                        txbRenkoBrickSize.Text = "10";
                        testLabel.Visible = false;
                        numericPerATR.Visible = false;
                    }
                    else if (row != null && row.Row.ItemArray[0].ToString() == "ATR")
                    {

                        txbRenkoBrickSize.Visible = false;
                        numericATRlength.Visible = true;
                        label23.Text = "ATR";
                        numericATRlength.Value = 14;
                        if (graphContainer != null)
                        {
                            testLabel.Visible = true;
                            numericPerATR.Visible = true;
                        }
                    }
                    else
                    {
                        txbRenkoBrickSize.Visible = false;
                        numericATRlength.Visible = true;
                        // Every style other than POINT and ATR is treated as ATR, with only a
                        // different caption.
                        label23.Text = "Day's ATR(Testing only)";
                        numericATRlength.Value = 14;
                        if (graphContainer != null)
                        {
                            testLabel.Visible = true;
                            numericPerATR.Visible = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ConsumeException(this, ex.Message + "-" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Returns the Renko brick size. A non-zero percentage first overwrites numericPerATR. The
        /// ATR study is configured with RMA averaging, the given period and input. The interval
        /// passed on is the chart's cached interval when the Renko interval has changed, otherwise
        /// the selected Renko style. Any exception returns 0.
        /// </summary>
        public float ReloadDataForATRStudy(string period, string input, bool isLoad = false, List<GraphDataItem> data = null, decimal percentage = 0)
        {
            try
            {
                if (percentage != 0)
                {
                    numericPerATR.Value = percentage;
                }
                float atrValue = 0;
                string chartBufferKey;

                var ATRIndicator = (IStudy)StudyFactory.GetStudy(Constants.StudyType.ATR);

                if (ATRIndicator != null)
                {
                    ATRIndicator.StartLocation = new StartLocationState();
                    bool isAverageTypeSet = ATRIndicator.Settings.Set("AverageType", Convert.ChangeType(Constants.AverageType.RMA, typeof(Constants.AverageType)));
                    // Convert.ChangeType throws FormatException for a non-numeric period, which
                    // ends in the catch block and a return value of 0.
                    bool isPeriodSet = ATRIndicator.Settings.Set("Period", Convert.ChangeType(period, typeof(int)));
                    bool isInputSet = ATRIndicator.Settings.Set(Constants.SET_GRAPH_INPUT, Convert.ChangeType(input, typeof(string)));
                }

                // Cache key for daily ATR values, e.g. user "U1", token "2885" and period "14"
                // give "U1-2885-14", so each period is cached separately.
                chartBufferKey = $"{graphContainer.GraphKey.UserKey}-{graphContainer.GraphKey.TokenOrIndexIDForScript}-{period}";

                var currentChart = graphContainer.graphInstContainer["currentChart"].graph as RenkoChart;
                GraphDataItem lastBarValues = null;

                // Only a load with non-empty data goes through GetAtrValueOnLoad. A load with an
                // empty list falls through to GetAtrValue.
                if (isLoad && data != null)
                {
                    // Generating Renko from the scratch
                    if (data.Count > 0)
                    {
                        if (currentChart != null && this.graphContainer.isRenkoIntervalChanged)
                        {
                            atrValue = GetAtrValueOnLoad(period, data, ref atrValue, chartBufferKey, ATRIndicator, currentChart.intCachedChartInterval, ref lastBarValues);
                            return atrValue;
                        }
                        var rowView = cmbRenkoStyle.SelectedItem as DataRowView;
                        if (rowView != null)
                        {
                            atrValue = GetAtrValueOnLoad(period, data, ref atrValue, chartBufferKey, ATRIndicator, rowView.Row.ItemArray[0].ToString(), ref lastBarValues);
                        }
                        return atrValue;
                    }
                }

                if (currentChart != null && this.graphContainer.isRenkoIntervalChanged)
                {
                    atrValue = GetAtrValue(period, data, ref atrValue, chartBufferKey, ATRIndicator, currentChart.intCachedChartInterval, ref lastBarValues);
                    return atrValue;
                }
                // With no changed interval and no DataRowView selection, the 0 set above is
                // returned.
                var rowDataView = cmbRenkoStyle.SelectedItem as DataRowView;
                if (rowDataView != null)
                {
                    atrValue = GetAtrValue(period, data, ref atrValue, chartBufferKey, ATRIndicator,
                        rowDataView.Row.ItemArray[0].ToString(), ref lastBarValues);
                }

                return atrValue;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ConsumeException(this, "{Data used for calculating ATR}" + ex.Message + "-" + ex.StackTrace);
                return 0;
            }

        }

        /// <summary>
        /// Computes the brick size for one interval or style. "POINT" returns the period itself as
        /// a number, e.g. "10" gives 10. Daily and intraday charts go through the ATRDailyDAta
        /// cache, and other data types use the container's month data.
        /// </summary>
        private float GetAtrValue(string period, List<GraphDataItem> data, ref float atrValue, string chartBufferKey, IStudy ATRIndicator, string graphItemInterval, ref GraphDataItem lastBarValues)
        {
            try
            {
                if (graphItemInterval == "POINT")
                {
                    atrValue = float.Parse(period);
                    return atrValue;
                }

                var dataType = graphContainer.GraphKey.GraphDataType;
                if (dataType == Constants.GraphDataType.Daily || dataType == Constants.GraphDataType.Intraday)
                {
                    if (data != null && data.Count > 0)
                    {
                        // Calculate runs before CalculateLatest, and the "Close" output series is
                        // read only after both have run.
                        ATRIndicator.SetGraphData(data);
                        bool isCalculated = ATRIndicator.Calculate();
                        ATRIndicator.CalculateLatest();

                        // An LTT item in the data means the last bar is still forming, so the
                        // second-to-last ATR value is used. Without one, the last value is used.
                        lastBarValues = data.FirstOrDefault(o =>
                            o.GraphDataType.Equals(Constants.GraphDataType.LTT));

                        var closeValues = ATRIndicator.Outputs["Close"];
                        if (lastBarValues == null && closeValues.Count > 0)
                        {
                            this.ATRDailyDAta[chartBufferKey] = Convert.ToSingle(closeValues[closeValues.Count - 1]);
                        }
                        else if (closeValues.Count > 1)
                        {
                            this.ATRDailyDAta[chartBufferKey] = Convert.ToSingle(closeValues[closeValues.Count - 2]);
                        }
                    }
                    else
                    {
                        // Without supplied data, the daily series is read from a buffer keyed by
                        // the same user and token with interval "DAILYARR". Here the
                        // second-to-last value is always taken, once at least two exist.
                        GraphKey dailyKey = new GraphKey();
                        dailyKey.UserKey = graphContainer.GraphKey.UserKey;
                        dailyKey.TokenOrIndexIDForScript = graphContainer.GraphKey.TokenOrIndexIDForScript;
                        dailyKey.GraphDataType = Constants.GraphDataType.ScriptValue;
                        dailyKey.Interval = "DAILYARR";

                        ChartBuffer chartBuffer = TickManager.tickDataManager.GetOrCreateBuffer(graphContainer, dailyKey);
                        var dailyData = chartBuffer.GetGraphData().ToList();

                        if (dailyData.Count > 0)
                        {
                            ATRIndicator.SetGraphData(dailyData);
                            bool isCalculated = ATRIndicator.Calculate();
                            ATRIndicator.CalculateLatest();

                            var closeValues = ATRIndicator.Outputs["Close"];
                            if (closeValues.Count > 1)
                            {
                                this.ATRDailyDAta[chartBufferKey] = Convert.ToSingle(closeValues[closeValues.Count - 2]);
                            }
                        }
                    }

                    // A cached value from an earlier call is used even when nothing new was
                    // calculated. With no cached entry, the atrValue passed in is returned
                    // unchanged.
                    if (this.ATRDailyDAta.ContainsKey(chartBufferKey))
                    {
                        if (this.numericPerATR.Value == 0)
                        {
                            // A zero percentage is replaced with 10 in the control itself, so the
                            // user sees the change.
                            this.numericPerATR.Value = 10;
                        }

                        // Brick size is ATR times percent over 100, e.g. ATR 25.0 at 10 percent
                        // gives 2.5.
                        atrValue = this.ATRDailyDAta[chartBufferKey] * (float)this.numericPerATR.Value / 100f;
                    }

                    return atrValue;
                }

                // The month-data path neither caches nor defaults the percentage, so a zero
                // percentage gives a brick size of 0.
                var monthData = graphContainer.MonthData.GetGraphData().ToList();
                if (monthData.Count > 0)
                {
                    ATRIndicator.SetGraphData(monthData);
                    bool isCalculated = ATRIndicator.Calculate();
                    ATRIndicator.CalculateLatest();

                    lastBarValues = monthData.FirstOrDefault(o => o.GraphDataType.Equals(Constants.GraphDataType.LTT));

                    var closeValues = ATRIndicator.Outputs["Close"];
                    if (lastBarValues == null && closeValues.Count > 0)
                    {
                        atrValue = Convert.ToSingle(closeValues[closeValues.Count - 1]) * (float)this.numericPerATR.Value / 100f;
                    }
                    else if (closeValues.Count > 1)
                    {
                        atrValue = Convert.ToSingle(closeValues[closeValues.Count - 2]) * (float)this.numericPerATR.Value / 100f;
                    }
                }

                return atrValue;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ConsumeException(this, "GetAtrValue: " + ex.Message + "-" + ex.StackTrace);
                return 0;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Standard Dispose override: the designer's components container is disposed only on an
        /// explicit dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Owner-draws only the tab captions. Disabled pages use SettingColours.iTabDisable as the
        /// text colour and enabled pages use the page's BackColor; no background is drawn here.
        /// </summary>
        private void TabResettings_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = TabResettings.TabPages[e.Index];
            if (page.Enabled == false)
            {
                using (SolidBrush bk = new SolidBrush(SettingColours.iTabDisable))
                {
                    e.Graphics.DrawString(page.Text, page.Font, bk, e.Bounds);
                }
            }

            else
            {
                using (SolidBrush bk = new SolidBrush(page.BackColor))
                {
                    e.Graphics.DrawString(page.Text, page.Font, bk, e.Bounds);
                }

            }
        }
        #region Renko

        private void txtRenko_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (character 8) is never filtered. Other keys go through the decimal filter
            // while the text has at most 5 characters, so input stops at 6, e.g. "12.345". At 6
            // characters every key but backspace is blocked.
            if (e.KeyChar != 8)
            {
                if (txtRenko.Text.Length <= 5)
                {
                    Utilities.UserInputManager.OnFilterDecimal(sender, e);
                    return;
                }
                e.Handled = true;
            }
        }
        #endregion
    }
}
