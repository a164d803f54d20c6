using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// What the chart window (GraphBaseContainer) and its chart book (ChartBook, ChartBookWindow) read of the chart.
    /// </summary>
    public partial class GraphContainer
    {
        /// <summary>
        /// The chart's refresh toggle, whose state and tip the chart window's Update button copies
        /// (GraphBaseContainer.toolStripButtonUpdate_Click). No menu of the chart holds it: it stays unticked.
        /// </summary>
        public ToolStripButton tsRefresh = new ToolStripButton();

        /// <summary>The code of the session the chart's bars come in: its interval (intraday bars carry a time, daily ones do not).</summary>
        public string GetVendorSessionCode()
        {
            return this.GraphKey.Interval;
        }

        /// <summary>
        /// The time of the last trade the chart shows: its last bar's date, with the bar's time for an intraday
        /// session; empty while the chart has no bar.
        /// </summary>
        public string GetPreviousCBLastTradeTime(string exchange, string sessionCode)
        {
            GraphDataItem last = this.ChartBaseData.LastOrDefault();
            if (last == null)
            {
                return string.Empty;
            }
            return System.Enum.IsDefined(typeof(Constants.DailyIntervals), sessionCode ?? string.Empty) ? last.Date.ToString() : last.Date + " " + last.Time;
        }

        /// <summary>Starts (true) or stops the chart's timer.</summary>
        public void StartOrStopTimer(bool start)
        {
            if (this.aTimer == null)
            {
                return;
            }
            if (start)
            {
                this.aTimer.Start();
            }
            else
            {
                this.aTimer.Stop();
            }
        }

        /// <summary>The chart takes the keyboard focus.</summary>
        public void FocusChart()
        {
            this.Focus();
        }

        /// <summary>Closes the scrip list of the chart's chart book.</summary>
        public void CloseChartBookPopup()
        {
            GraphBaseContainer graphBase = this.Parent?.Parent?.Parent as GraphBaseContainer;
            if (graphBase != null)
            {
                graphBase.cbw.Hide();
            }
        }
    }
}
