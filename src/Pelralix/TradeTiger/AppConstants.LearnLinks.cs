namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Keys of the program's learn links, as the panel headers name them to AddLearnIconInHeader.
    /// </summary>
    public static partial class AppConstants
    {
        /// <summary>The learn link of the heat map panel.</summary>
        public const string LINK_HEATMAP_TTSTOCK = "LINK_HEATMAP_TTSTOCK";

        /// <summary>
        /// The columns of the advanced market summary's rows that hold a row's scrip code (Token, the column its add
        /// scrip menu reads) and its call's scrip code (no column is named for it).
        /// </summary>
        public const string ADVANCE_SUMMARY_SCRIP_CODE = "Token";
        public const string ADVANCE_CALL_SCRIP_CODE = "ADVANCE_CALL_SCRIP_CODE";
    }
}
