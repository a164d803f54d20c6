using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// Shows (true) or hides (false) that the chart is loading: the chart's wait cursor.
        /// </summary>
        private void SetLoadingLebal(bool isLoading)
        {
            this.Cursor = isLoading ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// The chart's sub graph data: its settings (the number of bars the chart holds).
        /// </summary>
        private ChartSubGraphData SubGraphData
        {
            get { return new ChartSubGraphData { Settings = new ChartSubGraphSettings { NoOfBars = this.ChartBaseData.Count } }; }
        }

        /// <summary>
        /// Makes the bars of a chart file (GenerateChartBuffer) the chart's bars and draws the chart again.
        /// </summary>
        private void SetGraphData(string chartPath)
        {
            this.ChartBaseData = this.GenerateChartBuffer(chartPath).ToList();
            this.RedrawChart();
        }

        /// <summary>
        /// The bars of a chart file: one bar a line, its fields date, time, price and quantity separated by commas;
        /// lines that do not read as a bar are passed over.
        /// </summary>
        private IEnumerable<GraphDataItem> GenerateChartBuffer(string chartPath)
        {
            foreach (string line in File.ReadAllLines(chartPath))
            {
                string[] fields = line.Split(',');
                if (fields.Length < 4)
                {
                    continue;
                }
                GraphDataItem item = new GraphDataItem(fields[0], fields[1], fields[2], fields[3]);
                if (item.IsParsed)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Reads the chart's drawings (its tools, kept with the program's serializer) from the file beside the chart
        /// file and makes them the chart's tools; a file that cannot be read is logged and leaves the tools as they are.
        /// </summary>
        private void LoadDrawingFromFile(string drawingPath, bool replace)
        {
            try
            {
                List<ITool> tools;
                using (Stream stream = File.Open(drawingPath, FileMode.Open, FileAccess.Read))
                {
                    tools = new BinaryFormatter { Binder = new ChartFileBinder() }.Deserialize(stream) as List<ITool>;
                }
                if (tools == null)
                {
                    return;
                }
                if (replace)
                {
                    this.lstTools.Clear();
                }
                this.lstTools.AddRange(tools);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "GraphContainer.LoadDrawingFromFile() " + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>Draws the chart with its bars and drawings: the chart is drawn again.</summary>
        private void DrawChart()
        {
            this.RedrawChart();
        }

        /// <summary>Draws all of the chart's buffered bars: the chart is drawn again.</summary>
        private void DrawAllFromBuffer()
        {
            this.RedrawChart();
        }

        /// <summary>
        /// The chart's bars as drawn: the bars a bar file last gave (ChartHelper.SetOHLCData), else the chart's own bars.
        /// </summary>
        private List<GraphDataItem> ConvertDataTableToList()
        {
            List<GraphDataItem> loaded = ChartHelper.LoadedOHLCData;
            return loaded != null ? new List<GraphDataItem>(loaded) : new List<GraphDataItem>(this.ChartBaseData);
        }

        /// <summary>The sub graph data of the chart (its settings).</summary>
        private sealed class ChartSubGraphData
        {
            public ChartSubGraphSettings Settings { get; set; }
        }

        /// <summary>The settings of the chart's sub graph: the number of bars it holds.</summary>
        private sealed class ChartSubGraphSettings
        {
            public int NoOfBars { get; set; }
        }

        private static partial class ChartHelper
        {
            /// <summary>The bars a chart bar file last gave (SetOHLCData); null until one is loaded.</summary>
            public static List<GraphDataItem> LoadedOHLCData { get; private set; }

            /// <summary>Keeps the bars a chart bar file gave, for the chart to draw.</summary>
            public static void SetOHLCData(List<GraphDataItem> data)
            {
                LoadedOHLCData = data;
            }
        }

        /// <summary>
        /// Reads the chosen template file (.ttg, a GraphTemplate kept with the program's serializer) off the UI
        /// thread, then on the UI thread makes it the chart's template (objGraphTemplate) and draws the chart again.
        /// A file that is missing or cannot be read is logged and changes nothing.
        /// </summary>
        private void LoadSelectedTemplateOnBackgroundThread(string templatePath, string invokeFrom)
        {
            try
            {
                if (!File.Exists(templatePath))
                {
                    return;
                }
                GraphTemplate template;
                using (Stream stream = File.Open(templatePath, FileMode.Open, FileAccess.Read))
                {
                    template = (GraphTemplate)new BinaryFormatter { Binder = new ChartFileBinder() }.Deserialize(stream);
                }
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.objGraphTemplate = template;
                    this.RedrawChart();
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, "GraphContainer.LoadSelectedTemplateOnBackgroundThread() " + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends an alert record of the chart (entity code, client, message type, exchange time, graph key, "|END")
        /// as the chart's delete-all-alerts request (OnDeleteAllAlertList), which the client handles.
        /// </summary>
        private void ModifyAlertXMLinDB(string request)
        {
            if (onDeleteAllAlertList != null)
            {
                onDeleteAllAlertList(request);
            }
        }

        /// <summary>
        /// Brings the other open charts of the chart's symbol (its exchange and scrip, in the client's chart collection)
        /// up to date after the chart's tools were removed: they are drawn again.
        /// </summary>
        private void UpdateSpecificMaxChartsInSymbolManager(GraphContainer graph, bool isUpdate)
        {
            foreach (GraphContainer chart in MaxChart.ChartsOf(graph.GraphKey))
            {
                if (chart != graph)
                {
                    chart.RedrawChart();
                }
            }
        }

        /// <summary>
        /// The open charts of a symbol (the client's chart collection) and their lines.
        /// </summary>
        private static class MaxChart
        {
            /// <summary>The open charts of the key's exchange and scrip.</summary>
            public static IEnumerable<GraphContainer> ChartsOf(GraphKey graphKey)
            {
                if (TradeTigerClient.Reference == null || TradeTigerClient.Reference.FeedServerExchanges == null)
                {
                    return Enumerable.Empty<GraphContainer>();
                }
                return TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values
                    .Where(chart => chart.GraphKey.Exchange == graphKey.Exchange && chart.GraphKey.ScripCode == graphKey.ScripCode).ToList();
            }

            /// <summary>
            /// Marks every line of the open charts of the graph key as selected (selectAll 1) or not, and draws the
            /// charts again: the lines a removal takes away show selected while it is asked.
            /// </summary>
            public static void SetLinesandIndicatorSelectAll(GraphKey graphKey, int selectAll)
            {
                foreach (GraphContainer chart in ChartsOf(graphKey))
                {
                    foreach (TTTrendLineNew line in chart.lstTools.OfType<TTTrendLineNew>())
                    {
                        line.SetSelected(selectAll == 1);
                    }
                    chart.RedrawChart();
                }
            }
        }

        /// <summary>
        /// Chart-wide helpers of the tools' dialog.
        /// </summary>
        private static class GeneralMethods
        {
            /// <summary>
            /// Sets the chart's shared tool selection (SelectTool.SelectToolSelection) to the given state.
            /// </summary>
            public static void ShowToolsDialog(eSelectToolSelection selection)
            {
                SelectTool.SelectToolSelection = selection;
            }
        }

        /// <summary>
        /// Conversions of chart data for export.
        /// </summary>
        private static class ChartUtility
        {
            /// <summary>
            /// The bar's date (yyyyMMdd) and time (HH:mm:ss) in the given format; a bar without a time gives its
            /// day's start.
            /// </summary>
            public static string ConvertToDateString(GraphDataItem item, string format)
            {
                DateTime date = Utility.ConvertDate(item.Date);
                TimeSpan time;
                if (!string.IsNullOrEmpty(item.Time) && TimeSpan.TryParse(item.Time, CultureInfo.InvariantCulture, out time))
                {
                    date = date.Add(time);
                }
                return date.ToString(format, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The chart's orientation-dependent menu entry (enabled for orientation 'L', its text set by the
        /// orientation). No chart menu holds an item of its action, so it is added to no menu: it shows nowhere.
        /// </summary>
        private ToolStripMenuItem bbe = new ToolStripMenuItem();

        /// <summary>
        /// The chart's orientation: 'L', the chart drawn from the left, the one orientation the chart draws.
        /// </summary>
        private char GraphOrientation = 'L';

        /// <summary>
        /// Brings the chart's menus in line with the chart: the chart type's menu item is ticked.
        /// </summary>
        private void UpdateMenus()
        {
            this.SetChartType(this.ChartType);
        }

        /// <summary>
        /// Builds the chart again for the caller's graph key (its data type as the caller set it): the chart is drawn again.
        /// </summary>
        private void CreateGraph(GraphCaller caller)
        {
            caller.Container.RedrawChart();
        }

        /// <summary>
        /// Shares the chart's panel with other charts. ChartPanelSharing is never set, so there is nothing
        /// to share.
        /// </summary>
        private void ShareChartPanel(ChartConnection connection, bool isShared)
        {
        }

        /// <summary>
        /// The chart's connection: its scrip (the graph key's scrip code as token); its panel is not shared.
        /// </summary>
        private ChartConnection ConnectionInfo
        {
            get { return new ChartConnection { Scrip = new ChartScrip { Token = this.GraphKey.ScripCode } }; }
        }

        /// <summary>
        /// Loads a study's data: the chart's bars (ChartBaseData) are its data items. No study server answer is
        /// held for the chart, so its response data stay empty (null).
        /// </summary>
        private void LoadStudy(StudyRequest study, bool isAsync)
        {
            study.GraphDataItems = new List<GraphDataItem>(this.ChartBaseData);
        }

        /// <summary>
        /// One bar of the delivery series: a copy of the chart bar; deliveryIndex counts the bars made.
        /// </summary>
        private GraphDataItem CreateDeliveryResultData(GraphDataItem item, ref int deliveryIndex)
        {
            deliveryIndex++;
            return new GraphDataItem(item);
        }

        /// <summary>
        /// Puts a delivery-percentage row's deliverable quantity into the delivery series' bar of the same date
        /// (yyyyMMdd) as the bar's result.
        /// </summary>
        private void ApplyDeliveryStudy(StudyRequest study, DeliveryPercentageGraphMaster master)
        {
            float quantity;
            if (master == null || !float.TryParse(master.DeliverableQuantity, NumberStyles.Float, CultureInfo.InvariantCulture, out quantity))
            {
                return;
            }
            foreach (List<GraphDataItem> series in study.ResponseResultData.Values)
            {
                foreach (GraphDataItem bar in series)
                {
                    if (bar.Date.ToString() == master.DATE)
                    {
                        bar.Result = quantity;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the study through the chart's add-study path (AddStudyFromMenu) with the study type the request names;
        /// the pens and placement are the add-study window's.
        /// </summary>
        private void AddStudy(StudyRequest study, Pen firstPen, Pen secondPen, Pen thirdPen, bool isOverlay, int position, string caption, object param, object tag)
        {
            Constants.StudyType studyType;
            if (Enum.TryParse(study.Name, out studyType))
            {
                this.AddStudyFromMenu(studyType);
            }
        }

        /// <summary>
        /// Removes the chart's graph of the study the name gives (graphInstContainer) and draws the chart again
        /// (RemoveStudy names the chart's study-removal flag).
        /// </summary>
        private void RemoveStudyGraph(string studyName)
        {
            if (this.graphInstContainer.Remove(studyName))
            {
                this.RedrawChart();
            }
        }

        /// <summary>
        /// A request for a study by name: its data items, the scrip token and the response series by key.
        /// </summary>
        private sealed class StudyRequest
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }
            public string ScripToken { get; set; }
            public List<GraphDataItem> GraphDataItems { get; set; }
            public Dictionary<string, List<GraphDataItem>> ResponseResultData { get; set; }

            /// <summary>A request for the study of the name, shown under the display name.</summary>
            public static StudyRequest Create(string name, string displayName)
            {
                return new StudyRequest { Name = name, DisplayName = displayName, GraphDataItems = new List<GraphDataItem>() };
            }
        }

        /// <summary>
        /// Who asks for a chart to be built: the container index, the chart and its graph key.
        /// </summary>
        private sealed class GraphCaller
        {
            /// <summary>The chart's own container.</summary>
            public const int ContainerIndex = 0;

            public GraphCaller(int index, GraphContainer container, GraphKey key)
            {
                this.Index = index;
                this.Container = container;
                this.Key = key;
            }

            public int Index { get; private set; }
            public GraphContainer Container { get; private set; }
            public GraphKey Key { get; private set; }
        }

        /// <summary>
        /// The chart preferences: charts are shown (no preference hides them).
        /// </summary>
        private sealed class ChartPreferences
        {
            public static readonly ChartPreferences Current = new ChartPreferences();

            public bool ShowChart { get { return true; } }
        }

        /// <summary>The chart's connection: its scrip and whether its panel is shared.</summary>
        private sealed class ChartConnection
        {
            public ChartScrip Scrip { get; set; }
            public bool ChartPanelSharing { get; set; }
        }

        /// <summary>The scrip of the chart's connection (its token).</summary>
        private sealed class ChartScrip
        {
            public string Token { get; set; }
        }
    }
}
