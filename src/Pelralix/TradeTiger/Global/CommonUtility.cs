using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Small helpers the tick query calls: error text, export dialog, and exchange names; the language of the bulk order confirmations.
    /// </summary>
    public static class CommonUtility
    {
        /// <summary>The error title, exception message, page and stack trace as one log line.</summary>
        public static string GetErrorMessage(string title, string message, string page, string stackTrace)
        {
            return string.Join(" : ", title, message, page, stackTrace);
        }

        public static SaveFileDialog InitSaveFileDialog() { return new SaveFileDialog(); }

        /// <summary>The language the bulk order composer's confirmation lines are written in (BulkOrderComposer.DispalyCashBulkOrder); it holds its own name.</summary>
        public static string Language = "Language";

        public static string UpperCaseValue(string value) { return value == null ? null : value.ToUpper(); }

        /// <summary>The scrip's master record, which the raw-data criteria events carry for a clicked tick query row.</summary>
        public static object GetDBrow(string scripCode, string exchange) { return MarketData.FetchScrip(exchange, scripCode); }
    }
}
