using System.Collections;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCStrategyWatch : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The order event the market depth and chart raisers hand on: the exchange of the grid's call whose research ID
        /// is masterID (empty when none is found), the call's scrip code, and the source that asks.
        /// </summary>
        private OrderEventArgs GenerateOrderEvent(string entityCode, string masterID, string source)
        {
            string exchange = string.Empty;
            IEnumerable rows = gridControl.ItemsSource as IEnumerable;
            if (rows != null)
            {
                foreach (object row in rows)
                {
                    IResearchCallBaseData call = row as IResearchCallBaseData;
                    if (call != null && call.ResearchUniqueID == masterID)
                    {
                        exchange = call.Exchange;
                        break;
                    }
                }
            }
            return new OrderEventArgs(exchange, entityCode, source);
        }
    }
}
