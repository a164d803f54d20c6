namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Helpers of the chart's drawn tools.
    /// </summary>
    public static class UtilityTool
    {
        /// <summary>
        /// The time frame name of a TradeHunter time code name (TimeCodeMaster.GetTimeCodeName): the name itself,
        /// already a time frame text ("a-b", a daily interval, or one time frame); empty for none.
        /// </summary>
        public static string ToTimeFrameName(string timeCodeName)
        {
            return timeCodeName ?? string.Empty;
        }
    }
}
