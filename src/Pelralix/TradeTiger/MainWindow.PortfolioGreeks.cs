using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Window = System.Windows.Window;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's handlers of a portfolio greeks watch's events (hooked by CreateBlankPortFwatchWindow):
    /// loadscripfun and portfwatchControl_OnSingleScripAdded, which hand on to the program's add scrip pane and feed, and
    /// PortfolioWatchControl_OnLoadPortfolioScrips, which InstantiatePortFolioGreekWatch hooks.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A watch's add of scrips (OnloadAddScrip): the add scrip pane opens for the portfolio greeks watch, and its picks
        /// come back to the watch (TradeTigerClient.AddScripControl_OnAddScrip).
        /// </summary>
        private void loadscripfun(object shortcutkey)
        {
            TradeTigerClient.Reference.ShowAddScripWindow(Constants.TTModules.PortFolioGreeksWatch.ToString());
        }

        /// <summary>
        /// A scrip added in a watch (OnSingleScripAdded: the exchange, the scrip code, the exchange again and the contract's
        /// name): the watch is listed for the scrip's ticks on its exchange, as an advance option chain for its scrips, and
        /// the scrip's feed is subscribed.
        /// </summary>
        private void portfwatchControl_OnSingleScripAdded(object sender, string strPriceDivisor, string strFeedToken, string strExchangeType, string scripcode)
        {
            try
            {
                FeedServerExchanges feedServerExchanges = TradeTigerClient.Reference.FeedServerExchanges;
                List<MarketWatchItem> listMarketWatchItems = new List<MarketWatchItem>();
                listMarketWatchItems.Add(new MarketWatchItem() { Exchange = strExchangeType, Token = strFeedToken, ScripCode = strFeedToken, ScripName = scripcode });
                feedServerExchanges.FeedExchangeOf(strExchangeType).AddRemovePortFolioGreeksWatchList(strFeedToken, ((PortFolioGreeksWatchControl)sender).ToolWindowKey, true);
                feedServerExchanges.SubscribeUnsubscribeScrip(listMarketWatchItems, true, Constants.TTModules.PortFolioGreeksWatch);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// A portfolio list loaded in the focused watch (OnLoadPortfolioScrips): the watch holds each scrip's quantity and
        /// takes the scrips into its portfolio grid as picked ones.
        /// </summary>
        private void PortfolioWatchControl_OnLoadPortfolioScrips(List<PortFolioGreeksWatchControl.MarketWatchItemWithQty> marketWatchItem)
        {
            PortFolioGreeksWatchControl watch;
            if (!TradeTigerClient.Reference.FeedServerExchanges.DicPortFGreeksWatchCollection.TryGetValue(Constants.LastFocusedPortfGreeksWatch, out watch))
            {
                return;
            }
            foreach (PortFolioGreeksWatchControl.MarketWatchItemWithQty item in marketWatchItem)
            {
                watch.kGreeksTokenvQty[Convert.ToInt32(item.ScripCode)] = Convert.ToInt32(Utility.StringToDouble(item.qty));
            }
            PortFolioGreeksWatchControl.gr = watch.gridPortfolio;
            watch.LoadInstrumentsToMarketWatch(marketWatchItem.Select(item => new MarketWatchItem { Exchange = item.ExchangeShortName, Token = item.ScripCode, ScripCode = item.ScripCode, ScripName = item.ScripName }).ToList());
        }
    }
}
