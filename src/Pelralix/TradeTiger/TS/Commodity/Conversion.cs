namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Numbers of the text fields of a commodity reply. Text that is empty or no number reads as
    /// zero.
    /// </summary>
    internal static class Conversion
    {
        internal static float GetFloat(string value)
        {
            float result;
            return float.TryParse(value, out result) ? result : 0;
        }

        internal static long GetLong(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0;
        }
    }
}
