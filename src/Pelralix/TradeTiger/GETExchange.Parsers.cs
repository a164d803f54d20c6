using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.TradeServerData;
using Pelralix.TradeTiger.XltOption;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Fills a record object of the general trading server from the fields of one record: the i-th field goes to the
    /// i-th settable property that the record's class declares, in declared order. A field that does not convert to
    /// its property's type leaves that property at its default. The parsers of GETExchange.ParseData use it for the
    /// records whose class has no constructor that parses them.
    /// </summary>
    internal static class RecordFields
    {
        /// <summary>
        /// The fields of one record: the record split on the data delimiter (Constants.DataDelimiter, "|").
        /// </summary>
        public static string[] Split(string record)
        {
            return (record ?? string.Empty).Split(new[] { Constants.DataDelimiter }, StringSplitOptions.None);
        }

        /// <summary>
        /// Sets the declared settable properties of target, in declared order, from fields; names in skip are passed over.
        /// </summary>
        public static T Fill<T>(T target, string[] fields, params string[] skip)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && !skip.Contains(p.Name))
                .OrderBy(p => p.MetadataToken)
                .ToList();
            for (int i = 0; i < properties.Count && i < fields.Length; i++)
            {
                try
                {
                    Type type = Nullable.GetUnderlyingType(properties[i].PropertyType) ?? properties[i].PropertyType;
                    object value = type.IsEnum
                        ? Enum.Parse(type, fields[i].Trim(), true)
                        : Convert.ChangeType(fields[i].Trim(), type, CultureInfo.InvariantCulture);
                    properties[i].SetValue(target, value, null);
                }
                catch (Exception)
                {
                }
            }
            return target;
        }
    }

    /// <summary>
    /// The Ignite replies of the general trading server (calls, their demand/supply zones and trade logs, hit lists and
    /// their details, alerts). Each record is split on the data delimiter and handed to the Ignite class that parses
    /// it (IgniteDSZoneDetail, IgniteTradeLog, IgniteHitListDetail, CIgniteCallAlert, CIgniteHLAlert take the fields
    /// in their constructors); IgniteCall and IgniteHitList, which have no such constructor, take the fields in
    /// their declared order.
    /// </summary>
    public static class DataParser
    {
        /// <summary>
        /// The ignite call list of a reply: its records (split on the record delimiter) as calls.
        /// </summary>
        public static void ParseIgniteResponseData(string data, out List<IgniteCall> calls)
        {
            calls = new List<IgniteCall>();
            foreach (string record in (data ?? string.Empty).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                ParseIgniteCallsResponse(record, calls);
            }
        }

        /// <summary>
        /// One ignite call record, added to calls.
        /// </summary>
        public static void ParseIgniteCallsResponse(string record, List<IgniteCall> calls)
        {
            if (string.IsNullOrEmpty(record)) return;
            calls.Add(RecordFields.Fill(new IgniteCall(), RecordFields.Split(record)));
        }

        /// <summary>
        /// One demand/supply zone record of an ignite call, added to zones.
        /// </summary>
        public static void ParseIgniteDsZoneResponse(string record, List<IgniteDSZoneDetail> zones)
        {
            if (string.IsNullOrEmpty(record)) return;
            zones.Add(new IgniteDSZoneDetail(RecordFields.Split(record)));
        }

        /// <summary>
        /// One trade log record of an ignite call, added to logs.
        /// </summary>
        public static void ParseIggniteTradeLogResponse(string record, List<IgniteTradeLog> logs)
        {
            if (string.IsNullOrEmpty(record)) return;
            logs.Add(new IgniteTradeLog(RecordFields.Split(record)));
        }

        /// <summary>
        /// One hit list record.
        /// </summary>
        public static void ParseIgniteHitListResponse(string record, out IgniteHitList hitList)
        {
            hitList = RecordFields.Fill(new IgniteHitList(), RecordFields.Split(record));
        }

        /// <summary>
        /// One hit list detail record; the caller adds it to its list.
        /// </summary>
        public static void ParseIgniteHitLitDetailResponse(int messageCount, string record, List<IgniteHitListDetail> details, out IgniteHitListDetail detail)
        {
            detail = new IgniteHitListDetail(RecordFields.Split(record));
        }

        /// <summary>
        /// One ignite call alert record.
        /// </summary>
        public static void ParseIgniteCallAlertResponse(string record, out CIgniteCallAlert alert)
        {
            alert = new CIgniteCallAlert(RecordFields.Split(record));
        }

        /// <summary>
        /// One hit list alert record.
        /// </summary>
        public static void ParseIgniteHLAlertResponse(string record, out CIgniteHLAlert alert)
        {
            alert = new CIgniteHLAlert(RecordFields.Split(record));
        }
    }

    /// <summary>
    /// The XLT option replies: a call record goes to XltOptCall's constructor; its zone, strategy and log records,
    /// whose classes have no such constructor, take the fields (split on the data delimiter) in declared order.
    /// </summary>
    public static class XmxOptionParsers
    {
        /// <summary>
        /// One XLT option call record.
        /// </summary>
        public static XltOptCall ParseCallTable(string record, bool isPerformance)
        {
            return new XltOptCall(RecordFields.Split(record), isPerformance);
        }

        /// <summary>
        /// One demand/supply zone record of an XLT option call.
        /// </summary>
        public static XltOptDSZoneDetail ParseDSTable(string record)
        {
            return RecordFields.Fill(new XltOptDSZoneDetail(), RecordFields.Split(record));
        }

        /// <summary>
        /// One trade strategy (leg) record of an XLT option call.
        /// </summary>
        public static XltOptTradeStrategy ParseTradeStrategyTable(string record)
        {
            return RecordFields.Fill(new XltOptTradeStrategy(), RecordFields.Split(record));
        }

        /// <summary>
        /// One log record of an XLT option call.
        /// </summary>
        public static XltOptLogDetail ParseLogTable(string record)
        {
            return RecordFields.Fill(new XltOptLogDetail(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One row of an option chain reply, its fields (split on the data delimiter) in AdvanceOptionResponse's declared
    /// order; null for an empty record.
    /// </summary>
    public static class OptionChainParser
    {
        public static AdvanceOptionResponse ParseOptionCain(string record)
        {
            if (string.IsNullOrEmpty(record)) return null;
            return RecordFields.Fill(new AdvanceOptionResponse(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One profile performance record, its fields (split on the data delimiter) in IndicesPerformance's declared order
    /// (the order of IndicesPerformanceResponse); null for an empty record.
    /// </summary>
    public static class ProfilePerformanceParser
    {
        public static IndicesPerformance ParseProfPerformance(string record)
        {
            if (string.IsNullOrEmpty(record)) return null;
            return RecordFields.Fill(new IndicesPerformance(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One industry performance record, its fields (split on the data delimiter) in IndicesPerformance's declared
    /// order; null for an empty record.
    /// </summary>
    public static class IndustryPerformanceParser
    {
        public static IndicesPerformance ParseIndustryPerformance(string record)
        {
            if (string.IsNullOrEmpty(record)) return null;
            return RecordFields.Fill(new IndicesPerformance(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One order simulation (planning) record, already split on the data delimiter: its fields in
    /// OrderPlanningResponse's declared order make the profit row, parsed when the record has fields. No layout gives
    /// a risk row apart from it, so RiskRatio stays unparsed.
    /// </summary>
    public static class OrderResponsePlanningParser
    {
        public static OrderResponse ParseIndustryResponsePlanning(string[] fields)
        {
            var response = new OrderResponse();
            if (fields != null && fields.Length > 0)
            {
                RecordFields.Fill(response.ProfitTable, fields);
                response.ProfitTable.IsParsed = true;
            }
            return response;
        }
    }

    /// <summary>
    /// One stock idea record of the research basket replies (6340-6342), its fields (split on the data delimiter) in
    /// ResearchStockIdea's declared order from IdeaId on (IssueName and StatusDisplay are not in these replies);
    /// IsParsed when the record has fields.
    /// </summary>
    public static class ResearchBasketListParsers
    {
        public static ResearchStockIdea ParseResearchStockIdea(string record)
        {
            var idea = new ResearchStockIdea();
            if (string.IsNullOrEmpty(record)) return idea;
            RecordFields.Fill(idea, RecordFields.Split(record), "IssueName", "StatusDisplay", "IsParsed");
            idea.IsParsed = true;
            return idea;
        }
    }

    /// <summary>
    /// The format codes that open the first dollar section of a Sheru signal alert (TradeRequestTranCode.SHERU_SignalAlert):
    /// the scan signals, and the signal monitoring data with its two result sets. Valued by their own names, as the
    /// program's constants are where no layout gives the text.
    /// </summary>
    public static class DataFormatCode
    {
        public const string ScanSignals = "ScanSignals";
        public const string SignalMonitorDataInformation = "SignalMonitorDataInformation";
    }

    /// <summary>
    /// One scan alert record of the Sheru trader, its fields (split on the data delimiter) in SherutraderRed's
    /// declared order.
    /// </summary>
    public static class ScanSherutraderParser
    {
        public static SherutraderRed ParseSherutraderScanData(string record)
        {
            return RecordFields.Fill(new SherutraderRed(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One signal monitoring record of the Sheru trader, its fields (split on the data delimiter) in SherutraderRed's
    /// declared order.
    /// </summary>
    public static class SignalMoniteringParser
    {
        public static SherutraderRed ParseSherutraderScanData(string record)
        {
            return RecordFields.Fill(new SherutraderRed(), RecordFields.Split(record));
        }
    }

    /// <summary>
    /// One position row of the position and risk replies, already split into its fields, in RiskData's declared
    /// order; null for a record without fields.
    /// </summary>
    public static class PositionManagerParser
    {
        public static RiskData ParseDynaPositionReportData(string[] fields)
        {
            if (fields == null || fields.Length == 0) return null;
            return RecordFields.Fill(new RiskData(), fields);
        }
    }

    /// <summary>
    /// The position (dyna order header) report header of the position replies.
    /// </summary>
    public static class OrderHeaderReportParser
    {
        /// <summary>
        /// The counts record of a position reply, already split into its fields, in DynaOrderHeaderReport's declared
        /// order (MarketDataReqID, DynaMarketDataResultCnt); null for a record without fields.
        /// </summary>
        public static DynaOrderHeaderReport ParseDSPositionCounts(string[] fields)
        {
            if (fields == null || fields.Length == 0) return null;
            return RecordFields.Fill(new DynaOrderHeaderReport(), fields);
        }

        /// <summary>
        /// The header of a position update: the reply body (after its 9-character header, as ParseData reads it) split on
        /// the data delimiter, its fields in DynaOrderHeaderReport's declared order; null for an empty reply.
        /// </summary>
        public static DynaOrderHeaderReport GetDynaOrderHeaderReport(string[] data)
        {
            if (data == null || data.Length == 0 || data[0] == null || data[0].Length <= 9) return null;
            return ParseDSPositionCounts(RecordFields.Split(data[0].Substring(9)));
        }

        /// <summary>
        /// The header of a portfolio F&amp;O value update, read as GetDynaOrderHeaderReport reads a position update.
        /// </summary>
        public static DynaOrderHeaderReport GetDynaOrderHeaderReportForPortfolioFOValue(string[] data)
        {
            return GetDynaOrderHeaderReport(data);
        }

        /// <summary>
        /// Copies the request id and result count of report onto header from field index startIndex on (1: both), when
        /// they are two objects.
        /// </summary>
        public static void ParseHeaderValue(DynaOrderHeaderReport report, OrderReportHeader header, int startIndex)
        {
            var target = header as DynaOrderHeaderReport;
            if (report == null || target == null || ReferenceEquals(report, target)) return;
            if (startIndex <= 0) target.MarketDataReqID = report.MarketDataReqID;
            if (startIndex <= 1) target.DynaMarketDataResultCnt = report.DynaMarketDataResultCnt;
        }
    }

    /// <summary>
    /// Keeps the last JSON reply of each PMS (XPM) kind: money limit, risk positions, risk input, span hold and span
    /// requirement. ParseData reads the records of each reply itself after handing it here.
    /// </summary>
    public class PMSDataParser
    {
        private static readonly PMSDataParser instance = new PMSDataParser();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static PMSDataParser Instance()
        {
            return instance;
        }

        public string MoneyResponse { get; private set; }
        public string RiskResponse { get; private set; }
        public string RiskInputResponse { get; private set; }
        public string SpanHoldResponse { get; private set; }
        public string SpanResponse { get; private set; }

        public void StartProcessMoneyResponse(string json) { MoneyResponse = json; }
        public void StartProcessRiskResponse(string json) { RiskResponse = json; }
        public void StartProcessRiskInputResponse(string json) { RiskInputResponse = json; }
        public void StartProcessSpanHoldResponse(string json) { SpanHoldResponse = json; }
        public void StartProcessSpanResponse(string json) { SpanResponse = json; }
    }

    /// <summary>
    /// The TradeHunter zone records of the XLT option replies.
    /// </summary>
    public static class DataConvertor
    {
        /// <summary>
        /// The IH levels of a zone record: its IH field split on the comma (Constants.Comma).
        /// </summary>
        public static List<string> CreateIHLevelList(string levels)
        {
            return (levels ?? string.Empty).Split(new[] { Constants.Comma }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// The IS levels of a zone record: its IS field split on the comma (Constants.Comma).
        /// </summary>
        public static List<string> CreateISLevelList(string levels)
        {
            return (levels ?? string.Empty).Split(new[] { Constants.Comma }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// A zone record that holds no data delimiter: its one field in THZoneDetails' declared order (the level lists,
        /// which the delimited records fill, passed over).
        /// </summary>
        public static THZoneDetails AssignValueToTHZoneDetail(string record)
        {
            return RecordFields.Fill(new THZoneDetails(), RecordFields.Split(record), "ListIHLevels", "ListISLevels");
        }
    }

    /// <summary>
    /// The margin and order records of the general trading server's report replies.
    /// </summary>
    public static class ParseResponse
    {
        /// <summary>
        /// One margin details record, as text (the caller keeps the part before its first data delimiter).
        /// </summary>
        public static string ParseMarginMessage(string record)
        {
            return (record ?? string.Empty).Trim();
        }

        /// <summary>
        /// One order record, its fields (split on the data delimiter) in OrderData's declared order; null for an empty
        /// record.
        /// </summary>
        public static TradeServerData.OrderData ParseOrderMessage(string record)
        {
            if (string.IsNullOrEmpty(record)) return null;
            return RecordFields.Fill(new TradeServerData.OrderData(), RecordFields.Split(record));
        }

        /// <summary>
        /// Whether an order's status reads as an error (Constants.ERROR).
        /// </summary>
        public static bool GetErrorStatus(string tradeStatusMask)
        {
            return string.Equals((tradeStatusMask ?? string.Empty).Trim(), Constants.ERROR, StringComparison.OrdinalIgnoreCase);
        }
    }
}
