using System.Data;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// The result table of the index query; IndexDataUpdate clears its rows under its lock before
        /// a new request.
        /// </summary>
        private DataTable af = new DataTable();
    }
}
