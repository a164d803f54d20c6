using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The child report table that CashReportWindowRep's report handlers share.
    /// </summary>
    public partial class CashReportWindowRep
    {
        /// <summary>
        /// Holds the child output dataset.
        /// </summary>
        public static DataTable dtReportChild = Utility.CreateDataTable("dtchild");
    }
}
