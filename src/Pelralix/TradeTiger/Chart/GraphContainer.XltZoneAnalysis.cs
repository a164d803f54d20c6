/*
 * Fetches daily pivot chart data for several interval types, turns pivot levels into scaled chart
 * bars, and rates supply and demand zone rectangles for the XLT zone marker indicator.
 * SetXLTZoneAnalysis drives the rating. It runs only while that indicator is present and visible
 * in graphInstContainer, and it skips zones that CountZoneBreaks reports as broken. For each
 * remaining zone it sets HasBoringCandles, IsOverlapped, IsTimeAtLevel and IsFresh from
 * ChartBaseData bars, starting at the zone's own bar. It reuses the candle-shape test in
 * IsBoringCandleForXLTZoneMarker. Most methods catch exceptions and report them through
 * GeneralEvents.Reference.OnError instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
  public partial class GraphContainer : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Requests daily-based chart data for interval types 1, 101, 103, 104, 105 and 120. Each
    /// request is made only when Constants.dicChartPivotData has no entry for this chart's
    /// ScripCode with that interval type and the Daily base type. One GraphKey is built with this
    /// chart's Segment and InstrumentCode and reused for every request. Only IntervalType and
    /// DateTime are rewritten before each call, and the DateTime string joins Constants.G,
    /// Constants.M and a fixed year with slashes.
    /// </summary>
    private void LoadPivotData() {
      try 
      {
        GeneralEvents.Reference.OnControlLoaded(this, "Load GraphContainer : GraphContainer_Load");
        GraphKey graphKey = new GraphKey();
        graphKey.Segment = this.GraphKey.Segment;
        graphKey.InstrumentCode = this.GraphKey.InstrumentCode;
        graphKey.IntervalType = 1;
        graphKey.BaseDataType = Constants.GraphDataType.Daily;
        // This first check sets no IntervalType because the key was created with IntervalType 1.
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 1 && key.BaseDataType == Constants.GraphDataType.Daily) == null)
        {
          graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
          ChartBuffer chartBuffer = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
        }
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 101 && key.BaseDataType == Constants.GraphDataType.Daily) == null)
        {
          graphKey.IntervalType = 101;
          graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
          ChartBuffer chartBuffer = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
        }
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 103 && key.BaseDataType == Constants.GraphDataType.Daily) == null)
        {
          graphKey.IntervalType = 103;
          graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
          ChartBuffer chartBuffer = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
        }
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 104 && key.BaseDataType == Constants.GraphDataType.Daily) == null)
        {
          graphKey.IntervalType = 104;
          graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
          ChartBuffer chartBuffer = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
        }
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 105 && key.BaseDataType == Constants.GraphDataType.Daily) == null)
        {
          graphKey.IntervalType = 105;
          graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
          ChartBuffer chartBuffer = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
        }
        // The last interval type uses an early return when data already exists. Nothing follows
        // it, so this has the same effect as the guarded blocks above.
        if (Constants.dicChartPivotData.Values.FirstOrDefault<GraphKey>(key => key.ScripCode == this.GraphKey.ScripCode && key.IntervalType == 120 && key.BaseDataType == Constants.GraphDataType.Daily) != null)
          return;
        graphKey.IntervalType = 120;
        graphKey.DateTime = Constants.G + "/" + Constants.M + "/" + "2016";
        ChartBuffer chartBuffer1 = DataRequestManager.RequestChartData(RequestHandler.Instance, this, graphKey);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container GraphContainer_Load : " + ex.ToString());
      }
    }

    /// <summary>
    /// Builds one chart bar from a pivot level. The date is the day part of TradeDateTime, the four
    /// prices go through ScalePrice for this chart's segment, and the traded value becomes the
    /// volume. If any step throws, the error is reported and the partly filled item is still
    /// returned, so callers never get null.
    /// </summary>
    private GraphDataItem ConvertToGraphDataItem(PivotLevelDFT pivotLevel) {
      GraphDataItem graphDataItem = new GraphDataItem();
      try {
        graphDataItem.Date = pivotLevel.TradeDateTime.Date.ToChartDate();
        graphDataItem.Open = this.ScalePrice(pivotLevel.open, this.GraphKey.Segment);
        graphDataItem.High = this.ScalePrice(pivotLevel.high, this.GraphKey.Segment);
        graphDataItem.Low = this.ScalePrice(pivotLevel.low, this.GraphKey.Segment);
        graphDataItem.Close = this.ScalePrice(pivotLevel.close, this.GraphKey.Segment);
        graphDataItem.volume = pivotLevel.tradedValue;
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container ProcessResponseData : " + ex.ToString());
      }
      return graphDataItem;
    }

    /// <summary>
    /// Divides by 10000 for INDEX or INDICES and by 100 for every other segment, listed or not. For
    /// example, 12345 becomes 123.45 in EQUITIES and 1234500 becomes 123.45 in INDEX. Matching is
    /// case-sensitive, and a null segment falls to the default divisor of 100.
    /// </summary>
    private float ScalePrice(float price, string segment) {
      switch (segment) {
        case "EQUITIES":
        case "EQUITIES L4":
        case "EXC L3":
        case "EXC L4":
        case "ET L3":
        case "ET L4":
        case "CURRENCY":
          return price / 100f;
        case "INDEX":
        case "INDICES":
          return price / 10000f;
        default:
          return price / 100f;
      }
    }

    /// <summary>
    /// Toggles the bdr check state. When it becomes checked, the tool/indicator panel is shown for
    /// the GraphBaseContainer three Parent levels up; when it becomes unchecked, the panel is
    /// hidden. If that ancestor is not a GraphBaseContainer, the as-cast yields null and the show
    /// step is skipped. A missing Parent at any level throws, and the error is reported through
    /// OnError.
    /// </summary>
    private void ToolStripPanel_Click(object sender, EventArgs e) {
      GraphBaseContainer graphBaseContainer = null;
      try {
        this.bdr.Checked = !this.bdr.Checked;
        graphBaseContainer = null;
        if (this.InvokeRequired)
          this.BeginInvoke(new MethodInvoker(() => graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer));
        else
          graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
        if (this.bdr.Checked) {
          if (graphBaseContainer != null)
            ToolIndicatorPanel.Show(graphBaseContainer);
        }
        else
          ToolIndicatorPanel.Hide(this, "Add Tool / Indicator");
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container toolStrippanel_Click : " + ex.ToString());
      }
    }

    private void ToolStripMenuItem_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// Works only while the XLT zone marker entry exists in graphInstContainer (name matched
    /// ignoring case) and is visible; otherwise every candle is reported as not boring. A candle is
    /// boring when its body |open − close| is zero or at most half its high−low range. For example,
    /// open 10, close 10.4, high 11, low 10 gives a body of 0.4 ≤ 0.5, so true.
    /// </summary>
    public bool IsBoringCandleForXLTZoneMarker(float open, float high, float low, float close) {
      try {
        string key = this.graphInstContainer.Keys.FirstOrDefault<string>(name => name.Equals(TabControlBase.XLTZONEMARKER, StringComparison.OrdinalIgnoreCase));
        if (key != null && this.graphInstContainer[key].IsVisible) {
          // A zero body counts as boring even when the range is also zero. That is why this test
          // comes before the range check, which returns false for a zero range.
          if (Math.Abs(open - close) == 0f)
            return true;
          float num = high - low;
          if (num == 0f)
            return false;
          if (Math.Abs(open - close) <= 0.5f * num)
            return true;
        }
        return false;
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container IsBoringCandleForXLTZoneMarker : " + ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Uses the same indicator-visibility gate as the boring test. A candle is exciting when its
    /// body exceeds half its range: open 10, close 10.8, high 11, low 10 gives 0.8 &gt; 0.5, so
    /// true. A zero body or a zero range gives false. So for a visible marker and a nonzero range,
    /// each candle is exactly one of boring or exciting.
    /// </summary>
    public bool IsExcitingCandleForXLTZoneMarker(float open, float high, float low, float close) {
      try {
        string key = this.graphInstContainer.Keys.FirstOrDefault<string>(name => name.Equals(TabControlBase.XLTZONEMARKER, StringComparison.OrdinalIgnoreCase));
        if (key != null && this.graphInstContainer[key].IsVisible) {
          if (Math.Abs(open - close) == 0f)
            return false;
          float num = high - low;
          if (num == 0f)
            return false;
          if (Math.Abs(open - close) > 0.5 * num)
            return true;
        }
        return false;
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container IsExcitingCandleForXLTZoneMarker : " + ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Rates every ZoneRectangleNew in lstTools against ChartBaseData, using the marker's
    /// CheckBoringCandles, CheckOverlap, CheckTimeAtLevel and CheckFreshness switches. A
    /// switched-off check forces its flag to false. Any exception stops the rating of all remaining
    /// zones, including a failed cast of the indicator or an out-of-range bar index.
    /// </summary>
    public void SetXLTZoneAnalysis() {
      try {
        string key = this.graphInstContainer.Keys.FirstOrDefault<string>(name => name.Equals(TabControlBase.XLTZONEMARKER, StringComparison.OrdinalIgnoreCase));
        if (key != null && this.graphInstContainer[key].IsVisible) {
          XLTZoneMarker xltZoneMarker = (XLTZoneMarker) this.graphInstContainer[key].Indicator;
          List<ZoneRectangleNew> demandZones = new List<ZoneRectangleNew>();
          List<ZoneRectangleNew> supplyZones = new List<ZoneRectangleNew>();
          // The overlap lists hold only zones whose Interval passes IsApplicableInterval. The
          // rating loop below walks all zones, so a zone outside these lists is still rated and
          // compared against them.
          foreach (ZoneRectangleNew zoneRectangleNew in this.lstTools.OfType<ZoneRectangleNew>()) {
            if (this.IsApplicableInterval(zoneRectangleNew.Interval) && zoneRectangleNew.Type == Constants.ToolType.DemandZone)
              demandZones.Add(zoneRectangleNew);
            if (this.IsApplicableInterval(zoneRectangleNew.Interval) && zoneRectangleNew.Type == Constants.ToolType.SupplyZone)
              supplyZones.Add(zoneRectangleNew);
          }
          foreach (ZoneRectangleNew zoneRectangleNew in this.lstTools.OfType<ZoneRectangleNew>()) {
            // Zones drawn on the interval held in _graphKey are not rated here: their label is cleared
            // and their flags are left unchanged.
            if (zoneRectangleNew.Interval == GraphKey.Interval) {
              zoneRectangleNew.TestText = string.Empty;
            }
            else if (this.CountZoneBreaks(zoneRectangleNew) <= 0) {
              // Reached only for zones with no break. Broken zones keep their previous flags and
              // are not passed to RecentToolSelected. Every scan below begins at startIndex.
              int startIndex = this.GetBarIndex(Convert.ToInt32(zoneRectangleNew.StartDate), zoneRectangleNew.StartTime);
              if (zoneRectangleNew.Type == Constants.ToolType.DemandZone) {
                if (xltZoneMarker.CheckBoringCandles) {
                  // Looks for the first bearish bar (open above close) that opens above the zone
                  // top. Only that bar and the next one decide the flag: it is true when both are
                  // bearish, open above the top and are boring. The flag is reset at each step, so
                  // finding no such bar leaves it false. When startIndex is at or past the end,
                  // the loop never runs and the earlier value stays.
                  for (int i = startIndex; i < this.ChartBaseData.Count; ++i) {
                    zoneRectangleNew.HasBoringCandles = false;
                    if (this.ChartBaseData[i].Open > this.ChartBaseData[i].Close && this.ChartBaseData[i].Open > zoneRectangleNew.TopPrice) {
                      // Close and open are passed in swapped order. The boring test uses only
                      // their absolute difference, so the result is the same.
                      zoneRectangleNew.HasBoringCandles = this.IsBoringCandleForXLTZoneMarker(this.ChartBaseData[i].Close, this.ChartBaseData[i].High, this.ChartBaseData[i].Low, this.ChartBaseData[i].Open) && i + 1 < this.ChartBaseData.Count && i + 1 >= startIndex && this.ChartBaseData[i + 1].Open > this.ChartBaseData[i + 1].Close && this.ChartBaseData[i + 1].Open > zoneRectangleNew.TopPrice && this.IsBoringCandleForXLTZoneMarker(this.ChartBaseData[i + 1].Close, this.ChartBaseData[i + 1].High, this.ChartBaseData[i + 1].Low, this.ChartBaseData[i + 1].Open);
                      break;
                    }
                  }
                }
                else
                  zoneRectangleNew.HasBoringCandles = false;
                if (xltZoneMarker.CheckOverlap) {
                  int overlapCount = 0;
                  foreach (ZoneRectangleNew otherZone in demandZones) {
                    if (object.ReferenceEquals(otherZone, zoneRectangleNew))
                      continue;
                    string[] names = Enum.GetNames(typeof (Constants.DailyIntervals));
                    // Two zones overlap when this zone's BottomPrice falls inside the other zone's
                    // range, ends included. It counts only if the other zone starts no later than
                    // this one. The list also holds this zone, so its own entry is skipped.
                    if (zoneRectangleNew.BottomPrice <= otherZone.TopPrice && zoneRectangleNew.BottomPrice >= otherZone.BottomPrice) {
                      // On a chart whose interval is a DailyIntervals name, dates alone decide. A
                      // zone that starts later is skipped, and the first one starting earlier or
                      // on the same date counts. Intraday charts go on to the date-and-time tests
                      // below.
                      if (names.Contains<string>(this.GraphKey.Interval)) {
                        if (Convert.ToDouble(otherZone.StartDate) > Convert.ToDouble(zoneRectangleNew.StartDate))
                          continue;
                        ++overlapCount;
                        break;
                      }
                      if (names.Contains<string>(GraphKey.Interval) && names.Contains<string>(otherZone.Interval) && Convert.ToDouble(otherZone.StartDate) <= Convert.ToDouble(zoneRectangleNew.StartDate)) {
                        ++overlapCount;
                        break;
                      }
                      // Colons are removed from StartTime so times compare as numbers. For
                      // example, "09:15" becomes 915 and "10:30" becomes 1030, so on the same date
                      // a zone starting at 09:15 counts as no later than one starting at 10:30.
                      string otherTime = string.Empty;
                      string zoneTime = string.Empty;
                      foreach (string part in otherZone.StartTime.Split(':'))
                        otherTime += part;
                      foreach (string part in zoneRectangleNew.StartTime.Split(':'))
                        zoneTime += part;
                      if (Convert.ToDouble(otherZone.StartDate) < Convert.ToDouble(zoneRectangleNew.StartDate)) {
                        ++overlapCount;
                        break;
                      }
                      if (Convert.ToDouble(otherZone.StartDate) == Convert.ToDouble(zoneRectangleNew.StartDate) && Convert.ToDouble(otherTime) <= Convert.ToDouble(zoneTime)) {
                        ++overlapCount;
                        break;
                      }
                    }
                  }
                  // One qualifying zone is enough, because every counting branch breaks out of the
                  // loop.
                  if (overlapCount == 0)
                    zoneRectangleNew.IsOverlapped = false;
                  else
                    zoneRectangleNew.IsOverlapped = true;
                }
                else
                  zoneRectangleNew.IsOverlapped = false;
              }
              else {
                // Mirrors the demand scan. The first bullish bar (open below close) opening below
                // the zone bottom and the bar after it must both be bullish, open below the bottom
                // and be boring.
                if (xltZoneMarker.CheckBoringCandles) {
                  for (int i = startIndex; i < this.ChartBaseData.Count; ++i) {
                    zoneRectangleNew.HasBoringCandles = false;
                    if (this.ChartBaseData[i].Open < this.ChartBaseData[i].Close && this.ChartBaseData[i].Open < zoneRectangleNew.BottomPrice) {
                      zoneRectangleNew.HasBoringCandles = this.IsBoringCandleForXLTZoneMarker(this.ChartBaseData[i].Close, this.ChartBaseData[i].High, this.ChartBaseData[i].Low, this.ChartBaseData[i].Open) && i + 1 < this.ChartBaseData.Count && i + 1 >= startIndex && this.ChartBaseData[i + 1].Open < this.ChartBaseData[i + 1].Close && this.ChartBaseData[i + 1].Open < zoneRectangleNew.BottomPrice && this.IsBoringCandleForXLTZoneMarker(this.ChartBaseData[i + 1].Close, this.ChartBaseData[i + 1].High, this.ChartBaseData[i + 1].Low, this.ChartBaseData[i + 1].Open);
                      break;
                    }
                  }
                }
                else
                  zoneRectangleNew.HasBoringCandles = false;
                if (xltZoneMarker.CheckOverlap) {
                  int overlapCount = 0;
                  foreach (ZoneRectangleNew otherZone in supplyZones) {
                    if (object.ReferenceEquals(otherZone, zoneRectangleNew))
                      continue;
                    string[] names = Enum.GetNames(typeof (Constants.DailyIntervals));
                    // Applies the same overlap rule as for demand zones, tested on this zone's
                    // BottomPrice. On daily charts a zone that starts later fails here and also
                    // fails the date tests below, so the outcome matches the demand branch.
                    if (zoneRectangleNew.BottomPrice <= otherZone.TopPrice && zoneRectangleNew.BottomPrice >= otherZone.BottomPrice) {
                      if (names.Contains<string>(this.GraphKey.Interval) && Convert.ToDouble(otherZone.StartDate) <= Convert.ToDouble(zoneRectangleNew.StartDate)) {
                        ++overlapCount;
                        break;
                      }
                      string otherTime = string.Empty;
                      string zoneTime = string.Empty;
                      foreach (string part in otherZone.StartTime.Split(':'))
                        otherTime += part;
                      foreach (string part in zoneRectangleNew.StartTime.Split(':'))
                        zoneTime += part;
                      if (Convert.ToDouble(otherZone.StartDate) < Convert.ToDouble(zoneRectangleNew.StartDate)) {
                        ++overlapCount;
                        break;
                      }
                      if (Convert.ToDouble(otherZone.StartDate) == Convert.ToDouble(zoneRectangleNew.StartDate) && Convert.ToDouble(otherTime) <= Convert.ToDouble(zoneTime)) {
                        ++overlapCount;
                        break;
                      }
                    }
                  }
                  if (overlapCount == 0)
                    zoneRectangleNew.IsOverlapped = false;
                  else
                    zoneRectangleNew.IsOverlapped = true;
                }
                else
                  zoneRectangleNew.IsOverlapped = false;
              }
              // Counts candles from the start bar that pass IsNonOverlappedCandleForXLTZoneMarker
              // and whose open, close and low (demand) or high (supply) all lie within
              // [BottomPrice, TopPrice], ends included. The scan runs to the last bar without
              // stopping. The flag is set for 1 to 3 such candles, and 0 or 4 and more give false.
              if (xltZoneMarker.CheckTimeAtLevel) {
                int candleCount = 0;
                if (zoneRectangleNew.Type == Constants.ToolType.DemandZone) {
                  for (int i = startIndex; i < this.ChartBaseData.Count; ++i) {
                    if (this.IsNonOverlappedCandleForXLTZoneMarker(this.ChartBaseData[i].Close, this.ChartBaseData[i].High, this.ChartBaseData[i].Low, this.ChartBaseData[i].Open) && this.ChartBaseData[i].Close <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].Close >= zoneRectangleNew.BottomPrice && this.ChartBaseData[i].Low <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].Low >= zoneRectangleNew.BottomPrice && this.ChartBaseData[i].Open <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].Open >= zoneRectangleNew.BottomPrice)
                      ++candleCount;
                  }
                }
                else {
                  for (int i = startIndex; i < this.ChartBaseData.Count; ++i) {
                    if (this.IsNonOverlappedCandleForXLTZoneMarker(this.ChartBaseData[i].Close, this.ChartBaseData[i].High, this.ChartBaseData[i].Low, this.ChartBaseData[i].Open) && this.ChartBaseData[i].Close <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].Close >= zoneRectangleNew.BottomPrice && this.ChartBaseData[i].High <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].High >= zoneRectangleNew.BottomPrice && this.ChartBaseData[i].Open <= zoneRectangleNew.TopPrice && this.ChartBaseData[i].Open >= zoneRectangleNew.BottomPrice)
                      ++candleCount;
                  }
                }
                if (candleCount >= 1 && candleCount <= 3)
                  zoneRectangleNew.IsTimeAtLevel = true;
                else
                  zoneRectangleNew.IsTimeAtLevel = false;
              }
              else
                zoneRectangleNew.IsTimeAtLevel = false;
              // A zone is fresh unless price leaves it and comes back. The exit is the first bar
              // from the start whose open is above the top (demand) or below the bottom (supply),
              // and the retest scan begins at the bar after it. A later bar whose low reaches the
              // top (demand) or whose high reaches the bottom (supply) is a retest and makes the
              // zone not fresh. A zone that never exits stays fresh.
              if (xltZoneMarker.CheckFreshness) {
                int exitIndex = -1;
                int retestCount = 0;
                for (int i = startIndex; i < this.ChartBaseData.Count; ++i) {
                  // && binds tighter than ||, so each zone type is paired with its own price test.
                  if (zoneRectangleNew.Type == Constants.ToolType.DemandZone && zoneRectangleNew.TopPrice < this.ChartBaseData[i].Open || zoneRectangleNew.Type == Constants.ToolType.SupplyZone && zoneRectangleNew.BottomPrice > this.ChartBaseData[i].Open) {
                    exitIndex = i + 1;
                    break;
                  }
                }
                if (exitIndex != -1) {
                  for (int i = exitIndex; i < this.ChartBaseData.Count; ++i) {
                    if (this.ChartBaseData[i].Low <= zoneRectangleNew.TopPrice && zoneRectangleNew.Type == Constants.ToolType.DemandZone) {
                      ++retestCount;
                      break;
                    }
                    if (this.ChartBaseData[i].High >= zoneRectangleNew.BottomPrice && zoneRectangleNew.Type == Constants.ToolType.SupplyZone) {
                      ++retestCount;
                      break;
                    }
                  }
                }
                if (retestCount == 0)
                  zoneRectangleNew.IsFresh = true;
                else
                  zoneRectangleNew.IsFresh = false;
              }
              else
                zoneRectangleNew.IsFresh = false;
              // Called once for each rated zone, after all four flags are set.
              this.RecentToolSelected(zoneRectangleNew);
            }
          }
        }
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container SetXLTZoneAnalysis : " + ex.ToString());
      }
    }

    /// <summary>
    /// Returns 1 if price has broken through the zone, otherwise 0. For supply zones a break is the
    /// first bar whose high is above TopPrice; for any other type it is the first bar whose low is
    /// below BottomPrice. The scan includes the start bar itself. When GetBarIndex lands on the
    /// last bar, the zone's BarIndex plus one is used instead, which yields 0 if that is past the
    /// end. On an exception the error is reported and 0 is returned, so the caller rates the zone
    /// as unbroken.
    /// </summary>
    private int CountZoneBreaks(ZoneRectangleNew zone) {
      int count = 0;
      try {
        int barIndex = this.GetBarIndex(Convert.ToInt32(zone.StartDate), zone.StartTime);
        if (barIndex == this.ChartBaseData.Count - 1)
          barIndex = zone.BarIndex + 1;
        if (zone.Type == Constants.ToolType.SupplyZone) {
          while (barIndex < this.ChartBaseData.Count) {
            if (this.ChartBaseData[barIndex].High > zone.TopPrice) {
              ++count;
              break;
            }
            ++barIndex;
          }
        }
        else {
          while (barIndex < this.ChartBaseData.Count) {
            if (this.ChartBaseData[barIndex].Low < zone.BottomPrice) {
              ++count;
              break;
            }
            ++barIndex;
          }
        }
      }
      catch (Exception ex) {
        GeneralEvents.Reference.OnError(this, "ERROR in Graph Container SetXLTZoneAnalysis : " + ex.ToString());
      }
      return count;
    }
  }
}
