using System.Linq;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// The alert-tool refresh the settings window's alert delete (ChartSettingsNew.btnDelete_Click) calls through the
    /// tool.
    /// </summary>
    internal static class TradeAlertToolExtensions
    {
        /// <summary>
        /// Refreshes the tool's alert list after the window changed it: the list is set to the source tool's alerts (copied
        /// first, so the tool itself can be the source) in one Reset notification, so every list bound to it reads it again,
        /// as ChartSettingsNew.lstPriceAlert_KeyDown refreshes its alert list's view after a delete.
        /// </summary>
        internal static void Refresh(this ITradeAlertNew tool, ITradeAlertNew source)
        {
            tool.Alerts.ReplaceRange(source.Alerts.ToList());
        }
    }
}
