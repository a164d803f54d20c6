/*
 * Handles main-window menu clicks that open the option chain, switch chart linking modes and
 * launch order entry windows. Most handlers read the selected item of the market watch recorded in
 * Constants.LastFocusedMarketWatch, keep it in the shared field it, and pass its exchange and
 * scrip code on. The graph handlers keep static flags in Constants and the context menu's check
 * marks in step through chained assignments. Turning on one link mode clears the others, so at
 * most one mode is left checked by these handlers. Each order handler does nothing unless
 * Constants.IsNewOrderControl is true, and then calls LaunchOrderWindow with a fixed set of side,
 * order type and product type values.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.SpanCalculator;
using System.Timers;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Chart;
using System.IO.Compression;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.BulkOrder;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.MarketDepth;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region "Private Callback"

        #endregion "private Callback"
        #region "Event Handler for Menu"
        /// <summary>
        /// Option chain menu click: To create option chain
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemOptionChain_Click(object sender, RoutedEventArgs e)
        {
            // Any exception thrown while looking up the market watch or building the request is
            // logged, not rethrown, so a failed click leaves the UI as it was.
            try
            {
                // The new layout path skips both the login check and the lookup of the selected
                // scrip below; OptionChain_NewLayout gets only this window.
                if (Global.UserSettings.Reference.IsNewOptionChainLayout == true)
                {
                    OptionChain_NewLayout(this);
                }
                else
                {
                    // The login prompt appears only when the cash, derivative, currency and
                    // commodity statuses are all Offline. Being logged in to any single segment is
                    // enough to continue.
                    if (GetTradeStatus == Constants.TradeStatus.Offline && GetDerivativeTradeStatus == Constants.TradeStatus.Offline && GetCurrencyTradeStatus == Constants.TradeStatus.Offline && GetCommodityTradeStatus == Constants.TradeStatus.Offline)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(Constants.LOGIN_FIRST_A_LITTLE, Constants.STR_ERROR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                    // When focus is not on a normal market watch, it is not reassigned here and
                    // keeps whatever value an earlier handler left in it.
                    if (Constants.IsFocusNormalMarketWatch)
                    {
                        if (Constants.LastFocusedMarketWatch != string.Empty)
                        {
                            it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                        }
                    }
                    // All three checks must pass before a request is built; if any fails the click
                    // ends silently with no message.
                    if (it != null)
                    {
                        if (it.ScripCode != null)
                        {
                            if (it.ToString() != null)
                            {
                                // The request is built from the same focused market watch control
                                // whose selected item was just read, so the option chain matches
                                // the highlighted row.
                                MarketWatchControl getMarketWatchUserControlInfo = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch);
                                iw = ProcessEventHandler.GetInstance().GetOptionChainRequestFromGridSelectedNode(getMarketWatchUserControlInfo);
                                OpenAdvanceOptionChain(iw);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Error(ex.ToString());
            }
        }
        private void SmartOption_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the option chain menu, only GetTradeStatus is checked here. The smart option
            // chain is refused whenever it is Offline, whatever the other segments' statuses are.
            if (GetTradeStatus != Constants.TradeStatus.Offline)
            {
                SmartOptionChainRequest();
            }
            else
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(Constants.LOGIN_FIRST_A_LITTLE);
            }
        }
        #region "EzyOption"
        #endregion
        #region "Graph Methods"

        private void mnuItem360GraphicalView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each chained assignment stores the value in the static flag and then copies it
                // to the menu item's check mark, so the two cannot drift apart. The 360 view turns
                // graphical view on and clears all three link modes.
                contextMenu.mnuItem360GraphicalView.IsChecked = Constants.isGraphicalViewby360 = true;
                contextMenu.mnuItemGraphicalView.IsChecked = Constants.isGraphicalView = true;
                contextMenu.mnuItemGraphLinkByScrip.IsChecked = Constants.isEnabledGraphLinkByScrip = false;
                contextMenu.mnuItemGraphLinkByPeriod.IsChecked = Constants.isEnabledGraphLinkByPeriod = false;
                contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = false;
                // The same selected scrip lookup as the option chain handler. With no valid
                // selection, the flags above stay set but no graph is opened.
                if (Constants.IsFocusNormalMarketWatch)
                {
                    if (Constants.LastFocusedMarketWatch != string.Empty)
                    {
                        it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                    }
                }
                if (it != null)
                {
                    if (it.ScripCode != null)
                    {
                        if (it.ToString() != null)
                        {
                            string selectedScripName = it.ToString();

                            // Opens a graph for the selected scrip's exchange and code. The third
                            // argument is false here and in the exchange handler.
                            TradeTigerClient.Reference.InvokeGraph(it.Exchange, it.ScripCode, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Error(ex.ToString());
            }
        }

        /// <summary>
        /// To start or stop graph link by period
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemGraphLinkByPeriod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu's check state picks the branch. Unchecked means period linking is being
                // turned on, checked means it is being turned off.
                if (contextMenu.mnuItemGraphLinkByPeriod.IsChecked == false)
                {
                    // The header switches to the stop text so that the next click reads as turning
                    // the link off.
                    contextMenu.mnuItemGraphLinkByPeriod.IsChecked = Constants.isEnabledGraphLinkByPeriod = true;
                    contextMenu.mnuItemGraphLinkByPeriod.Header = StaticConstants.LINK_TYPE_PERIOD_STOP;
                    // The link value is pushed before the other modes are cleared, and
                    // linkgraphPeriod runs only after every other flag is false.
                    linkTWGraph(StaticConstants.LINK_VALUE_PERIOD);

                    // Period linking does not need a selected scrip, so unlike exchange linking it
                    // never rolls back.
                    contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = false;
                    contextMenu.mnuItemGraphLinkByExchange.Header = StaticConstants.LINK_TYPE_EXCHANGE;
                    contextMenu.mnuItemGraphLinkByScrip.IsChecked = Constants.isEnabledGraphLinkByScrip = false;
                    contextMenu.mnuItemGraphLinkByScrip.Header = StaticConstants.LINK_TYPE_SCRIP;
                    contextMenu.mnuItem360GraphicalView.IsChecked = Constants.isGraphicalViewby360 = false;
                    linkgraphPeriod();
                }
                else
                {
                    // Turning off only resets this mode. The other modes were already cleared when
                    // this one was turned on, so linking ends at none.
                    contextMenu.mnuItemGraphLinkByPeriod.IsChecked = Constants.isEnabledGraphLinkByPeriod = false;
                    contextMenu.mnuItemGraphLinkByPeriod.Header = StaticConstants.LINK_TYPE_PERIOD;
                    linkTWGraph(StaticConstants.LINK_VALUE_NONE);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Error(ex.ToString());
            }
        }

        /// <summary>
        /// To start or stop graph link by exchange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemGraphLinkByExchange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exchange linking is turned on before the selected scrip is checked. A graph must
                // then open for the mode to stay on, or it is undone below.
                if (contextMenu.mnuItemGraphLinkByExchange.IsChecked == false)
                {
                    contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = true;
                    contextMenu.mnuItemGraphLinkByPeriod.IsChecked = Constants.isEnabledGraphLinkByPeriod = false;
                    contextMenu.mnuItemGraphLinkByScrip.IsChecked = Constants.isEnabledGraphLinkByScrip = false;
                    contextMenu.mnuItem360GraphicalView.IsChecked = Constants.isGraphicalViewby360 = false;
                    contextMenu.mnuItemGraphLinkByExchange.Header = StaticConstants.LINK_TYPE_EXCHANGE_STOP;
                    // Period and scrip headers are reset after the link value is set, so whichever
                    // mode was active before shows its start text again.
                    linkTWGraph(StaticConstants.LINK_VALUE_EXCHANGE);

                    contextMenu.mnuItemGraphLinkByPeriod.Header = StaticConstants.LINK_TYPE_PERIOD;
                    contextMenu.mnuItemGraphLinkByScrip.Header = StaticConstants.LINK_TYPE_SCRIP;

                    // Same focused market watch lookup as the other handlers. If focus is
                    // elsewhere, the earlier value of it decides whether a graph opens.
                    if (Constants.IsFocusNormalMarketWatch)
                    {
                        if (Constants.LastFocusedMarketWatch != string.Empty)
                        {
                            it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                        }
                    }
                    if (it != null)
                    {
                        if (it.ScripCode != null)
                        {
                            if (it.ToString() != null)
                            {
                                string selectedScripName = it.ToString();
                                TradeTigerClient.Reference.InvokeGraph(it.Exchange, it.ScripCode, false);
                                // Returning here is the only way the exchange link stays enabled.
                                // Every other path falls through to the rollback.
                                return;
                            }
                        }
                    }
                    // The rollback resets the flag and header and switches graph linking back
                    // to none.
                    contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = false;
                    contextMenu.mnuItemGraphLinkByExchange.Header = StaticConstants.LINK_TYPE_EXCHANGE;
                    linkTWGraph(StaticConstants.LINK_VALUE_NONE);
                }
                else
                {
                    // Turning off resets only the exchange flag and header and sets the link value
                    // to none.
                    contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = false;
                    contextMenu.mnuItemGraphLinkByExchange.Header = StaticConstants.LINK_TYPE_EXCHANGE;
                    linkTWGraph(StaticConstants.LINK_VALUE_NONE);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Error(ex.ToString());
            }
        }

        /// <summary>
        /// To start or stop graph link by scrip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemGraphLinkByScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (contextMenu.mnuItemGraphLinkByScrip.IsChecked == false)
                {
                    // Scrip linking is allowed only when more than one graph is open. With zero or
                    // one graph the click changes no flag, header or link value.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count() > 1)
                    {
                        contextMenu.mnuItemGraphLinkByPeriod.IsChecked = Constants.isEnabledGraphLinkByPeriod = false;
                        contextMenu.mnuItemGraphLinkByPeriod.Header = StaticConstants.LINK_TYPE_PERIOD;
                        contextMenu.mnuItemGraphLinkByExchange.IsChecked = Constants.isEnabledGraphLinkByExchange = false;
                        contextMenu.mnuItemGraphLinkByExchange.Header = StaticConstants.LINK_TYPE_EXCHANGE;
                        // The scrip flag is set only after period and exchange are cleared and
                        // their headers reset, keeping a single active mode.
                        contextMenu.mnuItemGraphLinkByScrip.IsChecked = Constants.isEnabledGraphLinkByScrip = true;
                        contextMenu.mnuItemGraphLinkByScrip.Header = StaticConstants.LINK_TYPE_EXCHANGE_SCRIP_STOP;
                        // The link value is set before the 360 view flag is cleared and before any
                        // graph is opened for the selected scrip.
                        linkTWGraph(StaticConstants.LINK_VALUE_SCRIP);
                        contextMenu.mnuItem360GraphicalView.IsChecked = Constants.isGraphicalViewby360 = false;
                        if (Constants.IsFocusNormalMarketWatch)
                        {
                            if (Constants.LastFocusedMarketWatch != string.Empty)
                            {
                                it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                            }
                        }
                        if (it != null)
                        {
                            if (it.ScripCode != null)
                            {
                                if (it.ToString() != null)
                                {
                                    // This overload takes five extra arguments after the scrip
                                    // code, all false or null. A graph opens only if the focused
                                    // market watch has a valid selection.
                                    TradeTigerClient.Reference.InvokeGraph(it.Exchange, it.ScripCode, false, false, false, false, null, null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Turning off does not check the graph count. Scrip linking can be stopped
                    // even after graphs have been closed down to one.
                    contextMenu.mnuItemGraphLinkByScrip.IsChecked = Constants.isEnabledGraphLinkByScrip = false;
                    contextMenu.mnuItemGraphLinkByScrip.Header = StaticConstants.LINK_TYPE_SCRIP;
                    linkTWGraph(StaticConstants.LINK_VALUE_NONE);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Error(ex.ToString());
            }
        }
        #endregion
        #region "Order Side Menu related Methods"

        private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            // Every order handler below is gated on IsNewOrderControl, so with it false each click
            // does nothing. The first two string arguments are always empty and the
            // fourth-from-last flag is false.
            if (Constants.IsNewOrderControl == true)
            {
                // A plain buy opens as a regular market order, while the matching sell handler
                // uses a regular limit order.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.REGULAR_MARKET_ORDER, Global.AdvOrderType.NEW_ORDER, Global.ProductType.NORMAL, false);
            }
        }

        private void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // A plain sell opens with a regular limit order and NORMAL product, with the short
                // sell flag false.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.REGULAR_LIMIT_ORDER, Global.AdvOrderType.NEW_ORDER, Global.ProductType.NORMAL, false);
            }
        }

        private void mnuItemShortSell_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // Short sell differs from plain sell only in the third argument, which is true
                // here and false in every other order handler.
                LaunchOrderWindow(this, "", "", true, Global.BuySellType.SELL, Constants.IgOrderType.REGULAR_LIMIT_ORDER, Global.AdvOrderType.NEW_ORDER, Global.ProductType.NORMAL, false);
            }
        }

        private void mnuBuyEMF_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // EMF orders pair BUY_EMF with the SMARTF1 product type and a NEW_ORDER advanced
                // type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_EMF, Global.AdvOrderType.NEW_ORDER, Global.ProductType.SMARTF1, false);
            }
        }

        private void mnuSellEMF_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // The sell EMF variant uses the same product and advanced type as the buy one and
                // changes only the side and order type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_EMF, Global.AdvOrderType.NEW_ORDER, Global.ProductType.SMARTF1, false);
            }
        }

        private void mnuBuyBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // BigTradePlus uses the BIGTRADE advanced type with NRML product, not NEW_ORDER as
                // the regular and EMF handlers use.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_BIGTRADEPLUS, Global.AdvOrderType.BIGTRADE, Global.ProductType.NRML, false);
            }
        }

        private void mnuSellBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // Matches the buy BigTradePlus call except for the SELL side and SELL_BIGTRADEPLUS
                // order type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_BIGTRADEPLUS, Global.AdvOrderType.BIGTRADE, Global.ProductType.NRML, false);
            }
        }

        private void mnuBuyBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // The trailing stop loss variant has its own advanced type, BIGTRADEPLUSTSL, and
                // still uses NRML product.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_BIGTRADEPLUSTSL, Global.AdvOrderType.BIGTRADEPLUSTSL, Global.ProductType.NRML, false);
            }
        }

        private void mnuSellBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // Matches the buy trailing variant except for the side and order type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_BIGTRADEPLUSTSL, Global.AdvOrderType.BIGTRADEPLUSTSL, Global.ProductType.NRML, false);
            }
        }

        private void mnuBuyMax_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // Max orders use the MIS product type with a NEW_ORDER advanced type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_MAX, Global.AdvOrderType.NEW_ORDER, Global.ProductType.MIS, false);
            }
        }

        private void mnuSellMax_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // Matches the buy Max call except for the SELL side and SELL_MAX order type.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_MAX, Global.AdvOrderType.NEW_ORDER, Global.ProductType.MIS, false);
            }
        }
        #endregion
        #endregion
    }
}
