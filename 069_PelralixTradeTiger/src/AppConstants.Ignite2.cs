namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Keys of the program's learn links, as the panel headers name them to AddLearnIconInHeader.
    /// </summary>
    public static partial class AppConstants
    {
        /// <summary>The learn link of the heat map panel.</summary>
        public const string LINK_HEATMAP_TTSTOCK = "LINK_HEATMAP_TTSTOCK";
    }
}
