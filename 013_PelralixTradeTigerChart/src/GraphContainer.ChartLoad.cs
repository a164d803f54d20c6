using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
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
        /// Brings the maximized charts of the symbol up to date after their tools were removed. No file keeps
        /// maximized charts per symbol, so nothing is held to update; the caller refreshes the chart itself.
        /// </summary>
        private void UpdateSpecificMaxChartsInSymbolManager(GraphContainer graph, bool isUpdate)
        {
        }

        /// <summary>
        /// The maximized-chart view of the chart's lines and indicators.
        /// </summary>
        private static class MaxChart
        {
            /// <summary>
            /// Marks every line and indicator of the graph key as selected. The chart's tools (ITool) hold no
            /// selected flag, so nothing is marked.
            /// </summary>
            public static void SetLinesandIndicatorSelectAll(GraphKey graphKey, int selectAll)
            {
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
        /// Shares the chart's panel with other charts. No file shares chart panels (ChartPanelSharing is never set),
        /// so there is nothing to share.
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
        /// Removes the chart's graph of the study the name gives (graphInstContainer) and draws the chart again.
        /// </summary>
        private void RemoveStudy(string studyName)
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
        /// The chart preferences: charts are shown (no file keeps a preference that hides them).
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
