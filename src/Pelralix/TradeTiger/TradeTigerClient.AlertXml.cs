using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using System;
using Constants = Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The members that the chart's alert save (SaveAlertToXML, which InvokeGraph wires to each
    /// chart's SaveAlert) reads: the log-in check, the exchange, type and time frame texts of the
    /// details string, the zone level and the save of one alert onto its tool.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The scope of one alert save: the tool of the last alert handled, which the save then
        /// puts in place of the matching tool of LatestToolHolder.liTool.
        /// </summary>
        private sealed class AlertToolScope
        {
            internal ITradeAlertNew drTradinglines;

            /// <summary>Whether a held tool is the saved one: the same tool type and the same tool (its Equals).</summary>
            internal bool IsSameAlert(ITradeAlertNew tool)
            {
                return tool != null && drTradinglines != null && tool.ToolType == drTradinglines.ToolType && tool.Equals(drTradinglines);
            }
        }

        /// <summary>Whether the session is signed in; an alert is saved only then.</summary>
        private bool ValidateLogin()
        {
            return IsLoggedIn;
        }

        /// <summary>The exchange of the focused chart, which the saved alert carries; empty when no chart has the focus.</summary>
        private string GetAlertExchangeCode()
        {
            return LastFocusChart != null ? LastFocusChart.Exchange : string.Empty;
        }

        /// <summary>The alert type of a chart: its data type as a number.</summary>
        private int AlertTypeInt(GraphKey graphKey)
        {
            return graphKey != null ? (int)graphKey.GraphDataType : 0;
        }

        /// <summary>The prefix of an alert's sub-item text: the exchange and the alert type, each followed by the separator.</summary>
        private string GetSubItemListString(string exchangeCode, int alertType)
        {
            return string.Concat(exchangeCode, Constants.ConstNIRIni.CommaSeparated, alertType, Constants.ConstNIRIni.CommaSeparated);
        }

        /// <summary>The date of the chart's last bar as a number (0 for a chart without bars).</summary>
        private int DateToInt(GraphContainer chart)
        {
            return chart.ChartBaseData.Count > 0 ? chart.ChartBaseData[chart.ChartBaseData.Count - 1].Date : 0;
        }

        /// <summary>The time frame text of the focused chart's interval (GraphKey.GetTimeFrame); empty when no chart has the focus.</summary>
        private string TimeFrameInString()
        {
            return LastFocusChart != null && LastFocusChart.GraphKey != null ? GraphKey.GetTimeFrame(null, LastFocusChart.GraphKey.Interval) : string.Empty;
        }

        /// <summary>
        /// The level of an alert on a target pattern zone: the zone's top for the first pattern
        /// type, its bottom for the second, rounded to two places; any other zone keeps the level given.
        /// </summary>
        private decimal Alert(decimal level, ZoneRectangleNew zone, float zoneTop, float zoneBottom, AlertList alert)
        {
            if (zone.ToolType == Constants.ToolType.TARGET1_PATTERN)
            {
                return Math.Round((decimal)zoneTop, 2);
            }
            if (zone.ToolType == Constants.ToolType.TARGET2_PATTERN)
            {
                return Math.Round((decimal)zoneBottom, 2);
            }
            return level;
        }

        /// <summary>
        /// Saves one chart alert: it takes the level as its trigger value and joins the drawn
        /// tool's alerts if it is not among them yet (the caller keeps the entity's details on the
        /// alert and stores it). It returns an empty text on success, else the error text.
        /// </summary>
        private string SaveGroupAlert(AlertList alert, object tool, GraphKey graphKey, GroupAlertEntity entity, decimal level, bool isSave, GraphContainer chart)
        {
            try
            {
                alert.TriggerValue = level;
                ITradeAlertNew alertTool = tool as ITradeAlertNew;
                if (isSave && alertTool != null && !alertTool.Alerts.Contains(alert))
                {
                    alertTool.AddAlert(alert);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }

    /// <summary>The chart alerts' view of the alert list.</summary>
    internal static class MultiChart
    {
        /// <summary>
        /// Shows a saved alert in the open alert list: the list takes in the stored alerts again
        /// (OpenAlertList.ProcessData, which adds only those it does not hold). Nothing is done
        /// while the list is not open.
        /// </summary>
        internal static void RefreshAlertItem(string subItem, bool isRemove)
        {
            if (TradeTigerClient.Reference != null && TradeTigerClient.Reference.AlertList != null)
            {
                TradeTigerClient.Reference.AlertList.ProcessData();
            }
        }
    }
}
