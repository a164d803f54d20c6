using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer
    {
        private readonly ChartToolBarSettings chartToolBar = new ChartToolBarSettings();

        /// <summary>Whether the container's tab shows no indication of a change (set while a chart file loads).</summary>
        public bool IsTabIndicationBlocked { get; private set; }

        /// <summary>The container's chart tool bar (its chart-type choice).</summary>
        public ChartToolBarSettings ChartToolBar
        {
            get { return chartToolBar; }
        }

        /// <summary>Blocks (true) or lets (false) the container's tab indicate changes.</summary>
        public void BlockTabIndication(bool block)
        {
            this.IsTabIndicationBlocked = block;
        }

        /// <summary>
        /// The chart tool bar's chart-type choice.
        /// </summary>
        public class ChartToolBarSettings
        {
            /// <summary>
            /// Changes the chart type for a loaded file's settings. A chart file is loaded into the chart type last
            /// chosen, so the chart type stays as it is.
            /// </summary>
            public void ChangeChartType(GraphKey graphKey, object settings)
            {
            }
        }
    }
}
