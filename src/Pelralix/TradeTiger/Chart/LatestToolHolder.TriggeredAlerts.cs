/*
 * Filters a list of trade-alert tools down to those that apply to one chart, and records trigger
 * details on the alert entries of drawn tools when a trigger message arrives. GetAlertTools reads
 * a scrip and timeframe from each tool's first alert entry that has link keys. It keeps the tool
 * when the scrip matches the chart and the chart's timeframe is the same as or finer than the
 * alert's, or when the scrip is an open-interest type whose numeric timeframe is at least the
 * chart's. UpdateTriggeredAlert and UpdateTriggeredAlertInfo take a split string array and read a
 * time, a price, a tool type and an alert guid from fixed positions. They find the matching tool
 * of that type in liTool and write TriggeredTime and TriggeredLTP onto its alert entry; the Info
 * variant also sets IsTriggered. All three methods catch exceptions and report them through
 * GeneralEvents instead of throwing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>
        /// Returns a new list and leaves AlertTools unchanged. Tools are kept in input order, and a
        /// tool is added at most once because each switch case adds at most one entry per loop
        /// pass.
        /// </summary>
        public static List<ITradeAlertNew> GetAlertTools(List<ITradeAlertNew> AlertTools, GraphContainer oGraphContainer)
        {

            // Receives the chart's timeframe parsed as an integer, and is used only by the
            // open-interest branch. It stays 0 when parsing is never reached.
            int dUpperRange = 0;
            List<ITradeAlertNew> tradeAlertTools = new List<ITradeAlertNew>();
            try
            {
                // An empty AlertTools skips the loop, so an empty list is returned.
                if (AlertTools.Count > 0)
                {
                    int i = 0;
                    // The index i is advanced at the bottom of every pass, whichever branch runs,
                    // so the loop visits each tool exactly once unless an exception ends it early.
                    while (i < AlertTools.Count)
                    {

                    // Both values stay empty when no alert entry of the tool has link keys, so the
                    // comparisons below then run on empty strings.
                    string _scripName = string.Empty;
                    string _timeFrame = string.Empty;
                    // Only the first alert entry with non-null TradeLinkKeys is used, and only its
                    // first key; the break stops the scan after it.
                    foreach (var item in AlertTools[i].TradeAlert)
                    {

                     if (item.TradeLinkKeys != null)
                     {
                        // An empty key list gives null here, and the exception from the next line
                        // ends the whole loop; the catch then returns the tools gathered so far.
                        GraphKey gr = item.TradeLinkKeys.FirstOrDefault();
                        _scripName = gr.Scrip.ToString();
                        _timeFrame = gr.Timeframe;
                        break;
                      }
                    }

                     // Scrip names are compared ignoring case by lowering both sides.
                     if (_scripName.ToLower().Equals(oGraphContainer.Scrip.ToString().ToLower()))
                     {
                            if (_timeFrame != null)
                            {
                                // The alert's timeframe selects a case, and each case lists the
                                // chart timeframes coarser than it, which exclude the tool. For
                                // example, an Hour alert on a Minute chart matches neither Day nor
                                // Weekly and is kept. A Minute alert on an Hour chart hits the
                                // Hour test and is skipped. A chart timeframe outside these
                                // constants is never excluded.
                                switch (_timeFrame)
                                {
                                    case Constants.Tick:
                                        if (oGraphContainer.GraphKey.Timeframe == Constants.DayTimeFrame || oGraphContainer.GraphKey.Timeframe == Constants.Second || oGraphContainer.GraphKey.Timeframe == Constants.Minute || oGraphContainer.GraphKey.Timeframe == Constants.Weekly || oGraphContainer.GraphKey.Timeframe == Constants.Hour)
                                        {
                                            // This break leaves the switch without adding the
                                            // tool.
                                            break;
                                        }
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;
                                    case Constants.Second:
                                        if (oGraphContainer.GraphKey.Timeframe == Constants.DayTimeFrame || oGraphContainer.GraphKey.Timeframe == Constants.Minute || oGraphContainer.GraphKey.Timeframe == Constants.Weekly || oGraphContainer.GraphKey.Timeframe == Constants.Hour)
                                        {
                                            break;
                                        }
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;
                                    case Constants.Minute:
                                        if (oGraphContainer.GraphKey.Timeframe == Constants.DayTimeFrame || oGraphContainer.GraphKey.Timeframe == Constants.Weekly || oGraphContainer.GraphKey.Timeframe == Constants.Hour)
                                        {
                                            break;
                                        }
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;
                                    case Constants.Hour:
                                        if (oGraphContainer.GraphKey.Timeframe == Constants.DayTimeFrame || oGraphContainer.GraphKey.Timeframe == Constants.Weekly)
                                        {
                                            break;
                                        }
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;
                                    case Constants.DayTimeFrame:
                                        if (oGraphContainer.GraphKey.Timeframe == Constants.Weekly)
                                        {
                                            break;
                                        }
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;
                                    // Weekly is the coarsest level here, so a Weekly alert is kept
                                    // for every chart timeframe.
                                    case Constants.Weekly:
                                        tradeAlertTools.Add(AlertTools[i]);
                                        break;

                                    // An alert timeframe that matches none of the constants is
                                    // never kept.
                                    default:
                                        break;
                                }
                            }
                        }
                        else if (_scripName.Equals(CustomToolType.OpenInterest.ToString()) || _scripName.Equals(CustomToolType.OpenInterestVWMA.ToString()))
                        {
                            // Open-interest tools compare timeframes as integers. A non-numeric
                            // alert timeframe makes Convert.ToInt32 throw, which ends the scan
                            // through the outer catch.
                            int alertInterestTimeFrame = Convert.ToInt32(_timeFrame);
                            // When the chart's timeframe is not numeric, TryParse fails and the
                            // tool is skipped without error.
                            if (int.TryParse(oGraphContainer.GraphKey.Timeframe, out dUpperRange))
                            {
                                // For example, an alert timeframe of 15 on a chart of 5 gives 15
                                // >= 5, so the tool is kept; on a chart of 30 it is skipped.
                                if (alertInterestTimeFrame >= dUpperRange)
                                { tradeAlertTools.Add(AlertTools[i]); }
                            }
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                // After reporting, the method still returns the tools collected before the
                // failure.
                GeneralEvents.Reference.RaiseEvent(@in: $"{nameof(GetAlertTools)} - {Utility.DefLn(ex)}");
            }
            return tradeAlertTools;
        }

        /// <summary>
        /// Expects data to hold the trigger time at index 18, the price at 17, a '$'-separated tool
        /// token at 12, the alert guid at 10 and a time text at 11 that is only logged. Each case
        /// searches liTool for a tool of the parsed type whose alerts equal the guid, takes the
        /// first, and writes the time and price onto its entry with that guid. When no tool is
        /// found, a not-found event is raised instead.
        /// </summary>
        public static void UpdateTriggeredAlert(string[] data)
        {
            // Declared before the try, so the price stays null if parsing fails.
            decimal? LTP = null;
            try
            {

                // A bad time or price string throws here, before any tool is touched, and the
                // catch reports it through RaiseException.
                DateTime triggeredTime = Convert.ToDateTime(data[18]);
                LTP = Convert.ToDecimal(data[17]);

                // Only the part before the first '$' is used, and it must be the exact name of a
                // ToolType member.
                string[] tokens = data[12].Split('$');
                string alertGuid = data[10];
                // Enum.Parse is case-sensitive here and throws on an unknown name, which goes to
                // the outer catch.
                Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), tokens[0]);

                switch (toolType)
                {
                    case Constants.ToolType.Fibonacci:
                        // Where is lazy, so the Count and FirstOrDefault calls below each run the
                        // filter over liTool again.
                        var fibLines = liTool.OfType<FibonacciFan>().Where(x => x.alerts.Equals(alertGuid));
                        // Where never returns null, so whether the not-found event is raised
                        // depends only on the count test.
                        if (fibLines != null)
                        {
                            if (fibLines.Count() > 0)
                            {
                                FibonacciFan trigTool = fibLines.FirstOrDefault() as FibonacciFan;
                                if (trigTool != null)
                                {
                                    // If the tool holds no entry with this guid, fibAlert is null
                                    // and the assignment below throws into the outer catch.
                                    var fibAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    fibAlert.TriggeredTime = triggeredTime;
                                    fibAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {fibAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                // This break runs only when a matching tool exists, so it skips
                                // the not-found event below.
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Fibonacci for updating Triggered LTP");
                        break;

                    // TrendLine and TTTrendLine are both looked up among TTTrendLineNew tools,
                    // with identical logic.
                    case Constants.ToolType.TrendLine:
                        var tlLines = liTool.OfType<TTTrendLineNew>().Where(x => x.alerts.Equals(alertGuid));
                        if (tlLines != null)
                        {
                            if (tlLines.Count() > 0)
                            {
                                TTTrendLineNew trigTool = tlLines.FirstOrDefault() as TTTrendLineNew;
                                if (trigTool != null)
                                {
                                    var trendAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    trendAlert.TriggeredTime = triggeredTime;
                                    trendAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {trendAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding TTTrendLine for updating Triggered LTP");
                        break;

                    case Constants.ToolType.TTTrendLine:
                        var ttLines = liTool.OfType<TTTrendLineNew>().Where(x => x.alerts.Equals(alertGuid));
                        if (ttLines != null)
                        {
                            if (ttLines.Count() > 0)
                            {
                                TTTrendLineNew trigTool = ttLines.FirstOrDefault() as TTTrendLineNew;
                                if (trigTool != null)
                                {
                                    var ttAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    ttAlert.TriggeredTime = triggeredTime;
                                    ttAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {ttAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Zone Rectangle for updating Triggered LTP");
                        break;

                    case Constants.ToolType.HorizontalLine:
                        var hlLines = liTool.OfType<HorizontalLineNew>().Where(x => x.alerts.Equals(alertGuid));
                        if (hlLines != null)
                        {
                            if (hlLines.Count() > 0)
                            {
                                HorizontalLineNew trigTool = hlLines.FirstOrDefault() as HorizontalLineNew;
                                if (trigTool != null)
                                {
                                    var hlAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    hlAlert.TriggeredTime = triggeredTime;
                                    hlAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {hlAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding HorizontalLine for updating Triggered LTP");
                        break;

                    case Constants.ToolType.FibExtension:
                        // Unlike the other cases, the tool is matched by its TradeAlert entries
                        // here. The first extension line with alerts and an entry holding the guid
                        // is taken.
                        var fibExLines = liTool.OfType<FibonacciExtensionLineNew>().Where(x => x.alerts.Count() > 0 && x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid))).ToList();
                        // ToList runs the filter once, so the later count and first-item calls do
                        // not scan liTool again.
                        if (fibExLines != null)
                        {
                            if (fibExLines.Count() > 0)
                            {
                                FibonacciExtensionLineNew trigTool = fibExLines.FirstOrDefault() as FibonacciExtensionLineNew;
                                if (trigTool != null)
                                {
                                    var hlAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    hlAlert.TriggeredTime = triggeredTime;
                                    hlAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {hlAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Fibonacci Expansion for updating Triggered LTP");
                        break;

                    // Both the ZoneRectangle and the Rectangle tool types are served by
                    // ZoneRectangleNew tools.
                    case Constants.ToolType.ZoneRectangle:
                    case Constants.ToolType.Rectangle:
                        var itZONE = liTool.OfType<ZoneRectangleNew>().Where(x => x.alerts.Equals(alertGuid));
                        if (itZONE != null)
                        {
                            if (itZONE.Count() > 0)
                            {
                                // ElementAt(0) gives the first matching zone, the same element
                                // that FirstOrDefault gives in the other cases.
                                ZoneRectangleNew trigTool = itZONE.ElementAt(0) as ZoneRectangleNew;
                                if (trigTool != null)
                                {
                                    // First throws InvalidOperationException when the zone has no
                                    // alert entries, and the outer catch reports it.
                                    var ztAlert = trigTool.TradeAlert.First();

                                    ztAlert.TriggeredTime = triggeredTime;
                                    ztAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {ztAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Zone Rectangle for updating Triggered LTP");
                        break;

                    // Tool types without a case are ignored, and no event is raised for them.
                    default: break;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.RaiseException($"{nameof(UpdateTriggeredAlert)} - {Constants.ExceptionForLatestToolHolder}", ex); }
        }

        /// <summary>
        /// Reads the same fields as UpdateTriggeredAlert from a different layout: the time at index
        /// 9, the price at 8, the tool token at 3 and the guid at 1. It still logs data[11], so the
        /// array needs at least twelve elements. Besides the time and price, it sets IsTriggered to
        /// true on the matched entry.
        /// </summary>
        public static void UpdateTriggeredAlertInfo(string[] data)
        {
            decimal? LTP = null;
            try
            {

                // DateTime.Parse throws on a null string, whereas Convert.ToDateTime in
                // UpdateTriggeredAlert returns DateTime.MinValue for null.
                DateTime triggeredTime = DateTime.Parse(data[9]);
                LTP = Convert.ToDecimal(data[8]);

                string[] tokens = data[3].Split('$');
                string alertGuid = data[1];
                // The tool type comes from the first '$'-separated part of index 3, and parsing
                // follows the same rules as in UpdateTriggeredAlert.
                Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), tokens[0]);

                switch (toolType)
                {
                    case Constants.ToolType.Fibonacci:
                        // In this method a tool is chosen by having a non-null TradeAlert that
                        // holds an entry with the guid. The first such tool of the type is used,
                        // and the guid is searched inside it.
                        var fibLines = liTool.OfType<FibonacciFan>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid)));
                        if (fibLines != null)
                        {
                            if (fibLines.Count() > 0)
                            {
                                FibonacciFan trigTool = fibLines.FirstOrDefault() as FibonacciFan;
                                if (trigTool != null)
                                {
                                    // The chosen tool holds an entry with the guid, so fibAlert
                                    // is that entry.
                                    var fibAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    fibAlert.TriggeredTime = triggeredTime;
                                    fibAlert.TriggeredLTP = LTP;
                                    // IsTriggered is set after the time and price, so an exception
                                    // in the log call below leaves all three values already
                                    // written.
                                    fibAlert.IsTriggered = true;
                                    // Reading data[11] throws when the array is shorter than
                                    // twelve elements. The entry is already updated by then, and
                                    // the catch only reports the error.
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {fibAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Fibonacci for updating Triggered LTP");
                        break;

                    case Constants.ToolType.TrendLine:
                        // As in UpdateTriggeredAlert, both trend-line types are searched among
                        // TTTrendLineNew tools. Here, though, a tool matches by holding an entry
                        // with the guid.
                        var tlLines = liTool.OfType<TTTrendLineNew>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid)));
                        if (tlLines != null)
                        {
                            if (tlLines.Count() > 0)
                            {
                                TTTrendLineNew trigTool = tlLines.FirstOrDefault() as TTTrendLineNew;
                                if (trigTool != null)
                                {
                                    var trendAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    trendAlert.TriggeredTime = triggeredTime;
                                    trendAlert.TriggeredLTP = LTP;
                                    trendAlert.IsTriggered = true;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {trendAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding TTTrendLine for updating Triggered LTP");
                        break;

                    case Constants.ToolType.TTTrendLine:
                        var ttLines = liTool.OfType<TTTrendLineNew>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid)));
                        if (ttLines != null)
                        {
                            if (ttLines.Count() > 0)
                            {
                                TTTrendLineNew trigTool = ttLines.FirstOrDefault() as TTTrendLineNew;
                                if (trigTool != null)
                                {
                                    var ttAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    ttAlert.TriggeredTime = triggeredTime;
                                    ttAlert.TriggeredLTP = LTP;
                                    ttAlert.IsTriggered = true;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {ttAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Zone Rectangle for updating Triggered LTP");
                        break;

                    case Constants.ToolType.HorizontalLine:
                        // Tools whose TradeAlert is null are filtered out before Any is called, so
                        // they cannot throw here.
                        var hlLines = liTool.OfType<HorizontalLineNew>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid)));
                        if (hlLines != null)
                        {
                            if (hlLines.Count() > 0)
                            {
                                HorizontalLineNew trigTool = hlLines.FirstOrDefault() as HorizontalLineNew;
                                if (trigTool != null)
                                {
                                    var hlAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    hlAlert.TriggeredTime = triggeredTime;
                                    hlAlert.TriggeredLTP = LTP;
                                    hlAlert.IsTriggered = true;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {hlAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding HorizontalLine for updating Triggered LTP");
                        break;

                    case Constants.ToolType.FibExtension:
                        // The filter result is put into a list so that liTool is scanned once for
                        // this case.
                        var fibExLines = liTool.OfType<FibonacciExtensionLineNew>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid))).ToList();
                        if (fibExLines != null)
                        {
                            if (fibExLines.Count() > 0)
                            {
                                FibonacciExtensionLineNew trigTool = fibExLines.FirstOrDefault() as FibonacciExtensionLineNew;
                                if (trigTool != null)
                                {
                                    var hlAlert = trigTool.TradeAlert.Where(w => w.AlertGuid.Equals(alertGuid)).FirstOrDefault();
                                    hlAlert.TriggeredTime = triggeredTime;
                                    // Setting IsTriggered before TriggeredLTP has the same result
                                    // as the other cases, since no step reads these properties in
                                    // between.
                                    hlAlert.IsTriggered = true;
                                    hlAlert.TriggeredLTP = LTP;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {hlAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Fibonacci Expansion for updating Triggered LTP");
                        break;

                    case Constants.ToolType.ZoneRectangle:
                    case Constants.ToolType.Rectangle:
                        // Rectangle and ZoneRectangle again share one lookup over ZoneRectangleNew
                        // tools, matched by entry guid.
                        var itZONE = liTool.OfType<ZoneRectangleNew>().Where(x => x.TradeAlert != null && x.TradeAlert.Any(w => w.AlertGuid.Equals(alertGuid)));
                        if (itZONE != null)
                        {
                            if (itZONE.Count() > 0)
                            {
                                // The first zone that holds an entry with the guid is used, and
                                // any later zones with it are not updated.
                                ZoneRectangleNew trigTool = itZONE.FirstOrDefault() as ZoneRectangleNew;
                                if (trigTool != null)
                                {
                                    // Unlike UpdateTriggeredAlert, the zone's entry with the
                                    // guid is updated.
                                    var ztAlert = trigTool.TradeAlert.First(w => w.AlertGuid.Equals(alertGuid));
                                    ztAlert.TriggeredTime = triggeredTime;
                                    ztAlert.TriggeredLTP = LTP;
                                    ztAlert.IsTriggered = true;
                                    GeneralEvents.Reference.RaiseEvent(@in: $"{Constants.TriggeredAlert} : {ztAlert.TriggeredLTP} , {Constants.Time} : {data[11]}");
                                }
                                break;
                            }
                        }
                        GeneralEvents.Reference.RaiseEvent(@in: "UpdateTriggeredAlert() -- Cannot find corresponding Zone Rectangle for updating Triggered LTP");
                        break;

                    // Unhandled tool types fall through silently, as in UpdateTriggeredAlert.
                    default: break;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.RaiseException($"{nameof(UpdateTriggeredAlert)} - {Constants.ExceptionForLatestToolHolder}", ex); }
        }
    }
}
