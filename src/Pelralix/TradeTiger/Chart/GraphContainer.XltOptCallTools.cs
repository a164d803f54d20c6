/*
 * Turns one XltOptCall record into chart tools for this graph and gathers the trade alerts that
 * fit the chart. GetXltOptCallToolLists refills the shared lstTools field in a fixed order:
 * horizontal markers for the DS max, DS min, optional target and second min points, then one zone
 * rectangle per zone detail built by DSZoneTools. It then scans LatestToolHolder.liTool for alerts
 * that match the chart's interval, period and user. Tools and alerts go together to
 * AssignToolsandTrades. Each point is placed by converting its timestamp into a bar index with
 * FindIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region GetXltOptCallToolLists
        /// <summary>
        /// Returns the shared lstTools instance, not a copy, so a later call clears and refills the
        /// list a caller already holds. When xltoptcall is null, the list comes back empty and
        /// AssignToolsandTrades is not called.
        /// </summary>
        public List<ITool> GetXltOptCallToolLists(XltOptCall xltoptcall)
        {
            // Clearing first keeps tools from a previous call out of the result.
            lstTools.Clear();
            try
            {
                if (xltoptcall != null)
                {

                    // The date is formatted with YORDateFormat and then read back as an integer,
                    // so that format must yield only digits or Convert.ToInt32 throws and the
                    // outer catch ends the build.
                    var DSMaxDate = xltoptcall.DSMaxDate.Date.ToString(Constants.YORDateFormat);
                    var DSMaxTime = xltoptcall.DSMaxDate.TimeOfDay.ToString();
                    var DSMaxDateStartIndex = this.FindIndex(Convert.ToInt32(DSMaxDate), DSMaxTime);

                    // dschk takes the second '#'-separated segment of DSStrategy. For "A#B#C" it
                    // is "B", and it stays empty when there is no '#'. Only the max-date tool
                    // receives it.
                    char[] dschkArr = new char[] { '#' };

                    string dschk = string.Empty;

                    if (xltoptcall.DSStrategy.Split(dschkArr).Length > 1)
                    {
                        dschk = xltoptcall.DSStrategy.Split(dschkArr).ElementAt(1);
                    }

                    // A DSMax value with a hyphen uses only the text before the first hyphen, so
                    // "105.5-110" places the marker at 105.5. The same value is passed as both
                    // prices of the marker. This tool uses the primary colour set, while the min
                    // and target tools use the line colours.
                    Target1New tlMaxDate = new Target1New("DSMaxDateTools" + "-" + this.GraphKey.UserId, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), this.GraphKey.UserId, "DSMaxDateTools" + "-" + this.GraphKey.UserId, false, true, float.Parse(xltoptcall.DSMax.Contains('-') ? xltoptcall.DSMax.Split("-".ToCharArray())[0] : xltoptcall.DSMax), DSMaxDateStartIndex, float.Parse(xltoptcall.DSMax.Contains("-") ? xltoptcall.DSMax.Split("-".ToCharArray())[0] : xltoptcall.DSMax), "StrategyLabel", DSMaxDate, DSMaxTime, true, Constants.ToolType.XltDSMaxDate, ToolParent.GetInstance().colour, ToolParent.GetInstance().gradColourBegin, ToolParent.GetInstance().gradColourEnd, dschk);


                    lstTools.Add(tlMaxDate);

                    var DSMinDate = xltoptcall.DSMinDate.Date.ToString(Constants.YORDateFormat);
                    var DSMinTime = xltoptcall.DSMinDate.TimeOfDay.ToString();
                    var DSMinDateStartIndex = this.FindIndex(Convert.ToInt32(DSMinDate), DSMinTime);



                    Target1New tldMinDate = new Target1New("DSMinDateTools" + "-" + this.GraphKey.UserId, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), this.GraphKey.UserId, "DSMinDateTools" + "-" + this.GraphKey.UserId, false, true, (float)Convert.ToDouble(xltoptcall.DSMin), DSMinDateStartIndex, (float)Convert.ToDouble(xltoptcall.DSMin), "StrategyLabel", DSMinDate, DSMinTime, true, Constants.ToolType.XltDSMinDate, ToolParent.GetInstance().lineColour, ToolParent.GetInstance().lineGradColourBegin, ToolParent.GetInstance().lineGradColourEnd, "");

                    lstTools.Add(tldMinDate);

                    // The target marker is added only when DSTgt has a value, so the result holds
                    // three or four markers before the zones.
                    if (xltoptcall.DSTgt != null)
                    {
                        var DSTgtDate = xltoptcall.DSTgt.Value.Date.ToString(Constants.YORDateFormat);
                        var DSTGTTime = xltoptcall.DSTgt.Value.TimeOfDay.ToString();
                        var DSTgtDateStartIndex = this.FindIndex(Convert.ToInt32(DSTgtDate), DSTGTTime);

                        Target1New tldTgtDate = new Target1New("DSTgtDateTools" + "-" + this.GraphKey.UserId, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), this.GraphKey.UserId, "DSTgtDateTools" + "-" + this.GraphKey.UserId, false, true, (float)Convert.ToDouble(xltoptcall.DSTgtAbs), DSTgtDateStartIndex, (float)Convert.ToDouble(xltoptcall.DSTgtAbs), "StrategyLabel", DSTgtDate, DSTGTTime, true, Constants.ToolType.XltDSTgtDate, ToolParent.GetInstance().lineColour, ToolParent.GetInstance().lineGradColourBegin, ToolParent.GetInstance().lineGradColourEnd, "");

                        lstTools.Add(tldTgtDate);
                    }

                    // The second minimum uses the secondary colour set, which keeps it apart from
                    // the first minimum drawn with line colours.
                    var DSMinDate1 = xltoptcall.DSMinDate1.Date.ToString(Constants.YORDateFormat);
                    var DSMinDate1Time = xltoptcall.DSMinDate1.TimeOfDay.ToString();
                    var DSMinDate1StartIndex = this.FindIndex(Convert.ToInt32(DSMinDate1), DSMinDate1Time);

                    Target1New tldMinDate1 = new Target1New("DSMinDate1" + "-" + this.GraphKey.UserId, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), this.GraphKey.UserId, "DSMinDate1" + "-" + this.GraphKey.UserId, false, true, (float)Convert.ToDouble(xltoptcall.DSMin1), DSMinDate1StartIndex, (float)Convert.ToDouble(xltoptcall.DSMin1), "StrategyLabel", DSMinDate1, DSMinDate1Time, true, Constants.ToolType.XltDSMinDate1, ToolParent.GetInstance().secondaryColour, ToolParent.GetInstance().secondaryGradColourBegin, ToolParent.GetInstance().secondaryGradColourEnd, "");


                    lstTools.Add(tldMinDate1);




                    // DSZoneTools returns null for detail rows with BuySell 2, and those rows add
                    // no tool.
                    for (int i = 0; i < xltoptcall.DSZoneDetails.Count; i++)
                    {
                        var tlZone = DSZoneTools(xltoptcall.DSZoneDetails.ElementAt(i));
                        if (tlZone != null)
                            lstTools.Add(tlZone);
                    }

                    // The alert scan has its own try block, so a failure there is reported and the
                    // alerts matched so far are still passed on with the finished tool list.
                    List<ITradeAlertNew> lstTradeAlertNew = new List<ITradeAlertNew>();

                    try
                    {
                        if (LatestToolHolder.liTool != null)
                        {
                            foreach (ITradeAlertNew trdAlert in LatestToolHolder.liTool)
                            {

                                foreach (AlertList trdAlertLists in trdAlert.AlertLists)
                                {
                                    if (trdAlertLists.lstGraphkeys != null)
                                    {
                                        // Only the first graph key of each alert list is compared.
                                        // Lists whose key collection is null or empty are skipped.
                                        GraphKey graphKey = trdAlertLists.lstGraphkeys.FirstOrDefault();
                                        if (graphKey == null)
                                            continue;
                                        if (!trdAlert.IsSymbolEmpty)
                                        {
                                            // An alert with a symbol must match the chart's
                                            // interval, be owned by the key's user and share the
                                            // chart's interval period text.
                                            if (GraphKey.Interval == graphKey.Interval && trdAlert.UserId == graphKey.UserId && IntervalPeriod.ToString() == trdAlertLists.IntervalPeriod)
                                            {
                                                lstTradeAlertNew.Add(trdAlert);
                                                // Leaving the inner loop on the first matching list
                                                // adds each alert at most once.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // An alert without a symbol matches on interval,
                                            // period and membership of the chart user in UserIds.
                                            // The break stops it from being added again for its
                                            // other lists.
                                            if (GraphKey.Interval == graphKey.Interval)

                                            {
                                                if (trdAlert.UserIds.Contains(GraphKey.UserId))
                                                {
                                                    if (IntervalPeriod.ToString() == trdAlertLists.IntervalPeriod)

                                                    {
                                                        lstTradeAlertNew.Add(trdAlert);
                                                        break;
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
                        GeneralEvents.Reference.ReportPError(this, "Exception in list" + ex.Message + "||" + ex.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.ReportPError(this, "Exception in list" + ex.Message + "||" + ex.StackTrace);
                    }
                    // Runs only when every tool built without an exception, because any throw
                    // above jumps to the outer catch.
                    AssignToolsandTrades(lstTools, lstTradeAlertNew);
                }



            }
            catch (Exception ex)
            {
                // After a failure the method still returns lstTools, holding the tools added
                // before the throw.
                GeneralEvents.Reference.ReportPError(this, "Error in DrawXltOptCallTools :" + ex.StackTrace);
            }
            return lstTools;
        }

        /// <summary>
        /// Builds one zone rectangle from a zone detail, spanning the bars at DSDate and Dt between
        /// Price1 and Price2. Each call raises the QuantityVal field by one. On an exception it
        /// returns the object built so far, or the default instance created at the start.
        /// </summary>
        private ITool DSZoneTools(XltOptDSZoneDetail xltoptdszone)
        {

            if (xltoptdszone.BuySell == 2)
                return null;
            // Starting with a default instance means the catch never returns null, so the caller
            // adds even a half-built zone.
            ZoneRectangleNew ZoneTools = new ZoneRectangleNew();
            try
            {
                string BuySell = string.Empty;

                // With a quantity the label is "Qty-ScripCode-BuySell", so Qty 50, ScripCode 1234
                // and BuySell 1 give "50-1234-1". A zero quantity falls back to BUY with the
                // running QuantityVal.
                if (xltoptdszone.Qty != 0)
                    BuySell = xltoptdszone.Qty + "-" + xltoptdszone.ScripCode + "-" + xltoptdszone.BuySell;
                else
                    BuySell = Constants.BUY + "-" + this.QuantityVal;

                var DSDateTime = xltoptdszone.DSDate.Date.ToString(Constants.YORDateFormat);
                var DSDateTimeTime = xltoptdszone.DSDate.TimeOfDay.ToString();
                // Start index of the zone, taken from DSDate. The end index below comes from Dt.
                var DSDateTimeStartIndex = this.FindIndex(Convert.ToInt32(DSDateTime), DSDateTimeTime);

                var DSDtTime = xltoptdszone.Dt.Date.ToString(Constants.YORDateFormat);
                var DSDtTimeTime = xltoptdszone.Dt.TimeOfDay.ToString();
                var DSDtTimeStartIndex = this.FindIndex(Convert.ToInt32(DSDtTime), DSDtTimeTime);

                string frequency = xltoptdszone.Freq.ToString();
                string frequencypart1 = string.Empty;
                string frequencypart2 = string.Empty;
                // "5-Min" splits into "5" and "Min". A name defined in DailyIntervals fills both
                // parts with the same text. Any other value keeps its text before a hyphen as the
                // first part and BlankSpace as the second.
                if (frequency.Count() > 1 && frequency.Contains('-'))
                {
                    frequencypart1 = frequency.Split('-').ElementAt(0);
                    frequencypart2 = frequency.Split('-').ElementAt(1);
                }
                else if (Enum.IsDefined(typeof(Constants.DailyIntervals), frequency))
                {

                    frequencypart1 = frequency;
                    frequencypart2 = frequency;
                }
                else
                {
                    frequencypart1 = frequency.Split('-').ElementAt(0);
                    frequencypart2 = Constants.BlankSpace;
                }

                // Zones whose interval equals XltToolType get the dsZoneList styles and a
                // "DSZone-" name, with frequencypart2 in the third argument. All other zones get
                // the dsDtaList styles and an XltDSZone name, with the chart user in that
                // argument.
                if (xltoptdszone.Interval == Constants.XltToolType)
                {
                    // The height in price is Convert.ToInt32(Price1 - Price2), which rounds to the
                    // nearest integer with ties to even, so 105.6 - 100.2 = 5.4 gives 5. The pixel
                    // height is the difference of GetYvalue at the start and end bars.
                    ZoneTools = new ZoneRectangleNew(BuySell, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), frequencypart2, "DSZone-" + (this.zoneVal + 1), ToolParent.GetInstance().dsZoneList1, ToolParent.GetInstance().dsZoneList2, ToolParent.GetInstance().dsZoneList3, true, DSDateTimeStartIndex, DSDtTimeStartIndex, xltoptdszone.Price1, xltoptdszone.Price2, "StrategyLabel", frequencypart1, frequencypart2, Convert.ToInt32(xltoptdszone.Price1 - xltoptdszone.Price2), Convert.ToInt32(this.GetYvalue(DSDateTimeStartIndex) - this.GetYvalue(DSDtTimeStartIndex)), DSDateTimeTime, DSDtTimeTime, DSDateTime, DSDtTime, ToolParent.GetInstance().dsZoneList4, ToolParent.GetInstance().dsZoneList5, ToolParent.GetInstance().dsZoneList6, ToolParent.GetInstance().dsZoneList7, ToolParent.GetInstance().dsZoneList8, ToolParent.GetInstance().dsZoneList9, ToolParent.GetInstance().dsZoneList10, false, ToolParent.GetInstance().dsZoneList11, DSDateTimeStartIndex, DSDtTimeStartIndex, xltoptdszone.Price1, xltoptdszone.Price2, DSDateTime, DSDtTime, DSDateTimeTime, DSDtTimeTime, this.IntervalPeriod.ToString(), false, Constants.BlankSpace, Constants.BlankSpace, true);
                    ZoneTools.LineList = new List<string> { ZoneTools.ParentUserId };
                    ZoneTools.LabelText = "StrategyLabel";
                    // QuantityVal rises after every zone, even when the detail carried its own
                    // quantity. With QuantityVal at 3, a zero-quantity zone is labelled BUY-3 and
                    // the next one BUY-4.
                    this.QuantityVal = QuantityVal + 1;
                }
                else
                {
                    ZoneTools = new ZoneRectangleNew(BuySell, long.Parse(Constants.ExchangeTime.Date.ToString(Constants.YORDateFormat)), GraphKey.UserId, Constants.XltDSZone + (this.zoneValNew + 1), ToolParent.GetInstance().dsDtaList1, ToolParent.GetInstance().dsDtaList2, ToolParent.GetInstance().dsDtaList3, true, DSDateTimeStartIndex, DSDtTimeStartIndex, xltoptdszone.Price1, xltoptdszone.Price2, "StrategyLabel", frequencypart1, frequencypart2, Convert.ToInt32(xltoptdszone.Price1 - xltoptdszone.Price2), Convert.ToInt32(this.GetYvalue(DSDateTimeStartIndex) - this.GetYvalue(DSDtTimeStartIndex)), DSDateTimeTime, DSDtTimeTime, DSDateTime, DSDtTime, ToolParent.GetInstance().dsDtaList4, ToolParent.GetInstance().dsDtaList5, ToolParent.GetInstance().dsDtaList6, ToolParent.GetInstance().dsDtaList7, ToolParent.GetInstance().dsDtaList8, ToolParent.GetInstance().dsDtaList9, ToolParent.GetInstance().dsDtaList10, false, ToolParent.GetInstance().dsDtaList11, DSDateTimeStartIndex, DSDtTimeStartIndex, xltoptdszone.Price1, xltoptdszone.Price2, DSDateTime, DSDtTime, DSDateTimeTime, DSDtTimeTime, this.IntervalPeriod.ToString(), false, Constants.BlankSpace, Constants.BlankSpace, true);
                    ZoneTools.LineList = new List<string> { ZoneTools.ParentUserId };
                    ZoneTools.LabelText = "StrategyLabel";
                    this.QuantityVal = QuantityVal + 1;
                }

                // Both the chart user and the parent user end up in Users, and the Contains checks
                // keep either from being added twice.
                if (!ZoneTools.Users.Contains(GraphKey.UserId))
                {
                    ZoneTools.Users.Add(GraphKey.UserId);
                }
                if (!ZoneTools.Users.Contains(ZoneTools.ParentUserId))
                {
                    ZoneTools.Users.Add(ZoneTools.ParentUserId);
                }
                return ZoneTools;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportPError(this, "Exception in " + ex.StackTrace);
                // Returns the same object after reporting the error, so the caller cannot tell a
                // failed zone from a complete one.
                return ZoneTools;
            }
        }
        #endregion
    }
}
