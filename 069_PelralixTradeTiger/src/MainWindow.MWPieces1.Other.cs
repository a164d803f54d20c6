using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Application = System.Windows.Application;
using Control = System.Windows.Controls.Control;
using Cursors = System.Windows.Input.Cursors;
using Keys = System.Windows.Forms.Keys;
using MessageBox = System.Windows.MessageBox;
using System.Collections;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using Pelralix.TradeTiger.IgniteScanner;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using Pelralix.TradeTiger.Indices;
using System.Windows.Markup;
using System.Text;
using System.Windows.Interop;
using System.Windows.Media;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Chart;
using Microsoft.Windows.Controls;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.SheruAmibroker;
using System.Speech.Synthesis;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Research;
using System.Windows.Forms;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using System.Security.Cryptography.X509Certificates;
using Pelralix.TradeTiger.MFAddScrip;
using System.Management;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Global.DFT;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using Microsoft.Web.WebView2.Core;
using static System.Net.Mime.MediaTypeNames;
using Clipboard = System.Windows.Clipboard;
using Rectangle = System.Windows.Shapes.Rectangle;
using Color = System.Windows.Media.Color;
using MenuItem = System.Windows.Controls.MenuItem;
using Password = System.Windows.Controls.PasswordBox;
using System.ServiceModel.Channels;
using CustomMessageBoxWin = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS;
using WebLinks = Pelralix.TradeTiger.Links.WebLinks;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        private void MFMarketWatch_OnRowMouseUp(object sender, MFMarketDepthEventArgs args, MouseButtonEventArgs evt)
        {
            try
            {
                // A left click opens the scheme graph for the scheme selected in the last-focused
                // MF watch. It does nothing if that watch is no longer registered or the scheme
                // code is empty.
                if (evt.ChangedButton == MouseButton.Left)
                {
                    if (args.IsSchemeSelected)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                        {
                            string schemeCode = string.Empty;
                            schemeCode = Convert.ToString(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SelectedSchemeCode);
                            GraphKey graphKeyMapDetails = new GraphKey();
                            graphKeyMapDetails.GraphType = Constants.GRAPH_TYPE_MF_SCHEME;
                            graphKeyMapDetails.GraphId = schemeCode;
                            graphKeyMapDetails.Title = Constants.MF_SCHEME_TITLE;
                            if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphType))
                            {
                                if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphId))
                                {
                                    Utility.OpenGraphWindow(MainProcess.Reference, graphKeyMapDetails.GraphType, graphKeyMapDetails.GraphId, false, false, false, false, null, null);
                                }
                            }
                        }
                    }
                }
                if (evt.ChangedButton == MouseButton.Right)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                    {
                        MFMarketWatchControl mfControl = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                        if (mfControl != null)
                        {
                            if (mfControl.gridView1.ShowHorizontalLines)
                            {
                                contextMenu.mnuItemMFShowGridLine.Header = Constants.HIDE_GRID_LINES;
                            }
                            else
                            {
                                contextMenu.mnuItemMFShowGridLine.Header = Constants.SHOW_GRID_LINES;
                            }
                            // Buy, SIP and Flexi SIP are offered only when the grid has visible
                            // rows and a focused data row. A negative handle means no data row is
                            // focused.
                            if (mfControl.gridControl1.VisibleRowCount == 0 || mfControl.gridView1.FocusedRowHandle < 0)
                            {
                                contextMenu.mnuItemBuyScheme.IsEnabled = false;
                                contextMenu.mnuItemSIP.IsEnabled = false;
                                contextMenu.mnuItemFlexiSIP.IsEnabled = false;
                            }
                            else
                            {
                                contextMenu.mnuItemBuyScheme.IsEnabled = true;
                                contextMenu.mnuItemSIP.IsEnabled = true;
                                contextMenu.mnuItemFlexiSIP.IsEnabled = true;
                            }
                        }
                    }
                }
                // This runs after every mouse-up, whichever button was used.
                ribbonMain.SelectedItem = aan;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// A double click takes the scheme code from the event args, not from the control's
        /// selection, and honours the request to open a new window.
        /// </summary>
        private void MFMarketWatch_OnRowDoubleClicked(object sender, MFMarketDepthEventArgs args, MouseButtonEventArgs evt)
        {
            try
            {
                if (evt.ChangedButton == MouseButton.Left)
                {
                    if (args.IsSchemeSelected)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                        {
                            GraphKey graphKeyMapDetails = new GraphKey();
                            graphKeyMapDetails.GraphType = Constants.GRAPH_TYPE_MF_SCHEME;
                            graphKeyMapDetails.GraphId = args.SchemeCode;
                            graphKeyMapDetails.Title = Constants.MF_SCHEME_TITLE;
                            if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphType))
                            {
                                if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphId))
                                {
                                    Utility.OpenGraphWindow(MainProcess.Reference, graphKeyMapDetails.GraphType, graphKeyMapDetails.GraphId, args.OpenInNewWindow, false, false, false, null, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        void ProcessBulkOrder(List<OrderInfo> orders)
        {
            try
            {
                // The first order's segment selects the order API for the whole batch, so every
                // order in the list is expected to share that segment. An empty list throws here,
                // and the catch only logs it.
                IOrderAPI currentOrder = configureOrderForExchange(orders[0].OrderSegment.ToString());

                OrderWindowControl(currentOrder.BulkOrder(orders));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        private void ProcessBulkOrderRequest(BulkOrderRequestCommodity objBulkOrderRequest)
        {
            try
            {
                // Only direct and app users can send bulk orders, and an empty list is ignored.
                if (objBulkOrderRequest.Orders.Count > 0)
                {
                    if (Constants.UserTypeVal == Constants.UserType.USER_TYPE_DIRECT || Constants.UserTypeVal == Constants.UserType.USER_TYPE_APP)//DIRECT OR APP USER
                    {
                        // The batch is processed only when this is called from a thread other than
                        // the dispatcher's. It is marshalled there synchronously with Invoke.
                        // Called on the dispatcher thread, the request is not processed.
                        if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)//Thread Check
                        {
                            Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                ProcessBulkOrder(objBulkOrderRequest.Orders);
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// Validation and placement must run on the UI thread. From another thread both calls are
        /// marshalled with a blocking Invoke and the method returns after they finish.
        /// </summary>
        private void ProcessSingleItemOfBulkOrder(TTAPIBulkOrder obj)
        {
            if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)//Thread Check
            {
                Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    obj.ValidateBulkOrder();
                    obj.NormalCoveredOrder();
                }));
                return;
            }
            obj.ValidateBulkOrder();
            bool? isOrderPlaced = obj.NormalCoveredOrder();
        }

        /// <summary>
        /// Returns true only when every check passes. The first failing rule sets ErrorMessage and
        /// stops, so the order of the checks decides which message the user sees.
        /// </summary>
        public bool OrderValidation(out string ErrorMessage, OrderInfo orderItm, string exchange, string orderType, Object scripmaster)
        {
            try
            {
                ErrorMessage = string.Empty;
                if (orderItm.DisclosedQty == 0)
                {
                    orderItm.DisclosedQty = 0;
                }
                // A zero session id is rejected before anything else, so checks on an order never
                // run without a session.
                if (Constants.SessionID == 0)
                {
                    ErrorMessage = Constants.INVALID_SESSION_ID;
                    return false;
                }
                if (orderItm.Quantity == 0)
                {
                    ErrorMessage = Constants.OrderRequestMessage.BRK_QUANTITY_ZERO;
                    return false;
                }
                if (exchange != null)
                {
                    // Each exchange code is checked against its own trading-status flag. A code
                    // not listed here skips the market-open check.
                    switch (exchange)
                    {
                        case Constants.N:
                        case Constants.NSE:
                            if (Constants.TRADE_STATUS != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.BSE:
                        case Constants.NC:
                            if (Constants.TRADS_STATUS_BSE != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.BSE_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NDXC:
                        case Constants.NDX:
                            if (Constants.TRADS_STATUS_NDX != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NDX_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NCOM:
                        case Constants.NCX:
                            if (Constants.TRADS_STATUS_NCX != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NCX_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NCOMC:
                        case Constants.NCXC:
                            if (Constants.TRADS_STATUS_NCXC != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NCXC_MARKET_CLOSED;
                                return false;
                            }
                            break;
                    }
                }
                CommScripMaster commScripMaster = null;
                DerScripMaster derRefObj = null;
                // A scrip master is required. If its runtime type does not match the exchange, the
                // cast throws, and the catch below returns BRK_ORDERREQUEST_FAILED instead of a
                // specific message.
                if (scripmaster != null)
                {
                    if (exchange.ToUpper() == Constants.N || exchange.ToUpper() == Constants.NC)
                    {
                        CashScripMaster refObj = (CashScripMaster)scripmaster;
                    }
                    else if (exchange.ToUpper() == Constants.NDX)
                    {
                        derRefObj = (DerScripMaster)scripmaster;
                    }
                    else if (exchange.ToUpper() == Constants.NCX || exchange.ToUpper() == Constants.NCXC)
                    {
                        commScripMaster = (CommScripMaster)scripmaster;
                    }
                }
                else
                {
                    ErrorMessage = Constants.OrderRequestMessage.BRK_SCRIPMASTER_NULL;
                    return false;
                }
                if (orderItm.Quantity != 0)
                {
                    if (orderItm.DisclosedQty != 0)
                    {
                        // Integer division sets the floor for the disclosed quantity at one tenth
                        // of the quantity, rounded down. A quantity of 95 gives 95 / 10 = 9, so a
                        // disclosed quantity of 8 is rejected and 9 passes. A disclosed quantity
                        // of zero skips every disclosed-quantity check.
                        if (orderItm.Quantity / 10 > orderItm.DisclosedQty)
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY;
                            return false;
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (string.Compare(exchange.ToUpper(), Constants.NDX, true) == 0)
                    {
                        if (orderItm.DisclosedQty != 0)
                        {
                            // For the NDX segment the disclosed quantity must also be a whole
                            // number of market lots and no more than the quantity. With a lot of
                            // 50 and a quantity of 500, a disclosed 75 fails on the lot and 600
                            // fails on the quantity. The lot test runs only when a DerScripMaster
                            // was cast above.
                            if (orderItm.Quantity / 10 > orderItm.DisclosedQty || (derRefObj != null && orderItm.DisclosedQty % derRefObj.MARKET_LOT > 0) || orderItm.DisclosedQty > orderItm.Quantity)
                            {
                                ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY_ZERO;
                                return false;
                            }
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (orderItm.DisclosedQty != 0)
                    {
                        // This applies to every exchange: the disclosed quantity must lie between
                        // quantity / 10 (rounded down) and the quantity itself.
                        if (orderItm.Quantity / 10 > orderItm.DisclosedQty || orderItm.DisclosedQty > orderItm.Quantity)
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY_TEN_PERC;
                            return false;
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (string.Compare(exchange.ToUpper(), Constants.NCXC, true) == 0 || string.Compare(exchange.ToUpper(), Constants.NCX, true) == 0)
                    {
                        if (commScripMaster != null)
                        {
                            // For NCX and NCXC the quantity must be an exact multiple of the
                            // market lot. A lot of 100 accepts 300 and rejects 250. The lot size
                            // is appended to the message so the user sees the required step.
                            if (orderItm.Quantity % commScripMaster.LotSize != 0)//MARKET_LOT
                            {
                                ErrorMessage = Constants.OrderRequestMessage.BRK_QTY_NOT_EQUAL_MARKETLOT + commScripMaster.LotSize.ToString();
                                return false;
                            }
                        }
                    }
                }
                // For order types L and G the trigger may not be below the price. The check runs
                // only when both values are non-zero and the price is positive, so market-style
                // orders with a zero price pass.
                if (orderType.ToUpper() == Constants.L || orderType.ToUpper() == Constants.G)
                {
                    if (Convert.ToDouble(orderItm.TriggerPrice) != 0 && Convert.ToDouble(orderItm.Price) != 0 && Convert.ToDouble(orderItm.Price) > 0)//CHECK
                    {
                        if (Convert.ToDouble(orderItm.TriggerPrice) < Convert.ToDouble(orderItm.Price))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_TRIGGER_PRICE_LT_PRICE;
                            return false;
                        }
                    }
                }
                // For SL, M and MCX the rule is reversed: the trigger may not exceed the price,
                // under the same non-zero guard.
                if (orderType.ToUpper() == Constants.SL || orderType.ToUpper() == Constants.M || orderType.ToUpper() == Constants.MCX)
                {
                    if (Convert.ToDouble(orderItm.TriggerPrice) != 0 && Convert.ToDouble(orderItm.Price) != 0 && Convert.ToDouble(orderItm.Price) > 0)//CHECK
                    {
                        if (Convert.ToDouble(orderItm.TriggerPrice) > Convert.ToDouble(orderItm.Price))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_TRIGGER_PRICE_GT_PRICE;
                            return false;
                        }
                    }
                }

                if (exchange.ToUpper() == Constants.NCX || exchange.ToUpper() == Constants.NCXC)
                {
                    if (orderItm.ExpiryDtVal != null)
                    {
                        // The expiry is read as day/month/year and rebuilt as one year-month-day
                        // number, so it can be compared as an integer. A value without two '/'
                        // separators throws here and ends in the generic failure message.
                        string[] dateStatus = orderItm.ExpiryDtVal.Split('/');
                        string dates = dateStatus[2] + dateStatus[1] + dateStatus[0];
                        if (Utility.IsExpiryDateToday(exchange.ToUpper(), Convert.ToInt32(dates)))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_EXPIRYDATE_NOT_TODAY;
                            return false;
                        }
                    }
                    else
                    {
                        ErrorMessage = Constants.OrderRequestMessage.BRK_EXPIRYDATE_EMPTY;
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
                ErrorMessage = Constants.OrderRequestMessage.BRK_ORDERREQUEST_FAILED;
                return false;
            }
        }

        public int MessengerTop()
        {
            // ActualHeight is rounded to the nearest whole number, with halves going to the even
            // neighbour: 120.5 gives 120 and 121.5 gives 122. Convert.ToInt16 throws
            // OverflowException above 32767.
            return Convert.ToInt16(this.iq.ActualHeight);
        }

        /// <summary>
        /// This method will call when a scrip is removed from a marketwatch.
        /// </summary>
        /// <param name="sender">MarketWatchControl from which the scrip is removed</param>
        /// <param name="toolWindowKey">Key of that marketwatch</param>
        /// <param name="exchangeCode">Exchange code</param>
        /// <param name="token">Scrip token</param>
        private void RemoveScripFromMarketWatch(object sender, string toolWindowKey, string exchangeCode, string token)
        {
            try
            {
                List<string> marketWatchKeys = null;
                FeedExchange exchange = null;
                MarketWatchItem addedItem;
                switch (exchangeCode)
                {
                    case "NC":
                        exchange = Constants.GlobalData.FeedServerExchanges.NCExchange;
                        break;
                    case "BC":
                        exchange = Constants.GlobalData.FeedServerExchanges.BCExchange;
                        break;
                    case "NF":
                        exchange = Constants.GlobalData.FeedServerExchanges.NFExchange;
                        break;
                    case "RN":
                        exchange = Constants.GlobalData.FeedServerExchanges.RNExchange;
                        break;
                    case "BF":
                        exchange = Constants.GlobalData.FeedServerExchanges.BFExchange;
                        break;
                    case "MX":
                        exchange = Constants.GlobalData.FeedServerExchanges.MXExchange;
                        break;
                    case "RM":
                        exchange = Constants.GlobalData.FeedServerExchanges.RMExchange;
                        break;
                    case "NX":
                        exchange = Constants.GlobalData.FeedServerExchanges.NXExchange;
                        break;
                }
                if (exchange != null)
                {
                    // Read the watch list for this token before unsubscribing it from this window,
                    // because the emptiness check below decides whether the whole exchange feed
                    // for the token is dropped.
                    marketWatchKeys = exchange.ScripInMarketWatch[token];
                    exchange.UpdateScripInMarketWatch(token, toolWindowKey, false);
                    if (marketWatchKeys != null)
                    {
                        marketWatchKeys.Remove(toolWindowKey);
                    }
                    // Runs even when the lookup gave null, so a token with no watch list lands in
                    // the catch below and neither the exchange entry nor the feed subscription is
                    // removed.
                    if (marketWatchKeys.Count == 0)
                    {
                        // This was the last market watch holding the token, so its entry is
                        // dropped and an unsubscribe request is sent (the false flag) through the
                        // same call that subscribes.
                        exchange.ScripInMarketWatch.Remove(token);
                        // Only the exchange code and token are set, since the unsubscribe call is
                        // keyed on these two values.
                        MarketWatchItem removedItem = new MarketWatchItem();
                        removedItem.ExchangeCode = exchangeCode;
                        removedItem.Token = token;
                        GlobalMethods.AddScripsInMarketWatch(Constants.GlobalData.FeedServerExchanges, removedItem, false, Constants.TTModules.MarketWatch);
                    }
                }
                // The shared added-items list holds one entry per exchange and token across all
                // market watches, so it is kept while any other window still shows the scrip.
                addedItem = Constants.TotalMktWatchAddedItems.FirstOrDefault(x => x.ExchangeCode == exchangeCode && x.Token == token);
                if (addedItem != null)
                {
                    int count = 0;
                    // The window the scrip was just removed from is skipped by reference, so its
                    // items are not counted whether or not the removal has reached them yet.
                    foreach (MarketWatchControl marketWatch in Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection.Values)
                    {
                        if ((object)marketWatch != sender)
                        {
                            // Null rows are filtered out first. The match is on token alone, so
                            // the same token under a different exchange also keeps the shared
                            // entry alive.
                            if (marketWatch.marketWatchItems.Where(x => x != null).FirstOrDefault(x => x.Token == token) != null)
                            {
                                count++;
                                // One other holder is enough, so the scan stops at the first
                                // match.
                                break;
                            }
                        }
                    }
                    if (count == 0)
                    {
                        Constants.TotalMktWatchAddedItems.Remove(addedItem);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccured("RemoveScripFromMarketWatch(Error ArgumentOutOf Range)..." + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("RemoveScripFromMarketWatch..." + ex.Message);
            }
        }

        private void UpdateMarketWatchUIData(MarketWatchControl mw, List<MarketWatchItem> marketWatchItems, string currentMarketWatchName, bool isOdinAddFromMenuBar = false, bool isLKOIAddFromMenuBar = false)
        {

            try
            {
                // The default path adds the items to this window's grid and then relabels its tool
                // window. The menu-bar path instead registers each token with its exchange and
                // subscribes the feed.
                if (isOdinAddFromMenuBar == false)
                {

                    // Items are added before the header is touched, so a failure here skips the
                    // relabel and goes to the catch.
                    GlobalMethods.AddScripsInCurrentMarketWatch(Constants.GlobalData.FeedServerExchanges, mw, marketWatchItems, true, false, isLKOIAddFromMenuBar);
                    // Tool window headers are UI objects, so a call from a feed or worker thread
                    // is sent to the UI dispatcher. Only the UI-thread branch also sets the
                    // snapshot and pending-order flag.
                    if (Thread.CurrentThread == this.Dispatcher.Thread)
                    {
                        if (dockSiteMain.ToolWindows[mw.ToolWindowKey] != null)
                        {
                            // Windows whose name contains the official marker get a fixed
                            // market-watch and file prefix in front of the name. All others show
                            // the name as given.
                            if (mw.DiffMWName.Contains(Constants.TT_Official))
                            {
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                            }
                            else
                            {
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = currentMarketWatchName;
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = currentMarketWatchName;
                            }
                        }
                        // VisibleRowCount is never negative, so this always sets the flag to true,
                        // even for an empty grid.
                        if (mw.gridControl.VisibleRowCount >= 0)
                        {
                            this.IsMarketWatchSnapShotAndPendingOrderVisible = true;
                        }
                        else
                        {
                            this.IsMarketWatchSnapShotAndPendingOrderVisible = false;
                        }
                    }
                    else
                    {
                        // Queued and not awaited, so the header may change after this method has
                        // returned.
                        System.Windows.Threading.DispatcherOperation dispatcherOperation = Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                        {
                            if (dockSiteMain.ToolWindows[mw.ToolWindowKey] != null)
                            {
                                if (mw.DiffMWName.Contains(Constants.TT_Official))
                                {
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                }
                                else
                                {
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = currentMarketWatchName;
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = currentMarketWatchName;
                                }
                            }
                        });
                    }
                }
                else if (isOdinAddFromMenuBar && marketWatchItems != null)
                {
                    if (marketWatchItems.Count != 0)
                    {
                        foreach (MarketWatchItem item in marketWatchItems)
                        {
                            // Convert.ToInt32 throws on a token that is not numeric. The outer
                            // catch then drops every item after it, and no feed subscription is
                            // sent for any of them.
                            if (Convert.ToInt32(item.Token) >= 0)
                            {
                                FeedExchange exchange = null;
                                // An exchange code outside these eight leaves exchange null, so
                                // that item is not registered with any exchange but is still
                                // passed to the subscribe call below.
                                switch (item.ExchangeCode)
                                {
                                    case "NC":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NCExchange;
                                        break;
                                    case "BC":
                                        exchange = Constants.GlobalData.FeedServerExchanges.BCExchange;
                                        break;
                                    case "NF":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NFExchange;
                                        break;
                                    case "RN":
                                        exchange = Constants.GlobalData.FeedServerExchanges.RNExchange;
                                        break;
                                    case "BF":
                                        exchange = Constants.GlobalData.FeedServerExchanges.BFExchange;
                                        break;
                                    case "MX":
                                        exchange = Constants.GlobalData.FeedServerExchanges.MXExchange;
                                        break;
                                    case "RM":
                                        exchange = Constants.GlobalData.FeedServerExchanges.RMExchange;
                                        break;
                                    case "NX":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NXExchange;
                                        break;
                                }
                                if (exchange != null)
                                {
                                    exchange.UpdateScripInMarketWatch(item.Token, mw.ToolWindowKey, true);
                                }
                            }
                        }
                        // A single item uses the single-scrip call, and larger lists go out in one
                        // batch call. An empty list never gets here.
                        if (marketWatchItems.Count == 1)
                        {
                            GlobalMethods.AddScripsInMarketWatch(Constants.GlobalData.FeedServerExchanges, marketWatchItems[0], true, Constants.TTModules.MarketWatch);
                        }
                        else
                        {
                            GlobalMethods.AddScripsInMarketWatchUsingList(Constants.GlobalData.FeedServerExchanges, marketWatchItems, true, Constants.TTModules.MarketWatch);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);
            }
        }

        /// <summary>
        /// This method will use to call all scrip which we received from BUY_SELL MAKET DEPTH 
        /// </summary>
        /// <param name="e">Selected scrip object</param>
        /// <param name="MarketWatchActionType">a menubar action</param>
        private void SelectedScripMenuAction(OrderInfo e, Constants.MarketWatchAction MarketWatchActionType)
        {
            try
            {
                // Nothing is routed while the connection check fails, so no demo screen or order
                // form opens offline.
                if (!Constants.GlobalData.ValidateConnectivity())
                {
                    return;
                }
                if (e == null)
                {
                    return;
                }
                switch (MarketWatchActionType)
                {
                    case Constants.MarketWatchAction.BuyAction:
                    case Constants.MarketWatchAction.SellAction:
                    case Constants.MarketWatchAction.SquareOffAction:
                        // Buy, sell and square-off need full market-watch access, and without it
                        // only an information box is shown.
                        if (!GlobalMethods.ValidatesMarketWatchMenu())
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_CompleteTradeTigerFacility, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                        // Goes straight to order placement and skips the demo-user redirect the
                        // report actions below use.
                        Constants.GlobalData.sendOrder(e, true);
                        break;
                    case Constants.MarketWatchAction.PositionBookAction:
                        // Demo users with advance orders switched on see a demo report screen for
                        // a fixed segment in place of the real report. Each action below picks its
                        // own segment and screen.
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeNseFO, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.AdvanceSellOrderToolBarAction:
                    case Constants.MarketWatchAction.BSMenuStatus:
                    case Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            // The segment here comes from the selected scrip rather than a fixed
                            // value, and the advance order type and validation screen are passed
                            // along.
                            DemoTradeEvents(GlobalMethods.getOrderTypeForDemoTradeWindow(e), Constants.TT_AdvOrderType, Constants.TT_AdvOrdervalidation);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.TurnOverSummaryAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeRegularMCX, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.OrderBookAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeRegularNCDEX, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.TradeInformationAction:

                        // Opens warehouse information for this window and ignores the selected
                        // scrip.
                        GlobalMethods.WarehouseInformation(this);

                        break;
                    case Constants.MarketWatchAction.CashPositionBookAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeNseCash, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.AdvanceBuyOrderToolBarAction:
                        if (!GlobalMethods.ValidatesMarketWatchMenu())
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_CompleteTradeTigerFacility, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                        // Passes null sender and args, so the handler has to cope without them.
                        this.AdvanceOrder_Click(null, null);
                        break;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);

            }
        }

        /// <summary>
        /// This method will open the order entry window for the given buy or sell side.
        /// </summary>
        /// <param name="buySellType">Buy or sell</param>
        /// <param name="isQuickOrder">passed on to the order entry window</param>
        private void OpenIgniteOrder(BuySellType buySellType, bool isQuickOrder)
        {
            try
            {
                Constants.IgOrderType orderType;
                // Anything other than Buy is treated as a sell order.
                if (buySellType != BuySellType.Buy)
                {
                    orderType = Constants.IgOrderType.Sell;
                }
                else
                {
                    orderType = Constants.IgOrderType.Buy;
                }
                // Opens with no scrip preset, delivery product and no advance order type.
                GlobalMethods.OpenIgniteOrderWindow(this, "", "", isQuickOrder, buySellType, orderType, AdvOrderType.None, ProductType.Delivery, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);
            }
        }

        /// <summary>
        /// This method will open the admin report screen for a demo user.
        /// </summary>
        /// <param name="exchangeSegment">Exchange segment name</param>
        /// <param name="orderType">Order type</param>
        /// <param name="screenName">Screen to show</param>
        private void DemoTradeEvents(string exchangeSegment, string orderType, string screenName)
        {
            try
            {
                // The admin report window is opened first, so it is shown even when there is no
                // market watch to take a scrip from.
                this.OpenAdminReport_Click(null, null);
                if (Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection.Count < 1)
                {
                    return;
                }
                // Uses the last focused market watch's selected item, which throws (and is logged)
                // if that key is missing or nothing is selected.
                MarketWatchItem selectedItem = Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                Constants.GlobalData.AdminEventArgs = new AdminEventArgs();
                // The selected scrip's token is carried over only when its exchange matches the
                // requested segment. Otherwise only the segment is sent and the report opens
                // without a scrip.
                if (selectedItem.ExchangeCode != null && selectedItem.ExchangeCode == GlobalMethods.GetExchangeCode(exchangeSegment))
                {
                    Constants.GlobalData.AdminEventArgs.ExchangeCode = selectedItem.ExchangeCode;
                    Constants.GlobalData.AdminEventArgs.ExchangeSegment = exchangeSegment;
                    Constants.GlobalData.AdminEventArgs.Token = selectedItem.Token;
                }
                else
                {
                    Constants.GlobalData.AdminEventArgs.ExchangeCode = GlobalMethods.GetExchangeCode(exchangeSegment);
                    Constants.GlobalData.AdminEventArgs.ExchangeSegment = exchangeSegment;
                    Constants.GlobalData.AdminEventArgs.Token = null;
                }
                // Set here and again below, so both assignments must change together.
                Constants.GlobalData.AdminEventArgs.ScreenName = screenName;
                Constants.GlobalData.AdminEventArgs.Symbol = null;
                Constants.GlobalData.AdminEventArgs.Series = null;
                Constants.GlobalData.AdminEventArgs.OrderType = orderType;
                Constants.GlobalData.AdminEventArgs.ScreenName = screenName;
                Constants.GlobalData.AdminReportWindow.ShowReport(screenName, Constants.GlobalData.AdminEventArgs);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("DemoTradeEvents..." + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method will call to open+Send Data (selected scrip objects) toTradeEntryControl or keep that tradeform active.
        /// </summary>
        /// <param name="tradeEntryItems">selected scrip objects</param>
        /// <param name="MarketWatchActionType">a action that came from menubar</param>
        private void OpenTradeForm(OrderInfo tradeEntryItems, Constants.MarketWatchAction MarketWatchActionType)
        {
            try
            {

                // On a locked terminal the attempt is logged and only a successful unlock lets the
                // order form open.
                if (Constants.IsTerminalLocked)
                {
                    Constants.GlobalData.UpdateLogFile(Constants.TT_UnlockedTerminalToMoving);

                    if (!IsUnlockSucces)
                    {
                        return;
                    }

                }
                if (GlobalMethods.ValidatesMarketWatchMenu())
                {
                    // Routing is by the scrip's segment name: cash segments go to cash reports and
                    // derivative and commodity segments to F&O reports. Any other segment does
                    // nothing.
                    switch (GlobalMethods.getOrderTypeForDemoTradeWindow(tradeEntryItems))
                    {
                        case Constants.TT_ExchangeNseCashEx:
                        case Constants.TT_ExchangeNseCash:
                        case Constants.TT_ExchangeBseCash:
                        case Constants.TT_ExchangeBseCashEx:
                            // With the new cash report turned off, cash actions are silently
                            // ignored.
                            if (Constants.IsNewReport)
                            {
                                if (MarketWatchActionType == Constants.MarketWatchAction.AdvanceSellOrderToolBarAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.BSMenuStatus
                                    || MarketWatchActionType == Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction)
                                {
                                    // Order actions open the order book and then pass on the
                                    // scrip. The report shown depends on whether the
                                    // separate-windows setting is on.
                                    if (this.IsReportsAccessible())
                                    {
                                        Constants.GlobalData.OpenAdminDesktopScreen(ReportsName.CashOrderReport);
                                        if (Constants.UserSettings.ShowSeparateReportsWnd)
                                        {
                                            GlobalMethods.OpenCashReportsWindow(this, Constants.TT_AdmCashOrderBook, "");
                                            if (Constants.GlobalData.CashOrderRptWindow != null)
                                            {
                                                Constants.GlobalData.CashOrderRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                        else
                                        {
                                            GlobalMethods.OpenReportsWindow(this, Constants.TT_AdmHeadingCashOrderBook, ReportsName.CashOrderReport, "");
                                            if (Constants.GlobalData.AllCashRptWindow != null)
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                                else if (MarketWatchActionType == Constants.MarketWatchAction.CashPositionBookAction)
                                {
                                    // Position book actions open the cash position book first,
                                    // then hand it the scrip.
                                    this.OpenCashPositionBook(null, false);
                                    if (Constants.UserSettings.ShowSeparateReportsWnd)
                                    {
                                        if (Constants.GlobalData.CashNetPosRptWindow != null)
                                        {
                                            // Users who are not normal get the overload without
                                            // the action type.
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.CashNetPosRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.CashNetPosRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Constants.GlobalData.AllCashRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case Constants.TT_ExchangeNseFO:
                        case Constants.TT_ExchangeNseFOEx:
                        case Constants.TT_ExchangeBseFO:
                        case Constants.TT_JustFNO:
                        case Constants.TT_ExchangeRegularMCX:
                        case Constants.TT_ExchangeRegularMCXEx:
                        case Constants.TT_ExchangeRegularIRD:
                        case Constants.TT_ExchangeNseCurrency:
                        case Constants.TT_ExchangeRegularNCDEX:
                        case Constants.TT_ExchangeRegularNCDEXEx:
                        case Constants.TT_ExchangeBseCurrency:
                        case Constants.TT_ExchangeNseCurrencyEx:
                            // With the new F&O report turned off, derivative actions are silently
                            // ignored.
                            if (Constants.IsNewFOReport)
                            {
                                if (MarketWatchActionType == Constants.MarketWatchAction.AdvanceSellOrderToolBarAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.BSMenuStatus
                                    || MarketWatchActionType == Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction)
                                {
                                    if (this.IsReportsAccessible())
                                    {
                                        // The order report is logged before either window is
                                        // opened.
                                        Constants.GlobalData.SendReportLog(ReportsName.FOOrderReport, null);
                                        if (Constants.UserSettings.ShowSeparateReportsWnd)
                                        {
                                            GlobalMethods.OpenFOReportsWindow(this, Constants.TT_AdmFOOrderBook, "");
                                            if (Constants.GlobalData.FOOrderRptWindow != null)
                                            {
                                                Constants.GlobalData.FOOrderRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                        else
                                        {
                                            this.OpenDerivativesReportsWindow(Constants.TT_AdmHeadingFOOrderBook, ReportsName.FOOrderReport, "");
                                            if (Constants.GlobalData.AllDerivativesRptWindow != null)
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                                else if (MarketWatchActionType == Constants.MarketWatchAction.TurnOverSummaryAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.PositionBookAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.OrderBookAction)
                                {
                                    // The action is mapped to a numeric report indicator and
                                    // passed as text.
                                    this.OpenSpringReport(Convert.ToString(this.GetSpringModuleIndicator(MarketWatchActionType)), null, false);
                                    if (Constants.UserSettings.ShowSeparateReportsWnd)
                                    {
                                        if (Constants.GlobalData.TurnOverRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.TurnOverRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.TurnOverRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Constants.GlobalData.AllDerivativesRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // When market-watch access fails the user is told the feeds are unavailable.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_FeedsUnavailable, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);

            }
        }

        /// <summary>
        /// Opens the login panel as a fixed floating window, or reuses the existing panel with the
        /// same key. The shared login control is created once and then reused. Any open scanner
        /// panel is closed. Exceptions are logged and swallowed, so a failure leaves whatever state
        /// had already been set.
        /// </summary>
        public void CreateLoginToolWindow(string toolWndKey, bool activate)
        {
            try
            {

                if (ucLogin == null)
                    LoadLoginControl();

                // Tool windows are looked up by key in the main dock site's collection. A key
                // already present means the existing window is reused, not duplicated.
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    toolwndLoginNew = Docking.CreateToolWindow();
                    toolwndLoginNew.KeyUp += ToolWindow_KeyUp;
                    toolwndLoginNew.Key = toolWndKey;
                    toolwndLoginNew.Name = toolwndLoginNew.Key;
                    toolwndLoginNew.Content = ucLogin;
                    toolwndLoginNew.AllowClose = false;
                    // This location preference is set, but the call to InitializeFloatingWindow
                    // below supplies its own position.
                    toolwndLoginNew.FloatingWindowLocationPreference = new Point(350, 300);
                    toolwndLoginNew.MaxWidth = 950;
                    toolwndLoginNew.MaxHeight = 850;
                    toolwndLoginNew.MinHeight = 500;
                    toolwndLoginNew.MinWidth = 500;
                    toolwndLoginNew.Caption = "#LoginDetail";
                    toolwndLoginNew.DisplayPreviewWhenDragging = true;
                    toolwndLoginNew.CanClose = false;
                    toolwndLoginNew.CanAutoHide = false;
                    toolwndLoginNew.CanFloat = false;
                    toolwndLoginNew.CanDocumentHost = true;
                    toolwndLoginNew.CanDockAsDocument = false;
                    toolwndLoginNew.CanHide = false;
                    toolwndLoginNew.CanPin = false;
                    toolwndLoginNew.EnableShowContextMenu = false;
                    toolwndLoginNew.AutoHideEnabled = false;
                    dockSiteMain.ToolWindows.Add(toolwndLoginNew);
                    // The window is centred on the main window: a 380 x 350 box offset by half its
                    // size. For example, a 1280 x 800 main window gives an origin of (450, 235).
                    // This must come after the window is added to the collection.
                    toolwndLoginNew.InitializeFloatingWindow(new Point(Width / 2 - 190, Height / 2 - 165), new Size(380, 350));
                }
                else
                {
                    toolwndLoginNew = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    toolwndLoginNew.AutoHideEnabled = false;
                    toolwndLoginNew.Content = ucLogin;
                    toolwndLoginNew.Caption = "#LoginDetail";
                }

                // The scanner panel is closed whenever login is shown, so it cannot stay open
                // alongside the login screen.
                if (dockSiteMain.ToolWindows.ToolWindowExists(Constants.IGNITE_SCANNER_WINDOW))
                {
                    var isScanClose = Docking.CloseToolWindow(dockSiteMain.ToolWindows, dockSiteMain.ToolWindows.GetToolWindow(Constants.IGNITE_SCANNER_WINDOW));
                }
                // These steps run on both the create and reuse paths, so the control is
                // re-initialised every time login is shown.
                ScreenUtils.SetTradetigerTime(ucLogin);
                GlobalFn.SetLogInType(ucLogin, LoginType.ClassicOrNormalLogin);
                toolwndLoginNew.Activate(activate);
                // The flag is set after activation and before the screen is initialised, so code
                // that checks it during initialisation sees login as open.
                MainWindow.Reference.IsLoginWindowOpen = true;
                ScreenUtils.InitializeLoginScreen(ucLogin);
                
                // When IsLDAvailable is set, automatic server selection is forced on before the
                // dashboard configuration loads.
                if (Constants.IsLDAvailable)
                {
                    Constants.IsAutoServerSelection = true;
                }
                ScreenUtils.LoadDashBoardConfigration(this);
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the triggered-alert confirmation control in a floating-only panel, creating the
        /// control on first use.
        /// </summary>
        public void CreateATViewConfirmation(string toolWndKey)
        {
            try
            {
                // The control is held on the client instance, so every caller shares one
                // instance.
                if (TradeTigerClient.Reference.ucATViewConfirm == null)
                    TradeTigerClient.Reference.EnsureATViewConfirm();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                   
                    ToolAlertForScrip = Docking.CreateToolWindow();
                    ToolAlertForScrip.Content = TradeTigerClient.Reference.ucATViewConfirm;
                    ToolAlertForScrip.Key = toolWndKey;
                    ToolAlertForScrip.Name = toolWndKey;
                    // AnchorableDockModes.None keeps the panel floating. It cannot be docked into
                    // the layout.
                    ToolAlertForScrip.AllowDock = AnchorableDockModes.None;
                    ToolAlertForScrip.Caption = "#Triggered Alert";
                    dockSiteMain.ToolWindows.Add(ToolAlertForScrip);
                    ToolAlertForScrip.InitializeFloatingWindow(new Point(140, 150), new Size(950, 230));
                }
                else
                {
                    ToolAlertForScrip = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertForScrip.Content = TradeTigerClient.Reference.ucATViewConfirm; 
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the alert list panel. Both paths clear the current and archived alert collections
        /// before the content is attached, so the control starts from empty each time it opens.
        /// </summary>
        public void CreateAlertListWindow(string toolWndKey)
        {
            try
            {
                if (MainWindow.Reference.ucAlertList == null)
                    MainWindow.Reference.LoadAlertList();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolAlertList = Docking.CreateToolWindow();
                    AlertToTrade.OpenAlertList.colAlertList.Clear();
                    AlertToTrade.OpenAlertList.colAlertArchieve.Clear();
                    ToolAlertList.Content = MainWindow.Reference.ucAlertList;
                    ToolAlertList.Key = toolWndKey;
                    ToolAlertList.Name = toolWndKey;
                    ToolAlertList.AllowDock = AnchorableDockModes.None;
                    ToolAlertList.Caption = "#Alert List";
                    dockSiteMain.ToolWindows.Add(ToolAlertList);
                    // Roughly centred on the main window at 989 x 415. A 1280 x 800 window gives
                    // an origin of (190, 193). A main window narrower than 900 gives a negative X.
                    ToolAlertList.InitializeFloatingWindow(new Point((double)Width / 2 - 450, (double)Height / 2 - 207), new Size(989, 415));
                    AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertList);
                }
                else
                {
                    AlertToTrade.OpenAlertList.colAlertList.Clear();
                    AlertToTrade.OpenAlertList.colAlertArchieve.Clear();
                    ToolAlertList = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertList.Content = MainWindow.Reference.ucAlertList;
                    AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertList);
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the mentor report. Unlike most panels here it is docked as a tab in tabbedMdiContainer, not
        /// floated.
        /// </summary>
        public void CreateIgniteMentorWindow(string toolWndKey)
        {
            try
            {
                if ((MainWindow.Reference.ucIgniteMentor == null))
                    MainWindow.Reference.LoadIgniteMentorReport();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolIgniteMentorReport = Docking.CreateToolWindow();
                    ToolIgniteMentorReport.Content = MainWindow.Reference.ucIgniteMentor;
                    ToolIgniteMentorReport.Key = toolWndKey;
                    ToolIgniteMentorReport.Name = toolWndKey;
                    ToolIgniteMentorReport.AllowDock = AnchorableDockModes.None;
                    ToolIgniteMentorReport.Caption = "#Ignite Mentor Details";
                    dockSiteMain.ToolWindows.Add(ToolIgniteMentorReport);
                    Docking.DockToolWindow(ToolIgniteMentorReport, tabbedMdiContainer, Direction.Content);

                }
                else
                {
                    ToolIgniteMentorReport = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolIgniteMentorReport.Content = MainWindow.Reference.ucIgniteMentor;
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the alert group panel for the given alerts. The list is assigned before the window
        /// is created or reused, so the control always receives the latest grouping, including null
        /// if the caller passes null.
        /// </summary>
        public void CreateAlertGroupWindow(string toolWndKey, List<AlertList> objAlert)
        {
            try
            {
                if (MainWindow.Reference.ucAlertGroup == null)
                    MainWindow.Reference.LoadAlertGroup();
                MainWindow.Reference.ucAlertGroup.alertListGroupedByScrip = objAlert;

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolAlertGroup = Docking.CreateToolWindow();
                    ToolAlertGroup.Content = MainWindow.Reference.ucAlertGroup;
                    ToolAlertGroup.Key = toolWndKey;
                    ToolAlertGroup.Name = toolWndKey;
                    ToolAlertGroup.AllowDock = AnchorableDockModes.None;
                    ToolAlertGroup.Caption = "#Alert Group View";
                    ToolAlertGroup.AutoHideEnabled = false;
                    dockSiteMain.ToolWindows.Add(ToolAlertGroup);
                    ToolAlertGroup.InitializeFloatingWindow(new Point(140, 150), new Size(325, 225));
                }
                else
                {
                    ToolAlertGroup = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertGroup.Content = MainWindow.Reference.ucAlertGroup;
                }
                // The brush colours are applied on both paths, after the content is attached.
                AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertGroup);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the advanced market summary. It can optionally open on the IV scanner tab. A usage
        /// record is added every time, including when an existing panel is only reused. The
        /// isViaShortCut parameter is not read here.
        /// </summary>
        public void CreateAdvMarketSummaryToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false, bool isAdvIVScanner = false)
        {
            try
            {
                if (MainWindow.Reference.advMarketSummary == null)
                    MainWindow.Reference.LoadAdvancedMarketSummary();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolWndAdvMarketSummary = Docking.CreateToolWindow();
                    ToolWndAdvMarketSummary.KeyUp += ToolWindow_KeyUp;
                    ToolWndAdvMarketSummary.Content = MainWindow.Reference.advMarketSummary;
                    ToolWndAdvMarketSummary.Key = toolWndKey;
                    ToolWndAdvMarketSummary.Name = toolWndKey;
                    ToolWndAdvMarketSummary.AllowDock = AnchorableDockModes.None;
                    ToolWndAdvMarketSummary.Caption = "#ADVANCED MARKET SUMMARY";
                    dockSiteMain.ToolWindows.Add(ToolWndAdvMarketSummary);
                    // X is fixed at 270. Y is half the main window height minus 207. The size is
                    // 55% x 51% of the main window, so an 1800 x 1000 window gives 990 x 510.
                    ToolWndAdvMarketSummary.InitializeFloatingWindow(new System.Windows.Point((double)270,
                        (double)Height / 2 - 207), new System.Windows.Size((double)Width * 0.55, (double)Height * 0.51));
                }
                else
                {
                    ToolWndAdvMarketSummary = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolWndAdvMarketSummary.Content = MainWindow.Reference.advMarketSummary;
                }
                // The tab is selected after the content is attached, so it works on both the
                // create and reuse paths.
                if (isAdvIVScanner)
                {
                    MainWindow.Reference.advMarketSummary.SelectIVScannerTab();
                }

                AddLearnIconInHeader(ToolWndAdvMarketSummary, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                UATMarketSummary uatData = UATUtils.CreateUATMarketSummary();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Opens a DOCF panel, loading it from one of three sources: DOCF data passed in from a
        /// layout, a file, or defaults. Opening is refused once the DOCF collection reaches
        /// Constants.DOCFMaxCount. Returns the last DOCF tool window held by this class, which can
        /// be null or belong to an earlier panel when the limit is hit or an exception occurs.
        /// </summary>
        public ToolWindow CreateDOCFToolWindow(string toolWndKey, string sourceName, string layoutName = null, bool isViaShortCut = false, string filename = null, string WindowName = "", DOCFData DOCFDataObj = null)
        {
            try
            {
                DOCFView docfView;
                // The count check runs before wndDOCF creates a new view, so the limit is enforced
                // against the views that already exist.
                if (Format.DataGrid_GetItemCount(MainWindow.Reference.DOCFManager.DOCFCollection) < Constants.DOCFMaxCount)
                {
                    docfView = MainWindow.Reference.wndDOCF(toolWndKey);
                    // A layout restore supplies both layoutName and DOCFDataObj. Its data is
                    // copied into the view model, and the ActionWatch checkboxes are synced from
                    // the selected settings.
                    if (layoutName != null && DOCFDataObj != null)
                    {

                        docfView.WindowName = WindowName;
                        DOCFUtils.CopyDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, DOCFDataObj);
                        _log.Info("ActionWatch_" + Path.GetFileNameWithoutExtension(filename) + "_Started");

                        foreach (var setting in DOCFUtils.UpdateSelectedGXSettingDOCF(DOCFDataObj))
                        {
                            DOCFUtils.UpdateDOCFTableCheckBox(docfView, setting, docfView.ActionWatchGrid, DOCFConstants.ACTIONWATCH);
                        }
                        _log.Info("ActionWatch_" + Path.GetFileNameWithoutExtension(filename) + "_Completed");
                    }
                    else if (filename != null)
                    {
                        // The whole file is read just to check that it is non-empty. An empty file
                        // leaves the view at its defaults. A missing file throws, and the outer
                        // handler logs it.
                        if (File.ReadAllBytes(filename).Length > 0)
                        {
                            DOCFUtils.ByteToDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            DOCFUtils.LoadDOCFLayout(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            DOCFUtils.DOCFDataToControls(docfView);
                            DOCFUtils.LoadExpressionTableData(docfView);
                            // A clone of the freshly loaded data is kept, to compare against later
                            // edits.
                            docfView.LastDeserializedDOCFDataObj = DOCFUtils.CloneDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                        }
                    }
                }
                else
                {
                    // The warning shows the current count, which equals the limit at this point.
                    // For example, with a limit of 5 the message reads prefix + "5" + suffix.
                    var StrMsg = LanguageConstant.MSG_DOCF_NO_MORE_TO_TILE;
                    var MaxNoOfItem = Format.DataGrid_GetItemCount(MainWindow.Reference.DOCFManager.DOCFCollection);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult rsltMessageBoxResult = Format.CustomMessageBoxShow(StrMsg + MaxNoOfItem.ToString() + LanguageConstant.MSG_DOCF_MAX_COUNT_SUFFIX, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    // Returns early without creating a panel or adding a usage record.
                    return ToolWndDOCF;
                }

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolWndDOCF = Docking.CreateToolWindow();
                    ToolWndDOCF.KeyUp += ToolWindow_KeyUp;
                    ToolWndDOCF.Content = MainWindow.Reference.DOCFManager.DOCFCollection.GetItemFromKey(toolWndKey);
                    ToolWndDOCF.Key = toolWndKey;
                    ToolWndDOCF.Name = toolWndKey;
                    ToolWndDOCF.AllowDock = AnchorableDockModes.None;
                    ToolWndDOCF.Caption = "#DOCF Control";
                    // The view and the window reference each other through Tag. This link is set
                    // on both paths so either one can find the other.
                    if (docfView != null)
                    {
                        docfView.Tag = ToolWndDOCF;
                    }
                    ToolWndDOCF.Tag = docfView;
                    ToolWndDOCF.Unloaded += ToolWndDOCF_Unloaded;
                    ToolWndDOCF.Loaded += ToolWndDOCF_Loaded;
                    dockSiteMain.ToolWindows.Add(ToolWndDOCF);
                    ToolWndDOCF.InitializeFloatingWindow(new System.Windows.Point((double)140, (double)150), new System.Windows.Size((double)580, (double)520));
                }
                else
                {
                    ToolWndDOCF = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolWndDOCF.Content = MainWindow.Reference.DOCFManager.DOCFCollection.GetItemFromKey(toolWndKey);
                    ToolWndDOCF.Caption = "#DOCF Control";

                    if (docfView != null)
                    {
                        docfView.Tag = ToolWndDOCF;
                    }
                    ToolWndDOCF.Tag = docfView;
                }

                AddLearnIconInHeader(ToolWndDOCF, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                // This step is wrapped separately so that a failure syncing the checkboxes is
                // logged without stopping the panel from opening.
                try
                {
                    if (filename != null)
                    {
                        _log.Info("DOCFLayoutName_" + Path.GetFileNameWithoutExtension(filename) + "_Started");
                    }
                    // When no layout is given, the checkboxes are synced from the view's own view
                    // model, not from passed-in data.
                    if (layoutName == null)
                    {
                        foreach (var setting in DOCFUtils.UpdateSelectedGXSettingDOCF((DOCFViewModel)docfView.DataContext))
                        {
                            DOCFUtils.UpdateDOCFTableCheckBox(docfView, setting, docfView.ActionWatchGrid, DOCFConstants.ACTIONWATCH);
                        }
                        if (filename != null)
                        {
                            _log.Info("DOCFLayoutName_" + Path.GetFileNameWithoutExtension(filename) + "_Completed");
                        }
                        Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogWrite(Format.ExceptionFilter(ex));
                }



                // The source that opened the panel decides which expanders start open. Unknown
                // sources leave the expanders unchanged.
                if (sourceName != null)
                {
                    if (sourceName == LanguageConstant.ADV_MARKET_SUMMARY || sourceName == LanguageConstant.ADV_MARKET_SUMMARY_KEY)
                    {
                        docfView.ExpActionWatch.IsExpanded = true;
                        docfView.ExpTickQuery.IsExpanded = true;
                        docfView.ExpDOCF.IsExpanded = true;
                    }
                    else if (sourceName == LanguageConstant.MARKET_WATCH || sourceName == Constants.MARKET_WATCH_1)
                    {
                        docfView.ExpActionWatch.IsExpanded = false;
                        docfView.ExpTickQuery.IsExpanded = true;
                        docfView.ExpDOCF.IsExpanded = false;
                    }
                    else if (sourceName == LanguageConstant.IVSCANNER || sourceName == Constants.OPTION_CHAIN)
                    {
                        docfView.ExpActionWatch.IsExpanded = true;
                        docfView.ExpTickQuery.IsExpanded = false;
                        docfView.ExpDOCF.IsExpanded = false;
                    }
                }
                if (filename != null)
                {
                    ToolWndDOCF.Caption = LanguageConstant.DOCF_CONTROL + " " + Path.GetFileNameWithoutExtension(filename);
                    docfView.FileName = filename;
                }

                // Layout restores and the advanced summary open on tab 1, everything else on tab
                // 0. This overrides the tab chosen earlier in the method.
                if (layoutName != null || sourceName == LanguageConstant.ADV_MARKET_SUMMARY)
                {
                    Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                }
                else
                {
                    Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 0);
                }
                UATDyMarketSummary uatData = UATUtils.CreateUATDOCF();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCPTN_WHILE_LOADING, ex);
            }
            return ToolWndDOCF;
        }

        /// <summary>
        /// Opens the scanner. Mentor requests go to the scheduled-time view; otherwise the grid is
        /// set up for a scan. The scanner control is created lazily, but only on the create path;
        /// the reuse path assumes it already exists. The isViaShortCut parameter is not read here.
        /// </summary>
        public void CreateScannerToolWindow(string toolWndKey, bool isScan, bool isMentorScreen, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    if (MainWindow.Reference.ucScanner == null)
                        MainWindow.Reference.LoadIgniteScanner();

                    ToolWindowScanner = Docking.CreateToolWindow();
                    if (isMentorScreen)
                    {
                        MainWindow.Reference.ucScanner.ClickScheduledTime();
                    }
                    else
                    {
                        MainWindow.Reference.ucScanner.GridSettings(isScan);
                    }
                    ToolWindowScanner.KeyUp += ToolWindow_KeyUp;
                    ToolWindowScanner.Content = MainWindow.Reference.ucScanner;
                    ToolWindowScanner.Key = toolWndKey;
                    ToolWindowScanner.Name = toolWndKey;
                    ToolWindowScanner.AllowDock = AnchorableDockModes.None;
                    // The caption depends on whether a scanner account is in use. It is set on
                    // both paths so it tracks the current account.
                    ToolWindowScanner.Caption = CheckIsUsingScannerAccount() ? LanguageConstant.OPTIONS_SCANNER_TILE : Constants.IgniteScannerTitle;

                    MainWindow.Reference.ucScanner.MakeUATData();

                    dockSiteMain.ToolWindows.Add(ToolWindowScanner);
                    ToolWindowScanner.InitializeFloatingWindow(new Point(140, 150), new Size(850, 500));
                }
                else
                {
                    ToolWindowScanner = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    if (isMentorScreen)
                    {
                        MainWindow.Reference.ucScanner.ClickScheduledTime();
                    }
                    else
                    {
                        MainWindow.Reference.ucScanner.GridSettings(isScan);
                    }
                    MainWindow.Reference.ucScanner.MakeUATData();
                    // The scaling factor is reapplied only when an existing panel is reused.
                    MainWindow.Reference.ucScanner.ChangeScalingFactor();
                    ToolWindowScanner.Content = MainWindow.Reference.ucScanner;
                    ToolWindowScanner.Caption = CheckIsUsingScannerAccount() ? LanguageConstant.OPTIONS_SCANNER_TILE : Constants.IgniteScannerTitle;
                }

                AddLearnIconInHeader(ToolWindowScanner, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                UATScanner uatData = UATUtils.CreateUATScanner();
                uatData.IsIgniteUser = CheckIsUsingScannerAccount();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }

        }

        /// <summary>
        /// Searches the predefined scanner condition sets for the first condition whose name
        /// matches. If one is found, opens the scanner with it and stops searching. No match does
        /// nothing.
        /// </summary>
        public void OpenIgtScannerFromSmartSearch(string conditionName)
        {
            ConditionCollection resultCondition;

            foreach (ConditionSet objConditionSet in ScannerConditionDetWnd.igMain.PredefinedScannerCollections)
            {
                resultCondition = objConditionSet.ConditionCollectionDetail.Where(x => x.ConditionCollectionDetailName == conditionName).FirstOrDefault();

                if (resultCondition != null)
                {
                    CreateScannerToolWindow(Constants.IGNITE_SCANNER, true, false);
                    // Conditions are reset before the matched set is added, so earlier conditions
                    // are not kept. IsMentor is cleared before the add.
                    MainWindow.Reference.ucScanner.ResetScannerConditions();
                    bool isIgniteExpanded = IsExpandedIgniteCondition(Constants.IGNITE_SCANNER, true);
                    MainWindow.Reference.ucScanner.IsMentor = false;
                    MainWindow.Reference.ucScanner.AddConditionsFromPreDefinedConditions(resultCondition.ConditionSetName, resultCondition.IsFromMentor, resultCondition.ConditionTag);

                    break;
                }
            }
        }

        /// <summary>
        /// Opens or reuses a market watch tab docked in tabbedMdiContainer. If no control is given, a new one is
        /// created and stored on the main window. Returns null on any exception.
        /// </summary>
        public ToolWindow CreateMarketWatchToolWindow(MarketWatchControl marketWatchControl, string toolWndKey,
            string caption = null, IEnumerable<MarketWatchItem> scripList = null, 
            string layoutName = null, bool isViaShortCut = false, bool isPredefined = false, bool isImportScrip = false)
        {
            try
            {
                if (marketWatchControl == null)
                {
                    marketWatchControl = ScreenUtils.CreateMarketWatchUserControl(true);
                    MainWindow.Reference.wndMarketWatch = marketWatchControl;
                }
                ToolWindow toolWndMarketWatch;
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    toolWndMarketWatch = Docking.CreateToolWindow();
                    dockSiteMain.ToolWindows.Add(toolWndMarketWatch);
                    // With no caption, the key is used. The name is sanitised because a WPF
                    // element Name must be a valid identifier, while the key may contain spaces or
                    // symbols.
                    toolWndMarketWatch.Caption = caption ?? toolWndKey;
                    toolWndMarketWatch.Key = toolWndKey;
                    toolWndMarketWatch.Name = UTLGlobal.ReplaceSpecialCharacter(toolWndKey);
                    toolWndMarketWatch.AllowDock = AnchorableDockModes.None;
                    // The watch named "MarketWatch" cannot be closed.
                    if (marketWatchControl.DiffMWName == "MarketWatch")
                    {
                        toolWndMarketWatch.CanClose = false;
                    }
                    Logger.Logger.LogWrite("In CreateMarketWatchToolWindow toolwindow created" + toolWndKey);

                    toolWndMarketWatch.Language = XmlLanguageHelper.MainWindowLanguage.CurrentLanguage;
                    // When Ctrl is held, the content is set before docking and the tab is not
                    // selected, so the new watch opens in the background. Otherwise it is docked
                    // first, then filled and selected.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        toolWndMarketWatch.Content = marketWatchControl;
                        Docking.DockToolWindow(toolWndMarketWatch, tabbedMdiContainer, Direction.Content);
                    }
                    else
                    {
                        Docking.DockToolWindow(toolWndMarketWatch, tabbedMdiContainer, Direction.Content);
                        toolWndMarketWatch.Content = marketWatchControl;
                        toolWndMarketWatch.IsSelected = true;
                    }
                    toolWndMarketWatch.KeyUp += ToolWindow_KeyUp;
                    toolWndMarketWatch.GotFocus += this.ToolWndMarketWatch_GotFocus;
                }
                else
                {
                    toolWndMarketWatch = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);

                    Logger.Logger.LogWrite("In CreateMarketWatchToolWindow key matching Toolindow key"+toolWndKey+Environment.StackTrace);

                    toolWndMarketWatch.Content = marketWatchControl;

                    // The handlers are attached again on every reuse. Repeated calls therefore
                    // raise KeyUp and GotFocus once per attachment.
                    toolWndMarketWatch.KeyUp += ToolWindow_KeyUp;
                    toolWndMarketWatch.GotFocus += this.ToolWndMarketWatch_GotFocus;
                }



                UATMarketWatch uatData = UATUtils.CreateUATMarketWatch();
                uatData.LayoutName = layoutName;
                uatData.IsPredefined = isPredefined;
                uatData.ImportScripListUsed = isImportScrip;
                uatData.WatchName = caption;
                // Scrips are joined with ", " using each item's ToString. A null list records an
                // empty string.
                uatData.Scrips = scripList == null ? string.Empty : string.Join(", ", scripList);
                uatData.DiffMWname = marketWatchControl.DiffMWName;
                
                UATUtils.AddUATUsageData(uatData);
                return toolWndMarketWatch;

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(ex);
                return null;
            }
        }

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

        /// <summary>
        /// With no symbol, the symbol-dependent items are disabled. In both cases Paste shows only
        /// when the clipboard helper returns a non-empty list.
        /// </summary>
        private void UpdateContextMenuItems(string symbol)
        {
            try
            {
                if (string.IsNullOrEmpty(symbol))
                {
                    contextMenu.mnuItemViewMarketDepth.IsEnabled = false;
                    contextMenu.mnuItemAddAlert.IsEnabled = false;
                    contextMenu.mnuItemOptionChain.IsEnabled = false;
                    contextMenu.mnuItemContractInfo.IsEnabled = false;
                    contextMenu.mnuItemSetAsTopBar.IsEnabled = false;
                    if (ClipBoardUtil.GetTextFromClipboard() != null)
                    {
                        if (ClipBoardUtil.GetTextFromClipboard().Count > 0)
                            contextMenu.mnuItemPaste.Visibility = Visibility.Visible;
                        else
                            contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                    }
                    return;
                }

                contextMenu.mnuItemViewMarketDepth.IsEnabled = true;
                contextMenu.mnuItemAddAlert.IsEnabled = true;
                contextMenu.mnuItemOptionChain.IsEnabled = true;
                contextMenu.mnuItemContractInfo.IsEnabled = true;
                contextMenu.mnuItemSetAsTopBar.IsEnabled = true;
                if (ClipBoardUtil.GetTextFromClipboard() != null)
                {
                    if (ClipBoardUtil.GetTextFromClipboard().Count > 0)
                        contextMenu.mnuItemPaste.Visibility = Visibility.Visible;
                    else
                        contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                }
                else
                {
                    contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex);
            }

        }

        /// <summary>
        /// Each buy product type has a menu item and a sub item; both are toggled together so they
        /// stay in step.
        /// </summary>
        private void EnableBuyMenuItems(bool bln)
        {
            MenuBuyMIS.IsEnabled = bln;
            SubItemBuyMIS.IsEnabled = bln;
            MenuBuyNRML.IsEnabled = bln;
            SubItemBuyNRML.IsEnabled = bln;
            MenuBuyPOS.IsEnabled = bln;
            SubItemBuyPOS.IsEnabled = bln;
            MenuBuyOPT.IsEnabled = bln;
            SubItemBuyOPT.IsEnabled = bln;
            MenuBuyDEL.IsEnabled = bln;
            SubItemBuyDEL.IsEnabled = bln;
            MenuBuyBO.IsEnabled = bln;
            SubItemBuyBO.IsEnabled = bln;
            MenuBuyCSH.IsEnabled = bln;
            SubItemBuyCSH.IsEnabled = bln;
            MenuBuyBOC.IsEnabled = bln;
            SubItemBuyBOC.IsEnabled = bln;
        }

        private void EnableSellMenuItems(bool bln)
        {
            m_objMenuSellMO.IsEnabled = bln;
            SubItemSellMIS.IsEnabled = bln;
            MenuSellNRML.IsEnabled = bln;
            SubItemSellNRML.IsEnabled = bln;
            MenuSellPOS.IsEnabled = bln;
            MenuSellDEL.IsEnabled = bln;
            MenuSellBO.IsEnabled = bln;
            SubItemSellMIS.IsEnabled = bln;
            MenuSellCSH.IsEnabled = bln;
            MenuSellPOS.IsEnabled = bln;
            MenuSellBOC.IsEnabled = bln;
        }

        /// <summary>
        /// Returns true if an option chain can open for the row. Currency always qualifies, as does
        /// MCX currency under the new layout. NSE or BSE equity qualifies only when its segment is
        /// enabled and a matching derivative scrip with an analysis symbol exists. Enabled MCX and
        /// spot forex qualify. Any exception counts as false.
        /// </summary>
        private static bool CanOpenOptionChain(Tick dtSelectedRow)
        {
            bool canOpenBulkOrderWin;
            try
            {
                if (dtSelectedRow.Exchange == ExchangeNames.CurrencyCode || (TraderManager.GetInstance().IsNewOptionChainLayout == true && dtSelectedRow.Exchange == ExchangeNames.McxcdsCode))
                    return true;

                if ((dtSelectedRow.Exchange == ExchangeNames.NseCode && TradeManager.GetInstance().NSECMEnabled() != TradeStatus.NotEnabled)
                      || (TraderManager.GetInstance().IsNewOptionChainLayout == true && dtSelectedRow.Exchange == ExchangeNames.BseCode && TradeManager.GetInstance().BSECMEnabled() != TradeStatus.NotEnabled))
                {
                    var idDerScrip =
                           (dtSelectedRow.Exchange == ExchangeNames.NseCode)
                               ? TradeTigerClient.Reference.FeedServerExchanges.NFExchange
                                   .DicScripMaster.Values
                               : TradeTigerClient.Reference.FeedServerExchanges.BFExchange
                                   .DicScripMaster.Values;
                    String analysisSymbol = null;

                    // Instrument names with a space are matched on the text before the first space
                    // together with the symbol; otherwise only the full instrument name is
                    // compared.
                    if (dtSelectedRow.InstrumentName.Contains(' '))
                    {
                        var selectedRowInstrumentName = dtSelectedRow.InstrumentName.SubstringSv(0, dtSelectedRow.InstrumentName.IndexOf(' '));
                        analysisSymbol = idDerScrip.Where(o => o.InstrumentName == selectedRowInstrumentName && o.Symbol == dtSelectedRow.Symbol).Select(y => y.AnalysisSymbol).FirstOrDefault();

                    }
                    else
                    {
                        analysisSymbol = idDerScrip.Where(o => o.InstrumentName == dtSelectedRow.InstrumentName).Select(y => y.AnalysisSymbol).FirstOrDefault();
                    }

                    
                    if (string.IsNullOrEmpty(analysisSymbol))
                        canOpenBulkOrderWin = false;
                    else
                        canOpenBulkOrderWin = true;

                }
                else if (dtSelectedRow.Exchange == ExchangeNames.McxCode &&
                         TradeManager.GetInstance().MCXEnabled() != TradeStatus.NotEnabled)
                {
                    canOpenBulkOrderWin = true;
                }

                else if (dtSelectedRow.Exchange == ExchangeNames.SpotForex)
                {
                    canOpenBulkOrderWin = true;
                }


                else
                {
                    canOpenBulkOrderWin = false;
                }
            }
            catch (Exception exp)
            {
                canOpenBulkOrderWin = false;
            }
            return canOpenBulkOrderWin;
        }

        /// <summary>
        /// Futures are never offered from the last-focused market watch or the 52-week-low window.
        /// For NSE, First throws if no EQ scrip matches the symbol, and the catch turns that into
        /// false.
        /// </summary>
        private               bool   CanShowFutures(string exchange, string symbol)
        {
            try
            {
                if (layout.ActiveWindow != null)
                {
                    if (layout.ActiveWindow.Name.
                    Contains(CommonStrings.LastFocusedMktWtch) ||
                    layout.ActiveWindow.Name.
                    Contains(CommonStrings.Company_52WeekLow))
                        return false;
                    if (exchange != null)
                    {
                        switch (exchange)
                        {
                            case ExchangeNames.NseCode:
                                if (TradeManager.GetInstance().NSECMEnabled() != TradeStatus.NotEnabled)
                                {
                                    var nseCmScrip =
                                        TradeTigerClient.Reference.FeedServerExchanges
                                            .NCExchange
                                            .DicScripMaster.First(
                                                p =>
                                                    p.Value.Symbol == symbol && p.Value.InstrumentName ==
                                                    Constants.EQ);
                                    // The analysis symbol, when present, replaces the trading
                                    // symbol, because futures are looked up under it.
                                    var analysisSymbol = nseCmScrip.Value.AnalysisSymbol;
                                    if (!string.IsNullOrEmpty(analysisSymbol))
                                        symbol = analysisSymbol;
                                    return TradeTigerClient.Reference.FeedServerExchanges
                                        .NFExchange
                                        .DicScripMaster.Any(
                                            p =>
                                                p.Value.Symbol == symbol && p.Value.InstrumentName ==
                                                CommonStrings.FuturesStockIndex);
                                }
                                else
                                {
                                    return false;
                                }

                            case ExchangeNames.CurrencyCode:
                                return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Every branch sets true once a research record matches exchange and security id, so the
        /// link checks here do not change the result; only a missing record, or an exception, gives
        /// false.
        /// </summary>
        private static bool CanOpenResearch(string exchange, string selectedSymbol)
        {
            bool canOpenResearch = false;
            try
            {
                var analysisData =
                    GeneralResearchSubscriptionTables.GetInstance().GenResearchTable.GenResearchDataDict.Values.
                        FirstOrDefault(
                            p => p.ExchangeCode == exchange &&
                                 p.SecurityId == selectedSymbol);

                if (analysisData != null)
                {
                    if (Pelralix.TradeTiger.Research.DataModel.Utilities.Utility.GetResearchLinks(analysisData))
                    {
                        canOpenResearch = true;
                    }
                    else if (Pelralix.TradeTiger.Research.DataModel.Utilities.Utility.GetReportLinks(analysisData))
                    {
                        canOpenResearch = true;
                    }
                    else
                    {
                        canOpenResearch = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex);
            }
            return canOpenResearch;
        }

        public void mnuItemSaveScripListForCMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    mkt = sender as MarketWatchControl;
                }

                if (mkt != null)
                {
                    string newCurrentMarketWatchKey = null;
                    // At most 50 scrips can be saved per market watch; a larger list is refused
                    // with a message giving how many to remove, e.g. 62 scrips gives 62 - 50 = 12
                    // to drop.
                    var markerWatchLayerLimit = 50;
                    var preMarketWatchCnt = mkt.marketWatchItems.Count;

                    // An empty market watch is never saved and shows no message.
                    if (preMarketWatchCnt == 0) return;

                    if (preMarketWatchCnt <= markerWatchLayerLimit)
                    {

                        try
                        {
                            if (!IsCMultiChartSuffix(mkt))
                            {
                                if (!CoreUtilities.GetInstance().CloudLimitForCMW(mkt))
                                {
                                    return;
                                }
                            }

                            // New saves are allowed while fewer than 5 loaded cloud market watches
                            // exist; an auto watch or a caption that still starts with the default
                            // name may always be saved. Otherwise the user is asked whether to
                            // overwrite.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection
                                    .Count(o => o.Value.DefineName == CommonStrings.DefClMWatch
                                && o.Value.isLoaded) < 5
                                ||
                                mkt.DefineName == CommonStrings.AutoWatchName
                                
                                ||mkt.Caption.StartsWith(CommonStrings.DefaultMWName)     
                    
                                )
                            {

                                var saveScripsWin = SaveScripListWindow.GetInstance();

                                saveScripsWin.Owner = this;
                                saveScripsWin.OnClose += SaveScripsWin_OnClose;
                                saveScripsWin.OnAlreadyOpen += SaveScripsWin_OnAlreadyOpen;
                                saveScripsWin.IsScriptEncryptKey = true;
                                saveScripsWin.MarketWatchName = mkt.Caption.Trim();
                                saveScripsWin.NoOfScripsSaved = mkt.marketWatchItems;
                                saveScripsWin.IsFlash = IsCMultiChartSuffix(mkt);
                                // The grid layout, not only the symbol list, is serialised, then
                                // UTF-8 encoded, LZMA-compressed and Base64-encoded so it can
                                // travel as a string. The stream is rewound first, because Save
                                // leaves the position at the end and ReadToEnd would otherwise
                                // return nothing.
                                var rr = new MemoryStream();
                                mkt.gridControl.Save(rr);
                                var pos = rr.Seek(0, SeekOrigin.Begin);

                                var reader = new StreamReader(rr);

                                var compression = new LZMAcompression();
                                saveScripsWin.ScriptsList = Convert.ToBase64String(
                                    compression.Compress(Encoding.UTF8.GetBytes(reader.ReadToEnd())));

                                // An already loaded watch is saved in place without a dialog and
                                // is treated as not user defined; only an unsaved watch opens the
                                // name dialog.
                                if (mkt.isLoaded)
                                {
                                    mkt.isUserDefine = false;
                                }
                                saveScripsWin.IsUserDefine = mkt.isUserDefine;

                                if (mkt.isLoaded)
                                    saveScripsWin.SaveScripList(null, null);
                                else
                                    saveScripsWin.ShowDialog();

                                // When the save window reports that the cloud limit was hit, the
                                // flag is copied onto the control and nothing is renamed.
                                if (saveScripsWin.IsCloudLimitForCMW)
                                {
                                    mkt.cloudLimitForCMW = saveScripsWin.IsCloudLimitForCMW;
                                    return;
                                }

                                // A non-null name returned by the dialog becomes both the caption
                                // and the key that drives the renaming and menu updates below.
                                if (saveScripsWin.MarketWatchName != null)
                                    mkt.Caption = newCurrentMarketWatchKey = saveScripsWin.MarketWatchName;
                            }

                            else
                            {
                                var result = CustomMessageBoxWin.Show(CommonStrings.MaxUserSavedMktWatch +
                                                                         Environment.NewLine +
                                                                         Environment.NewLine +
                                                                         CommonStrings.ConfirmToOverWrite,
                                    CommonStrings.Confirm,
                                    CustomMessageBoxWin.MessageBoxButton.YesNo, CustomMessageBoxWin.MessageBoxIcon.Warning,
                                    CustomMessageBoxWin.SetButtonFocus.OnClose);

                                // No saves through the flash path under the window's own key;
                                // Cancel leaves without saving. Any other answer only marks the
                                // event handled, and execution then falls through to the plain
                                // save further down.
                                if (result == CustomMessageBoxWin.MessageBoxResult.No)
                                {

                                    SaveScripListForCMW(true, mkt.ToolWindowKey);

                                }
                                else
                                {
                                    if (result == CustomMessageBoxWin.MessageBoxResult.Cancel)
                                    {
                                        return;
                                    }

                                    e.Handled = true;
                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.GetInstance.WriteLogWF(ex.ToString());
                        }

                        // This block runs only after a new name came back from the save window: it
                        // swaps the context menu to the saved-watch items, gives the watch a cloud
                        // display name and re-keys its docking window.
                        if (!string.IsNullOrEmpty(newCurrentMarketWatchKey))
                        {
                            contextMenu.mnuItemAddToMW.Visibility = Visibility.Visible;
                            contextMenu.mnuItemRenameGMW.Visibility = Visibility.Visible;
                            contextMenu.mnuItemAddToGMW.Visibility = Visibility.Collapsed;
                            // Watches already marked with the user string keep their display name;
                            // others get the cloud prefix plus a running counter, which then
                            // advances so the next one is unique.
                            if (!mkt.DiffMWName.Equals(CommonStrings.UserStr))
                            {
                                mkt.DiffMWName = CommonStrings.CloudMWPrefix + CMarketWatchIndex;
                                CMarketWatchIndex++;
                            }
                            mkt.isLoaded = true;
                            if (layout.Windows.FirstOrDefault(o => o.Name == mkt.ToolWindowKey) is ToolWindow win)
                            {
                                win.Name = CommonStrings.AE_UserTextToCheckMW + newCurrentMarketWatchKey;
                                win.Title = win.Name;

                                // The dictionary is re-keyed only in this branch. It removes the
                                // old key before adding the new one so the watch is never listed
                                // twice, and it updates LastFocusedMarketWatch and ToolWindowKey
                                // to match, because later lookups use those values.
                                if (win.Name.Equals(CommonStrings.Falsestring))
                                {
                                    win.AlertOccured(mkt.DiffMWName);
                                    win.Flash = false;

                                    if (CoreUtilities.GetInstance()
                                        .DicMarketWatchCollection
                                        .ContainsKey(mkt.ToolWindowKey))
                                    {
                                        CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection
                                            .Remove(mkt.ToolWindowKey);
                                        CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection[win.Name] = mkt;
                                        Constants.LastFocusedMarketWatch = win.Name;
                                        mkt.ToolWindowKey = win.Name;
                                    }
                                }
                               
                            }
                            mkt.ItemSourceChange(false);
                            mkt.IsSaveFlash = false;
                            if (RbnmnuitmMain != null)
                                MarketWatchUtilitiesWPF.ChangeCompactMarketWatchList(this, newCurrentMarketWatchKey, RbnmnuitmMain);
                            MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                        }
                        else
                        {

                            MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);

                        }
                    }
                    else
                    {
                        // The value now holds how many scrips exceed the limit, not the total, for
                        // use in the message.
                        preMarketWatchCnt = preMarketWatchCnt - markerWatchLayerLimit;
                        var result = CustomMessageBoxWin.MessageBoxResult.OK;

                        result = CustomMessageBoxWin.Show(CommonStrings.ChangeScriptMakeLess + preMarketWatchCnt + CommonStrings.ScriptsAndTryAgain,
                           CommonStrings.StrSave, CustomMessageBoxWin.MessageBoxButton.OK, CustomMessageBoxWin.MessageBoxIcon.Error,
                       CustomMessageBoxWin.SetButtonFocus.OnClose);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);

            }
        }

        /// <summary>
        /// Any user-named watch with the same caption that is currently loaded is unloaded and its
        /// item source is refreshed, so the name can be reused.
        /// </summary>
        private void SaveScripsWin_OnAlreadyOpen(object sender, string mktWatchName)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    foreach (var mktWatch in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection)
                    {
                        if (mktWatch.Value.DiffMWName == CommonStrings.UserStr)
                        {
                            if (mktWatch.Value.Caption == mktWatchName)
                            {
                                if (mktWatch.Value.isLoaded)
                                {
                                    mktWatch.Value.isLoaded = false;
                                    mktWatch.Value.ItemSourceChange(true);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// The save window can raise OnClose off the UI thread, so the menu work is marshalled to
        /// the dispatcher before it touches WPF objects.
        /// </summary>
        private void SaveScripsWin_OnClose(object sender, string mktWatchName)
        {
            try
            {
                if (System.Windows.Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(
                        delegate
                        {
                            SetSaveScripsWinUserDefine(sender, mktWatchName);
                        }));
                }
                else
                {
                    SetSaveScripsWinUserDefine(sender, mktWatchName);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// The loaded state is read from the shared mkt field, not from the menu item whose header
        /// matched the name.
        /// </summary>
        private void SetSaveScripsWinUserDefine(object sender, string mktWatchName)
        {
            try
            {
                var wi = sender as SaveScripListWindow;
                if (wi != null)
                {
                    foreach (var value in cstmnuMktWatch.Items)
                    {
                        if (!(value is RibbonSeparator))
                        {
                            if (value is RibbonMenuItem)
                            {
                                if (((RibbonMenuItem)value).Header.ToString() == mktWatchName)
                                {
                                    if (mkt.isLoaded == true)
                                    {
                                        wi.IsUserDefine = true;
                                    }
                                    else
                                    {
                                        wi.IsUserDefine = false;
                                    }

                                }

                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// Header and footer menus are both updated, and IsPopulateToList is reset afterwards; an
        /// exception skips the reset.
        /// </summary>
        public void CreateLoadRemoveScripListForCMW(string mktWatchName, RibbonMenuItem rb)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName, rb);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName, rb);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        public void CreateLoadRemoveScripListForCMW(string mktWatchName)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        public void CreateLoadRemoveScripListForCMW(string mktWatchName, string oldMktWatchName, RibbonMenuItem rb)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName, oldMktWatchName, rb);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName, oldMktWatchName, rb);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        public void MFOrderWindow()
        {
            try
            {
                if (LoginData.IsUserAuthenticated)
                {
                    if (UserLoginInfo.Instance.isDrvUser)
                    {
                        if (AppSetting.Instance.IsAdvanceOrderEnabled)
                        {
                            if (CurrentUserSetting.Instance.userType == Constants.User.Dealer)
                            {
                                // A derivatives dealer with advance order enabled is blocked from
                                // mutual-fund orders; every other combination falls through to the
                                // token check.
                                var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.FunctionalityDisabled, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                                return;
                            }
                        }
                    }

                    // The token is looked up by user name; an empty or null result means no
                    // mutual-fund holder id exists for this user and the screen is not opened.
                    ix = LoginData.GetToken(CurrentUserSetting.Instance.UserName);

                    if (string.IsNullOrEmpty(ix))
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.HolderIdNotFound, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                        return;
                    }

                    if (!JAConstant.Instance.dicMFAuthHolder.ContainsKey(ix))
                    {
                        JAConstant.Instance.dicMFAuthHolder.Add(ix, new MFAuthentication());
                        // The holder entry and the UCC-to-holder mapping are added together, only
                        // the first time this holder id is seen, so later opens reuse the same
                        // MFAuthentication object instead of replacing it.
                        LoginData.AddMappingForUCCHolderId(CurrentUserSetting.Instance.UserName, ix);
                    }

                    // Read back from the dictionary rather than using a fresh object, so the order
                    // screen always works with the one authentication instance cached for this
                    // holder id.
                    objMFAuthentication = JAConstant.Instance.dicMFAuthHolder[ix];

                    // Order data must be set before the screen opens, since the screen is opened
                    // only by key and receives no data of its own.
                    OrderFactory.SetOrderData(objMFAuthentication, MFAccessInvoke.CreateOrder);
                    WindowManager.OpenMFOrderScreen(this, Constants.CreateMFOrderWindowKey);
                }
                else
                {
                    // Reached only when the user is not authenticated; the message treats that
                    // case as the feature being outside the subscription.
                    var result = CustomMessageBox.CustomMessageBox.Show(Properties.Resources.FeatureNotInSubscriptionList, Properties.Resources.WindowHeaderInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a caller never sees an exception from
                // opening the mutual-fund order screen.
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MFOrderWindow", ex);
            }
        }

        /// <summary>
        /// Hovering the new order window marks bulk orders as coming from the order screen.
        /// </summary>
        private void ToolWndCashReport_MouseEnter(object sender, MouseEventArgs e)
        {
            Data.Instance.SetBulkOrderType(Constants.BulkOrderType.OrderScreen);
        }

        private void CashReportWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            // Opens the ribbon tab only when it is not already selected, so refocusing the report
            // does not reselect it.
            if (!ta.IsSelected)
            {
                CommonFunctions.OpenRibbonTab(ribbonMain, ta);
            }
        }

        /// <summary>
        /// Unlike the cash report, this opens the ribbon tab on every focus without checking
        /// whether it is already selected.
        /// </summary>
        void FNOReportWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            CommonFunctions.OpenRibbonTab(ribbonMain, ta);
        }

        /// <summary>
        /// Fills the option calculator from the selected market watch row; for a non-option row or
        /// no selection it only fills scrip details and syncs the workspace.
        /// </summary>
        public void OptionCalc()
        {
            Tick selectedTick = null;
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    selectedTick = GlobalData.Instance.GetSelectedRow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].View);
                }
                if (selectedTick != null)
                {
                    if (selectedTick.InstrumentType.Equals("OPTSTK") || selectedTick.InstrumentType.Equals("OPTIDX") || selectedTick.InstrumentType.Equals("OPTCUR"))
                    {
                        CommonFunctions.FillScripDetails(this, Constants.OptionsOfCalculator, null, false);
                        var data = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.OptionsOfCalculator, true);
                        // Calculation runs only if at least one option field converts to a
                        // positive number; otherwise the details are filled and nothing is
                        // calculated.
                        if (CommonFunctions.ConvertToLong(selectedTick.ExpiryDate) > 0 || CommonFunctions.ConvertToLong(selectedTick.ExpiryDateYear) > 0 || CommonFunctions.ConvertToLong(selectedTick.StrikePrice) > 0 || CommonFunctions.ConvertToLong(selectedTick.OptionType) > 0)
                        {
                            // The ticker is split by the ticker separator; element 1 is read as
                            // the expiry and element 3 as the token, so the ticker needs at least
                            // four parts or this throws into the catch.
                            string[] _locTickerArr = selectedTick.Ticker.Split(TickerArr.token_Separator.ToCharArray());
                            string _locSid = _locTickerArr[1];
                            string _locToken = _locTickerArr[3].ToString();
                            DateTime expiryDate = new DateTime();
                            expiryDate = new DateTime(1990, 1, 1);
                            int numberOfDaysRemaining;
                            // A non-positive expiry falls back to one day remaining, so the
                            // calculator is never given zero from a missing expiry.
                            if (Utility.ConvertToInt(_locSid.Trim()) > 0)
                            {
                                expiryDate = CommonFunctions.ConvertToDateTime(_locSid);
                                // Days are counted from today's date at midnight; an expiry three
                                // days ahead gives 3.
                                TimeSpan time = expiryDate - CommonFunctions.GetDateWithoutTime();
                                numberOfDaysRemaining = time.Days;
                            }
                            else
                            {
                                numberOfDaysRemaining = 1;
                            }
                            string strightForwardFuture = string.Empty;
                            // Currency options format the strike with the future-value resource;
                            // other options are rounded to two decimals, so a strike of 1250.5
                            // becomes "1250.50".
                            if (selectedTick.InstrumentType.Equals("OPTCUR"))
                            {
                                strightForwardFuture = string.Format(Properties.Resources.FutureValue, Convert.ToDecimal(selectedTick.Strike));

                            }
                            else
                            {
                                var data1 = selectedTick.Strike;
                                strightForwardFuture = CommonFunctions.ConvertToStringWith2DecimalPoint(ref data1);
                            }
                            GlobalData.Instance.OptionCalculatorControl.Calculate(strightForwardFuture, _locToken, numberOfDaysRemaining.ToString());
                        }
                        // Returns so the generic fill below does not run a second time for an
                        // option row.
                        return;
                    }
                }
                CommonFunctions.FillScripDetails(this, Constants.OptionsOfCalculator, null, false);
                var result = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.OptionsOfCalculator, true);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter(ex);
            }
        }

        public void CreateOptionCalcToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                if (GlobalData.Instance.OptionCalculatorControl == null)
                {
                    GlobalData.Instance.CreateOptionCalculatorControl();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    //Create a new tool window configred to dock the tool window when it is opened.    
                    jn = XBlock.CreateToolWindow();
                    jn.KeyUp += ToolWindow_KeyUp;
                    jn.AcceptsActivation = false;

                    jn.Content = GlobalData.Instance.OptionCalculatorControl;
                    jn.Key = toolWndKey;
                    jn.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(jn, 0);
                    jn.Title = Properties.Resources.WindowHeaderOptionCalculator;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(jn);

                    // Centres the floating window on the primary screen: the offsets are half the
                    // 700 by 210 size.
                    jn.FloatingLocation = new System.Windows.Point(SystemParameters.FullPrimaryScreenWidth / 2 - 350, SystemParameters.FullPrimaryScreenHeight / 2 - 105);
                    jn.FloatingSize = new Size(700, 210);

                }
                else
                {
                    jn = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    jn.Content = GlobalData.Instance.OptionCalculatorControl;
                }

                // The help icon is added on both new and reused windows.
                var guideIcon = this.AddLearnIconInHeader(jn, Constants.OptionCalculator, string.Empty);
                UATOptionCalc OptionCalcUAT = Pelralix.TradeTiger.Global.UAT.UATHelper.InitOptionCalcUAT();
                OptionCalcUAT.LayoutName = layoutName;
                UATLogger.Log(OptionCalcUAT);

            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOptionCalcToolWindow in MainWindow Market Depth : ", ex);
            }
        }

        public void CreateOrderToolWindow(string toolWndKey)
        {
            try
            {
                if (GlobalData.Instance.OrderControl == null)
                {
                    GlobalData.Instance.CreateOrderControl();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    ToolWndOrder = XBlock.CreateToolWindow();
                    ToolWndOrder.KeyUp += ToolWindow_KeyUp;
                    // The order window can only float; every docking option is turned off and it
                    // is kept out of the windows menu.
                    ToolWndOrder.ShowInWindowsMenu = false;
                    ToolWndOrder.AllowFloat = true;
                    ToolWndOrder.AllowDockBottom = false;
                    ToolWndOrder.AllowDockLeft = false;
                    ToolWndOrder.AllowDockRight = false;
                    ToolWndOrder.AllowDockTabbed = false;
                    ToolWndOrder.AllowDockTop = false;
                    ToolWndOrder.AcceptsActivation = false;
                    ToolWndOrder.CanSplitWhenDockedInToolWindowHost = false;
                    ToolWndOrder.Key = toolWndKey;
                    ToolWndOrder.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(ToolWndOrder, 0);
                    ToolWndOrder.Content = GlobalData.Instance.OrderControl;
                    ToolWndOrder.Title = Properties.Resources.WindowHeaderOrder;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(ToolWndOrder);

                    // The Loaded handler is called directly with null arguments so the shared
                    // order control initialises as soon as its window is first created.
                    GlobalData.Instance.OrderControl.OrderControl_Loaded(null, null);
                    // Offsets of 375 and 67 place it roughly centred; its size then follows its
                    // content.
                    ToolWndOrder.FloatingLocation = new System.Windows.Point(SystemParameters.FullPrimaryScreenWidth / 2 - 375, SystemParameters.FullPrimaryScreenHeight / 2 - 67);
                    ToolWndOrder.FloatingSizingBehavior = FloatSizingBehavior.DynamicallySizeWithContent;
                }
                else
                {
                    ToolWndOrder = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    ToolWndOrder.Content = GlobalData.Instance.OrderControl;
                    ToolWndOrder.FloatingSizingBehavior = FloatSizingBehavior.DynamicallySizeWithContent;
                }
                // Focus goes to the container holding the window; if the parent is not a
                // ToolWindowContainer, null is passed.
                GlobalData.SetFocus(this, ToolWndOrder.Parent as ToolWindowContainer);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOrderToolWindow in MainWindow Order : ", ex);
            }
        }

        public void CreateOrderToolWindowNew(string toolWndKey)
        {
            try
            {
                if (GlobalData.Instance.OrderControlNew1 == null)
                {
                    GlobalData.Instance.CreateOrderControlNew();
                }
                if (!DockSite.GetIsToolWindowOpened(dockSiteMain, toolWndKey))
                {
                    ToolWndOrderNew = XBlock.CreateToolWindow();
                    ToolWndOrderNew.KeyUp += ToolWindow_KeyUp;
                    ToolWndOrderNew.MouseEnter += ToolWndCashReport_MouseEnter;
                    ToolWndOrderNew.ShowInWindowsMenu = false;
                    ToolWndOrderNew.AllowFloat = true;
                    ToolWndOrderNew.AllowDockBottom = false;
                    ToolWndOrderNew.AllowDockLeft = false;
                    ToolWndOrderNew.AllowDockRight = false;
                    ToolWndOrderNew.AllowDockTabbed = false;
                    ToolWndOrderNew.AllowDockTop = false;
                    ToolWndOrderNew.AcceptsActivation = false;
                    ToolWndOrderNew.CanSplitWhenDockedInToolWindowHost = false;
                    ToolWndOrderNew.Key = toolWndKey;
                    ToolWndOrderNew.Name = toolWndKey;
                    KeyboardNavigation.SetTabIndex(ToolWndOrderNew, 0);
                    ToolWndOrderNew.Content = GlobalData.Instance.OrderControlNew1;
                    ToolWndOrderNew.Title = Properties.Resources.WindowHeaderOrder;
                    DockSite.GetDockedToolWindows(dockSiteMain).Add(ToolWndOrderNew);
                    // Places the window 20% of the screen width from the left and half the screen
                    // height from the top; on a 1920 by 1080 screen that is (384, 540).
                    ToolWndOrderNew.DockedLocation = new System.Windows.Point((SystemParameters.FullPrimaryScreenWidth - (SystemParameters.FullPrimaryScreenWidth * .8)), (SystemParameters.FullPrimaryScreenHeight - SystemParameters.FullPrimaryScreenHeight * .5));
                }
                else
                {
                    ToolWndOrderNew = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // Activation is turned off again on reuse before the window is activated
                    // below.
                    ToolWndOrderNew.AcceptsActivation = false;
                    ToolWndOrderNew.Content = GlobalData.Instance.OrderControlNew1;
                }
                ToolWndOrderNew.Activate(true);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWriter("CreateOrderToolWindowNew in MainWindow Order : ", ex);
            }
        }

        private void mnuItemSaveScripList_Click(object sender, RoutedEventArgs e)
        {
            SaveScripListForCMW();
        }

        private void SaveScripListForCMW(bool? isFlash = null, string tempMarketWatchKey = null)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection == null)
                {
                    Logger.Logger.GetInstance.WriteLog(CommonStrings.CMarketWtchIsNull);
                    return;
                }

                // With no flash value, the last focused watch is saved. A watch whose DiffMWName
                // is the false string, or the last-focused placeholder itself, is renamed to its
                // cloud-formatted name; a user-named one opens the cloud popup instead.
                if (isFlash == null)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch)
                   )
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]
                            .SaveScripsFlag = false;

                        var cloudLmt = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]
                            .DiffMWName;

                        if (cloudLmt.Equals(CommonStrings.Falsestring) || Constants.LastFocusedMarketWatch.Equals(CommonStrings.LastFocusedMktWtch)
                        )
                        {
                            var CmwKey =
                                CoreUtilities.GetInstance()
                                    .GetCloudFormatedMWName(CoreUtilities.GetInstance()
                                        .DicMarketWatchCollection[
                                            Constants.LastFocusedMarketWatch]);
                            try
                            {
                                if (!string.IsNullOrEmpty(CmwKey))
                                {
                                    var fa =
                                        layout.Windows.FirstOrDefault(o => o.Name == Constants.LastFocusedMarketWatch);
                                    if (fa != null)
                                    {
                                        // Name and Title are kept equal, because later lookups
                                        // find docking windows by Name. Both the header and footer
                                        // scrip-list menus are renamed.
                                        fa.Title = fa.Name = CmwKey;
                                        MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                            CommonStrings.ScriptWatchFileHeader, fa.Title, RbnmnuitmMainLocal);
                                        MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                            CommonStrings.ScriptWatchFileFooter, fa.Title, RbnmnuitmMainLocal);

                                    }
                                }
                                else
                                {
                                    MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                                }

                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.WriteLogWF(CommonStrings.TestMktName + ex);
                            }
                        }
                        else
                        {
                            if (cloudLmt.Equals(CommonStrings.UserStr))
                            {
                                OpenCloudPopupWindow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], null);
                            }

                        }
                    }
                }
                // isFlash true renames the window given by tempMarketWatchKey. isFlash false
                // reopens the cloud popup for the last focused watch and assumes that key exists
                // in the collection.
                if (isFlash != null)
                {
                    if (isFlash == true)
                    {
                        if (tempMarketWatchKey != null)
                        {
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tempMarketWatchKey))
                            {
                                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                    .SaveScripsFlag = false;
                                var cmwKey =
                                    CoreUtilities.GetInstance()
                                        .GetCloudFormatedMWName(CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection[tempMarketWatchKey]);
                                try
                                {
                                    if (!string.IsNullOrEmpty(cmwKey))
                                    {
                                        var fa =
                                            layout.Windows.FirstOrDefault(o => o.Name == tempMarketWatchKey);
                                        if (fa != null)
                                        {
                                            // A user-named watch gets the default name plus a
                                            // running index before the rename, and the index
                                            // advances so each name is distinct.
                                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                                .DiffMWName.Equals(CommonStrings.UserStr))
                                            {
                                                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                                    .DiffMWName = CommonStrings.DefaultMWName + MarketWatchIndex;
                                                MarketWatchIndex++;
                                            }
                                            fa.Title = fa.Name = cmwKey;
                                            MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                                CommonStrings.ScriptWatchFileHeader, fa.Title, RbnmnuitmMainLocal);
                                            MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                                CommonStrings.ScriptWatchFileFooter, fa.Title, RbnmnuitmMainLocal);
                                        }
                                    }
                                    else
                                    {
                                        MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.GetInstance.WriteLogWF(CommonStrings.TestFlashMktName + ex);
                                }
                            }
                        }
                    }
                    else
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch
                                ]
                            .SaveScripsFlag = false;
                        OpenCloudPopupWindow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], null);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLogWF(CommonStrings.SaveScripListErr + ex);
            }
        }

        private void mnuItemSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            MarketWatchUtilitiesWPF.SaveMarketWatchToFile(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
        }

        /// <summary>
        /// open mutual fund flexi sip url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemFlexiSIP_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The dictionary is indexed directly, so a missing title key throws; the catch
                // below logs it and no browser page opens.
                WebLinks.OpenLink(this, Properties.Resources.FlexisipLinkTitle, WebLinks.MFLinks[Properties.Resources.FlexisipLinkTitle]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "FlexiSIP", ex);
            }
        }

        /// <summary>
        /// open mutual fund sip url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemSIP_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                WebLinks.OpenLink(this, Properties.Resources.MutualFundSIPLink, WebLinks.MFLinks[Properties.Resources.MutualFundSIPLink]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MutualFundSIP", ex);
            }
        }

        /// <summary>
        /// open mutual fund buy scheme url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemBuyScheme_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                WebLinks.OpenLink(this, Properties.Resources.MutualFundBuySchemeLink, WebLinks.MFLinks[Properties.Resources.MutualFundBuySchemeLink]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MutualFundBuyScheme", ex);
            }
        }

        /// <summary>
        /// Hides or unhides rows of the focused mutual fund market watch and saves it
        /// </summary>
        private void mnuItemMFHideUnHide_Click(object sender, RoutedEventArgs e)
        {
            // All actions here work on the last focused mutual-fund market watch; nothing happens
            // if that key is not in the collection.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                // The hide/unhide command is sent first so that the save below writes the watch
                // with its new row state.
                SendMessage2MFMarketwatch(Constants.MarketWatchCommands.mnuItemMFHideUnHide);

                MFMarketWatchControl objMarket = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                // Saved under the current layout, so the hidden rows persist with that layout
                // only.
                AppSetting.Instance.UserConfigurationDoc.SaveMarketWatch(CurrentUserSetting.Instance.Layout, objMarket);
                bool result = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.MarketWatchCommands.mnuItemMFHideUnHide, true);
            }

        }

        /// <summary>
        /// show gird lines
        /// </summary>
        private void mnuItemMFShowGridLine_Click(object sender, RoutedEventArgs e)
        {
            // This handler indexes the collection without a ContainsKey check, so it throws if no
            // mutual-fund market watch has focus.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].GridLinesVisibility)
            {
                // Toggles gridlines: if they are currently visible the hidden property is set to
                // false, otherwise to true, as the utility defines it.
                StaticUtility.SetGridLineHiddenProperty(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch], false);
            }
            else
            {
                StaticUtility.SetGridLineHiddenProperty(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch], true);
            }
        }

        /// <summary>
        /// Exports the last focused mutual-fund market watch to an XML file; nothing happens if no
        /// such watch is registered.
        /// </summary>
        private void mnuItemSaveDataToFile_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                CommonFunctions.SaveMarketWatchInXmlFile(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch]);
            }
        }
    }
}
