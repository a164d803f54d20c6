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
    public partial class GraphContainer
    {
        /// <summary>
        /// Graph.GraphContainer.GetTHLevelToolLists TO Get  all the TH Level in the single toollist
        /// </summary>
        /// <param name="Zoneitem">Received ZoneDataItem </param>
        public List<ITool> GetTHLevelToolLists(Pelralix.TradeTiger.TradeHunter.ZoneDataItem Zoneitem)
        {
            try
            {
                // lstTools is cleared only when an item is given. With null, the previous contents
                // are returned unchanged.
                if (Zoneitem != null)
                {
                    lstTools.Clear();
                    for (int i = 0; i < Zoneitem.zoneList.Count(); i++)
                    {
                        if (Zoneitem.zoneList[i] != null)
                        {
                            // A zone that yields a null tool is skipped.
                            ITool toolZoneTH = GetToolForZone(Zoneitem.zoneList[i]);
                            if(toolZoneTH != null)
                                lstTools.Add(toolZoneTH);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "GraphContainer.GetTHLevelToolLists Error :" + ex.ToString());
            }
            return lstTools;
        }

        /// <summary>
        /// Graph.GraphContainer.GetToolForZone To Get Single Tool for Zone
        /// </summary>
        /// <param name="p">Received THZoneDetails </param>
        private ITool GetToolForZone(Pelralix.TradeTiger.TradeHunter.THZoneDetails p)
        {
            // If a later step throws, this default instance is still returned. The caller adds it,
            // because it is not null.
            ZoneRectangleNew ret = new ZoneRectangleNew();
            try
            {
                string timeToDisplay = string.Empty;

                // A zone with no TH time code gets an "IP(" label built from the running tool
                // number.
                if (p.THTimeCode != 0)
                {
                    timeToDisplay = p.THTimeCode + "-" + p.TimeCode + "-" + p.IsClearedPartially;
                }
                else
                {

                    timeToDisplay = "IP(" + this.TradeHunteToolNo;
                }

                // This swap ensures EntryPrice >= StoplossPrice. It changes the caller's zone
                // object. For example, entry 95 and stop 100 become entry 100 and stop 95.
                if (p.EntryPrice < p.StoplossPrice)
                {
                    var entry = p.EntryPrice;
                    p.EntryPrice = p.StoplossPrice;
                    p.StoplossPrice = entry;
                }
                string entryTime = p.EntryTime.ToString("yyyyMMdd");
                string strEntryTime = string.IsNullOrEmpty(p.EntryStartTime) ? string.Empty : p.EntryStartTime.ToString();
                // EntryTime and StoplossTime are dates: the bar lookup reads them as yyyyMMdd numbers.
                int portNoEntryTime = this.GetPortFromList(int.Parse(entryTime), strEntryTime);
                string stopLossTime = p.StoplossTime.ToString("yyyyMMdd");
                string strStoplosstime = string.IsNullOrEmpty(p.StoplossStartTime) ? string.Empty : p.StoplossStartTime.ToString();
                int portNoStopLossTime = this.GetPortFromList(int.Parse(stopLossTime), strStoplosstime);

                string timeCodeName = Pelralix.TradeTiger.TradeHunter.TimeCodeMaster.Instance.GetTimeCodeName(p.TimeCode);
                string nextTimeFrame = Pelralix.TradeTiger.TradeHunter.TimeCodeMaster.Instance.GetNextTimeFrame(p.TimeCode);
                string timeFrameName = UtilityTool.ToTimeFrameName(timeCodeName);
                string fromTimeFrame = string.Empty;
                string toTimeFrame = string.Empty;
                // A name like "a-b" gives from "a" to "b". A daily interval uses the same value
                // for both ends. Otherwise the next timeframe is used as the end, or an empty
                // string if there is none.
                if (timeFrameName.Length > 1 && timeFrameName.Contains('-'))
                {
                    fromTimeFrame = timeFrameName.Split('-').ElementAt(0);
                    toTimeFrame = timeFrameName.Split('-').ElementAt(1);
                }
                else if (Enum.IsDefined(typeof(Constants.DailyIntervals), timeFrameName))
                {
                    fromTimeFrame = timeFrameName;
                    toTimeFrame = timeFrameName;
                }
                else if (nextTimeFrame != null)
                {
                    fromTimeFrame = timeFrameName.Split('-').ElementAt(0);
                    toTimeFrame = nextTimeFrame;
                }
                else
                {
                    fromTimeFrame = timeFrameName.Split('-').ElementAt(0);
                    toTimeFrame = "";
                }

                // A zone counts as indicative by either its type name or its type code 1.
                if (p.ZoneType == Pelralix.TradeTiger.TradeHunter.eTHZoneType.IndicativePriceZone.ToString() || p.ZoneTypeCode == 1)
                {
                    // The indicative zone passes toTimeFrame as its third argument and takes the
                    // chart's zone style. The zone name uses the current indicative count plus
                    // one. The height is |entry - stop|, for example |100 - 95| = 5.
                    ret = new ZoneRectangleNew(timeToDisplay, Convert.ToInt64(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), toTimeFrame, "IndicativeZone" + (this.GetIndicativeZoneCount() + 1), false, string.Empty, null, true, portNoEntryTime, portNoStopLossTime, p.EntryPrice, p.StoplossPrice, Constants.ToolType.THIndicativeZoneRectangle.ToString(), fromTimeFrame, toTimeFrame, Math.Abs(p.EntryPrice - p.StoplossPrice), Math.Abs(this.GetPriceUnit(portNoEntryTime) - this.GetPriceUnit(portNoStopLossTime)), strEntryTime, strStoplosstime, entryTime, stopLossTime, ZoneTool.ZoneOpacity, ZoneTool.ZoneRightExtn, ZoneTool.ToolColor, ZoneTool.zBorderStyle, ZoneTool.zBorderThickness, ZoneTool.zBorderColor, ZoneTool.WithBorder, false, ZoneTool.ZoneSnap2Price, portNoEntryTime, portNoStopLossTime, p.EntryPrice, p.StoplossPrice, entryTime, stopLossTime, strEntryTime, strStoplosstime, this.GraphKey.Interval, false, "", "", true);
                    // The tool lists itself as its only linked tool.
                    ret.LinkedToolIds = new List<string> { ret.Name };
                    ret.Source = EnumToDescriptionConverter.GetEnumDescription(Pelralix.TradeTiger.Global.Source.Pelralix);
                    // The counter moves on so the next "IP(" label gets a new number.
                    this.TradeHunteToolNo++;
                }
                else
                {
                    // A normal zone passes the scrip code as its third argument and takes the
                    // same zone style.
                    ret = new ZoneRectangleNew(timeToDisplay, Convert.ToInt64(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), this.GraphKey.ScripCode, "Zone" + (this.GetZoneCount() + 1), false, string.Empty, null, true, portNoEntryTime, portNoStopLossTime, p.EntryPrice, p.StoplossPrice, Constants.ToolType.THZoneRectangle.ToString(), fromTimeFrame, toTimeFrame, Math.Abs(p.EntryPrice - p.StoplossPrice), Math.Abs(this.GetPriceUnit(portNoEntryTime) - this.GetPriceUnit(portNoStopLossTime)), strEntryTime, strStoplosstime, entryTime, stopLossTime, ZoneTool.ZoneOpacity, ZoneTool.ZoneRightExtn, ZoneTool.ToolColor, ZoneTool.zBorderStyle, ZoneTool.zBorderThickness, ZoneTool.zBorderColor, ZoneTool.WithBorder, false, ZoneTool.ZoneSnap2Price, portNoEntryTime, portNoStopLossTime, p.EntryPrice, p.StoplossPrice, entryTime, stopLossTime, strEntryTime, strStoplosstime, this.GraphKey.Interval, false, "", "", true);

                    ret.LinkedToolIds = new List<string> { ret.Name };
                    ret.Source = EnumToDescriptionConverter.GetEnumDescription(Pelralix.TradeTiger.Global.Source.Pelralix);
                    this.TradeHunteToolNo++;

                }
                // The checks keep the scrip code and tool name from being added twice to
                // AlertIDsList.
                if (!ret.AlertIDsList.Contains(this.GraphKey.ScripCode))
                    ret.AlertIDsList.Add(this.GraphKey.ScripCode);
                if (!ret.AlertIDsList.Contains(ret.Name))
                    ret.AlertIDsList.Add(ret.Name);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "GraphContainer.GetToolForZone Error :" + ex.ToString());
            }
            return ret;

        }
    }
}
