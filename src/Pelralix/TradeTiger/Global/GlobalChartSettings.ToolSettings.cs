using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Chart settings the parts read from GlobalChartSettings.
    /// </summary>
    public static partial class GlobalChartSettings
    {
        public static int PriceAxisWidth = 0;
        public static int TimeAxisHeight = 0;
        /// <summary>
        /// The saved layout that is current (its name: set when a layout is saved or chosen, emptied when it is removed);
        /// a chart's drawing tools are kept with it, so a chart adds a tool only while there is one (AddTool).
        /// </summary>
        public static string saveLayout = string.Empty;
        public static System.Drawing.Color windowDetachedButtonNormalBorderColor;
        public static class GraphColor
        {
            public static System.Drawing.Font YAxisFont;
            public static System.Drawing.FontStyle YAxisFontSize;
            public static System.Drawing.Color YAxisFontStyle;
            public static System.Drawing.Color YAxisText;
            public static System.Drawing.Color YAxisUpText;
        }
        public static class IgniteToolSettings
        {
            public static string EnterColor = string.Empty;
            public static string EnterDashStyle = string.Empty;
            public static string EnterThickness = string.Empty;
            public static string StopLossColor = string.Empty;
            public static string StopLossDashStyle = string.Empty;
            public static string StopLossThickness = string.Empty;
            public static string TargetColor = string.Empty;
            public static string TargetDashStyle = string.Empty;
            public static string TargetThickness = string.Empty;
        }
        public static class IndicatorSettings
        {
            public static int BackGroundColor = 1;
            public static int IntervalSelectionControlForeColor = 2;
        }
        public static class TrackerBall
        {
            public static System.Drawing.Color LabelFill;
            public static System.Drawing.Color Size;
        }
        public static class TrackerFont
        {
            public static System.Drawing.Font Name;
            public static System.Drawing.Font Size;
            public static System.Drawing.Font Style;
        }
        public static class labelSettingValues
        {
            public static string TopBoxesTextColor = string.Empty;
        }
    }
}
