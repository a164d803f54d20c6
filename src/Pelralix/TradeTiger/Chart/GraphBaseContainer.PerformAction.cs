using System;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart window's actions that the keyboard shortcuts of GraphContainer.PerformAction
    /// (AutomaticSave, ChangeSymbol, CompareChart, IgniteSettingsLevels) hand on to.
    /// </summary>
    public partial class GraphBaseContainer
    {
        /// <summary>Opens the Ignite tools of the chart window.</summary>
        public void OnIgniteSettingsClick(object sender, EventArgs e)
        {
            tsIGTools.PerformClick();
        }

        /// <summary>Unhooks the chart window from the chart it worked on before it closes.</summary>
        public void DetachUselessEvents()
        {
            anz = null;
        }

        /// <summary>Closes the form that holds the chart window.</summary>
        public void CloseWindow(bool isSaveLayout, object sender, bool isFromChartBook)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.Close();
            }
        }

        /// <summary>Changes the chart's scrip: the toolbar's Change Scrip.</summary>
        public void OnChangeSymbolClick(object sender, EventArgs e)
        {
            tsChangeScripMain.PerformClick();
        }

        /// <summary>Adds a scrip to compare with: the chart window's Add Symbol (Change Scrip) toolbar.</summary>
        public void OnCompareClick(object sender, EventArgs e)
        {
            tsChangeScripMain.PerformClick();
        }
    }
}
