/*
 * Keeps delivery data and trending open-interest data for the chart's instrument and turns them
 * into study results and redraws. FillFundamentalData appends incoming delivery records to avo,
 * passes them to ChartDataManager and copies them to lstdpGraphMaster. It then runs DeliveryQty on
 * the calling thread and queues ComputeDeliveryPercentage on the thread pool, depending on which
 * menu items are checked. FetchTrendingOIData builds one key from exchange, scrip, expiry and
 * scrip list and shares it across aws, awj and awt; on a cache miss it fills aws from the binary
 * file read by RetrieveTrendingOIData. Below these sit small predicates and UI helpers that
 * compare tools, time frames and zones with BaseKey.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using ActiproSoftware.Windows.Controls.Docking;
using System.Threading;
using DevExpress.Xpf.Grid;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.DataModel;
using static Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Adds lstdp to avo and redraws the delivery studies; a null lstdp makes ToList or
        /// AddRange throw ArgumentNullException, which the first handler traces, and nothing is
        /// drawn.
        /// </summary>
        public void FillFundamentalData(List<Pelralix.TradeTiger.Global.DeliveryPercentageGraphMaster> lstdp, Pelralix.TradeTiger.Global.Constants.StudyType type)
        {
            try
            {
                // The first call copies lstdp into a new list; later calls append to it, so
                // records from every call stay in avo and nothing removes duplicates.
                if (avo == null)
                    avo = lstdp.ToList();
                else
                    avo.AddRange(lstdp);
                // With no bars, or on the fifteen-second time frame, the records are kept in avo
                // but not pushed to ChartDataManager, copied to lstdpGraphMaster or drawn.
                if (MainGraph.ChartData.Items.Count == 0 || MainGraph.TimeFrame.Equals(ChartTimeFrames.FifteenSecond))
                    return;
                // The key is exchange followed by scrip, the same key DeliveryQty passes to
                // GetMasterDetails when avo is null.
                ChartDataManager.Instance.FillGraphIndicatorData(BaseKey.Exchange + BaseKey.Scrip, Pelralix.TradeTiger.Global.Constants.GraphDataType.DEL, type, avo);
                lstdpGraphMaster.AddRange(avo);
                // DeliveryQty finishes before the redraw below starts. DelPercentage only queues
                // its work, so the percentage study may be computed after that redraw has begun.
                if (mnuGraph_DeliveryQuantity.Checked)
                    DeliveryQty();
                if (mnuGraph_DeliveryPercentage.Checked)
                    DelPercentage();
                // These steps run even when neither menu item is checked, so any new records still
                // cause a repaint.
                RedrawGraph = true;
                StopChartAnimation();
                StartRenderTimer();
                RefreshTick();
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.Trace(this, "[Chart : FillFundamentalData]" + ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "[Chart : FillFundamentalData]" + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Only the queuing call sits inside these handlers. Exceptions thrown inside
        /// ComputeDeliveryPercentage happen on the pool thread and are not caught here. The work
        /// item gets a null state.
        /// </summary>
        void DelPercentage()
        {
            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(ComputeDeliveryPercentage));
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.Trace(null, "[FormatGraphNodes : DelPercentage]" + ex.Message + " : " + ex.StackTrace);
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.Trace(null, "[FormatGraphNodes : DelPercentage]" + ex.Message + " : " + ex.StackTrace);
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.Trace(null, "[FormatGraphNodes : DelPercentage]" + ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(null, "[FormatGraphNodes : DelPercentage]" + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Rebuilds the delivery-quantity study from avo, pairing each chart bar with one avo
        /// record and then writing the results back into lstdpGraphMaster.
        /// </summary>
        void DeliveryQty()
        {
            try
            {
                // When avo was never filled it is loaded from ChartDataManager. If nothing is
                // cached, the method asks the server for data from Constants.DATETIME_DATESTRING
                // up to the current ExchangeTime in DATE_FORMAT, then returns without touching the
                // study.
                if (avo == null)
                {
                    avo = ChartDataManager.Instance.GetMasterDetails(BaseKey.Exchange + BaseKey.Scrip,
                                GraphDataType.DEL, Pelralix.TradeTiger.Global.Constants.StudyType.DeliveryQuantity, false);
                    if (avo == null || avo.Count == 0)
                    {
                        ChartDataManager.Instance.RequestFundamentalData(Pelralix.TradeTiger.Global.Constants.StudyType.DeliveryQuantity, BaseKey.Exchange, BaseKey.Scrip,
                                Constants.DATETIME_DATESTRING, Constants.ExchangeTime.ToString(Constants.DATE_FORMAT), string.Empty, string.Empty, string.Empty);
                        return;
                    }
                }
                // Only the pair whose trimmed key equals DELIVERY_QUANTITY is processed. The
                // indexer on the next line throws KeyNotFoundException when that entry is absent,
                // which the outer handler traces.
                foreach (KeyValuePair<string, GraphDesigner> pair in this.graphInstContainer)
                {
                    IStudy indicatorInstance = this.graphInstContainer[Pelralix.TradeTiger.Global.Constants.DELIVERY_QUANTITY.ToString()].Param as IStudy;
                    if (indicatorInstance != null)
                    {
                        if (String.Equals(pair.Key.Trim(), Pelralix.TradeTiger.Global.Constants.DELIVERY_QUANTITY.ToString()))
                        {
                            // If lstdpGraphMaster is empty, the study is attached first and then
                            // rebuilt. Otherwise it is rebuilt only when it already has ResultData
                            // and MainGraph is set. Both paths produce the same per-bar results.
                            if (lstdpGraphMaster.Count == 0)
                            {
                                AttachDeliveryQuantity(indicatorInstance, false);
                                if (indicatorInstance.ResultData != null)
                                {
                                    // The buffer is loaded from the chart's current bars, so the
                                    // Select below makes exactly one result per bar.
                                    indicatorInstance.SetDataBuffer(MainGraph.ChartData.Items);
                                    // cntr pairs the n-th chart bar with the n-th avo entry by
                                    // position, not by date, so avo must be in the same order as
                                    // the bars; bars past the end of a shorter avo get empty
                                    // fields.
                                    int cntr = 0;
                                    // Each Result is delqty and delper joined by COMMA.
                                    // Convert.ToString of a null decimal? gives an empty string,
                                    // so a bar past the end of avo gets only the separator.
                                    IndicatorHelper.SetStudyData(indicatorInstance.ResultData, "DeliveryQuantity", Enumerable.ToList
                                    (Enumerable.Select(Enumerable.ToList(indicatorInstance.DataBuffer), (GraphDataItem tempraw) =>
                                    {
                                        // idvalue is called with true for the quantity and false
                                        // for the percentage. A null DeliveryQty on the paired
                                        // record throws InvalidOperationException, which aborts
                                        // the whole rebuild.
                                        decimal? delqty = avo.Count > cntr ? idvalue(tempraw, avo[cntr].DeliveryQty.Value, avo[cntr].DOP, true) : null;
                                        decimal? delper = avo.Count > cntr ? idvalue(tempraw, avo[cntr].DeliveryQty.Value, avo[cntr].DOP, false) : null;
                                        // Only with the study's RefreshGraph meta flag set: a
                                        // record with zero volume forces delper to 0. Otherwise,
                                        // the last-candle update runs when the bar and the record
                                        // are less than one whole day apart. For example, a bar at
                                        // 10:00 and a trading date of 00:00 on the same day give
                                        // Days 0.
                                        if (Convert.ToBoolean(indicatorInstance.Meta["RefreshGraph"]))
                                            if (avo.Count > cntr && avo[cntr].Volume == 0)
                                            {
                                                delper = 0;
                                            }
                                            else
                                                if (avo.Count > cntr && Math.Abs(Convert.ToDateTime(tempraw.TimeValue).Subtract(Convert.ToDateTime(avo[cntr].TradingDate)).Days) <= 0)
                                                {
                                                    if (MainGraph.ChartData.Items.Count > 0)
                                                    {
                                                        Pelralix.TradeTiger.Indicators.UpdateLastCandleDataVolume.UpdateLastCandleData
                                                            (indicatorInstance, avo[cntr].DeliveryQty.Value, avo[cntr].DOP,
                                                            avo[cntr].Volume.Value, string.Empty, string.Empty, "1", false, true, false, false, "");
                                                    }
                                                    else
                                                    {
                                                        Pelralix.TradeTiger.Indicators.UpdateLastCandleDataVolume.UpdateLastCandleData
                                                            (indicatorInstance, avo[cntr].DeliveryQty.Value, avo[cntr].DOP,
                                                            avo[cntr].Volume.Value, string.Empty, string.Empty, "1", false, true, false, false, "");
                                                    }
                                                }
                                        // cntr advances inside the lambda, which works because
                                        // ToList runs the lambda once per bar in order.
                                        // Enumerating the projection again would continue from the
                                        // old counter.
                                        cntr++;
                                        return new ResultData
                                        {
                                            Date = tempraw.TimeValue,
                                            Result = (Convert.ToString(delqty) + COMMA + Convert.ToString(delper))
                                        };
                                    })));
                                    // For each stored record, Find picks the first result whose
                                    // BarTime is less than one whole day from TradingDate, because
                                    // TimeSpan.Days truncates. A TradingDate of 00:00 therefore
                                    // also matches a bar at 15:30 the previous day (8.5 hours). A
                                    // null from idvalue stores 0.
                                    foreach (DeliveryPercentageGraphMaster del in lstdpGraphMaster)
                                        del.DeliveryQty =
                                            (
                                                (idvalue(indicatorInstance.ResultData.Find(temp => (del.TradingDate.Subtract(temp.BarTime).Days == 0)),
                                                    Convert.ToInt64(del.DeliveryQty.Value), del.DOP, true) == null) ? 0 : Convert.ToInt64(idvalue
                                                (indicatorInstance.ResultData.Find(temp => (del.TradingDate.Subtract(temp.BarTime).Days == 0)), Convert.ToInt64(del.DeliveryQty.Value), del.DOP, true))
                                            );
                                }
                            }
                            else if (indicatorInstance.ResultData != null)
                            {
                                if (MainGraph != null)
                                {
                                    indicatorInstance.SetDataBuffer(MainGraph.ChartData.Items);
                                    // Same bar pairing and write-back as the branch above, used
                                    // when lstdpGraphMaster already has records and the study is
                                    // already attached.
                                    int cntr = 0;
                                    IndicatorHelper.SetStudyData(indicatorInstance.ResultData, "DeliveryQuantity", Enumerable.ToList(Enumerable.Select(Enumerable.ToList(indicatorInstance.DataBuffer),
                                    (GraphDataItem tempraw) =>
                                    {
                                        decimal? delqty = avo.Count > cntr ? idvalue(tempraw, avo[cntr].DeliveryQty.Value, avo[cntr].DOP, true) : null;
                                        decimal? delper = avo.Count > cntr ? idvalue(tempraw, avo[cntr].DeliveryQty.Value, avo[cntr].DOP, false) : null;
                                        if (Convert.ToBoolean(indicatorInstance.Meta["RefreshGraph"]))
                                            if (avo.Count > cntr && avo[cntr].Volume == 0)
                                            {
                                                delper = 0;
                                            }
                                            else
                                                if (avo.Count > cntr && Math.Abs(Convert.ToDateTime(tempraw.TimeValue).Subtract(Convert.ToDateTime(avo[cntr].TradingDate)).Days) <= 0)
                                                {
                                                    if (MainGraph.ChartData.Items.Count > 0)
                                                    {
                                                        Pelralix.TradeTiger.Indicators.UpdateLastCandleDataVolume.UpdateLastCandleData
                                                        (indicatorInstance, avo[cntr].DeliveryQty.Value, avo[cntr].DOP,
                                                        avo[cntr].Volume.Value, string.Empty, string.Empty, "1", false, true, false, false, "");
                                                    }
                                                    else
                                                    {
                                                        Pelralix.TradeTiger.Indicators.UpdateLastCandleDataVolume.UpdateLastCandleData
                                                         (indicatorInstance, avo[cntr].DeliveryQty.Value, avo[cntr].DOP,
                                                         avo[cntr].Volume.Value, string.Empty, string.Empty, "1", false, true, false, false, "");
                                                    }
                                                }
                                        cntr++;
                                        return new ResultData
                                        {
                                            Date = tempraw.TimeValue,
                                            Result = (Convert.ToString(delqty) + COMMA + Convert.ToString(delper))
                                        };
                                    })));
                                    foreach (DeliveryPercentageGraphMaster del in lstdpGraphMaster)
                                        del.DeliveryQty =
                                            (
                                                (idvalue(indicatorInstance.ResultData.Find(temp => (del.TradingDate.Subtract(temp.BarTime).Days == 0)),
                                                    Convert.ToInt64(del.DeliveryQty.Value), del.DOP, true) == null) ? 0 : Convert.ToInt64(idvalue
                                            (indicatorInstance.ResultData.Find(temp => (del.TradingDate.Subtract(temp.BarTime).Days == 0)), Convert.ToInt64(del.DeliveryQty.Value), del.DOP, true))
                                            );
                                }
                            }
                            // Runs for the delivery-quantity entry whether or not either branch
                            // rebuilt its data.
                            indicatorInstance.ResetPeriod();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(null, "[FormatGraphNodes : DeliveryQty]" + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Plots trending open interest for one key, built from exchange, scrip, expiry and
        /// scripList. It uses the cached list in aws when that list has more than one entry, and
        /// otherwise loads the file or requests data, with awj marking requests already sent.
        /// </summary>
        public void FetchTrendingOIData(string expiry, string scripList, bool isOIChange)
        {
            try
            {
                Dictionary<string, List<TotalOIData>> data = new Dictionary<string, List<TotalOIData>>();
                // A cached list with exactly one entry is dropped from both aws and awj, which
                // lets the request branch below send a new full request. data then stays empty.
                if (aws.ContainsKey(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList))
                {
                    if (aws[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].Count == 1)
                    {
                        aws.Remove(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList);
                        awj.Remove(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList);
                    }
                    else
                    {
                        data.Add(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList, aws[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)]);
                    }
                }
                else
                {
                    // The loaded dictionary replaces all of aws, including other keys, but only
                    // when its list for this key has more than one entry.
                    data = RetrieveTrendingOIData((BaseKey.Exchange + BaseKey.Scrip + expiry + scripList), GraphDataType.CHART, Pelralix.TradeTiger.Global.Constants.StudyType.TotalOI, false);
                    if (data != null)
                    {
                        if (data.ContainsKey(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList))
                        {
                            if (data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].Count > 1)
                            {
                                aws = data;
                            }
                        }
                    }
                }
                if (data != null && aws.ContainsKey(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList) &&
                    aws[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].Count > 1)
                {
                    // Enumerable.Last throws InvalidOperationException when the chart has no bars;
                    // the outer handler traces it and nothing is plotted or requested.
                    int time = Enumerable.Last(MainGraph.ChartData.Items).ToolTimeCeilingFloor();
                    int opt = Enumerable.Last(MainGraph.ChartData.Items).ToOptiontimeStamp();
                    // If the first cached entry's BufferTime differs from the last bar's
                    // ceiling-floor time, or its BarTime is older than the bar's option timestamp,
                    // only the range from that BarTime up to the timestamp is requested.
                    if (data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].First().BufferTime != time ||
                        data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].First().BarTime < opt)
                    {
                        int barTime = data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].First().BarTime;
                        RequestTrendingOIData(barTime.ToString(), opt.ToString(), expiry, scripList, isOIChange);
                    }
                    else if (data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].First().BufferTime == time.ToolTimeFloor() &&
                        data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)].First().BarTime == opt)
                    {
                        // This branch plots with _graphKey's exchange and scrip instead of BaseKey's.
                        PlotSnapShotData(GraphKey.Exchange, GraphKey.ScripCode, expiry, scripList, isOIChange);
                    }
                    else
                    {
                        // Reached when BarTime equals the option timestamp but BufferTime matches
                        // the ceiling-floor value and not its floor value; the cached list is
                        // passed to the chart unchanged.
                        UpdateChart(data[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)]);
                    }
                }
                else
                {
                    // The flag is checked and set while holding the lock, so of two callers that
                    // both find no pending request, only one sends it. A request goes out unless
                    // the flag is true and aws already holds the key.
                    lock (awj)
                    {
                        if (!awj.ContainsKey(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList) ||
                            !awj[(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList)] ||
                            !aws.ContainsKey(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList))
                        {
                            awj[BaseKey.Exchange + BaseKey.Scrip + expiry + scripList] = true;
                            // With an empty scripList the expiry parameter itself is overwritten,
                            // so the key checked in awt below and the snapshot call both use
                            // DATETIME_DATESTRING as expiry.
                            if (string.IsNullOrEmpty(scripList))
                            {
                                expiry = Constants.DATETIME_DATESTRING;
                            }
                            RequestTrendingOIData(Constants.DATETIME_DATESTRING, Constants.DATETIME_DATESTRING, expiry, scripList, isOIChange);
                        }
                    }
                }
                // The snapshot is plotted with BaseKey's exchange and scrip whenever awt lacks the
                // key, whichever branch ran above.
                if (!awt.Contains(BaseKey.Exchange + BaseKey.Scrip + expiry + scripList))
                {
                    PlotSnapShotData(BaseKey.Exchange, BaseKey.Scrip, expiry, scripList, isOIChange);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(null, "[Chart : FetchTrendingOIData]" + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reads FilePath(chartType, type) followed by "OI_", exchangeScrip and ".dat". It returns
        /// an empty dictionary when the file is missing or a caught exception occurs; other
        /// exceptions, such as IOException or an InvalidCastException from the cast, reach the
        /// caller.
        /// </summary>
        public Dictionary<string, List<TotalOIData>> RetrieveTrendingOIData(string exchangeScrip, Pelralix.TradeTiger.Global.Constants.GraphDataType chartType, Pelralix.TradeTiger.Global.Constants.StudyType type, bool isFromRefreshGraph = false)
        {
            Dictionary<string, List<TotalOIData>> results = new Dictionary<string, List<TotalOIData>>();
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder decides which types Deserialize may resolve while reading the stored
            // dictionary.
            formatter.Binder = new TrendingOIDataBinder();
            try
            {
                string path = Indicators.TAB.FilePath(chartType, type);
                path = path + "OI" + "_" + exchangeScrip + ".dat";
                // The archive copy is deleted only on a refresh call; otherwise it stays in place.
                if (System.IO.File.Exists(path.Replace(".dat", Constants.ARCHIVE_EXTENSION)) == true)
                {
                    if (isFromRefreshGraph)
                    {
                        Pelralix.TradeTiger.Indicators.IndicatorLogger.FindAndDeleteFile(path.Replace(".dat", Constants.ARCHIVE_EXTENSION));
                    }
                }
                if (System.IO.File.Exists(path))
                {
                    // Download is tried only for non-chart data or OpenInterest, so the CHART and
                    // TotalOI call from FetchTrendingOIData reads the local file directly. A
                    // failed download is traced and the local file is still read.
                    if (chartType != GraphDataType.CHART || type == Pelralix.TradeTiger.Global.Constants.StudyType.OpenInterest)
                    {
                        try
                        {
                            DownloadManager.Instance.DownlodFileFromServer(System.IO.Path.GetFileNameWithoutExtension(path) + Constants.ARCHIVE_EXTENSION,
                                System.IO.Path.GetDirectoryName(path), String.Empty, exchangeScrip + chartType.ToString());
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Trace(this, "[RetrieveTrendingOIData]  Data Lost - " + ex.ToString());
                        }
                    }
                    // Checked again because the download step runs between the first existence
                    // test and the read.
                    if (System.IO.File.Exists(path) == true)
                    {
                        using (Stream fileStream = System.IO.File.Open(path, FileMode.Open))
                        {
                            results = ((Dictionary<string, List<TotalOIData>>)(formatter.Deserialize(fileStream)));
                            fileStream.Close();
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                GeneralEvents.Reference.Trace(this, "[RetrieveTrendingOIData] " + ex.ToString());
            }
            catch (System.Security.SecurityException ex)
            {
                GeneralEvents.Reference.Trace(this, "[RetrieveTrendingOIData] " + ex.ToString());
            }
            catch (System.ArgumentNullException ex)
            {
                GeneralEvents.Reference.Trace(this, "[RetrieveTrendingOIData] " + ex.ToString());
            }
            return results;
        }
        /// <summary>
        /// True when StructualHeight of the supply and demand prices reaches DEMAREA; a height
        /// exactly equal to DEMAREA counts as inside.
        /// </summary>
        private bool IsInSupDemZone(SupDemGraphDataItem a)
        {
            return StructualHeight(a.SupplyPrice, a.DemandPrice) >= DEMAREA;
        }
        /// <summary>
        /// Demand and Supply pick their base constant and colour set, read from ZoneColors.Current
        /// at call time. None, and any value without a case, draws nothing.
        /// </summary>
        private void DrawSupplyDemandZones(SupDemGraphDataItem a)
        {
            switch (a.Pattern)
            {
                case DSPattern.Demand:
                    DrawSupplyDemandLines(a, BASE_DEMAND, ZoneColors.Current.DEMANDZONECOLOR, ZoneColors.Current.DEMANDZONEEDGES, ZoneColors.Current.DEMANDZONEPASSCOLOR, ZoneColors.Current.DEMANDZONEINVALIDATEDCOLOR,
                        ZoneColors.Current.DEMANDEDGEPASSCOLOR, ZoneColors.Current.DEMANDEDGEINVALIDATEDCOLOR, ZoneColors.Current.BASEPASSCOLOR, ZoneColors.Current.BASEINVALIDATEDCOLOR, ZoneColors.Current.DEMANDARROWCOLOR);
                    break;
                case DSPattern.Supply:
                    DrawSupplyDemandLines(a, BASE_SUPPLY, ZoneColors.Current.SUPPLYZONECOLOR, ZoneColors.Current.SUPPLYZONEEDGES, ZoneColors.Current.SUPPLYZONEPASSCOLOR, ZoneColors.Current.SUPPLYZONEINVALIDATEDCOLOR,
                        ZoneColors.Current.SUPPLYEDGEPASSCOLOR, ZoneColors.Current.SUPPLYEDGEINVALIDATEDCOLOR, ZoneColors.Current.BASEPASSCOLOR, ZoneColors.Current.BASEINVALIDATEDCOLOR, ZoneColors.Current.SUPPLYARROWCOLOR);
                    break;
                case DSPattern.None:
                    break;
            }
        }
        /// <summary>
        /// Same test for the indicator item type, with LowerBand converted to decimal and UpperBand
        /// passed unchanged.
        /// </summary>
        private bool IsInSupDemZone(Pelralix.TradeTiger.Indicators.SupDemDataItem a)
        {
            return StructualHeight(Convert.ToDecimal(a.LowerBand), a.UpperBand) >= DEMAREA;
        }
        /// <summary>
        /// Same colour selection as the overload above, for the indicator's DSPattern values.
        /// </summary>
        private void DrawSupplyDemandZones(Pelralix.TradeTiger.Indicators.SupDemDataItem a)
        {
            switch (a.Pattern)
            {
                case Indicators.DSPattern.Demand:
                    DrawSupplyDemandLines(a, BASE_DEMAND, ZoneColors.Current.DEMANDZONECOLOR, ZoneColors.Current.DEMANDZONEEDGES, ZoneColors.Current.DEMANDZONEPASSCOLOR, ZoneColors.Current.DEMANDZONEINVALIDATEDCOLOR,
                        ZoneColors.Current.DEMANDEDGEPASSCOLOR, ZoneColors.Current.DEMANDEDGEINVALIDATEDCOLOR, ZoneColors.Current.BASEPASSCOLOR, ZoneColors.Current.BASEINVALIDATEDCOLOR, ZoneColors.Current.DEMANDARROWCOLOR);
                    break;
                case Indicators.DSPattern.Supply:
                    DrawSupplyDemandLines(a, BASE_SUPPLY, ZoneColors.Current.SUPPLYZONECOLOR, ZoneColors.Current.SUPPLYZONEEDGES, ZoneColors.Current.SUPPLYZONEPASSCOLOR, ZoneColors.Current.SUPPLYZONEINVALIDATEDCOLOR,
                        ZoneColors.Current.SUPPLYEDGEPASSCOLOR, ZoneColors.Current.SUPPLYEDGEINVALIDATEDCOLOR, ZoneColors.Current.BASEPASSCOLOR, ZoneColors.Current.BASEINVALIDATEDCOLOR, ZoneColors.Current.SUPPLYARROWCOLOR);
                    break;
                case Indicators.DSPattern.None:
                    break;
            }
        }
        /// <summary>
        /// IsSameGraph, IsTechnical and IndicatorExists all apply this one test: Underlying must
        /// contain BaseKey.GraphType as text, and a null Underlying gives false.
        /// </summary>
        private bool IsSameGraph(ITool a)
        {
            if (a.Underlying != null)
            {
                return a.Underlying.Contains(BaseKey.GraphType.ToString());
            }
            return false;
        }
        /// <summary>
        /// Timer events call AppLoad and interruption events call AppIdle.
        /// </summary>
        private void m_sw_Timer()
        {
            AppLoad();
        }
        private void m_sw_Interrupted()
        {
            AppIdle();
        }
        /// <summary>
        /// True only when bar type (ordinal string compare), interval, time units, data series and
        /// periodicity all equal BaseKey's values.
        /// </summary>
        private bool IsTimeFrameExists(Pelralix.TradeTiger.Global.ChartTimeFrames a)
        {
            if (string.Equals(a.BarType, BaseKey.GraphType))
            {
                if (a.Interval == BaseKey.Interval)
                {
                    if (a.TimeUnits == BaseKey.TimeUnits)
                    {
                        if (a.DataSeries == BaseKey.DataSeries)
                        {
                            if (a.Periodicity == BaseKey.Periodicity)
                            {
                                return a.TimeUnits == BaseKey.TimeUnits;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Walks three Parent levels up; the as cast yields null for another container type, but a
        /// missing parent at any level throws NullReferenceException. Nothing happens with a single
        /// chart page or while paused.
        /// </summary>
        private void SetCrossHairPointer()
        {
            GraphBaseContainer objGraphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
            if (lstChartPage.Count > 1)
            {
                if (!IsPaused && objGraphBaseContainer != null)
                    objGraphBaseContainer.PointerSetCrossHair();
            }
        }
        /// <summary>
        /// Uses equality, not a flag test, so Ctrl alone sets the field and Ctrl+Shift clears it.
        /// </summary>
        private void UpdateControlKeyState()
        {
            if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
            {
                iscontrolpressed = true;
                return;
            }
            iscontrolpressed = false;
        }
        /// <summary>
        /// Invoke throws NullReferenceException when onRefreshGraph has no subscribers.
        /// </summary>
        private void RaiseRefreshGraph()
        {
            onRefreshGraph.Invoke(BaseKey);
        }
        private bool IsTechnical(ITool a)
        {
            if (a.Underlying != null)
            {
                return a.Underlying.Contains(BaseKey.GraphType.ToString());
            }
            return false;
        }
        private bool IndicatorExists(ITool a)
        {
            if (a.Underlying != null)
            {
                return a.Underlying.Contains(BaseKey.GraphType.ToString());
            }
            return false;
        }
        /// <summary>
        /// Compares the record's ScripExch with BaseKey.Scrip using an ordinal, case-sensitive
        /// compare.
        /// </summary>
        private bool IsSameExchange(CashIndexMaster a)
        {
            return string.Equals(a.ScripExch, BaseKey.Scrip);
        }
        /// <summary>
        /// The twelve predicates here use three keys: each PrimaryTool variant matches
        /// TOOL_KEY_PREFIX_1 plus GraphId, each SecondaryTool variant prefix 2, and each
        /// TertiaryTool variant prefix 3, all compared ordinally.
        /// </summary>
        private bool IsPrimaryTool1(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_1 + GraphId); }
        private bool IsPrimaryTool2(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_1 + GraphId); }
        private bool IsSecondaryTool1(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_2 + GraphId); }
        private bool IsSecondaryTool2(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_2 + GraphId); }
        private bool IsTertiaryTool1(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_3 + GraphId); }
        private bool IsTertiaryTool2(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_3 + GraphId); }
        private bool IsPrimaryTool3(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_1 + GraphId); }
        private bool IsPrimaryTool4(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_1 + GraphId); }
        private bool IsSecondaryTool3(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_2 + GraphId); }
        private bool IsSecondaryTool4(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_2 + GraphId); }
        private bool IsTertiaryTool3(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_3 + GraphId); }
        private bool IsTertiaryTool4(ITool a) { return string.Equals(a.ToolKey, Constants.TOOL_KEY_PREFIX_3 + GraphId); }
        /// <summary>
        /// An unset ShowToolMenu is written back to the template as true before being read again,
        /// so Value cannot throw and the menu check mirrors the stored setting.
        /// </summary>
        private void InitToolMenuVisibility()
        {
            bool? showToolMenu = objGraphTemplate.ShowToolMenu;
            if (!showToolMenu.HasValue)
            {
                objGraphTemplate.ShowToolMenu = true;
            }
            ToolStripMenuItem toolMenuItem = toolStripShowToolMenu;
            showToolMenu = objGraphTemplate.ShowToolMenu;
            toolMenuItem.Checked = showToolMenu.Value;
        }
        private void ClearHideUnHideMenu()
        {
            mnuGraph_HideUnHide.DropDownItems.Clear();
        }
        /// <summary>
        /// Uses the same three-level parent walk as SetCrossHairPointer and passes null sender and
        /// arguments to ResetChart.
        /// </summary>
        private void ResetParentContainer()
        {
            GraphBaseContainer objGraphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
            if (objGraphBaseContainer != null)
            {
                objGraphBaseContainer.ResetChart(null, null);
            }
        }
        /// <summary>
        /// Has the single object parameter of a WaitCallback or TimerCallback; state is ignored and
        /// the chart reloads with an empty string.
        /// </summary>
        private void OnReloadChart(object state)
        {
            ReloadChart("");
        }
        /// <summary>
        /// Only a host that is an Actipro ToolWindow is updated. GetWindowTitle is called once and
        /// its result goes to both Title and TabText, and any failure is traced under the
        /// GraphContainer_Activated label.
        /// </summary>
        private void UpdateWindowTitle()
        {
            try
            {
                if (HostWindow != null)
                {
                    ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow = HostWindow as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                    if (toolWindow != null)
                    {
                        ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow1 = toolWindow;
                        string title;
                        toolWindow.Title = title = GetWindowTitle();
                        toolWindow1.TabText = title;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "GraphContainer_Activated[GraphContainer_Activated]   :  " + ex.ToString());
            }
        }
    }
}
