using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The canvas members that its container (ChartContainer) calls: the
    /// data window the container hands over (Difference, NoOfPoints, GraphValues), the redraw, the time hint under the
    /// pointer (ChartTime) and the index view of an index chart (BuildGraph).
    /// </summary>
    public partial class ChartCanvas
    {
        private TextBlock chartTime;

        /// <summary>How many values of the container's buffer lie before the window shown.</summary>
        public int Difference { get; set; }

        /// <summary>How many values the window shown holds.</summary>
        public int NoOfPoints { get; set; }

        /// <summary>Where the view starts in the chart's data (an index chart of more than 100 values starts 100 from the end).</summary>
        public int GraphValues { get; set; }

        /// <summary>The time of the last value, shown beside the pointer over a company chart (hidden until then).</summary>
        public TextBlock ChartTime
        {
            get
            {
                if (chartTime == null)
                {
                    chartTime = new TextBlock { Visibility = Visibility.Hidden };
                    Children.Add(chartTime);
                }
                return chartTime;
            }
        }

        /// <summary>
        /// An index chart's key: the canvas draws the levels of the data holder's index view of the key's index and term.
        /// </summary>
        public void BuildGraph(GraphKey graphKey)
        {
            int indexCode;
            int.TryParse(graphKey.ScripCode, out indexCode);
            ActiveIndexView = StockViewCoreData.Reference.GetIndexView(indexCode, graphKey.Periodicity);
        }

        /// <summary>Shows the data set last (Chartdata) from GraphValues to its end, and redraws.</summary>
        public void Initialize()
        {
            StartRecord = Math.Max(0, Math.Min(GraphValues, Chartdata.Count));
            EndRecord = Chartdata.Count;
            InvalidateVisual();
        }

        /// <summary>The chart's area follows the canvas' size, and the chart is redrawn.</summary>
        public void ResetValuesOnSizeChange()
        {
            RecChartArea = new Rect(0, 0, ActualWidth, ActualHeight);
            InvalidateVisual();
        }

        /// <summary>The time hint shows the time of the last value.</summary>
        public void SetResolutions()
        {
            GraphDataItem last = Chartdata.LastOrDefault();
            ChartTime.Text = last == null ? string.Empty : last.Time;
        }

        /// <summary>The technical view's term, shown as the chart's tool tip.</summary>
        public void SetTermInfo(string termText)
        {
            ToolTip = termText;
        }
    }
}
