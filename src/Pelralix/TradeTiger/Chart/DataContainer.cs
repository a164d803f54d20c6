using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The other settings of a saved chart (the ".uatca" file beside the chart file): the scrip, its
    /// candle data type, interval and visible range, the chart's look and dock position, and the saved
    /// graphs (arr_New). Written with the program's configuration serializer.
    /// </summary>
    [Serializable]
    public class DataContainer
    {
        /// <summary>Takes the chart's settings in the order the chart's save passes them.</summary>
        public DataContainer(string scripName, Constants.GraphDataType candleType, string expiryDate, string periodicity, string interval, int startIndex, int endIndex, int graphCounter, bool isLoadChartContainer, string clientId, WinFormChartConstant.ChartType chartType, string priceType, bool isIntraday, bool isAutoScale, string dockPosition, string theme, Font font, Color background)
        {
            this.ScripName = scripName;
            this.CandleType = candleType;
            this.ExpiryDate = expiryDate;
            this.Periodicity = periodicity;
            this.Interval = interval;
            this.StartIndex = startIndex;
            this.EndIndex = endIndex;
            this.GraphCounter = graphCounter;
            this.IsLoadChartContainer = isLoadChartContainer;
            this.ClientId = clientId;
            this.ChartType = chartType;
            this.PriceType = priceType;
            this.IsIntraday = isIntraday;
            this.IsAutoScale = isAutoScale;
            this.DockPosition = dockPosition;
            this.Theme = theme;
            this.Font = font;
            this.Background = background;
        }

        public string ScripName { get; set; }
        public Constants.GraphDataType CandleType { get; set; }
        public string ExpiryDate { get; set; }
        public string Periodicity { get; set; }
        public string Interval { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int GraphCounter { get; set; }
        public bool IsLoadChartContainer { get; set; }
        public string ClientId { get; set; }
        public WinFormChartConstant.ChartType ChartType { get; set; }
        public string PriceType { get; set; }
        public bool IsIntraday { get; set; }
        public bool IsAutoScale { get; set; }
        /// <summary>Where the chart's tool strip is docked (a DockStyle name, MiscConstants.DOCK_*).</summary>
        public string DockPosition { get; set; }
        public string Theme { get; set; }
        public Font Font { get; set; }
        public Color Background { get; set; }

        /// <summary>The saved graphs of the chart, one per graph of the chart.</summary>
        public List<GraphObject> arr_New = new List<GraphObject>();

        /// <summary>The start and end time of the chart's tick events, when it shows them.</summary>
        public long dtStartTime;
        public long dtEndTime;
    }
}
