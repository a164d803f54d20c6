namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The feed code conversion the commodity tick (MXTick) calls on a record's feed type
    /// field (field 7) before comparing it with the EnFeedType descriptions.
    /// </summary>
    public static class Ideal
    {
        /// <summary>
        /// The short form of a feed type code. No file gives a table of long and short codes, so
        /// the code is taken as sent, trimmed (as the cash ticks read field 7).
        /// </summary>
        public static string ConvertLongCodeToShortCode(string code)
        {
            return code.Trim();
        }
    }
}
