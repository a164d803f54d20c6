using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// The screening conditions offered for the selected exchange: LoadConditionsBasedOnExchange
        /// clears and fills it, and the condition handlers look items up in it by ItemCode and insert
        /// or add them.
        /// </summary>
        private ObservableCollection<ConditionItem> w = new ObservableCollection<ConditionItem>();

        /// <summary>
        /// The result table of the index query; IndexDataUpdate clears its rows under its lock before
        /// a new request.
        /// </summary>
        private DataTable af = new DataTable();
    }
}
