using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of CashReportWindowRep moved unchanged out of its left-out pieces, so the pieces that use them build.
    /// </summary>
    public partial class CashReportWindowRep
    {
        /// <summary>
        /// Holds the child output dataset.
        /// </summary>
        public static DataTable dtReportChild = Utility.CreateDataTable("dtchild");
    }
}
