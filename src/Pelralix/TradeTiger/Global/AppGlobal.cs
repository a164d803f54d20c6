namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Application-wide values read by the index tiles: the number formats of an index's change.
    /// </summary>
    public static partial class AppGlobal
    {
        /// <summary>The format of a currency index's change and of the futures index's change.</summary>
        public static string StrNSEFIX = "0.00";

        /// <summary>The format of the other indices' change.</summary>
        public static string StrNSECHG = "0.00";
    }
}
