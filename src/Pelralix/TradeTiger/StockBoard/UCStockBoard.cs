using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The stock board dashboard the client opens in a tool window (members as its callers use them):
    /// it shows the board's list (UCStockTabContent) and hands the list's bulk orders to the client.
    /// </summary>
    public partial class UCStockBoard : UserControl
    {
        /// <summary>The client's bulk order of the board's scrips (TradeTigerClient.InitSetViewDashBoard sets it).</summary>
        public OnPlaceBulkOrderHandler OnDashBoardScriptListRequest;

        private UCStockTabContent stockList;

        /// <summary>
        /// The board's list, made the first time the board is shown (MainWindow.CreateStockViewToolWindow); the bulk
        /// orders of its rows (the data holder's OnPlaceBulkOrder) go to OnDashBoardScriptListRequest.
        /// </summary>
        public void InitializeIfFirstTime()
        {
            if (stockList == null)
            {
                stockList = new UCStockTabContent();
                Content = stockList;
                StockViewCoreData.OnPlaceBulkOrder += (order, orders) =>
                {
                    if (OnDashBoardScriptListRequest != null)
                        OnDashBoardScriptListRequest(order, orders);
                };
            }
        }

        /// <summary>Each time the board is shown: the dashboard is the stock view's feed and the list shows its rows.</summary>
        public void UpdateUI()
        {
            StockViewCoreData.Reference.SelectedFeedToView(eStockViewFeed.DashBoard, true);
            stockList.InitialProcesses(this, null);
        }
    }
}
