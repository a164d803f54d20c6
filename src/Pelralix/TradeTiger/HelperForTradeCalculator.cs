using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.RelativeStrength;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trade calculator's helper that MainWindow's order shortcut (MainWindow.OpenOrderWindowFromShortCutNew) calls, with
    /// the member it uses.
    /// </summary>
    public static class HelperForTradeCalculator
    {
        /// <summary>
        /// The calculator's selected row, read as its ActOnTradeCalculator reads it (null unless exactly one row is
        /// selected). It opens no order window.
        /// </summary>
        public static object GetActiveItem(UCTradeCalculator tradeCalculator, Constants.OrderTradeType orderType)
        {
            int[] selectedRowHandles = tradeCalculator.gvDetail.GetSelectedRowHandles();
            return selectedRowHandles.Length == 1 ? tradeCalculator.grdDetail.GetRow(selectedRowHandles[0]) : null;
        }
    }
}
