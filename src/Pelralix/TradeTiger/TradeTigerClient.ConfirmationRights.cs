using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InvokeMarketDepth(string exCode, string scripCode, string key, bool isNew, Constants.TTModules ttModule)
        {
            try
            {
                // In the UAT build, exchange codes 6 and 7 are remapped to exchange 1, scrip 22.
                // In the LIVE build, every code other than 6 or 7 becomes exchange 6, scrip 2885.
                // Both rewrites happen before the holder key is built, so the window, the feed and
                // the title all use the remapped pair.
                if (Constants.AppID == Constants.AppIDs.SKUAT && (exCode == "6" || exCode == "7"))
                {
                    exCode = "1";
                    scripCode = "22";
                }
                else if (Constants.AppID == Constants.AppIDs.SKLIVE)
                {
                    if (exCode != "6" && exCode != "7")
                    {
                        exCode = "6";
                        scripCode = "2885";
                    }
                }

                // An empty exchange or scrip code opens nothing and subscribes nothing.
                if (exCode.Length <= 0 || scripCode.Length <= 0)
                {
                    return;
                }
                // The holder key is the plain concatenation, so exchange "1" with scrip "22" gives
                // "122".
                var mdKey = exCode + scripCode;

                // A new window is built only when the pair isn't tracked yet, or when the key
                // equals the reload key. Otherwise the existing window is only refocused.
                if (!(MarketDepthHolder.ContainsKey(mdKey)) || mdKey == Constants.ReloadMarketDepthKey)
                {
                    var newKeyBuilder = new StringBuilder();
                    var newKey = string.Empty;

                    // This record is written below as "exCode+scripCode,windowKey". An empty
                    // record splits into a single element, so the count check fails.
                    var recentlyOpened = Constants.RecentlyOpenedMarketDepth.Split(',');

                    if (recentlyOpened.Count() > 1)
                    {
                        var recLayoutDets = recentlyOpened[0].Substring(0, exCode.Length);
                        var recLayoutpositionDets = recentlyOpened[0].Substring(exCode.Length,
                            recentlyOpened[0].Length - exCode.Length);
                    }

                    // && binds tighter than ||, so this reads (isNew && Count <
                    // MaximumMDCntPerWindow) || Count == 0. An empty collection always creates a
                    // new window, even when isNew is false. Otherwise the most recently opened
                    // window is reused in the else branch.
                    if (isNew && TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count < Constants.MaximumMDCntPerWindow || TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count == 0)
                    {
                        newKey = key;
                        var depthControl = LayoutManager.LayoutLoader(Application.Current, newKey, exCode, scripCode, ttModule, null, false);
                        depthControl.OnMarketDepthReq += new MarketDepthControl.OnMarketDepthReqHandler(OnMarketDepthReq);
                        // Dictionary.Add throws when newKey is already present. The outer catch
                        // then logs it, and the rest of the setup is skipped.
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Add(newKey, depthControl);

                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count > 1)
                        {
                            var mdWindow = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)(TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[newKey]).Parent;
                            for (int i = 0; i < TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count; i++)
                            {
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ElementAt(i).Key != newKey)
                                {
                                    var alMarketWatchKey = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ElementAt(i).Key;
                                    var mdWindow1 = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)(TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[alMarketWatchKey]).Parent;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This reuses the most recently opened window. It unsubscribes that
                        // window's feed, drops MDReq from its holder entry, and moves its control
                        // under a new key. It needs RecentlyOpenedMarketDepth to split into two
                        // parts, with a two-character exchange prefix. If it doesn't, the indexing
                        // or Substring throws and the outer catch only logs it.
                        var MarketDepthReq = new MarketDepthRequest();
                        MarketDepthReq.ExCode = recentlyOpened[0].Substring(0, 2);
                        MarketDepthReq.ScripCode = recentlyOpened[0].Substring(2);
                        var MarketDepthResponse = CloseToTPWorker(MarketDepthReq, false, Constants.TTModules.MDReq);
                        RemoveInMarketDepthHolder(ttModule, recentlyOpened[0]);
                        var mdHolder = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[recentlyOpened[1]];
                        var isRemoved = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Remove(recentlyOpened[1]);

                        // The count is taken after the removal. With two windows left and exchange
                        // 6, scrip 2885, the key is the LiveMarketDepth constant followed by
                        // "_3_6_2885".
                        newKey = string.Concat(new string[] { newKeyBuilder.Append(Constants.LiveMarketDepth).Append('_').Append(TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count + 1).ToString(), "_", exCode, "_", scripCode });
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[newKey] = mdHolder;
                    }

                    Tick tickVO = null;
                    MarketWatchItem marketWatchItem = null;
                    // Each known exchange code selects its feed instance and registers a
                    // market-watch item for MDReq. Any other code leaves tickVO null and
                    // dispatches nothing.
                    switch (exCode)
                    {
                        case "1":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.NSE);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }

                            break;
                        case "4":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.NFO);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;
                        case "2":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.BSE);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;
                        case "6":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.MCX);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;
                        case "7":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.NCD);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;
                        case "8":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.BCD);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;
                        case "9":
                            tickVO = TOPMSClient.GetInstance(Constants.ExCode.ICD);
                            {
                                marketWatchItem = new MarketWatchItem();
                                marketWatchItem.ExchangeCode = exCode;
                                marketWatchItem.ScripCode = scripCode;
                                TradeTigerContainer.DispatchAndBindCommandToClientViaKey(marketWatchItem, true, Constants.TTModules.MDReq);
                            }
                            break;


                    }

                    var dephVO = new DepthVO();
                    // The indexer throws for an exchange code missing from DictOfDepthMsgCntPerEx,
                    // which aborts the open through the outer catch.
                    dephVO.depth = DepthWindowHouseKeeping.DictOfDepthMsgCntPerEx[exCode].ConvertToInt();
                    dephVO.tick = tickVO;
                    dephVO.ExCode = exCode;

                    // A snapshot is pushed only when a feed instance was found. Loading and the
                    // marked values below still run without one.
                    if (tickVO != null)
                    {
                        ((MarketDepthControl)(TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection)[newKey]).UpdateMarketDepth(dephVO);
                    }

                    var mDPage = ((MarketDepthControl)(TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection)[newKey]);
                    mDPage.LoadMarketDepthDataAndShowMD(exCode, scripCode, true);
                    mDPage.SetMarkedDepthValue(dephVO.ConvertMarketDepthDataToMarkedDepthData());


                    var bootoutRequest = new MarketDepthRequest();
                    bootoutRequest.ExCode = exCode;
                    bootoutRequest.ScripCode = scripCode;
                    // Passing true subscribes the pair to the live feed. The close paths pass
                    // false to unsubscribe.
                    var BootOutResponse = CloseToTPWorker(bootoutRequest, true, Constants.TTModules.MDReq);

                    ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow = LayoutManager.GetToolWindowInstance(Application.Current, newKey);
                    if (toolWindow != null)
                    {
                        // This stores "exCode+scripCode,windowKey". Both the reuse branch above
                        // and RemoveMarketDepth read this format.
                        Constants.RecentlyOpenedMarketDepth = exCode + scripCode + "," + newKey;
                        Constants.NewMarketDepth = newKey;
                        Constants.RecentlyFocusedMarketDepth = newKey;
                        toolWindow.PersistenceKey = Constants.RecentlyOpenedMarketDepth;

                        var mDText = new StringBuilder();
                        var scriptmaster = CommonMethods.RetriveScripMasterOfScrip(exCode, scripCode) as ScripMaster;
                        if (scriptmaster == null) GeneralEvents.Reference.Info("Scrip found null in scrip master" + exCode + scripCode);
                        // The title becomes, for example, "6-<scrip>-MarketDepth". If the scrip
                        // isn't in the master, it is "6--MarketDepth".
                        mDText = mDText.Append(exCode).Append("-").Append((scriptmaster != null) ? scriptmaster.ToString() : string.Empty).Append("-MarketDepth");
                        toolWindow.Title = "" + mDText;
                        toolWindow.ToolTip = "" + mDText;
                        toolWindow.FocusDefaultElement();
                    }
                    // toolWindow can be null at this point, because this check sits outside the
                    // null test above.
                    if (CommonMethods.IsUATSpecialStockCashTabSpecialCase(toolWindow) && exCode == "6" && scripCode == "2885")
                    {
                        toolWindow.Title = Constants.MainWindow_Stock_And_Currency;
                        toolWindow.ToolTip = Constants.MainWindow_Stock_And_Currency;
                    }
                }
                else
                {

                    // For an already-tracked pair, the window is focused again only when MDReq is
                    // among its modules.
                    List<Constants.TTModules> ttModules = null;
                    bool found = MarketDepthHolder.TryGetValue(mdKey, out ttModules);
                    if (ttModules != null)
                    {
                        if (ttModules.Count > 0)
                        {

                            if (ttModules.Contains(Constants.TTModules.MDReq))
                            {
                                // The match is by substring, so the first window key containing
                                // the holder key is taken.
                                var existingKey = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Keys.FirstOrDefault(item => item.Contains(mdKey));
                                if (key != null)
                                {
                                    var depthControl = LayoutManager.LayoutLoader(Application.Current, key, exCode, scripCode, ttModule, null, false);
                                    var toolWindow = LayoutManager.GetToolWindowInstance(Application.Current, existingKey);
                                    toolWindow.FocusDefaultElement();
                                }

                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex.StackTrace + ex.Message);
            }


        }

        private void OnMarketDepthReq(Constants.FeedRequest feedRequest, string key)
        {
            // A feed request raised by a depth control closes that window without further
            // prompting.
            MarketDepthWindowManager.CloseMarketDepthWindow(key, false);
        }

        public void RemoveMarketDepth(string mdHolder, string mdCollection)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(mdCollection))
                {
                    var MarketDepthReq = new MarketDepthRequest();
                    // mdHolder is read as a two-character exchange code followed by the scrip
                    // code, so it must be at least two characters long.
                    MarketDepthReq.ScripCode = mdHolder.Substring(2, mdHolder.Length - 2);
                    MarketDepthReq.ExCode = mdHolder.Substring(0, 2);
                    var MarketDepthResponse = CloseToTPWorker(MarketDepthReq, false, Constants.TTModules.MDReq);

                    bool foundMarketDepth = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Remove(mdCollection);
                }
                // The recently-opened record is rebuilt from the last holder entry, so the reuse
                // branch targets that entry next.
                if (MarketDepthHolder.Count > 0)
                {
                    StringBuilder tabs = new StringBuilder();
                    var item = MarketDepthHolder.Last();
                    tabs = tabs.Append(item.Key).Append(',');
                    item = MarketDepthHolder.Last();
                    tabs = tabs.Append(item.Value);
                    Constants.RecentlyOpenedMarketDepth = tabs.ToString();
                }
                else
                {
                    // With nothing tracked, all three markers are cleared together, so no later
                    // open tries to reuse a closed window.
                    Constants.RecentlyOpenedMarketDepth = string.Empty;
                    Constants.RecentlyFocusedMarketDepth = string.Empty;
                    Constants.NewMarketDepth = string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }

        }

        /// <summary>
        /// Only one occurrence of the module is removed. The entry is deleted once its list is
        /// empty, so the holder never keeps empty lists.
        /// </summary>
        public void RemoveInMarketDepthHolder(Constants.TTModules ttModule, string mdHolderKey)
        {
            List<Constants.TTModules> ttModules;
            bool found = MarketDepthHolder.TryGetValue(mdHolderKey, out ttModules);

            if (ttModules != null)
            {
                Constants.TTModules ttModuleInTheHolder = ttModules.FirstOrDefault(item => item.Equals(ttModule));
                bool isRemoved = ttModules.Remove(ttModuleInTheHolder);

                if (ttModules.Count > 0)
                {
                    MarketDepthHolder[mdHolderKey] = ttModules;
                }
                else
                {
                    try
                    {
                        List<Constants.TTModules> receivedList = null;
                        bool isPassToRemove = MarketDepthHolder.TryRemove(mdHolderKey, out receivedList);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Info("TABC: Error occurred " + ex);
                    }
                }
            }
        }

        public static void OrderTradeConfirmation(string text)
        {
            try
            {
                OrderWindowHomeContainer.MessageBoard.AddOrderConfMessage(text);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info("Error in OrderTradeConfirmation: " + ex);
            }
        }

        public static void OrderTradeConfirmation(string text, System.Windows.Media.Brush brushes, bool isExchangeConfirmation)
        {
            try
            {
                // Exchange confirmations can be muted by configuration. When they aren't, they
                // take the New path directly, without the dispatcher check used below.
                if (isExchangeConfirmation)
                {
                    if (Constants.TradeTigerConfig.DoNotShowMsgOrderConfirmation)
                    {
                        return;
                    }
                    OrderTradeConfirmationNew(text, brushes, isExchangeConfirmation);
                }
                else
                {
                    // The message board must be touched on the UI thread. BeginInvoke returns
                    // before the message is added, so an error inside the posted delegate isn't
                    // caught by this try block.
                    if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                        {
                            OrderWindowHomeContainer.MessageBoard.AddOrderConfMessage(text, brushes, isExchangeConfirmation);
                        }));
                    }
                    else
                    {
                        OrderWindowHomeContainer.MessageBoard.AddOrderConfMessage(text, brushes, isExchangeConfirmation);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        public static void OrderTradeConfirmationNew(string text, System.Windows.Media.Brush brushes, bool isExchangeConfirmation)
        {
            try
            {
                OrderWindowHomeContainer.MessageBoard.AddOrderConfMessageNew(text, brushes, isExchangeConfirmation);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        public static void OrderTradeConfirmation(string text, System.Windows.Media.Brush brushes)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddOrderConfMessage(text, brushes);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddOrderConfMessage(text, brushes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        public static void OrderTradeConfirmationNew(string text, System.Windows.Media.Brush brushes)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Background priority runs after Normal-priority work, so these messages may
                    // appear later than order confirmations queued at the same time.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddOrderConfMessageNew(text, brushes);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddOrderConfMessageNew(text, brushes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        public static void MessengerConfirmation(string text)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddMessengerMessage(text);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddMessengerMessage(text);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info("Error in OrderTradeConfirmation: " + ex);
            }

        }

        public static void MessengerConfirmation(string text, System.Windows.Media.Brush brushes)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddMessengerMessage(text, brushes);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddMessengerMessage(text, brushes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }

        }

        public static void PriceAlert(string text, System.Windows.Media.Brush brushes)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Invoke is synchronous here, unlike the other posters. The calling thread
                    // waits until the alert is on the board.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddPriceAlertMessage(text, brushes);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddPriceAlertMessage(text, brushes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }

        }

        public static void UserRights(string text, System.Windows.Media.Brush brushes)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Background priority defers user-rights messages behind Normal work. A
                    // ClearUserRights queued at Normal can therefore run before them.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
                    {
                        {
                            OrderWindowHomeContainer.MessageBoard.AddUserRightsMessage(text, brushes);
                        }
                    }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.AddUserRightsMessage(text, brushes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }

        }

        public static void ClearUserRights()
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                        {
                            OrderWindowHomeContainer.MessageBoard.ClearUserRights();
                        }));
                }
                else
                {
                    OrderWindowHomeContainer.MessageBoard.ClearUserRights();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        /// <summary>
        /// This records a test order for the UAT services. Scrip is the exchange code, a dash, and
        /// the scrip code.
        /// </summary>
        static void InjectUATOrder(string ReqId, OrderInfo orderInfo)
        {
            try
            {
                UATOrder_Data tempUATOrder_Data = new UATOrder_Data();
                tempUATOrder_Data.ReqID = ReqId;
                tempUATOrder_Data.SKOrderID = orderInfo.SKOrderID;
                tempUATOrder_Data.OrderType = orderInfo.OrderType.ToString();
                tempUATOrder_Data.Scrip = orderInfo.ExchangeCode + Constants.SignDash + orderInfo.ScripCode;
                TradeTigerClientUAT.InjectServicesUATVO(tempUATOrder_Data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }

        /// <summary>
        /// This is the same record built from an IOrder. The order number stands in for SKOrderID,
        /// and the exchange segment stands in for the exchange code.
        /// </summary>
        static void InjectUATOrder(string ReqId, IOrder orderInfo)
        {
            try
            {
                UATOrder_Data tempUATOrder_Data = new UATOrder_Data();
                tempUATOrder_Data.ReqID = ReqId;
                tempUATOrder_Data.SKOrderID = orderInfo.OrderNumber;
                tempUATOrder_Data.OrderType = orderInfo.ExchangeOrderType.ToString();
                tempUATOrder_Data.Scrip = orderInfo.ExchangeSegment.ToString() + Constants.SignDash + orderInfo.Symbol;
                TradeTigerClientUAT.InjectServicesUATVO(tempUATOrder_Data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Info(ex);
            }
        }
    }
}
