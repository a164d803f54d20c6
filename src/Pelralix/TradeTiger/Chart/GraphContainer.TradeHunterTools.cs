/*
 * Builds the chart tools for a trade call and loads open-interest feed rows into the chart.
 * GetTHCallsToolLists splits the call's target and stoploss strings into a date number and an
 * optional time, and maps each pair to a port through GetPortFromList. It then asks Tool_Factory
 * for three horizontal-line tools, adds a two-stroke tool, gathers the trade alerts that match
 * this chart, and passes tools and alerts to AddTradeHunterToolsForInstrument. The two
 * OnOISRDataUpdated overloads sort feed rows by date and add new dates to lstOISRStudyData, then
 * store the count in baa and pass the scrip list to axt. A timer callback redraws the graph.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Graph.GraphContainer.GetTHCallsToolLists TO Get  all the TH Calls in the single toollist
        /// </summary>
        /// <param name="thcall">Received THCallDetails</param>
        public List<ITool> GetTHCallsToolLists(Pelralix.TradeTiger.TradeHunter.THCallDetails thcall)
        {
            // lstTools is a field and is returned itself, so clearing it also empties any list a
            // caller kept from an earlier call; that list then refills with this call's tools.
            lstTools.Clear();
            try
            {
                // For a null call, the cleared and empty list is returned.
                if (thcall != null)
                {
                    int portNumber;
                    // The first space-separated token must parse as an int, and the second token,
                    // if any, becomes the start time; with no second token the time is empty. A
                    // parse failure jumps to the outer catch.
                    string[] target1Time = thcall.Target1.Split(' ');
                    string target1Date = target1Time[0];
                    string target1StartTime = (target1Time.Length > 1) ? target1Time[1] : "";
                    portNumber = this.GetPortFromList(int.Parse(target1Date), target1StartTime);
                    // The tool name joins a fixed prefix with the instrument code, and the date
                    // argument is today's exchange date formatted yyyyMMdd and converted to long.
                    // The target value is passed twice, and the start, middle and end styles come
                    // from the TradeHunterToolSettings singleton.
                    var TargetOneToolTheCalls = Tool_Factory.GetToolInstance("HorizonLine1" + GraphKey.InstrumentCode, Convert.ToInt64(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), GraphKey.InstrumentCode, "HorizonLine1" + GraphKey.InstrumentCode, false, true, thcall.Target1Value, portNumber, thcall.Target1Value, EnumDescConverter.GetEnumDescription(Pelralix.TradeTiger.Global.Source.Pelralix), target1Date, target1StartTime, true, Constants.ToolType.THTarget1Line, TradeHunterToolSettings.Instance.GetTarget1StartSetting(), TradeHunterToolSettings.Instance.GetTarget1MiddleSetting(), TradeHunterToolSettings.Instance.GetTarget1EndSetting(), string.Empty);


                    string[] target2Time = thcall.Target2.Split(' ');
                    string target2Date = target2Time[0];
                    string target2StartTime = (target2Time.Length > 1) ? target2Time[1] : "";
                    portNumber = this.GetPortFromList(int.Parse(target2Date), target2StartTime);
                    var TargetTwoToolTheCalls = Tool_Factory.GetToolInstance("HorizonLine2" + GraphKey.InstrumentCode, Convert.ToInt64(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), GraphKey.InstrumentCode, "HorizonLine2" + GraphKey.InstrumentCode, false, true, thcall.Target2Value, portNumber, thcall.Target2Value, EnumDescConverter.GetEnumDescription(Pelralix.TradeTiger.Global.Source.Pelralix), target2Date, target2StartTime, true, Constants.ToolType.THTarget2Line, TradeHunterToolSettings.Instance.GetTarget2StartSetting(), TradeHunterToolSettings.Instance.GetTarget2MiddleSetting(), TradeHunterToolSettings.Instance.GetTarget2EndSetting(), "");

                    string[] stoplossTime = thcall.Stoploss.Split(' ');
                    string stoplossdate = stoplossTime[0];
                    string stoplossStartTime = (stoplossTime.Length > 1) ? stoplossTime[1] : "";
                    portNumber = this.GetPortFromList(int.Parse(stoplossdate), stoplossStartTime);
                    // The stoploss value is cast to float in both places, while the target values
                    // are passed as they are.
                    var StoplossToolTheCalls = Tool_Factory.GetToolInstance("HorizonLine3" + GraphKey.InstrumentCode, Convert.ToInt64(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), GraphKey.InstrumentCode, "HorizonLine3" + GraphKey.InstrumentCode, false, true, (float)thcall.StoplossValue, portNumber, (float)thcall.StoplossValue, EnumDescConverter.GetEnumDescription(Pelralix.TradeTiger.Global.Source.Pelralix), stoplossdate, stoplossStartTime, true, Constants.ToolType.THStoplossLine, TradeHunterToolSettings.Instance.GetStoplossStartSetting(), TradeHunterToolSettings.Instance.GetStoplossMiddleSetting(), TradeHunterToolSettings.Instance.GetStoplossEndSetting(), "");
                    // The three lines are added only after all three are built, so a parse failure
                    // in any of the three strings returns an empty list.
                    lstTools.Add(TargetOneToolTheCalls);
                    lstTools.Add(TargetTwoToolTheCalls);
                    lstTools.Add(StoplossToolTheCalls);

                    // The Connected flag follows whether the user has access to the two-stroke
                    // tool module.
                    ITool toolCallPriceTheCall = this.GetTwoStrokeTool(thcall.ToTwoStrokeLine());
                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.TwoStrokeTool))
                        toolCallPriceTheCall.Connected = true;
                    else
                        toolCallPriceTheCall.Connected = false;
                    if (toolCallPriceTheCall != null)
                        lstTools.Add(toolCallPriceTheCall);


                    // Alert matching has its own try block, so a failure here still sends the
                    // tools to AddTradeHunterToolsForInstrument, along with any alerts gathered
                    // before the failure.
                    var listTahAlerts = new List<ITradeAlertNew>();
                    try
                    {
                        if (LatestToolHolder.liTool != null)
                        {
                            foreach (ITradeAlertNew item in LatestToolHolder.liTool)
                            {
                                foreach (AlertList alert in item.AlertsList)
                                {
                                    if (alert.SelectedGraph != null)
                                    {
                                        GraphKey graphKey = alert.SelectedGraph.GraphKey;
                                        // A single-instrument alert matches when its exchange, its
                                        // instrument code and the timeframe text all equal this
                                        // chart's. The break stops at the first matching entry, so
                                        // the alert is added once.
                                        if (!item.IsMultiScrip)
                                        {
                                            if (this.GraphKey.InstrumentExch == graphKey.InstrumentExch &&
                                            item.InstrumentCode == graphKey.InstrumentCode && this.TimeFrame.ToString() == alert.Timeframe)
                                            {
                                                listTahAlerts.Add(item);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A multi-instrument alert matches when the exchange
                                            // agrees, this instrument is in its code list and the
                                            // timeframe agrees. There is no break, so an alert
                                            // with several matching entries is added once for
                                            // each.
                                            if (this.GraphKey.InstrumentExch == graphKey.InstrumentExch)
                                            {
                                                if (item.InstrumentCodes.Contains(this.GraphKey.InstrumentCode))
                                                {
                                                    if (this.TimeFrame.ToString() == alert.Timeframe)
                                                    {
                                                        listTahAlerts.Add(item);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        // ArgumentException and all other exceptions are logged the same way, with
                        // the message and the full exception text.
                        GeneralEvents.Reference.GWrite(this, "GraphContainer.GetTHCallsToolLists Error :" + ex.Message + ", Handling:" + ex.ToString());
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.GWrite(this, "GraphContainer.GetTHCallsToolLists Error :" + ex.Message + ", Handling:" + ex.ToString());
                    }

                    // The tool list and the matched alerts go on together; an empty alert list is
                    // passed as it is.
                    this.AddTradeHunterToolsForInstrument(lstTools, listTahAlerts);
                }
            }
            catch (Exception ex)
            {
                // Any earlier failure is logged here, and lstTools is returned with whatever it
                // holds at that point.
                GeneralEvents.Reference.GWrite(this, "GraphContainer.GetTHCallsToolLists Error :" + ex.ToString());
            }
            return lstTools;
        }

        /// <summary>
        /// Data feed update callback processor
        /// </summary>
        /// <param name="scripList">Data container</param>
        public void OnOISRDataUpdated(DerScripMaster[] scripList)
        {
            try
            {
                // For a null or empty array, the method logs and returns without touching
                // lstOISRStudyData, baa or axt.
                if ((scripList == null) || (scripList.Count() == 0))
                {
                    GeneralEvents.Reference.GWriteInfo(this, "OISR data received from feed is null or count is zero!");
                    return;
                }
                GeneralEvents.Reference.GWriteInfo(this, "Loaded OISR data from " + scripList[0].Symbol + " with count: " + scripList[0].CommodityName);
                // After sorting, scripList[0] is the earliest row, and its CommodityName decides
                // which rows are kept.
                scripList = scripList.OrderBy((scrip) => scrip.Date).ToArray();
                foreach (DerScripMaster model in scripList)
                {
                    if (model.CommodityName == scripList[0].CommodityName)
                    {
                        var scrip = new ScripData(model.Close, model.OpenInt);
                        scrip.Symbol = model.Symbol;
                        if (lstOISRStudyData != null)
                        {
                            // A row is added only when no stored entry's ScripData.Date equals the
                            // row's Date. Entries already stored are kept, not replaced, so a
                            // repeated delivery adds nothing new.
                            if (lstOISRStudyData.Count(o => o.ScripData.Date == model.Date) == 0)
                                lstOISRStudyData.Add(new OISRStudyData(scrip, model.Change, model.OpenInt_Change));
                        }
                    }
                }
                // The array covers all of lstOISRStudyData, including entries kept from earlier
                // calls, not only this batch.
                var arrScrips = lstOISRStudyData.Select(o => o.ScripData).ToArray();
                GeneralEvents.Reference.GWriteInfo(this, "Loaded OISR data from " + scripList[0].Name + ", List of Data with count: " + arrScrips.Count());
                // baa gets the total entry count before axt receives the same entries as a list.
                baa = arrScrips.Length;
                axt(this, arrScrips.ToList());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "OnOISRDataUpdated Error :" + ex?.ToString());
            }
        }

        /// <summary>
        /// Data feed update callback processor
        /// </summary>
        /// <param name="scripList">Data container</param>
        public void OnOISRDataUpdated(CommScripMaster[] scripList)
        {
            try
            {
                // Commodity feed version: the flow is the same as for derivative rows, but rows
                // are grouped by Basename and the changes come from PriceChange and OpenIntChange.
                if ((scripList == null) || (scripList.Count() == 0))
                {
                    GeneralEvents.Reference.GWriteInfo(this, "OISR data received from feed is null or count is zero!");
                    return;
                }
                GeneralEvents.Reference.GWriteInfo(this, "Loaded OISR data from " + scripList[0].Symbol + " with count: " + scripList[0].Basename);
                // Sorting makes scripList[0] the earliest row, and its Basename selects the rows
                // to keep.
                scripList = scripList.OrderBy((scrip) => scrip.Date).ToArray();
                foreach (CommScripMaster model in scripList)
                {
                    if (model.Basename == scripList[0].Basename)
                    {
                        var scrip = new ScripData(model.Close, model.OpenInt);
                        scrip.Symbol = model.Symbol;
                        if (lstOISRStudyData != null)
                        {
                            // As in the derivative version, a date already present in
                            // lstOISRStudyData is skipped.
                            if (lstOISRStudyData.Count(o => o.ScripData.Date == model.Date) == 0)
                                lstOISRStudyData.Add(new OISRStudyData(scrip, model.PriceChange, model.OpenIntChange));
                        }
                    }
                }
                var arrScrips = lstOISRStudyData.Select(o => o.ScripData).ToArray();
                GeneralEvents.Reference.GWriteInfo(this, "Loaded OISR data from " + scripList[0].Name + ", List of Data with count: " + arrScrips.Count());
                // baa gets the total entry count, old and new, before the list is handed to axt.
                baa = arrScrips.Length;
                axt(this, arrScrips.ToList());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "OnOISRDataUpdated Error :" + ex?.ToString());
            }
        }

        private void OnRefreshTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread unless a
            // SynchronizingObject is set, so RefreshGraph may run off the UI thread.
            this.RefreshGraph();
        }
    }
}
