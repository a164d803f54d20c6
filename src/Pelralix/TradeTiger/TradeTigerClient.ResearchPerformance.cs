using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Research.Controls;
using TTMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds the performance chart once. OnSubscription is a static event on PerformanceChart,
        /// so it is attached only when the instance is first created.
        /// </summary>
        internal void InitializeResearchPerformance()
        {
            if (UCResearchPerform == null)
            {
                UCResearchPerform = new PerformanceChart();
                PerformanceChart.OnSubscription += new PerformanceChart.Subscriptionhandler(ResearchPerform_OnSubscription);
                // The handler is attached before LoadChart, so subscriptions raised while loading
                // are not missed.
                UCResearchPerform.LoadChart();
            }
        }

        private void ShowResearchDetail(string callType, string exchange, string scripCode, int callId, int period)
        {
            // The tool window is shown before the detail is loaded into it.
            MainWindow.Reference.ShowToolWindow("", false);
            ResearchDetailWindow.LoadResearchDetail(callType, exchange, scripCode, callId, period);
        }

        private void SubscribeResearchScrip(string scripCode)
        {
            FeedSubscriber.Subscribe(scripCode, false);
        }

        private void ResearchPerform_OnSubscription(string scripCode)
        {
            // The shared performance list is refreshed before the feed subscription, so the chart
            // holds the current list when prices arrive.
            PerformanceChart.SetPerformanceList(TradingServerExchanges.GenTradeExchange.ResearchPerformanceList);
            SubscribePerformanceScrip(scripCode);
        }

        /// <summary>
        /// If the terminal is locked, this asks for an unlock and then calls itself again. It
        /// recurses only when IsUnlockSucces is true, so a cancelled unlock simply returns. Call
        /// types that match the first test go to the update/close research window; all others go to
        /// the close-research window together with scripCodes.
        /// </summary>
        private void OpenAdvancedResearchCall(AdvancedResearchCall researchCall, List<string> scripCodes)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (researchCall.CallType == "" || researchCall.CallType == "" || researchCall.CallType == "" || researchCall.CallType == "")
                    {
                        MainWindow.Reference.CreateUpdateResearchCallControlToolWindow("");
                        bool isActivated = MainWindow.Reference.ActivateToolWindow("", true);
                        UpdateCloseResearchCallWindow.LoadResearchCall(researchCall);
                    }
                    else
                    {
                        MainWindow.Reference.CreateCloseResCallToolWindow("");
                        // Here the call is loaded before the window is activated, which is the
                        // reverse of the other branch.
                        CloseResearchCallWindow.LoadResearchCall(researchCall, scripCodes);
                        bool isActivated = MainWindow.Reference.ActivateToolWindow("", true);
                    }
                }
                else
                {
                    UnlockTerminal("");
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        OpenAdvancedResearchCall(researchCall, scripCodes);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same lock-then-retry pattern as OpenAdvancedResearchCall. The fallback branch opens the
        /// general research window, and researchType is set before LoadResearchCall.
        /// </summary>
        private void OpenResearchCall(AdvancedResearchCall researchCall)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (researchCall.CallType == "" || researchCall.CallType == "" || researchCall.CallType == "" || researchCall.CallType == "" || researchCall.CallType == "")
                    {
                        MainWindow.Reference.CreateUpdateResearchCallControlToolWindow("");
                        bool isActivated = MainWindow.Reference.ActivateToolWindow("", true);
                        UpdateCloseResearchCallWindow.LoadResearchCall(researchCall);
                    }
                    else
                    {
                        MainWindow.Reference.AddToolWindow("", null);
                        bool isActivated = MainWindow.Reference.ActivateToolWindow("", true);
                        // researchType is assigned before the call is loaded, because
                        // LoadResearchCall may read it.
                        ResearchWindow.researchType = "";
                        ResearchWindow.LoadResearchCall(researchCall);
                    }
                }
                else
                {
                    UnlockTerminal("");
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        OpenResearchCall(researchCall);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Built once. Its feed subscriptions and unlock requests are sent back to this class.
        /// </summary>
        internal void InitializeUpdateCloseResearchCall()
        {
            if (UpdateCloseResearchCallWindow == null)
            {
                UpdateCloseResearchCallWindow = new UpdateCloseResearchCall();
                UpdateCloseResearchCallWindow.OnResearchCall += new UpdateCloseResearchCall.OnResearchCallHandler(UpdateCloseResearchCall_OnResearchCall);
                UpdateCloseResearchCallWindow.OnUnlock += new UpdateCloseResearchCall.OnUnlockHandler(UpdateCloseResearchCall_OnUnlock);
            }
        }

        private void UpdateCloseResearchCall_OnUnlock()
        {
            UnlockTerminal("");
        }

        /// <summary>
        /// Each scrip in the call is subscribed to the live feed with the same flag used elsewhere
        /// in research.
        /// </summary>
        private void UpdateCloseResearchCall_OnResearchCall(object sender, List<string> scripCodes)
        {
            foreach (string scripCode in scripCodes)
            {
                FeedSubscriber.Subscribe(scripCode, false);
            }
        }

        /// <summary>
        /// Returns an empty string when the exchange matches no branch or the scrip is not in the
        /// master. The first three branches cast directly, so a master entry of another type throws
        /// InvalidCastException. The currency branch uses "as", so a type mismatch returns empty
        /// instead.
        /// </summary>
        private static string GetScripSymbol(string exchange, string scripCode)
        {
            string symbol = string.Empty;
            // ToUpper makes the exchange test case-insensitive. A null exchange throws here.
            string exchangeCode = exchange.ToUpper();
            if (exchangeCode == "" || exchangeCode == "")
            {
                CashScripMaster cashScrip = (CashScripMaster)ScripMasterCollection.GetScrip(exchange, scripCode);
                if (cashScrip != null)
                {
                    symbol = cashScrip.ToString();
                }
            }
            else if (exchangeCode == "")
            {
                DerScripMaster derScrip = (DerScripMaster)ScripMasterCollection.GetScrip(exchange, scripCode);
                if (derScrip != null)
                {
                    symbol = derScrip.ToString();
                }
            }
            else if (exchangeCode == "" || exchangeCode == "")
            {
                CommScripMaster commScrip = (CommScripMaster)ScripMasterCollection.GetScrip(exchange, scripCode);
                if (commScrip != null)
                {
                    symbol = commScrip.ToString();
                }
            }
            else if (exchangeCode == "" || exchangeCode == "")
            {
                CurrencyScripMaster currencyScrip = ScripMasterCollection.GetScrip(exchange, scripCode) as CurrencyScripMaster;
                if (currencyScrip != null)
                {
                    symbol = currencyScrip.ToString();
                }
            }
            return symbol;
        }

        /// <summary>
        /// Built once. All four handlers are attached only at creation.
        /// </summary>
        internal void InitializeCloseResearchCall()
        {
            if (CloseResearchCallWindow == null)
            {
                CloseResearchCallWindow = new CloseResearchCall();
                CloseResearchCallWindow.OnResearchCall += new CloseResearchCall.OnResearchCallHandler(CloseResearchCall_OnResearchCall);
                CloseResearchCallWindow.OnResearchWindowSize += new CloseResearchCall.OnResearchWindowSizeHandler(CloseResearchCall_OnResearchWindowSize);
                CloseResearchCallWindow.OnAction += new CloseResearchCall.OnActionHandler(CloseResearchCall_OnAction);
                CloseResearchCallWindow.OnResearchUnlock += new CloseResearchCall.OnUnlockHandler(CloseResearchCall_OnUnlock);
            }
        }

        private void CloseResearchCall_OnUnlock()
        {
            UnlockTerminal("");
        }

        private void CloseResearchCall_OnResearchCall(object sender, List<string> scripCodes)
        {
            foreach (string scripCode in scripCodes)
            {
                FeedSubscriber.Subscribe(scripCode, false);
            }
        }

        /// <summary>
        /// The window lookup is wrapped so a missing tool window is only logged, and only its
        /// message.
        /// </summary>
        private void CloseResearchCall_OnResearchWindowSize(object sender, int size)
        {
            try
            {
                ToolWindow toolWindow = MainWindow.Reference.GetToolWindow("");
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// Adds the scrip to the market watch and opens market depth only when a symbol was
        /// resolved. An unknown scrip does nothing.
        /// </summary>
        private void CloseResearchCall_OnAction(object sender, OrderEventArgs e)
        {
            MarketWatchItem item = new MarketWatchItem();
            item.ExchangeType = Constants.GetExchangeType(e.ExchangeName);
            item.Exchange = e.ExchangeName;
            item.ScripCode = e.ScripCode;
            item.Symbol = GetScripSymbol(e.ExchangeName, e.ScripCode);
            if (item.Symbol.Length > 0)
            {
                bool isAdded = MarketWatchWindow.AddScrip(item, true, Constants.TTModules.Research);
                ShowMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.Research);
            }
        }

        public GraphContainer ChartWindow
        {
            get
            {
                return dm;
            }
            set
            {
                dm = value;
            }
        }

        public void InitializeAWL()
        {
        }

        public void InitializeScanner()
        {
        }

        public void ScannerEventCollection_OnAddScripWndClose()
        {
        }

        public Dictionary<string, string> StgyMarketDepthHolder
        {
            get
            {
                return dn;
            }
            private set
            {
                dn = value;
            }
        }

        /// <summary>
        /// Bulk equity responses for up to two legs: the first response is tagged with ScripId, the
        /// second with ScripId2. Any response after the second gets no SetORDERRESP call, so it
        /// keeps whatever the new OrderRMSResp1Leg starts with. Each response becomes its own
        /// RMSConf message for the order-report processor. One try covers the whole loop, so an
        /// exception stops every response after it.
        /// </summary>
        private static void NewOrderRequest(List<BulkorderItemComm> obj, int ScripId, int ScripId2, List<Pelralix.TradeTiger.TS.Equity.OrderResponse> orderResponce)
        {
            try
            {
                TTConstant.visualProcesse.objProcess.SetProcessing("NEW ORDERS PROCESSED.");
                for (int i = 0; i < orderResponce.Count; i++)
                {
                    OrderRMSResp1Leg objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                    if (i == 0)
                    {
                        objEqye.SetORDERRESP(ScripId);
                    }
                    else if (i == 1)
                    {
                        objEqye.SetORDERRESP(ScripId2);
                    }
                    objEqye.SetRETRYORDERID(orderResponce[i].RetryOrderID);
                    objEqye.SetREPTRESPONSEID(orderResponce[i].ReptResponseID);
                    objEqye.SetREPTID(orderResponce[i].ReptReferenceNo);
                    objEqye.SetMSG(orderResponce[i].ReptResponseMessage);

                    Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                    objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                    objCobj.RMSConf = objEqye;

                    //updating of respones in orderreprt window
                    TTConstant.visualProcesse.objProcess.PostMsg(objCobj);
                }
            }
            catch (Exception ex)
            {
                TTConstant.visualProcesse.objProcess.MessageLogs(ex, "trad_tiger_client.cs/NewOrderRequest");
            }
        }

        /// <summary>
        /// Derivatives version of the two-leg handler. Here the try sits inside the loop, so a
        /// failure on one response is logged and the loop goes on to the next. Unlike the equity
        /// version, it does not set the "NEW ORDERS PROCESSED." status first.
        /// </summary>
        private static void NewOrderRequest(List<BulkorderItemComm> obj, int ScripId, int ScripId2, List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> orderResponce)
        {
            Pelralix.TradeTiger.Global.OrderRMSResp1Leg objEqye = null;
            for (int i = 0; i < orderResponce.Count; i++)
            {
                try
                {
                    objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                    if (i == 0)
                    {
                        objEqye.SetORDERRESP(ScripId);
                    }
                    else if (i == 1)
                    {
                        objEqye.SetORDERRESP(ScripId2);
                    }
                    objEqye.SetRETRYORDERID(orderResponce[i].RetryOrderID);
                    objEqye.SetREPTRESPONSEID(orderResponce[i].ReptResponseID);
                    objEqye.SetREPTID(orderResponce[i].ReptReferenceNo);
                    objEqye.SetMSG(orderResponce[i].ReptResponseMessage);

                    Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                    objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                    objCobj.RMSConf = objEqye;

                    //updating of respones in orderreprt window
                    TTConstant.visualProcesse.objProcess.PostMsg(objCobj);
                }
                catch (Exception e)
                {
                    TTConstant.visualProcesse.objProcess.MessageLogs(e, "trad_tiger_client.cs/NewOrderRequest");
                }
                finally
                {
                    objEqye = null;
                }
            }
        }

        /// <summary>
        /// Commodity version of the two-leg handler, with the same per-response error handling as
        /// the derivatives one: a bad response is logged and skipped, and the rest are still
        /// posted.
        /// </summary>
        private static void NewOrderRequest(List<BulkorderItemComm> obj, int ScripId, int ScripId2, List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> orderResponce)
        {
            Pelralix.TradeTiger.Global.OrderRMSResp1Leg objEqye = null;
            for (int i = 0; i < orderResponce.Count; i++)
            {
                try
                {
                    objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                    if (i == 0)
                    {
                        objEqye.SetORDERRESP(ScripId);
                    }
                    else if (i == 1)
                    {
                        objEqye.SetORDERRESP(ScripId2);
                    }
                    objEqye.SetRETRYORDERID(orderResponce[i].RetryOrderID);
                    objEqye.SetREPTRESPONSEID(orderResponce[i].ReptResponseID);
                    objEqye.SetREPTID(orderResponce[i].ReptReferenceNo);
                    objEqye.SetMSG(orderResponce[i].ReptResponseMessage);

                    Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                    objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                    objCobj.RMSConf = objEqye;

                    //updating of respones in orderreprt window
                    TTConstant.visualProcesse.objProcess.PostMsg(objCobj);
                }
                catch (Exception e)
                {
                    TTConstant.visualProcesse.objProcess.MessageLogs(e, "trad_tiger_client.cs/NewOrderRequest");
                }
                finally
                {
                    objEqye = null;
                }
            }
        }

        /// <summary>
        /// Single-leg derivatives handler. Only orderResponce[0] is read and any further entries
        /// are ignored. An empty list throws on the index; the catch logs it and nothing is posted.
        /// </summary>
        private static void NewOrderRequest(List<BulkorderItemComm> obj, int ScripId, List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> orderResponce)
        {
            Pelralix.TradeTiger.Global.OrderRMSResp1Leg objEqye = null;
            try
            {
                objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                objEqye.SetORDERRESP(ScripId);
                objEqye.SetRETRYORDERID(orderResponce[0].RetryOrderID);
                objEqye.SetREPTRESPONSEID(orderResponce[0].ReptResponseID);
                objEqye.SetREPTID(orderResponce[0].ReptReferenceNo);
                objEqye.SetMSG(orderResponce[0].ReptResponseMessage);

                Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                objCobj.RMSConf = objEqye;

                //updating of respones in orderreprt window
                TTConstant.visualProcesse.objProcess.PostMsg(objCobj);
            }
            catch (Exception e)
            {
                TTConstant.visualProcesse.objProcess.MessageLogs(e, "trad_tiger_client.cs/NewOrderRequest");
            }
            finally
            {
                objEqye = null;
            }
        }

        /// <summary>
        /// Single-leg commodity handler. Only the first response is read, and an empty list is only
        /// logged.
        /// </summary>
        private static void NewOrderRequest(List<BulkorderItemComm> obj, int ScripId, List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> orderResponce)
        {
            try
            {
                Pelralix.TradeTiger.Global.OrderRMSResp1Leg objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                objEqye.SetORDERRESP(ScripId);
                objEqye.SetRETRYORDERID(orderResponce[0].RetryOrderID);
                objEqye.SetREPTRESPONSEID(orderResponce[0].ReptResponseID);
                objEqye.SetREPTID(orderResponce[0].ReptReferenceNo);
                objEqye.SetMSG(orderResponce[0].ReptResponseMessage);

                Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                objCobj.RMSConf = objEqye;

                //updating of respones in orderreprt window
                TTConstant.visualProcesse.objProcess.PostMsg(objCobj);
            }
            catch (Exception e)
            {
                TTConstant.visualProcesse.objProcess.MessageLogs(e, "trad_tiger_client.cs/NewOrderRequest");
            }
        }


        /// <summary>
        /// Equity responses for the charting-bridge order processor rather than the order-report
        /// processor. Every response is tagged with the same ScripId, unlike the two-leg handlers.
        /// One failure stops the rest of the loop.
        /// </summary>
        private static void AmiFaceNewOrderRequest(List<BulkorderItemComm> obj, int ScripId, List<Pelralix.TradeTiger.TS.Equity.OrderResponse> orderResponce)
        {
            try
            {
                TTConstant.visualAmiProcesse.objAmiProcessOrder.SetProcessing("NEW ORDERS PROCESSED.");
                for (int i = 0; i < orderResponce.Count; i++)
                {
                    OrderRMSResp1Leg objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                    objEqye.SetORDERRESP(ScripId);
                    objEqye.SetRETRYORDERID(orderResponce[i].RetryOrderID);
                    objEqye.SetREPTRESPONSEID(orderResponce[i].ReptResponseID);
                    objEqye.SetREPTID(orderResponce[i].ReptReferenceNo);
                    objEqye.SetMSG(orderResponce[i].ReptResponseMessage);

                    Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                    objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                    objCobj.RMSConf = objEqye;

                    //updating of respones in orderreprt window
                    TTConstant.visualAmiProcesse.objAmiProcessOrder.PostMsg(objCobj);
                }
            }
            catch (Exception ex)
            {
                TTConstant.visualAmiProcesse.objAmiProcessOrder.MessageLogs(ex, "trad_tiger_client.cs/NewOrderRequest");
            }
        }

        /// <summary>
        /// Derivatives responses for the charting-bridge processor. Every response is tagged with
        /// ScripId, and a failing response is logged without stopping the loop.
        /// </summary>
        private static void AmiFaceNewOrderRequest(List<BulkorderItemComm> obj, int ScripId, List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> orderResponce)
        {
            Pelralix.TradeTiger.Global.OrderRMSResp1Leg objEqye = null;
            for (int i = 0; i < orderResponce.Count; i++)
            {
                try
                {
                    objEqye = new Pelralix.TradeTiger.Global.OrderRMSResp1Leg();
                    objEqye.SetORDERRESP(ScripId);
                    objEqye.SetRETRYORDERID(orderResponce[i].RetryOrderID);
                    objEqye.SetREPTRESPONSEID(orderResponce[i].ReptResponseID);
                    objEqye.SetREPTID(orderResponce[i].ReptReferenceNo);
                    objEqye.SetMSG(orderResponce[i].ReptResponseMessage);

                    Pelralix.TradeTiger.Global.CObject objCobj = new Global.CObject();
                    objCobj.type = Pelralix.TradeTiger.Global.Constants.objecttype.RMSConf;
                    objCobj.RMSConf = objEqye;

                    //updating of respones in orderreprt window
                    TTConstant.visualAmiProcesse.objAmiProcessOrder.PostMsg(objCobj);
                }
                catch (Exception e)
                {
                    TTConstant.visualAmiProcesse.objAmiProcessOrder.MessageLogs(e, "trad_tiger_client.cs/NewOrderRequest");
                }
                finally
                {
                    objEqye = null;
                }
            }
        }
    }
}
