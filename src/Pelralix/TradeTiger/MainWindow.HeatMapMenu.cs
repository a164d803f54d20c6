/*
 * Handles the main window's market-watch menu, grid and quick-order buttons. Each handler reads
 * the market watch named by Constants.LastFocusedMarketWatch from
 * TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection, or the docked window
 * that is active, and acts on it. The ten buy/sell buttons first set the shared flag
 * Constants.IsOrdTypeRb, then pick one of two order paths based on Constants.IsNewOrderControl:
 * IgOrderWindow when it is set, LaunchOrderWindow otherwise. Both paths check the connection and
 * server readiness first, then send the request according to the Tag of the active dock window.
 * Every handler catches its own exceptions and logs them, so a failure never reaches the WPF
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using System.Net.Sockets;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Windows.Input;
using Microsoft.Web.WebView2;
using Microsoft.Web.WebView2.Core;
using System.Security.Cryptography;
using Microsoft.Win32;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region MarketWatchHeatmap functionality


        #endregion

        /// <summary>
        /// Opens a heatmap of the focused market watch. Any open tool window whose key is the
        /// heatmap prefix plus the market watch name is removed before the new one is built. If the
        /// name is not in DicMarketWatchCollection, the indexer throws and the catch only logs it.
        /// </summary>
        private void mnuItemHeatap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or whitespace-only name means no market watch has had focus, so no
                // heatmap is built.
                if (Constants.LastFocusedMarketWatch == null)
                    return;
                if (Constants.LastFocusedMarketWatch.Trim().Length <= 0)
                    return;
                string toolWndKey = AppConstants.TOOLWND_KEY_HEATMAP + Constants.LastFocusedMarketWatch;
                if (dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    var toolWnd = dockSiteMain.ToolWindows[toolWndKey];
                    // The window is removed rather than reused, so repeated clicks leave at most
                    // one heatmap window under this key.
                    bool res = dockSiteMain.ToolWindows.Remove(toolWnd);
                }
                MarketWatchControl marketWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                // By default the heatmap shows the control's plain item list.
                List<MarketWatchItem> mktItems = marketWatchControl.LMarketWatchItem;
                // When the band optimizer holds at least one entry, the items come from
                // GetMarketWatchItemList instead of LMarketWatchItem.
                if (marketWatchControl.MarketWatchBandOptimizer != null)
                {
                    if (marketWatchControl.MarketWatchBandOptimizer.Count > 0)
                    {
                        mktItems = marketWatchControl.GetMarketWatchItemList();
                    }
                }
                // HeatmapCount is post-incremented, so each heatmap gets a unique caption. If the
                // count is 3, this window is named "Heatmap~3" and the next one "Heatmap~4". The
                // trailing 0 and null are passed through to CreateHeatMapToolWindow unchanged.
                CreateHeatMapToolWindow("Heatmap~" + (TradeTigerClient.Reference.FeedServerExchanges.HeatmapCount++), TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].Caption, mktItems, 0, null);
                // The window state is managed under toolWndKey, the prefix-plus-name key checked
                // above, not under the "Heatmap~" name.
                GlobalMethods.ManageWindowState(this, toolWndKey, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("mnuItemHeatap_Click", ex);
            }
        }

        #region grid event

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // e is checked for null because this handler may also be called directly in code,
            // without a routed event.
            UtilityFunctions.LoadMarketWatchScrip(this);
            if (e != null) e.Handled = true;
        }

        /// <summary>
        /// Opens the Excel import tool window, creating the shared import scrip list on first use.
        /// </summary>
        private void Import_click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The import component is only initialized while ImportScripList is still null, so
                // later clicks reuse the same list.
                if (TradeTigerClient.Reference.ImportScripList == null)
                {
                    InitializePelraLixFreedomImport();
                }
                // SetIsReadOnly runs on every open, not just the first, so the read-only setting
                // is applied again each time the window is shown.
                PelraLixFreedomImport.SetIsReadOnly(TradeTigerClient.Reference.ImportScripList, "ImportScripList");
                LaunchToolWindowContent(this, AppConstants.EXCEL_IMPORT);
                GlobalMethods.ManageWindowState(this, AppConstants.EXCEL_IMPORT, true);
                if (e != null) e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Convert.ToString(ex));
            }

        }

        /// <summary>
        /// Passes true to SetMarketWatchFontSize on the focused market watch. FontDecrease_Click
        /// passes false. Both do nothing if no market watch is registered under
        /// LastFocusedMarketWatch.
        /// </summary>
        private void FontIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ContainsKey is checked before the indexer so a missing market watch is skipped
                // quietly instead of going through the catch.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    MarketWatchControl marketWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                    if (marketWatchControl != null)
                        marketWatchControl.SetMarketWatchFontSize(true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// The counterpart of FontIncrease_Click: same lookup and guards, with false passed to
        /// SetMarketWatchFontSize.
        /// </summary>
        private void FontDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    MarketWatchControl marketWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                    if (marketWatchControl != null)
                        marketWatchControl.SetMarketWatchFontSize(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Convert.ToString(ex));
            }

        }

        /// <summary>
        /// Deletes rows from the focused market watch grid. The trailing cache is cleared only for
        /// a normal market watch.
        /// </summary>
        private void RemoveScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    MarketWatchControl marketWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                    if (Constants.IsFocusNormalMarketWatch)
                    {
                        marketWatchControl.ClearTrailingCache();
                    }
                    // Whether any rows are selected decides what chkUnchkSelectAllMarketWatchItems
                    // receives: false for no selection, true otherwise. It is called before
                    // DeleteSelectedRowsFromGrid, so the delete acts on the selection state it
                    // leaves.
                    if (marketWatchControl.gridControl.SelectedItems.Count == 0)
                        chkUnchkSelectAllMarketWatchItems(false);
                    else
                        chkUnchkSelectAllMarketWatchItems(true);
                    marketWatchControl.DeleteSelectedRowsFromGrid();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Convert.ToString(ex));
            }
            // This sits outside the try, so the event is marked handled even when the removal
            // throws and is logged.
            e.Handled = true;
        }

        #endregion

        #region Quick Buttons Sell/Buy

        /// <summary>
        /// The ten quick-order handlers all follow the same pattern. IsOrdTypeRb is false for the
        /// Offer/Bid buttons and true for the Market buttons. With the new order control, the
        /// Market buttons pass IsPendingOrder true and IgOrderType.Regular. The Offer/Bid buttons
        /// pass false and a type that matches their side and product. This one sends a NORMAL sell
        /// with IgOrderType.Sell.
        /// </summary>
        private void HOffer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsOrdTypeRb is a shared static flag. It is set before the order window opens so
                // that whatever reads it afterwards sees the value for this button.
                Constants.IsOrdTypeRb = false;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Sell, ProductType.NORMAL, false, false, Constants.IgOrderType.Sell);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Sell);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Market sell, NORMAL product. With the new control it is sent as a pending Regular order.
        /// The legacy path receives the same Sell trade type as HOffer_Click, so there only
        /// IsOrdTypeRb tells the two apart.
        /// </summary>
        private void HMarket_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = true;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Sell, ProductType.NORMAL, false, true, Constants.IgOrderType.Regular);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Sell);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }
        /// <summary>
        /// Buy, NORMAL product, with IgOrderType.Buy. The legacy path uses OrderTradeType.Buy.
        /// </summary>
        private void HBid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = false;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.NORMAL, false, false, Constants.IgOrderType.Buy);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Buy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Market buy, NORMAL product. Pending and Regular with the new control; the legacy path
        /// uses OrderTradeType.Buy.
        /// </summary>
        private void HMarketBid_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = true;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.NORMAL, false, true, Constants.IgOrderType.Regular); 
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Buy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Sell with ProductType.BTST and IgOrderType.BtSell. The legacy path uses
        /// OrderTradeType.Btsell.
        /// </summary>
        private void HOfferBM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = false;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Sell, ProductType.BTST, false, false, Constants.IgOrderType.BtSell);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Btsell);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Market sell with ProductType.BTST, pending Regular with the new control. The legacy path
        /// uses Btsell, the same as HOfferBM_Click.
        /// </summary>
        private void HMarketBM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = true;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Sell, ProductType.BTST, false, true, Constants.IgOrderType.Regular);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Btsell);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Buy with ProductType.BTST and IgOrderType.BtBuy. The legacy path uses
        /// OrderTradeType.Btbuy.
        /// </summary>
        private void HBidSM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = false;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.BTST, false, false, Constants.IgOrderType.BtBuy);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Btbuy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Market buy with ProductType.BTST, pending Regular with the new control. The legacy path
        /// uses Btbuy.
        /// </summary>
        private void HMarketSM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = true;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.BTST, false, true, Constants.IgOrderType.Regular);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Btbuy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Buy, NORMAL product, with the IsAmo argument true and IgOrderType.Buy. The legacy path
        /// uses OrderTradeType.Amobuy.
        /// </summary>
        private void HBidSAM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = false;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.NORMAL, true, false, Constants.IgOrderType.Buy);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Amobuy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        /// <summary>
        /// Market buy with IsAmo true, pending Regular with the new control. The legacy path uses
        /// Amobuy.
        /// </summary>
        private void HMarketSAM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Constants.IsOrdTypeRb = true;
                if (Global.Constants.IsNewOrderControl)
                {
                    IgOrderWindow(AdvOrderType.REGULAR, BuySellType.Buy, ProductType.NORMAL, true, true, Constants.IgOrderType.Regular);
                }
                else
                {
                    LaunchOrderWindow(Constants.OrderTradeType.Amobuy);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            { Logger.Logger.Log(Convert.ToString(ex)); }
        }

        #endregion Quick Buttons Sell/Buy

        #region OrderWindow

        /// <summary>
        /// Legacy order path. The request only goes ahead once the connection check passes and
        /// Constants.IsServerReady is true. The Tag of the active dock window then decides whether
        /// an order window opens, the alert-to-trade window opens, or nothing happens.
        /// </summary>
        private void LaunchOrderWindow(Constants.OrderTradeType TradetradeType)
        {
            try
            {
                // If the connection check fails, the method returns without any message of its
                // own.
                if (!TradeTigerClient.Reference.ValidateInternetConnection(0))
                    return;
                if (!Constants.IsServerReady)
                {
                    // While the server is not ready, the user only sees an information box and no
                    // order window is opened. The result is not used.
                    MessageBox.MessageBoxResult result = MessageBox.Show(AppConstants.ORDER_SERVER_NOT_READY, Constants.MessageBoxCaption, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information);
                }
                else
                {
                    string linkname = String.Empty;
                    string ToolWindowKey = String.Empty;
                    if (dockSiteMain.ActiveWindow != null)
                    {

                        // linkname holds the active window's Tag and is the main input for the
                        // routing below. Convert.ToString turns a null Tag into an empty string,
                        // so the StartsWith calls that follow get a non-null value.
                        linkname = Convert.ToString(dockSiteMain.ActiveWindow.Tag);
                    }
                    else
                    {
                        if (tabbedMdiContainer.SelectedItem != null)
                        {
                            ToolWindowKey = Convert.ToString(dockSiteMain.ActiveWindow.Tag);
                        }
                    }
                    // For heatmap windows, linkname is cleared and the same Tag is moved into
                    // ToolWindowKey, so the comparisons below see a heatmap's Tag only through
                    // ToolWindowKey.
                    if (linkname.StartsWith(AppConstants.TOOLWND_KEY_HEATMAP) || linkname.StartsWith(AppConstants.TOOLWND_KEY_MARKETWATCH_HEATMAP))
                    {
                        linkname = string.Empty;
                        if (dockSiteMain.ActiveWindow != null)
                        {
                            ToolWindowKey = Convert.ToString(dockSiteMain.ActiveWindow.Tag);
                        }
                    }
                    // From the Excel import window, an order window opens only if at least one
                    // market watch exists and a normal market watch has focus. Otherwise the click
                    // does nothing.
                    if ((Convert.ToString(linkname) == AppConstants.EXCEL_IMPORT) || (Convert.ToString(ToolWindowKey) == AppConstants.EXCEL_IMPORT))
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0 && Global.Constants.IsFocusNormalMarketWatch)
                        {
                            TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.NORMAL, TradetradeType);
                        }
                    }
                    else if ((Convert.ToString(linkname) == AppConstants.FEATURE_LINK_STOCKIDEAS) || (Convert.ToString(ToolWindowKey) == AppConstants.FEATURE_LINK_STOCKIDEAS))
                    {
                        // From the stock-ideas feature window, the alert-to-trade tool window
                        // opens instead of an order window, provided there is at least one scrip
                        // in total.
                        if (TradeTigerClient.Reference.FeedServerExchanges.GetTotalScripsCount() > 0)
                        {
                            LaunchToolWindowContent(this, AppConstants.TOOLWND_KEY_ALERTTRADE);
                            GlobalMethods.ManageWindowState(this, AppConstants.TOOLWND_KEY_ALERTTRADE, true);
                        }
                    }
                    else
                    {
                        // Any other active window, including none, opens a NORMAL order window
                        // with the requested trade type.
                        TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.NORMAL, TradetradeType);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log("Docking_DocumentActivated " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// New order path, used when Constants.IsNewOrderControl is set. Its guards and routing
        /// match LaunchOrderWindow, with two more routes: the research stock-ideas and
        /// strategy-view windows place the order through UCStockIdeas.Placeorder. advanceOrderType
        /// and productType are only passed on the MarketWatchOrder routes. orderType is only passed
        /// on the Placeorder routes.
        /// </summary>
        private void IgOrderWindow(AdvOrderType advanceOrderType, BuySellType buySellType, ProductType productType, Boolean IsAmo = false, Boolean IsPendingOrder = false, Constants.IgOrderType orderType = Constants.IgOrderType.Regular)
        {
            try
            {
                if (!TradeTigerClient.Reference.ValidateInternetConnection(0))
                    return;
                if (!Constants.IsServerReady)
                {
                    MessageBox.MessageBoxResult result = MessageBox.Show(AppConstants.ORDER_SERVER_NOT_READY, Constants.MessageBoxCaption, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information);
                }
                else
                {
                    string linkname = String.Empty;
                    string ToolWindowKey = String.Empty;
                    if (dockSiteMain.ActiveWindow != null)
                    {

                        linkname = Convert.ToString(dockSiteMain.ActiveWindow.Tag);
                    }
                    else
                    {

                        if (tabbedMdiContainer.SelectedItem != null)
                        {
                            ToolWindowKey = Convert.ToString(dockSiteMain.ActiveWindow.Tag);

                        }
                    }
                    // As in LaunchOrderWindow, a heatmap Tag is moved from linkname to
                    // ToolWindowKey before the comparisons.
                    if (linkname.StartsWith(AppConstants.TOOLWND_KEY_HEATMAP) || linkname.StartsWith(AppConstants.TOOLWND_KEY_MARKETWATCH_HEATMAP))
                    {
                        linkname = string.Empty;
                        if (dockSiteMain.ActiveWindow != null)
                        {
                            ToolWindowKey = Convert.ToString(dockSiteMain.ActiveWindow.Tag);

                        }
                    }
                    if ((Convert.ToString(linkname) == AppConstants.EXCEL_IMPORT) || (Convert.ToString(ToolWindowKey) == AppConstants.EXCEL_IMPORT))
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0 && Global.Constants.IsFocusNormalMarketWatch)
                        {
                            // The fourth argument is always false here. IsAmo and IsPendingOrder
                            // are passed through exactly as the button sent them.
                            TradeTigerClient.Reference.MarketWatchOrder(advanceOrderType, buySellType, productType, false, IsAmo, IsPendingOrder);
                        }
                    }
                    else if ((Convert.ToString(linkname) == AppConstants.FEATURE_LINK_STOCKIDEAS) || (Convert.ToString(ToolWindowKey) == AppConstants.FEATURE_LINK_STOCKIDEAS))
                    {
                        // Stock-ideas feature windows open alert-to-trade instead of placing an
                        // order, and only when at least one scrip exists.
                        if (TradeTigerClient.Reference.FeedServerExchanges.GetTotalScripsCount() > 0)
                        {
                            LaunchToolWindowContent(this, AppConstants.TOOLWND_KEY_ALERTTRADE);
                            GlobalMethods.ManageWindowState(this, AppConstants.TOOLWND_KEY_ALERTTRADE, true);
                        }
                    }
                    else if ((Convert.ToString(linkname) == Constants.RESEARCH_STOCK_IDEAS) || (Convert.ToString(ToolWindowKey) == Constants.RESEARCH_STOCK_IDEAS))
                    {
                        // Research stock-ideas windows place the order through UCStockIdeas, using
                        // the side, IgOrderType and AMO flag. The product type and pending flag
                        // are not passed on this route.
                        TradeTigerClient.Reference.UCStockIdeas.Placeorder(buySellType, orderType, IsAmo, false);
                    }
                    else if ((Convert.ToString(linkname) == AppConstants.TOOLWND_KEY_STRATEGYVIEW) || (Convert.ToString(ToolWindowKey) == AppConstants.TOOLWND_KEY_STRATEGYVIEW))
                    {
                        // Strategy-view windows use the same UCStockIdeas.Placeorder call, with
                        // the same arguments as the research stock-ideas route.
                        TradeTigerClient.Reference.UCStockIdeas.Placeorder(buySellType, orderType, IsAmo, false);
                    }
                    else
                    { 
                        // Every other window, including no active window, places the order through
                        // MarketWatchOrder, the same call as the Excel import route but without
                        // its market-watch checks.
                        TradeTigerClient.Reference.MarketWatchOrder(advanceOrderType, buySellType, productType, false, IsAmo, IsPendingOrder);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log("Docking_DocumentActivated " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

    }
}
