namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Names and fixed values shared by the WPF chart, its tools and its pattern finders.
    /// </summary>
    public static class WPFChartConstants
    {
        public const string HLCVPolyChart = "HLCVPolyChart";
        public const string colorSelected = "Blue";
        public const string colorTransparent = "Transparent";
        /// <summary>
        /// The value range of an axis is divided by this to get the number of labels drawn.
        /// </summary>
        public const int NoofLabelCalulateValue = 50;

        public enum ChartTypes
        {
            BAR, Bar, BarChart, CANDLESTICK, CandleStick, Candlestick, JapanCandleStick, LINE, LIVE, Line,
            LineChart, LineGraph, MIX, None, OtherCharts, PolyLine, STOCKBAR, Stock, StockBar, Volume, area,
            candlestick, line, stockBar
        }
        public enum CursorTypes
        {
            CrossHair, Crosshair, Default, PERMANENT, Symbol, Trackball, TrackerBall
        }
        public enum ToolModeType
        {
            Normal, Selection
        }
        public enum ToolTypes
        {
            AddHorizontalLine, AddVerticalLine, CURSOR, Cross, Cursor, Ellipse, Eraser, Fanline,
            FibonacciExtension, FreeLine, HORIZONTALLINE, HorizontalLine, INDICATORFIBBONNACCIEXTENSION,
            INDICATORFREELINE, INDICATORLINE, INDICATORRETRACEMENTLINE, INDICATORSELECTCURSOR,
            INDICATORVERTICALLINE, ImageTool, LINE, Line, LineMouseOver, Percentretracements, Pointer,
            RayLine, RectFibonacciLines, Rectangle, RectracementLine, ResizeLineUpDown, Retracement,
            RetracementLine, SYMBOL, StraightLine, TEXT, TIMINGLINE, TL_Bar, TL_Candle, TL_Heiken, TL_KAGI,
            TL_Line, TL_Point_FIG, TL_PolyLine, TL_RENKO, TL_StockBar, Text, Tool_Text, TrendLine, Trendline,
            VERTICALLINE, VerticalLine, Zoom, eArrow, eCross, eDrawText, eHandMove, eSimpleUpArrow, eWEArrow
        }
        /// <summary>
        /// Kind of sub-indicator a saved chart pane holds; no saved value names a member yet.
        /// </summary>
        public enum SubIndicatorTypes
        {
        }
        public enum lineStyle
        {
            Dash_2, Dash_22, Dash_4, Dash_6, LineStyleDashing, LineStyleDashingThin, LineStyleDot,
            LineStyleDotThin, LineStyleFineDash, LineStyleSolid, None, Solid, Solid_1
        }
        public enum lineWeight
        {
            Five, Four, LineWeightFatMedium, LineWeightFine, LineWeightMedium, LineWeightSuper,
            LineWeightThinMedium, LineWeightUltra, One, Six, Three, Two
        }
    }
}
