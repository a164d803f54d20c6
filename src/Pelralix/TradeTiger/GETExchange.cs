/*
 * Reads one decoded server reply and routes it by transaction code. The body arrives as a header
 * plus split fields, and each case sends its result to a setter on MainWindow.TradingManager. Most
 * cases follow the same path: convert MessageCount and TotalSegments, require both to be positive,
 * cut the 9-character prefix off data[0], split it into records, parse each record into a model,
 * and append it to a list that outlives the call. When that list reaches MessageCount, a copy goes
 * to the setter and the list is cleared. Some codes depend on state stored by earlier messages,
 * such as the order header report and the ignite summary. One outer catch logs every exception, so
 * a failure ends only the current message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using System.Linq;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.XltOption;
using static Pelralix.TradeTiger.Global.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceModel;
using static Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using System.Data;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Ignite;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TradeServerData;

namespace Pelralix.TradeTiger
{
    public partial class GETExchange : TraderLibrary.TradeExchange
    {
        /// <summary>
        /// The caller supplies the parsed header, whose TranCode, MessageCount, TotalSegments and
        /// SessionId are read here, and the split body. Most cases read data[0], and a few read
        /// data from index 9 on. Nothing is returned: results leave only through setters on the
        /// trading manager and through shared lists and Constants fields. Because those lists
        /// persist, the order in which segments and related codes arrive decides when a batch is
        /// complete. Any exception stays inside the method.
        /// </summary>
        public override void ParseData(OrderReportHeader header, string[] data)
        {
            // Every case runs inside this one try. A conversion error, a short prefix, an index
            // past the end or a failed setter ends the current message here. Rows that earlier
            // steps already added to a shared list stay there and count toward the next completion
            // check.
            try
            {
                // The transaction code from the header is matched to the enum by name or value. A
                // code that is not defined makes Enum.Parse throw, and the outer catch only logs
                // it, so that message is dropped.
                var tranCode = (TradeRequestTranCode)Enum.Parse(typeof(TradeRequestTranCode), Convert.ToString(header.TranCode));
                // Codes that have no case fall through with no action and no log line. A numeric
                // code that no enum member defines still parses, because Enum.Parse accepts any
                // number in the underlying range, so such a reply is ignored without a trace.
                switch (tranCode)
                {
                    // The three stock view and portfolio cases read from data index 9 on, not from
                    // data[0]. Joining those fields with '|' rebuilds the body without the header
                    // pairs. If data has nine entries or fewer, Skip yields nothing and an empty
                    // string is passed on. No count or segment check runs, so each message is
                    // handed over as it arrives.
                    case TradeRequestTranCode.StockViewScripDetails:
                        // The stock view's scrip details (the reply to the data holder's request): the records after
                        // the nine header pairs, each closed by the record delimiter, go to the data holder's reader.
                        StockBoard.StockViewCoreData.Reference.AddStockViewScripDetailsData(string.Join("|", data.Skip(9))
                            .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries).ToList());
                        break;
                    case TradeRequestTranCode.GetEquityMFSummary:
                        // The portfolio summary's reply (the JSON rows after the nine header pairs) goes to the portfolio
                        // reader, which raises the summary page's reload once it has read them.
                        ReportServices.PortfolioCustomData.Reference.EnQData(tranCode, string.Join("|", data.Skip(9)));
                        break;
                    // This case has the same shape as the scrip details case above but calls
                    // AddStockViewScrips. RemoveEmptyEntries drops the blank entry that a trailing
                    // record delimiter would leave, so the reader gets only non-empty records.
                    case TradeRequestTranCode.StockViewScrips:
                        // The stock view's scrips for the stock board (the reply to the data holder's InitializeStockViewData):
                        // the records after the nine header pairs go to the data holder's reader of the board's rows.
                        StockBoard.StockViewCoreData.Reference.AddStockViewScrips(string.Join("|", data.Skip(9))
                            .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries).ToList());
                        break;
                    // Both Eti chain codes share one body, and the code is tested again further
                    // down only to pick the setter. Nothing collects across messages here: the
                    // series of each message go to the setter at once, so a reply sent in several
                    // segments reaches the setter once per segment.
                    case TradeRequestTranCode.EtiOptionChain:
                    case TradeRequestTranCode.EtiFutureChain:
                        {
                            // The Eti chain codes read the counts as plain decimal with
                            // Convert.ToInt32, while OptionChain below reads them through HexDec.
                            // Keep each case on its own conversion, because a count string valid
                            // for one can fail or mean something else in the other.
                            int iMessageCount = Convert.ToInt32(header.MessageCount);
                            int iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            // When either count is zero or below, the whole message is skipped
                            // without a log line, and nothing is parsed or sent.
                            if ((iMessageCount > 0) && iTotalSegments > 0)
                            {
                                // Every reply body starts with a 9-character prefix that is cut
                                // off before splitting. A data[0] shorter than 9 characters makes
                                // Substring throw, and the outer catch logs it, so one short
                                // message ends the whole parse.
                                string _msg = data[0].Substring(9, (data[0].Length - 9));

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                // Only this case holds both codes, so the code is tested again to
                                // send the series to the matching option or future chain setter. A
                                // resource manager that is not TradeResourceManager2 makes the ?.
                                // skip both calls.
                                if (tranCode == TradeRequestTranCode.EtiOptionChain)
                                {
                                    (MainWindow.TradingManager.TradingResourcesManager as TradeResourceManager2)?.ETIDerivativeManager.SetOptionChainResponse(varListMinSeries);
                                }
                                else if (tranCode == TradeRequestTranCode.EtiFutureChain)
                                {
                                    (MainWindow.TradingManager.TradingResourcesManager as TradeResourceManager2)?.ETIDerivativeManager.SetFutureChainResponse(varListMinSeries);
                                }
                            }
                            break;
                        }
                    // Rows for this code collect in a static Constants list, not in a field of
                    // this class. Every parse of OptionChain, from any instance, adds to the same
                    // buffer. Rows left there from an incomplete reply count toward the next
                    // reply's total.
                    case TradeRequestTranCode.OptionChain:
                        {
                            // OptionChain replies can arrive in several segments. Parsed rows
                            // collect in the shared Constants.LstAdvanceOptionChainResponse across
                            // calls and go out only when its count equals MessageCount.
                            int iMessageCount = (int)HexDec(header.MessageCount);
                            int iTotalSegments = (int)HexDec(header.TotalSegments);

                            // The guard uses the counts parsed above. The completion check further
                            // down converts MessageCount again from the header.
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Here the record split is done in one expression. The prefix cut
                                // and the RemoveEmptyEntries split work as in the Eti cases, but
                                // each record is then parsed on its own instead of being passed on
                                // as text.
                                string[] arrayResponseString =
                                                    data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                AdvanceOptionResponse oAdvanceOptionResponse;


                                // Each record string goes whole to
                                // OptionChainParser.ParseOptionCain. The parser alone decides
                                // whether the record becomes a row or a null result.
                                foreach (string strOptionchain in arrayResponseString)
                                {
                                    oAdvanceOptionResponse = OptionChainParser.ParseOptionCain(strOptionchain);
                                    // When the parser returns null, the row is skipped and never
                                    // counted. A reply with one unparseable row therefore never
                                    // reaches MessageCount, and its rows stay in the shared list.
                                    if (oAdvanceOptionResponse != null)
                                    {
                                        // The add has its own try, so a failure on one row is
                                        // logged and the loop moves on to the next record. The
                                        // segment is not abandoned.
                                        try
                                        {
                                            Constants.LstAdvanceOptionChainResponse.Add(oAdvanceOptionResponse);
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Logger.Instance.Log(e);

                                            // Log entry for exception occured while adding data to advance option arraylst.
                                        }
                                    }
                                }

                                // For example, with MessageCount 250 sent as segments of 100, 100
                                // and 50, this is true only after the third segment. The list is
                                // copied before it is cleared, so the consumer keeps a list that
                                // the next clear cannot empty.
                                if ((int)HexDec(header.MessageCount) == Constants.LstAdvanceOptionChainResponse.Count)
                                {
                                    // Logic for "OptionChain request"



                                    var tempLstAdvanceOptionChainResponse = Constants.LstAdvanceOptionChainResponse.ToList();
                                    // The setter gets the snapshot made on the line above, so the
                                    // Clear that follows cannot empty what the exchange data
                                    // manager holds.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetOptionChainData(tempLstAdvanceOptionChainResponse);
                                    Constants.LstAdvanceOptionChainResponse.Clear();
                                }
                            }
                            break;
                        }
                    // Here the counts use Convert.ToInt32 as in the Eti cases, not HexDec. Rows
                    // build up in the IndicesPerfResponseList field across segments until the
                    // count matches.
                    case TradeRequestTranCode.PerformanceResponseIndices:
                        {
                            var countOfmessageCount = Convert.ToInt32(header.MessageCount);
                            var countOfTotalSegment = Convert.ToInt32(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                // uniqueID starts again at 1 on every segment, so SegNo and
                                // UniqueKeyID number the rows within one segment only. A second
                                // segment reuses 1, 2, 3 and so on.
                                int uniqueID = 0;
                                // The records are cut at the record delimiter here, and each
                                // record is then cut at the data delimiter inside the loop.
                                string[] arrayPerfResponseString =
                                         data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                             System.StringSplitOptions.RemoveEmptyEntries);
                                foreach (var item in arrayPerfResponseString)
                                {
                                    uniqueID++;

                                    // Empty fields are removed by RemoveEmptyEntries, so an empty
                                    // column moves the later fields down one place. The enum
                                    // indexes below then read the wrong columns.
                                    string[] placeholder = item.Split(new[] { Constants.DataDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
                                    // Each record becomes one IndicesPerformance. If a field index
                                    // in the enum is beyond the end of placeholder, the read
                                    // throws. The outer catch then drops the rest of the segment,
                                    // while the rows added before it stay in the list.
                                    var profilePerfResponse = new IndicesPerformance();
                                    {
                                        // PerformanceDate, GrossProfit, IndividualWinLoss,
                                        // GrossLoss and NetProfit are kept as text. BendLoss,
                                        // LossPerTrade, IndividualProfitLoss and ProfitPerTrade go
                                        // through ToDecimal, and the two trade counts go through
                                        // ToInt.
                                        profilePerfResponse.PerformanceDate = placeholder[(int)IndicesPerformanceResponse.PerformanceDate];
                                        profilePerfResponse.BendLoss = placeholder[(int)IndicesPerformanceResponse.BendLoss].ToDecimal();
                                        profilePerfResponse.GrossProfit = placeholder[(int)IndicesPerformanceResponse.GrossProfit];
                                        profilePerfResponse.LossPerTrade = placeholder[(int)IndicesPerformanceResponse.LossPerTrade].ToDecimal();
                                        profilePerfResponse.IndividualWinLoss = placeholder[(int)IndicesPerformanceResponse.IndividualWinLoss];
                                        profilePerfResponse.IndividualProfitLoss = placeholder[(int)IndicesPerformanceResponse.IndividualProfitLoss].ToDecimal();
                                        profilePerfResponse.ProfitPerTrade = placeholder[(int)IndicesPerformanceResponse.ProfitPerTrade].ToDecimal();
                                        profilePerfResponse.NoOfProfitTrades = placeholder[(int)IndicesPerformanceResponse.NoOfProfitTrades].ToInt();
                                        profilePerfResponse.NoOfLossTrades = placeholder[(int)IndicesPerformanceResponse.NoOfLossTrades].ToInt();
                                        profilePerfResponse.GrossLoss = placeholder[(int)IndicesPerformanceResponse.GrossLoss];
                                        profilePerfResponse.NetProfit = placeholder[(int)IndicesPerformanceResponse.NetProfit];
                                        // The reference number at index 13 is optional. It is read
                                        // only when the record has more than 13 fields, and older
                                        // shorter records keep the default.
                                        if (placeholder.Length > 13)
                                        {
                                            // Of all the fields, only this optional reference is
                                            // passed through ConvertBytes2UTF8String before it is
                                            // stored.
                                            profilePerfResponse.ReferenceNumber = placeholder[13].ConvertBytes2UTF8String();
                                        }
                                        profilePerfResponse.SegNo = uniqueID;
                                        profilePerfResponse.UniqueKeyID = uniqueID;

                                        IndicesPerfResponseList.Add(profilePerfResponse);
                                    }
                                }

                                // IndicesPerfResponseList is a field that outlives one call, so
                                // rows from earlier segments count toward MessageCount. It is
                                // cleared only on an exact match, even when the resource manager
                                // is of another type.
                                if (IndicesPerfResponseList.Count == countOfmessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var itary = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        // SetIndPerformance receives a copy made with ToList, so
                                        // the Clear that follows leaves the stock board table
                                        // manager's rows intact.
                                        itary.StockBoardTableManager.SetIndPerformance(IndicesPerfResponseList.ToList());
                                    }

                                    IndicesPerfResponseList.Clear();
                                }
                            }
                            break;
                        }
                    // Order simulation replies are handled only within a single call. Nothing here
                    // is kept in a field, so no partial state is carried to the next message.
                    case TradeRequestTranCode.OrderSimulationResponse:
                        {
                            var countOfmessageCount = Convert.ToInt32(header.MessageCount);
                            var countOfTotalSegment = Convert.ToInt32(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                // Each record is later cut at the data delimiter, and the array of
                                // fields, not the record text, goes to
                                // ParseIndustryResponsePlanning.
                                string[] arrayPerfResponseString = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                                                                                             System.StringSplitOptions.RemoveEmptyEntries);

                                // Profit rows and risk rows are kept in separate lists, built
                                // fresh for each message.
                                var orderPlanningList = new List<OrderPlanningResponse>();
                                var orderRiskList = new List<OrderRiskDetail>();

                                var tempresp = new OrderResponse();

                                // tempresp is replaced by each record. After the loop it holds the
                                // parse of the last record only.
                                foreach (var item in arrayPerfResponseString)
                                {
                                    string[] placeholder = item.Split(new[] { Constants.DataDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
                                    // The parsed result's ProfitTable and RiskRatio each carry
                                    // their own IsParsed flag, and the two tests below read those
                                    // flags on their own.
                                    tempresp = OrderResponsePlanningParser.ParseIndustryResponsePlanning(placeholder);

                                    // One record can give a profit row, a risk row, both or
                                    // neither. The completion check adds the two list counts
                                    // together against MessageCount.
                                    if (tempresp.ProfitTable.IsParsed)
                                    {
                                        orderPlanningList.Add(tempresp.ProfitTable);
                                    }
                                    if (tempresp.RiskRatio.IsParsed)
                                    {
                                        orderRiskList.Add(tempresp.RiskRatio);
                                    }
                                }

                                // Both lists are local to this call, so a multi-segment reply can
                                // never reach the total here. Only a reply whose rows all arrive
                                // in one segment is delivered.
                                if (orderPlanningList.Count + orderRiskList.Count == countOfmessageCount)
                                {
                                    // Only orderPlanningList reaches the setter. orderRiskList
                                    // counts toward the total, but it is not handed to any setter
                                    // in this case.
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var _IndustryManager = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        if (_IndustryManager != null)
                                        {
                                            orderPlanningList.Add(tempresp.ProfitTable);
                                            // The setter gets the list itself, not a copy, and the
                                            // list is cleared on the next lines. A receiver that
                                            // keeps the rows has to copy them during this call.
                                            _IndustryManager.SetOrderPlanningResponce(orderPlanningList);
                                        }
                                    }
                                    orderPlanningList.Clear();
                                    orderRiskList.Clear();
                                }
                            }

                            break;
                        }
                    // Rows collect in ProfPerfResponseList across segments and are sent only on an
                    // exact count, as in the OptionChain case.
                    case TradeRequestTranCode.ProfilePerfResponse:
                        {
                            int iMessageCount = (int)HexDec(header.MessageCount);
                            int iTotalSegments = (int)HexDec(header.TotalSegments);

                            // Unlike most cases, ProfilePerfResponse checks only MessageCount. A
                            // TotalSegments of zero does not stop parsing.
                            if (iMessageCount > 0)
                            {
                                string[] arrayPerfResponseString =
                                                    data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                foreach (string strPerfchain in arrayPerfResponseString)
                                {
                                    // ParseProfPerformance gets the whole record text. A null
                                    // result is dropped and never counted toward MessageCount.
                                    var oPfPerformance = ProfilePerformanceParser.ParseProfPerformance(strPerfchain);
                                    if (oPfPerformance != null)
                                    {
                                        try
                                        {
                                            ProfPerfResponseList.Add(oPfPerformance);
                                        }
                                        catch (Exception e)
                                        {
                                            // The exception text is joined to a fixed message, so
                                            // one log line names both the case and the error.
                                            Logger.Logger.Instance.Log(
                                                "Error in ParseData for profile Performance Response" + e);
                                        }
                                    }
                                }

                                // MessageCount is converted again here instead of reusing
                                // iMessageCount. The same HexDec parse gives the same value.
                                if ((int)HexDec(header.MessageCount) == ProfPerfResponseList.Count)
                                {
                                    // Logic for "ProfilePerforamnce request
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetProfilePerformanceData(ProfPerfResponseList.ToList());
                                    // The setter was given a copy made with ToList, so clearing
                                    // the field here only resets the buffer for the next reply.
                                    ProfPerfResponseList.Clear();
                                }
                            }
                        }
                        break;
                    // This is the same collect-and-deliver pattern as PerformanceResponseIndices,
                    // with two differences. Each record is parsed whole by
                    // IndustryPerformanceParser, and SegNo and UniqueKeyID are set only on rows
                    // the parser accepts.
                    case TradeRequestTranCode.IndustryPerfResponse:
                        {
                            var countOfmessageCount = Convert.ToInt32(header.MessageCount);
                            var countOfTotalSegment = Convert.ToInt32(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                // The counter restarts at zero for each segment, so numbering is
                                // per segment, not per reply.
                                int uniqueID = 0;
                                string[] arrayPerfResponseString =
                                        data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                            System.StringSplitOptions.RemoveEmptyEntries);
                                foreach (string item in arrayPerfResponseString)
                                {
                                    uniqueID++;
                                    var industryPerfResponse = IndustryPerformanceParser.ParseIndustryPerformance(item);
                                    // uniqueID goes up even for rows the parser rejects. Numbers
                                    // stay tied to the row's place in the segment, and gaps appear
                                    // where rows were dropped.
                                    if (industryPerfResponse != null)
                                    {
                                        industryPerfResponse.SegNo = uniqueID;
                                        industryPerfResponse.UniqueKeyID = uniqueID;

                                        try
                                        {
                                            IndustryPerfResponseList.Add(industryPerfResponse);
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Logger.Instance.Log("Error in ParseData for industry Performance Response" + e);
                                        }
                                    }
                                }

                                // Delivery needs an exact match with MessageCount. Rows the parser
                                // rejects are not counted, so the list can stay below the total
                                // and wait in the field for later segments.
                                if (IndustryPerfResponseList.Count == countOfmessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var itary = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;

                                        // The stock board table manager receives a copy, which the
                                        // following Clear cannot empty.
                                        itary.StockBoardTableManager.SetPerformanceIndustryData(IndustryPerfResponseList.ToList());
                                    }

                                    // The Clear sits outside the type test. After a match the rows
                                    // are discarded even when the resource manager was of another
                                    // type and nothing was delivered.
                                    IndustryPerfResponseList.Clear();
                                }
                            }
                        }
                        break;
                    // Of the research codes, only this one reads the body from data index 9
                    // onward. The others read data[0] after the prefix.
                    case TradeRequestTranCode.ResearchIdeaListResp:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // The body follows the nine header fields; it is cut into the research messages at the record delimiter.
                                var varListMinSeries = string.Join("|", data, 9, data.Length - 9)
                                    .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                // Each record is parsed by the ResearchResponse constructor. Only
                                // objects whose IsParsed flag is set are kept in
                                // ResearchCallsList.
                                foreach (var item in varListMinSeries)
                                {
                                    ResearchResponse researchresponse = new ResearchResponse(item);

                                    if (researchresponse.IsParsed)
                                    {
                                        try
                                        {
                                            ResearchCallsList.Add(researchresponse);
                                        }
                                        catch (Exception ex)
                                        {
                                            // The full exception text is appended to the message
                                            // through ToString.
                                            Logger.Logger.Instance.Log("Error in ParseData for research trade idea list: " + ex.ToString());
                                        }
                                    }
                                }

                                // The research cases use >= instead of ==. If more rows arrive
                                // than MessageCount says, the list is still delivered instead of
                                // being kept.
                                if (ResearchCallsList.Count >= iMessageCount)
                                {
                                    // The Clear sits inside the type test. With a resource manager
                                    // of another type nothing is sent and the rows stay, so they
                                    // keep building until a later message meets both conditions.
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        // The list is copied and cleared before the setter runs.
                                        // Any segment that arrives while the setter is working
                                        // starts a new batch instead of joining the one being
                                        // delivered.
                                        var tempresearchCallsList = ResearchCallsList.ToList();
                                        ResearchCallsList.Clear();
                                        // The setter receives the copy along with the transaction
                                        // code of this reply.
                                        researchdata.SetResearchIdeaListData(tempresearchCallsList, tranCode);
                                    }
                                }
                            }
                            break;
                        }
                    // This case keeps two lists for one batch: the parsed square-off rows in
                    // ResSqOffDataList and the research call IDs they refer to in
                    // ResearchCallIDList.
                    case TradeRequestTranCode.ResearchIdeaListResp_SquareOff:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                string[] varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                                .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (string item in varListMinSeries)
                                {
                                    // The ResSqOffData constructor parses the record text. Only an
                                    // object whose IsParsed flag is set goes on to the lists.
                                    ResSqOffData ResearchResponse = new ResSqOffData(item);
                                    if (ResearchResponse.IsParsed)
                                    {
                                        try
                                        {
                                            ResSqOffDataList.Add(ResearchResponse);
                                            // Call IDs are kept without repeats. Several
                                            // square-off rows for one research call give one entry
                                            // in ResearchCallIDList.
                                            if (!ResearchCallIDList.Contains(ResearchResponse.MasterResearchID.ToInt()))
                                            {
                                                // MasterResearchID is converted with ToInt both for
                                                // the Contains test and for the add, so both use the
                                                // same integer form.
                                                ResearchCallIDList.Add(ResearchResponse.MasterResearchID.ToInt());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The row is added before its ID is checked. If the ID
                                            // step throws, the row stays in ResSqOffDataList even
                                            // though its ID was never recorded.
                                            Logger.Logger.Instance.Log("Error in ParseData for research trade idea list SquareOff: ", ex);
                                        }
                                    }
                                }

                                // The square-off rows and the distinct call IDs are copied and
                                // cleared together. Both lists always describe the same batch.
                                if (ResSqOffDataList.Count >= iMessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        var tempResearchResponse = ResSqOffDataList.ToList();
                                        var tempResearchCallIDList = ResearchCallIDList.ToList();
                                        ResSqOffDataList.Clear();
                                        ResearchCallIDList.Clear();
                                        // Both copies go to the setter after the fields have been
                                        // cleared, so new segments start a fresh batch while the
                                        // setter runs.
                                        researchdata.SetResearchIdeaListSqOffData(tempResearchResponse, tempResearchCallIDList);
                                    }
                                }
                            }
                            break;
                        }
                    // Research performance uses the same >= completion rule as the other research
                    // codes. Each record is parsed by the RsrchPerformanceResponse constructor.
                    case TradeRequestTranCode.ResearchPerformance:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                                                            System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    // The constructor takes the whole record. The IsParsed flag on
                                    // the result decides whether it joins ResearchPerformanceList.
                                    var researchresponse = new RsrchPerformanceResponse(item);

                                    if (researchresponse.IsParsed)
                                    {
                                        try
                                        {
                                            ResearchPerformanceList.Add(researchresponse);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.Instance.Log("Error in ParseData for research Performance: ", ex);
                                        }
                                    }
                                }

                                if (ResearchPerformanceList.Count >= iMessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        // The research performance rows are wrapped in a
                                        // BindingList built from a copy. The list sent to the
                                        // screen is separate from the field, which is cleared on
                                        // the next line.
                                        var _lsttemp = new BindingList<RsrchPerformanceResponse>(ResearchPerformanceList.ToList());
                                        ResearchPerformanceList.Clear();
                                        // The setter gets the BindingList built above, not the
                                        // field, so clearing the field first does not affect the
                                        // screen's copy.
                                        researchdata.SetResearchPerformanceData(_lsttemp);
                                    }
                                }
                            }
                            break;
                        }
                    // The three research list codes 6340, 6341 and 6342 share the same parser and
                    // the same setter. They differ only in the field each one collects into.
                    case TradeRequestTranCode.ResearchListResponse_6340:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                                                                    System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (string item in varListMinSeries)
                                {
                                    // The result is used without a null check. If
                                    // ParseResearchStockIdea returns null, reading IsParsed
                                    // throws, and the outer catch ends the message.
                                    ResearchStockIdea researchresponse = ResearchBasketListParsers.ParseResearchStockIdea(item);
                                    if (researchresponse.IsParsed)
                                    {
                                        try
                                        {
                                            // Contains depends on how ResearchStockIdea defines
                                            // equality. Repeated ideas are kept once, so a reply
                                            // that repeats rows may never reach the >= check.
                                            if (!LstResearchBasketList.Contains(researchresponse))
                                            {
                                                LstResearchBasketList.Add(researchresponse);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.Instance.Log("Error in ParseData for 6340 Stock List: ", ex);
                                        }
                                    }
                                }

                                // The 6340, 6341 and 6342 replies each collect into their own list
                                // and are cleared on their own. Segments of different codes
                                // arriving in turn do not mix.
                                if (LstResearchBasketList.Count >= iMessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        var tempResearchResponse = LstResearchBasketList.ToList();
                                        LstResearchBasketList.Clear();
                                        // The transaction code goes with the copy, so the receiver
                                        // can tell which of the three lists it was given.
                                        researchdata.SetResearchStockIdeaData(tempResearchResponse, tranCode);
                                    }
                                }
                            }
                            break;
                        }
                    // This case works like 6340 but collects into LstResearchBasketList_6341.
                    case TradeRequestTranCode.ResearchListResponse_6341:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                                                                    System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (string item in varListMinSeries)
                                {
                                    ResearchStockIdea researchresponse = ResearchBasketListParsers.ParseResearchStockIdea(item);
                                    if (researchresponse.IsParsed)
                                    {
                                        try
                                        {
                                            // The duplicate test looks only at this code's list,
                                            // so the same idea can appear in the 6340, 6341 and
                                            // 6342 lists at once.
                                            if (!LstResearchBasketList_6341.Contains(researchresponse))
                                            {
                                                LstResearchBasketList_6341.Add(researchresponse);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.Instance.Log("Error in ParseData for 6341 Stock List: ", ex);
                                        }
                                    }
                                }

                                if (LstResearchBasketList_6341.Count >= iMessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        var tempResearchResponse = LstResearchBasketList_6341.ToList();
                                        LstResearchBasketList_6341.Clear();
                                        // A copy is sent with this reply's code after the field
                                        // has been cleared.
                                        researchdata.SetResearchStockIdeaData(tempResearchResponse, tranCode);
                                    }
                                }
                            }
                            break;
                        }

                    // This case works like 6340 but collects into LstResearchBasketList_6342.
                    case TradeRequestTranCode.ResearchListResponse_6342:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter,
                                                                                     System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (string item in varListMinSeries)
                                {
                                    ResearchStockIdea researchresponse = ResearchBasketListParsers.ParseResearchStockIdea(item);
                                    if (researchresponse.IsParsed)
                                    {
                                        try
                                        {
                                            // As with the other two codes, Contains uses the
                                            // equality that ResearchStockIdea defines, and only
                                            // this code's list is searched.
                                            if (!LstResearchBasketList_6342.Contains(researchresponse))
                                            {
                                                LstResearchBasketList_6342.Add(researchresponse);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.Instance.Log("Error in ParseData for 6342 Stock List: ", ex);
                                        }
                                    }
                                }

                                if (LstResearchBasketList_6342.Count >= iMessageCount)
                                {
                                    if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                    {
                                        var researchdata = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;
                                        var tempResearchResponse = LstResearchBasketList_6342.ToList();
                                        LstResearchBasketList_6342.Clear();
                                        // A copy goes to the setter, as in the 6340 and 6341
                                        // cases.
                                        researchdata.SetResearchStockIdeaData(tempResearchResponse, tranCode);
                                    }
                                }
                            }
                            break;
                        }

                    // The three option and index symbol codes share one layout and one body, and
                    // nothing in the case tells them apart.
                    case TradeRequestTranCode.NewOption:
                    case TradeRequestTranCode.OPTION_Stock:
                    case TradeRequestTranCode.Index_Symbol:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                // The body is split on the dollar separator. Part 0 is the ignite
                                // call list, and each later non-empty part is a summary header
                                // whose fields 1 and 2 are record counts.
                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);

                                // The parser fills clear through its out argument. Whatever list
                                // it assigns there replaces any earlier value.
                                List<IgniteCall> clear;

                                // Part 0 is parsed on every message, whatever the later parts
                                // hold.
                                DataParser.ParseIgniteResponseData(varListMinSeries[0], out clear);
                                // The call list is sent at once on every message, before the
                                // summary step, whether or not a summary is pending.
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(clear.ToList());
                                // The summary step runs only when Constants.IgniteSummaryData was
                                // set elsewhere. When it is null, the summary parts of this
                                // message are ignored.
                                if (Constants.IgniteSummaryData != null)
                                {
                                    int iTotalRecordsWithoutDataHeader = 0, iTotalRecordsCountHeader = 0;
                                    // This list is built fresh for each message, so summaries from
                                    // different messages never mix in it.
                                    List<IgniteSummaryData> lstIgniteSummaryData = new List<IgniteSummaryData>();
                                    // The loop starts at 1 to skip the call list in part 0. Empty
                                    // parts are passed over by the IsNullOrEmpty test.
                                    for (int icntr = 1; icntr < varListMinSeries.Length; icntr++)
                                    {
                                        if (!string.IsNullOrEmpty(varListMinSeries[icntr]))
                                        {
                                            // A summary header with fewer than three
                                            // data-delimited fields throws at index 2. The outer
                                            // catch then ends the message before the stored
                                            // summary is added or reset.
                                            string[] varGetIndex = varListMinSeries[icntr].Split(Convert.ToChar(Constants.DataDelimiter));
                                            iTotalRecordsWithoutDataHeader = varGetIndex[1].ToInt();
                                            iTotalRecordsCountHeader = varGetIndex[2].ToInt();

                                            // Each summary pass splits the whole body on the
                                            // record delimiter again and always reads record 2.
                                            // Several summary parts therefore add the same record
                                            // several times.
                                            string[] _msgData = _msg.Split(Constants.RecordDelimiter,
                                                                        System.StringSplitOptions.RemoveEmptyEntries);

                                            // Record 2 is read only when the record split gives at
                                            // least three records. With fewer, that summary part
                                            // adds nothing.
                                            if (_msgData.Length > 2)
                                            {
                                                string[] arrayResponseString = _msgData[2].Split(Convert.ToChar(Constants.DataDelimiter));
                                                if (arrayResponseString.Length > 0)
                                                {
                                                    lstIgniteSummaryData.Add(new IgniteSummaryData(arrayResponseString));
                                                }
                                            }
                                        }
                                    }

                                    // The stored summary is added last and then reset to null. A
                                    // later message skips the summary step until something sets it
                                    // again.
                                    lstIgniteSummaryData.Add(Constants.IgniteSummaryData);
                                    Constants.IgniteSummaryData = null;
                                    // A copy of the summary list goes to the setter, so the local
                                    // list is not shared.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteSummaryData(lstIgniteSummaryData.ToList());
                                }
                            }

                            break;
                        }
                    // INVITATION replies skip the count and segment checks, so every one of them
                    // sets the ID and starts a popup thread.
                    case TradeRequestTranCode.INVITATION:
                        {


                            // With RemoveEmptyEntries an empty body gives no records. Index 0 then
                            // throws, and no ID is set and no popup starts.
                            string[] varListMinSeries = (data[0].Substring(9, (data[0].Length - 9))).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                            // The first record of an INVITATION reply becomes Constants.UniqueID
                            // before the popup thread starts, so the popup can read it.
                            Constants.UniqueID = varListMinSeries[0];

                            // The invitation popup is built on a new thread so that this parse
                            // call does not wait for it.
                            Thread tIgnite = new Thread(() =>
                            {
                                // The type test runs on the new thread. When the resource manager
                                // is of another type, the thread ends without a popup.
                                if (MainWindow.TradingManager.ResourcesManager is TradeResourceManager2)
                                {
                                    var _ExchangeDataResourceManager = (TradeResourceManager2)MainWindow.TradingManager.ResourcesManager;

                                    _ExchangeDataResourceManager.IgniteCallsManager.CreateInvitationpopup();
                                }
                            });

                            // The thread is started but not joined. A new Thread is a foreground
                            // thread by default, so while it runs it keeps the process alive.
                            tIgnite.Start();
                            break;
                        }
                    // IgniteCalls and IgniteTradeLogDelta both collect into
                    // lstIgniteResponseSummaryData. The two summary-with-zones cases also test and
                    // clear that field.
                    case TradeRequestTranCode.IgniteCalls:
                    case TradeRequestTranCode.IgniteTradeLogDelta:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                // The ignite lists are locked only while they are filled. The
                                // count check, copy and clear below run outside the lock.
                                lock (lstIgniteResponseSummaryData)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        // The parser appends to the list it is given. The count
                                        // therefore rises by the rows it adds, which need not be
                                        // one per record.
                                        DataParser.ParseIgniteCallsResponse(item, lstIgniteResponseSummaryData);
                                    }
                                }

                                if (lstIgniteResponseSummaryData.Count == iMessageCount)
                                {
                                    // This call passes false as the second argument to
                                    // SetIgniteCallResponseData. The summary cases call it without
                                    // that argument.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(lstIgniteResponseSummaryData.ToList(), false);
                                    lstIgniteResponseSummaryData.Clear();
                                }
                            }
                            break;
                        }
                    // The detail and delta DS zone codes share lstIgniteDSZoneDetail. The
                    // summary-with-zones cases use LstIgniteDSZoneDetail, which is a separate
                    // field whose name differs only in case.
                    case TradeRequestTranCode.IgniteTradeLogDelta_DS_Zone_Data:
                    case TradeRequestTranCode.IggniteDSZoneDetails:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                lock (lstIgniteDSZoneDetail)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        // ParseIgniteDsZoneResponse appends to the list, so
                                        // MessageCount is compared with the rows it added across
                                        // all segments.
                                        DataParser.ParseIgniteDsZoneResponse(item, lstIgniteDSZoneDetail);
                                    }
                                }

                                if (lstIgniteDSZoneDetail.Count == iMessageCount)
                                {
                                    // The detail code always sends the full DS zone set. The delta
                                    // code sends the full set only when IsCallCompleted is true
                                    // and otherwise sends it as a delta.
                                    switch (tranCode)
                                    {
                                        case TradeRequestTranCode.IggniteDSZoneDetails:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetail(lstIgniteDSZoneDetail.ToList());
                                            break;
                                        case TradeRequestTranCode.IgniteTradeLogDelta_DS_Zone_Data:
                                            // IsCallCompleted is only read here. Its value at the
                                            // moment the batch completes decides between the full
                                            // setter and the delta setter.
                                            if (IsCallCompleted)
                                            {
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetail(lstIgniteDSZoneDetail.ToList());
                                            }
                                            else
                                            {
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetailDelta(lstIgniteDSZoneDetail.ToList());
                                            }
                                            break;
                                    }

                                    // Each setter gets a copy made with ToList, so this Clear only
                                    // resets the buffer for the next reply.
                                    lstIgniteDSZoneDetail.Clear();
                                }
                            }
                            break;
                        }
                    // Trade log detail and trade log delta both collect into
                    // lstIgniteTradeLogDelta, whatever the name suggests.
                    case TradeRequestTranCode.IggniteTradeLogDetail:
                    case TradeRequestTranCode.IggniteTradeLogDelta:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                lock (lstIgniteTradeLogDelta)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        // ParseIggniteTradeLogResponse appends to the shared list,
                                        // and the count below compares what it added with
                                        // MessageCount.
                                        DataParser.ParseIggniteTradeLogResponse(item, lstIgniteTradeLogDelta);
                                    }
                                }

                                if (lstIgniteTradeLogDelta.Count == iMessageCount)
                                {
                                    // The trade log follows the same rule as the DS zones. Detail
                                    // replaces the log, and delta replaces it only when
                                    // IsCallCompleted is true.
                                    switch (tranCode)
                                    {
                                        case TradeRequestTranCode.IggniteTradeLogDetail:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteTradeLog(lstIgniteTradeLogDelta.ToList());
                                            break;
                                        case TradeRequestTranCode.IggniteTradeLogDelta:
                                            if (IsCallCompleted)
                                            {
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteTradeLog(lstIgniteTradeLogDelta.ToList());
                                            }
                                            else
                                            {
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteTradeLogDelDelta(lstIgniteTradeLogDelta.ToList());
                                            }
                                            break;
                                    }

                                    // The buffer is reset after delivery. The setters received
                                    // copies.
                                    lstIgniteTradeLogDelta.Clear();
                                }
                            }

                            break;
                        }
                    // The body has a call part and a DS zone part, divided by the dollar
                    // separator. StringSplitOptions.None keeps an empty part, so the zone part
                    // stays at index 1 even when the call part is empty.
                    case TradeRequestTranCode.OptGetSummaryWithDSZones:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                // Splitting dollar in between to get the list of ignite calls and Ignite DS zone data.
                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);

                                List<IgniteCall> clear;

                                // clear is filled by the parser through its out argument and sent
                                // at once. The name does not describe its content.
                                DataParser.ParseIgniteResponseData(varListMinSeries[0], out clear);

                                // The call list goes to the setter without a copy, unlike the
                                // NewOption case, which sends clear.ToList().
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(clear);
                                // lstIgniteResponseSummaryData is not filled in this case. It is
                                // sent only if earlier IgniteCalls segments left exactly
                                // MessageCount rows in it.
                                if (lstIgniteResponseSummaryData.Count == (int)HexDec(header.MessageCount))
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(lstIgniteResponseSummaryData);
                                    lstIgniteResponseSummaryData.Clear();
                                }

                                // Reading varListMinSeries[1] needs at least one dollar separator
                                // in the body. Without one it throws, and the outer catch logs it.
                                if (!string.IsNullOrEmpty(varListMinSeries[1]))
                                {
                                    // The lock covers only the parse into LstIgniteDSZoneDetail.
                                    // The setter call and the Clear run after the lock is
                                    // released.
                                    lock (LstIgniteDSZoneDetail)
                                    {
                                        string[] varIgniteDsZoneMinSeries = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                        foreach (var item in varIgniteDsZoneMinSeries)
                                        {
                                            DataParser.ParseIgniteDsZoneResponse(item, LstIgniteDSZoneDetail);
                                        }
                                    }
                                    // The DS zone list is passed by reference and cleared on the
                                    // next line. The receiver must copy it during the call if it
                                    // keeps it.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetail(LstIgniteDSZoneDetail);
                                    // This Clear runs only when a zone part was present. The Clear
                                    // after the branch resets the field on every path.
                                    LstIgniteDSZoneDetail.Clear();
                                }

                                // clear was already handed to the setter, so clearing it here also
                                // empties any list that kept that reference.
                                clear.Clear();
                                // Clearing again after the branch empties the field even when the
                                // zone part was empty and nothing was sent.
                                LstIgniteDSZoneDetail.Clear();
                            }
                            break;
                        }
                    // The steps match OptGetSummaryWithDSZones, except that the zones go to
                    // SetIgniteDSZoneDetailDelta instead of the full setter.
                    case TradeRequestTranCode.OptGetSummaryWithDSZonesDelta:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                // Splitting dollar in between to get the list of ignite calls and Ignite DS zone data.
                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);

                                List<IgniteCall> clear;

                                DataParser.ParseIgniteResponseData(varListMinSeries[0], out clear);

                                // As in the non-delta case, the call list itself goes to the
                                // setter and is cleared later in the same call.
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(clear);

                                if (lstIgniteResponseSummaryData.Count == (int)HexDec(header.MessageCount))
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(lstIgniteResponseSummaryData);
                                    lstIgniteResponseSummaryData.Clear();
                                }

                                // The body must hold a dollar separator here too, because index 1
                                // is read without a length check.
                                if (!string.IsNullOrEmpty(varListMinSeries[1]))
                                {
                                    lock (LstIgniteDSZoneDetail)
                                    {
                                        string[] varIgniteDsZoneMinSeries = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                        foreach (var item in varIgniteDsZoneMinSeries)
                                        {
                                            DataParser.ParseIgniteDsZoneResponse(item, LstIgniteDSZoneDetail);
                                        }
                                    }

                                    // The field is passed without a copy and cleared on the next
                                    // line, as in the full zone case.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetailDelta(LstIgniteDSZoneDetail);
                                    LstIgniteDSZoneDetail.Clear();
                                }
                                // Both clears run on every path of this case, so nothing from one
                                // delta message carries to the next.
                                clear.Clear();
                                LstIgniteDSZoneDetail.Clear();
                            }

                            break;
                        }
                    // A reply about one ignite call. The call part is sent at once, then the
                    // optional DS zone and trade log parts, and last the graph is reopened if one
                    // was open.
                    case TradeRequestTranCode.OptGetSingleCallDetails:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);
                                // Part 0 always exists, because Split with StringSplitOptions.None
                                // returns at least one element.
                                var igniteResponceSummaryData = varListMinSeries[0];
                                var LstIgniteResponseSummaryData = new List<IgniteCall>();
                                DataParser.ParseIgniteResponseData(igniteResponceSummaryData, out LstIgniteResponseSummaryData);
                                // The parsed list goes to the setter itself, and its first element
                                // is used again below to reopen the graph.
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallResponseData(LstIgniteResponseSummaryData);

                                // A single-call reply may stop after the call part. The DS zone
                                // part and the trade log part are each read only when their dollar
                                // section exists.
                                if (varListMinSeries.Length > 1)
                                {
                                    var varIgniteDsZoneMinSeries = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                    foreach (var item in varIgniteDsZoneMinSeries)
                                    {
                                        // DsZoneResponse is a field that the parser appends to.
                                        // The Clear after the send keeps zones of one reply out of
                                        // the next.
                                        DataParser.ParseIgniteDsZoneResponse(item, DsZoneResponse);
                                    }
                                    if (DsZoneResponse.Count > 0)
                                    {
                                        // Only a non-empty zone list is sent, and it is passed
                                        // without a copy before the field is cleared.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteDSZoneDetail(DsZoneResponse);
                                    }
                                    DsZoneResponse.Clear();
                                }
                                if (varListMinSeries.Length > 2)
                                {
                                    // The trade log list is local to this reply, so nothing from
                                    // it is kept after the case ends.
                                    var LstIgniteTradeLogResponse = new List<Ignite.Model.IgniteTradeLog>();
                                    var varIgniteTradeLogMinSeries = varListMinSeries[2].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                    foreach (var item in varIgniteTradeLogMinSeries)
                                    {
                                        DataParser.ParseIggniteTradeLogResponse(item, LstIgniteTradeLogResponse);
                                    }
                                    if (LstIgniteTradeLogResponse.Count > 0)
                                    {
                                        // The local trade log list goes to SetIgniteTradeLog only
                                        // when the parser added at least one row.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteTradeLog(LstIgniteTradeLogResponse);
                                    }
                                    LstIgniteTradeLogResponse.Clear();
                                }

                                // When a graph was opened recently, it is reopened with the first
                                // parsed call. A missing dictionary key or an empty call list
                                // throws, and the outer catch logs it.
                                if (!string.IsNullOrEmpty(Constants.RecentlyOpenedGraph))
                                {
                                    MainWindow.TradingManager.TaskBarManager.OpenTaskBarGraph(MainWindow.TradingManager.TaskBarManager.DicGraphCollection[Constants.RecentlyOpenedGraph],
                                                                                        LstIgniteResponseSummaryData[0]);
                                }
                            }
                            break;
                        }
                    // A hit list reply has the hit list header in part 0 and, when present, its
                    // detail records in part 1.
                    case TradeRequestTranCode.OptGetHitlist:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegments = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));


                                // Splitting dollar in between to get the list of ignite hitlist and ignite hitlist detail data.
                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);

                                IgniteHitList igniteHitLitList;
                                Ignite.Model.IgniteHitListDetail igniteHitListDetail;

                                // ParseIgniteHitListResponse returns its hit list through the out
                                // argument, and the value is added to the field whatever it holds.
                                DataParser.ParseIgniteHitListResponse(varListMinSeries[0], out igniteHitLitList);

                                // Each OptGetHitlist message replaces the hit list held here. It
                                // is sent with false and cleared at the end of the same call, so
                                // nothing carries over between messages.
                                lstIgniteHitLit.Add(igniteHitLitList);
                                // The field itself goes to the setter, without a copy.
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHitListData(lstIgniteHitLit, false);

                                if (varListMinSeries.Length > 1)
                                {
                                    // StringSplitOptions.None keeps empty detail records, and each
                                    // one is still parsed and added.
                                    string[] varIgniteHitLitMinSeries = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                    foreach (var item in varIgniteHitLitMinSeries)
                                    {
                                        // The detail parser gets MessageCount converted as
                                        // decimal, while the guard above used HexDec. The two
                                        // values agree only when the string reads the same in
                                        // both.
                                        DataParser.ParseIgniteHitLitDetailResponse(Convert.ToInt32(header.MessageCount), item, lstIgniteHitLitDetail, out igniteHitListDetail);
                                        // The parser is given lstIgniteHitLitDetail, and its out
                                        // value is then added to the same list. Each record
                                        // therefore adds at least that out value.
                                        lstIgniteHitLitDetail.Add(igniteHitListDetail);
                                    }

                                    if (lstIgniteHitLitDetail.Count > 0)
                                    {
                                        // Only a non-empty detail list is sent. It is passed
                                        // without a copy and cleared at the end of this case.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(lstIgniteHitLitDetail);
                                    }

                                    if (!string.IsNullOrEmpty(Constants.RecentlyOpenedGraph))
                                    {
                                        // The graph reopens with the hit list parsed from part 0.
                                        // A name that is not a key in DicGraphCollection throws,
                                        // and the outer catch then skips both clears below, so the
                                        // lists keep their rows.
                                        MainWindow.TradingManager.TaskBarManager.OpenTaskBarGraph(MainWindow.TradingManager.TaskBarManager.DicGraphCollection[Constants.RecentlyOpenedGraph],
                                                                                            igniteHitLitList);
                                    }
                                }

                                // Both hit list fields are emptied at the end of each
                                // OptGetHitlist message.
                                lstIgniteHitLit.Clear();
                                lstIgniteHitLitDetail.Clear();
                            }

                            break;
                        }
                    // This is like OptGetHitlist, but the hit list part is optional and no graph
                    // is reopened.
                    case TradeRequestTranCode.OptGetHitlistDetail:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegments = (int)HexDec(header.TotalSegments);
                            if (countOfmessageCount > 0 && countOfTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting dollar in between to get the list of ignite hitlist and ignite hitlist detail data.
                                string[] varListMinSeries = _msg.Split(Constants.DollarSeperator, StringSplitOptions.None);
                                IgniteHitList igniteHitLitList;
                                Ignite.Model.IgniteHitListDetail igniteHitListDetail;

                                // The hit list part is parsed only when it is not empty. A
                                // detail-only reply leaves lstIgniteHitLit untouched.
                                if (!string.IsNullOrEmpty(varListMinSeries[0]))
                                {
                                    DataParser.ParseIgniteHitListResponse(varListMinSeries[0], out igniteHitLitList);

                                    lstIgniteHitLit.Add(igniteHitLitList);
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHitListData(lstIgniteHitLit, false);
                                }

                                // Unlike OptGetHitlist, this reads section 1 with no length check.
                                // A body with no dollar separator throws at the index.
                                if (!string.IsNullOrEmpty(varListMinSeries[1]))
                                {
                                    string[] varIgniteHitLitMinSeries = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                    foreach (var item in varIgniteHitLitMinSeries)
                                    {
                                        // The detail parser gets MessageCount through
                                        // Convert.ToInt32, as in the OptGetHitlist case.
                                        DataParser.ParseIgniteHitLitDetailResponse(Convert.ToInt32(header.MessageCount), item, lstIgniteHitLitDetail, out igniteHitListDetail);
                                        lstIgniteHitLitDetail.Add(igniteHitListDetail);
                                    }

                                    if (lstIgniteHitLitDetail.Count > 0)
                                    {
                                        MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(lstIgniteHitLitDetail);
                                    }
                                }

                                // Only the detail list is cleared here. A hit list added above
                                // stays in lstIgniteHitLit until another case clears it, and it
                                // then counts toward the bulk and all-hitlist totals.
                                lstIgniteHitLitDetail.Clear();
                            }


                            break;
                        }
                    // A delta body holds only detail records. It has no dollar sections and no hit
                    // list header.
                    case TradeRequestTranCode.OptGetHitlistdelta:
                        {

                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegments = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // A delta clears the detail list before parsing, so each delta
                                // message is sent on its own.
                                lstIgniteHitLitDetail.Clear();
                                // Empty records are kept, so a trailing record delimiter still
                                // adds one detail entry.
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                foreach (var item in varListMinSeries)
                                {
                                    Ignite.Model.IgniteHitListDetail igniteHitListDetail;
                                    // Every record adds the out value to lstIgniteHitLitDetail
                                    // after the parser has run on the same list.
                                    DataParser.ParseIgniteHitLitDetailResponse(Convert.ToInt32(header.MessageCount), item, lstIgniteHitLitDetail, out igniteHitListDetail);
                                    lstIgniteHitLitDetail.Add(igniteHitListDetail);
                                }

                                if (lstIgniteHitLitDetail.Count > 0)
                                {
                                    // A non-empty delta goes to the detail setter without a copy
                                    // and is cleared right after.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(lstIgniteHitLitDetail);
                                }

                                lstIgniteHitLitDetail.Clear();

                            }
                        }
                        break;
                    // Call alerts collect in iLstIgniteCallAlert across segments. The bulk call
                    // alert case uses the same field.
                    case TradeRequestTranCode.OptGetCallAlerts:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                foreach (var item in varListMinSeries)
                                {
                                    CIgniteCallAlert igniteCallAlert;
                                    // ParseIgniteCallAlertResponse returns the alert through its
                                    // out argument, and the value is added without a check.
                                    DataParser.ParseIgniteCallAlertResponse(item, out igniteCallAlert);
                                    // Every record adds one alert, even an empty one from a
                                    // trailing delimiter, because this split keeps empty entries.
                                    iLstIgniteCallAlert.Add(igniteCallAlert);
                                }

                                if (iLstIgniteCallAlert.Count == iMessageCount)
                                {
                                    // Here the field itself goes to the setter and is cleared on
                                    // the next line. The bulk case sends a copy instead.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallAlertData(iLstIgniteCallAlert);
                                    iLstIgniteCallAlert.Clear();
                                }
                            }
                            break;
                        }
                    // HL alerts follow the same steps as call alerts but collect in
                    // iLstIgniteHlAlert, which OptGetBulkHLAlertSymbols also uses.
                    case TradeRequestTranCode.OptGetHLAlerts:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                foreach (var item in varListMinSeries)
                                {
                                    CIgniteHLAlert igniteHLAlert;
                                    DataParser.ParseIgniteHLAlertResponse(item, out igniteHLAlert);
                                    // StringSplitOptions.None keeps empty records, so each of them
                                    // adds one HL alert entry as well.
                                    iLstIgniteHlAlert.Add(igniteHLAlert);
                                }

                                if (iLstIgniteHlAlert.Count == iMessageCount)
                                {
                                    // A copy goes to SetIgniteHLAlertData before the field is
                                    // cleared.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHLAlertData(iLstIgniteHlAlert.ToList());
                                    iLstIgniteHlAlert.Clear();
                                }
                            }
                            break;
                        }
                    // Bulk hit lists collect in lstIgniteHitLit, the same field the single hit
                    // list and all-hitlist cases use.
                    case TradeRequestTranCode.OptGetBulkHitlists:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);

                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                                .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    IgniteHitList igniteHitLitList;
                                    DataParser.ParseIgniteHitListResponse(item, out igniteHitLitList);
                                    // Any hit list left in the field by an earlier case counts
                                    // toward this reply's MessageCount.
                                    lstIgniteHitLit.Add(igniteHitLitList);
                                }

                                if (lstIgniteHitLit.Count == iMessageCount)
                                {
                                    // This call passes only the copy and leaves the second
                                    // argument at its default. The all-hitlist case passes true.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHitListData(lstIgniteHitLit.ToList());
                                    lstIgniteHitLit.Clear();
                                }
                            }
                            break;
                        }
                    // Bulk hit list symbols are detail records collected into
                    // lstIgniteHitLitDetail, which the hit list detail and delta cases also use.
                    case TradeRequestTranCode.OptGetBulkHitlistSymbols:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);

                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                                .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    Ignite.Model.IgniteHitListDetail igniteHitListDetail;
                                    // MessageCount is converted with Convert.ToInt32 for the
                                    // parser, while the completion check uses the HexDec value.
                                    DataParser.ParseIgniteHitLitDetailResponse(Convert.ToInt32(header.MessageCount), item, lstIgniteHitLitDetail, out igniteHitListDetail);
                                    lstIgniteHitLitDetail.Add(igniteHitListDetail);
                                }

                                if (lstIgniteHitLitDetail.Count == iMessageCount)
                                {
                                    // The field goes to the detail setter without a copy and is
                                    // cleared at once.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(lstIgniteHitLitDetail);
                                    lstIgniteHitLitDetail.Clear();
                                }
                            }
                            break;
                        }
                    // Bulk call alerts add to iLstIgniteCallAlert, the list OptGetCallAlerts also
                    // fills, so rows from both codes count toward one total.
                    case TradeRequestTranCode.OptGetBulkCallAlerts:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);

                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                                .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    CIgniteCallAlert igniteCallAlert;
                                    // Empty records were already removed by the split, so each
                                    // parsed alert comes from a non-empty record.
                                    DataParser.ParseIgniteCallAlertResponse(item, out igniteCallAlert);
                                    iLstIgniteCallAlert.Add(igniteCallAlert);
                                }

                                if (iLstIgniteCallAlert.Count == iMessageCount)
                                {
                                    // A copy is sent here, unlike the single call alert case,
                                    // which passes the field.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteCallAlertData(iLstIgniteCallAlert.ToList());
                                    iLstIgniteCallAlert.Clear();
                                }
                            }
                            break;
                        }
                    // Bulk HL alert symbols add to iLstIgniteHlAlert, which they share with
                    // OptGetHLAlerts.
                    case TradeRequestTranCode.OptGetBulkHLAlertSymbols:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);

                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                                .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    CIgniteHLAlert igniteHLAlert;
                                    DataParser.ParseIgniteHLAlertResponse(item, out igniteHLAlert);
                                    iLstIgniteHlAlert.Add(igniteHLAlert);
                                }

                                if (iLstIgniteHlAlert.Count == iMessageCount)
                                {
                                    // A copy goes to SetIgniteHLAlertData, and the field is then
                                    // cleared for the next batch.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHLAlertData(iLstIgniteHlAlert.ToList());
                                    iLstIgniteHlAlert.Clear();
                                }
                            }
                            break;
                        }
                    // The all-hitlist reply collects hit lists into the shared lstIgniteHitLit
                    // field until MessageCount is reached.
                    case TradeRequestTranCode.OptGetAllHitlists:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                             .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    IgniteHitList igniteHitLitList;
                                    DataParser.ParseIgniteHitListResponse(item, out igniteHitLitList);
                                    // Every parsed hit list is added. Leftovers from the single
                                    // hit list detail case count here too.
                                    lstIgniteHitLit.Add(igniteHitLitList);
                                }

                                if (lstIgniteHitLit.Count == iMessageCount)
                                {
                                    // The all-hitlists reply passes true to SetIgniteHitListData.
                                    // The single and bulk replies pass false or the default.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHitListData(lstIgniteHitLit.ToList(), true);
                                    lstIgniteHitLit.Clear();
                                }
                            }
                            break;
                        }
                    // All-hitlist details collect into lstIgniteHitLitDetail, the list shared with
                    // the other detail codes.
                    case TradeRequestTranCode.OptGetAllHitlistDetails:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                             .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in varListMinSeries)
                                {
                                    Ignite.Model.IgniteHitListDetail igniteHitListDetail;
                                    DataParser.ParseIgniteHitLitDetailResponse(Convert.ToInt32(header.MessageCount), item, lstIgniteHitLitDetail, out igniteHitListDetail);
                                    lstIgniteHitLitDetail.Add(igniteHitListDetail);
                                }

                                if (lstIgniteHitLitDetail.Count == iMessageCount)
                                {
                                    // The detail list goes to IgniteHitListDetailData without a
                                    // copy and is cleared right after.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(lstIgniteHitLitDetail);
                                    lstIgniteHitLitDetail.Clear();
                                }
                            }

                            break;
                        }
                    // A broker configuration reload is handled at once. Nothing collects across
                    // segments.
                    case TradeRequestTranCode.ReloadBrokerConfiguration:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegments = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegments > 0)
                            {
                                // RemoveEmptyEntries means an empty body gives no records. Index 0
                                // then throws, and the reload is skipped through the outer catch.
                                var varListMinSeries = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);
                                // Only the first record of a broker configuration reload is used.
                                CustomGrid.ReloadConfigMsg(varListMinSeries[0]);
                            }

                            break;
                        }
                    // These five codes go to IgniteReply with the code and the raw data. No count,
                    // segment or prefix step runs here.
                    case TradeRequestTranCode.XltOptionCoreRequest:
                    case TradeRequestTranCode.XltOptionCallRequest:
                    case TradeRequestTranCode.TradeHunterCallWatch:
                    case TradeRequestTranCode.TTIgniteHitListNew:
                    case TradeRequestTranCode.TTIgniteHitListUpdate:
                        IgniteReply(tranCode, data);
                        break;
                    // XLT call summaries collect in _lstCall across segments. Only the parse loop
                    // is locked.
                    case TradeRequestTranCode.XLTOptGetSummary:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);

                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                lock (_lstCall)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        // The second argument to ParseCallTable is false here, as
                                        // in the simple call case.
                                        var xltOptCall = XmxOptionParsers.ParseCallTable(item, false);
                                        // Calls from every strategy are kept in _lstCall until
                                        // MessageCount is reached. The stock view filter needs the
                                        // full set.
                                        _lstCall.Add(xltOptCall); // Saving all calls from all strategies for Stock view filter
                                    }
                                }

                                // The count test, the copy and the Clear run outside the lock on
                                // _lstCall.
                                if (_lstCall.Count == iMessageCount)
                                {
                                    // send data for update view
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTCallResponseData(_lstCall.ToList());
                                    _lstCall.Clear();
                                }
                            }
                            break;
                        }
                    // XLT DS zones collect in _lstXltDsZoneDetail under a lock until MessageCount
                    // is reached.
                    case TradeRequestTranCode.XLTOptGetDSZones:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                lock (_lstXltDsZoneDetail)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        var xltOptTblMinDs = XmxOptionParsers.ParseDSTable(item);
                                        // One zone is added for each record, including the empty
                                        // records that this split keeps.
                                        _lstXltDsZoneDetail.Add(xltOptTblMinDs); // Saving all zones from all strategies for Stock view filter
                                    }
                                }

                                if (_lstXltDsZoneDetail.Count == iMessageCount)
                                {
                                    // send data for update view
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTDSZoneResponseData(_lstXltDsZoneDetail.ToList());
                                    _lstXltDsZoneDetail.Clear();
                                }
                            }
                            break;
                        }
                    // XLT strategy tables collect in the field _lstHitList until the count
                    // matches.
                    case TradeRequestTranCode.XLTOptGetStrategies:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                lock (_lstHitList)
                                {
                                    foreach (var item in varListMinSeries)
                                    {
                                        var xltTblStrategy = XmxOptionParsers.ParseTradeStrategyTable(item);
                                        // Each record adds one parsed strategy, so empty records
                                        // kept by the split add entries as well.
                                        _lstHitList.Add(xltTblStrategy); // Saving all strategies from all records for Stock view filter
                                    }
                                }

                                if (_lstHitList.Count == iMessageCount)
                                {
                                    // send data for update view
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTTradeStrategyResponse(_lstHitList.ToList());
                                    _lstHitList.Clear();
                                }
                            }
                            break;
                        }
                    // XLT logs collect in _lstXltLogsDetail without a lock, unlike the other XLT
                    // lists.
                    case TradeRequestTranCode.XLTOptGetLogs:
                        {
                            var iMessageCount = (int)HexDec(header.MessageCount);
                            var iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                var _msg = data[0].Substring(9, (data[0].Length - 9));

                                string[] varListMinSeries = _msg.Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                // Every record, including empty ones kept by
                                // StringSplitOptions.None, adds one log entry.
                                foreach (string item in varListMinSeries)
                                {
                                    var logDetailT = XmxOptionParsers.ParseLogTable(item);
                                    _lstXltLogsDetail.Add(logDetailT);
                                }
                                // Logs use >=, so a log batch that overshoots MessageCount is
                                // still delivered.
                                if (_lstXltLogsDetail.Count >= iMessageCount)
                                {
                                    // send data for update view
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTLogsResponse(_lstXltLogsDetail.ToList());
                                    _lstXltLogsDetail.Clear();
                                }
                            }
                            break;
                        }
                    // The combined call data reply splits its body into sections, and each section
                    // goes to its own helper together with MessageCount.
                    case TradeRequestTranCode.XLTOptGetCallData:
                        {
                            int iMessageCount = 0, iTotalSegments = 0;
                            iMessageCount = (int)HexDec(header.MessageCount);
                            iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // The combined call data reply has up to four dollar sections:
                                // summary, DS zones, strategies and logs. Later sections are
                                // optional. With RemoveEmptyEntries an empty section is removed,
                                // so the sections after it move down one place.
                                string[] arrayResponseString =
                                        data[0].Substring(9, (data[0].Length - 9))
                                        .Split(Constants.DollarSeperator, System.StringSplitOptions.RemoveEmptyEntries);

                                // sub-string for summary data 
                                XltCallResponseData(iMessageCount, arrayResponseString[0]);

                                // sub-string for dsZone data 
                                if (arrayResponseString.Length > 1)
                                {
                                    // The DS zone section is handed on only when the split
                                    // produced a second section.
                                    XltDSZoneResponseData(iMessageCount, arrayResponseString[1]);
                                }

                                // sub-string for Strategy data 
                                if (arrayResponseString.Length > 2)
                                {
                                    XltStrategyResponseData(iMessageCount, arrayResponseString[2]);
                                }

                                // sub-string for log data 
                                if (arrayResponseString.Length > 3)
                                {
                                    XltLogResponseData(iMessageCount, arrayResponseString[3]);
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.XLTOptUpdateCall:
                    case TradeRequestTranCode.XLTOptDeleteCall:
                        {
                            // Update and delete replies are accepted and ignored here.
                            break;
                        }
                    // The get and update codes parse the same layout. They differ only in which
                    // call setter receives the parsed call.
                    case TradeRequestTranCode.XLTOptGetSimpleCall:
                    case TradeRequestTranCode.XLTOptSimpleUpdateCall:
                        {
                            int iMessageCount = 0, iTotalSegments = 0;
                            iMessageCount = (int)HexDec(header.MessageCount);
                            iTotalSegments = (int)HexDec(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                string[] arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                        .Split(Constants.DollarSeperator, System.StringSplitOptions.RemoveEmptyEntries);

                                // For Call
                                if (arrayResponseString.Length > 0)
                                {
                                    // Section 0 is parsed as one call, not split into records.
                                    var xltOptCall = XmxOptionParsers.ParseCallTable(arrayResponseString[0], false);
                                    // The shared Constants lists hold one reply at a time. Each
                                    // one is filled, sent and cleared within this case, so the
                                    // receivers get a list that is emptied right after the call.
                                    Constants.ListOfXltCalls.Add(xltOptCall);
                                    if (tranCode == TradeRequestTranCode.XLTOptGetSimpleCall)
                                    {
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTCallResponseData(Constants.ListOfXltCalls);
                                    }
                                    else if (tranCode == TradeRequestTranCode.XLTOptSimpleUpdateCall)
                                    {
                                        // The update code sends the call to the square-off setter
                                        // instead of the call setter.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTCallResponseDataForSquareOff(Constants.ListOfXltCalls);
                                    }
                                    Constants.ListOfXltCalls.Clear();
                                }

                                // For dsZone
                                if (arrayResponseString.Length > 1)
                                {
                                    // Within a section of a simple call, DS zones, strategies and
                                    // logs are split on the data delimiter, not the record
                                    // delimiter used by the bulk replies.
                                    var arrCallMinDs = arrayResponseString[1].Split(Convert.ToChar(Constants.DataDelimiter));
                                    // This split keeps empty pieces, and each piece is parsed into
                                    // a DS zone, including an empty one.
                                    foreach (var item in arrCallMinDs)
                                    {
                                        var xltOptTblMinDs = XmxOptionParsers.ParseDSTable(item);
                                        Constants.ListOfDsZoneDetail.Add(xltOptTblMinDs);
                                    }
                                    // The DS zone list is sent only when it holds at least one
                                    // entry. It is passed without a copy and cleared right after.
                                    if (Constants.ListOfDsZoneDetail.Count > 0)
                                    {
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTDSZoneResponseData(Constants.ListOfDsZoneDetail);
                                    }
                                    Constants.ListOfDsZoneDetail.Clear(); ;
                                }

                                // For Strategy
                                if (arrayResponseString.Length > 2)
                                {
                                    var arrCallMinStrategy = arrayResponseString[2].Split(Convert.ToChar(Constants.DataDelimiter));
                                    // Each data-delimited piece of section 2 becomes one strategy
                                    // table in Constants.ListOfStrategies.
                                    foreach (var item in arrCallMinStrategy)
                                    {
                                        var xltTblStrategy = XmxOptionParsers.ParseTradeStrategyTable(item);
                                        Constants.ListOfStrategies.Add(xltTblStrategy);
                                    }

                                    if (Constants.ListOfStrategies.Count > 0)
                                    {
                                        // The shared strategy list goes to the setter itself and
                                        // is cleared on the next line.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTTradeStrategyResponse(Constants.ListOfStrategies);
                                    }
                                    Constants.ListOfStrategies.Clear(); ;
                                }

                                // For Log
                                if (arrayResponseString.Length > 3)
                                {
                                    var arrCallMinLogs = arrayResponseString[3].Split(Convert.ToChar(Constants.DataDelimiter));
                                    foreach (var item in arrCallMinLogs)
                                    {
                                        // Each data-delimited piece of section 3 becomes one log
                                        // entry in Constants.ListOflogDetail.
                                        var logDetail = XmxOptionParsers.ParseLogTable(item);
                                        Constants.ListOflogDetail.Add(logDetail);
                                    }

                                    if (Constants.ListOflogDetail.Count > 0)
                                    {
                                        // The shared log list goes to SetXLTLogsResponse without a
                                        // copy and is then cleared.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetXLTLogsResponse(Constants.ListOflogDetail);
                                    }
                                    Constants.ListOflogDetail.Clear(); ;
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.MIRMsg:
                        {
                            // This case works on the stored Constants.AccountFundsData, not on
                            // data, and writes the trimmed string back. Each MIRMsg cuts 9 more
                            // characters from it.
                            Constants.AccountFundsData = Constants.AccountFundsData.Substring(9, (Constants.AccountFundsData.Length - 9));
                            MainWindow.TradingManager.ExchangeDataResourceManager.SetBalanceAmountData(Constants.AccountFundsData);
                            break;
                        }
                    // TH zone details collect in lstTHZoneDetails across segments and are sent
                    // when the count equals MessageCount.
                    case TradeRequestTranCode.XLTOptGetTHCallData:
                        {
                            int iMessageCount = 0;
                            int _iTotalSegments = 0;
                            iMessageCount = (int)HexDec(header.MessageCount);
                            _iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (iMessageCount > 0 && _iTotalSegments > 0)
                            {

                                // RemoveEmptyEntries drops empty records, so each counted row
                                // comes from a non-empty record.
                                string[] arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                                        .Split(Constants.RecordDelimiter,
                                                                            StringSplitOptions.RemoveEmptyEntries);


                                string[] arrayTHData;
                                for (int i = 0; i < arrayResponseString.Length; i++)
                                {
                                    // A TH zone record comes in one of two formats. Records that
                                    // hold the data delimiter are read field by field through the
                                    // eTHZonesResponse indexes, and the rest go whole to
                                    // AssignValueToTHZoneDetail.
                                    if (arrayResponseString[i].ContainsAny(Constants.DataDelimiter))
                                    {
                                        arrayTHData = arrayResponseString[i].Split(Convert.ToChar(Constants.DataDelimiter));
                                        // eTHZonesResponse fixes the index of each field. The IH
                                        // and IS level fields become lists through DataConvertor,
                                        // and the other numeric fields go through ToInt.
                                        THZoneDetails _THData = new THZoneDetails()
                                        {
                                            KeyZoneID = arrayTHData[(int)eTHZonesResponse.ZoneID].ToInt(),
                                            ZoneName = arrayTHData[(int)eTHZonesResponse.ZoneName],
                                            UpArrowType = arrayTHData[(int)eTHZonesResponse.UpArrowType].ToInt(),
                                            DownArrowType = arrayTHData[(int)eTHZonesResponse.DownArrowType].ToInt(),
                                            MayaraType = arrayTHData[(int)eTHZonesResponse.MayaraType].ToInt(),
                                            TargetType = arrayTHData[(int)eTHZonesResponse.TargetType].ToInt(),
                                            ListIHLevels = DataConvertor.CreateIHLevelList(arrayTHData[(int)eTHZonesResponse.IHLevels]),
                                            ListISLevels = DataConvertor.CreateISLevelList(arrayTHData[(int)eTHZonesResponse.ISLevels])
                                        };
                                        lstTHZoneDetails.Add(_THData);
                                    }

                                    else
                                    {
                                        // Records without the data delimiter go whole to
                                        // AssignValueToTHZoneDetail, and its result is added
                                        // without a check.
                                        var _THData = DataConvertor.AssignValueToTHZoneDetail(arrayResponseString[i]);
                                        lstTHZoneDetails.Add(_THData);
                                    }
                                }
                                if (lstTHZoneDetails.Count == iMessageCount)
                                {
                                    // A copy goes to SetTHZoneDetailList before the field is
                                    // cleared.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetTHZoneDetailList(lstTHZoneDetails.ToList());
                                    lstTHZoneDetails.Clear();
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.XLTOptGetTHInstantCallData:
                    case TradeRequestTranCode.XLTOptGetTHPerfData:
                        {
                            // TH instant call and performance data are ignored until the resource
                            // manager reports that a message was received.
                            if (!MainWindow.TradingManager.ExchangeDataResourceManager.IsMessageRecived()) break;

                            // The strategy ID is assigned just below from the header.
                            int associatedOptionStrategieID;
                            // For these codes MessageCount is read as the associated strategy ID
                            // and compared with the row count.
                            associatedOptionStrategieID = (int)HexDec(header.MessageCount);
                            int _iTotalSegments = 0;
                            _iTotalSegments = (int)HexDec(header.TotalSegments);
                            if (associatedOptionStrategieID > 0 && _iTotalSegments > 0)
                            {
                                string[] arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                                        .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                for (int i = 0; i < arrayResponseString.Length; i++)
                                {
                                    // Every row gets the same mListInstantCallDetails list. The
                                    // record text itself is not parsed here.
                                    THCallDetails _THData = new THCallDetails()
                                    {
                                        ListInstantCallObject = mListInstantCallDetails
                                    };
                                    lstTHCallDetails.Add(_THData);
                                }


                                lock (_lstTHCallDetails)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetTHInstantCallDetailList(lstTHCallDetails, true);
                                    lstTHCallDetails.Clear();
                                }
                            }

                            if (tranCode == TradeRequestTranCode.XLTOptGetTHPerfData)
                            {
                                if (lstTHCallDetails.Count == associatedOptionStrategieID)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetTHInstantCallDetailList(lstTHCallDetails, true);
                                    lstTHCallDetails.Clear();
                                }
                            }
                        }

                        break;
                    // FO position rows come from section 0 of the dollar split. Any later sections
                    // are not read.
                    case TradeRequestTranCode.FO_PositionRiskSubResp:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                string[] sArrayResponseString =
                                        data[0].Substring(9, (data[0].Length - 9))
                                        .Split(Constants.DollarSeperator, System.StringSplitOptions.RemoveEmptyEntries);
                                string[] sArrayResponseSubStr;
                                string[] sArrayResponseSubString;

                                // StringSplitOptions.None keeps empty records. Each one goes to
                                // the position parser, and only non-null results are kept.
                                sArrayResponseSubStr = sArrayResponseString[0].Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                foreach (var item in sArrayResponseSubStr)
                                {
                                    // Inside a record, RemoveEmptyEntries drops empty fields
                                    // before the array reaches ParseDynaPositionReportData.
                                    sArrayResponseSubString = item.Split(new[] { Constants.DataDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
                                    RiskData dsPosition = PositionManagerParser.ParseDynaPositionReportData(sArrayResponseSubString);
                                    if (dsPosition != null) lstRiskData.Add(dsPosition);
                                }

                                // Position rows are sent only after a header report has been
                                // stored by FO_DynaOrderHeaderReport. Until then, rows stay in
                                // lstRiskData and build up across messages.
                                if (Constants.DynaOrderHeaderReport == null)
                                {
                                    Logger.Logger.Instance.Log(" Constants.DynaOrderHeaderReport is null for position");
                                }

                                if (Constants.DynaOrderHeaderReport != null)
                                {
                                    // The row count given to the position manager comes from the
                                    // stored header report, not from this message.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetPositionManager(lstRiskData.ToList(), true, (int)HexDec(Constants.DynaOrderHeaderReport.DynaMarketDataResultCnt));
                                    // The position manager got a copy, so clearing lstRiskData
                                    // only resets the buffer.
                                    lstRiskData.Clear();
                                }
                            }

                            break;
                        }

                    case TradeRequestTranCode.FO_DynaOrderHeaderReport:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);
                            // MessageCount sets the report layout. A count of 3 or 4 is the old
                            // full position report, 1 is a part-fill row update, 6 or more carries
                            // the order header, and 8 or more uses the portfolio FO value parser.
                            bool blnIsOldPositionReport = countOfmessageCount == 3 || countOfmessageCount == 4;
                            if (blnIsOldPositionReport && countOfTotalSegment > 0)
                            {
                                string[] sArrayResponseString =
                                        data[0].Substring(9, (data[0].Length - 9))
                                        .Split(Constants.DollarSeperator, System.StringSplitOptions.RemoveEmptyEntries);
                                string[] sArrayResponseSubStr;
                                string[] sArrayResponseSubString;

                                // Records 0, 1 and 2 all come from the first dollar section of the
                                // body.
                                sArrayResponseSubStr = sArrayResponseString[0].Split(Constants.RecordDelimiter, StringSplitOptions.None);
                                int intValueIndex = 0;
                                foreach (var item in sArrayResponseSubStr)
                                {
                                    // Only record 0, the positions, and record 2, the counts, are
                                    // read. Record 1 and any record after 2 are skipped.
                                    if (intValueIndex == 0)
                                    {
                                        sArrayResponseSubString = item.Split(new[] { Constants.DataDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
                                        // Position rows from record 0 go into lstRiskData, the
                                        // list FO_PositionRiskSubResp and the cash cases also use.
                                        RiskData dsPosition = PositionManagerParser.ParseDynaPositionReportData(sArrayResponseSubString);
                                        if (dsPosition != null) lstRiskData.Add(dsPosition);
                                    }
                                    else if (intValueIndex == 2)
                                    {
                                        // The counts record keeps empty fields, unlike the
                                        // position record. This way the count parser sees every
                                        // column in its fixed place.
                                        sArrayResponseSubString = item.Split(new char[] { Convert.ToChar(Constants.DataDelimiter) });
                                        // The stored header is replaced by the count parser's
                                        // result. When parsing fails, the stored header becomes
                                        // null, and later position replies then hold their rows.
                                        Constants.DynaOrderHeaderReport = OrderHeaderReportParser.ParseDSPositionCounts(sArrayResponseSubString);
                                        if (Constants.DynaOrderHeaderReport == null)
                                        {
                                            Logger.Logger.Instance.Log("FO_DynaOrderHeaderReport is null for position");
                                        }
                                    }
                                    intValueIndex++;
                                }

                                if (Constants.DynaOrderHeaderReport != null)
                                {
                                    // For example, when DynaMarketDataResultCnt is 12 and 12 rows
                                    // were parsed, the rows are sent with 12. Any other count
                                    // clears the rows and sends an empty list with 0, so a partial
                                    // report never shows.
                                    if (lstRiskData.Count == (int)HexDec(Constants.DynaOrderHeaderReport.DynaMarketDataResultCnt))
                                    {
                                        // The second argument is false here.
                                        // FO_PositionRiskSubResp passes true.
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetPositionManager(lstRiskData.ToList(), false, (int)HexDec(Constants.DynaOrderHeaderReport.DynaMarketDataResultCnt));
                                        lstRiskData.Clear();
                                    }
                                    else
                                    {
                                        lstRiskData.Clear();
                                        MainWindow.TradingManager.ExchangeDataResourceManager.SetPositionManager(lstRiskData.ToList(), false, 0);
                                    }
                                }
                            }
                            else if (countOfmessageCount == 1)
                            {
                                //For Part fill update row
                                Constants.DynaOrderHeaderReport = OrderHeaderReportParser.GetDynaOrderHeaderReport(data);
                                if (Constants.DynaOrderHeaderReport != null)
                                {
                                    // A part-fill update sends whatever rows lstRiskData holds
                                    // without clearing them, along with a count of 0.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetPositionManager(lstRiskData.ToList(), false, 0);
                                }
                            }

                            // This check is separate from the if/else above. A count of 6 or more
                            // updates the order header even when no position rows were parsed.
                            if (countOfmessageCount == 6 || countOfmessageCount >= 7)
                            {
                                // Counts of 8 and above take the portfolio FO value parser. Counts
                                // of 6 and 7 take the plain header parser, the same one the
                                // part-fill path uses.
                                if (countOfmessageCount >= 8)
                                {
                                    Constants.DynaOrderHeaderReport = OrderHeaderReportParser.GetDynaOrderHeaderReportForPortfolioFOValue(data);
                                }
                                else
                                {
                                    Constants.DynaOrderHeaderReport = OrderHeaderReportParser.GetDynaOrderHeaderReport(data);
                                }

                                // Only the request ID and result count are copied onto the
                                // server's header before it is parsed and sent. A failure in
                                // ParseHeaderValue is logged and the header is still sent.
                                if (TradeTigerServer.OrderHeaderReport != null && Constants.DynaOrderHeaderReport != null)
                                {
                                    // Only these two values move from the parsed header onto the
                                    // server header. Its other fields keep their earlier contents.
                                    TradeTigerServer.OrderHeaderReport.MarketDataReqID = Constants.DynaOrderHeaderReport.MarketDataReqID;
                                    TradeTigerServer.OrderHeaderReport.DynaMarketDataResultCnt = Constants.DynaOrderHeaderReport.DynaMarketDataResultCnt;
                                    try
                                    {
                                        var header2 = (OrderReportHeader)TradeTigerServer.OrderHeaderReport;
                                        OrderHeaderReportParser.ParseHeaderValue(TradeTigerServer.OrderHeaderReport, header2, 1);
                                    }
                                    catch (Exception e)
                                    {
                                        // Only the stack trace is logged, without the exception
                                        // message.
                                        Logger.Logger.Instance.Log(e.StackTrace);
                                    }

                                    // The server header is sent whether or not ParseHeaderValue
                                    // succeeded.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetOrderHeaderReport(TradeTigerServer.OrderHeaderReport);
                                }
                            }

                            break;
                        }

                    // This case works like FO_PositionRiskSubResp, but the rows go to
                    // SetCashFuturePositionManager, which takes no count.
                    case TradeRequestTranCode.FO_CashPositionRiskSubResp:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);

                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                string[] sArrayResponseString =
                                    data[0].Substring(9, (data[0].Length - 9))
                                        .Split(Constants.DollarSeperator, StringSplitOptions.RemoveEmptyEntries);

                                string[] sArrayResponseSubStr;
                                string[] sArrayResponseSub;

                                // StringSplitOptions.None keeps empty records in section 0, and
                                // each record is passed to the position parser.
                                sArrayResponseSubStr = sArrayResponseString[0].Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                foreach (var resp in sArrayResponseSubStr)
                                {
                                    sArrayResponseSub = resp.Split(new[] { Constants.DataDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                                    RiskData dsPosition = PositionManagerParser.ParseDynaPositionReportData(sArrayResponseSub);
                                    if (dsPosition != null) lstRiskData.Add(dsPosition);
                                }

                                if (Constants.DynaOrderHeaderReport == null)
                                {
                                    Logger.Logger.Instance.Log(" Constants.DynaOrderHeaderReport is null for position");
                                }

                                if (Constants.DynaOrderHeaderReport != null)
                                {
                                    // A copy is sent, and then the shared lstRiskData is cleared.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetCashFuturePositionManager(lstRiskData.ToList());
                                    lstRiskData.Clear();
                                }
                            }

                            break;
                        }

                    // The cash header report reads position rows from records 0 and 2 of the first
                    // dollar section.
                    case TradeRequestTranCode.FO_CashDynaOrderHeaderReport:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);
                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                string[] sArrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                                      .Split(Constants.DollarSeperator, StringSplitOptions.RemoveEmptyEntries);

                                string[] sArrayResponseSubStr;
                                string[] sArrayResponse;
                                string[] cashPosiData;
                                string[] fnoPosiData;

                                // Records are indexed directly. A section with fewer than three
                                // records throws at index 2, after the cash rows were already
                                // added to lstRiskData.
                                sArrayResponseSubStr = sArrayResponseString[0].Split(Constants.RecordDelimiter, StringSplitOptions.None);

                                // Record 0 holds cash positions and record 2 holds F&O positions.
                                // Both go into the same lstRiskData list.
                                cashPosiData = sArrayResponseSubStr[0].InstantSplitter(Convert.ToChar(Constants.DataDelimiter));
                                foreach (string item in cashPosiData)
                                {
                                    // Fields inside each position are split on the 0x02 character,
                                    // not on the data delimiter.
                                    sArrayResponse = item.Split(new[] { (char)0x02 }, System.StringSplitOptions.RemoveEmptyEntries);
                                    RiskData cashPositionData = PositionManagerParser.ParseDynaPositionReportData(sArrayResponse);
                                    if (cashPositionData != null) lstRiskData.Add(cashPositionData);
                                }


                                fnoPosiData = sArrayResponseSubStr[2].InstantSplitter(Convert.ToChar(Constants.DataDelimiter));
                                foreach (var item in fnoPosiData)
                                {
                                    sArrayResponse = item.Split(new[] { (char)0x02 }, System.StringSplitOptions.RemoveEmptyEntries);
                                    RiskData _tempDsPosition = PositionManagerParser.ParseDynaPositionReportData(sArrayResponse);
                                    if (_tempDsPosition != null) lstRiskData.Add(_tempDsPosition);
                                }

                                // This case does not set Constants.DynaOrderHeaderReport. It
                                // relies on an earlier FO_DynaOrderHeaderReport, and without one
                                // the rows stay in lstRiskData.
                                if (Constants.DynaOrderHeaderReport == null)
                                {
                                    Logger.Logger.Instance.Log("FO_CashDynaOrderHeaderReportis null for position");
                                }

                                if (Constants.DynaOrderHeaderReport != null)
                                {

                                    // Here the list itself is passed and then cleared, unlike
                                    // FO_CashPositionRiskSubResp, which passes a copy.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetCashFuturePositionManager(lstRiskData);
                                    lstRiskData.Clear();
                                }


                            }
                            break;
                        }
                
                    // Both login codes pass the raw data array and the code to LoginResponse. No
                    // prefix is cut here.
                    case TradeRequestTranCode.CustomerInformationJava:
                    case TradeRequestTranCode.FO_LoginSubResp:
                        {
                            MainWindow.TradingManager.ExchangeDataResourceManager.LoginResponse(data, tranCode);
                            break;
                        }
                    // The login view opens first, and CLogout runs after it.
                    case TradeRequestTranCode.LogoutRequest:
                        {
                            MainWindow.TradingManager.MainViewModel.OpenLogin();
                            bool response = MainWindow.TradingManager.MainViewModel.CLogout();
                            break;
                        }
                    case TradeRequestTranCode.NewUserInformation:
                        {
                            // NewUserInformation is split on a literal '|' after the 9-character
                            // prefix, and the session ID is passed with the fields.
                            string msg = data[0].Substring(9);
                            // Split with a char keeps empty fields, so every field keeps its place
                            // in extractedValue.
                            string[] extractedValue = msg.Split('|');
                            MainWindow.TradingManager.ExchangeDataResourceManager.LoginResponse(extractedValue, tranCode, header.SessionId);
                            break;
                        }

                    // A heartbeat is only logged as raw text. No reply is built here.
                    case TradeRequestTranCode.HeartBeatRequestTransaction:
                        {
                            Logger.Logger.Instance.Log(data[0]);
                            break;
                        }
                    case TradeRequestTranCode.SHERU_SignalAlert:
                        {
                            // Debug.Print writes only in builds that define DEBUG.
                            Debug.Print("Data: " + data[0]);

                            var strAlerts = data[0].Substring(9, (data[0].Length - 9));

                            // RemoveEmptyEntries drops empty sections. If no section follows the
                            // format code, reading index 1 throws.
                            string[] varListMinSeries = strAlerts.Split(Constants.DollarSeperator, StringSplitOptions.RemoveEmptyEntries);

                            // The first dollar section names the signal format, and the later
                            // sections hold its records. Codes not listed are ignored.
                            switch (varListMinSeries[0])
                            {
                                case DataFormatCode.ScanSignals:
                                    {
                                        // Scan records are the non-empty entries of section 1.
                                        var lstData = varListMinSeries[1].Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                        // Each scan message replaces the scan alert list, and the
                                        // received flag is set even when the list is empty.
                                        lstScanAlert = new List<SherutraderRed>();
                                        isScanDataReceived = true;
                                        foreach (var item in lstData)
                                        {
                                            // Each parsed scan record is added without a null
                                            // check.
                                            var sherutraderRed = ScanSherutraderParser.ParseSherutraderScanData(item);
                                            lstScanAlert.Add(sherutraderRed);
                                        }
                                        break;
                                    }
                                case DataFormatCode.SignalMonitorDataInformation:
                                    {
                                        var lstSignalResultSet1Red = new List<SherutraderRed>();
                                        var lstSignalResultSet2Red = new List<SherutraderRed>();
                                        // The monitoring flag is set before any parsing. If a
                                        // later step throws, the flag stays true while
                                        // lstSignalAlert keeps its earlier value.
                                        isMoniteringDataReceived = true;
                                        // For SignalResultSet 1
                                        var lstData = varListMinSeries[1].Split(Constants.RecordDelimiter,
                                            StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var item in lstData)
                                        {
                                            var sherutraderRed = SignalMoniteringParser.ParseSherutraderScanData(item);
                                            lstSignalResultSet1Red.Add(sherutraderRed);
                                        }

                                        // For SignalResultSet 2
                                        lstData = varListMinSeries[2].Split(Constants.RecordDelimiter,
                                            StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var item in lstData)
                                        {
                                            var sherutraderRed = SignalMoniteringParser.ParseSherutraderScanData(item);
                                            lstSignalResultSet2Red.Add(sherutraderRed);
                                        }

                                        // Both result sets are published together as one new
                                        // tuple, which replaces the earlier one.
                                        lstSignalAlert = new Tuple<List<SherutraderRed>, List<SherutraderRed>>(lstSignalResultSet1Red, lstSignalResultSet2Red);
                                        break;
                                    }
                            }

                            break;
                        }
                    // Margin records are parsed one by one and added to Constants.lstReportsData.
                    // This case calls no setter.
                    case TradeRequestTranCode.MarginDetailsArray:
                        {
                            var countOfmessageCount = (int)HexDec(header.MessageCount);
                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);
                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                var arrayMarginResponseString = data[0].Substring(9, (data[0].Length - 9)).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                                foreach (var item in arrayMarginResponseString)
                                {
                                    // ParseMarginMessage gets the whole record text.
                                    var perMessage = ParseResponse.ParseMarginMessage(item);
                                    // Only the part of each parsed margin message before the first
                                    // data delimiter is kept in the shared report list.
                                    Constants.lstReportsData.Add(perMessage.Before(Constants.DataDelimiter));
                                }
                                break;
                            }
                            break;
                        }
                    // All eleven order-style codes parse records into report rows with one filter,
                    // and the inner switch then picks the setter.
                    case TradeRequestTranCode.INTERACTIVECONTROLEXECUTION:
                    case TradeRequestTranCode.MOSTBOUGHT:
                    case TradeRequestTranCode.MOSTSOLD:
                    case TradeRequestTranCode.OPENORDER:
                    case TradeRequestTranCode.INTERACTIVECONTROLPENDING:
                    case TradeRequestTranCode.MOSTBOUGHT_DERIVETIVE:
                    case TradeRequestTranCode.MOSTBOUGHT_DERIVETIVE_SCRIP:
                    case TradeRequestTranCode.MOSTBOUGHT_EQUITY_SCRIP:
                    case TradeRequestTranCode.MOSTSOLD_DERIVETIVE:
                    case TradeRequestTranCode.MOSTSOLD_DERIVETIVE_SCRIP:
                    case TradeRequestTranCode.MOSTSOLD_EQUITY_SCRIP:
                        {
                            // These codes read the counts with Convert.ToInt32, not HexDec.
                            var countOfmessageCount = Convert.ToInt32(header.MessageCount);
                            var countOfTotalSegment = Convert.ToInt32(header.TotalSegments);
                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var lstOrderReportForGrid = new List<IOrderReportFieldsForReport>();
                                // With no market depth data, the client filter string is empty.
                                var _marketDepth = Constants.MarketDepthData != null ? Constants.MarketDepthData.ClientId : string.Empty;
                                foreach (var item in arrayResponseString)
                                {
                                    // ParseOrderMessage may give null, and the test below drops
                                    // such records.
                                    OrderData tempOD = ParseResponse.ParseOrderMessage(item);
                                    // Because && binds tighter than ||, an order is kept when its
                                    // status marks an error, or when it passes the client check
                                    // and its exchange matches the market depth exchange.
                                    if (tempOD != null && (ParseResponse.GetErrorStatus(tempOD.TradeStatusMask) || _marketDepth.ContainsNoneIgnoreCase((string)tempOD.ClientID) && Constants.MarketDepthData != null && Constants.MarketDepthData.Exchange == tempOD.Exchange))
                                    {
                                        // Each kept order is wrapped in OrderReportFieldsForReport
                                        // before it joins the grid list.
                                        IOrderReportFieldsForReport orderReportFieldForReport = new OrderReportFieldsForReport(tempOD);
                                        lstOrderReportForGrid.Add(orderReportFieldForReport);
                                    }
                                }

                                // Every code listed in the outer case has a branch here, so each
                                // one calls one setter.
                                switch (tranCode)
                                {
                                    case TradeRequestTranCode.OPENORDER:
                                        {
                                            if (MainWindow.TradingManager.ExchangeDataResourceManager != null)
                                            {
                                                // The cast assumes the resource manager is
                                                // TradeResourceManager2. Any other type throws, and
                                                // the outer catch logs it.
                                                var itary = (TradeResourceManager2)MainWindow.TradingManager.ExchangeDataResourceManager;
                                                // OpenOrderManager supplies the filters and the
                                                // lstOdReport list used below.
                                                var ltary = itary.OrderBookManagementDataManager.OpenOrderManager;
                                                // The filter update and the history snapshot run
                                                // only for current, non-history open order data. The
                                                // screen gets the data on the next steps either way.
                                                if (Constants.IsOpenOrderDataOlder == false && Constants.IsHistoryOrder == false)
                                                {
                                                    // The filters get a copy of the grid rows, not the
                                                    // list that is sent below.
                                                    ltary.UpdateOrderControlForFilters(lstOrderReportForGrid.ToList());
                                                    Logger.Logger.Instance.Log("yyyyy =>Constants.IsOpenOrderdataOlder && mainWindow.IsHistoryDownloaded=" + Constants.IsHistoryDownloaded);
                                                    // The raw data[0] is passed with the '^' character
                                                    // to ConvertBytes2UTF8String before it is stored.
                                                    string sTempResp = AppHelper.ConvertBytes2UTF8String(data[0], '^');
                                                    // The raw reply is stored under the current product
                                                    // code, with the ID string in front, as the
                                                    // historical order data.
                                                    Constants.HistoricalDataFromServer[AppHelperWPF.CurrentProCode()] = AppHelper.GetIDWPF() + sTempResp;
                                                    // A null report list is replaced by an empty one, so
                                                    // later code can use it without a null check.
                                                    if (ltary.lstOdReport == null)
                                                    {
                                                        ltary.lstOdReport = new List<IOrderReportFieldsForReport>();
                                                    }

                                                    if (Constants.IsHistoryDownloaded == false)
                                                    {
                                                        // The order report list is replaced only before
                                                        // history is downloaded, and only at closing time or
                                                        // for an order report request.
                                                        if (Constants.AtBeforeClosing == true || Constants.IsFromOrderReports == true)
                                                        {
                                                            // The double ToList gives a new list, separate from
                                                            // the rows sent to SetOpenOrderData.
                                                            ltary.lstOdReport = lstOrderReportForGrid.ToList().ToList();
                                                        }
                                                    }
                                                }
                                                // Open order data is sent on every path of this
                                                // branch, after the optional filter and history
                                                // steps.
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetOpenOrderData(lstOrderReportForGrid.ToList());
                                            }
                                            break;
                                        }
                                    case TradeRequestTranCode.INTERACTIVECONTROLEXECUTION:
                                    case TradeRequestTranCode.INTERACTIVECONTROLPENDING:
                                        {
                                            if (MainWindow.TradingManager.ExchangeDataResourceManager != null)
                                            {
                                                // Both interactive control codes send a copy of the
                                                // rows to SetInteractiveControlData.
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetInteractiveControlData(lstOrderReportForGrid.ToList());
                                            }
                                            break;
                                        }
                                    case TradeRequestTranCode.MOSTBOUGHT:
                                    case TradeRequestTranCode.MOSTSOLD:
                                    case TradeRequestTranCode.MOSTBOUGHT_DERIVETIVE:
                                    case TradeRequestTranCode.MOSTBOUGHT_DERIVETIVE_SCRIP:
                                    case TradeRequestTranCode.MOSTBOUGHT_EQUITY_SCRIP:
                                    case TradeRequestTranCode.MOSTSOLD_DERIVETIVE:
                                    case TradeRequestTranCode.MOSTSOLD_DERIVETIVE_SCRIP:
                                    case TradeRequestTranCode.MOSTSOLD_EQUITY_SCRIP:
                                        {
                                            if (MainWindow.TradingManager.ExchangeDataResourceManager != null)
                                            {
                                                // Only MOSTBOUGHT_DERIVETIVE passes its code to the
                                                // setter. The other most-bought and most-sold codes
                                                // use the default.
                                                if (tranCode == TradeRequestTranCode.MOSTBOUGHT_DERIVETIVE)
                                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetInteractiveControlData(lstOrderReportForGrid.ToList(), tranCode);
                                                else
                                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetInteractiveControlData(lstOrderReportForGrid.ToList());
                                            }
                                            break;
                                        }
                                }
                            }

                            break;
                        }
                    ///////////// static data download/////////////////
                    case TradeRequestTranCode.SEGMENTFLAGSARRAY:
                        {
                            // The static data codes keep raw record strings in their own lists and
                            // deliver them on an exact count. The records are not parsed here.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    // Each record is kept as text in lstSegmentFlags until
                                    // MessageCount is reached.
                                    lstSegmentFlags.Add(item);
                                }

                                if (lstSegmentFlags.Count == iMessageCount)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetSegmentFlags(lstSegmentFlags.ToList());
                                    lstSegmentFlags.Clear();
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.REQUIREDSCRIPSARE:
                        {
                            // Required scrips follow the same raw-string collect-and-deliver
                            // steps, using lstRequiredScripsAre.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstRequiredScripsAre.Add(item);
                                }

                                if (lstRequiredScripsAre.Count == iMessageCount)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetRequiredScripsAre(lstRequiredScripsAre.ToList());
                                    lstRequiredScripsAre.Clear();
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.SCRIPGROUPDATA:
                        {
                            // Script group data collects raw records in lstScriptGroupData.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstScriptGroupData.Add(item);
                                }

                                if (lstScriptGroupData.Count == iMessageCount)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetScriptGroupData(lstScriptGroupData.ToList());
                                    lstScriptGroupData.Clear();
                                }
                            }

                            break;
                        }
                    case TradeRequestTranCode.SCRIPMASTER:
                        {
                            // Script master records collect as text in lstScriptMaster across
                            // segments.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstScriptMaster.Add(item);
                                }

                                if (lstScriptMaster.Count == iMessageCount)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetScriptMasterData(lstScriptMaster.ToList());
                                    lstScriptMaster.Clear();
                                }
                            }
                            break;
                        }


                    case TradeRequestTranCode.COLLECTIONPRICEARRAY:
                        {
                            // Collateral prices collect as raw records in lstCollateralPriceArray.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);
                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series of form "600|SBI|SBI2109|..."
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstCollateralPriceArray.Add(item);
                                }

                                if (lstCollateralPriceArray.Count == iMessageCount)
                                {
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetCollateralPriceArray(lstCollateralPriceArray.ToList());
                                    lstCollateralPriceArray.Clear();
                                }
                            }
                            break;
                        }

                    case TradeRequestTranCode.INDEXMASTERARRAY:
                        {
                            // Index master records are added only inside the positive-count guard,
                            // but the completion check below runs on every message.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstIndexMaster.Add(item);
                                }
                            }

                            // The index master and script group master checks sit outside the
                            // positive-count guard. When MessageCount is 0 and nothing is held, an
                            // empty list is sent.
                            if (lstIndexMaster.Count == iMessageCount)
                            {
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetIndexMasterData(lstIndexMaster.ToList());
                                lstIndexMaster.Clear();
                            }

                            break;
                        }
                    case TradeRequestTranCode.SCRIPGROUPMASTERARRAY:
                        {
                            // Script group master records collect in lstScriptGrpMasterArray, and
                            // the completion check again runs outside the guard.
                            var iMessageCount = Convert.ToInt32(header.MessageCount);

                            var iTotalSegments = Convert.ToInt32(header.TotalSegments);

                            if (iMessageCount > 0 && iTotalSegments > 0)
                            {
                                // Splitting semi-colon in between to get the individual series
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    lstScriptGrpMasterArray.Add(item);
                                }
                            }

                            if (lstScriptGrpMasterArray.Count == iMessageCount)
                            {
                                MainWindow.TradingManager.ExchangeDataResourceManager.SetScripGroupMasterArray(lstScriptGrpMasterArray.ToList());
                                lstScriptGrpMasterArray.Clear();
                            }

                            break;
                        }
                    case TradeRequestTranCode.NOTAGGREMENTSTRING:
                        {
                            // No-agreement status reads its counts through HexDec, while the
                            // report codes below use Convert.ToInt32.
                            var countOfmessageCount = (int)HexDec(header.MessageCount);

                            var countOfTotalSegment = (int)HexDec(header.TotalSegments);

                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                // The no-agreement reply is split on the data delimiter and sent
                                // whole at once, without counting segments.
                                var arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                                               .Split(new[] { Constants.DataDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    // reportsData is the list the report codes below also fill.
                                    // Rows those codes left there are sent with this status and
                                    // then cleared.
                                    reportsData.Add(item);
                                }

                                MainWindow.TradingManager.ExchangeDataResourceManager.SetNoAgreementStatus(reportsData.ToList());
                                reportsData.Clear();

                            }

                            break;
                        }

                    case TradeRequestTranCode.NRMLPROFITLOSS:
                    case TradeRequestTranCode.CUTSTPMIS:
                    case TradeRequestTranCode.SPANINFORMATION:

                    case TradeRequestTranCode.SIMULATEDIRSMISSIONFAILED:
                    case TradeRequestTranCode.MISSIONINFORMATION:
                    case TradeRequestTranCode.ORDERUPDATED:
                    case TradeRequestTranCode.BASKETLIST:
                    case TradeRequestTranCode.LOGQUOTATION:
                    case TradeRequestTranCode.REPORTSDONE:
                        {
                            // All ten report codes share these counts and the reportsData field.
                            var countOfmessageCount = Convert.ToInt32(header.MessageCount);
                            var countOfTotalSegment = Convert.ToInt32(header.TotalSegments);
                            if (countOfmessageCount > 0 && countOfTotalSegment > 0)
                            {
                                // Splitting semi-colon in between to get the individual series
                                string[] arrayResponseString = data[0].Substring(9, (data[0].Length - 9))
                                    .Split(Constants.RecordDelimiter, System.StringSplitOptions.RemoveEmptyEntries);

                                foreach (var item in arrayResponseString)
                                {
                                    reportsData.Add(item);
                                }

                                // All these report codes share reportsData. Segments of different
                                // codes arriving in turn join one list and are sent under
                                // whichever code completes the count.
                                if (countOfmessageCount == reportsData.Count)
                                {
                                    // The full batch is written to the log, joined with the record
                                    // delimiter, before it is dispatched.
                                    Logger.Logger.Instance.Log(tranCode + " |" + reportsData.JoinWith(Constants.RecordDelimiter));
                                    switch (tranCode)
                                    {
                                        case TradeRequestTranCode.NRMLPROFITLOSS:
                                            var listNRMLPNL = reportsData.ToList();
                                            MainWindow.TradingManager.ExchangeDataResourceManager.SetNRMLProfitLoss(listNRMLPNL);
                                            break;

                                        case TradeRequestTranCode.MISSIONINFORMATION:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.SetMissionInformation(reportsData.ToList());
                                            break;

                                        case TradeRequestTranCode.SIMULATEDIRSMISSIONFAILED:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.SetIrsMissionFailed(reportsData.ToList());
                                            break;

                                        case TradeRequestTranCode.ORDERUPDATED:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.OrderUpdated(reportsData.ToList());
                                            Logger.Logger.Instance.Log("Received Order 'Update' Response from server");
                                            break;

                                        case TradeRequestTranCode.BASKETLIST:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.BasketList(reportsData.ToList());
                                            break;

                                        case TradeRequestTranCode.LOGQUOTATION:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.LogQuotationResponse(reportsData.ToList());
                                            Logger.Logger.Instance.Log("Received LogQuotation response!");
                                            break;

                                        case TradeRequestTranCode.REPORTSDONE:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.ReportsDone(reportsData.ToList());
                                            Logger.Logger.Instance.Log("Received Report done response!");
                                            break;

                                        case TradeRequestTranCode.SPANINFORMATION:
                                            {
                                                // SPANINFORMATION sends the span data first, and the
                                                // position manager work below runs after that.
                                                MainWindow.TradingManager.ExchangeDataResourceManager.SetSpanInformation(reportsData.ToList());
                                                // After span information arrives, a non-dealer with
                                                // at least one order has its risk data processed
                                                // again and the span-in-progress flag reset.
                                                if (Constants.GetClientType != UserType.Dealer && (MainWindow.TradingManager.TradingResourcesManager as TradeResourceManager2).OrderManager.GetMyOrderAsList.Count > 0)
                                                {
                                                    MainWindow.TradingManager.PositionManagervm.IsSpanCallInProgress = false;
                                                    MainWindow.TradingManager.PositionManagervm.ProcessRiskData();
                                                }
                                                break;

                                            }
                                        case TradeRequestTranCode.CUTSTPMIS:
                                            MainWindow.TradingManager.ExchangeDataResourceManager.RequestTranCutStpMis(reportsData.ToList());
                                            Logger.Logger.Instance.Log("Received CutStpMis response!");
                                            break;
                                    }
                                }
                            }
                            break;
                        }

                    case TradeRequestTranCode.SECTIONTIME:
                        {
                            var sectionBasedTime = data[0].Substring(9, (data[0].Length - 9));
                            // DataDelimiter here is the statically imported Constants member.
                            string[] varListMinSeries = sectionBasedTime.Split(new char[] { Convert.ToChar(DataDelimiter) }, StringSplitOptions.RemoveEmptyEntries);

                            // Heartbeat, market data and master data intervals fall back to 60
                            // when a field is not numeric. The reply needs at least three
                            // non-empty fields.
                            Constants.FailoverHeartBeatTime = !varListMinSeries[0].IsNumeric() ? 60 : Convert.ToInt32(varListMinSeries[0]);
                            Constants.MarketDataTime = !varListMinSeries[1].IsNumeric() ? 60 : Convert.ToInt32(varListMinSeries[1]);
                            Constants.MasterDataTime = !varListMinSeries[2].IsNumeric() ? 60 : Convert.ToInt32(varListMinSeries[2]);
                            break;
                        }

                    case TradeRequestTranCode.XPMMoney:
                        {
                            // The JSON text is stored in the jsonResponse field, so the last reply
                            // of any XPM code is what it holds.
                            jsonResponse = Convert.ToString(data[0].Substring(9, (data[0].Length - 9)));
                            Logger.Logger.Instance.Log("=XPM= Recieved Money Limit Response =" + jsonResponse);
                            // The money response goes to the PMS parser first, before it is pushed
                            // to the browser or stored.
                            PMSDataParser.Instance().StartProcessMoneyResponse(jsonResponse);
                            // The money limit is pushed to the browser when it exists. Otherwise
                            // it is stored in _MoneyLimit to be used later.
                            if (Constants._webCrawler != null)
                            {
                                // The script call passes the name "TradeTigerJS" together with the
                                // JSON text.
                                Constants._webCrawler.ExecuteScriptAsync("TradeTigerJS", jsonResponse);
                            }
                            else
                            {
                                Constants._MoneyLimit = jsonResponse;
                            }
                            break;
                        }

                    case TradeRequestTranCode.XPMRISKPOSITIONS:
                        {
                            jsonResponse = Convert.ToString(data[0].Substring(9, (data[0].Length - 9)));
                            Logger.Logger.Instance.Log("==XPM= Recieved Risk Position response =" + jsonResponse);
                            PMSDataParser.Instance().StartProcessRiskResponse(jsonResponse);
                            // JArray.Parse throws when the reply is not a JSON array, and the
                            // outer catch then ends the message after the PMS parser has already
                            // run.
                            JArray jsonArray = JArray.Parse(jsonResponse);
                            // Each top-level JSON object carries a "Document" field. That field
                            // holds a JSON array of positions, which is deserialized as a string.
                            foreach (JObject record in jsonArray.Children<JObject>())
                            {
                                // GetValue returns null when a record has no "Document" key, and
                                // ToString on it then throws.
                                var XPMERiskPositions = JsonConvert.DeserializeObject<List<PMSRiskPosition>>(record.GetValue("Document").ToString());
                                foreach (var riskPosition in XPMERiskPositions)
                                {
                                    // Each position is sent one by one to SetRiskPosition with its
                                    // update type. No batch is built.
                                    RiskData = new RiskData()
                                    {
                                        ScripCode = Convert.ToInt32(riskPosition.ScriptCode),
                                        PnLValue = Convert.ToDouble(riskPosition.PnLValue),
                                        TradeQty = Convert.ToInt32(riskPosition.TradeQty),
                                        AvgPrice = Convert.ToDouble(riskPosition.AvgPrice),
                                        BuyQty = Convert.ToInt32(riskPosition.BuyQty),
                                        BuyAvgPrice = Convert.ToDouble(riskPosition.BuyAvgPrice),
                                        BuyValueQty = Convert.ToDouble(riskPosition.BuyValueQty),
                                        BuyValue = Convert.ToDouble(riskPosition.BuyValue),
                                        SellValue = Convert.ToDouble(riskPosition.SellValue),
                                        SellQty = Convert.ToInt32(riskPosition.SellQty),
                                        SellAvgPrice = Convert.ToDouble(riskPosition.SellAvgPrice),
                                        SellValueQty = Convert.ToDouble(riskPosition.SellValueQty),
                                        Profit = Convert.ToDouble(riskPosition.Profit),
                                        Loss = Convert.ToDouble(riskPosition.Loss),
                                        ProfitValue = Convert.ToDouble(riskPosition.ProfitValue),
                                        LossValue = Convert.ToDouble(riskPosition.LossValue),
                                        ClientID = Convert.ToInt32(riskPosition.ClientId),
                                        OpenPosition = Convert.ToInt32(riskPosition.OpenPosition),
                                        OpenPosValue = Convert.ToDouble(riskPosition.OpenPosValue),
                                        Exchange = Convert.ToInt32(riskPosition.Exchange),
                                        UnQSellQty = Convert.ToInt32(riskPosition.UnQSellQty),
                                        UnQBuyQty = Convert.ToInt32(riskPosition.UnQBuyQty),
                                        UnQSellValue = Convert.ToDouble(riskPosition.UnQSellValue),
                                        UnQBuyValue = Convert.ToDouble(riskPosition.UnQBuyValue),
                                        UnQSellAvgPrice = Convert.ToDouble(riskPosition.UnQSellAvgPrice),
                                        UnQBuyAvgPrice = Convert.ToDouble(riskPosition.UnQBuyAvgPrice),
                                        ExchangeSeg = Convert.ToInt32(riskPosition.ExchangeSegment),
                                        UpdateType = Convert.ToInt32(riskPosition.UpdateType)
                                    };
                                    // The RiskData member keeps only the last position after the
                                    // loop. Each position is sent at the moment it is built.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetRiskPosition(RiskData, true, riskPosition.UpdateType);
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.XPMRISKINPUT:
                        {
                            jsonResponse = Convert.ToString(data[0].Substring(9, (data[0].Length - 9)));
                            // Risk input replies are only passed to the PMS parser. Nothing else
                            // is sent from this case.
                            PMSDataParser.Instance().StartProcessRiskInputResponse(jsonResponse);
                            break;
                        }
                    case TradeRequestTranCode.XPM_SPANHOLD:
                        {
                            jsonResponse = Convert.ToString(data[0].Substring(9, (data[0].Length - 9)));
                            Logger.Logger.Instance.Log("==XPM= Recieved SpanHold response =" + jsonResponse);
                            PMSDataParser.Instance().StartProcessSpanHoldResponse(jsonResponse);
                            // The span hold reply must be a JSON array of objects, each holding a
                            // "Document" field that contains a list of span entries.
                            JArray jsonArray = JArray.Parse(jsonResponse);
                            foreach (JObject record in jsonArray.Children<JObject>())
                            {
                                var XPMSpanData = JsonConvert.DeserializeObject<List<PMSXPMSpanHold>>(record.GetValue("Document").ToString());
                                foreach (var riskPosition in XPMSpanData)
                                {
                                    // Every span value is converted with Convert.ToInt32, so
                                    // fractional amounts are rounded to whole numbers.
                                    var spanData = new SpanData
                                    {
                                        NetSpanN = Convert.ToInt32(riskPosition.NetSpanN),
                                        ExposureMarginN = Convert.ToInt32(riskPosition.ExposureMarginN),
                                        TotalMarginN = Convert.ToInt32(riskPosition.TotalMarginN),
                                        TradedMarginN = Convert.ToInt32(riskPosition.TradedMarginN),
                                        ShortOptionN = Convert.ToInt32(riskPosition.ShortOptionN),
                                        ScripCode = Convert.ToInt32(riskPosition.ScripCode),
                                        ClientId = Convert.ToInt32(riskPosition.ClientID),
                                        EffectiveExposureMarginN = Convert.ToInt32(riskPosition.EffectiveExposureMarginN),
                                        EffectiveTotalMarginN = Convert.ToInt32(riskPosition.EffectiveTotalMarginN),
                                        BasketValueN = Convert.ToInt32(riskPosition.BasketValueN),
                                        CrossMarginN = Convert.ToInt32(riskPosition.CrossMarginN),
                                        CoverOptionN = Convert.ToInt32(riskPosition.CoverOptionN),
                                        BuyValueN = Convert.ToInt32(riskPosition.BuyValueN),
                                        SellValueN = Convert.ToInt32(riskPosition.SellValueN),
                                        ExchangeSegment = Convert.ToInt32(riskPosition.ExchangeSegment),
                                        CashScripCode = Convert.ToInt32(riskPosition.CashScripCode),
                                        TradedPricingSpanN = Convert.ToInt32(riskPosition.TradedPricingSpanN),
                                        AddlSpanVar1N = Convert.ToInt32(riskPosition.AddlSpanVar1N),
                                        AddlSpanVarN = Convert.ToInt32(riskPosition.AddlSpanVarN),
                                        AddlSpanRateN = Convert.ToInt32(riskPosition.AddlSpanRateN),
                                        EligibilityN = Convert.ToInt32(riskPosition.EligibilityN),
                                        EffectiveMarginN = Convert.ToInt32(riskPosition.EffectiveMarginN),
                                        EffecctiveExposureMargin1N = Convert.ToInt32(riskPosition.EffecctiveExposureMargin1N),
                                        TotalMarginOS = Convert.ToInt32(riskPosition.TotalMarginOS),
                                        TotalMarginOP = Convert.ToInt32(riskPosition.TotalMarginOP),
                                        TotalMarginIS = Convert.ToInt32(riskPosition.TotalMarginIS),
                                        TotalMarginIP = Convert.ToInt32(riskPosition.TotalMarginIP),
                                        AuctionSpanN = Convert.ToInt32(riskPosition.AuctionSpanN),
                                        VariablePremiumReqMarginOS = Convert.ToInt32(riskPosition.VariablePremiumReqMarginOS),
                                        VariablePremiumReqMarginOP = Convert.ToInt32(riskPosition.VariablePremiumReqMarginOP),
                                        VariablePremiumReqMarginIS = Convert.ToInt32(riskPosition.VariablePremiumReqMarginIS),
                                        VariablePremiumReqMarginIP = Convert.ToInt32(riskPosition.VariablePremiumReqMarginIP),
                                        AuctionTendorMargin = Convert.ToInt32(riskPosition.AuctionTendorMargin),
                                        FilePathSpan = string.Empty,
                                        SigninDate = string.Empty,
                                        ISNetShortQty = Convert.ToInt32(riskPosition.ISNetShortQty),
                                        OPNetShortQty = Convert.ToInt32(riskPosition.OPNetShortQty),
                                        NetShortQty = Convert.ToInt32(riskPosition.NetShortQty),
                                        OSLongQty = Convert.ToInt32(riskPosition.OSLongQty),
                                    };
                                    // Each span entry is sent on its own with true. No list is
                                    // built.
                                    MainWindow.TradingManager.ExchangeDataResourceManager.SetSpanCalculator(spanData, true);
                                }
                            }
                            break;
                        }
                    case TradeRequestTranCode.XPM_SPANREQUIRE:
                        {
                            jsonResponse = Convert.ToString(data[0].Substring(9, (data[0].Length - 9)));
                            Logger.Logger.Instance.Log("==TT02,XPM= Recieved SpanReq response =" + jsonResponse);
                            // The span reply goes to the PMS parser before it is written into the
                            // requirements page.
                            PMSDataParser.Instance().StartProcessSpanResponse(jsonResponse);
                            // An empty reply becomes the literal "null", so the script below still
                            // gives the variable a value. Otherwise the JSON is compacted to one
                            // line.
                            var requirementsJson = string.IsNullOrEmpty(jsonResponse) ? "null" : JToken.Parse(jsonResponse).ToString(Formatting.None);
                           // The requirements page body is hidden and the requirement JSON is
                           // defined in that frame as a script variable.
                           Constants._webCrawler.GetMainFrame(WebBrowserExtensions.REQUIREMENTS_HTML_FILE_NAME).EvaluateScriptAsPromise(@" 
                                                    window.document.body.style.display = 'none';var ECityRQ = " + requirementsJson + @";");

                            
                            // The script is started and not awaited, so this case ends before the
                            // page has run it.
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Only the exception is logged. The caller gets no sign that the message failed.
                Logger.Logger.Instance.Log(ex);
            }
        }
    }
}
