using System.Linq;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Field helpers of the reports' replies.
    /// </summary>
    public static class ReportCommonFunctions
    {
        /// <summary>
        /// The value of the field group named by key: the count fields of data from index start,
        /// joined by Constants.Colon (UnsettledPos reads a confirmation's client row from field 12,
        /// as many fields as its table has columns, and splits it again on the colon).
        /// </summary>
        public static string FetchDataArrayValue(string key, string[] data, int start, int count)
        {
            return string.Join(Global.Constants.Colon, data.Skip(start).Take(count));
        }
    }
}
