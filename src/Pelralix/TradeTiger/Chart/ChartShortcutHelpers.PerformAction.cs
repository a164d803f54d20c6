using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>Redraws the BO/SL tooltip of a chart after its series changed.</summary>
    public static class IGraphDrawing
    {
        /// <summary>The tooltip is drawn with the chart, so the chart is redrawn.</summary>
        public static void UpdateBoSlToolTip(GraphContainer graph)
        {
            graph.Invalidate();
        }
    }

    /// <summary>Sets the pointer type (select, cross hair, a drawing tool) the charts use.</summary>
    public static class FormatCalendar
    {
        /// <summary>Sets the pointer type of the charts for the named chart, with the default cursor.</summary>
        public static void SetIndicatorType(string chartName, IndicatorType indicatorType)
        {
            GraphTool.ChangeAction(System.Windows.Forms.Cursors.Default, indicatorType, chartName);
        }

        /// <summary>Puts the pointer of the named chart back to select.</summary>
        public static void ResetIndicatorType(string chartName)
        {
            GraphTool.ChangeAction(System.Windows.Forms.Cursors.Default, IndicatorType.Select, chartName);
        }
    }

    /// <summary>The bar prices a copied trend line keeps.</summary>
    public static class StrengthOscillator
    {
        /// <summary>The bar's close, as text.</summary>
        public static string StrengthIndicator(GraphDataItem bar)
        {
            return Convert.ToString(bar.Close);
        }

        /// <summary>The bar's close, in whole units.</summary>
        public static int GetIntValue(GraphDataItem bar)
        {
            return (int)bar.Close;
        }
    }

    /// <summary>
    /// Whether the Ignite application is open for the chart's Ignite settings. The chart is not told the
    /// Ignite module's state, so the check stays in force by refusing.
    /// </summary>
    public static class IignitechartTools
    {
        public static bool WrAppIsOpen()
        {
            return false;
        }
    }

    /// <summary>The label texts of the chart's trend-line copies.</summary>
    public static class Labels
    {
        /// <summary>Prefix of the id of a copied trend line.</summary>
        public const string dvl_candleStick = "CandleStick";
        /// <summary>Prefix of the name of a trend line.</summary>
        public const string dvl_TrendLine = "TrendLine";
        /// <summary>The date and time format of a trend line's drawn date.</summary>
        public const string DisplayDateTimeFormat = "dd-MMM-yyyy HH:mm:ss";
    }
}
