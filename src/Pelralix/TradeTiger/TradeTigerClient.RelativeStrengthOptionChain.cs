/*
 * Connects the relative-strength panel, the trade calculator, the option chain and the smart
 * option controls to the main client by creating each control and subscribing client handlers to
 * its events. The handlers turn control requests into market-watch work: adding scrips to
 * FeedServerExchanges under keys built from the RELATIVE_STRENGTH tab number and a bull/bear type,
 * saving scrip lists, and opening order, depth, chart, span-calculator and subscription windows.
 * The relative-strength, trade calculator and smart option initializers build their control only
 * while the field is null, but the two option chain initializers build a new control and rebind
 * its handlers on every call. The two price-request handlers share
 * MarketWatchScripSubscriptionList and NFExchange.AddedMarketWatch. A token that is already
 * subscribed has its stored tick pushed back through a static callback. Otherwise a placeholder
 * tick and market watch item are built and registered through AddScrip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.MarketWatch;
using Microsoft.Win32;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.StockBoard;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Net.Http;
using System.Dynamic;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.MarketDepth;
using System.Security.Principal;
using Pelralix.TradeTiger.AddScrip;
using System.Windows.Automation.Provider;
using System.Media;



namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        /// <summary>
        /// Builds the relative-strength control only on the first call. Later calls keep the
        /// existing instance and its subscriptions, so the handlers are never attached twice.
        /// InitializeRelativeStrengthSetting runs only after all five handlers are attached.
        /// </summary>
        internal void InitializeRelativeStrength()
        {
            try
            {
                if (UcRelativeStrength == null)
                {
                    UcRelativeStrength = new UCRelativeStrength();
                    UcRelativeStrength.OnFeedRequest += UcRelativeStrength_OnFeedRequest;
                    UcRelativeStrength.OnTradeCalculator += UcRelativeStrength_OnTradeCalculator;
                    UcRelativeStrength.OnAddToMWandSaveScripList += UcRelativeStrength_OnAddToMWandSaveScripList;
                    UcRelativeStrength.OnInvokeGraph += UcRelativeStrength_OnInvokeGraph;
                    UcRelativeStrength.OnSubscription += UcRelativeStrength_OnSubscription;
                    UcRelativeStrength.InitializeRelativeStrengthSetting();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. If it is thrown after the constructor,
                // UcRelativeStrength stays non-null, and later calls skip the wiring block.
                Logger.Logger.GetInstance.Error("TradeTigerClient.InitializeRelativeStrength : " + ex);
            }
        }

        /// <summary>
        /// Shows a modal subscription prompt for the relative strength module. A subscription
        /// request made from the popup is routed to BuildQueryForSubsRequest. The popup is stored
        /// in MainWindow.Reference.objSubscription before ShowDialog, so other code can reach it
        /// while the modal dialog blocks this call.
        /// </summary>
        private void UcRelativeStrength_OnSubscription()
        {
                SubscriptionPopUp subscriptionMsg = new SubscriptionPopUp(SubscriptionMessage.RSMsg, SubscriptionMessage.SubscribeContent, (int)Constants.TTModules.RelativeStrength, true);
                subscriptionMsg.Title = Constants.RelativeStrengthTitle;
                subscriptionMsg.OnSubscriptionReq += new SubscriptionPopUp.OnSubscriptionReqHandler(this.BuildQueryForSubsRequest);
                MainWindow.Reference.objSubscription = subscriptionMsg;
                var result = subscriptionMsg.ShowDialog();
        }

        #region OnTradeCalculator

        private void UcRelativeStrength_OnTradeCalculator()
        {
            try
            {
                // Raised by the relative-strength control. It brings up the TRADE_JOURNAL tab on
                // the main window and then checks that tab's visibility with the force flag set to
                // true.
                Utility.ManageTabview(MainWindow.Reference, Constants.TRADE_JOURNAL);
                bool isValid = Utility.CheckIsTabVisible(MainWindow.Reference, Constants.TRADE_JOURNAL, true);

            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcRelativeStrength_OnTradeCalculator : " + ex);
            }
        }

        #endregion OnTradeCalculator

        /// <summary>
        /// Builds the trade calculator once, guarded by the null check. Its add-scrip, bulk-order,
        /// add-to-market-watch, depth and graph events reuse the relative-strength handlers. No
        /// feed-request or subscription handler is attached to this control.
        /// </summary>
        internal void InitializeTradeCalculator()
        {
            try
            {
                if (UCTradeCalculator == null)
                {
                    UCTradeCalculator = new UCTradeCalculator();
                    UCTradeCalculator.OnOpenAddScrip += UcRelativeStrength_OnOpenAddScrip;
                    UCTradeCalculator.OnBulkOrder += UcRelativeStrength_OnOrder;
                    // The trade calculator's order event is routed to the single-order
                    // handler. That handler acts only on buy, sell and short actions.
                    UCTradeCalculator.OnOrder += RMOrderCancelHandler;
                    UCTradeCalculator.OnAddToMWandSaveScripList += UcRelativeStrength_OnAddToMWandSaveScripList;
                    UCTradeCalculator.OnMarketDepth += UcRelativeStrength_OnMarketDepth;
                    UCTradeCalculator.OnInvokeGraph += UcRelativeStrength_OnInvokeGraph;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcRelativeStrength_OnOpenAddScrip : " + ex);
            }
        }

        /// <summary>
        /// The market watch key is the RELATIVE_STRENGTH tab number, an underscore and the type
        /// name, for example "N_BULL" for tab number N and type BULL. A market watch window is
        /// created first when the collection is empty or has no entry for that key. Every branch
        /// then sets LastFocusedMarketWatch to the key before calling AddScrip with the
        /// RelativeStrength module tag.
        /// </summary>
        private void UcRelativeStrength_OnAddToMWandSaveScripList(Constants.BullBearNames type, System.Collections.Generic.List<MarketWatchItem> newMWItems)
        {
            try
            {
                if (ObservableBinder.GetList(FeedServerExchanges.DicMarketWatchCollection).Count > 0)
                {
                    if (FeedServerExchanges.DicMarketWatchCollection.ContainsKey(((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString()))
                    {
                        Constants.LastFocusedMarketWatch = ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString();
                        FeedServerExchanges.AddScrip(newMWItems, true, Constants.TTModules.RelativeStrength);
                    }
                    else
                    {
                        Utility.AddToMarketWatchWindow(MainWindow.Reference, type.ToString(), ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString(), "");
                        Constants.LastFocusedMarketWatch = ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString();
                        FeedServerExchanges.AddScrip(newMWItems, true, Constants.TTModules.RelativeStrength);
                    }
                }
                else
                {
                    Utility.AddToMarketWatchWindow(MainWindow.Reference, type.ToString(), ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString(), "");
                    Constants.LastFocusedMarketWatch = ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH) + "_" + type.ToString();
                    FeedServerExchanges.AddScrip(newMWItems, true, Constants.TTModules.RelativeStrength);
                }

                // Saves the added items with the save routine for the given type. A type that
                // matches none of the four cases is still added to market watch, but no list is
                // saved.
                switch (type)
                {
                    case Constants.BullBearNames.BEAR:
                        Utility.SaveBearScripList(newMWItems);
                        break;

                    case Constants.BullBearNames.BULL:
                        Utility.SaveBullScripList(newMWItems);
                        break;

                    case Constants.BullBearNames.BEARHV_BEARFV:
                        Utility.SaveBearHVBearFVScripList(newMWItems);
                        break;

                    case Constants.BullBearNames.BULLHV_BULLFV:
                        Utility.SaveBullHVBullFVScripList(newMWItems);
                        break;
                }


                // Looks up the collection under the key that was set above. Any exception from
                // this lookup is caught and logged by the handler below.
                string mwCaption = Utility.GetMarketWatchCaption(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcRelativeStrength_OnOpenAddScrip : " + ex);
            }
        }

        /// <summary>
        /// Writes the list to fileName with BinaryFormatter. FileMode.Create replaces an existing
        /// file or creates a new one. If serialization fails, for example because an item type is
        /// not marked serializable, the error is only logged, and the file may be left empty or cut
        /// short.
        /// </summary>
        public void SaveScripList(string fileName, System.Collections.Generic.List<MarketWatchItem> newMWItems)
        {
            try
            {
                using (System.IO.Stream stream = System.IO.File.Open(fileName, System.IO.FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binaryFormatter.Serialize(stream, newMWItems);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error(ex);
            }
        }

        /// <summary>
        /// Response need to handle from order window,This function is called after placed order within order window.
        /// </summary>
        private void UcRelativeStrength_OnOrder(OrderInfo objOrderInfo, List<OrderInfo> lstMultipleOrders)
        {
            try
            {
                // A null or empty list ends the handler, so a lone objOrderInfo without multiple
                // orders never opens a window here.
                if (lstMultipleOrders == null || lstMultipleOrders.Count <= 0)
                {
                    return;
                }
                // Opens the bulk order window with both the single order and the list. The invoke
                // source passed is OrderInvoke.ADMIN_REPORT.
                ShowBulkOrderWindow(objOrderInfo, lstMultipleOrders, true, false, false, OrderInvoke.ADMIN_REPORT);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcRelativeStrength_OnOrder() : " + "Exception occured.\n" + ex);
            }
        }

        /// <summary>
        /// The best-5 depth request is forwarded only when the ShowBest5Bid user setting is on.
        /// Otherwise the request is silently dropped.
        /// </summary>
        private void UcRelativeStrength_OnMarketDepth(object sender, string index, string exCode)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                Request_From_RS_To_MC_FOR_BEST_5(this, index, exCode, false, null, Constants.TTModules.RelativeStrength);
            }
        }

        /// <summary>
        /// The chart request is forwarded only when the ShowChart user setting is on. Every extra
        /// flag is passed as false and both trailing arguments as null.
        /// </summary>
        private void UcRelativeStrength_OnInvokeGraph(object sender, string index, string exCode)
        {
            if (Global.UserSettings.Reference.ShowChart)
            {
                Request_From_RS_To_MC_FOR_CHART(this, index, exCode, false, false, false, false, null, null);
            }
        }

        /// <summary>
        /// A null item returns at once. For the three trading actions, the order window opens only
        /// when the item has a non-empty Token. Every other listed action, and any action not
        /// listed, does nothing.
        /// </summary>
        private void RMOrderCancelHandler(OrderInfo item, Constants.MarketWatchAction MWA)
        {
            try
            {
                if (item == null)
                {
                    return;
                }

                switch (MWA)
                {
                    case Constants.MarketWatchAction.WS_BUY:
                    case Constants.MarketWatchAction.WS_SELL:
                    case Constants.MarketWatchAction.WS_SHTS:
                        {
                            if (!Utility.IsNullOrEmpty(item.Token))
                            {
                                ShowBulkOrderWindow(item, true);
                            }
                        }
                        break;
                    case Constants.MarketWatchAction.WS_CALLAUCTION:
                        break;
                    case Constants.MarketWatchAction.WS_PREOPEN:
                        break;
                    case Constants.MarketWatchAction.WS_ONLYBUY:
                        break;
                    case Constants.MarketWatchAction.WS_ONLYSELL:
                        break;
                    case Constants.MarketWatchAction.WS_CALLNPUT:
                        break;
                    case Constants.MarketWatchAction.WS_ALERTTOTRADE:
                        break;
                    case Constants.MarketWatchAction.WS_PRICEALERT:
                        break;
                    case Constants.MarketWatchAction.WS_OPTIONCHAIN:
                        break;
                    case Constants.MarketWatchAction.WS_SPANCALCULATOR:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.AddScrip() : " + "Exception occured.\n" + ex);
            }
        }

        /// <summary>
        /// Replaces UcOptionChain with a new control on every call. All six handlers are attached
        /// before LoadScrip receives the option chain info and document id.
        /// </summary>
        internal void InitializeOptionChain(OptionChainInfo obj, string docID)
        {
            UcOptionChain = new OptionChainControl();
            UcOptionChain.OnAddScrip += UcOptionChain_OnAddScrip;
            UcOptionChain.OnFilterMarketWatch += UcOptionChain_onFilter;
            UcOptionChain.OnMarketPriceRequest += UcOptionChain_OnMarketPriceRequest;
            UcOptionChain.OnSortMarketwatch += UcOptionChain_OnSortMarketwatch;
            UcOptionChain.OnChangeScrip += UcOptionChain_OnChangeScrip;
            UcOptionChain.OnInitSpanCalculator += UcOptionChain_OnInitSpanCalculator;
            UcOptionChain.LoadScrip(obj, docID);
        }

        /// <summary>
        /// The guard reads Reference.UcSmartOption and skips creation once a control exists. Smart
        /// option shares the filter handler with the option chain but has its own price-request
        /// handler, which replies through SmartOption.OnTickUpdateSmartOption.
        /// </summary>
        internal void InitializeSmartOption()
        {
            if (Reference.UcSmartOption == null)
            {
                UcSmartOption = new SmartOption();
                UcSmartOption.OnFilterMarketWatch += UcOptionChain_onFilter;
                UcSmartOption.OnMarketPriceRequest += UcSmartOption_OnMarketPriceRequest;
            }
        }

        /// <summary>
        /// If exCode is already subscribed, the stored NF market watch entry is looked up. Its tick
        /// is pushed to the smart option callback only when LTP is above zero; otherwise an error
        /// is logged. If exCode is not subscribed, a new NFO tick with token exCode is built and
        /// registered.
        /// </summary>
        private void UcSmartOption_OnMarketPriceRequest(object sender, string index, string exCode)
        {
            try
            {
                MarketWatchVO mwVO = null;
                if (Reference.MarketWatchScripSubscriptionList.Contains(exCode))
                {
                    bool isContains = FeedServerExchanges.NFExchange.AddedMarketWatch.TryGetValue(exCode, out mwVO);
                    if (mwVO != null)
                    {
                        if (mwVO.Tick.LTP > 0)
                        {
                            if (SmartOption.OnTickUpdateSmartOption != null)
                            {
                                SmartOption.OnTickUpdateSmartOption(mwVO.Tick);
                            }
                        }
                        else
                        {
                            if (mwVO != null && mwVO.Tick != null)
                            {
                                Logger.Logger.GetInstance.Error("Query Feed is Null " + mwVO.Tick.ScripName);
                            }
                            else
                            {
                                Logger.Logger.GetInstance.Error("Query feed MarketwatchObject is null");
                            }
                        }
                    }
                    else
                    {
                        // Subscribed, but no entry exists in AddedMarketWatch for this code, so
                        // only the code is logged.
                        Logger.Logger.GetInstance.Error("Query Feed is Null " + exCode);
                    }
                }
                else
                {
                    // The placeholder tick gets exCode as its token and "DEFAULT" as its external
                    // scrip code, and its feed exchange is derived from its own exchange.
                    Tick tick = Utility.InitializeTick(Constants.ExCode.NFO);
                    Utility.SetToken(tick, exCode);
                    Utility.SetExternalScripCode(tick, "DEFAULT");
                    Utility.SetFeedExchange(tick, Utility.GetFeedExchange(tick.Exchange));
                    mwVO = Utility.PrepareMarketWatchVO();
                    Utility.FillMarketVOWithTick(mwVO, tick);
                    // The placeholder is stored under tick.Token, which SetToken set from exCode.
                    // A later subscribed request looks up this same key.
                    FeedServerExchanges.NFExchange.AddedMarketWatch[tick.Token] = mwVO;
                    FeedServerExchanges lstNF = FeedServerExchanges;
                    MarketWatchItem item = Utility.PrepareMarketWatchItem();
                    Utility.SetExchange(item, Utility.GetFeedExchange("DEFAULT"));
                    Utility.SetScripCode(item, "DEFAULT");
                    Utility.SetToken(item, tick.Token);
                    Utility.SetTradeSymbol(item, tick.ScripName);
                    // The placeholder item is added under the OPTION_CHAIN module tag. Both mwVO
                    // and the result of AddScrip are discarded afterwards.
                    bool isAdded = lstNF.AddScrip(item, true, Constants.TTModules.OPTION_CHAIN);
                    mwVO = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("Response - Exception: " + "Smart Option Request" + ex);
            }
        }

        /// <summary>
        /// Acts only when items equals Constants.INDEX. It adds the scrips and then refreshes the
        /// FO market watch switch, passing isFilterRequired through. A null value or any other
        /// value is ignored.
        /// </summary>
        private void UcOptionChain_OnAddScrip(string items, System.Collections.Generic.List<MarketWatchItem> newMWItems, bool isFilterRequired)
        {
            try
            {
                if (items != null)
                {
                    if (items.Equals(Constants.INDEX))
                    {
                        FeedServerExchanges.AddScrip(newMWItems, true);
                        Utility.InvokeFomarketWatchSwitchForOptionChain(FeedServerExchanges, isFilterRequired);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcOptionChain_OnAddScrip() : " + ex);
            }
        }

        /// <summary>
        /// Opens the span calculator by calling the main window's menu click handler with a null
        /// sender and null event args.
        /// </summary>
        private void UcOptionChain_OnInitSpanCalculator(object sender)
        {
            MainWindow.Reference.ToolsSpanCalc_Click(null, null);
        }

        /// <summary>
        /// Wires a new control like InitializeOptionChain, but builds it with the true constructor
        /// argument and calls no LoadScrip. It sets Key to docId and selectedScripCode to the
        /// tick's token instead. There is no try block, so a null objTick throws to the caller.
        /// </summary>
        internal void SwitchToOptionChainCntrl(Tick objTick, string docId)
        {
            UcOptionChain = new OptionChainControl(true);
            UcOptionChain.OnAddScrip += UcOptionChain_OnAddScrip;
            UcOptionChain.OnFilterMarketWatch += UcOptionChain_onFilter;
            UcOptionChain.OnMarketPriceRequest += UcOptionChain_OnMarketPriceRequest;
            UcOptionChain.OnSortMarketwatch += UcOptionChain_OnSortMarketwatch;
            UcOptionChain.OnChangeScrip += UcOptionChain_OnChangeScrip;
            UcOptionChain.OnInitSpanCalculator += UcOptionChain_OnInitSpanCalculator;
            UcOptionChain.Key = docId;
            UcOptionChain.selectedScripCode = objTick.Token;
        }

        /// <summary>
        /// Both captions get the same text, the OPTION_CHAIN constant followed by the expiry. For
        /// an expiry "E", the text is OPTION_CHAIN + "E". The tool window title is changed only
        /// when the option chain is integrated. The market watch caption is changed only when a
        /// tool window matching scripCode hosts an option chain control with a market watch
        /// container.
        /// </summary>
        private void UcOptionChain_OnChangeScrip(string scripCode, string selectedExpiry)
        {
            try
            {
                if (Pelralix.TradeTiger.OptionChain.UCOptionChain.IsIntegratedInTT)
                {
                    ToolWindow windowObject = Utility.SelectOptionView(UCOptionChainCntrl) as ToolWindow;
                    if (windowObject != null)
                    {
                        windowObject.Title = Constants.OPTION_CHAIN + selectedExpiry;
                    }
                }
                ToolWindow selectedWin = FindToolWindow(MainWindow.Reference.dockSiteMain.ToolWindows, scripCode);
                if (selectedWin != null)
                {
                    OptionChainControl uC_OC = Utility.SelectOptionView(selectedWin) as OptionChainControl;
                    if (uC_OC != null)
                    {
                        
                        MarketWatchControl mc = Utility.SelectGridFOMarketWatchContainer(uC_OC.GridFOMarketWatchContainer) as MarketWatchControl;
                        if (mc != null)
                        {
                            mc.Caption = Constants.OPTION_CHAIN + selectedExpiry;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcOptionChain_OnChangeScrip() : " + ex);
            }
        }

        /// <summary>
        /// Runs the same FO market watch switch as the INDEX add path, but adds no scrips.
        /// </summary>
        private void UcOptionChain_OnSortMarketwatch(bool isFilterRequired)
        {
            try
            {
                Utility.InvokeFomarketWatchSwitchForOptionChain(FeedServerExchanges, isFilterRequired);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcOptionChain_OnSortMarketwatch() : " + ex);
            }
        }

        #region Smartoption marketwatch service

        /// <summary>
        /// Works like the smart option handler but replies through
        /// OptionChainControl.OnTickUpdateOptionChain. A subscribed code with no stored entry logs
        /// nothing. The unsubscribed path sets no feed exchange on the tick and does not store the
        /// placeholder in AddedMarketWatch.
        /// </summary>
        private void UcOptionChain_OnMarketPriceRequest(object sender, string index, string exCode)
        {
            try
            {
                MarketWatchVO mwVO = null;
                if (MarketWatchScripSubscriptionList.Contains(exCode))
                {
                    bool isContains = FeedServerExchanges.NFExchange.AddedMarketWatch.TryGetValue(exCode, out mwVO);
                    if (mwVO != null)
                    {
                        if (mwVO.Tick.LTP > 0)
                        {
                            if (OptionChainControl.OnTickUpdateOptionChain != null)
                            {
                                OptionChainControl.OnTickUpdateOptionChain(mwVO.Tick);
                            }
                        }
                        else
                        {
                            if (mwVO != null && mwVO.Tick != null)
                            {
                                Logger.Logger.GetInstance.Error("Query Feed is Null " + mwVO.Tick.ScripName);
                            }
                            else
                            {
                                Logger.Logger.GetInstance.Error("Query feed MarketwatchObject is null");
                            }
                        }
                    }
                }
                else
                {
                    Tick tick = Utility.InitializeTick(Constants.ExCode.NFO);
                    Utility.SetToken(tick, exCode);
                    Utility.SetExternalScripCode(tick, "DEFAULT");
                    mwVO = Utility.PrepareMarketWatchVO();
                    Utility.FillMarketVOWithTick(mwVO, tick);
                    // GetOptionCounter takes the shared LastFocusedOptionChainNumber by reference,
                    // so this call can change the counter for other option chain code.
                    string key = Constants.OPTION_CHAIN_QUERY + Utility.GetOptionCounter(ref Constants.LastFocusedOptionChainNumber);
                    FeedServerExchanges lstNF = FeedServerExchanges;
                    MarketWatchItem item = Utility.PrepareMarketWatchItem();
                    Utility.SetExchange(item, Utility.GetFeedExchange("DEFAULT"));
                    Utility.SetScripCode(item, "DEFAULT");
                    Utility.SetToken(item, tick.Token);
                    Utility.SetTradeSymbol(item, tick.ScripName);
                    bool isAdded = lstNF.AddScrip(item, true, Constants.TTModules.OPTION_CHAIN);
                    mwVO = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcOptionChain_OnMarketPriceRequest() : " + ex);
            }
        }

        #endregion Smartoption marketwatch service

        /// <summary>
        /// Constants.INDEX adds the items and Constants.INDEX_FUTURE removes them from the module.
        /// Both pass the combo-selection and load-origin flags through unchanged. A null value or
        /// any other value does nothing.
        /// </summary>
        private void UcOptionChain_onFilter(string exp, System.Collections.Generic.List<MarketWatchItem> items, bool loadByDefaultComboSelection, bool invokeFromLoadOptionChain)
        {
            try
            {
                if (exp != null)
                {
                    if (exp.Equals(Constants.INDEX))
                    {
                        FeedServerExchanges.AddScrip(items, true, loadByDefaultComboSelection, invokeFromLoadOptionChain);
                    }
                    else if (exp.Equals(Constants.INDEX_FUTURE))
                    {
                        FeedServerExchanges.RemoveScripsFromModule(items, true, loadByDefaultComboSelection, invokeFromLoadOptionChain);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcOptionChain_onFilter() : " + ex);
            }
        }

        /// <summary>
        /// When responseAddScrip is true, it activates the relative-strength market watch tab and
        /// then the trade journal tab, using this client rather than MainWindow.Reference. When it
        /// is false, it brings up the add-scrip tab and switches that control to relative-strength
        /// mode.
        /// </summary>
        private void UcRelativeStrength_OnOpenAddScrip(bool responseAddScrip)
        {
            try
            {
                if (responseAddScrip)
                {
                    Utility.MarketWatchActive(MainWindow.Reference, ((int)Constants.MarketWatchTabs.RELATIVE_STRENGTH).ToString(), null, false);
                    Utility.ManageTabview(this, Constants.TRADE_JOURNAL);
                }
                else
                {
                    Utility.ManageTabview(MainWindow.Reference, Constants.ADD_SCRIP);
                    bool isValid = Utility.CheckIsTabVisible(MainWindow.Reference, Constants.ADD_SCRIP, true);
                    Utility.ActiveRelativeStrength(UCTCAddScrip);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.UcRelativeStrength_OnOpenAddScrip() : Exception occured.\n" + ex);
            }
        }

        /// <summary>
        /// Forwards the scrip code to the global market-watch-to-chart request with the flag set to
        /// false. Any exception is only logged.
        /// </summary>
        private void UcRelativeStrength_OnFeedRequest(string scripCode)
        {
            try
            {
                Constants.GlobalData.Request_From_MW_To_MC(scripCode, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error(ex);
            }
        }
    }
}
