namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// Field helpers of the limit statements' replies (MXLimitstatement, NCCurrencyLimit).
    /// </summary>
    public static class StringFunction
    {
        /// <summary>The length characters of value from start (as the report services' MXLimitstatement takes its unit field).</summary>
        public static string GetColumn(string value, int start, int length)
        {
            return value.Substring(start, length);
        }

        /// <summary>The number of header fields kept.</summary>
        public static int GetFieldCount(string[] fields)
        {
            return fields.Length;
        }
    }
}
