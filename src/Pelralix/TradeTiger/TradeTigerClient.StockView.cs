using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StockBoard;

namespace Pelralix.TradeTiger
{
    // The stock view's company details control of the client: the field UCStockViewCompanyDetails,
    // InitSetStockViewCompanyDetails, which makes it and hooks its
    // events (the back event and the charts' current tick request are the data holder's and the control's static
    // events), and UCStockViewCompanyDetails_OnBackClicked; the stock board's InitSetViewDashBoard (the session's
    // InitializeStockViewData is the stock view's data holder's). CompanyDetailPanel_OnAddCurrentTickData and
    // AddScripsIntoBulkOrder are here too.
    public sealed partial class TradeTigerClient
    {
        public Pelralix.TradeTiger.StockBoard.UCCompanyDetails UCStockViewCompanyDetails = null;

        internal void InitSetStockViewCompanyDetails()
        {
            try
            {
                // Created once and then reused; the back-click event is subscribed only when the
                // control is made, so repeated calls add no duplicate handlers.
                if (UCStockViewCompanyDetails == null)
                {
                    UCStockViewCompanyDetails = new UCCompanyDetails();
                    StockViewCoreData.OnBackClicked += new UCDetailScripOnBackClickHandler(UCStockViewCompanyDetails_OnBackClicked);
                    UCCompanyDetails.OnAddCurrentTickData += new OnAddCurrentTickDataHandler(CompanyDetailPanel_OnAddCurrentTickData);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(global::TradeTiger.StringTable.Get(32019), ex);
            }
        }

        internal void InitSetViewDashBoard()
        {
            try
            {
                // The dashboard control and its bulk-order handler are created only once. Later
                // calls only reload the stock-view data, so the handler is never attached twice.
                if (UcStockViewDashBoard == null)
                {
                    UcStockViewDashBoard = new UCStockBoard();
                    StockViewCoreData.Reference.InitializeStockViewData();
                    UcStockViewDashBoard.OnDashBoardScriptListRequest =
                        new OnPlaceBulkOrderHandler(AddScripsIntoBulkOrder);
                }
                else
                {
                    StockViewCoreData.Reference.InitializeStockViewData();
                }
            }

            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(global::TradeTiger.StringTable.Get(31954), ex);
            }
        }

        /// <summary>
        /// The stock board's scrips asked into a bulk order (its OnDashBoardScriptListRequest): the bulk order window opens
        /// with them.
        /// </summary>
        private void AddScripsIntoBulkOrder(OrderInfo orderInfo, System.Collections.Generic.List<OrderInfo> orderList)
        {
            ShowBulkOrderWindow(orderInfo, orderList, true, false);
        }

        private void UCStockViewCompanyDetails_OnBackClicked()
        {
            try
            {
                // If the left panel is not loaded, its service instance is created first so
                // LoadToolWindow has something to show.
                if (MainWindow.Reference.IsToolWindowLoaded("STKVW_LFT_PANEL"))
                {
                    var isToolWindowLoaded = MainWindow.Reference.LoadToolWindow("STKVW_LFT_PANEL", true);
                }
                else
                {
                    MainWindow.Reference.ExecuteServicesUsingNewInstance("STKVW_LFT_PANEL", "");
                    var isToolWindowLoaded = MainWindow.Reference.LoadToolWindow("STKVW_LFT_PANEL", true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// A company details chart asks for the current tick of its scrip: the scrip's feed is subscribed for the
        /// stock view, so its ticks come.
        /// </summary>
        private void CompanyDetailPanel_OnAddCurrentTickData(GraphKey graphKey)
        {
            MarketWatchItem scrip = new MarketWatchItem { ScripCode = graphKey.ScripCode, Exchange = graphKey.Exchange };
            FeedServerExchanges.SubscribeUnsubscribeScrip(new System.Collections.Generic.List<MarketWatchItem> { scrip }, true, Constants.TTModules.StockView);
        }
    }
}
