#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Order;
using System.Xml.Serialization;
using Pelralix.TradeTiger.TraderLibrary;
using System.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.MFOrder;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using System.ServiceModel;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.MarketWatch;


#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds an RMS confirmation from the first commodity response and queues it on the YGW
        /// order processor. Unlike the other response builders, it writes nothing to the status map
        /// and logs failures instead of throwing.
        /// </summary>
        private static void AddAmiCommodityOrderResponse(List<BulkorderItemComm> bulkItems, int sampleFlag, List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> responses)
        {
            try
            {
                var rmsconf = new OrderRMSResp1Leg();
                rmsconf.sampleflag = sampleFlag;
                // An empty responses list throws here and is logged by the catch below.
                rmsconf.Orderid = responses[0].TTSequnumber;

                rmsconf.Status = responses[0].Status;
                rmsconf.TTSequenceNumber = responses[0].TTSequnumber;
                rmsconf.LastActivityReference = responses[0].LastActivityReference;
                CObject temp = new CObject();
                temp.type = Constants.objecttype.RMSORDCOMM;
                temp.RMSConf = rmsconf;
                YGW.A().objAmiProcessOrder.AddOrder(temp);
            }
            catch (Exception ex)
            {
                YGW.A().objAmiProcessOrder.LogException(ex, "TradeTigerClient");
            }

        }

        /// <summary>
        /// Each call adds another handler, so calling this twice makes every order and subscription
        /// request run twice.
        /// </summary>
        internal void SubscribeAmiProcessEvents()
        {
            YGW.A().objAmiProcessOrder.OnOrder += new AmiProcessOrder.OnOrderHandler(DController_OnOrder);
            YGW.A().objAmiProcessOrder.OnBulkOrder += new AmiProcessOrder.OnBulkOrderHandler(objAmiProcessOrder_OnBulkOrder);
            YGW.A().OnTickRequest += new AmiStgyProcess.OnTickRequest(TradeTigerClient_OnTickRequest);
            YGW.A().OnMktDepRequest += new AmiStgyProcess.OnMktDepRequest(TradeTigerClient_OnMktDepRequest);
        }

        /// <summary>
        /// Registers or removes a market-depth subscription under the plugin setting module,
        /// depending on status. The returned value is not used.
        /// </summary>
        private void TradeTigerClient_OnMktDepRequest(MarketDepthRequest Req, Boolean status)
        {

            try
            {
                MarketDepthVO MktDepth = ItemListControlPool.instance.AddItemToItemListControl(this, Req, status, Constants.TTModules.AMIBROKER_SETTING);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// Tick subscriptions from the plugin are filed under AMIBROKER_SETTING, while strategy
        /// ticks use STRATEGY_MARKETWATCH.
        /// </summary>
        private void TradeTigerClient_OnTickRequest(List<MarketWatchItem> Scrip, bool Status)
        {

            try
            {
                 var tickvo = ItemListControlPool.instance.AddItemToItemListControl(this, Scrip, Status, Constants.TTModules.AMIBROKER_SETTING);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        public void ShowSheruAmiStgySettingWindow(string triggerSource)
        {
            try
            {

                SheruAmiSettingControlPool.instance.ShowActiveTTModuleObject(SheruAmiSettingWindow, triggerSource);

                // The caption key is StgyAddScrip, not ShowSheruAmiStgy, so this text change lands
                // on the strategy-setting panel entry.
                if (iseditAmiStgySetting)
                {
                    WBU.A().J(Constants.StgyAddScrip, ref LanguageDictionary.Current.closestrategyscrip, strategyscrip.closestrategyscrip);
                }
                else
                {
                    WBU.A().J(Constants.StgyAddScrip, ref LanguageDictionary.Current.closestrategyscrip, strategyscrip.openstrategyscrip);
                }
                // A window already listed is re-docked by name. Otherwise its layout is loaded
                // fresh.
                if ((Constants.IgniteWindowsList.Contains(Constants.ShowSheruAmiStgy)) == true)
                {
                    Boolean IsDockAdded = WBU.A().V(Constants.curentWorkspace, Constants.ShowSheruAmiStgy, true);
                }
                else
                {
                    ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.ShowSheruAmiStgy);
                }

                // The edit flag lasts for one opening only. It is cleared even when the window
                // already existed.
                iseditAmiStgySetting = false;

            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        internal void InitializeSheruAmiSettingWindow()
        {
            // Instantiate SheruAmiSettingWindow
            try
            {
                // Handlers are attached to the newly created window only. Replacing the field
                // later leaves the new instance without them.
                SheruAmiSettingWindow = SheruAmiSettingControlPool.instance.CreateNewSheruAmiSettingWindow();
                SheruAmiSettingWindow.OnLoadAddScrip += new SheruAmiSetting.onLoadAddScripHandler(SheruAmiSettingWindow_OnLoadAddScrip);
                SheruAmiSettingWindow.OnAddHandlerFromStgyMktwt += new SheruAmiSetting.OnAddHandlerFromStgyMktwt(SheruAmiSettingWindow_OnAddFromStgyMktwt);
                SheruAmiSettingWindow.OnAddStgySetting += new SheruAmiSetting.OnAddStgySettingHandler(SheruAmiSettingWindow_OnAddStgySetting);
                SheruAmiSettingWindow.OnCloseStgySetting += new SheruAmiSetting.OnCloseStgySettingHandler(SheruAmiSettingWindow_OnCloseStgySetting);
                SheruAmiSettingWindow.OnUpdateStgySetting += new SheruAmiSetting.OnAddScriptControlHandler(SheruAmiSettingWindow_OnUpdateStgySetting);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        private void SheruAmiSettingWindow_OnUpdateStgySetting()
        {
            ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.AddScrip, null, false);
            // Registers the Add Scrip caller by workspace name, whereas the load handler below
            // registers this client object.
            MWControlPool.instance.SetAddScripCaller(Constants.curentWorkspace, Constants.ShowSheruAmiStgy);
        }

        public void SheruAmiSettingWindow_OnCloseStgySetting()
        {
            // false hides the dock. The returned flag is not used.
            Boolean StgySettingdock = WBU.A().V(Constants.curentWorkspace, Constants.ShowSheruAmiStgy, false);
        }

        public void SheruAmiSettingWindow_OnAddStgySetting(string sender, CAmiStrategyMaster stgyMaster)
        {
            ToolWindow cmdStgyMktw = ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.ShowSheruAmiSheruMw, stgyMaster);
        }

        public void SheruAmiSettingWindow_OnLoadAddScrip(object sender)
        {
            ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.AddScrip, null, false);
            MWControlPool.instance.SetAddScripCaller(this, Constants.StgyAddScrip);

        }

        public void OnOrderSend(string Ordersend)
        {
            BHU.B(this).A(Ordersend, false);
        }

        /// <summary>
        /// Builds an RMS confirmation from the first equity response, records its status by the
        /// part after '=', and queues it on the plugin order processor. bulkItems is not read.
        /// </summary>
        private static void AddEquityOrderResponse(List<BulkorderItemComm> bulkItems, int sampleFlag, List<Pelralix.TradeTiger.TS.Equity.OrderResponse> responses)
        {
            var rmsconf = new OrderRMSResp1Leg();
            rmsconf.sampleflag = sampleFlag;
            // Only the first response is read. The order id and the sequence number both take
            // TTSequnumber, and an empty list throws ArgumentOutOfRangeException.
            rmsconf.Orderid = responses[0].TTSequnumber;

            rmsconf.Status = responses[0].Status;
            rmsconf.TTSequenceNumber = responses[0].TTSequnumber;
            rmsconf.LastActivityReference = responses[0].LastActivityReference;
            CObject temp = new CObject();
            temp.type = Constants.objecttype.RMSORDCOMM;
            temp.RMSConf = rmsconf;

            // Equity sequence numbers carry a key after '='. For "X=123" the status is stored
            // under "123". A value with no '=' throws IndexOutOfRangeException, and since this
            // method has no try block, the exception reaches the caller.
            SnapToExcelList.dicTTSheruIDvsSheruID2L[rmsconf.Orderid.Split('=')[1]] = rmsconf.Status;
            plugin.objAmiProcessOrder.AddOrder(temp);

        }

        /// <summary>
        /// Same as the equity builder, but the status map key is the whole sequence number.
        /// </summary>
        private static void AddDerivativesBulkOrderResponse(List<BulkorderItemComm> bulkItems, int sampleFlag, List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> responses)
        {
            var rmsconf = new OrderRMSResp1Leg();
            rmsconf.sampleflag = sampleFlag;
            rmsconf.Orderid = responses[0].TTSequnumber;

            rmsconf.Status = responses[0].Status;
            rmsconf.TTSequenceNumber = responses[0].TTSequnumber;
            rmsconf.LastActivityReference = responses[0].LastActivityReference;
            CObject temp = new CObject();
            temp.type = Constants.objecttype.RMSORDCOMM;
            temp.RMSConf = rmsconf;
            // Derivatives and commodity responses are keyed by the full sequence number, not split
            // on '=' as equity is, so both lookups must use the same key shape.
            SnapToExcelList.dicTTSheruIDvsSheruID2L[rmsconf.Orderid] = rmsconf.Status;
            plugin.objAmiProcessOrder.AddOrder(temp);

        }

        /// <summary>
        /// Commodity counterpart of the derivatives builder, queued on the plugin processor rather
        /// than YGW.
        /// </summary>
        private static void AddCommodityBulkOrderResponse(List<BulkorderItemComm> bulkItems, int sampleFlag, List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> responses)
        {
            var rmsconf = new OrderRMSResp1Leg();
            rmsconf.sampleflag = sampleFlag;
            rmsconf.Orderid = responses[0].TTSequnumber;

            rmsconf.Status = responses[0].Status;
            rmsconf.TTSequenceNumber = responses[0].TTSequnumber;
            rmsconf.LastActivityReference = responses[0].LastActivityReference;
            CObject temp = new CObject();
            temp.type = Constants.objecttype.RMSORDCOMM;
            temp.RMSConf = rmsconf;
            SnapToExcelList.dicTTSheruIDvsSheruID2L[rmsconf.Orderid] = rmsconf.Status;
            plugin.objAmiProcessOrder.AddOrder(temp);

        }

        private void objAmiProcessOrder_OnBulkOrder(TTAPIBulkOrder e)
        {
            try
            {
                // Orders must reach the RMS from the UI dispatcher thread. A call from any other
                // thread is queued with BeginInvoke and this method returns before the order is
                // sent, so exceptions thrown inside the queued delegate are not caught by this try
                // block.
                if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)
                {
                    DispatcherOperation operation = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        YGW.A().objAmiProcessOrder.SendBulkOrderstoRMS(e);
                        // On the queued path the preconfiguration flag is copied from the
                        // bulk-order panel only after SendBulkOrderstoRMS has run. The RMS call
                        // therefore sees the flag's earlier value, and the direct path below never
                        // sets it.
                        e.FPreconfiguration_IsChecked = plugin.FdBulkOrder.PreConfig;
                    }));
                }
                else
                {
                    YGW.A().objAmiProcessOrder.SendBulkOrderstoRMS(e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        private void objAmiProcessOrder_OnBulkOrder(Global.BulkOrderRequestCommodity e)
        {
            try
            {
                // An empty request is dropped without logging. Only Tiger and TigerEasy users get
                // past the next check.
                if (e.Orders.Count > 0)
                {
                    if (Constants.CurrentUserType == Constants.UserType.Tiger || Constants.CurrentUserType == Constants.UserType.TigerEasy)
                    {
                        // This overload forwards only when called off the UI thread, by queuing to
                        // the dispatcher. A call already on the UI thread sends nothing, so
                        // callers must raise this event from a background thread.
                        if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            DispatcherOperation operation = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                            {
                                YGW.A().objAmiProcessOrder.SendBulkOrderToRMS_EQFO(e);
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        internal void InitializeAddStgyScripWindow()
        {
            // Instantiate AddStgyScripWindow
            try
            {
                AddStgyScripWindow = AddStgyScripControlPool.instance.CreateNewAddstgyScripWindow();
                AddStgyScripWindow.OnCloseAddScrip += new AddStgyScripControl.OnCloseAddScripHandler(AddStgyScripWindow_OnCloseAddScrip);
                AddStgyScripWindow.OnLoadAddScrip += new AddStgyScripControl.onLoadAddScripHandler(AddStgyScripWindow_OnLoadAddScrip);
                AddStgyScripWindow.OnAddScrip += new AddStgyScripControl.OnAddScripHandler(AddStgyScripWindow_OnAddScrip);
            }
            catch (Exception ex)
            {
                global::A.WBU.A().F(ex.ToString());
            }
        }

        public void AddStgyScripWindow_OnAddScrip(string sender, AddStgyScripControl.CScripCombination objcomb)
        {
            try
            {
                // Only requests coming from the AddStgyScrip source are acted on. A null or
                // different sender is ignored.
                if (sender != null)
                {
                    if (sender.Equals(Constants.AddStgyScrip))
                    {
                        // With no focused strategy watch, the combination is added without a
                        // duplicate check.
                        if (Constants.LastFocusedStgyMarketWatch != string.Empty)
                        {
                            // Skips the add when the focused watch already holds a row with these
                            // streaming ids and ratios. Both streaming ids are compared against
                            // the same column, so the filter only matches when the two legs share
                            // an id. objcomb must carry at least two items, or indexing throws.
                            if (YGW.A().DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].dt.Select("streamingid='" + objcomb.lmktitem[0].streamingID + "'  " + "and streamingid='" + objcomb.lmktitem[1].streamingID + "'  " + "and Pr1ratio='" + objcomb.price1ratio.ToString() + "'  " + "and Pr2ratio='" + objcomb.price2ratio.ToString() + "'").Length == 0)
                            {
                                MWControlPool.instance.AddStgyScripCombination(this, objcomb, true);
                            }
                            // The two-leg add panel is hidden whether or not the combination was
                            // added.
                            Boolean IsDockAdded1 = WBU.A().V(Constants.curentWorkspace, Constants.AddStgyScrip2Leg, false);
                        }
                        else
                        {
                            MWControlPool.instance.AddStgyScripCombination(this, objcomb, true);
                            Boolean IsDockAdded12 = WBU.A().V(Constants.curentWorkspace, Constants.AddStgyScrip2Leg, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::A.WBU.A().F(ex.ToString());
            }
        }

        public void AddStgyScripWindow_OnCloseAddScrip()
        {
            Boolean IsDockAdded = WBU.A().V(Constants.curentWorkspace, Constants.AddStgyScrip2Leg, false);
        }

        public void AddStgyScripWindow_OnLoadAddScrip(object sender)
        {
            ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.AddScrip, null, false);
            MWControlPool.instance.SetAddScripCaller(this, Constants.AddStgyScrip2Leg);

        }

        public void ShowStgyAddScirpWindow(string triggerSource)
        {
            try
            {

                AddStgyScripControlPool.instance.ShowActiveTTModuleObject(AddStgyScripWindow, triggerSource);
                // This panel always shows the close caption, unlike the setting windows, which
                // switch on their edit flag.
                WBU.A().J(Constants.AddStgyScrip2Leg, ref LanguageDictionary.Current.closestrategyscrip, strategyscrip.closestrategyscrip);

                if ((Constants.IgniteWindowsList.Contains(Constants.AddStgyScrip2Leg)) == true)
                {
                    Boolean IsDockAdded = WBU.A().V(Constants.curentWorkspace, Constants.AddStgyScrip2Leg, true);
                }
                else
                {
                    ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.AddStgyScrip2Leg, null, false);
                }
            }

            catch (Exception ex)
            {
                global::A.WBU.A().F(ex.StackTrace + ex.Message);
            }
        }

        internal void InitializeStgySettingWindow()
        {
            // Instantiate StgySettingWindow
            try
            {
                StgySettingWindow = StgySettingControlPool.instance.CreateNewAddstgyScripWindow();
                StgySettingWindow.OnLoadAddScrip += new StrategySettingControl.onLoadAddScripHandler(StgySettingWindow_OnLoadAddScrip);
                StgySettingWindow.OnAddHandlerFromStgyMktwt += new StrategySettingControl.OnAddHandlerFromStgyMktwt(StgySettingWindow_OnAddFromStgyMktwt);
                StgySettingWindow.OnAddStgySetting += new StrategySettingControl.OnAddStgySettingHandler(StgySettingWindow_OnAddStgySetting);
                StgySettingWindow.OnCloseStgySetting += new StrategySettingControl.OnCloseStgySettingHandler(StgySettingWindow_OnCloseStgySetting);
            }
            catch (Exception ex)
            {
                global::A.WBU.A().F(ex.ToString());
            }
        }

        public void StgySettingWindow_OnAddFromStgyMktwt(StgyMarketWatchItem e)
        {
            AddStgyScripControl.CScripCombination comb = new AddStgyScripControl.CScripCombination();

            // Leg 0 is always the buy control and leg 1 the sell control, matching the order the
            // duplicate filter indexes.
            comb.lmktitem = new List<MarketWatchItem> { new MarketWatchItem(), new MarketWatchItem() };
            comb.lmktitem[0].streamingID = e.buyControl.streamingID;
            comb.lmktitem[0].Exchange = e.buyControl.exchange;
            comb.lmktitem[0].tradingSymbol = e.buyControl.tradingSymbol;
            comb.lmktitem[0].productcode = e.buyControl.productType.ToString();

            comb.lmktitem[1].streamingID = e.sellControl.streamingID;
            comb.lmktitem[1].Exchange = e.sellControl.exchange;
            comb.lmktitem[1].tradingSymbol = e.sellControl.tradingSymbol;
            comb.lmktitem[1].productcode = e.sellControl.productType.ToString();

            // The price-ratio-difference flag is taken from the buy leg only.
            comb.isPr2diff = e.buyControl.isPriceRatioDiff;

            comb.price1ratio = e.buyControl.priceRatio;
            comb.price2ratio = e.sellControl.priceRatio;

            MWControlPool.instance.AddStgyScripCombination(this, comb, true);
        }

        public void StgySettingWindow_OnLoadAddScrip(object sender)
        {
            ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.AddScrip, null, false);
            MWControlPool.instance.SetAddScripCaller(this, Constants.StgyAddScrip);

        }

        public void ShowStgySettingWindow(string triggerSource)
        {
            try
            {

                StgySettingControlPool.instance.ShowActiveTTModuleObject(StgySettingWindow, triggerSource);

                // The caption switches to close for an edit and to open otherwise. The flag is
                // reset at the end of this method.
                if (iseditStgySetting)
                {
                    WBU.A().J(Constants.StgyAddScrip, ref LanguageDictionary.Current.closestrategyscrip, strategyscrip.closestrategyscrip);
                }
                else
                {
                    WBU.A().J(Constants.StgyAddScrip, ref LanguageDictionary.Current.closestrategyscrip, strategyscrip.openstrategyscrip);
                }

                // The same choice as in the plugin window: re-dock a listed window or load its
                // layout.
                if ((Constants.IgniteWindowsList.Contains(Constants.StgyAddScrip)) == true)
                {
                    Boolean IsDockAdded = WBU.A().V(Constants.curentWorkspace, Constants.StgyAddScrip, true);
                }
                else
                {
                    ToolWindowLDIPool.instance.LoadToolWindowLDI(Constants.curentWorkspace, Constants.StgyAddScrip);
                }

                iseditStgySetting = false;
            }

            catch (Exception ex)
            {
                global::A.WBU.A().F(ex.StackTrace + ex.Message);
            }
        }
    }
}
