#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.Tools;

#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void OnRequestedAdminReport(object sender, string requestTranCode, string strRequestString)
        {
            try
            {
                // Both checks must pass: advance orders must be enabled and the trader must be
                // Admin. Otherwise the request is silently ignored.
                if (ApplicationSettings.Instance().IsAdvanceOrderEnabled)
                {
                    if (Constants.TraderClient == Pelralix.TradeTiger.Global.Constants.User.Admin)
                    {
                        // The shared admin event object is reset before it is filled, so no field
                        // from an earlier request carries over. Every strategy field is then set
                        // to null on purpose, and only "1999" sets StrategyFunction.
                        AdminEventArgsInfo.ResetAdminEvent(TradeTigerClientGlobalMemoryBlock, null, null);
                        this.AdminEventArgs = AdminEventArgsInfo.GetAdminEventArgsInfo();
                        this.AdminEventArgs.TestString1 = requestTranCode;
                        this.AdminEventArgs.TestString2 = strRequestString;
                        this.AdminEventArgs.StrategySettingsXml = null;
                        this.AdminEventArgs.StrategyDBFileXml = null;
                        this.AdminEventArgs.ScripMasterChecksum = null;
                        this.AdminEventArgs.StrategyLoadSaveSettings = null;
                        this.AdminEventArgs.StrategyFunction = null;

                        switch (requestTranCode)
                        {
                            // "1999" only sets StrategyFunction and never calls UpdateGridList.
                            // The grid is refreshed only for "2009", "2011" and "2013"; any other
                            // code does nothing beyond the reset.
                            case "1999":
                                this.AdminEventArgs.StrategyFunction = "Start Strategy";
                                break;

                            case "2009":
                                this.AdminReportWindow.UpdateGridList(requestTranCode, this.AdminEventArgs);
                                break;

                            case "2011":
                                this.AdminReportWindow.UpdateGridList(requestTranCode, this.AdminEventArgs);
                                break;

                            case "2013":
                                this.AdminReportWindow.UpdateGridList(requestTranCode, this.AdminEventArgs);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(Constants.MODULE_TRADETIGERCLIENT + ex.Message + ex.StackTrace); }
        }

        private void OnOrderSent(object sender, OrderInfo e)
        {
            try
            {
                this.AddOrderInList(e, true);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void SendRequestMessage(object sender, string message)
        {
            try
            {
                this.TradeConnection.SendTradeRequestMsg(message, false);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_AddInMarketWatch(List<MarketWatchItem> marketWatchItemList)
        {
            try
            {
                this.AddInMarketWatch(marketWatchItemList, TTModules.BulkOrder);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// bAddToOrderBook is passed through unchanged. OnOrderSent always passes true.
        /// </summary>
        private void BulkOrderControl_OrderConformation(OrderInfo orderInfo, bool bAddToOrderBook)
        {
            try
            {
                this.AddOrderInList(orderInfo, bAddToOrderBook);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_BuyOrSellBulkPlacedOrderInformation(List<OrderInfo> BulkOrders, Pelralix.TradeTiger.Global.Constants.OrderType orderMode)
        {
            try
            {
                // Bulk orders of a type not enabled for advance orders are dropped without any
                // message.
                if (!IsAdvanceOrderEnabled(orderMode))
                {
                    return;
                }

                this.OrderReportControl.AddBulkOrder(BulkOrders, orderMode);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_ExitALLBulkPlacedOrderInformation(List<OrderInfo> BulkOrders)
        {
            try
            {
                if (!IsAdvanceOrderEnabled(Constants.OrderType.ExitAll))
                {
                    return;
                }

                this.OrderReportControl.AddBulkOrder(BulkOrders, Constants.OrderType.ExitAll);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void DisplayMarketWatchDataInMarketWatchControl(string excCode, List<MarketWatchItem> marketWatchItemList)
        {
            try
            {
                MarketWatchControl objMarketWatch = null;

                //This method returns the Market watch object whose name is being passed
                if (this.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    // The window key is MARKETWATCHWINDOWTITLEPREFIX plus excCode with "ScripCode"
                    // removed. For excCode "NCScripCode", the key is the prefix followed by "NC".
                    // If no window matches, a new one is created below.
                    if (this.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.MARKETWATCHWINDOWTITLEPREFIX + excCode.Replace("ScripCode", "")))
                    {
                        objMarketWatch = this.FeedServerExchanges.DicMarketWatchCollection[Constants.MARKETWATCHWINDOWTITLEPREFIX + excCode.Replace("ScripCode", "")];
                    }
                }
                if (objMarketWatch == null)
                    objMarketWatch = Executor.AddMarketWatch(TradeTigerClientGlobalMemoryBlock, excCode, true);
                // The docking pane is found by its content reference. The title becomes the full
                // excCode, including any "ScripCode" part that was stripped from the key.
                ToolWindow toolWindow = TradeTigerClientGlobalMemoryBlock.TSLDynamicDockingPanel.ToolWindows.FirstOrDefault(o => o.Content == objMarketWatch);
                toolWindow.Title = excCode.ToString();

                // Items are subscribed into the chosen window, so it starts receiving price
                // updates for them.
                this.ClientMemoryBlock.AddSubscribeSync(objMarketWatch, marketWatchItemList, true, false, false);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void AdminReportWindow_LoadScripForReport(object sender, string exchange)
        {
            try
            {
                switch (exchange)
                {
                    case "ALL":
                        {
                            Dictionary<string, string> reverseScripMaster = null;
                            lock (this.FeedServerExchanges.NCExchange.ReverseScripMaster)
                            {
                                // The NC map is copied into a new dictionary while its lock is
                                // held, so the merge below never changes the shared NC map. The
                                // window gets a private snapshot that no other thread writes.
                                reverseScripMaster = new Dictionary<string, string>(this.FeedServerExchanges.NCExchange.ReverseScripMaster);
                            }
                            // Only the BC map is locked while it is enumerated. The NC lock is
                            // already released, and the copy needs no lock.
                            lock (this.FeedServerExchanges.BCExchange.ReverseScripMaster)
                            {
                                foreach (KeyValuePair<string, string> item in this.FeedServerExchanges.BCExchange.ReverseScripMaster)
                                {
                                    try
                                    {
                                        // On a key present in both maps, the NC value stays and
                                        // the BC value is dropped. A duplicate key therefore never
                                        // throws here.
                                        if (!reverseScripMaster.ContainsKey(item.Key))
                                        {
                                            reverseScripMaster.Add(item.Key, item.Value);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(ex.Message + ex.StackTrace);
                                    }
                                }
                            }
                            this.AdminReportWindow.LoadReverseScripMaster(exchange, reverseScripMaster);
                        }
                        break;

                    case "NC":
                        // For a single exchange the shared map itself is passed, not a copy, and
                        // no lock is taken. An exchange code not listed here loads nothing.
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.NCExchange.ReverseScripMaster);
                        break;

                    case "NF":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.NFExchange.ReverseScripMaster);
                        break;

                    case "BC":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.BCExchange.ReverseScripMaster);
                        break;

                    case "BF":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.BFExchange.ReverseScripMaster);
                        break;

                    case "MX":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.MXExchange.ReverseScripMaster);
                        break;

                    case "NX":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.NXExchange.ReverseScripMaster);
                        break;

                    case "RN":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.RNExchange.ReverseScripMaster);
                        break;

                    case "RM":
                        this.AdminReportWindow.LoadReverseScripMaster(exchange, this.FeedServerExchanges.RMExchange.ReverseScripMaster);
                        break;
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void AdminReportWindow_RequestMarketPrice(object sender, string exchange, string scripCode)
        {
            try
            {
                // The market price is fetched and pushed straight to the admin window in one step,
                // so a failure in either is reported through the catch below.
                this.AdminReportWindow.UpdateMarketPrice(this.GetMarketPriceResponse(exchange, scripCode, Constants.RequestTranCode.MarketPrice));
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void DisplayMarketWatchDataInMarketWatchControl(List<MarketWatchItem> marketWatchItemList, TTModules module)
        {
            this.AddInMarketWatch(marketWatchItemList, module);
        }

        private void BulkOrderControl_MarketDepth(string scripcode, string exch)
        {
            MarketWatchItem objMarketWatchItem = TradeTigerClientMarketWatchPropertyManagement.NewMarketWatchItem();
            TradeTigerClientMarketWatchPropertyManagement.PropertySetMarketWatchScripCode(objMarketWatchItem, scripcode);
            TradeTigerClientMarketWatchPropertyManagement.PropertySetMarketWatchExchangeCode(objMarketWatchItem, TradeTigerClientMarketWatchDataManagement.ScripCodeToExchangeCode(scripcode));
            TradeTigerClientMarketWatchPropertyManagement.PropertySetMarketWatchExchangeType(objMarketWatchItem, exch);
            // The scrip master is cloned so this item can change its copy without touching the
            // shared master entry.
            TradeTigerClientMarketWatchPropertyManagement.PropertySetMarketWatchScripMaster(objMarketWatchItem, ((ScripMaster)TradeTigerClientMarketWatchDataManagement.GetScripMaster(scripcode, exch)).Clone());

            // The item is subscribed and the depth view is refreshed only when the item's market
            // watch reports a count above zero.
            if (TradeTigerClientMarketWatchPropertyManagement.GetMarketWatchCount(TradeTigerClientMarketWatchPropertyManagement.PropertyGetMarketWatchMarketWatchObject(objMarketWatchItem)) > 0)
            {
                bool bWindowExist = this.ClientMemoryBlock.AddSubscribeSync(objMarketWatchItem, true, Constants.TTModules.MarketDepthControl);
                this.DisplayMarketData_MarketDepth_MarketWatch_Ticker(TradeTigerClientMarketWatchDataManagement.ScripCodeToExchangeCode(scripcode), exch, false, null, Constants.TTModules.The_Bulk_Order_Control);
            }

            // The name joins the exchange code from the scrip code with exch. For exchange code
            // "NC" and exch "C", it is "NCC".
            string strMarketMarketDepth = new StringBuilder().Append(TradeTigerClientMarketWatchDataManagement.ScripCodeToExchangeCode(scripcode)).Append(exch).ToString();

            bool bOpenMarketDepth = TradeTigerClientMarketWatchValidationManagement.MarketWatchExistWithName(this.ClientDockingManager, strMarketMarketDepth);
        }

        private void oMFOrderReportControl_OnMarketWatchSubscribeSync(object sender, string strMarketWatch, List<MarketWatchItem> marketWatchItemList)
        {
            try
            {
                GridDataManager.FillGridMarketWatchMF(this.ClientMemoryBlock, marketWatchItemList);
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }

        public void InitializeMasterDownloader()
        {
            try
            {
                // All exchange completion events are wired here. NC, BC, NF, BF, RN, RM, MX, MF
                // and NX each have their own handler.
                this.MasterDownloaderWindow.OnRequest += new MasterDownloaderControl.OnRequestHanlder(MasterDownloaderWindow_OnRequest);

                this.MasterDownloaderWindow.OnDownloaderCancel += new MasterDownloaderControl.OnDownloaderCancelHandler(MasterDownloaderWindow_OnDownloaderCancel);

                this.MasterDownloaderWindow.OnClosing += new MasterDownloaderControl.OnClosingHandler(MasterDownloaderWindow_OnClosing);

                this.MasterDownloaderWindow.OnDFTServerNCResponseCompleted += new MasterDownloaderControl.OnDFTServerNCResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerNCResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerBCResponseCompleted += new MasterDownloaderControl.OnDFTServerBCResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerBCResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerNFResponseCompleted += new MasterDownloaderControl.OnDFTServerNFResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerNFResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerBFResponseCompleted += new MasterDownloaderControl.OnDFTServerBFResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerBFResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerRNResponseCompleted += new MasterDownloaderControl.OnDFTServerRNResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerRNResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerRMResponseCompleted += new MasterDownloaderControl.OnDFTServerRMResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerRMResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerMXResponseCompleted += new MasterDownloaderControl.OnDFTServerMXResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerMXResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerMFResponseCompleted += new MasterDownloaderControl.OnDFTServerMFResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerMFResponseCompleted);

                this.MasterDownloaderWindow.OnDFTServerNXResponseCompleted += new MasterDownloaderControl.OnDFTServerNXResponseCompletedHandler(MasterDownloaderWindow_OnDFTServerNXResponseCompleted);
            }
            catch (System.Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }
    }
}
