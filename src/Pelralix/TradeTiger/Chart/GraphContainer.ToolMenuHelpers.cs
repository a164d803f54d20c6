using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The data holder of the chart's analysis area (the chart's own graphData).
        /// </summary>
        public GraphDataHolder GetGraphDataHolderAnalysisData()
        {
            return this.graphData;
        }

        /// <summary>
        /// A cursor of its own for a drawing tool (a copy of the cross cursor), whose handle the
        /// tool handlers replace with the tool's cursor file.
        /// </summary>
        public Cursor GetCursorForTheTool(GraphDataHolder dataHolder)
        {
            return new Cursor(Cursors.Cross.CopyHandle());
        }

        /// <summary>
        /// Shows the drawing tool's cursor over the chart.
        /// </summary>
        public void ChangeCursorForToolsOnPanelGraph(Cursor toolCursor)
        {
            this.Cursor = toolCursor;
        }

        /// <summary>
        /// Makes the drawing tool the chart's mouse tool (UseDrawingTool).
        /// </summary>
        public void SetLineDrawingOrCustomizationStatus(GraphDataHolder dataHolder, IndicatorType tool)
        {
            this.UseDrawingTool(tool);
        }

        /// <summary>
        /// The panel the chart draws its price graph on: the chart control itself.
        /// </summary>
        public Control GetPanelGraph()
        {
            return this;
        }

        /// <summary>
        /// Makes the reference line tool (horizontal or vertical line) the chart's mouse tool on the
        /// panel; the chart's other tools are no longer the current one.
        /// </summary>
        public void ShowReferenceAndHideOthers(GraphDataHolder dataHolder, IndicatorType tool, Control panelGraph)
        {
            this.UseDrawingTool(tool);
        }

        /// <summary>
        /// Folders the chart reads its files from.
        /// </summary>
        private static class GlobalFolders
        {
            /// <summary>The folder of the chart's drawing tool cursors (Cursors beside the program), with its trailing separator.</summary>
            public static string ASBCursorPath
            {
                get { return Application.StartupPath + "\\Cursors\\"; }
            }

            /// <summary>The folder of the user's chart templates (GraphTemplate), with its trailing separator.</summary>
            public static string UserSettings
            {
                get { return FoldersPath.Reference.GraphTemplateFolderPath + "\\"; }
            }
        }

        /// <summary>The Fibonacci arc tool's drawing state.</summary>
        private static class FibArc
        {
            /// <summary>The kind of arc the next drawing makes (0: the plain arc).</summary>
            public static int FibArcType;
        }

        /// <summary>The Fibonacci fan tool's drawing state.</summary>
        private static class FibFan
        {
            /// <summary>The kind of fan the next drawing makes (0: the plain fan).</summary>
            public static int FibFanType;
        }

        /// <summary>The free hand line tool's drawing state.</summary>
        private static class FreeHandLine
        {
            /// <summary>The kind of free hand line the next drawing makes (0: the plain line).</summary>
            public static int FreeHandLineType;
        }

        /// <summary>The retracement line tool's drawing state.</summary>
        private static class RetracementLine
        {
            /// <summary>The kind of retracement the next drawing makes (0: the plain retracement).</summary>
            public static int RetracementLineType;
        }

        /// <summary>The trend line tool's drawing state.</summary>
        private static class TrendLine
        {
            /// <summary>The kind of trend line the next drawing makes (0: the plain trend line).</summary>
            public static int TrendLineType;
            /// <summary>Whether the next trend line ends at its second point (the free line) instead of running on.</summary>
            public static bool IsTrendLineLimited2PointsOnly;
            /// <summary>Whether the next trend line joins two price points.</summary>
            public static bool IsPointToPointTrendLine;
            /// <summary>Whether a point-to-point trend line already runs back from the first point.</summary>
            public static bool IsPointToPointBackTrendLineExists;
        }

        /// <summary>The horizontal line tool.</summary>
        private static class HLineEquator
        {
            /// <summary>Draws the panel again so the horizontal line tool shows; the line is placed where the user clicks.</summary>
            public static void AddHLineEquator(Control panelGraph)
            {
                panelGraph.Invalidate();
            }
        }

        /// <summary>The vertical (date) line tool.</summary>
        private static class DateLine
        {
            /// <summary>Draws the panel again so the vertical line tool shows; the line is placed where the user clicks.</summary>
            public static void AddDateLine(Control panelGraph)
            {
                panelGraph.Invalidate();
            }
        }

        /// <summary>The chart's count of Fibonacci time drawings of the current tool choice (reset when the tool is chosen).</summary>
        private int FibTimeToolNo;

        /// <summary>The chart's count of rectangle box drawings of the current tool choice (reset when the tool is chosen).</summary>
        private int RectangleBoxToolNo;

        /// <summary>Where a chart action was asked from.</summary>
        private enum MenuType
        {
            /// <summary>The chart's context menu.</summary>
            ContextMenu
        }

        /// <summary>The chart's option for its design: the chart type it shows.</summary>
        private string SelectedChartOption
        {
            get { return this.ChartType.ToString(); }
        }

        /// <summary>Works the tick average line out again: the chart is drawn again with the line shown or hidden.</summary>
        private void UpdateTickAverage()
        {
            this.RedrawChart();
        }

        /// <summary>Works the previous close line out again: the chart is drawn again with the line shown or hidden.</summary>
        private void UpdatePrevClose()
        {
            this.RedrawChart();
        }

        /// <summary>Shows the chart's line markers (previous open/high/low) as their flags now stand: the chart is drawn again.</summary>
        public void UpdateLineType(GraphContainer graph, string invokeFrom)
        {
            graph.Invalidate();
        }

        /// <summary>Takes the chart back to the plain selection tool (no drawing tool chosen).</summary>
        public void ClearIndicatorSelection(GraphContainer graph, IndicatorType tool)
        {
            graph.UseDrawingTool(tool);
        }

        /// <summary>Draws the chart again with its indicators' templates as they stand.</summary>
        public void ApplyTemplatesForIndicators(GraphContainer graph, string invokeFrom)
        {
            graph.Refresh();
        }

        /// <summary>Works the chart's graphs out again after a change of chart type: the chart is drawn again.</summary>
        private void CalculateGraph()
        {
            this.Refresh();
        }

        /// <summary>Sets the chart's settings back after a change of chart type: the chart type's menu item is ticked.</summary>
        private void ResetGraphSettings()
        {
            this.SetChartType(this.ChartType);
        }

        /// <summary>Tells of a change of chart type: the chart type's menu item is ticked.</summary>
        private void OnChartTypeChanged(GraphContainer graph, string invokeFrom)
        {
            graph.SetChartType(graph.ChartType);
        }

        /// <summary>The follow-up of a change to the line chart off the chart's thread: the chart's tool window lays out again.</summary>
        private void CC(object a, EventArgs e)
        {
            GraphBaseContainer container = Parent.Parent.Parent as GraphBaseContainer;
            if (container != null)
            {
                container.RefreshLayout();
            }
        }

        /// <summary>The key of the chart's graph of that name (graphs are held under their names).</summary>
        private string GetGraphkey(string graphName)
        {
            return graphName;
        }

        /// <summary>Shows the candles in the enhanced mode or not: the Enhanced Candlestick item is ticked as it stands.</summary>
        private void SetEnhancedMode(bool isEnhanced)
        {
            this.mnuGraph_EnhancedCandleStick.Checked = isEnhanced;
        }

        /// <summary>Shares a picture of the chart (OnShareClick: the picture goes on the clipboard).</summary>
        private void ShareScreenShotFun(GraphContainer graph, string invokeFrom)
        {
            graph.OnShareClick(graph, EventArgs.Empty);
        }

        /// <summary>The chart's data listing window (DataListing) for this chart.</summary>
        private DataListing prGetDataListing()
        {
            return new DataListing(this);
        }

        /// <summary>Whether the study dialog removes studies (true) or modifies them.</summary>
        private bool isDeleteIndicator;

        /// <summary>Whether the study dialog is the removal one (its title and list are the removal ones).</summary>
        private bool isModStudyLabel;

        /// <summary>The study dialog removes studies, or modifies them.</summary>
        public void SetIsDeleteIndicator(bool isDelete)
        {
            this.isDeleteIndicator = isDelete;
        }

        /// <summary>Marks the study dialog as the removal one, or not.</summary>
        public void SetIsModStudyLable(bool isRemoval)
        {
            this.isModStudyLabel = isRemoval;
        }

        /// <summary>The scrip code of the chart key (logged with the chart's study actions).</summary>
        public string GetScripCode(GraphKey graphKey)
        {
            return graphKey.ScripCode;
        }

        /// <summary>Sets the study dialog back after it closed (no longer the removal one) and draws the chart again.</summary>
        public void ResetStudy(bool isRemoval)
        {
            this.isModStudyLabel = isRemoval;
            this.ofrmStudy.ResetStudy();
            this.RedrawChart();
        }

        /// <summary>Makes the study dialog.</summary>
        private static partial class ChartHelper
        {
            /// <summary>A new study dialog.</summary>
            public static frmStudy CreateStudyForm()
            {
                return new frmStudy();
            }
        }

        /// <summary>The tag a menu item carries.</summary>
        private static class ToolStripMenuItem_Helper
        {
            /// <summary>The tag of the menu item that sent the click, as text ("" when it carries none).</summary>
            public static string GetTag(object sender)
            {
                ToolStripItem item = sender as ToolStripItem;
                return item == null ? string.Empty : System.Convert.ToString(item.Tag);
            }
        }

        /// <summary>Applies the chart template the path names (LoadTemplate).</summary>
        public void ApplyTemplate(string templatePath, string invokeFrom)
        {
            this.LoadTemplate(invokeFrom, templatePath);
        }

        /// <summary>The folder path to build on: the folder as given (its files' folders are FoldersPath's).</summary>
        private static System.Text.StringBuilder CombinePath(string folder, FoldersPath paths)
        {
            return new System.Text.StringBuilder(folder);
        }

        /// <summary>The chart's earlier views (start and end record of its data), the last on top.</summary>
        private readonly System.Collections.Generic.Stack<int[]> graphDataStack = new System.Collections.Generic.Stack<int[]>();

        /// <summary>Keeps the chart's view as it now stands (start and end record) on the chart's stack of views.</summary>
        public void SaveGraphDataToStack()
        {
            if (this.graphData != null)
            {
                this.graphDataStack.Push(new int[] { this.graphData.StartRecord, this.graphData.EndRecord });
            }
        }

        /// <summary>Whether the chart holds drawn tools (lines, zones, texts ...).</summary>
        private bool IsGraphHasToolsOn()
        {
            return this.lstTools != null && this.lstTools.Count > 0;
        }

        /// <summary>Whether a graph (price graph or study) is shown on any of the chart's panes.</summary>
        private bool GetIsIndicatorVisibleOnAnyPanelGraph()
        {
            return this.graphInstContainer.Count > 0;
        }

        /// <summary>Takes this chart's alert tools out of the cached alert tools.</summary>
        public void RemoveCachedAlerts(System.Collections.Generic.List<ITradeAlertNew> cachedAlerts)
        {
            cachedAlerts.RemoveAll(alert => this.lstTools.Contains(alert));
        }

        /// <summary>Takes the alert tools this chart shows out of the cached alert tools.</summary>
        public void RemoveAlertsOnScreen(System.Collections.Generic.List<ITradeAlertNew> cachedAlerts)
        {
            this.RemoveCachedAlerts(cachedAlerts);
        }

        /// <summary>The bid/ask panel of the chart.</summary>
        private static class BidControler
        {
            /// <summary>Shows or hides the chart's bid/ask panel (drawn when its menu item is ticked): the chart is drawn again.</summary>
            public static void LoadBidAskPanel(GraphContainer graph, string invokeFrom, bool show)
            {
                graph.Invalidate();
            }
        }

        /// <summary>The chart's common menu and design steps.</summary>
        private static class CommonFunctions
        {
            /// <summary>Makes the tool the chart's mouse tool; the drawing tool items are no longer the chosen one.</summary>
            public static void UncheckGraphIndicatorMenus(GraphContainer graph, IndicatorType tool)
            {
                graph.UseDrawingTool(tool);
            }

            /// <summary>The tool window that holds the chart.</summary>
            public static object GetToolWindow(GraphContainer graph)
            {
                return graph.HostWindow;
            }

            /// <summary>Designs the chart in its tool window again: the chart is drawn again.</summary>
            public static void DesignChart(GraphContainer graph, object toolWindow, string chartOption, bool isLinked)
            {
                graph.Refresh();
            }

            /// <summary>Lays the chart's controls out again.</summary>
            public static void BuildControlPath(GraphContainer graph)
            {
                graph.PerformLayout();
            }
        }

        /// <summary>The chart's cursor, style and price/volume items.</summary>
        private static class DesignerConstructor
        {
            /// <summary>Shows the cursor over the chart's tool window.</summary>
            public static void SetMouseCursorType(GraphBaseContainer chart, Cursor cursor)
            {
                chart.Cursor = cursor;
            }

            /// <summary>Draws the chart's tool window again in its style.</summary>
            public static void SetChartStyle(GraphBaseContainer chart)
            {
                chart.Invalidate(true);
            }

            /// <summary>Lets the chart's volume items be chosen (the chart is not linked by scrip).</summary>
            public static void EnablePriceVolumeControl(GraphContainer graph)
            {
                graph.mnuVolume.Enabled = true;
            }

            /// <summary>The chart's volume items cannot be chosen while the chart is linked by scrip.</summary>
            public static void DisablePriceVolumeControl(GraphContainer graph)
            {
                graph.mnuVolume.Enabled = false;
            }
        }

        /// <summary>Brings a chart up to date after a menu action.</summary>
        private static class QuickChartController
        {
            /// <summary>Draws the chart again.</summary>
            public static void UpdateChart(GraphContainer graph, object sender, string invokeFrom)
            {
                graph.Refresh();
            }
        }

        /// <summary>The charts' linking.</summary>
        private class ChartDataManager
        {
            /// <summary>The one linking state of the charts.</summary>
            public static readonly ChartDataManager Instance = new ChartDataManager();

            /// <summary>The link chosen last (NONELINK, SCRIPLINK, PERIODLINK or EXCHANGELINK).</summary>
            public string SelectedLink { get; private set; }

            /// <summary>Keeps the link chosen for the charts (the Constants.isEnabledGraphLinkBy* flags are set by the menu handler).</summary>
            public void UpdateLinkforSelectedChart(string link)
            {
                this.SelectedLink = link;
            }
        }

        /// <summary>The pitch fork drawing tool.</summary>
        private static class PitchForkDrawingTools
        {
            /// <summary>Makes the pitch fork the chart's mouse tool.</summary>
            public static void AttachPitchForks(GraphContainer graph)
            {
                graph.UseDrawingTool(IndicatorType.PitchFork);
            }
        }
    }
}
