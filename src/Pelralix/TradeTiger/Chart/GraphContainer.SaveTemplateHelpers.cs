using System;
using System.Collections;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		private bool axu; // IsCorpActRequired
		private bool azc; // IsDataWindowVisible
		private bool azi; // IsToolMenu
		private bool atg; // IsVerticalLineEnabled
		private bool atf; // IsHorzontalLineEnabled

		/// <summary>
		/// Sets the analysed-script status of a template from the chart container, on the chart's own thread (the
		/// template save queues it when called from another thread): a container whose content panel holds the
		/// chart is rendered.
		/// </summary>
		private void GetLoadChartContainer(GraphBaseContainer container, GraphTemplate template)
		{
			if (container.ChartContentContainer.ContentPanel.Controls.Count > 0)
			{
				LWQM.SetAnalysedScriptName(template, Constants.ifChartRenderedSuccessfully);
			}
		}

		/// <summary>
		/// The analysed-script status of a saved template: the template keeps whether its chart was rendered
		/// (IsChartLoaded); a status of a failed load leaves it not loaded.
		/// </summary>
		private static class LWQM
		{
			/// <summary>Marks the template's chart rendered when the status says so.</summary>
			public static void SetAnalysedScriptName(GraphTemplate template, string status)
			{
				template.IsChartLoaded = status == Constants.ifChartRenderedSuccessfully;
			}
		}
	}

	/// <summary>
	/// The counts the chart's template save reads off a collection and a number text.
	/// </summary>
	internal static class ChartSaveCountExtensions
	{
		/// <summary>The number of items the collection holds.</summary>
		public static int GetLength(this ICollection items)
		{
			return items.Count;
		}

		/// <summary>The number the text holds; 0 when it holds none.</summary>
		public static int GetIntValue(this string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : 0;
		}
	}
}
