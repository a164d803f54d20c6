/*
 * Menu and context-menu handlers for the chart control. They toggle the tool menu and the bid/ask
 * panel, delete the selected drawing, open limit and market orders, open the settings and
 * preferences dialogs, and forward pitchfork point actions. It also holds helpers that parse study
 * strings into studies (AddStudies), send a snapshot of chart state to QuickChartController for
 * tracking (TrackingChartData), and re-align the tracking and container indices against
 * ChartBaseData (setDataRecord). State-changing handlers update a flag or menu check first and
 * then call QuickChartController.UpdateChart to redraw. Most methods catch exceptions and report
 * them through GeneralEvents.Reference.ShowException instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Chart.UserControl;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Cross Hair Top Menu Functionality

        #endregion

        #region Tick Average Line Top Menu Functionality

        #endregion
        #region Prev Close Line Top And Context Menu Functionality

        #endregion

        #region Link Toolbar Menu Opening Functionality

        #endregion

        #region Tool Menu Opening and Closing
        /// <summary>
        /// Flips IsToolMenuEnabled and keeps the toolStripShowToolMenu check mark in step with it.
        /// The redraw runs only after both the flag and the check mark hold the new state.
        /// </summary>
        private void mnuGraph_ClosehideToolMenu_Click(object sender, EventArgs e)
        {
            try
            {
                IsToolMenuEnabled = !IsToolMenuEnabled;
                if (IsToolMenuEnabled)
                {
                    toolStripShowToolMenu.Checked = true;
                }
                else
                {
                    toolStripShowToolMenu.Checked = false;
                }
                // BuildControlPath runs after the flag change and before UpdateChart, so the
                // redraw sees the rebuilt path for the new tool-menu state.
                CommonFunctions.BuildControlPath(this);
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_ClosehideToolMenu_Click function: " + exc);
            }
        }
        private void mnuGraph_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // When called off the UI thread, the deletion is queued with BeginInvoke. The
                // delegate then runs later on the UI thread, outside this try block, so its
                // exceptions are not reported by the catch below.
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        // The control is expected to sit three parent levels below a
                        // GraphBaseContainer. If that ancestor is another type, the as-cast yields
                        // null and nothing is deleted. If an intermediate Parent is null,
                        // dereferencing it throws.
                        GraphBaseContainer gb = Parent.Parent.Parent as GraphBaseContainer;
                        if (gb != null)
                        {
                            GraphTracker.DeleteSelectedDrawing(gb, null, null);
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gb = Parent.Parent.Parent as GraphBaseContainer;
                    if (gb != null)
                    {
                        GraphTracker.DeleteSelectedDrawing(gb, null, null);
                    }
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_Delete_Click function: " + exc);
            }
        }

        #endregion

        #region Bid Ask Panel Toggle

        /// <summary>
        /// When invokeFrom is exactly the empty string, the panel is set to isEnable. Any other
        /// value, including null, flips the current bdo check. For example, ("", false) always
        /// hides the panel, while ("menu") shows it if it was hidden.
        /// </summary>
        public void Toggle_BidAskPanel(string invokeFrom, bool isEnable = false)
        {
            try
            {
                if (invokeFrom == "")
                {
                    bdo.Checked = isEnable;
                }
                else
                {
                    bdo.Checked = !bdo.Checked;
                }
                // The bdo check decides the panel height: 18 when shown and 0 to collapse it. The
                // height is set before the bid panel is re-rendered and the chart is redrawn.
                if (bdo.Checked)
                {
                    BidPanelHeight = 18;
                }
                else
                {
                    BidPanelHeight = 0;
                }
                BidControler.RenderBidPanelChanges(this);
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception exception)
            {
                // Unlike most handlers here, the exception is reported with a null owner rather
                // than this control.
                GeneralEvents.Reference.ShowException(null, "Exception in Toggle_BidAskPanel function: " + exception);
            }
        }
        #endregion

        #region Study Menu Functionality

        /// <summary>
        /// Addition of studies like Bollinger Bands, EMA, SMA, MACD etc.
        /// </summary>
        /// <param name="lstStudiesInMyAnalysis">It gives about the studies in my analysis</param>
        /// <param name="cm">It gives all the information about the exchange, chart, indicators &amp; study etc.</param>
        public void AddStudies(List<string> lstStudiesInMyAnalysis, ChartModel cm)
        {
            try
            {
                // Each entry is split at '('. For "EMA(14)", actualStudyName becomes "EMA" and
                // parameterString becomes "14". An entry without '(' keeps an empty parameter
                // string. The full original entry is also passed to BuildStudyArchitecture.
                foreach (string item in lstStudiesInMyAnalysis)
                {
                    string[] studyName = item.Split('(');
                    string actualStudyName = studyName[0].Trim();
                    string parameterString = string.Empty;
                    if (studyName.Length > 1)
                    {
                        // If an entry has '(' but no ')' after it, IndexOf returns -1 and
                        // Substring throws. The catch then reports the error, and the remaining
                        // entries in the list are not processed.
                        parameterString = studyName[1].Substring(0, studyName[1].IndexOf(')'));
                    }
                    ChartEngineBase.BuildStudyArchitecture(cm, actualStudyName, item, this, parameterString);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in AddStudies function: " + e);
            }
        }
        #endregion
        #region Indicator Hide and Show
        #endregion
        #region CHART TRACKING
        /// <summary>
        /// Calls the TrackChartData function 
        /// </summary>
        /// <param name="graphContainer"> It gets information about the chart, graph designer,graph data etc.</param>
        /// <param name="invokfrom"> It gets the value From where the function is called</param>
        public void TrackingChartData(GraphContainer graphContainer, string invokfrom)
        {
            try
            {
                // Most values are copied from the graphContainer argument. However, the bid/ask
                // flag and the corporate-action flag come from this control's own menu items, and
                // the scrip-name lookup is given this as well. The two only agree when
                // graphContainer is this control.
                UATChartData chartData = new UATChartData();
                chartData.Exchange = graphContainer.SelectedChartOption.Exchange;
                chartData.ScripName = ExchangeChartLinking.GetScripNameByTradingSymbol(this, graphContainer.SelectedChartOption);
                chartData.Interval = graphContainer.SelectedChartOption.Interval;
                chartData.NoOfDays = graphContainer.SelectedChartOption.Days.ToString();
                chartData.InvokeFrom = invokfrom;
                chartData.BackColor = graphContainer.BackColor;
                chartData.ForeColor = graphContainer.ForeColor;
                chartData.Font = graphContainer.Font;
                chartData.IsPreviousLineEnabled = graphContainer.IsPreviousLineEnabled;
                chartData.IsPreviousOpenLineEnabled = graphContainer.IsPrevioussOpenLineEnabled;
                chartData.IsPreviousHighLineEnabled = graphContainer.IsPrevioussHighLineEnabled;
                chartData.IsPreviousLowLineEnabled = graphContainer.IsPrevioussLowLineEnabled;
                chartData.IsAverageLineEnabled = graphContainer.IsAverageLineEnabled;
                chartData.IsToolMenuEnabled = graphContainer.IsToolMenuEnabled;
                chartData.IsDataWindowEnabled = graphContainer.IsDataWindowEnabled;
                // ChartType, ModeChange and Days are stored as their ToString text, while
                // ChartLinking comes from the shared ChartDataManager instance rather than the
                // container.
                chartData.ChartType = graphContainer.ChartType.ToString();
                chartData.ChartLinking = ChartDataManager.Instance.ChartLinkType;
                chartData.MousePointer = graphContainer.isCrossHair;
                chartData.IsBidAskPanelEnabled = bdo.Checked;
                chartData.ModeChange = graphContainer.ModeChange.ToString();
                chartData.TradeType = graphContainer.ChartTradingMode;
                chartData.IsResetCA = mnuGraph_AdjustCorpAction.Checked;
                QuickChartController.TrackChartData(chartData);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.ShowException(this, e.ToString());
            }
        }
        #endregion

        #region Order Menu Events

        private void mnuGraph_OpenBuyLimit_Click(object sender, EventArgs e)
        {
            try
            {
                // Each of the four order handlers differs only in its arguments. The limit
                // handlers pass AdvOrderType.LIMIT with ProductType.D, and the spot handlers pass
                // AdvOrderType.MARKET with ProductType.I. BuySellType.B or S selects the side.
                ChartOrderControler.OpenOrdersForAdvanceOrderType(this, AdvOrderType.LIMIT, BuySellType.B, ProductType.D, false, false, RecommendedSource.UNKNOWN, true);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_OpenBuyLimit_Click function: " + exc);
            }
        }

        private void mnuGraph_OpenSellLimit_Click(object sender, EventArgs e)
        {
            try
            {
                ChartOrderControler.OpenOrdersForAdvanceOrderType(this, AdvOrderType.LIMIT, BuySellType.S, ProductType.D, false, false, RecommendedSource.UNKNOWN, true);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_OpenSellLimit_Click function: " + exc);
            }
        }

        private void mnuGraph_OpenSpotBuy_Click(object sender, EventArgs e)
        {
            try
            {
                ChartOrderControler.OpenOrdersForAdvanceOrderType(this, AdvOrderType.MARKET, BuySellType.B, ProductType.I, false, false, RecommendedSource.UNKNOWN, true);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_OpenSpotBuy_Click function: " + exc);
            }
        }

        private void mnuGraph_OpenSpotSell_Click(object sender, EventArgs e)
        {
            try
            {
                ChartOrderControler.OpenOrdersForAdvanceOrderType(this, AdvOrderType.MARKET, BuySellType.S, ProductType.I, false, false, RecommendedSource.UNKNOWN, true);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_OpenSpotSell_Click function: " + exc);
            }
        }

        #endregion
        #region Chart Base Data
        /// <summary>
        /// Set the chart base data by comapring the graph data index with the points on the chart. 
        /// </summary>
        public void setDataRecord()
        {
            try
            {
                int indexOffset = 0;
                var lstSessionFromGraphData = new List<DateTime>();
                var lstCount = new List<int>();
                var listCount = new List<int>();
                var lstdateTime = new List<DateTime>();
                // Nothing changes unless IsValidSelectedDateExist accepts ChartBaseData. When
                // ChartBaseData is empty, indexOffset stays 0, so containerIndex is later set
                // equal to trackingIndex.
                if (ChartDataManager.Instance.IsValidSelectedDateExist(ChartBaseData))
                {
                    if (ChartBaseData.Count > 0)
                    {
                        // A containerIndex past trackingIndex would make the offset negative.
                        // Resetting it to 0 keeps the offset at or above zero.
                        if (graphData.containerIndex > graphData.trackingIndex)
                        {
                            //Rule Added for : Sometime index is overlaps in between chart 
                            graphData.containerIndex = 0;
                        }
                        // The gap between the two indices is saved so it can be restored after
                        // trackingIndex moves. For example, trackingIndex 120 and containerIndex
                        // 80 give an offset of 40.
                        indexOffset = graphData.trackingIndex - graphData.containerIndex;
                        if (this.SelectedChartOption.IntervalType == Constants.GraphDataType.TICK)
                        {
                            for (int i = 0; i < ChartBaseData.Count; i++)
                            {
                                listCount.Add(ChartBaseData[i].TotalSecondsForTime);
                            }
                            // trackingIndex must be a valid position in
                            // LNumDataRecords.DataRecords.Records, because the right-most value is
                            // read there before trackingIndex is remapped into ChartBaseData.
                            int rightMostBasedCount = LNumDataRecords.DataRecords.Records[graphData.trackingIndex].TotalSecondsForTime;
                            // FirstOrDefault returns 0 when no value reaches rightMostBasedCount.
                            // Trace with [10, 20, 30] and a right-most value of 40: no value
                            // reaches 40, every value is collected, and trackingIndex becomes
                            // IndexOf(30) = 2. With a right-most value of 25, 30 is found, so the
                            // else branch also gives Count - 1 = 2. A matching value of 0 is
                            // treated the same as none found.
                            if (listCount.FirstOrDefault(t => t >= rightMostBasedCount) == 0)
                            {
                                foreach (int i in listCount)
                                {
                                    if (i < rightMostBasedCount)
                                    {
                                        lstCount.Add(i);
                                    }
                                }
                                if (lstCount.Count > 0)
                                {
                                    // IndexOf returns the first occurrence of the last collected
                                    // value. With duplicates such as [10, 30, 30], this gives 1
                                    // rather than 2.
                                    graphData.trackingIndex = lstCount.IndexOf(lstCount.Last());
                                    listCount.Clear();
                                    lstCount.Clear();
                                }
                            }
                            else
                            {
                                graphData.trackingIndex = ChartBaseData.Count - 1;
                                listCount.Clear();
                            }
                        }
                        if (this.SelectedChartOption.IntervalType == Constants.GraphDataType.INTRADAY || this.SelectedChartOption.IntervalType == Constants.GraphDataType.DAILY)
                        {
                            for (int i = 0; i < ChartBaseData.Count; i++)
                            {
                                // Each entry's TotalSecondsForTime text and CETime are joined with
                                // a space and parsed by Convert.ToDateTime using the current
                                // culture. Text that does not parse throws, and the catch reports
                                // it.
                                lstdateTime.Add(Convert.ToDateTime(ChartBaseData[i].TotalSecondsForTime.ToString() + " " + ChartBaseData[i].CETime));
                            }
                            DateTime rightMostBaseTime = Convert.ToDateTime(LNumDataRecords.DataRecords.Records[graphData.trackingIndex].TotalSecondsForTime.ToString() + " " + LNumDataRecords.DataRecords.Records[graphData.trackingIndex].CETime);
                            DateTime fromGraph = lstdateTime.FirstOrDefault(t => t >= rightMostBaseTime.Date);
                            if (fromGraph.Year == 1)
                            {
                                // This branch only runs when every entry is before the start of
                                // that day, so every entry passes the strict earlier-than test.
                                // trackingIndex therefore lands on the first occurrence of the
                                // last entry's time, normally the last index.
                                foreach (var currentGraphTick in lstdateTime)
                                {
                                    if (currentGraphTick < rightMostBaseTime)
                                    {
                                        lstSessionFromGraphData.Add(currentGraphTick);
                                    }
                                }
                                if (lstSessionFromGraphData.Count > 0)
                                {
                                    graphData.trackingIndex = lstSessionFromGraphData.IndexOf(lstSessionFromGraphData.Last());
                                    lstdateTime.Clear();
                                    lstSessionFromGraphData.Clear();
                                }
                            }
                            else
                            {
                                graphData.trackingIndex = ChartBaseData.Count - 1;
                                lstdateTime.Clear();
                            }
                        }

                    }
                    // The saved offset is applied to the new trackingIndex. For example,
                    // trackingIndex 59 with offset 40 gives containerIndex 19. An offset larger
                    // than trackingIndex is clamped to 0 on the next lines.
                    graphData.containerIndex = graphData.trackingIndex - indexOffset;
                    if (graphData.containerIndex < 0)
                    {
                        graphData.containerIndex = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message and source are reported, with a null owner, so the
                // stack trace is not shown here.
                GeneralEvents.Reference.ShowException(null, "Error in setDataRecord function: " + e.Message + " " + e.Source);
            }
        }
        #endregion
        #region Top Menu Option For Changing Chart settings, Chart Colour & Chart Fonts.
        private void mnuGraph_SettingChart_Click(object sender, EventArgs e)
        {
            try
            {
                // All settings work is left to ApplyGraphSettings. This handler only adds
                // exception reporting around it.
                ApplyGraphSettings();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_SettingChart_Click function: " + exception);
            }
        }
        #endregion

        #region Top menu And Context menu Option For Changing Chart Preferences.
        /// <summary>
        /// Invoked whwn chart preference menu is clicked
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        private void mnuGraph_Preferance_Click(object sender, EventArgs e)
        {
            try
            {
                // Preference handling is left to ApplyGraphPreferences, with any exception
                // reported against this control.
                ApplyGraphPreferences();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in mnuGraph_Preferance_Click function: " + exception);
            }
        }
        #endregion

        #region PitchFork Drawing Tools
        #endregion

        #region Start Time For Pitch Fork Drawing Tools
        private void SetStartTimePoint(object sender, EventArgs e)
        {
            // The three pitchfork handlers have no try/catch, so an exception from InstanceHelper
            // propagates out of the event handler instead of being reported through GeneralEvents.
            InstanceHelper.SetStartPoint(this);
        }
        #endregion

        #region End TIme For PitchFork Drawing Tools
        private void SetEndTimePoint(object sender, EventArgs e)
        {
            // The end point is recorded by InstanceHelper against this control, matching the start
            // point set by SetStartTimePoint.
            InstanceHelper.SetEndPoint(this);
        }
        #endregion

        #region Reset Time For Pitch Fork Drawing Tools
        private void ResetPitchForksRanges(object sender, EventArgs e)
        {
            // ReSetPoint is passed this control, so the reset concerns this chart's pitchfork
            // start and end points.
            InstanceHelper.ReSetPoint(this);
        }
        #endregion

        #region Ascending Order
        private void mnuGraph_AscendingOrder_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
