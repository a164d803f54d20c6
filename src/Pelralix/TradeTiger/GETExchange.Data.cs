using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.TradeServerData;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The lists ParseData gathers a multi-segment reply in, its hex count conversion and the XLT call-data sections,
    /// as ParseData uses them.
    /// </summary>
    public partial class GETExchange
    {
        /// <summary>
        /// The value of a hexadecimal count of the reply header (MessageCount, TotalSegments, a result count).
        /// </summary>
        private static long HexDec(string hex)
        {
            return Convert.ToInt64(hex, 16);
        }

        private readonly List<IndicesPerformance> IndicesPerfResponseList = new List<IndicesPerformance>();
        private readonly List<IndicesPerformance> ProfPerfResponseList = new List<IndicesPerformance>();
        private readonly List<IndicesPerformance> IndustryPerfResponseList = new List<IndicesPerformance>();
        private readonly List<ResearchResponse> ResearchCallsList = new List<ResearchResponse>();
        private readonly List<ResSqOffData> ResSqOffDataList = new List<ResSqOffData>();
        private readonly List<int> ResearchCallIDList = new List<int>();
        private readonly List<ResearchStockIdea> LstResearchBasketList = new List<ResearchStockIdea>();
        private readonly List<ResearchStockIdea> LstResearchBasketList_6341 = new List<ResearchStockIdea>();
        private readonly List<ResearchStockIdea> LstResearchBasketList_6342 = new List<ResearchStockIdea>();
        private readonly List<IgniteCall> lstIgniteResponseSummaryData = new List<IgniteCall>();
        private readonly List<Ignite.Model.IgniteDSZoneDetail> lstIgniteDSZoneDetail = new List<Ignite.Model.IgniteDSZoneDetail>();
        private readonly List<Ignite.Model.IgniteDSZoneDetail> LstIgniteDSZoneDetail = new List<Ignite.Model.IgniteDSZoneDetail>();
        private readonly List<Ignite.Model.IgniteDSZoneDetail> DsZoneResponse = new List<Ignite.Model.IgniteDSZoneDetail>();
        private readonly List<Ignite.Model.IgniteTradeLog> lstIgniteTradeLogDelta = new List<Ignite.Model.IgniteTradeLog>();
        private readonly List<IgniteHitList> lstIgniteHitLit = new List<IgniteHitList>();
        private readonly List<Ignite.Model.IgniteHitListDetail> lstIgniteHitLitDetail = new List<Ignite.Model.IgniteHitListDetail>();
        private readonly List<CIgniteCallAlert> iLstIgniteCallAlert = new List<CIgniteCallAlert>();
        private readonly List<CIgniteHLAlert> iLstIgniteHlAlert = new List<CIgniteHLAlert>();
        private readonly List<XltOptCall> _lstCall = new List<XltOptCall>();
        private readonly List<XltOptDSZoneDetail> _lstXltDsZoneDetail = new List<XltOptDSZoneDetail>();
        private readonly List<XltOptTradeStrategy> _lstHitList = new List<XltOptTradeStrategy>();
        private readonly List<XltOptLogDetail> _lstXltLogsDetail = new List<XltOptLogDetail>();
        private readonly List<THZoneDetails> lstTHZoneDetails = new List<THZoneDetails>();
        private readonly List<THCallDetails> lstTHCallDetails = new List<THCallDetails>();
        private readonly List<THCallDetails> _lstTHCallDetails = new List<THCallDetails>();
        /// <summary>
        /// The instant-call rows each TradeHunter instant-call or performance row is handed (THCallDetails.ListInstantCallObject).
        /// </summary>
        private readonly List<THCallDetails> mListInstantCallDetails = new List<THCallDetails>();
        private readonly List<RiskData> lstRiskData = new List<RiskData>();
        private readonly List<string> lstSegmentFlags = new List<string>();
        private readonly List<string> lstRequiredScripsAre = new List<string>();
        private readonly List<string> lstScriptGroupData = new List<string>();
        private readonly List<string> lstScriptMaster = new List<string>();
        private readonly List<string> lstCollateralPriceArray = new List<string>();
        private readonly List<string> lstIndexMaster = new List<string>();
        private readonly List<string> lstScriptGrpMasterArray = new List<string>();
        private readonly List<string> reportsData = new List<string>();

        /// <summary>
        /// The last scan alerts of the Sheru trader, and that they have come.
        /// </summary>
        private List<SherutraderRed> lstScanAlert;
        private bool isScanDataReceived;

        /// <summary>
        /// The last signal-monitoring alerts (its two result sets), and that they have come.
        /// </summary>
        private Tuple<List<SherutraderRed>, List<SherutraderRed>> lstSignalAlert;
        private bool isMoniteringDataReceived;

        /// <summary>
        /// The body of the last PMS (XPM) JSON reply.
        /// </summary>
        private string jsonResponse;

        /// <summary>
        /// The last risk position of a PMS risk-position reply.
        /// </summary>
        private RiskData RiskData;

        /// <summary>
        /// The call section (0) of an XLT call-data reply: its calls, sent once MessageCount of them are in.
        /// </summary>
        private void XltCallResponseData(int iMessageCount, string section)
        {
            foreach (var item in section.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                _lstCall.Add(XmxOptionParsers.ParseCallTable(item, false));
            }
            if (_lstCall.Count == iMessageCount)
            {
                MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTCallResponseData(_lstCall.ToList());
                _lstCall.Clear();
            }
        }

        /// <summary>
        /// The DS zone section (1) of an XLT call-data reply.
        /// </summary>
        private void XltDSZoneResponseData(int iMessageCount, string section)
        {
            foreach (var item in section.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                _lstXltDsZoneDetail.Add(XmxOptionParsers.ParseDSTable(item));
            }
            if (_lstXltDsZoneDetail.Count == iMessageCount)
            {
                MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTDSZoneResponseData(_lstXltDsZoneDetail.ToList());
                _lstXltDsZoneDetail.Clear();
            }
        }

        /// <summary>
        /// The trade strategy section (2) of an XLT call-data reply.
        /// </summary>
        private void XltStrategyResponseData(int iMessageCount, string section)
        {
            foreach (var item in section.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                _lstHitList.Add(XmxOptionParsers.ParseTradeStrategyTable(item));
            }
            if (_lstHitList.Count == iMessageCount)
            {
                MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTTradeStrategyResponse(_lstHitList.ToList());
                _lstHitList.Clear();
            }
        }

        /// <summary>
        /// The log section (3) of an XLT call-data reply.
        /// </summary>
        private void XltLogResponseData(int iMessageCount, string section)
        {
            foreach (var item in section.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                _lstXltLogsDetail.Add(XmxOptionParsers.ParseLogTable(item));
            }
            if (_lstXltLogsDetail.Count >= iMessageCount)
            {
                MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTLogsResponse(_lstXltLogsDetail.ToList());
                _lstXltLogsDetail.Clear();
            }
        }

        /// <summary>
        /// Hands research calls to the OnResearchCallResponse subscribers.
        /// </summary>
        internal void RaiseResearchCallResponse(List<ResearchResponse> calls, Constants.TradeRequestTranCode tranCode)
        {
            OnResearchCallResponse?.Invoke(calls, tranCode);
        }

        /// <summary>
        /// Hands research square-off rows and their call ids to the OnResSqCallsResponce subscribers.
        /// </summary>
        internal void RaiseResSqCallsResponce(List<ResSqOffData> rows, List<int> callIds)
        {
            OnResSqCallsResponce?.Invoke(rows, callIds.Select(id => id.ToString()).ToList());
        }

        /// <summary>
        /// Hands research stock ideas to the OnResearchStkIdeaResponse subscribers.
        /// </summary>
        internal void RaiseResearchStkIdeaResponse(List<ResearchStockIdea> ideas, Constants.TradeRequestTranCode tranCode)
        {
            OnResearchStkIdeaResponse?.Invoke(ideas, tranCode);
        }

        /// <summary>
        /// Hands research performance rows to the OnResearchPerformResponse subscribers.
        /// </summary>
        internal void RaiseResearchPerformResponse(BindingList<RsrchPerformanceResponse> rows)
        {
            OnResearchPerformResponse?.Invoke(rows);
        }

        /// <summary>
        /// Hands the Ignite client summaries to the OnIgniteClientSummaryResponse subscribers.
        /// </summary>
        internal void RaiseIgniteClientSummaryResponse(List<IgniteSummaryData> summaries)
        {
            OnIgniteClientSummaryResponse?.Invoke(summaries);
        }
    }
}
