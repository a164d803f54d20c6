using System.Globalization;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The busy keys and the exit-confirmation text that UpdateCloseResearchCall's submit reads, in the style of Keys:
    /// each text holds its own name.
    /// </summary>
    public static class Busy
    {
        /// <summary>The question asked before an exit (ET) closes every row of the call.</summary>
        public const string HD = "HD";
        /// <summary>The busy key the submit clears when it is done.</summary>
        public const string Research = "Research";
    }

    /// <summary>
    /// Reads a stored target text as a decimal number for UpdateCloseResearchCall's float.TryParse.
    /// </summary>
    public static class DecimalConvertor
    {
        /// <summary>
        /// The text's number written back in the invariant culture; text that holds no number comes back as it is.
        /// </summary>
        public static string ConvertDecimal(string value)
        {
            decimal number;
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return value;
        }
    }
}
