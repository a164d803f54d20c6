/*
 * Declares the chart's enumerations: the kinds of drawing and pointer tools, the candlestick
 * pattern kinds, a trend direction, and a three-state selection flag.
 */
namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Members after Tracker take consecutive values from 1, so inserting a member anywhere
    /// renumbers every later one, None included, wherever these values are stored or compared as
    /// numbers.
    /// </summary>
    public enum IndicatorType
    {
        Tracker = 0,
        CrossHair,
        TrendLine,
        RetracementLine,
        FiboExtensionLine,
        VerticalLine,
        HorizontalLine,
        Select,
        Drag,
        Move,
        Zoom,
        Letter,
        Symbol,
        Buy,
        Sell,
        DemandZone,
        SupplyZone,
        Target1,
        Target2,
        Entry,
        Stoploss,
        AreaResize,
        ZoneResize,
        PitchFork,
        NewsSymbol,
        FreeHand,
        LetterResize,
        FibFan,
        FibArc,
        MeasureTool,
        FibTime,
        RectangleBox,
        /// <summary>
        /// No pointer at all: the chart's keyboard shortcuts (GraphContainer.PerformAction) leave the
        /// cross hair off while the pointer type is None.
        /// </summary>
        None
    }

    /// <summary>
    /// Bullish and Bearish hold 0 and 1, so the named bullish patterns run from 2
    /// (BullishEngulfForTheDay) to 14 (BullishHammer) and the bearish ones from 15 to 27.
    /// </summary>
    public enum Pattern
    {
        Bullish = 0,
        Bearish,
        BullishEngulfForTheDay,
        BullishPiercingLineForTheDay,
        BullishThreeInsideUp,
        BullishThreeOutSideUp,
        BullishHarami,
        BullishThreeWhiteSoldiers,
        BullishAbandonedBaby,
        BullishGapUp,
        BullishDragonFlyDoji,
        BullishGraveStoneDoji,
        BullishMorningDojiStar,
        BullishMorningStar,
        BullishHammer,

        BearishEngulfForTheDay,
        BearishDarkCloudCoverForTheDay,
        BearishThreeInsidedown,
        BearishThreeOutsidedown,
        BearishHarami,
        BearishThreeBlackcrows,
        BearishAbandonedBaby,
        BearishGapDown,
        BearishDragonFlyDoji,
        BearishGraveStoneStar,
        BearishEveningDojiStar,
        BearishEveningStar,
        BearishHangingMan
    }

    /// <summary>
    /// None is 0, the default value of an unset TrendDirection field.
    /// </summary>
    public enum TrendDirection
    {
        None = 0,
        Up,
        Down
    }

    /// <summary>
    /// NotSelected is 0, so a default value starts as not selected.
    /// </summary>
    public enum eSelectToolSelection
    {
        NotSelected = 0,    //Not Selected
        SelectedNotReleased,//Selected Not Released
        SelectedButReleased //Selected but Released
    }
}
