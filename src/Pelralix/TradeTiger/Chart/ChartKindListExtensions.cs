using System.Collections;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// The chart-kind lists the template save reads off the chart container (mnuGraph_SaveTemplate_Click).
	/// The save reads them as properties of another version's WPF container, which keeps its 3-D,
	/// candle-tick and range-bar charts in lists of their own. The compiled container is a WinForms
	/// ToolStripContainer that holds every chart in its one content panel (ContentPanel.Controls, read by the
	/// first branch of the save), so it keeps no separate list of these kinds: each accessor returns an empty
	/// collection, and the save's branches for these kinds are not taken.
	/// </summary>
	internal static class ChartKindListExtensions
	{
		private static readonly ICollection NoCharts = new object[0];

		/// <summary>The 3-D charts the container holds apart from its content panel: none in the built container.</summary>
		public static ICollection TwoDChart(this ToolStripContainer container)
		{
			return NoCharts;
		}

		/// <summary>The candle-tick charts the container holds apart from its content panel: none in the built container.</summary>
		public static ICollection CandleTickChart(this ToolStripContainer container)
		{
			return NoCharts;
		}

		/// <summary>The range-bar charts the container holds apart from its content panel: none in the built container.</summary>
		public static ICollection RangeBarChart(this ToolStripContainer container)
		{
			return NoCharts;
		}
	}
}
