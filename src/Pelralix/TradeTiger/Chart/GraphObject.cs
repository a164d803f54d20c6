/*
 * Describes one graph to be drawn on a chart. It holds the graph's name and caption, type, host
 * graph name, position and proportion, visibility and scaling flags, colours, pen widths and show
 * values, and an untyped Param. Three constructors fill the same core properties from different
 * argument sets. The second also copies colours out of optional Pen groups, and the third adds
 * light up and down colours. Every property stays publicly settable, so the constructors only
 * supply starting values.
 */
using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// An individual instance for adding the graph objects
    /// </summary>
    [Serializable()]
    public partial class GraphObject
    {

        /// <summary>
        /// Sets the core properties plus the ADX pen width and show value and the optional third
        /// colour. changeInHeight, IsRenko, IsOE4 and every zone, leg, trend, OE4 and light colour
        /// keep their defaults: 0, false, Color.Empty or null.
        /// </summary>
        public GraphObject(
        string GraphName,
        string Caption,
        bool isSelfGraph,
        bool isOwnScalling,
        WinFormChartConstant.GraphType GraphType,
        string hostGraphName,
        object Param,
        int position,
        int proportion,
        Color UpColor,
        Color DownColor, bool isVisible, float greenpenwidth, float redpenwidth, int greenpenshow, int redpenshow, Color? ThirdColor = null, float adxpenwidth = 0, int adxpenshow = 0)
        {
            this.UpColor = UpColor;
            this.DownColor = DownColor;
            Position = position;
            Proportion = proportion;
            this.GraphName = GraphName;
            this.Caption = Caption;
            IsSelfGraph = isSelfGraph;
            IsOwnScalling = isOwnScalling;
            this.GraphType = GraphType;
            this.Param = Param;
            HostGraphName = hostGraphName;
            IsVisible = isVisible;

            GreenPenWidth = greenpenwidth;
            RedPenWidth = redpenwidth;
            AdxPenWidth = adxpenwidth;
            GreenPenShow = greenpenshow;
            RedPenShow = redpenshow;
            AdxPenShow = adxpenshow;

            this.ThirdColor = ThirdColor;
        }
        /// <summary>
        /// Extends the first constructor with a height change, Renko and OE4 flags and optional Pen
        /// groups. Only each pen's Color is copied and the Pen objects are not stored. Later
        /// changes to, or disposal of, a pen therefore do not affect this object.
        /// </summary>
        public GraphObject(
        string GraphName,
        string Caption,
        bool isSelfGraph,
        bool isOwnScalling,
        WinFormChartConstant.GraphType GraphType,
        string hostGraphName,
        object Param,
        int position,
        int proportion,
        Color UpColor,
        Color DownColor, bool isVisible, float greenpenwidth, float redpenwidth, int greenpenshow, int redpenshow, Color? ThirdColor = null, float adxpenwidth = 0, int adxpenshow = 0, double changeInHeights = 0, bool isrenko = false, bool isOE4 = false, System.Drawing.Pen OE4Pen = null, System.Drawing.Pen legRallyStrongPen = null, System.Drawing.Pen legDropStrongPen = null, System.Drawing.Pen legDropSluggishPen = null, System.Drawing.Pen legRallySluggishPen = null, System.Drawing.Pen basePen = null, System.Drawing.Pen strongDZColor = null, System.Drawing.Pen strongSZColor = null, System.Drawing.Pen testingDZColor = null, System.Drawing.Pen testingSZColor = null,
            System.Drawing.Pen upTrendColor = null, System.Drawing.Pen downTrendColor = null, System.Drawing.Pen overBoughtUpTrendColor = null, System.Drawing.Pen overSoldDownTrendColor = null,
            System.Drawing.Pen sideWaysTrendColor = null)
        {
            this.UpColor = UpColor;
            this.DownColor = DownColor;
            Position = position;
            Proportion = proportion;
            this.GraphName = GraphName;
            this.Caption = Caption;
            IsSelfGraph = isSelfGraph;
            IsOwnScalling = isOwnScalling;
            this.GraphType = GraphType;
            this.Param = Param;
            HostGraphName = hostGraphName;
            IsVisible = isVisible;
            this.ThirdColor = ThirdColor;
            GreenPenWidth = greenpenwidth;
            RedPenWidth = redpenwidth;
            AdxPenWidth = adxpenwidth;
            GreenPenShow = greenpenshow;
            RedPenShow = redpenshow;
            AdxPenShow = adxpenshow;
            changeInHeight = changeInHeights;
            IsRenko = isrenko;
            IsOE4 = isOE4;
            // OE4Color is taken only when a third colour was given and an OE4 pen was passed. With
            // ThirdColor null, the OE4 pen is ignored and OE4Color stays null.
            if (this.ThirdColor.HasValue)
            {
                if (OE4Pen != null) OE4Color = OE4Pen.Color;
            }
            // The leg group is keyed on legRallyStrongPen alone. When it is non-null, the other
            // three leg pens and basePen are read without checks, so all five must be supplied
            // together or a NullReferenceException is thrown. When it is null, the five colours
            // stay Color.Empty.
            if (legRallyStrongPen != null)
            {
                LegRallyStrongColor = legRallyStrongPen.Color;
                LegDropStrongColor = legDropStrongPen.Color;
                LegDropSluggishColor = legDropSluggishPen.Color;
                LegRallySluggishColor = legRallySluggishPen.Color;
                BaseColor = basePen.Color;
            }
            // Same all-or-nothing rule for the four zone pens, keyed on strongDZColor. When it is
            // null, the four nullable zone colours stay null.
            if (strongDZColor != null)
            {
                StrongDZColor = strongDZColor.Color;
                StrongSZColor = strongSZColor.Color;
                TestingDZColor = testingDZColor.Color;
                TestingSZColor = testingSZColor.Color;
            }
            // Trend pens follow the same rule, keyed on upTrendColor. These five properties are
            // plain Color, so without pens they hold Color.Empty rather than null.
            if (upTrendColor != null)
            {
                UpTrendColor = upTrendColor.Color;
                DownTrendColor = downTrendColor.Color;
                OverBoughtUpTrendColor = overBoughtUpTrendColor.Color;
                OverSoldDownTrendColor = overSoldDownTrendColor.Color;
                SideWayTrendColor = sideWaysTrendColor.Color;
            }
        }
        /// <summary>
        /// Adds light up and down colours and leaves AdxPenWidth, AdxPenShow and ThirdColor at 0, 0
        /// and null. Its seventeenth parameter is a double where the other two constructors take
        /// Color?, so a numeric seventeenth positional argument such as 2.5 selects this overload.
        /// </summary>
        public GraphObject(
        string GraphName,
        string Caption,
        bool isSelfGraph,
        bool isOwnScalling,
        WinFormChartConstant.GraphType GraphType,
        string hostGraphName,
        object Param,
        int position,
        int proportion,
        Color UpColor,
        Color DownColor, bool isVisible, float greenpenwidth, float redpenwidth, int greenpenshow, int redpenshow, double changeInHeights = 0, Color? lightUpColor = null, Color? lightDownColor = null)
        {
            this.UpColor = UpColor;
            this.DownColor = DownColor;
            Position = position;
            Proportion = proportion;
            this.GraphName = GraphName;
            this.Caption = Caption;
            IsSelfGraph = isSelfGraph;
            IsOwnScalling = isOwnScalling;
            this.GraphType = GraphType;
            this.Param = Param;
            HostGraphName = hostGraphName;
            IsVisible = isVisible;

            GreenPenWidth = greenpenwidth;
            RedPenWidth = redpenwidth;
            GreenPenShow = greenpenshow;
            RedPenShow = redpenshow;
            changeInHeight = changeInHeights;
            LightUpColor = lightUpColor;
            LightDownColor = lightDownColor;
        }

        /// <summary>
        /// Zone colours are nullable, so null marks that no zone pens were given. The trend and leg
        /// colours are plain Color and fall back to Color.Empty instead.
        /// </summary>
        public Color? StrongSZColor { get; set; }

        public Color? StrongDZColor { get; set; }
        public Color UpTrendColor { get; set; }

        public Color OverBoughtUpTrendColor { get; set; }

        public Color DownTrendColor { get; set; }

        public Color OverSoldDownTrendColor { get; set; }

        public Color SideWayTrendColor { get; set; }

        public Color? TestingSZColor { get; set; }

        public Color? TestingDZColor { get; set; }

        public bool IsOE4 { get; set; }

        public Color? OE4Color { get; set; }

        public bool IsRenko { get; set; }

        public bool IsOwnScalling { get; set; }
        public bool IsVisible { get; set; }

        public bool IsSelfGraph { get; set; }

        public string HostGraphName { get; set; }

        public WinFormChartConstant.GraphType GraphType { get; set; }

        public int Position { get; set; }

        public int Proportion { get; set; }

        public string Caption { get; set; }

        public string GraphName { get; set; }

        /// <summary>
        /// The class is marked [Serializable], so a formatter that honours the attribute also needs
        /// whatever object is stored here to be serializable.
        /// </summary>
        public object Param { get; set; }

        public Color UpColor  { get; set; }

        public Color DownColor { get; set; }

        public Color? ThirdColor { get; set; }

        public Color? LightUpColor { get; set; }

        public Color? LightDownColor { get; set; }

        public float GreenPenWidth { get; set; }

        public float RedPenWidth { get; set; }

        public float AdxPenWidth { get; set; }

        public int GreenPenShow { get; set; }

        public int RedPenShow { get; set; }

        public int AdxPenShow { get; set; }

        public double changeInHeight { get; set; }

        public System.Drawing.Color LegRallySluggishColor { get; set; }

        public System.Drawing.Color LegDropStrongColor { get; set; }

        public System.Drawing.Color LegDropSluggishColor { get; set; }

        public System.Drawing.Color LegRallyStrongColor { get; set; }

        public System.Drawing.Color BaseColor { get; set; }

        /// <summary>
        /// No constructor sets this flag; it starts false and has to be assigned after
        /// construction.
        /// </summary>
        public bool IsFromTrendingOI { get; set; }
    }
}
