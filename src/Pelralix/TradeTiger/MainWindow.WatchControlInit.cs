using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        internal void InitializeMarketWatchControl()
        {
            // Creates a new control on every call; handlers are attached only to this instance,
            // and any earlier instance keeps its own subscriptions.
            this.iu = new MarketWatchControl();
            this.iu.OnMouseUpOnMarketWatch +=
                new MarketWatchControl.MouseUpOnMarketWatchHandler(mktWatchControl_OnMouseUpOnMarketWatch);
            this.iu.OnSingleScripRemoved +=
                new MarketWatchControl.OnSingleScripRemovedHanlder(mktWatchControl_OnSingleScripRemoved);
            this.iu.OnMultipleScripRemoved += new MarketWatchControl.OnMultipleScripRemovedHanlder(mktWatchControl_OnMultipleScripRemoved);
            this.iu.OnMarketWatchAction += new MarketWatchControl.OnMarketWatchBuySellHanlder(mktWatchControl_OnMarketWatchBuySell);
            this.iu.OnAddInMarketWatch += new MarketWatchControl.OnAddInMarketWatchHandler(mktWatchControl_OnAddInMarketWatch);
            this.iu.OnSingleScripAdded += new MarketWatchControl.OnSingleScripAddedHanlder(mktWatchControl_OnSingleScripAdded);
            this.iu.OnKeyPressedOnMarketWatch += new MarketWatchControl.OnKeyPressedOnMarketWatchHandler(mktWatchControl_OnKeyPressedOnMarketWatch);

            this.iu.OnEnableDisableOnMarketWatch +=
                new MarketWatchControl.EnableDisableOnMarketWatch(mktWatchControl_OnEnableDisableOnMarketWatch);
            this.iu.OnLoadScripShortCut += new MarketWatchControl.OnLoadScripShortCutHandler(mktWatchControl_OnLoadScripShortCutKey);
            // The newer buy/sell event is routed to the same handler as OnMarketWatchAction, so
            // both paths share one order flow.
            this.iu.OnMarketWatchActionNew +=
                new MarketWatchControl.OnMarketWatchBuySellHanlderNew(
                    mktWatchControl_OnMarketWatchBuySell);
            this.iu.OnScripAddedAfterSorting += new MarketWatchControl.OnScripAddedAfterSortingHanlder(mktWatchControl_OnScripAddedAfterSorting);

            this.iu.OnExcelOrderPush += new MarketWatchControl.OnExcelOrder(MktWatchControl_OnExcelOrder);
        }

        private void OnDynamicNewsSymbolUpdated(Global.Constants.NewsNeventsModuleType newsType, MarketWatchItem mktWatchItem)
        {
            Reference.UpdateDynamicNewsSymbolInMarketWatch(newsType, mktWatchItem);
        }

        public void OnUpdateDynamicNewsSybmolInMarketWatch(Global.Constants.NewsNeventsModuleType newsType, Global.Constants.DownloadType downloadType, List<MarketWatchItem> mktitems = null)
        {
            // Invoke blocks the calling thread until the delegate has run on the UI thread, so the
            // watch list is updated before this method returns; downloadType is not used here.
            Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                AddDynamicNewsDataToMarketWatch(mktitems, newsType);
            }));
        }

        /// <summary>
        /// Refreshes indices for the given exchange after a scrip is added to a sorted watch list.
        /// </summary>
        void mktWatchControl_OnScripAddedAfterSorting(string exchange)
        {
            ManipulateIndices.GetInstance().RefreshIndicesForDynamicScrip(exchange);
        }
    }
}
