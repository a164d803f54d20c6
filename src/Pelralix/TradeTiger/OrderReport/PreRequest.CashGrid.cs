using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public abstract partial class PreRequest
    {
        /// <summary>Whether a report's request is still pending: its table has not been filled yet (none, or no rows).</summary>
        public static bool IsRequestPending(DataTable report)
        {
            return report == null || report.Rows.Count == 0;
        }

        /// <summary>Whether a view shows its loading indicator: while its report's request is pending.</summary>
        public static bool ShowRequestLoading(bool requestPending)
        {
            return requestPending;
        }
    }
}
