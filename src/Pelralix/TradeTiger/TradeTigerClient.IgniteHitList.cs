using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public Ignite.View.IgniteHitListWatch igniteHitListWatch;

        internal void ShowIgniteHitListUpdate()
        {
            try
            {

                // The view model is built and its UpdateOnRequest handler hooked only once, so
                // reopening the view does not add the handler again.
                if (UcIgniteHitListUpdateVM == null)
                {
                    UcIgniteHitListUpdateVM = new IgniteHLUpdateVM();
                    UcIgniteHitListUpdateVM.UpdateOnRequest += this.OnIgniteHitListUpdateRequest;
                }

                UcIgniteHitListUpdateVM.ShowView();
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44349, ex));
            }
        }

        private void OnIgniteHitListUpdateRequest(CRUD updateType, bool isEnable, IEnumerable<IgniteHLs> hitlistUp)
        {
            try
            {
                // Only Update and Delete send anything; other CRUD values are ignored and isEnable
                // is unused.
                switch (updateType)
                {
                    case CRUD.Update:
                        UpdateHitList(hitlistUp);
                        break;
                    case CRUD.Delete:
                        DeleteHitlist(hitlistUp);
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44425, ex));
            }
        }

        private void UpdateHitList(IEnumerable<IgniteHLs> EditedItems)
        {
            try
            {
                // Unlike delete, each edited item goes out as its own TurnoverUpdate request. If
                // GetIgniteHitList returns null for a row id, the next line throws and the rest of
                // the batch is dropped; the catch only logs it.
                for (int i = 0; i < EditedItems.Count(); i++)
                {
                    IgniteHitList Hisitem = GlobalCollections.Instance.GetIgniteHitList(EditedItems.ElementAt(i).TacticalCallRowId);


                    Hisitem.StrategyTypeOrderByExchange = EditedItems.ElementAt(i).StrategyTypeOrderByExchange;
                    // The turnover status is cast through int, so the two enums must keep matching
                    // numeric values.
                    Hisitem.TurnOverStatus =(Constants.TurnOverisation)((int)EditedItems.ElementAt(i).TurnOverStatus);
                    Hisitem.LoginId = Global.UserInfo.LoginId;
                    // The payload is "11", the first DollarSeperator character, then the hit
                    // list's ToString(). LoginId is set just before, so the current user is sent
                    // with it.
                    string sQuery = "11" + Constants.DollarSeperator[0] + Hisitem.ToString();
                    SendTradeRequest(Constants.TradeRequestTranCode.TurnoverUpdate, sQuery);


                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44510, ex));
            }
        }

        private void DeleteHitlist(IEnumerable<IgniteHLs> DeleteItems)
        {
            try
            {
               StringBuilder sb = new StringBuilder();
               
                
               
                // Count() and ElementAt(i) re-enumerate the sequence on each pass, so a lazy
                // source is walked on every iteration; the items go out in one DelTurnOver request
                // rather than one per item.
                for (int i = 0; i < DeleteItems.Count(); i++)
                {
                    sb.Append(DeleteItems.ElementAt(i).TacticalCallRowId + "#");
                    sb.Append(DeleteItems.ElementAt(i).StrategyTypeOrderByExchange + "#");
                    sb.Append(Global.UserInfo.LoginId);
                    sb.Append("|").Append("#");
                }
                // Each item appends "#" after the last field, then "|" and "#", so the tail is
                // "|#" (two chars); this strips it. Two items of 5, 1 and login U give
                // "5#1#U|#5#1#U". With no items the builder is empty and Remove throws, which is
                // caught and logged without sending.
                StringBuilder sbtmppend = sb.Remove(sb.Length - ("|".Length + 1), "|".Length + 1);
                SendTradeRequest(Constants.TradeRequestTranCode.DelTurnOver, sbtmppend.ToString());

            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44578, ex));
            }
        }

        private void OpenChart(string Exchange, string ScripName)
        {
            if (Global.UserInfo.ShowChart)
            {
                bool IsMultipleChart = Keyboard.Modifiers == ModifierKeys.Control ? true : false;
                OpenChart(Exchange, ScripName, IsMultipleChart, false, false, false, null, null);

            }
        }

        internal void RequestIgniteHits()
        {
            // && binds tighter than ||, so this passes when either Ignite module has expired, or
            // when the user has and is entitled to any one of option chain, Ignite or Ignite
            // alert.
            if ((Global.UserInfo.IsModuleExpired(Global.Constants.eAccessModule.IGNITE_HITS) ||
                 Global.UserInfo.IsModuleExpired(Global.Constants.eAccessModule.IGNITE_SETUP)) ||
                 (Global.UserInfo.HasModule(Global.Constants.eAccessModule.OPTION_CHAIN) &&
                  Global.UserInfo.HasEntitleToModule(Global.Constants.eAccessModule.OPTION_CHAIN) ||
                  Global.UserInfo.HasModule(Global.Constants.eAccessModule.IGNITE) &&
                  Global.UserInfo.HasEntitleToModule(Global.Constants.eAccessModule.IGNITE) ||
                  Global.UserInfo.HasModule(Global.Constants.eAccessModule.IGNITE_ALERT) &&
                  Global.UserInfo.HasEntitleToModule(Global.Constants.eAccessModule.IGNITE_ALERT)))

            {
                // No hits request is sent while the Ignite service is flagged down, or when
                // GetAllIgniteIgnitehit returns false.
                if (!Global.Constants.IgniteSceDown)
                {

                    if (GlobalCollections.Instance.GetAllIgniteIgnitehit())
                    {
                        SendIgniteHitsRequest();
                    }

                }
            }
        }

        internal void ShowIgniteHitListWatch()
        {
            try
            {
                // Handlers are wired once with the first view model; later calls only show the
                // existing view.
                if (igniteHitsVM == null)
                {
                    igniteHitsVM = new IgniteHitsVM();
                    igniteHitsVM.ShowPopup += this.OnIgniteHitsShowPopup;
                    igniteHitsVM.SetAlert += this.OnIgniteHitsSetAlert;
                    igniteHitsVM.SaveReport += this.OnIgniteHitsSaveReport;
                    igniteHitsVM.ReviseOrderplce += this.OnIgniteHitsOrderPlace;
                    igniteHitsVM.Ignite_ShowChart += this.OnIgniteHitsShowChart;
                    igniteHitListWatch = IgniteHitListWatch.Instance(igniteHitsVM);
                }
                igniteHitsVM.ShowView(null, null, 0);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44816, ex));
            }
        }

        private void OnIgniteHitsSaveReport(object repMessage, string filterreport)
        {
            try
            {
                this.TurnoverReport(repMessage, filterreport, Constants.eAccessModule.IGNITE_HITS);
                // After the report is produced, an export entry for the hits report is written to
                // the UAT catalog.
                Pelralix.TradeTiger.Global.UAT.UATResearch_Data researchData = Pelralix.TradeTiger.Global.UAT.UATManager.Instance.GetNewUATData(1);
                researchData.IsExport = true;
                researchData.ReportType = TTModules.eTurnOverHitse;
                Pelralix.TradeTiger.Global.UAT.UATManager.Instance.WriteInCatalogV3(researchData);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44920, ex));
            }
        }

        private void OnIgniteHitsSetAlert(SetAlert setAlert, IgniteHitListVM igniteHitlistVM)
        {
            try
            {
                switch (setAlert)
                {
                    // An alert window opens only when no alert is active; with an active alert
                    // nothing happens.
                    case SetAlert.None:
                    case SetAlert.Deactive:
                        IgniteHitListAlert.Instance(app, "Alert Manager - HitForMe - New Alert", igniteHitlistVM);
                        break;
                    case SetAlert.Active:
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44920, ex));
            }
        }

        private void OnIgniteHitListShowPopup(IIgniteHitList igniteHlr)
        {
            try
            {
                ShowIgniteHLPopup(igniteHlr.Exchange, igniteHlr.ScripName, igniteHlr.IgniteCallId);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(44982, ex));
            }
        }

        public void ShowIgniteHLPopup(string exchange, string scripName, int igniteCallId)
        {
            try
            {
                ShowIgniteHLPopup();
                ignitePopupDistributor.UpdateIgniteRecord(exchange, scripName, igniteCallId);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(45063, ex));
            }
        }

        private void OnResearchOrder(OrderInfo row)
        {
            try
            {
                // Research orders missing any field required for a quick order are dropped
                // silently.
                if (row.IsAllRequiredPropertiesForQuickOrderExists())
                {
                    BuyOrSell(row, true);
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Pelralix.TradeTiger.Global.utils.GetExceptionInformation(45082, ex));
            }
        }

        private void OnIgniteHitsOrderPlace(IOrder igniteOM, Tick tick)
        {
            try
            {
                BuyOrSellOnIgnite(igniteOM, tick, OrderInvoke.None, 0);
            }

            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Pelralix.TradeTiger.Global.utils.GetExceptionInformation(45100, ex));
            }
        }

        internal void InitializeIgniteClientSummary()
        {
            if (UCIgniteClientSummary == null)
            {
                UCIgniteClientSummary = new IgniteClientSummary();
                UCIgniteClientSummary.dgSendTradeResetEvents += this.BC;
                UCIgniteClientSummary.Action_OnShowTradePerfomance += this.AC;
            }
        }

        private void LoadIgniteOrderSettings()
        {
            try
            {
                // These reads are kept only in locals, so this method changes no state apart from
                // any side effect of the calls themselves.
                app.GetOtherSetting("ShowScripsWithHyptohesisToHunterAndDiscover_DisableOrders");
                bool isIgnitePreventOrder = app.GetOtherBool("ShowScripsWithHyptohesisToHunterAndDiscover_DisableOrders", true);
                bool isOptionChainEnabledInIgnite = UserInfo.IsOptionChainEnabledInIgnite(UserSettingsWindow.tabIgnite);
            }
            catch (System.Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Pelralix.TradeTiger.Global.utils.GetExceptionInformation(ex));
            }
        }

        internal void SubscribeResearchOrders()
        {
            try
            {
                Pelralix.TradeTiger.Research.ResearchOrder.onBulkOrder += this.OnResearchBulkOrder;
                Pelralix.TradeTiger.Research.ResearchOrder.onOrder += this.OnResearchOrder;
                Pelralix.TradeTiger.Research.ResearchOrder.onOrderNew += this.OnResearchOrderAction;
                researchOrder.onBulkOrder += this.OnResearchBulkOrder;
                researchOrder.onOrder += this.OnResearchOrder;
                researchOrder.onOrderNew += this.OnResearchOrderAction;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Pelralix.TradeTiger.Global.utils.GetExceptionInformation(45350, ex));
            }
        }

        private void OnIgniteAlertOrderPlace(IOrder igniteOM, Tick tick)
        {
            BuyOrSellOnIgnite(igniteOM, tick, OrderInvoke.None, 0);
        }

        private void OnResearchOrderAction(OrderInfo row, Pelralix.TradeTiger.Global.Constants.MarketWatchAction action)
        {
            // Only Buy, Sell and EXIT with a token raise an order; other actions and empty tokens
            // are ignored.
            if (row == null) return;

            switch (action)
            {
                case Pelralix.TradeTiger.Global.Constants.MarketWatchAction.Buy:
                case Pelralix.TradeTiger.Global.Constants.MarketWatchAction.Sell:
                case Pelralix.TradeTiger.Global.Constants.MarketWatchAction.EXIT:
                    if (!string.IsNullOrEmpty(row.Token))
                        BuyOrSell(row, true);
                    break;
            }
        }

        private void OnResearchBulkOrder(OrderInfo row, List<OrderInfo> selectedRows)
        {
            // A null or empty selection sends nothing.
            if (selectedRows == null || selectedRows.Count == 0)
                return;
            SendBulkOrderToTradeTigerAPI(row, selectedRows, true, false, false, OrderInvoke.None);
        }

        private void OnIgniteAlertShowPopup(string exchange, string scripName, int igniteCallId)
        {
            ShowIgniteHLPopup(exchange, scripName, igniteCallId);

        }

        private void OnIgniteHitsShowPopup(string exchange, string scripName, int igniteCallId, Constants.eAccessModule accessModule)
        {
            ShowIgniteHLPopup(exchange, scripName, igniteCallId, accessModule);

        }

        private void giNiteGetAllScrips(List<MarketWatchItem> ScripeList, bool enableFlags)
        {
            // The result is kept only in a local and not used further here.
            List<MarketWatchItem> marketwatchitems = GlobalCollections.Instance.GetLtpDetails(ScripeList, enableFlags, TTModules.IGNITE);

        }

        private void OnIgniteHitListUpdateClosed()
        {
            app.CloseWindow("Update Hit List");
        }

        private void OnShowMissingScrips(string sExchange, string sScripName)
        {
            Global.Tools.Helper.ShowMissingScrips(LastFocusChart, sExchange, sScripName);
        }

        private void OnIgniteViewClosed(string sName)
        {
            app.CloseWindow(sName);
        }

        public void ProcessIgniteRequest(Constants.TradeRequestTranCode transcode, string sQuery)
        {
            try
            {
                // The user code is the transaction number followed by "_", e.g. 42 becomes "42_".
                // The outer header carries the login id instead.
                Global.OrderReportHeader orderHeader = new Global.OrderReportHeader();
                orderHeader.ManCode = Constants.SessionID.ToString();
                orderHeader.TransactionCode = ((int)transcode).ToString();
                orderHeader.UserCode = ((int)transcode).ToString() + "_";
                orderHeader.Segment = "1";
                orderHeader.IpAddress = "11";
                orderHeader.MacAddress = "11";
                orderHeader.AccessModule = string.Empty;
                orderHeader.BrokerId = "1";
                Global.MessengerHeader messengerHeader = new Global.MessengerHeader()
                {
                    Header = orderHeader,
                    MessageType = "_",
                    TransactionCode = ((int)transcode).ToString(),
                    UserCode = Global.UserInfo.LoginId,
                    Segment = "1",
                    IpAddress = "11",
                    MacAddress = "11",
                    AccessModule = string.Empty,
                    CompanyCode = "0",
                    PrimaryExchangeCode = "0",
                    TimeZone = "0",
                    TimeZoneId = "UTC +0",
                    TimeZoneName = "UTC +0",
                    Remarks = string.Empty,
                    Reserved = string.Empty
                };
                // The query is appended directly after the header text, so its field layout must
                // be what the server expects for this transaction code.
                string message = messengerHeader.ToString() + sQuery;
                Global.Tools.ClientSession.Instance.SendData(message, false);
                // IgniteReq is set only after SendData returns without throwing.
                Constants.IgniteReq = true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(5324, ex));
            }
        }

        internal void InitializeIgniteHitsAlert()
        {
            try
            {
                if (igniteHitsAlert == null)
                {
                    igniteHitsAlert = new IgniteHitListAlert();


                    igniteHitsAlert.OnIgniteHLAlertClose += this.OnIgniteHitsAlertClosed;

                    igniteHitsAlert.OnIgniteHLSaveAlert += this.OnIgniteHitsSaveAlert;
                    igniteHitsAlert.OnIgniteHLDeleteAlert += this.OnIgniteHitsDeleteAlert;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(5322, ex));
            }
        }

        private void OnIgniteHitsDeleteAlert(CIgniteHLAlert saveAlert)
        {
            try
            {
                // An alert is deleted by its code and the login id, e.g. "7#U".
                this.SendTradeRequest(
                    Constants.TradeRequestTranCode.IgniteHLDelAlert, saveAlert.IgniteCode.ToString() + "#" + Global.UserInfo.LoginId);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56336, ex));
            }
        }

        private void OnIgniteHitsAlertClosed(string sName)
        {
            app.CloseWindow(sName);
        }

        internal void InitializeIgniteAlert()
        {
            try
            {
                if (igniteAlert == null)
                {
                    igniteAlert = new IgniteAlert();
                    igniteAlert.placeOMClick += this.OnIgniteAlertOrderPlace;
                    igniteAlert.showIgnitePopup += this.OnIgniteAlertShowPopup;
                    igniteAlert.Ignite_ShowChart += this.C;
                    igniteAlert.closeView += this.OnIgniteAlertClosed;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56539, ex));
            }
        }

        private void OnIgniteAlertClosed()
        {
            app.CloseWindow("Ignite Alert");
        }

        public void AddIgniteMasterData(string[] data)
        {
            try
            {
                string sQuery;
                // The first nine fields are skipped and the rest rejoined with "#". For 12 fields
                // this keeps fields 9 to 11. Fewer than nine fields makes the count negative and
                // throws, which is logged.
                sQuery = string.Join("#", data, 9, data.Length - 9);
                GlobalCollections.Instance.AddIgniteMasterData(sQuery);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56633, ex));
            }
        }

        public void SentPerformanceRequest(string period)
        {
            Global.OrderReportHeader orderHeader = new Global.OrderReportHeader();
            orderHeader.ManCode = Constants.SessionID.ToString();
            orderHeader.TransactionCode = ((int)Constants.TradeRequestTranCode.ResearchPerformance).ToString();
            // The user code here is the transaction number followed by "1", unlike the "_" suffix
            // in ProcessIgniteRequest.
            orderHeader.UserCode = ((int)Constants.TradeRequestTranCode.ResearchPerformance).ToString() + "1";
            orderHeader.Segment = "1";
            orderHeader.IpAddress = "11";
            orderHeader.MacAddress = "11";
            orderHeader.AccessModule = string.Empty;
            orderHeader.BrokerId = "1";
            Global.MessengerHeader messengerHeader = new Global.MessengerHeader()
            {
                Header = orderHeader,
                MessageType = "CBCLI",
                TransactionCode = ((int)Constants.TradeRequestTranCode.ResearchPerformance).ToString(),
                UserCode = Global.UserInfo.LoginId,
                Segment = "1",
                IpAddress = "11",
                MacAddress = "11",
                AccessModule = string.Empty,
                CompanyCode = "0",
                PrimaryExchangeCode = "0",
                TimeZone = "0",
                TimeZoneId = "UTC +0",
                TimeZoneName = "UTC +0",
                Remarks = string.Empty,
                Reserved = string.Empty
            };
            Global.PerformanceRequest performanceRequest = new Global.PerformanceRequest()
            {
                MessengerHeader = messengerHeader,
                LoginId = Global.UserInfo.LoginId,
                Type = "Performance"
            };
            performanceRequest.PerformanceID = ((int)Pelralix.TradeTiger.Global.Constants.myPerformanceSession).ToString();
            performanceRequest.Period = period;
            // This value is overwritten on the next line, so the request always carries
            // ResearchSubscription as its CreateDate.
            performanceRequest.CreateDate = GlobalCollections.Instance.AllInformation.MaxCreateDate;
            performanceRequest.CreateDate = Pelralix.TradeTiger.Global.Constants.ResearchSubscription;
            // This sends directly, with no catch; any exception goes to the caller.
            Global.Tools.ClientSession.Instance.SendData(performanceRequest.ToString(), false);
        }
    }
}
