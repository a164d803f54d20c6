namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// The texts of the strategy watch: its status filter entries, column headers, add-scrip menu names and the
    /// suffixes of its saved grid layouts, each in the words of the field or menu it names.
    /// </summary>
    public static partial class LabelResource
    {
        /// <summary>The status filter entries of the watch's combo box (UCStrategyWatch.xaml).</summary>
        public const string Research_OPEN_CALLSTATUS = "OPEN";
        public const string Research_CLOSED_CALLSTATUS = "CLOSED";

        /// <summary>The menu names AddScrip tells apart, and the sender name of the scrips it hands on.</summary>
        public const string Research_MARKETWATCH_MENUITEM_ADDALLSCRIPS_TOSIMPLE = "Add Scrips To Market Watch";
        public const string Research_MARKETWATCH_MENUITEM_ADDALLSCRIP_ADVANCE = "Add Scrips To Advance Market Summary";
        public const string Research_MARKET_ADD_DATA = "Research";

        /// <summary>The file-name suffixes of the saved main-grid layouts (advanced calls and the other calls).</summary>
        public const string Research_RestoreResearchLayoutAdvance = "_ResearchLayoutAdvance.xml";
        public const string Research_RestoreResearchLayout = "_ResearchLayout.xml";

        /// <summary>The column headers, named after the fields they head.</summary>
        public const string Research_CM_COL_525 = "Instrument";
        public const string Research_CM_COL_526 = "Created Date";
        public const string Research_CM_COL_527 = "Call Status";
        public const string Research_CM_COL_528 = "Closed Price";
        public const string Research_CM_COL_529 = "Status";
        public const string Research_CM_COL_530 = "Target Price";
        public const string Research_CM_COL_531 = "Stop Loss";
        public const string Research_CM_COL_537 = "LTP";
        public const string Research_CM_COL_539 = "CMP";
        public const string Research_CM_COL_540 = "P&L %";
        public const string Research_CM_COL_543 = "Trailing Stop Loss";
        public const string Research_CM_COL_544 = "Quantity";
        public const string Research_CM_COL_545 = "P&L %";
        public const string Research_CM_COL_547 = "Date";
        public const string Research_CM_COL_548 = "Recommended On";
        public const string Research_CM_COL_549 = "Sell Price";
    }
}
