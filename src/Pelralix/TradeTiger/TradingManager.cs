using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.TradeServerData;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trading data layer the general trading exchange (GETExchange.ParseData) hands its parsed replies to:
    /// one resource manager that keeps the data, the task-bar graphs, the position manager and the main view.
    /// ParseData calls it.
    /// </summary>
    public class TradingManager
    {
        private readonly TradeResourceManager2 resources = new TradeResourceManager2();

        /// <summary>
        /// The resource manager (research, performance and ignite data).
        /// </summary>
        public ExchangeDataResourceManager ResourcesManager { get { return resources; } }

        /// <summary>
        /// The resource manager (derivative chains, orders).
        /// </summary>
        public ExchangeDataResourceManager TradingResourcesManager { get { return resources; } }

        /// <summary>
        /// The resource manager that keeps the exchange data ParseData sets.
        /// </summary>
        public ExchangeDataResourceManager ExchangeDataResourceManager { get { return resources; } }

        /// <summary>
        /// The task-bar graphs.
        /// </summary>
        public TaskBarManager TaskBarManager { get; } = new TaskBarManager();

        /// <summary>
        /// The position manager.
        /// </summary>
        public PositionManagervm PositionManagervm { get; } = new PositionManagervm();

        /// <summary>
        /// The main view (log-in window and log-off).
        /// </summary>
        public MainViewModel MainViewModel { get; } = new MainViewModel();
    }

    /// <summary>
    /// Keeps the exchange data ParseData sets: each setter stores what it is given.
    /// </summary>
    public class ExchangeDataResourceManager
    {
        public List<AdvanceOptionResponse> OptionChainData { get; private set; }
        public List<IndicesPerformance> ProfilePerformanceData { get; private set; }
        public List<IgniteCall> IgniteCallResponseData { get; private set; }
        public List<IgniteSummaryData> IgniteSummaryData { get; private set; }
        public List<Ignite.Model.IgniteDSZoneDetail> IgniteDSZoneDetail { get; private set; }
        public List<Ignite.Model.IgniteDSZoneDetail> IgniteDSZoneDetailDelta { get; private set; }
        public List<Ignite.Model.IgniteTradeLog> IgniteTradeLog { get; private set; }
        public List<Ignite.Model.IgniteTradeLog> IgniteTradeLogDelta { get; private set; }
        public List<IgniteHitList> IgniteHitListData { get; private set; }
        public List<Ignite.Model.IgniteHitListDetail> IgniteHitListDetail { get; private set; }
        public List<CIgniteCallAlert> IgniteCallAlertData { get; private set; }
        public List<CIgniteHLAlert> IgniteHLAlertData { get; private set; }
        public List<XltOptCall> XLTCallResponseData { get; private set; }
        public List<XltOptCall> XLTCallResponseDataForSquareOff { get; private set; }
        public List<XltOptDSZoneDetail> XLTDSZoneResponseData { get; private set; }
        public List<XltOptTradeStrategy> XLTTradeStrategyResponse { get; private set; }
        public List<XltOptLogDetail> XLTLogsResponse { get; private set; }
        public string BalanceAmountData { get; private set; }
        public List<THZoneDetails> THZoneDetailList { get; private set; }
        public List<THCallDetails> THInstantCallDetailList { get; private set; }
        public List<RiskData> PositionData { get; private set; }
        public int PositionCount { get; private set; }
        public List<RiskData> CashFuturePositionData { get; private set; }
        public RiskData RiskPosition { get; private set; }
        public SpanData SpanCalculator { get; private set; }
        public DynaOrderHeaderReport OrderHeaderReport { get; private set; }
        public List<IOrderReportFieldsForReport> OpenOrderData { get; private set; }
        public List<IOrderReportFieldsForReport> InteractiveControlData { get; private set; }
        public List<string> SegmentFlags { get; private set; }
        public List<string> RequiredScripsAre { get; private set; }
        public List<string> ScriptGroupData { get; private set; }
        public List<string> ScriptMasterData { get; private set; }
        public List<string> CollateralPriceArray { get; private set; }
        public List<string> IndexMasterData { get; private set; }
        public List<string> ScripGroupMasterArray { get; private set; }
        public List<string> NoAgreementStatus { get; private set; }
        public List<string> NRMLProfitLoss { get; private set; }
        public List<string> MissionInformation { get; private set; }
        public List<string> IrsMissionFailed { get; private set; }
        public List<string> OrderUpdatedData { get; private set; }
        public List<string> BasketListData { get; private set; }
        public List<string> LogQuotationData { get; private set; }
        public List<string> ReportsDoneData { get; private set; }
        public List<string> SpanInformation { get; private set; }
        public List<string> CutStpMisData { get; private set; }

        /// <summary>
        /// The last log-in (FO_LoginSubResp, CustomerInformationJava) or new-user reply, kept as it came: its fields,
        /// its transaction code and, for a new user, the session id of its header.
        /// </summary>
        public string[] LoginResponseData { get; private set; }
        public Constants.TradeRequestTranCode LoginResponseTranCode { get; private set; }
        public string LoginSessionId { get; private set; }

        public void SetOptionChainData(List<AdvanceOptionResponse> data) { OptionChainData = data; }
        public void SetProfilePerformanceData(List<IndicesPerformance> data) { ProfilePerformanceData = data; }

        /// <summary>
        /// Ignite calls of a calls reply; isComplete is false for the calls gathered from IgniteCalls segments.
        /// </summary>
        public void SetIgniteCallResponseData(List<IgniteCall> data, bool isComplete = true) { IgniteCallResponseData = data; }

        /// <summary>
        /// The Ignite client summaries, handed on to the general exchange's OnIgniteClientSummaryResponse.
        /// </summary>
        public void SetIgniteSummaryData(List<IgniteSummaryData> data)
        {
            IgniteSummaryData = data;
            GETExchange.GetInstance().RaiseIgniteClientSummaryResponse(data);
        }

        public void SetIgniteDSZoneDetail(List<Ignite.Model.IgniteDSZoneDetail> data) { IgniteDSZoneDetail = data.ToList(); }
        public void SetIgniteDSZoneDetailDelta(List<Ignite.Model.IgniteDSZoneDetail> data) { IgniteDSZoneDetailDelta = data.ToList(); }
        public void SetIgniteTradeLog(List<Ignite.Model.IgniteTradeLog> data) { IgniteTradeLog = data.ToList(); }
        public void SetIgniteTradeLogDelDelta(List<Ignite.Model.IgniteTradeLog> data) { IgniteTradeLogDelta = data.ToList(); }

        /// <summary>
        /// Ignite hit lists; isAll is true for the all-hitlists reply. They go on to the Ignite business objects' hit
        /// lists (AddIgniteHitList), which the hit list screens read.
        /// </summary>
        public void SetIgniteHitListData(List<IgniteHitList> data, bool isAll = false)
        {
            IgniteHitListData = data.ToList();
            Ignite.Model.IgniteBusinessObjects.IgcBusinessObjects.AddIgniteHitList(IgniteHitListData, false);
        }

        /// <summary>Ignite hit list detail rows; they go on to their hit lists in the Ignite business objects (AddIgniteHLDetail).</summary>
        public void IgniteHitListDetailData(List<Ignite.Model.IgniteHitListDetail> data)
        {
            IgniteHitListDetail = data.ToList();
            Ignite.Model.IgniteBusinessObjects.IgcBusinessObjects.AddIgniteHLDetail(IgniteHitListDetail);
        }
        public void SetIgniteCallAlertData(List<CIgniteCallAlert> data) { IgniteCallAlertData = data.ToList(); }
        public void SetIgniteHLAlertData(List<CIgniteHLAlert> data) { IgniteHLAlertData = data; }
        public void SetXLTCallResponseData(List<XltOptCall> data) { XLTCallResponseData = data.ToList(); }
        public void SetXLTCallResponseDataForSquareOff(List<XltOptCall> data) { XLTCallResponseDataForSquareOff = data.ToList(); }
        public void SetXLTDSZoneResponseData(List<XltOptDSZoneDetail> data) { XLTDSZoneResponseData = data.ToList(); }
        public void SetXLTTradeStrategyResponse(List<XltOptTradeStrategy> data) { XLTTradeStrategyResponse = data.ToList(); }
        public void SetXLTLogsResponse(List<XltOptLogDetail> data) { XLTLogsResponse = data.ToList(); }
        public void SetBalanceAmountData(string data) { BalanceAmountData = data; }
        public void SetTHZoneDetailList(List<THZoneDetails> data) { THZoneDetailList = data; }

        /// <summary>
        /// TradeHunter instant-call or performance rows; isComplete is true when the reply's rows are all in.
        /// </summary>
        public void SetTHInstantCallDetailList(List<THCallDetails> data, bool isComplete) { THInstantCallDetailList = data.ToList(); }

        /// <summary>
        /// Whether the TradeHunter zone reply, which the instant-call and performance replies refer to, has come.
        /// </summary>
        public bool IsMessageRecived()
        {
            return THZoneDetailList != null;
        }

        /// <summary>
        /// Position rows of a position reply; isDelta is true for the risk-position update, count is the row count
        /// its header gave.
        /// </summary>
        public void SetPositionManager(List<RiskData> data, bool isDelta, int count)
        {
            PositionData = data;
            PositionCount = count;
        }

        public void SetCashFuturePositionManager(List<RiskData> data) { CashFuturePositionData = data.ToList(); }

        /// <summary>
        /// One risk position of a PMS reply; updateType is the server's update type of the row.
        /// </summary>
        public void SetRiskPosition(RiskData data, bool isPms, string updateType) { RiskPosition = data; }

        public void SetSpanCalculator(SpanData data, bool isPms) { SpanCalculator = data; }
        public void SetOrderHeaderReport(DynaOrderHeaderReport data) { OrderHeaderReport = data; }

        /// <summary>
        /// Keeps a log-in or new-user reply as it came, with its transaction code and session id, and hands it to the
        /// main window's log-in (MainWindow.OnLoginReply), which signs the session in when the reply grants it.
        /// </summary>
        public void LoginResponse(string[] data, Constants.TradeRequestTranCode tranCode, string sessionId = null)
        {
            LoginResponseData = data;
            LoginResponseTranCode = tranCode;
            LoginSessionId = sessionId;
            MainWindow.Reference.OnLoginReply(data, sessionId);
        }

        public void SetOpenOrderData(List<IOrderReportFieldsForReport> data) { OpenOrderData = data; }
        public void SetInteractiveControlData(List<IOrderReportFieldsForReport> data) { InteractiveControlData = data; }

        /// <summary>
        /// Interactive-control rows of a most-bought/sold reply told by its transaction code.
        /// </summary>
        public void SetInteractiveControlData(List<IOrderReportFieldsForReport> data, Constants.TradeRequestTranCode tranCode) { InteractiveControlData = data; }

        public void SetSegmentFlags(List<string> data) { SegmentFlags = data; }
        public void SetRequiredScripsAre(List<string> data) { RequiredScripsAre = data; }
        public void SetScriptGroupData(List<string> data) { ScriptGroupData = data; }
        public void SetScriptMasterData(List<string> data) { ScriptMasterData = data; }
        public void SetCollateralPriceArray(List<string> data) { CollateralPriceArray = data; }
        public void SetIndexMasterData(List<string> data) { IndexMasterData = data; }
        public void SetScripGroupMasterArray(List<string> data) { ScripGroupMasterArray = data; }
        public void SetNoAgreementStatus(List<string> data) { NoAgreementStatus = data; }
        public void SetNRMLProfitLoss(List<string> data) { NRMLProfitLoss = data; }
        public void SetMissionInformation(List<string> data) { MissionInformation = data; }
        public void SetIrsMissionFailed(List<string> data) { IrsMissionFailed = data; }
        public void OrderUpdated(List<string> data) { OrderUpdatedData = data; }
        public void BasketList(List<string> data) { BasketListData = data; }
        public void LogQuotationResponse(List<string> data) { LogQuotationData = data; }
        public void ReportsDone(List<string> data) { ReportsDoneData = data; }
        public void SetSpanInformation(List<string> data) { SpanInformation = data; }
        public void RequestTranCutStpMis(List<string> data) { CutStpMisData = data; }
    }

    /// <summary>
    /// The resource manager with the research, performance, derivative-chain, ignite and order parts ParseData
    /// reaches through it.
    /// </summary>
    public class TradeResourceManager2 : ExchangeDataResourceManager
    {
        public ETIDerivativeManager ETIDerivativeManager { get; } = new ETIDerivativeManager();
        public StockBoardTableManager StockBoardTableManager { get; } = new StockBoardTableManager();
        public IgniteCallsManager IgniteCallsManager { get; } = new IgniteCallsManager();
        public OrderListManager OrderManager { get; } = new OrderListManager();
        public OrderBookManagementDataManager OrderBookManagementDataManager { get; } = new OrderBookManagementDataManager();

        public List<OrderPlanningResponse> OrderPlanningResponce { get; private set; }

        public void SetOrderPlanningResponce(List<OrderPlanningResponse> data) { OrderPlanningResponce = data; }

        /// <summary>
        /// Research calls of a request kind, handed on to the general exchange's OnResearchCallResponse.
        /// </summary>
        public void SetResearchIdeaListData(List<ResearchResponse> data, Constants.TradeRequestTranCode tranCode)
        {
            GETExchange.GetInstance().RaiseResearchCallResponse(data, tranCode);
        }

        /// <summary>
        /// Research square-off rows and the call ids they cover, handed on to the general exchange's OnResSqCallsResponce.
        /// </summary>
        public void SetResearchIdeaListSqOffData(List<ResSqOffData> data, List<int> callIds)
        {
            GETExchange.GetInstance().RaiseResSqCallsResponce(data, callIds);
        }

        /// <summary>
        /// Research stock ideas of a request kind, handed on to the general exchange's OnResearchStkIdeaResponse.
        /// </summary>
        public void SetResearchStockIdeaData(List<ResearchStockIdea> data, Constants.TradeRequestTranCode tranCode)
        {
            GETExchange.GetInstance().RaiseResearchStkIdeaResponse(data, tranCode);
        }

        /// <summary>
        /// Research performance rows, handed on to the general exchange's OnResearchPerformResponse.
        /// </summary>
        public void SetResearchPerformanceData(BindingList<RsrchPerformanceResponse> data)
        {
            GETExchange.GetInstance().RaiseResearchPerformResponse(data);
        }
    }

    /// <summary>
    /// Keeps the series of the ETI option and future chain replies.
    /// </summary>
    public class ETIDerivativeManager
    {
        public string[] OptionChainResponse { get; private set; }
        public string[] FutureChainResponse { get; private set; }

        public void SetOptionChainResponse(string[] series) { OptionChainResponse = series; }
        public void SetFutureChainResponse(string[] series) { FutureChainResponse = series; }
    }

    /// <summary>
    /// Keeps the indices and industry performance rows of the stock board.
    /// </summary>
    public class StockBoardTableManager
    {
        public List<IndicesPerformance> IndPerformance { get; private set; }
        public List<IndicesPerformance> PerformanceIndustryData { get; private set; }

        public void SetIndPerformance(List<IndicesPerformance> data) { IndPerformance = data; }
        public void SetPerformanceIndustryData(List<IndicesPerformance> data) { PerformanceIndustryData = data; }
    }

    /// <summary>
    /// The Ignite invitation of an INVITATION reply.
    /// </summary>
    public class IgniteCallsManager
    {
        /// <summary>
        /// Notes the invitation whose id the reply set in Constants.UniqueID.
        /// </summary>
        public void CreateInvitationpopup()
        {
            Logger.Logger.Instance.Log("Ignite invitation " + Constants.UniqueID);
        }
    }

    /// <summary>
    /// The client's own orders (the open orders of the last open-order reply).
    /// </summary>
    public class OrderListManager
    {
        public List<IOrderReportFieldsForReport> GetMyOrderAsList { get; set; } = new List<IOrderReportFieldsForReport>();
    }

    /// <summary>
    /// The order book's data: its open-order part.
    /// </summary>
    public class OrderBookManagementDataManager
    {
        public OpenOrderManager OpenOrderManager { get; } = new OpenOrderManager();
    }

    /// <summary>
    /// The open orders of the order book.
    /// </summary>
    public class OpenOrderManager
    {
        /// <summary>
        /// The open-order report rows kept for the reports.
        /// </summary>
        public List<IOrderReportFieldsForReport> lstOdReport;

        /// <summary>
        /// The open orders the order control's filters apply to.
        /// </summary>
        public List<IOrderReportFieldsForReport> FilteredOrders { get; private set; }

        public void UpdateOrderControlForFilters(List<IOrderReportFieldsForReport> orders) { FilteredOrders = orders; }
    }

    /// <summary>
    /// The task-bar graphs: the client's open graphs, and opening one on an ignite call or hit list.
    /// </summary>
    public class TaskBarManager
    {
        /// <summary>
        /// The open graphs by key (the feed server exchanges' collection).
        /// </summary>
        public Dictionary<string, GraphContainer> DicGraphCollection
        {
            get { return TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection; }
        }

        /// <summary>
        /// Shows an ignite call on a graph.
        /// </summary>
        public void OpenTaskBarGraph(GraphContainer graph, IgniteCall call)
        {
            graph.ChangeModeOnGenerateCall(call);
        }

        /// <summary>
        /// Shows an ignite hit list on a graph.
        /// </summary>
        public void OpenTaskBarGraph(GraphContainer graph, IgniteHitList hitList)
        {
            graph.ChangeModeOnGenerateHL(hitList);
        }
    }

    /// <summary>
    /// The position manager: the span call in progress and the positions it works on.
    /// </summary>
    public class PositionManagervm
    {
        public bool IsSpanCallInProgress { get; set; }

        /// <summary>
        /// The positions of the last position reply.
        /// </summary>
        public List<RiskData> Positions { get; private set; }

        /// <summary>
        /// Takes the positions the resource manager keeps.
        /// </summary>
        public void ProcessRiskData()
        {
            Positions = MainWindow.TradingManager.ExchangeDataResourceManager.PositionData;
        }
    }

    /// <summary>
    /// The main view's log-in window and log-off, which the server's log-out request uses.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// Makes the log-in window (MainWindow.OpenLoginWindow, on the window's thread).
        /// </summary>
        public void OpenLogin()
        {
            MainWindow.Reference.OpenLoginOnServerRequest();
        }

        /// <summary>
        /// Logs the signed-in session off without closing the application (MainWindow's log-off, on the window's thread).
        /// </summary>
        public bool CLogout()
        {
            MainWindow.Reference.LogOffOnServerRequest();
            return true;
        }
    }
}
