namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The feed code conversion the commodity tick (MXTick) calls on a record's feed type
    /// field (field 7) before comparing it with the EnFeedType descriptions.
    /// </summary>
    public static class Ideal
    {
        /// <summary>
        /// The short form of a feed type code: the code as sent, trimmed (as the cash ticks read
        /// field 7); there is no table of long and short codes.
        /// </summary>
        public static string ConvertLongCodeToShortCode(string code)
        {
            return code.Trim();
        }
    }
}
